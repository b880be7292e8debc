/*
 * A popup whose first button only closes it; Start wires that button and calls Refresh once, and
 * btn2 gets no handler here.
 */
using UnityEngine;
public class StrongUI : PopBase
{
    public UIButton btn1;
    public UIButton btn2;
    void Start()
    {
        UIEventListener.Get(btn1.gameObject).onClick = b1Down;
        Refresh(null);
    }
    
    public void b1Down(GameObject go)
    {
        Exit();
    }
    void Update()
    {

    }
}
