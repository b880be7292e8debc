/*
 * Quit confirmation: close and cancel only dismiss the popup, while confirm dismisses it and then
 * quits the application.
 */
using UnityEngine;


public class ExitUI : PopBase
{
	public UIButton confirmBtn;
	public UIButton cancelBtn;
	public UIButton closeBtn;
	
	// Use this for initialization
	void Start ()
	{
		UIEventListener.Get(closeBtn.gameObject).onClick = closeDown;
		UIEventListener.Get(cancelBtn.gameObject).onClick = cancelDown;
		UIEventListener.Get(confirmBtn.gameObject).onClick = confirmDown;
 
	}

	void closeDown(GameObject go)
	{
		Exit();
	}

	void cancelDown(GameObject go)
	{
		Exit();
	}

	void confirmDown(GameObject go)
	{
		Exit();
		Application.Quit ();
	}
}
