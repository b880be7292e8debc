/*
 * One opponent row in the competitive list. chanceL fills the labels from the AI and car configs,
 * and the challenge button stores the match setup in MatchManager and GameFacadeManager statics
 * before moving to the ready-match page.
 */
using UnityEngine;

public class jinjiroleItem : MonoBehaviour
{
    public UILabel carnameL;
    public UILabel usernameL;
    public UILabel rankL;
    public UILabel accL;
    public UILabel speedL;
    public UIButton tiaozhanBtn;
    public UISprite chepai;
    /// <summary>
    /// Opponent car used by tiaozhanDown. chanceL's carId parameter does not set this field, so
    /// callers must set it separately.
    /// </summary>
    public int carId;
    public int playerRank;
    public int pvpRank;
    JinjibisaiUI ui;

	// Use this for initialization
	void Start ()
	{
        UIEventListener.Get(tiaozhanBtn.gameObject).onClick = tiaozhanDown;

	}

    /// <summary>
    /// Acceleration is shown as accspeed divided by 10. carId selects the logo and name from
    /// carsConfig.
    /// </summary>
    public void chanceL(int aiId, int carId, string username, int rank)
    {
        AicarConfig aic =  ConfigManager.GetInstance().aicarsConfig.GetCfg(aiId);
        accL.text = ((float)(aic.accspeed / 10)).ToString();
        speedL.text = aic.maxspeed.ToString();
        usernameL.text = username;
        CarConfig carc = ConfigManager.GetInstance().carsConfig.GetCfg(carId);
        chepai.spriteName = carc.carlogo;
        carnameL.text = carc.name;
        rankL.text = rank.ToString();

    }

    void tiaozhanDown(GameObject go)
    {
        // A Tili of exactly 0 opens the notili page and blocks the challenge.
        if (ConfigManager.GetInstance().Tili == 0)
        {
            UIManager.GetInstance().openUI(PageType.notili);
            return;
        }
        MatchManager.pvpCarID = carId;
        // The player's current car port index is written both to MatchManager.playerCarID and
        // ConfigManager.Idx.
        ConfigManager.GetInstance().Idx = MatchManager.playerCarID = UICarPort.Instance.idx;
        MatchManager.playerLevel = playerRank;
        MatchManager.pvpLevel = pvpRank;
        GameFacadeManager.isPVP = true;
        // The PVP list closes before the page change, after all match statics are set.
        UIManager.GetInstance().closeUI(PageType.pvp);
        GameFacadeManager.Instance.nextPage(GameState.readyMatch);
    }
}
