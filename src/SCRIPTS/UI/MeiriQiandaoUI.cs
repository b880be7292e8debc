/*
 * Daily sign-in popup for a seven-day cycle. Start reads two parallel comma lists from the qiandao
 * page config: peizhi holds a reward type code for each day and songpeizhi the amount. It then
 * fills the day labels and marks past days and today from GameFacadeManager.Instance.days. Confirm
 * records the sign-in, runs an achievement check, grants the reward at today's index and closes.
 */
using System;
using UnityEngine;

public class MeiriQiandaoUI : PopBase
{
    private int skillNum = 3; //初始技能数目
    private int jinbiNum = 100;  //初始金币数目
    public UIButton confirmBtn;

    private PagesConfig pages;

    private string[] peizhiArr;
    private string[] songpeizhiArr;

    public UILabel[] introArrL;
    public UILabel contentL;

    /// <summary>
    /// Zero-based index of today's slot, used to index both config lists and the marker arrays.
    /// </summary>
    private int days = 0;

    public GameObject[] txArr;
    public GameObject[] gouArr;




    void Start()
    {
        days = GameFacadeManager.Instance.days;
        UIEventListener.Get(confirmBtn.gameObject).onClick = confirmDown;

        pages = ConfigManager.GetInstance().pagesConfig;
        PageConfig page = pages.GetCfg(PageType.qiandao.ToString());

        // Both lists need at least as many entries as introArrL, and more than the largest days
        // value, or indexing throws.
        peizhiArr = page.peizhi.Split(',');
        songpeizhiArr = page.songpeizhi.Split(',');

        string zifuchuan = string.Empty;

        for (int i = 0; i < introArrL.Length; i++)
        {
            if (peizhiArr[i] == "0")
            {
                zifuchuan = string.Empty;
            }
            else if (peizhiArr[i] == "1")
            {
                zifuchuan = string.Empty;
            }
            else if (peizhiArr[i] == "2")
            {
                zifuchuan = string.Empty;
            }
            else if (peizhiArr[i] == "3")
            {
                zifuchuan = string.Empty;
            }

            introArrL[i].text = zifuchuan + songpeizhiArr[i];
        }


        // With days = 2, txArr[2] is shown and gouArr[0] and gouArr[1] get check marks; both
        // arrays need seven entries.
        for (int i = 0; i < 7; i++)
        {
            if (days == i)
            {
                txArr[i].SetActive(true);
            }
            if (days > i)
            {
                gouArr[i].SetActive(true);
            }
        }

      

    }
  
    private void getJiangli(int day)
    {
        string qd = peizhiArr[day];
        string songpz = songpeizhiArr[day];

        // Codes 0 to 3 send the parsed amount to Money, CurrItem1, CurrItem2 or CurrItem3 and show
        // a tip with the 1-based day. Any other code grants nothing here, but contentL is still
        // written below.
        switch (qd)
        {
            case "0":  //加金币
                ConfigManager.GetInstance().Money = int.Parse(songpz);
                GameFacadeManager.Instance.openTipTxt("第" + (day + 1) + "天 金币 +" + songpz);
                break;
            case "1": //冲刺
                ConfigManager.GetInstance().CurrItem1 = int.Parse(songpz);
                GameFacadeManager.Instance.openTipTxt("第" + (day + 1) + "天 冲刺 +" + songpz);
                break;
            case "2": //护盾
                ConfigManager.GetInstance().CurrItem2 = int.Parse(songpz);
                GameFacadeManager.Instance.openTipTxt("第" + (day + 1) + "天 护盾 +" + songpz);
                break;
            case "3": //闪电
                ConfigManager.GetInstance().CurrItem3 = int.Parse(songpz);
                GameFacadeManager.Instance.openTipTxt("第" + (day + 1) + "天 闪电 +" + songpz);
                break;
        }
        contentL.text = chanceTxt(qd, songpz);
    }

    

    private string chanceTxt(string type, string amount)
    {
        // For an unknown type the name stays empty, so the result is just two spaces followed by
        // the amount.
        string chi = string.Empty;
        switch (type)
        {
            case "0":
                chi = "金币";
                break;
            case "1":
                chi = "冲刺";
                break;
            case "2":
                chi = "护盾";
                break;
            case "3":
                chi = "闪电";
                break;
            case "4":
                chi = "金币加成";
                break;
        }

        return chi + "  " + amount;
    }

    #region 按钮事件





    void confirmDown(GameObject go)
    {
        // The history count is set before the achievement check so that the check reads the new
        // value.
        ConfigManager.GetInstance().QiandaoHistoryNum = 1;
        ConfigManager.GetInstance().isChengjiuConditionFinish(2, 35, ConfigManager.GetInstance().QiandaoHistoryNum);
        getJiangli(days);
        this.Exit();
    }

    void closeDown(GameObject go)
    {

        Exit();
    }

    #endregion
}
