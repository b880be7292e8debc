/*
 * Refresh reads this page's peizhi entry, splits it on commas and fills the labels, and confirm
 * and orderNotify rely on that array. Confirm sends an order for the price in field 0 to the
 * Android side; a reply ending in "1|" grants the coins and three item counts, and a sixth field
 * also unlocks that car and sets Libao to 1, which makes TaskManager open libao2 instead; any
 * other reply shows a payment failure.
 */
using UnityEngine;

//大礼包：libao 含兰博基尼，拥有后换成 libao2 金币礼包；配置 peizhi：价格,金币,冲刺,护盾,闪电[,车]
public class LibaoUI : PopBase {

	public UIButton closeBtn;

	public UIButton confirmBtn;

	public PageType page;

	public UILabel priceL;
	public UILabel coinL;
	public UILabel skill1L;
	public UILabel skill2L;
	public UILabel skill3L;
	public UILabel carL;

	private string[] peizhiArr;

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

		peizhiArr = ConfigManager.GetInstance().pagesConfig.GetCfg(page.ToString()).peizhi.Split(new char[]{','});

		priceL.text = peizhiArr[0] + "元";
		coinL.text = "金币 +" + peizhiArr[1];
		skill1L.text = "冲刺 +" + peizhiArr[2];
		skill2L.text = "护盾 +" + peizhiArr[3];
		skill3L.text = "闪电 +" + peizhiArr[4];
		carL.text = peizhiArr.Length > 5 ? GameFacadeManager.Instance.getCarName(int.Parse(peizhiArr[5])) : string.Empty;
	}

	void closeDown(GameObject go){
		this.Exit();
	}

	void confirmDown(GameObject go){
		// The receiver is named after the page plus "(Clone)", so the reply reaches this object
		// only if it carries that name.
		SoundController.callAndroid(page + "(Clone)", GameFacadeManager.convertRMB2Order(3, int.Parse(peizhiArr[0])));
	}

	void orderNotify(string str)
	{
		this.Exit();

		if(str.EndsWith("1|")){
			ConfigManager.GetInstance().Money = int.Parse(peizhiArr[1]);
			ConfigManager.GetInstance().CurrItem1 = int.Parse(peizhiArr[2]);
			ConfigManager.GetInstance().CurrItem2 = int.Parse(peizhiArr[3]);
			ConfigManager.GetInstance().CurrItem3 = int.Parse(peizhiArr[4]);
			if(peizhiArr.Length > 5){
				ConfigManager.GetInstance().setUnlockCar(int.Parse(peizhiArr[5]));
				ConfigManager.GetInstance().Libao = 1;
			}
			GameFacadeManager.Instance.openTipTxt("购买成功");
		}else{
			GameFacadeManager.Instance.openTipTxt("支付失败");
		}
	}
}
