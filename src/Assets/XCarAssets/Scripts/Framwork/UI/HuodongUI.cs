using UnityEngine;

public class HuodongUI : PopBase
{
	public UIButton closeBtn;
	// Use this for initialization
	void Start ()
	{
		UIEventListener.Get(closeBtn.gameObject).onClick = closeDown;
		Refresh(null);
	}

	void closeDown(GameObject go)
	{
		Exit();
	}

	/// <summary>
	/// open only reruns Refresh with no data.
	/// </summary>
	public void open()
	{ 
		Refresh(null);

	}

	// Update is called once per frame
	void Update ()
	{
	
	}
}
