/*
 * A shop page with six buttons whose labels come from the shop page config: prices from peizhi and
 * coin amounts from czpeizhi. Pressing a button stores its index in N and passes a code string for
 * it to SoundController.callAndroid. orderNotify receives a result string, and one ending in "1|"
 * sets Money to the coin amount at N. Refresh closes the top UI's pane and Exit reopens it, and
 * Update calls backEscape every frame.
 */
using System;
using UnityEngine;
public class ShangchengUI : DangPage
{
    string[] rarr;
    string[] carr;
    string[] marr;
    public UIButton[] btnArr;
    public UILabel[] rmbLArr;
    public UILabel[] coinLArr;
    public UILabel[] monthLArr;
    public UIButton monthBtn;
    PageConfig p;
    TopUI topUI;
    void Start()
    {
        // Exactly six buttons are wired, so btnArr needs at least six entries.
        for (int i = 0; i < 6; i++)
        {
            UIEventListener.Get(btnArr[i].gameObject).onClick = btnDown;
        }
        UIEventListener.Get(monthBtn.gameObject).onClick = monthDown;
    }
    string monthJiangli()
    {
        return " " + ConfigManager.GetInstance().Leijimoney + "\n";
    }
    public void updateMonthPane()
    {

    }
    public void payJiangli()
    {
        UIManager.GetInstance().openUI(PageType.youhui);
    }
    public void monthDown(GameObject go)
	{
        GameFacadeManager.Instance.confirmMonthCard();
 	} 
	public override void Refresh(object refreshData)
    {
        base.Refresh(refreshData);
        int i = 0;
        if (topUI == null)
        {
            topUI = UIManager.GetInstance().getUI(PageType.top) as TopUI;
        }
        topUI.closePane();
        // isYellow acts once: it is cleared here, and the top UI's shop sprite is shown.
        if (GameFacadeManager.Instance.isYellow)
        {
            GameFacadeManager.Instance.isYellow = false;
            topUI.shopSp.gameObject.SetActive(true);
        }
        // The config is parsed only on the first Refresh, because p is cached after that. Each
        // list needs at least six entries.
        if (p == null)
        {
            p = ConfigManager.GetInstance().pagesConfig.GetCfg(PageType.shop.ToString());
            rarr = p.peizhi.Split(',');
            carr = p.czpeizhi.Split(',');
            marr = p.dhpeizhi.Split(',');
            for (i = 0; i < 6; i++)
            {
                rmbLArr[i].text = rarr[i] + "元";
                coinLArr[i].text = carr[i] + "金币";
            }
        }
        updateMonthPane();
    }

    /// <summary>
    /// N holds the index of the last pressed button, so orderNotify knows which coin amount to
    /// apply.
    /// </summary>
    int h;  int N;

    public override void Exit()
    {
        base.Exit();
        if (topUI == null)
        {
            topUI = UIManager.GetInstance().getUI(PageType.top) as TopUI;
        }
        topUI.openPane();
    }
    public void backDown(GameObject go)
    {
               
    }
    public void duobaoDown(GameObject go)
    {

    }
    
    public void shopDown(GameObject go)
    {

    }

    void Update()
    {
        GameFacadeManager.Instance.backEscape();
    }

    public void btnDown(GameObject go)
    {
        // Button names must be numbers starting at 1; for example, "3" gives index 2 and code
        // "10003". A name of "6", or any index outside 0 to 4, gives "10006", and a non-numeric
        // name throws FormatException.
        int i = int.Parse(go.name);
        i--;
        N = i;
        string edn = "10006";
        if (i == 0)
        {
            edn = "10001";
        }
        else if (i == 1)
        {
            edn = "10002";
        }
        else if (i == 2)
        {
            edn = "10003";
        }
        else if (i == 3)
        {
            edn = "10004";
        }
        else if (i == 4)
        {
            edn = "10005";
        }
        else {
            edn = "10006";
        }
        SoundController.callAndroid("jibishangcheng(Clone)", edn);
        
    }

    void orderNotify(string str)
    {
        if (str.EndsWith("1|"))
        {
            // Money is assigned the amount at N. For example, with N = 2 and czpeizhi
            // "100,500,1200,...", Money becomes 1200.
            ConfigManager.GetInstance().Money = int.Parse(carr[N]);
            GameFacadeManager.Instance.openTipTxt("购买成功");
        }
        else {
            GameFacadeManager.Instance.openTipTxt("支付失败");
        }
    }
}
