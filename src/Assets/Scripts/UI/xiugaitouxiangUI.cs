/*
 * A name-entry popup. Confirm checks the label text and passes it to savePvpPlayer; Refresh raises
 * the shared mask to depth 90, and Exit sets it back to 23.
 */
using UnityEngine;


public class xiugaitouxiangUI : PopBase {

	public UIButton closebtn;
	public UIButton confirmBtn;
	public UILabel nameL;

	private JinjibisaiUI jinjiUI;
	// Use this for initialization
	void Start () {
		UIEventListener.Get(closebtn.gameObject).onClick = closeDown;
		UIEventListener.Get(confirmBtn.gameObject).onClick = confirmDown;
	}
	
	// Update is called once per frame
	void Update () {
	}

	void closeDown(GameObject go)
	{
		Exit();
	}
	






	void confirmDown(GameObject go)
	{	
		// The prompt text counts as empty, so confirming again without typing leaves the prompt in
		// place.
		if(nameL.text==string.Empty || nameL.text=="请输入名字!")
		{
			nameL.text = "请输入名字!";
			return;
		}
		
		// The error text itself is 8 characters long, so confirming it again fails this same
		// check.
		if(nameL.text.Length>6)
		{
			nameL.text = "不能超过6个字符";
			return;
		}

		GameFacadeManager.Instance.savePvpPlayer(nameL.text);



	}



	public override void Refresh (object refreshData)
	{
		base.Refresh (refreshData);
		
		UIManager.GetInstance().maskUI.gameObject.SetActive(true);
		UIManager.GetInstance().setMaskDepth(90);
		
	}
	
	public override void Exit ()
	{
		base.Exit ();
		UIManager.GetInstance().setMaskDepth(23);
	}
	
	
	public void close(){
		Exit ();
		UICarPort.Instance.enterPVP();
	}


}
