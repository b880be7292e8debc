/*
 * One button on the level select page. updateBtnState(int) loads the LevelConfig for a level
 * number and sets the background, mode name and title, then updates lock, stars and selection in
 * that order. A click makes the button the page's currBtn and refreshes the level info, and the
 * start button shows only when the level can be played. GameFacadeManager.isText makes every level
 * act unlocked.
 */
using UnityEngine;

public class NewLevelBtn : MonoBehaviour 
{


    public int lev;
    public NewLevelUI ui;
    public UIButton btn;
    public UILabel levelName;
    public UILabel lockname;

    public GameObject quan;
    public UISprite bg;
    public LevelConfig levelC;

    private int bigLevel;
    private bool isLock = false;
    public bool IsLock
    {
        get { return isLock; }
        set
        {
            isLock = value;
            // While isText is set, the lock visuals stay hidden even when isLock is true.
            if (isLock && !GameFacadeManager.isText)
            {
                lockObj.SetActive(true);
                jiesuoObj.SetActive(true);
                for (int i = 0; i < 3; i++)
                {
                    starArr[i].SetActive(false);
                }
            }
            else
            {
                lockObj.SetActive(false);
                jiesuoObj.SetActive(false);
            }
        }
    }

    public GameObject[] starArr;
    public GameObject lockObj;
    public GameObject jiesuoObj;
 

    void Start()
    {
        UIEventListener.Get(btn.gameObject).onClick = myBtnDown;
        quan.gameObject.SetActive(false);
    }

    /// <summary>
    /// Returns true only when getBigLevel reports 1 for the page's current Bindex, and stores that
    /// index in bigLevel along the way.
    /// </summary>
    bool isJiesuoBiglevel()
    {
        if (ui == null)
        {
            ui = UIManager.GetInstance().getUI(PageType.level) as NewLevelUI;
        }

        if (ui)
        {
            bigLevel = ui.Bindex;
            int a = ConfigManager.GetInstance().getBigLevel(bigLevel);

            if (a == 1)
            {
                return true;
            }
        }

        return false;
    }

    string getLockname()
    {
        // Maps matchtype codes to the mode name shown on the button; an unlisted code such as 4 or
        // 6 gives an empty string.
        switch (levelC.matchtype)
        {
            case 1:
                return "击杀赛";

            case 3:
                return "限时赛";

            case 7:
                return "黄金赛";

            case 8:
                return "淘汰赛";

            case 5:
                return "逆行赛";

            case 2:
                return "排位赛";

            case 9:
                return "加时赛";

            default:
                return string.Empty;
        }
        
    }

    void updateBtn()
    {

        ConfigManager me = ConfigManager.GetInstance();


        levelC = me.levelsConfig.GetCfg(lev);

        if (levelC != null)
        {
            if (levelC.mapbg == null || levelC.mapbg == string.Empty)
            {
                bg.spriteName = "minimap_01";
            }
            else
            {
                bg.spriteName = levelC.mapbg;
            }

            lockname.text = getLockname();

            levelName.text = levelC.name;
            updateBtnState();
        }
    }

    /// <summary>
    /// 更新某个关卡按钮状态
    /// </summary>
    public void updateBtnState(int L)
    {
        lev = L;
        updateBtn();
    }

    public void myBtnDown(GameObject go)
    {
        // Playable path: it needs a config, stores the level as CurrLevel and moves the highlight
        // ring from the old currBtn to this one.
        if (!isLock || GameFacadeManager.isText)
        {
            if (levelC != null)
            {
                ConfigManager.GetInstance().CurrLevel = lev;
                if (ui.currBtn != null)
                {
                    ui.currBtn.quan.SetActive(false);
                }
                ui.currBtn = this;
                ui.chanceSp(quan);
                ui.refreshLevelJieshao();
                ui.startBtn.gameObject.SetActive(true);
            }
        }

        // A locked button can still be selected so its info shows, but the start button is hidden
        // and CurrLevel is not changed.
        if (isLock && !GameFacadeManager.isText)
        {
            if (ui.currBtn != null)
            {
                ui.currBtn.quan.SetActive(false);
            }
            ui.currBtn = this;
            ui.chanceSp(quan);
            ui.refreshLevelJieshao();
            ui.startBtn.gameObject.SetActive(false);
        }
    }
    void currLevel()
    {
        if (ConfigManager.GetInstance().CurrLevel == lev)
        {
            if (ui == null)
            {
                ui = UIManager.GetInstance().getUI(PageType.level) as NewLevelUI;
            }
            ui.chanceSp(quan);
            // Relies on currLock having run just before, so that isLock is up to date.
            if (!isLock)
            {
                ui.startBtn.gameObject.SetActive(true);
            }
        }
        else
        {
            quan.SetActive(false);
        }
    }
    void currStar()
    {
        // The star count lights that many leading slots: 2 shows starArr[0] and starArr[1].
        int stars = ConfigManager.GetInstance().getPrefsLevelStar(lev);

        for (int i = 0; i < 3; i++)
        {
            starArr[i].SetActive(false);
        }

        for (int i = 0; i < stars; i++)
        {
            starArr[i].SetActive(true);
        }
    }

    void currLock()
    {
        // Levels are open up to one past the last finished level: with FinishLevel 4, level 5 is
        // open and level 6 is locked.
        if (lev <= ConfigManager.GetInstance().FinishLevel + 1)
        {
            IsLock = false;
        }
        else
        {
            IsLock = true;
        }
    } 

    /// <summary>
    /// 更新按钮
    /// </summary>
    public void updateBtnState()
    {
        if (ui == null)
        {
            ui = UIManager.GetInstance().getUI(PageType.level) as NewLevelUI;
            bigLevel = ui.Bindex;
        }

        // currStar runs after currLock, so a saved star count is shown again even after the IsLock
        // setter has hidden the stars.
        currLock();
        currStar();
        currLevel();
    }
}
