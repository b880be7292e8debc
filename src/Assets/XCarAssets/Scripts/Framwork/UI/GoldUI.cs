/*
 * Popup for buying one ticket: confirm sends an order to the Android side, and orderNotify applies
 * the result string.
 */
using UnityEngine;


public class GoldUI : PopBase
{
	public UIButton closeBtn;
	public UIButton confirmBtn;
	public int bigLebel;
	private int l;

    // Use this for initialization
    void Start ()
	{
		UIEventListener.Get(closeBtn.gameObject).onClick = closeDown;
		UIEventListener.Get(confirmBtn.gameObject).onClick = confirmDown;
		
		ConfigManager c = ConfigManager.GetInstance();
		
		PageConfig p = c.pagesConfig.GetCfg(PageType.gold.ToString());
		
		// The parsed price is kept in l but not read elsewhere in this class.
		l = int.Parse(p.priceMoney);
	}
	
	void closeDown(GameObject go)
	{
		Exit();
	}
	
	
	/// <summary>
	/// Raises the shared mask panel to depth 90 while open; Exit sets it back to 23.
	/// </summary>
	public override void Refresh(object refreshData)
	{
		base.Refresh(refreshData);
		
		
		UIPanel p = UIManager.GetInstance().maskUI.GetComponent<UIPanel>();
		p.depth = 90;
	}
	
	public override void Exit()
	{
		base.Exit();
		
		UIPanel p = UIManager.GetInstance().maskUI.GetComponent<UIPanel>();
		p.depth = 23;
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	void confirmDown(GameObject go)
	{
        SoundController.callAndroid("menpiao(Clone)", GameFacadeManager.convertRMB2Order(5,2));
	}
    /// <summary>
    /// Closes the popup first; a result ending in "1|" counts as paid and adds one ticket, any
    /// other string shows the failure tip.
    /// </summary>
    void orderNotify(string str)
    {
        Exit();
        if (str.EndsWith("1|"))
        {
            GameFacadeManager.Instance.openTipTxt("购买成功");
            ConfigManager.GetInstance().Ticket++;
        }
        else
        {
            GameFacadeManager.Instance.openTipTxt("支付失败");
        }
    }
}
