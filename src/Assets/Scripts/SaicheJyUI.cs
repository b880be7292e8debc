/*
 * A popup that sells extra match time. Refresh reads the seconds and the price from the jiayou
 * page config and shows them. Paying through payFailByGotoShop continues the match; on failure the
 * popup sets its active flag false and opens a purchase popup, handing this popup to it through
 * setFatherUI. Continuing adds the seconds to whichever match controller is running and plays the
 * background music, while closing or declining opens the fail page. Exit always sets
 * Time.timeScale back to 1.
 */
using UnityEngine;
//加油赛车UI
public class SaicheJyUI : PopBase
{
    public UIButton closebtn;
    public UIButton jixuBtn;
    public UILabel timeL;
    public UILabel btnL;
    int addSeconds = 0;
    int money = 0;
    string[] arr;

    void Start()
    {
        UIEventListener.Get(closebtn.gameObject).onClick = closeDown;
        UIEventListener.Get(jixuBtn.gameObject).onClick = jixuDown;
    }
    public override void Refresh(object refreshData)
    {
        //加的秒数,价格
        arr = ConfigManager.GetInstance().pagesConfig.GetCfg(PageType.jiayou.ToString()).peizhi.Split(',');
        // peizhi needs at least two integer entries; for example, "30,500" gives 30 seconds for a
        // price of 500. Otherwise the index or int.Parse throws.
        addSeconds = int.Parse(arr[0]);
        money = int.Parse(arr[1]);
        timeL.text = addSeconds.ToString();
        btnL.text = money.ToString();
        base.Refresh(refreshData);
    }
    public override void Exit()
    {
        base.Exit();
        Time.timeScale = 1;
    }
    void closeDown(GameObject go)
    {
        Exit();
        UIManager.GetInstance().openUI(PageType.fail);
    }

    void jixuDown(GameObject go)
    {
        bool b = GameFacadeManager.Instance.payFailByGotoShop(money, 0, false, true);
        if (b)
        {
            matchContinue(true);
        }
        else {
            active = false;
            GoumaiDefUI goumaiUI = UIManager.GetInstance().openUI(PageType.goumaidef) as GoumaiDefUI;
            goumaiUI.setFatherUI(this);
            goumaiUI.setText(money,0, null, null);
        }
    }
    public override void exitAfter()
    {
        UIManager.GetInstance().openUI(PageType.fail);
    }

    public override void matchContinue(bool isContinue)
    {
        if (isContinue)
        {
            // The Paoku check sits inside the TimeMatchController branch, so it runs only when the
            // instance passes both tests. That case also performs the speed-up, shield and thunder
            // skills before adding time.
            if (MatchControllderBase.instance is TimeMatchController)
            {
                if (MatchControllderBase.instance is PaokuMatchManager)
                {
                    MatchInfo.PerformSkill(SkillType.SpeedUp);
                    MatchInfo.PerformSkill(SkillType.Shield);
                    MatchInfo.PerformSkill(SkillType.Thunder);
                    (MatchControllderBase.instance as PaokuMatchManager).addTime(addSeconds);
                }
                else {
                    (MatchControllderBase.instance as TimeMatchController).addTime(addSeconds);
                }            
            }
            else if (MatchControllderBase.instance is KillMatchController)
            {
                (MatchControllderBase.instance as KillMatchController).addTime(addSeconds);
            }
            else if (MatchControllderBase.instance is AddTimeMatchController)
            {
                (MatchControllderBase.instance as AddTimeMatchController).addTime(addSeconds);
            }            
            // For any other controller type no time is added, but the music still plays and the
            // popup still closes.
            SoundController.instance.audioBgm.Play();
            Exit();
        }
        else {
            Exit();
            UIManager.GetInstance().openUI(PageType.fail);
        }
    }
}
