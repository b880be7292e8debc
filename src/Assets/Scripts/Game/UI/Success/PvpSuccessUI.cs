/*
 * Victory popup for PVP. Start computes the coin reward from the current car's level tier and adds
 * it through ConfigManager's Money property. It also copies the race time from the match HUD and
 * keeps the lower of PlayerRank and pvpLevel. Both buttons close the popup and return to the
 * backJinji state.
 */
using UnityEngine;

public class PvpSuccessUI : PopBase
{
    public UIButton cancelBtn;
    public UIButton confirmBtn;
    public UILabel coinL;
    public UILabel timeL;
    int money;
    QianghuaConfig config;

    void Start()
    {
        SoundController.instance.PlayBgmSound("win", true);

        int sj=1;
        // The isPvpPower flag doubles this reward and is cleared here, so it applies to one win
        // only.
        if (GameFacadeManager.Instance.isPvpPower)
        {
            sj = 2;
            GameFacadeManager.Instance.isPvpPower = false;
        }

        float jj = 0;
        int money = 0;
        CarConfig car = ConfigManager.GetInstance().carsConfig.GetCfg((uint)ConfigManager.GetInstance().Idx);
        // Tiers set the base coins and an extra bonus fraction. A level outside these four strings
        // leaves money at 0, so no coins are given.
        if (car.level == "youxidating_c")
        {
            jj = 0;
            money=1500 * sj;
        }
        else if (car.level == "youxidating_a")
        {
            jj = 0.05f;
            money = 3000 * sj;
        }
        else if (car.level == "youxidating_b")
        {
            jj = 0.1f;
            money = 5000 *sj;
        }
        else if (car.level == "youxidating_s")
        {
            jj = 0.2f;
            money = 8000 * sj;
        }

        UIEventListener.Get(cancelBtn.gameObject).onClick = cancelDown;
        UIEventListener.Get(confirmBtn.gameObject).onClick = confirmDown;

     

        // Runs before getCarQianghuaConfig below.
        MatchManager.playerLevel = MatchManager.pvpLevel;

        config = GameFacadeManager.Instance.getCarQianghuaConfig();

        // Example: tier b with doubling gives 10000; with coinAdd 10 this adds (0.1 + 0.1) *
        // 10000, for 12000. The label then reads "+12000(10%)", showing only coinAdd and not the
        // tier bonus.
        money += (int)((jj + config.coinAdd / 100f) * money);
        ConfigManager.GetInstance().Money = money;
        coinL.text = "+" + money + "(" + config.coinAdd + "%)";


        NewMatchUI ui = UIManager.GetInstance().getUI(PageType.match) as NewMatchUI;
        // Reads the match HUD's timer label, so the match page must still be registered with
        // UIManager.
        timeL.text = ui.timeL.text;

        ConfigManager configMgr = ConfigManager.GetInstance();

        // The smaller value is kept, so PlayerRank can only fall here, never rise.
        configMgr.PlayerRank = MatchManager.pvpLevel > configMgr.PlayerRank ? configMgr.PlayerRank : MatchManager.pvpLevel;

    }

    void cancelDown(GameObject go)
    {
        Exit();
        GameFacadeManager.Instance.nextPage(GameState.backJinji);
    }

    void confirmDown(GameObject go)
    {
        Exit();
        GameFacadeManager.Instance.nextPage(GameState.backJinji);
    }

}
