/*
 * Level preview popup. setLevel stores the level id, fills the description, name and mode title
 * from its LevelConfig, and shows the three item counts. The start button makes that level current
 * and calls loadLevel, which sets the match type from the level, equips the car selected in
 * UICarPort and switches to the Matching state. Closing calls Exit and then moves the panel
 * off-screen rather than deactivating it.
 */
using UnityEngine;

public class PopModelUI : PopBase
{
    public UILabel bonu1L;
    public UILabel bonu2L;
    public UILabel bonu3L;

    public UILabel introduceL;

    public UIButton item1B;
    public UIButton item2B;
    public UIButton item3B;

    public UILabel item1L;
    public UILabel item2L;
    public UILabel item3L;

    public UIButton startBtn;
    public UIButton closeBtn;

    public UILabel modelNameL;
    public UILabel matchnameL;
    /// <summary>
    /// Set by setLevel and read when the start button is pressed.
    /// </summary>
    public int levels;

    public TweenPosition p1;
    public TweenPosition p2;
    void Start()
    {
        UIEventListener.Get(startBtn.gameObject).onClick = startDown;
        UIEventListener.Get(closeBtn.gameObject).onClick = closeDown;
    }

    void Update()
    {

    }

    public void startDown(GameObject go)
    {
        ConfigManager.GetInstance().CurrLevel = levels;
        loadLevel(levels);
    }


    void loadLevel(int levelId)
    {
        // The car comes from UICarPort's current index, cast to the uint id that carsConfig
        // expects.
        CarConfig config = ConfigManager.GetInstance().carsConfig.GetCfg((uint)UICarPort.Instance.idx);
        LevelConfig levelCfg = ConfigManager.GetInstance().levelsConfig.GetCfg(levelId);
        ConfigManager.GetInstance().CurrLevel = levelId;
        // The match type is taken from the level config before the state change, and it stays set
        // even if the car lookup fails.
        MatchManager.matchType = (MatchType)levelCfg.matchtype;
        // With no car config, CurrLevel and matchType have still changed, but the Matching state
        // is not entered.
        if (config != null)
        {
            EquipPart equipPart = new EquipPart();
            // A new EquipPart carrying only the car id replaces the player's previous equipped
            // parts.
            equipPart.CarID = config.ID;
            Player.GetInstance().UserMod.equipParts = equipPart;

            GameFacadeManager.Instance.nextPage(GameState.Matching);
        }
    }

    public void closeDown(GameObject go)
    {
        Debug.Log("close");
        Exit();
        // Exit does not hide the panel here; moving it 800 units down takes it out of view.
        gameObject.transform.localPosition = new Vector3(0, -800, 0);
    }


    public void setLevel(int level)
    {
        Debug.Log("level--------------- " + level);
        levels = level;

        LevelConfig config = ConfigManager.GetInstance().levelsConfig.GetCfg(levels);
        if (config != null)
        {
            introduceL.text = config.introduce;
            matchnameL.text = config.name;
            // Match types without a branch here leave modelNameL showing its previous text.
            if (config.matchtype == (int)MatchType.JINJI_MATCH)
            {
                modelNameL.text = "排位赛模式";
            }
            else if (config.matchtype == (int)MatchType.LAP_MATCH)
            {
                modelNameL.text = "破坏赛模式";
            }
            else if (config.matchtype == (int)MatchType.TIME_MATCH)
            {
                modelNameL.text = "限时赛模式";
            }
            else if (config.matchtype == (int)MatchType.PAOKU_MATCH)
            {
                modelNameL.text = "跑酷赛模式";
            }
        }

        setItemNum();
    }

    public void setItemNum()
    {
        // Each count is prefixed with "X", so a count of 3 shows as "X3".
        item1L.text = "X" + ConfigManager.GetInstance().CurrItem1;
        item2L.text = "X" + ConfigManager.GetInstance().CurrItem2;
        item3L.text = "X" + ConfigManager.GetInstance().CurrItem3;
    }
}
