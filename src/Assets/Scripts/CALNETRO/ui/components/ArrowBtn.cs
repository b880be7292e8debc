using UnityEngine;

public class ArrowBtn : UIBase
{

    public GameObject arrowBtn;
	// Use this for initialization
	void Start ()
	{
        UIEventListener.Get(arrowBtn.gameObject).onClick = arrowDown;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

    /// <summary>
    /// Clicks are wired in Start, but this handler does nothing.
    /// </summary>
    public void arrowDown(GameObject go)
    {
    }
}
