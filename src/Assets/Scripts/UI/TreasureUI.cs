/*
 * Runs a 16-slot prize wheel page where the player pays for one draw or a run of ten draws. Start
 * fills each slot from comma-separated page config, and the click handlers charge the price before
 * arming a draw. Each frame, Update calls whatever step exec holds, so the spin is a small state
 * machine: a quick phase that shortens the step delay, a slow phase that lengthens it, then an
 * award step. The stop slot is picked up front by weighted random from rankArr plus eight full
 * laps. The multi draw repeats this with a one-second pause and records each result in bonuList.
 */
using UnityEngine;
using System.Collections.Generic;

public class TreasureUI : UIBase {


    /// <summary>
    /// Signature of a per-frame step; exec holds the one Update calls, and swapping it is how the
    /// draw moves between phases.
    /// </summary>
    private delegate void runMeth();
    public UILabel oneL;
    public UILabel mutiL;
	public int oneMoney;
	public int mutiMoney;
    private TopUI topUI;
    public UIButton jumpBtn;
	private string[] typeArr;
	private string[] numArr;
	private string[] rankArr;
	public TreasureItem[] treasureArr;
	public UIButton oneBtn;
	public UIButton mutibtn;
    public Transform caport;
	public UISprite sp;
	private runMeth exec;
    /// <summary>
    /// Slot to stop on plus the laps still to run; each wrap past slot 15 takes 16 off, so it
    /// reaches the real slot only on the last lap.
    /// </summary>
    private int stopIndex;
    /// <summary>
    /// Slot currently highlighted, 0 to 15.
    /// </summary>
    private int index = 0;
	/// <summary>
	/// Number of draws already awarded in the current multi draw; compared against drawCount.
	/// </summary>
	private int mutiIndex=0;
	/// <summary>
	/// Slot results of the multi draw in order, cleared when a new multi draw is paid for.
	/// </summary>
	private List<int> bonuList=new List<int>();
	private float waitTime=0;
    private int currPane=0;
    /// <summary>
    /// True while no draw is running; despite the name, this is the state in which the draw buttons
    /// are enabled.
    /// </summary>
    private bool isForbidden = true;
    private int drawCount = 10;
    /// <summary>
    /// Seconds between slot steps; starts at 0.2, drops by 0.01 per step to a 0.01 floor, then
    /// rises by 0.1 per step to a 0.3 cap.
    /// </summary>
    private float speed = 0.2f;
    private float tmpspeed = 0.1f;
    /// <summary>
    /// Time gathered since the last step, reset by each step.
    /// </summary>
    private float stepTime = 0;
    private float beishu;
	public UILabel label;
	/// <summary>
	/// Steps taken in the quick phase; once past 128 with speed at its floor, the slow phase
	/// begins.
	/// </summary>
	public int cc=0;
    #region 禁止点击模块
    public bool IsForbidden
    {
        get
        {
            return isForbidden;
        }
        // Skips repeat writes; otherwise toggles both draw buttons and the top bar's buttons
        // together. It uses topUI, which only Refresh or Exit look up.
        set
        {
            if (isForbidden == value)
            {
                return;
            }
            isForbidden = value;
            oneBtn.enabled = isForbidden;
            mutibtn.enabled = isForbidden;
            oneBtn.isEnabled = isForbidden;
            mutibtn.isEnabled = isForbidden;
            topUI.forbiddenBtn(isForbidden);

        }
    }
    #endregion
    #region Page 基础操作模块 获取topUI
    public override void Exit()
    {
        base.Exit();
        UIManager.GetInstance().maskUI.gameObject.SetActive(false);
        if (topUI == null)
        {
            topUI = UIManager.GetInstance().getUI(PageType.top) as TopUI;
        }
        // Restores the top bar pane that Refresh closed.
        topUI.openNoAddPane();
    }
    public override void Refresh(object refreshData)
    {
		base.Refresh(refreshData);
        UIEventListener.Get(jumpBtn.gameObject).onClick = jumpDown;
        // Drops any running step so a reopened page starts idle.
        exec = idle;
        UIManager.GetInstance().maskUI.gameObject.SetActive(true);
        if (topUI == null)
        {
            topUI = UIManager.GetInstance().getUI(PageType.top) as TopUI;
        }
        topUI.closeNoAddPane();
        jumpBtn.gameObject.SetActive(false);
        label.text = string.Empty;
        // Prices come from inspector fields and are shown on the two buttons.
        oneL.text = oneMoney.ToString();
        mutiL.text = mutiMoney.ToString();
    }
    #endregion
    /// <summary>
    /// Skips the rest of a running multi draw by rolling the remaining results at once and handing
    /// the whole list to the jump page. Example: with 3 draws awarded, bonuList holds 3 slots,
    /// jumpCalc adds 7 more, and startIndex 3 marks where the new ones begin.
    /// </summary>
    void jumpDown(GameObject go)
    {
        if (!IsForbidden)
        {
            exec = idle;
            jumpCalc();
            LianxuChoujiang page = (UIManager.GetInstance().openUI(PageType.jump)) as LianxuChoujiang;
			page.startIndex=mutiIndex;
            page.setContent(bonuList);
            IsForbidden = true;
            // Clears the highlight and counters so the wheel is left at rest.
            resetDuobao();
            jumpBtn.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Treats -1 as slot 15, so a caller looking one slot back from slot 0 wraps to the last slot.
    /// </summary>
    public TreasureItem getItem(int slot)
    {
        if (slot == -1)
        {
            slot = 15;
        }
        return treasureArr[slot];
    }
    void idle()
    {
    }
    /// <summary>
    /// Moves the highlight to slot n and mirrors that slot's sprite and name in the large display.
    /// Only slot n-1 is cleared, so for n 0 the caller must clear slot 15 itself, as duobao and
    /// mduobao do on the wrap.
    /// </summary>
    void setItem(int n)
    {
        int previous = n - 1;
        if (previous > -1)
        {
            treasureArr[previous].dangban.gameObject.SetActive(false);
        }
        treasureArr[n].dangban.gameObject.SetActive(true);
        sp.atlas = treasureArr[n].sp.atlas;
        sp.spriteName = treasureArr[n].sp.spriteName;
        label.text = treasureArr[n].treasureNameLab.text;

        // Remembered so resetDuobao can clear this highlight later.
        currPane = n;
    }

    #region 单次多宝

    void startOneDuobao()
    {
        // The spin is timed with Time.deltaTime, which stays at zero if the time scale is left at
        // 0.
        Time.timeScale = 1;
        speed = 0.2f;
        IsForbidden = false;
        resetDuobao();
        exec = quickDuobao;
    }

    /// <summary>
    /// Awards the single-draw prize from the slot's own configured type and amount, then returns
    /// the page to idle. Types 0 to 3 write Num to money or one of three item counters; type 4
    /// unlocks car Num. Any other type awards nothing but still ends the draw.
    /// </summary>
    void JiangliType(int n)
    {
        TreasureItem tmpItem = this.treasureArr[n];

        if (tmpItem.itemType == 0)
        {
            ConfigManager.GetInstance().Money = tmpItem.Num;
			GameFacadeManager.Instance.openTipTxt("金币 +" + tmpItem.Num);
        }
        if (tmpItem.itemType == 1)
        {
            ConfigManager.GetInstance().CurrItem1 = tmpItem.Num;
			GameFacadeManager.Instance.openTipTxt("氮气 +" + tmpItem.Num);
        }
        if (tmpItem.itemType == 2)
        {
            ConfigManager.GetInstance().CurrItem2 = tmpItem.Num;
			GameFacadeManager.Instance.openTipTxt("护盾 +" + tmpItem.Num);
        }
        if (tmpItem.itemType == 3)
        {
            ConfigManager.GetInstance().CurrItem3 = tmpItem.Num;
			GameFacadeManager.Instance.openTipTxt("导弹 +" + tmpItem.Num);
        }
        if (tmpItem.itemType == 4)
        {
            ConfigManager.GetInstance().setUnlockCar(tmpItem.Num);
			GameFacadeManager.Instance.openTipTxt("恭喜抽中"+tmpItem.carname);
        }
        IsForbidden = true;
        exec = idle;

    }

    /// <summary>
    /// 获取随机道具
    /// </summary>
    /// <returns></returns>
    int backJilv()
    {

        // Each nonzero entry of rankArr takes the next run of numbers in 1..100. Example: weights
        // 10,0,30 give slot 0 for 1-10 and slot 2 for 11-40, so a roll of 25 returns 2. A roll
        // past the weights' sum returns 0.
        int tmpRand = Random.Range(1, 101);

        int count = rankArr.Length;
        int minNum = 0;
        int maxNum = 0;
        int tmpNum = 0;
        for (int i = 0; i < count; i++)
        {
            // int.Parse throws on an entry that is not a whole number.
            tmpNum = int.Parse(rankArr[i]);
            if (tmpNum == 0)
            {
                continue;
            }
            minNum = maxNum + 1;
            maxNum += tmpNum;
            if (tmpRand >= minNum && tmpRand <= maxNum)
            {
                return i;
            }
        }
        return 0;
    }

    /// <summary>
    /// Advances one slot and awards the single draw once the laps in stopIndex are used up and
    /// index passes the target.
    /// </summary>
    void duobao()
    {
        stepTime = 0;
        index++;
        // On a wrap, slot 15's highlight is cleared here and one lap is taken off stopIndex.
        // Target 15 never lets index exceed it, so a negative stopIndex means slot 15 was the
        // target: 15+128 = 143 falls to -1 after the ninth wrap.
        if (index == 16)
        {
            treasureArr[index - 1].dangban.gameObject.SetActive(false);
            index = 0;
            stopIndex = stopIndex - 16;
            if (stopIndex < 0)
            {
                stopIndex = 15;
                JiangliType(stopIndex);
                return;
            }
        }
        // Example: target 5 is stored as 133; after eight wraps it is 5, and the step to index 6
        // awards slot 5.
        if (index > stopIndex)
        {
			JiangliType(stopIndex);
        }
    }

    #endregion

    #region 多连多宝

    /// <summary>
    /// Same set-up as the single draw, but it also shows the jump button and zeroes the draw
    /// counter; bonuList is cleared by the caller.
    /// </summary>
    void startMutiDuobao()
    {
        jumpBtn.gameObject.SetActive(true);
        Time.timeScale = 1;
        speed = 0.2f;
        cc = 0;
		
        IsForbidden = false;
        mutiIndex = 0;
        resetDuobao();
        exec = runQuickMutiDuobao;
    }
    /// <summary>
    /// Prepares one spin: clears counters and the old highlight, then draws a new target eight laps
    /// (128 steps) ahead.
    /// </summary>
    void resetDuobao()
    {
        stepTime = 0;
        cc = 0;
        index = 0;
        treasureArr[currPane].dangban.gameObject.SetActive(false);
        stopIndex = backJilv();
        stopIndex += 16 * 8;
    }
	/// <summary>
	/// Rolls one result for each draw not yet awarded, from mutiIndex up to drawCount, with the
	/// wheel's weights; the spin in progress is rolled afresh here.
	/// </summary>
	void jumpCalc(){
		for(int i=mutiIndex;i<drawCount;i++){
			bonuList.Add(backJilv());
		}
	}

    /// <summary>
    /// Fast phase: each step takes 0.01 s off the delay until it reaches 0.01, and it hands over to
    /// the slow phase only once speed is at that floor and more than 128 steps have been taken.
    /// </summary>
    void quickDuobao()
    {
        if (speed <= 0.01f)
        {
            speed = 0.01f;
            if (cc > 16 * 8)
            {
                stepTime = 0;
                exec = slowDuobao;
                return;
            }
        }
        
        stepTime += Time.deltaTime;
        // The highlight is redrawn every frame, not only on steps.
        setItem(index);
        if (stepTime > speed)
        {
            cc++;
            speed -= 0.01f;
            duobao();
        }
    }
    /// <summary>
    /// Slow phase: each step adds 0.1 s to the delay, up to 0.3 s, until duobao awards the prize.
    /// The target is counted in laps, independent of which phase is running.
    /// </summary>
    void slowDuobao()
    {
        stepTime += Time.deltaTime;
        setItem(index);
        if (stepTime > speed)
        {
            speed += 0.1f;
            if (speed > 0.3f)
            {
                speed = 0.3f;
            }
            duobao();
        }
    }
    /// <summary>
    /// Multi-draw copy of slowDuobao, stepping with mduobao.
    /// </summary>
    void runSlowMutiDuobao()
    {
        stepTime += Time.deltaTime;
        setItem(index);
        if (stepTime > speed)
        {
            speed += 0.1f;
            if (speed > 0.3f)
            {
                speed = 0.3f;
            }
            mduobao();
        }
    }
    /// <summary>
    /// Multi-draw copy of quickDuobao, stepping with mduobao; wait also returns here for each next
    /// draw.
    /// </summary>
    void runQuickMutiDuobao()
    {
        if (speed <= 0.01f)
        {
            speed = 0.01f;
            if (cc > 16 * 8)
            {
                stepTime = 0;
                exec = runSlowMutiDuobao;
                return;
            }
         }
        
        stepTime += Time.deltaTime;
        setItem(index);
        if (stepTime > speed)
        {
            cc++;
            speed -= 0.01f;
            mduobao();
        }
    }
    /// <summary>
    /// Same lap counting as duobao, but instead of awarding directly it switches exec to jiangli,
    /// so the award runs on the next frame.
    /// </summary>
    void mduobao()
    {
        stepTime = 0;
        index++;
        if (index == 16)
        {
            treasureArr[index - 1].dangban.gameObject.SetActive(false);
            index = 0;
            stopIndex = stopIndex - 16;
            if (stopIndex < 0)
            {
                stopIndex = 15;
                exec = jiangli;
                return;
            }
        }
        if (index > stopIndex)
        {
            exec = jiangli;
        }
    }

    void jiangli()
    {
        // Recorded before the award, so bonuList holds every awarded slot in order.
        bonuList.Add(stopIndex);
        JiangliMutiType(stopIndex);
    }

    /// <summary>
    /// Multi-draw prizes are fixed per slot in this switch rather than read from the slot's config.
    /// After the award it counts the draw and either ends the run at drawCount (10) or waits before
    /// the next spin. A slot outside 0..15 awards nothing but still counts.
    /// </summary>
    void JiangliMutiType(int slot)
    {
        // Resets the quick phase for the next spin.
        cc = 0;
        speed = 0.2f;
        switch (slot)
        {
            case 0:
                ConfigManager.GetInstance().Money = 5000;
				GameFacadeManager.Instance.openTipTxt("获取金币 +5000");
                break;
            case 1:
                ConfigManager.GetInstance().setUnlockCar(5);
                GameFacadeManager.Instance.openTipTxt("恭喜抽中法拉利");
                break;
            case 2:
                ConfigManager.GetInstance().Money = 3000;
				GameFacadeManager.Instance.openTipTxt("获取金币 +3000");
                break;
            case 3:
                ConfigManager.GetInstance().setUnlockCar(9);
				GameFacadeManager.Instance.openTipTxt("恭喜抽中布拉迪");
                break;
            case 4:
                ConfigManager.GetInstance().CurrItem1 = 3;
				GameFacadeManager.Instance.openTipTxt("冲刺+3");
                break;
            case 5:
                ConfigManager.GetInstance().Money = 20000;
				GameFacadeManager.Instance.openTipTxt("获取金币 +20000");
                break;
            case 6:
                ConfigManager.GetInstance().CurrItem2 = 3;
				GameFacadeManager.Instance.openTipTxt("防御+3");
                break;
            case 7:
                ConfigManager.GetInstance().Money = 5000;
				GameFacadeManager.Instance.openTipTxt("获取金币 +5000");
                break;
            case 8:
                ConfigManager.GetInstance().setUnlockCar(6);
				GameFacadeManager.Instance.openTipTxt("恭喜抽中兰博基尼");
                break;
            case 9:
                ConfigManager.GetInstance().CurrItem3 = 3;
				GameFacadeManager.Instance.openTipTxt("闪电+3");
                break;
            case 10:
                ConfigManager.GetInstance().Money = 10000;
				GameFacadeManager.Instance.openTipTxt("获取金币 +10000");
                break;
            case 11:
                ConfigManager.GetInstance().CurrItem1 = 3;
				GameFacadeManager.Instance.openTipTxt("冲刺+3");
                break;
            case 12:
                ConfigManager.GetInstance().Money = 3000;
				GameFacadeManager.Instance.openTipTxt("获取金币 +3000");
                break;
            case 13:
                ConfigManager.GetInstance().setUnlockCar(4);
				GameFacadeManager.Instance.openTipTxt("恭喜抽中大黄蜂");
                break;
            case 14:
                ConfigManager.GetInstance().Money = 9000;
				GameFacadeManager.Instance.openTipTxt("获取金币 +9000");
                break;
            case 15:
                ConfigManager.GetInstance().CurrItem3 = 3;
			GameFacadeManager.Instance.openTipTxt("闪电+3");
                break;



        }
        mutiIndex++;
        if (mutiIndex >= drawCount)
        {
            jumpBtn.gameObject.SetActive(false);
            IsForbidden = true;
            exec = idle;
        }
        else
        {
            exec = wait;
        }
    }

    /// <summary>
    /// Pauses just over one second between multi draws, then starts the next spin with a fresh
    /// target.
    /// </summary>
    void wait()
    {
        waitTime += Time.deltaTime;
        if (waitTime > 1)
        {
            waitTime = 0;
            resetDuobao();
            exec = runQuickMutiDuobao;
        }
    }

    #endregion

    /// <summary>
    /// Runs the current step each frame; while idle it also calls backEscape every frame.
    /// </summary>
    void Update()
    {
        exec();
        if (IsForbidden)
        {
            GameFacadeManager.Instance.backEscape();
        }
    }

    /// <summary>
    /// Fills each slot from the treasure page config. typeArr gives the count, so numArr and
    /// treasureArr need at least that many entries; rankArr supplies the weights backJilv uses.
    /// </summary>
    void Start()
    {
        exec = idle;
        UIEventListener.Get(oneBtn.gameObject).onClick = oneDown;
        UIEventListener.Get(mutibtn.gameObject).onClick = muitiDown;
        PageConfig tmpPage = ConfigManager.GetInstance().pagesConfig.GetCfg(PageType.treasure.ToString());
        typeArr = tmpPage.peizhi.Split(',');
		numArr = tmpPage.dhpeizhi.Split(',');
		rankArr=tmpPage.czpeizhi.Split(',');

        int tmpType = 0;
        int tmpNum = 0;
        for (int i = 0; i < typeArr.Length; i++)
        {
            tmpType = int.Parse(typeArr[i]);
            tmpNum = int.Parse(numArr[i]);
            treasureArr[i].setSp(tmpType, tmpNum,i);
        }
    }

    /// <summary>
    /// Closes this page before moving the game to the scUI state.
    /// </summary>
    public void scDown(GameObject go)
    {
        Exit();
        GameFacadeManager.Instance.nextPage(GameState.scUI);
    }
    public void backDown(GameObject go)
    {
    }

    /// <summary>
    /// Charges oneMoney; when payFailByGotoShop returns false, only a not-enough-coins tip is shown
    /// and no draw starts.
    /// </summary>
    public void oneDown(GameObject go)
    {
        if (!GameFacadeManager.Instance.payFailByGotoShop(oneMoney))
        {
			GameFacadeManager.Instance.openTipTxt("金币不足");
            return;
        }
		startOneDuobao();
    }

    public void muitiDown(GameObject go)
    {
        // On a failed charge, opens the purchase page with the price instead of showing a tip.
        if (!GameFacadeManager.Instance.payFailByGotoShop(mutiMoney))
        {
			GoumaiDefUI page=UIManager.GetInstance().openUI(PageType.goumaidef) as GoumaiDefUI;
			page.setText(mutiMoney);
			return;
        }
		// Clears the last run's results, since jiangli and jumpCalc append to this list.
		bonuList.Clear();
		startMutiDuobao ();
    }

	public void duihuanDown(GameObject go){
		Exit();
		GameFacadeManager.Instance.nextPage(GameState.scUI);
	}
}
