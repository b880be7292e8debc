/*
 * Popup whose Start hooks the close button to Exit and calls Refresh with no data.
 */
using UnityEngine;

public class AboutUI : PopBase {

	public UIButton closeBtn;
	// Use this for initialization
	void Start () {
		UIEventListener.Get(closeBtn.gameObject).onClick = CloseBtnDown;
		
		Refresh (null);
	}
	
	
	void CloseBtnDown(GameObject go){
		this.Exit();
	}
}
