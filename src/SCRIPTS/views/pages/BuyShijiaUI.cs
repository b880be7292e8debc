/*
 * Purchase popup for the car chosen by N (2 to 5). Refresh shows the mask at depth 500 and loads
 * the page config whose peizhi list orderNotify reads after a successful order. Exit hides the
 * mask again and sets its depth to 23. Confirming sends an order to the Android side, and
 * orderNotify applies the reply.
 */
using UnityEngine;

public class BuyShijiaUI : PopBase {
	
	public UIButton closeBtn;
	
	public UIButton confirmBtn;
	
	public int N;
	
	private string[] peizhiArr;
	
	PageConfig config;
	
	
	// Use this for initialization
	void Start () {
		UIEventListener.Get(closeBtn.gameObject).onClick = closeDown;
		
		UIEventListener.Get(confirmBtn.gameObject).onClick = confirmDown;
	}
	
	public override void Exit ()
	{
		base.Exit ();
		UIManager.GetInstance().maskUI.gameObject.SetActive(false);
		UIManager.GetInstance().setMaskDepth(23);
	}
	
	public override void Refresh (object refreshData)
	{
		base.Refresh (refreshData);
		
		UIManager.GetInstance().setMaskDepth(500);
		
		UIManager.GetInstance().maskUI.gameObject.SetActive(true);
		
		if(N == 2){
			config = ConfigManager.GetInstance().pagesConfig.GetCfg(PageType.shijia1.ToString());
		}else if(N == 3){
			config = ConfigManager.GetInstance().pagesConfig.GetCfg(PageType.shijia2.ToString());
		}else if(N == 4){
			config = ConfigManager.GetInstance().pagesConfig.GetCfg(PageType.shijia3.ToString());
		}else if(N == 5){
			config = ConfigManager.GetInstance().pagesConfig.GetCfg(PageType.shijia4.ToString());
		}
		
		// peizhiArr needs at least four integer entries: money and the three item counts that
		// orderNotify sets.
		peizhiArr = config.peizhi.Split(new char[]{','});
	}
	
	
	void closeDown(GameObject go){
		
		
		this.Exit();
		
		// The end popup keeps a reference to this popup and calls Exit through its exec delegate.
		ShijieEndUI ui = UIManager.GetInstance().openUI(PageType.shijiaend) as ShijieEndUI ;
		
		ui.endShijia = this ;
		
		ui.exec += this.Exit;
	}
	
	
		
	void confirmDown(GameObject go){
		
		int N = this.N;
		
		// Any N other than 2, 3 or 4, such as 5, keeps pid 26 and wxid "4".
		int pid = 26;
		
		string wxid = "4" ;
		
		if(N==2)
		{
			pid = 7;
			wxid = "1";
		}else if(N==3)
		{
			pid = 12 ;
			wxid = "2";
		}else if(N==4)
		{
			pid = 20 ;
			wxid = "3";
		}
			
		string ordercodeid = GameFacadeManager.convertRMB2Order(4,pid);
		

		SoundController.callAndroid("shijia"+wxid+"(Clone)", ordercodeid );
		
	}

	
	void orderNotify(string str)
	{
		this.Exit();
			
		// A reply ending in "1|" counts as paid; any other reply shows the failure tip.
		if(str.EndsWith("1|")){
			//通知成功
			
			ConfigManager.GetInstance().Idx = N;
			
			ConfigManager.GetInstance().setUnlockCar(N);
			
			GameFacadeManager.Instance.openTipTxt("购买成功");
			
			ConfigManager.GetInstance().Money = int.Parse(peizhiArr[0]);
			
			ConfigManager.GetInstance().CurrItem1 = int.Parse(peizhiArr[1]);
			
			ConfigManager.GetInstance().CurrItem2 = int.Parse(peizhiArr[2]);
			
			ConfigManager.GetInstance().CurrItem3 = int.Parse(peizhiArr[3]);
			
		}else{
			
			GameFacadeManager.Instance.openTipTxt("支付失败");
		}
		
	}
}
