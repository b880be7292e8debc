/*
 * Popup that shows three caller-supplied guide texts and closes itself through Exit when its close
 * button is pressed.
 */
using UnityEngine;

public class Yindao : PopBase
{
    public UIButton closeBtn;
    public UILabel yindaoL;
    public UILabel c1L;
    public UILabel c2L;

	// Use this for initialization
	void Start ()
	{
        UIEventListener.Get(closeBtn.gameObject).onClick = closeDown;
	}

    public void closeDown(GameObject go)
    {
        Exit();
    }

    /// <summary>
    /// Overwrites all three labels at once. Callers fill the popup through this method.
    /// </summary>
    public void setT(string yindaoText,string c1Text,string c2Text)
    {
        yindaoL.text = yindaoText;
        c1L.text = c1Text;
        c2L.text = c2Text;
    }

}
