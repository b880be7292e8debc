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

    public void setT(string a1,string a2,string a3)
    {
        yindaoL.text = a1;
        c1L.text = a2;
        c2L.text = a3;
    }

}
