/*
 * Help popup that refreshes on Start and closes from its close button.
 */
using UnityEngine;

public class HelpUI : PopBase
{
	public UIButton closeBtn;
	// Use this for initialization
	void Start ()
	{

		UIEventListener.Get (closeBtn.gameObject).onClick = CloseBtnDown;
		Refresh(null);
	}

	
	private void CloseBtnDown(GameObject go)
	{
		Exit();
	}
}
