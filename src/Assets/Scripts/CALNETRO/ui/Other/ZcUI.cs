using UnityEngine;

/// <summary>
/// Only refreshes itself on Start. Its two buttons get no handlers here.
/// </summary>
public class ZcUI :UIBase
{
    public UIButton czBtn;
    public UIButton dhBtn;

    void Start()
    {
        Refresh(null);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
