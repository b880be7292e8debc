/*
 * A popup that sells Tili for coins. On confirm it calls payFailByGotoShop(20000, 0, false). If
 * that returns true, the popup closes, Tili is set to 10, the pvp page's labels are refreshed and
 * a success tip is shown; otherwise a not-enough-gold tip is shown.
 */
using UnityEngine;


public class NotiliUI : PopBase
{
    public UIButton confirmBtn;
    public UIButton closeBtn;

    void Start()
    {
        UIEventListener.Get(confirmBtn.gameObject).onClick = confirmDown;
        UIEventListener.Get(closeBtn.gameObject).onClick = closeDown;
    }

    void confirmDown(GameObject go)
    {

        // The popup closes and the values change only when this call returns true.
        if (GameFacadeManager.Instance.payFailByGotoShop(20000, 0,false))
        {
            Exit();
            ConfigManager.GetInstance().Tili = 10;
            // The pvp page's labels are rewritten here, so they show the new Tili and Money
            // without reopening that page.
            JinjibisaiUI ui = UIManager.GetInstance().getUI(PageType.pvp) as JinjibisaiUI;
            ui.tiliL.text = ConfigManager.GetInstance().Tili.ToString();
            ui.moneyL.text = ConfigManager.GetInstance().Money.ToString();
            GameFacadeManager.Instance.openTipTxt("购买体力成功");
        }
        else
        {
            GameFacadeManager.Instance.openTipTxt("金币不足");
        }
    }

    void closeDown(GameObject go)
    {
        Exit();
    }

    public override void Refresh(object refreshData)
    {
        base.Refresh(refreshData);
        var maskPanel = UIManager.GetInstance().maskUI.GetComponent<UIPanel>();
        // This runs after base.Refresh, so 90 is the depth left on maskUI's panel while the popup
        // is open; Exit puts it back to 23.
        maskPanel.depth = 90;
    }

    public override void Exit()
    {
        base.Exit();
        var maskPanel = UIManager.GetInstance().maskUI.GetComponent<UIPanel>();
        maskPanel.depth = 23;
    }


}
