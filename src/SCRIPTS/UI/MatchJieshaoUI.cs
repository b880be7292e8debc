/*
 * Introduces the current level before a race. Start reads the level config for CurrLevel, stores
 * its match type in MatchManager.matchType and sets the mode and description labels from it. The
 * start button equips the car selected in UICarPort and moves on to GameState.Matching, and close
 * hides the panel and refreshes the car port.
 */
using UnityEngine;

public class MatchJieshaoUI : MonoBehaviour 
{
    public UIButton skill1;
    public UIButton skill2;
    public UIButton skill3;

    public UIButton startBtn;

    public UIButton closeBtn;

    public UILabel bonu1;
    public UILabel bonu2;
    public UILabel bonu3;

    public UILabel nameL;
    public UILabel modelL;
    public UILabel jieshaoL;

    public GameObject gg; 

    void Start()
    {
        CarConfig cc = ConfigManager.GetInstance().carsConfig.GetCfg((uint)UICarPort.Instance.idx);

        LevelConfig lc = ConfigManager.GetInstance().levelsConfig.GetCfg(ConfigManager.GetInstance().CurrLevel);
        // The field is static, so this choice stays in effect for whatever runs next, including
        // the match that loadLevel starts.
        MatchManager.matchType = (MatchType)lc.matchtype;

        UIEventListener.Get(skill1.gameObject).onClick = s1Down;
        UIEventListener.Get(skill2.gameObject).onClick = s2Down;
        UIEventListener.Get(skill3.gameObject).onClick = s3Down;
        UIEventListener.Get(startBtn.gameObject).onClick = startDown;
        UIEventListener.Get(closeBtn.gameObject).onClick = closeDown;



        nameL.text = "夜间巡游";
 
        // Only these three match types set text; for any other type the labels keep their scene
        // values.
        if (MatchManager.matchType == MatchType.KILL_MATCH)
        {
            modelL.text = "击杀赛模式";
            jieshaoL.text = "杀死指定数量汽车";
        }
        else if (MatchManager.matchType == MatchType.LAP_MATCH)
        {
            modelL.text = "排位赛模式";
            jieshaoL.text = "尽快到达终点，前三名获得赛道优胜";
        }
        else if (MatchManager.matchType == MatchType.TIME_MATCH)
        {
            modelL.text = "竞速赛模式";
            jieshaoL.text = "到达指定排名获取胜利";
        }
    }

    void loadLevel()
    {
        // If the selected index has no car config, nothing is equipped and the page does not
        // change.
        CarConfig cc = ConfigManager.GetInstance().carsConfig.GetCfg((uint)UICarPort.Instance.idx);
        if (cc != null)
        {
            // A new EquipPart holding only CarID replaces the player's previous equipment object.
            EquipPart cmod = new EquipPart();
            cmod.CarID = cc.ID;
            Player.GetInstance().UserMod.equipParts = cmod;
            GameFacadeManager.Instance.nextPage(GameState.Matching);
        }
    }

    public void s1Down(GameObject go)
    {

    }

    public void s2Down(GameObject go)
    {

    }
    public void s3Down(GameObject go)
    {

    }
    public void startDown(GameObject go)
    {
        loadLevel();
    }

    public void closeDown(GameObject go)
    {
        this.gameObject.SetActive(false);
        UICarPort.Instance.Refresh(null);
    }

 
 
    void Update()
    {
        
    }
}
