/*
 * Monthly card reward popup that reads the youhui page config as a comma list: index 1 is coins, 2
 * a skill id, 3 the skill count and 4 diamonds. Confirm parses these into Money, Diamond and
 * setItemNum, shows a tip and closes.
 */
using System;
using UnityEngine;

public class MonthRewardUI : PopBase
{
    public UIButton confirmBtn;

    public UILabel jinbL;
    public UILabel skillNameL;
    public UILabel skillNumL;
    public UILabel diamondL;

    public UISprite skillSp;

    public string[] arr;

    void Start()
    {
        UIEventListener.Get(confirmBtn.gameObject).onClick = ConfirmBtnDown;
        // Refresh runs before arr is filled, so it cannot use these values.
        Refresh(null);

        PageConfig page = ConfigManager.GetInstance().pagesConfig.GetCfg(PageType.youhui.ToString());
        arr = page.peizhi.Split(',');

        skillSp.spriteName = GameFacadeManager.Instance.getSkillSpriteName(int.Parse(arr[2]));
        jinbL.text = arr[1];
        diamondL.text = arr[4];
        skillNameL.text = GameFacadeManager.Instance.getSkillName(int.Parse(arr[2]));
        skillNumL.text = "+" + arr[3];
    }

    void ConfirmBtnDown(GameObject go)
    {
        ConfigManager.GetInstance().Money = int.Parse(arr[1]);
        ConfigManager.GetInstance().Diamond = int.Parse(arr[4]);
        GameFacadeManager.Instance.setItemNum(int.Parse(arr[2]), int.Parse(arr[3]));
        GameFacadeManager.Instance.openTipTxt("月卡奖励已领取");
        Exit();
    }
}
