/*
 * Daily special-offer popup. Start splits the tehui page config and shows the values: the first
 * three are item amounts and the fourth a coin amount. getBonus parses the same values into
 * CurrItem1 to CurrItem3 and Money. The action button hands off to GameFacadeManager.cnfirmLinqu
 * and closes, and Exit also hides the shared mask.
 */
using System;
using UnityEngine;

public class MeiritehuiUI : PopBase
{
    public UIButton closeBtn;
    public UIButton fucouBtn;

    public UILabel skill1L;
    public UILabel skill2L;
    public UILabel skill3L;
    public UILabel skill4L;
    public UILabel coinL;

    private string[] arr;

    void Start()
    {
        UIEventListener.Get(closeBtn.gameObject).onClick = closeDown;
        UIEventListener.Get(fucouBtn.gameObject).onClick = fuchouDown;

        PageConfig page = ConfigManager.GetInstance().pagesConfig.GetCfg(PageType.tehui.ToString());
        // Indexes 0 to 3 are read below, so a list with fewer than four entries throws.
        arr = page.peizhi.Split(',');

        skill1L.text = arr[0];
        skill2L.text = arr[1];
        skill3L.text = arr[2];
        skill4L.text = arr[3];
        coinL.text = "金币加" + arr[3];
    }

    public void getBonus()
    {
        ConfigManager.GetInstance().CurrItem1 = int.Parse(arr[0]);
        ConfigManager.GetInstance().CurrItem2 = int.Parse(arr[1]);
        ConfigManager.GetInstance().CurrItem3 = int.Parse(arr[2]);
        ConfigManager.GetInstance().Money = int.Parse(arr[3]);
        GameFacadeManager.Instance.openTipTxt("奖励领取成功");
    }

    void closeDown(GameObject go)
    {
        Exit();
        UIManager.GetInstance().maskUI.gameObject.SetActive(false);
    }

    void fuchouDown(GameObject go)
    {
        GameFacadeManager.Instance.cnfirmLinqu();
        Exit();
    }

    public override void Refresh(object refreshData)
    {
        base.Refresh(refreshData);
        gameObject.SetActive(true);
        // Shows the first UI unit along with the popup, so uiUnits must hold at least one entry.
        uiUnits[0].SetActive(true);
    }

    public override void Exit()
    {
        base.Exit();
        UIManager.GetInstance().maskUI.gameObject.SetActive(false);
    }

    void closeL()
    {

    }

    void Update()
    {

    }
}
