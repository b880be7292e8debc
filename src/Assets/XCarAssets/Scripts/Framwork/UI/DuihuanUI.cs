/*
 * Redeem-code popup: the label is cleared on each refresh and its text is passed to
 * GameFacadeManager.duihuan on confirm.
 */
using UnityEngine;

public class DuihuanUI : PopBase
{
	public UIButton closebtn;
	public UIButton confirmBtn;
	public UILabel textL;
	private int l;
	// Use this for initialization
	void Start ()
	{
		UIEventListener.Get(closebtn.gameObject).onClick = closeDown;
		UIEventListener.Get(confirmBtn.gameObject).onClick = confirmDown;
		Refresh(null);
	}

	public void open()
	{ 
		Refresh(null);
	}

	public override void Refresh(object refreshData)
	{
		base.Refresh(refreshData);
		
		textL.text = string.Empty;
		
	}
	
	public override void Exit()
	{
		base.Exit();
	}

	void closeDown(GameObject go)
	{
		Exit();
	}
	
	void confirmDown(GameObject go)
	{
		GameFacadeManager.Instance.duihuan(textL.text);


	}
	// Update is called once per frame
	void Update ()
	{
	
	}
}
