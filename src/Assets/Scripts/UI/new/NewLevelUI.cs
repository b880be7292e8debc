/*
 * Drives a chapter-based level selection page. The total level count from the levels config is
 * split evenly across the chapter names in the level page's peizhi string, and one reusable button
 * per level slot is built. Setting Bindex refills those buttons and the star totals for that
 * chapter. It also opens the chapter unlock page when getBigLevel reports 0 for a chapter after
 * the first. chanceLevel and chanceLevel3 make the button for the next unfinished level currBtn
 * and scroll to it, and refreshLevelJieshao slides the intro panel tt out and back with that
 * level's description and star goals. Start must run before the chapter is changed, because
 * pageNum and levelnameArr are set there; chanceLevel3 recomputes them if pageNum is still zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewLevelUI : DangPage 
{
	public GameObject starObj;
	public GameObject gridObj;
    //特殊锁定星星带的名字
    public UILabel star1L;
    public UILabel star2L;
    public UILabel star3L;
	public UIScrollView scrollView;
	public GameObject tt;
	public UILabel levelName;
	public UILabel zhangName;
	public UILabel starL;
	public UILabel chuangguanL;
	public UIButton[] levenBtn;
	public UIButton leftBtn;
	public UIButton rightBtn;

	public GameObject  currSp ;
	
	private string[] levelnameArr;

	private TopUI topUI;

    public List<NewLevelBtn> levelList = new List<NewLevelBtn> ();
    //关卡简介
    public UILabel introduce1L;
    public UILabel introduce2L;
    //背景条
    private UISprite bgground;
	
	/// <summary>
	/// Scroll step in pixels, used by the O key scroll and by chanceLevel when it offsets gridObj.
	/// </summary>
	private int place = 280;

	/// <summary>
	/// Scroll step per button slot, used by chanceLevel3.
	/// </summary>
	private int itemPadding = 268;
	
	private int maxcount ;
	private int lastindex = 0;
	/// <summary>
	/// 1-based chapter index; the Bindex setter keeps it within 1..bigMaxLevel, but resetIndex
	/// writes it without that range check.
	/// </summary>
	private int bindex = 1;
    //锁定的关卡介绍
    public UILabel jiesuoL;
    //解锁章节类
    private JiesuoZhangjie zj;
	public int lv = 1;

    /// <summary>
    /// Levels per chapter, maxcount / bigMaxLevel with integer division.
    /// </summary>
    private int pageNum;

    /// <summary>
    /// Chapter count, the number of comma-separated names in levelnameArr.
    /// </summary>
    private int bigMaxLevel;

	public GameObject guaObj;

	public UIButton startBtn;
	
	public int Bindex
    {
        get
        {
            return bindex;
        }
        set 
        {
            // Out-of-range values are ignored, so leftDown on chapter 1 or rightDown on the last
            // chapter leaves the chapter unchanged.
            if (value < 1 || value > bigMaxLevel)
            {
                return;
            } 
            bindex = value;
            updateUI();
            // Chapter 1 and test mode are never locked; for a locked chapter the 0/18 text
            // overwrites the total that updateUI just wrote into starL.
            if (bindex > 1 && ConfigManager.GetInstance().getBigLevel(bindex) == 0 && !GameFacadeManager.isText)//关卡未开启
            {
				if (!UIManager.GetInstance().isExistPage(PageType.jiesuozhangjie))
				{
					zj = UIManager.GetInstance().openUI(PageType.jiesuozhangjie)as JiesuoZhangjie;
				}
				if (!zj.isOpen)
				{
					zj.Refresh(null);
				}
                zj.UpdateContent();
                starL.text = "0/18";
            }
            else if (zj != null)
            {
                zj.Exit();
                tt.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Sets the chapter without refreshing the UI; zero is ignored.
    /// </summary>
    public void resetIndex(int n)
    {
        if (n == 0)
        {
            return;
        }
        bindex = n;
    }

	public NewLevelBtn currBtn ;
	
	public NewLevelBtn lastBtn ;

	void Awake ()
	{
		topUI = UIManager.GetInstance().getUI(PageType.top)as TopUI;
	}

	/// <summary>
	/// Pins the page at its parent's origin every frame and forwards back/escape handling; the O
	/// key scrolls by one row of place pixels.
	/// </summary>
	void  Update ()
    {
        this.transform.localPosition = Vector3.zero;
		GameFacadeManager.Instance.backEscape ();
		if (Input.GetKeyDown(KeyCode.O))
		{
            scrollView.MoveRelative(new Vector3(0, 1 * place, 0));
		}
	}
    /// <summary>
    /// Maps a match type to its description; types with no case, such as 4 or 6, give an empty
    /// string.
    /// </summary>
    string getIntroducename(int L)
    {
        switch (L)
        {
           case 1:
                {
                    return "时间结束前，撞毁指定\n数量的赛车。根据撞毁\n数量决定评分";
                }
            case 2:
                {
                    return "跑完指定的圈数。\n根据抵达终点\n的排名决定评分";
                }
            case 3:
                {
                    return "在规定时间内完成指定\n圈数";
                }
            case 7:
                {
                    return "在倒计时期间，尽量收\n集更多的金币";
                }
            case 8:
                {
                    return "在倒计时期间不要落到\n最后一名，根据名次决\n定评分";
                }
            case 5:
                {
                    return "躲避逆行的车辆限定时间\n内到达终点";
                }
            case 9:
                {
                    return "时间结束前，根据指定时间\n跑完圈数。根据比赛完\n成圈数决定评分";
                }
            default:
                return string.Empty;
         }
    }
    /// <summary>
    /// For types 1, 3 and 5 the text uses L as a count or seconds; for 2 and 8 it uses the rank in
    /// star. Type 9 maps star to laps: 1 gives 3 laps, 3 gives 1, anything else gives 2.
    /// </summary>
    void getStarName(UILabel lab ,int type ,int L ,int star = 0)
    {
        switch (type)
        {
            case 1:
                {
                    lab.text = "累计撞毁" + L + "辆";
                }
                break;
            case 2:
                {
                    lab.text = "第" + star + "名";
                }
                break;
            case 3:
                {
                    lab.text = L + "秒内完成";
                }
                break;
            case 8:
                {
                    lab.text = "第" + star + "名";
                }
                break;
            case 5:
                {
                    lab.text = L + "秒内完成";
                }
                break;
            case 9:
                {
                    int remingL = 2;
                    if (star == 1)
                    {
                        remingL = 3;
                    }
                    if (star == 3)
                    {
                        remingL = 1;
                    }
                    lab.text = "完成" + remingL + "圈";
                }
                break;
            default:
                   break;
        }
          
    }
    /// <summary>
    /// Ignores both arguments and always writes the same unlock hint.
    /// </summary>
    void getFinishLevel(int type, int r)
    {
            jiesuoL.text = "完成本关1星以上解锁";
    }
    /// <summary>
    /// Type 7 hides the first two labels and uses star3L for a single message. Other types pass
    /// ranks 3, 2, 1 to labels one to three, so for ranking types the third star reads first place.
    /// </summary>
    void UpdateStarL()
    {
        if (currBtn != null)
        {
            LevelConfig lvcfg = currBtn.levelC;
            if (lvcfg.matchtype == 7)
            {
                star1L.gameObject.SetActive(false);
                star2L.gameObject.SetActive(false);
                star3L.text = "完成比赛即可获得三星";
            }
            else 
            {
                star1L.gameObject.SetActive(true);
                star2L.gameObject.SetActive(true);
                if (lvcfg.matchtype == 2)
                {
                    getStarName(star1L, 2, lvcfg.star1num, 3);
                    getStarName(star2L, 2, lvcfg.star2num, 2);
                    getStarName(star3L, 2, lvcfg.star3num, 1);
                }
                else 
                {
                    getStarName(star1L, lvcfg.matchtype, lvcfg.star1num, 3);
                    getStarName(star2L, lvcfg.matchtype, lvcfg.star2num, 2);
                    getStarName(star3L, lvcfg.matchtype, lvcfg.star3num, 1);
                }
            }
        }
    }
    /// <summary>
    /// bigMaxLevel must be nonzero before initLevelUI, since it divides by it.
    /// </summary>
    protected override void Start()
    {
		UIEventListener.Get(leftBtn.gameObject).onClick = leftDown;
		UIEventListener.Get(rightBtn.gameObject).onClick = rightDown;
        UIEventListener.Get(startBtn.gameObject).onClick = startDown;
		PagesConfig c = ConfigManager.GetInstance().pagesConfig;
		PageConfig cfg = c.GetCfg(PageType.level.ToString());
		levelnameArr = cfg.peizhi.Split(',');
        bigMaxLevel = levelnameArr.Length;
        initLevelUI();
    }

    /// <summary>
    /// Builds pageNum buttons under guaObj that are reused for every chapter; for example, 36
    /// levels and 2 names give pageNum 18 and objects l0 to l17.
    /// </summary>
    private void initLevelUI()
    {
        maxcount = ConfigManager.GetInstance().levelsConfig.GetCount();
        pageNum = maxcount / bigMaxLevel;
        GameObject tmp = null;

        NewLevelBtn nlvl = null;

        for (int i = 0; i < pageNum; i++)
        {
                tmp = Instantiate(Resources.Load(ResourcePathDefine.ResourceUIPath + "zhangjie02")) as GameObject;
                tmp.name = "l" + i;
                tmp.transform.parent = guaObj.transform;
                tmp.transform.localScale = Vector3.one;
                nlvl = tmp.GetComponent<NewLevelBtn>();
                this.levelList.Add(nlvl);
        }

        chanceLevel();  
    }


    /// <summary>
    /// Chapter bindex covers levels (bindex-1)*pageNum+1 to bindex*pageNum; for example, pageNum 18
    /// and chapter 2 give levels 19 to 36. Each button gets its level number and loses its
    /// highlight ring quan, which only currBtn gets back.
    /// </summary>
    public void updateUI() 
    {
        int xStartIndex = (bindex - 1) * pageNum + 1;

        int xEndIndex = bindex * pageNum;

        // If the end runs past maxcount, it is cut to start-1 plus maxcount % pageNum.
        xEndIndex = xEndIndex > maxcount ? (bindex - 1) * pageNum + maxcount % pageNum : xEndIndex;

        refreshStar(xStartIndex, xEndIndex);

        int index = 0;

        int levelC = 0;

        this.zhangName.text = "第" + bindex + "章";

        this.levelName.text = this.levelnameArr[bindex - 1];

        for (levelC = xStartIndex; levelC <= xEndIndex; levelC++)
        {
            levelList[index].gameObject.SetActive(true);
            //然后更新关卡按钮
            levelList[index].updateBtnState(levelC);
            this.levelList[index].quan.SetActive(false);
            index++;
        }
        if (currBtn != null)
        {
            currBtn.quan.SetActive(true);
        }
    }
    /// <summary>
    /// The chapter maximum is three stars per level; chuangguanL shows the accumulated stars over
    /// all levels.
    /// </summary>
    void refreshStar(int startL, int endL)
    {
        int maxleijiS = pageNum * 3;
        int leijiL = ConfigManager.GetInstance().getLeijiZhangStar(startL, endL);
        this.starL.text = leijiL + "/" + maxleijiS;
        this.chuangguanL.text = ConfigManager.GetInstance().getLeijiStar().ToString();
        refreshLevelJieshao();
    }
  
    /// <summary>
    /// Runs only when currBtn differs from lastBtn. It slides tt to x=1000 over 0.3s and updates
    /// the goal labels at once; after 0.6s showJieshao slides tt back with the new name and
    /// description.
    /// </summary>
    public  void  refreshLevelJieshao()
    {
        if (currBtn != null)
        {
            if (lastBtn == null || lastBtn != currBtn)
            {
                // A finishStar of 0 is treated as 1.
                int r = currBtn.levelC.finishStar == 0 ? 1 : currBtn.levelC.finishStar;
                getFinishLevel(currBtn.levelC.matchtype, r);
                UpdateStarL();
                lastBtn = currBtn;
                TweenPosition ts = TweenPosition.Begin(tt, 0.3f, new Vector3(1000, 0, 0));
                ts.PlayForward();
                Invoke("showJieshao", 0.6f);
            }
        }
    }
    void showJieshao()
    {
        if (currBtn != null)
        {
            TweenPosition ts = TweenPosition.Begin(tt, 0.3f, new Vector3(0, 0, 0));
            ts.PlayForward();
            introduce1L.text = currBtn.levelC.name;
            this.introduce2L.text = getIntroducename(currBtn.levelC.matchtype);
        }
    }
    /// <summary>
    /// Shows the page and hides the top bar's match elements; after 0.1s ddd shows the shop sprite
    /// with this page's title. chanceLevel3 then selects the level for the current chapter. The
    /// camera's AudioSource is disabled when IsCloseYinxiao is set.
    /// </summary>
    public override void Refresh(object refreshData)
    {
        GameFacadeManager.Instance.isYellow = true;
        this.isOpen = true;
        this.gameObject.SetActive(true);
		topUI.closeInMatch();
		Invoke("ddd", 0.1f);
        chanceLevel3();
        UIManager.GetInstance().maskUI.gameObject.SetActive(false);
		if (GameFacadeManager.Instance.IsCloseYinxiao)
		{
			GameObject objs = GameObject.Find("Camera");
			if (objs != null)
			{
				AudioSource asa = objs.GetComponent<AudioSource>();
				if (asa != null)
				{
					asa.enabled = false;
				}
			}
		}
    }
	void ddd()
	{
		topUI.shopSp.gameObject.SetActive(true);
		topUI.shopL.text = "推图赛";
	}
    /// <summary>
    /// Restores the mask depth and the top bar, and closes the unlock page if one was opened.
    /// </summary>
    public override void Exit()
    {
        base.Exit();
        UIManager.GetInstance().setMaskDepth(23);
		topUI.openInMatch();
        if (zj != null)
        {
            zj.Exit();
        }

    }
	/// <summary>
	/// Keeps at most one of these sprites active at a time.
	/// </summary>
	public void  chanceSp(GameObject s)
	{
		if (this.currSp != null)
		{
			this.currSp.SetActive(false);
		}
		this.currSp = s;
		this.currSp.SetActive(true);
	}
	/// <summary>
	/// Targets level FinishLevel+1 and finds its chapter by ceiling division: pageNum 18 and
	/// FinishLevel 20 give index 21, and 21 % 18 = 3, so the chapter is 21/18 + 1 = 2.
	/// </summary>
	public void chanceLevel()
    {
        int index = ConfigManager.GetInstance().FinishLevel + 1;

        if (index == 0)
        {
            index = 1;
        }

        int bIndex = (index % pageNum == 0) ? (index / pageNum) : (index / pageNum + 1);

        Bindex = bIndex;

        int tmp = 0;
        // Matches on the lev values of the buttons for the chapter that Bindex just displayed.
        for (int i = 0; i < levelList.Count; i++)
        {
            if (levelList[i].lev == index)
            {
                tmp = i;
                currBtn = levelList[i];
                Invoke("ww", 0.5f);
                break;
            }
        }
        // Slots past the second move the grid up by (slot-1)*place; for example, slot 4 gives
        // 3*280 = 840.
        if (tmp > 1)
        {
            tmp--;
            tmp *= place;
            gridObj.transform.localPosition = new Vector3(0, tmp, 0);
        }
        refreshLevelJieshao();
    }
    /// <summary>
    /// Called 0.5s after a selection to show the ring and refresh the intro; refreshLevelJieshao
    /// does nothing if the selection has not changed.
    /// </summary>
    void ww()
    {
        currBtn.quan.SetActive(true);
        refreshLevelJieshao();
    }

    /// <summary>
    /// For type 7, a zero Ticket on an already finished level opens the gold page instead of
    /// starting. Otherwise Ticket is set to 0 before the level is recorded, PVP is turned off and
    /// the game moves to readyMatch.
    /// </summary>
    public void startDown(GameObject go)
    {
        if (currBtn != null)
        {
            if (currBtn.levelC.matchtype == 7)
            {
                if (ConfigManager.GetInstance().Ticket == 0 && ConfigManager.GetInstance().FinishLevel >= currBtn.lev)
                {
                    UIManager.GetInstance().openUI(PageType.gold);
                    return;
                }
                ConfigManager.GetInstance().Ticket = 0;
            }
			Debug.Log ("currBtn.lev  " + currBtn.lev + "  " + ConfigManager.GetInstance().CurrLevel);
			ConfigManager.GetInstance().CurrLevel = currBtn.lev;
			GameFacadeManager.isPVP = false;
            GameFacadeManager.Instance.nextPage(GameState.readyMatch);
        }
    }

    public void rightDown(GameObject go)
    {
        Bindex++;
        chanceLevel3();
    }

    public void leftDown(GameObject go)
    {
        Bindex--;
        chanceLevel3();
    }
    

	/// <summary>
	/// Selects a level in the chapter currently shown: the next unfinished level, or the chapter's
	/// last level once progress has passed it. pageNum is rebuilt here when Refresh runs before
	/// Start.
	/// </summary>
	public void  chanceLevel3()
	{
		int index = ConfigManager.GetInstance().FinishLevel + 1;
        int maxindex = index;
        if (pageNum == 0)
        {
            maxcount = ConfigManager.GetInstance().levelsConfig.GetCount();
            if (bigMaxLevel == 0)
            {
                PagesConfig c = ConfigManager.GetInstance().pagesConfig;
                PageConfig cfg = c.GetCfg(PageType.level.ToString());
                levelnameArr = cfg.peizhi.Split(',');
                bigMaxLevel = levelnameArr.Length;
            }
            pageNum = maxcount / levelnameArr.Length; 
        }
        // Position of the next level within its chapter; 0 means it falls on the chapter's last
        // slot.
        int drr = index % pageNum;
        int iStartIndex = (bindex - 1) * pageNum + 1;
        int iEndIndex = bindex * pageNum;
        // For example, pageNum 18, chapter 2 and FinishLevel 40 give an end of 36, so maxindex
        // becomes 36.
        if (ConfigManager.GetInstance().FinishLevel >= iEndIndex)
        {
            maxindex = iEndIndex;
        }
        if (currBtn != null)
        {
            currBtn.quan.SetActive(false);
        }
        int tmpp = maxindex - drr;
        int times = -1;
        for (int i = 0; i < levelList.Count; i++)
        {
            if (levelList[i].lev == maxindex)
            {
                times = i;
                currBtn = levelList[i];
                Invoke("ww", 0.5f);
                break;
            }
        }
        // With times 5 and drr 6 the scroll is 5*268 - 4*268 = 268. Slot 0 gives 176 and the last
        // slot gives 1067 before the drr adjustment, and drr 0 gives no scroll. If no button
        // matches, times stays -1 and the base is -268.
        int tmps = times * itemPadding;
        if (times == 0)
        {
            tmps = itemPadding - 92;
        }
        if (times == pageNum - 1)
        {
            tmps = itemPadding * 4 - 5;
        }
        if (drr >= 3)
        {
            tmps -= (drr -2) * itemPadding;
        }
        if (drr == 0)
        {
            tmps = 0;
        }
        scrollView.MoveRelative(tmps, tmps);
        refreshLevelJieshao();
	}
}
