/*
 * Drives the in-race HUD. Start finds the player car, wires the buttons, fills labels for the
 * current match type, applies the input mode and points exec at idle. Once the match starts, idle
 * swaps exec for a per-match-type updater that refreshes timer, speed, rank and lap labels each
 * frame. Skill buttons spend item counts held in ConfigManager and start cooldown overlays, which
 * updateCDSkill drains every unpaused frame. Caption overlays and the start countdown are shown
 * and hidden through Invoke or explicit close calls.
 */
using System;
using UnityEngine;


public class NewMatchUI : UIBase
{
    /// <summary>
    /// Remaining time for timed match types, computed in UpdateTimer as limitT - tmpT and clamped
    /// at 0; it stays -1 until the first such update.
    /// </summary>
    public float time = -1;

	/// <summary>
	/// This field initializer reads CurrLevel once, when the component is created, so a later level
	/// change is not reflected here.
	/// </summary>
	LevelConfig config = ConfigManager.GetInstance().levelsConfig.GetCfg(ConfigManager.GetInstance().CurrLevel);
    /// <summary>
    /// 1 selects touch steering with on-screen arrows; 2 selects acceleration steering. Start picks
    /// the value from GameFacadeManager.isTouch.
    /// </summary>
    private int touchType = 1;

    public TweenScale tipTweenScale;
    public UILabel tipL;


    public UILabel yindaoL;


    private TweenScale tweenTipScale;
    private TweenPosition tweenTipPos;


    public UIButton stopBtn;
    public UIButton skill1Btn;
    public UIButton skill2Btn;
    public UIButton skill3Btn;
    public UILabel kmL;
    public UILabel timeL;
    public UILabel levelL;
    public UILabel rankL;
    public UILabel lapL;
    public UILabel coinL;
    public UILabel rankNumL;
    public UILabel quanNum1L;
    public UILabel quanNum2L;
    public UILabel coinNumL;
    public GameObject jishiObj;

    public GameObject killrootobj;

    public UIProgressBar kmBar;
    public UISprite daojishiSP;
    public UILabel item1L;
    public UILabel item2L;
    public UILabel item3L;


    public UIButton leftArrow;
    public UIButton rightArrow;

    private Car mycar;

    /// <summary>
    /// In the shown code this is never changed from 0. chanceShoudong(false) copies it onto the
    /// car's slideSpeed.
    /// </summary>
    private float moniSteer = 0;
    private bool isCd1 = false;
    private bool isCd2 = false;
    private bool isCd3 = false;
    /// <summary>
    /// Starts true; Start sets IsForbidden to false before the race begins.
    /// </summary>
    private bool isForbidden = true;

    public bool IsForbidden
    {
        get
        {
            return isForbidden;
        }
        set
        {
            // The value is copied straight onto both button flags, so setting true enables all
            // three skill buttons and false disables them.
            isForbidden = value;
            skill1Btn.isEnabled = isForbidden;
            skill2Btn.isEnabled = isForbidden;
            skill3Btn.isEnabled = isForbidden;

            skill1Btn.enabled = isForbidden;
            skill2Btn.enabled = isForbidden;
            skill3Btn.enabled = isForbidden;
        }
    }


    /// <summary>
    /// Cooldown overlays for skills 1 to 3 at indices 0 to 2. startCD fills an overlay to 1 and
    /// updateCDSkill drains it back to 0.
    /// </summary>
    public UISprite[] cdArr;


    protected override void Start()
    {
        // Resets the static countdown flag, which can survive from a previous race because it is
        // static.
        NewMatchUI.isJishi = false;
        if (mycar == null)
        {
			// Looks the car up by the name of the spawned player clone, so that object must
			// already exist when Start runs.
			mycar = GameObject.Find("Player(Clone)").GetComponent<Car>();

        }

        UIEventListener.Get(skill1Btn.gameObject).onClick = OnClickSkill01Btn;
        UIEventListener.Get(skill2Btn.gameObject).onClick = OnClickSkill02Btn;
        UIEventListener.Get(skill3Btn.gameObject).onClick = OnClickSkill03Btn;
        UIEventListener.Get(stopBtn.gameObject).onClick = stopDown;

        // Fills the lap labels from the controller's car before the per-type branches below adjust
        // them.
        UpdateLap();
        if (MatchManager.matchType == MatchType.JINJI_MATCH)
        {
            rankNumL.text = "2/2";
            rankL.text = "排名";
        }
        else if (MatchManager.matchType == MatchType.LAP_MATCH)
        {
            rankNumL.text = "8/8";
            rankL.text = "排名";
        }
        else if (MatchManager.matchType == MatchType.KILL_MATCH)
        {
            // In kill matches the lap counter becomes a kill counter: the target (config.star1num)
            // on one label and a count starting at 0 on the other.
            rankNumL.text = rankL.text = string.Empty;
            lapL.text = "击毁数";
            quanNum1L.text = config.star1num.ToString();
            quanNum2L.text = "0";
        }
        else if (MatchManager.matchType == MatchType.GOLD_MATCH)
        {
            rankNumL.text = rankL.text = string.Empty;
        }
        else if (MatchManager.matchType == MatchType.JINJI_MATCH)
        {
            levelL.text = "挑 战";
        }
        else if (MatchManager.matchType == MatchType.TAOTAI_MATCH)
        {
            rankNumL.text = rankL.text = string.Empty;
            lapL.text = "淘汰数";
            // In TAOTAI matches both counters start at the full player count; UpdateTaotaiRanking
            // refreshes them once the car has a finished lap.
            quanNum2L.text = quanNum1L.text = MatchInfo.PlayerCount.ToString();
        }
        if (GameFacadeManager.Instance.isTouch)
        {
             touchType = 1;
        }
        else
        {
            touchType = 2;
        }
        // Applies touchType: shows or hides the steering arrows and sets the car's InputType.
        qiehuan();

        // Through the setter, this disables all three skill buttons when the HUD starts.
        IsForbidden = false;
        resetAllItem();

        timeL.text = "00 :00 :00";
        if (GameFacadeManager.isPVP)
        {
            levelL.text = string.Empty;
        }
        else
        {
            levelL.text = "第" + config.ID + "关";
        }

        kmBar.value = 0;
        kmL.text = "0";


        // The HUD stays on idle until the match starts; Update calls exec every unpaused frame.
        exec = idle;

        // On a player's first race, this marks them as no longer new and disables the pause button
        // for the whole race.
        if (ConfigManager.GetInstance().IsNewPlayer == 0)
        {

            ConfigManager.GetInstance().IsNewPlayer = 1;
            stopBtn.isEnabled = false;
            stopBtn.enabled = false;
        }

        if (GameFacadeManager.Instance.IsCloseYinxiao)//关音效
        {
            // The sound effects toggle is applied by disabling the AudioSource on the scene object
            // named Camera, if both exist.
            var cameraGo = GameObject.Find("Camera");
            if (cameraGo != null)
            {
                AudioSource audioSource = cameraGo.GetComponent<AudioSource>();
                if (audioSource != null)
                {
                    audioSource.enabled = false;
                }
            }
            
        }
        // Starts the 0.1 second interval that UpdateSpeed uses to re-roll the speed jitter.
        kmT = Time.time;
    }

    

    public void OnClickSkill01Btn(GameObject go)
    {
        // Clicks are ignored until the match controller reports that the match has started.
        if (!MatchControllderBase.instance.isStartMatch)
        {
            return;
        }
        if (!isCd1)
        {

            // useItem returns false when the slot is empty and opens the item page instead, so no
            // skill, counter or cooldown is applied in that case.
            if (useItem(item1L,1))
            {
                MatchInfo.PerformSkill(SkillType.SpeedUp);
                ConfigManager.GetInstance().FinishXiaohaoDaojuDayNum++;
                ConfigManager.GetInstance().FinishXiaohaoDaojuHistoryNum++;
                // Skill 1 cannot be used again until updateCDSkill drains cdArr[0] back to 0.
                startCD(1);
            }
            
        }
    }

    public void OnClickSkill02Btn(GameObject go)
    {
        if (!MatchControllderBase.instance.isStartMatch)
        {
            return;
        }
        if (!isCd2)
        {
            // Same flow as skill 1, but this slot uses the Shield skill and the cdArr[1] cooldown.
            if (useItem(item2L , 2))
            {
                MatchInfo.PerformSkill(SkillType.Shield);
                ConfigManager.GetInstance().FinishXiaohaoDaojuDayNum++;
                ConfigManager.GetInstance().FinishXiaohaoDaojuHistoryNum++;
                startCD(2);
            }
            
        }
    }

    public void OnClickSkill03Btn(GameObject go)
    {
        if (!MatchControllderBase.instance.isStartMatch)
        {
            return;
        }
        // Unlike the other two handlers, this one neither checks nor starts a cooldown.
        if (useItem(item3L, 3))
        {
            MatchInfo.PerformSkill(SkillType.Thunder);
            ConfigManager.GetInstance().FinishXiaohaoDaojuDayNum++;
            ConfigManager.GetInstance().FinishXiaohaoDaojuHistoryNum++;
        }
    }

    void qiehuan()
    {
        // Any touchType other than 1 or 2 leaves both the arrows and the car's input type
        // unchanged.
        if (touchType == 1)
        {
            chanceShoudong(true);
            mycar.type = InputType.Touch;
        }
        else if (touchType == 2)
        {
            chanceShoudong(false);
            mycar.type = InputType.Acceleration;
        }
    }

    #region 各个按钮

    MatchSzUI szui;
    public void stopDown(GameObject go)
    {
        // Sets the pause flag first, so Update stops running exec and draining cooldowns while the
        // settings page is open.
        MatchManager.gamePause = true;
        UIManager.GetInstance().openUI(PageType.matchsz);
    }

    #endregion


    bool useItem(UILabel item, int n)
    {
        // chanceItemLabel writes "+" for a count of 0, so this label text is how an empty slot is
        // detected.
        if (item.text == "+")
        {
            DaojuUI ui = UIManager.GetInstance().openUI(PageType.daoju) as DaojuUI;
            // Opens the item page for slot n, so the player can refill the slot instead of using a
            // skill.
            ui.open(n);
            return false;
        }
        else
        {
            switch (n)
            {
                case 1:
                    // Writes -1 to the slot's CurrItem property, then redraws the label from
                    // whatever value the property returns.
                    ConfigManager.GetInstance().CurrItem1 = -1;
                    chanceItemLabel(item, ConfigManager.GetInstance().CurrItem1);
                    break;
                case 2:
                    ConfigManager.GetInstance().CurrItem2 = -1;
                    chanceItemLabel(item, ConfigManager.GetInstance().CurrItem2);
                    break;
                case 3:
                    ConfigManager.GetInstance().CurrItem3 = -1;
                    chanceItemLabel(item, ConfigManager.GetInstance().CurrItem3);
                    break;
                // An n outside 1 to 3 changes nothing but still reports success.
                default:
                    break;
            }
            return true;
        }

    }


    public void chanceShoudong(bool isS)
    {
        if (isS)
        {
            leftArrow.gameObject.SetActive(true);
            rightArrow.gameObject.SetActive(true);
        }
        else
        {
            leftArrow.gameObject.SetActive(false);
            rightArrow.gameObject.SetActive(false);
            // In acceleration mode the arrows are hidden and the car's slideSpeed is set to
            // moniSteer.
            mycar.slideSpeed = moniSteer;

        }

    }

    void startCD(int n)
    {
        if (n == 1)
        {
            // Only the component's enabled flag is cleared here; isEnabled is left unchanged.
            skill1Btn.enabled = false;
            cdArr[0].fillAmount = 1;
            isCd1 = true;
        }
        else if (n == 2)
        {
            skill2Btn.enabled = false;
            cdArr[1].fillAmount = 1;
            isCd2 = true;
        }
        else if (n == 3)
        {
            skill3Btn.enabled = false;
            cdArr[2].fillAmount = 1;
            isCd3 = true;
        }
    }



    bool usePVPItem(UILabel item, int n)
    {
        // int.Parse throws on non-numeric text such as the "+" label that chanceItemLabel writes
        // for an empty slot.
        int i = int.Parse(item.text);
        i--;
        // Example: "1" becomes "0" and the call returns true; "0" would become -1, so the label is
        // reset to "0", the item page opens and the call returns false.
        if (i < 0)
        {
            i = 0;
            item.text = i.ToString();
            DaojuUI ui = UIManager.GetInstance().openUI(PageType.daoju) as DaojuUI;
            ui.open(n);
            return false;
        }
        else
        {
            item.text = i.ToString();
            return true;
        }
    }


    public void resetAllItem()
    {
            resetItem();
    }


    public void resetItem()
    {
        int one = ConfigManager.GetInstance().CurrItem1;
        int two = ConfigManager.GetInstance().CurrItem2;
        int three = ConfigManager.GetInstance().CurrItem3;

        chanceItemLabel(item1L, one);
        chanceItemLabel(item2L, two);
        chanceItemLabel(item3L, three);
    }

    public void chanceItemLabel(UILabel itemL, int count)
    {
        // A count of 0 shows a large red outlined "+". Any other value, including a negative one,
        // is printed as a number in white at size 35.
        if (count == 0)
        {
            itemL.text = "+";
            itemL.color = Color.red;
            itemL.fontSize = 45;
            itemL.effectStyle = UILabel.Effect.Outline;
            itemL.effectColor = Color.red;
        }
        else
        {
            itemL.text = count.ToString();
            itemL.color = Color.white;
            itemL.fontSize = 35;
            itemL.effectStyle = UILabel.Effect.None;
            itemL.effectColor = Color.red;
        }
    }


    /// <summary>
    /// Each call removes 0.01 from the fill, so a cooldown lasts about 100 unpaused frames before
    /// the button and its cooldown flag are restored. The duration therefore depends on frame rate,
    /// not on seconds.
    /// </summary>
    public void updateCDSkill()
    {
        if (isCd1)
        {
            cdArr[0].fillAmount -= 0.01f;
            if (cdArr[0].fillAmount == 0)
            {
                skill1Btn.enabled = true;
                isCd1 = false;
            }
        }

        if (isCd2)
        {
            cdArr[1].fillAmount -= 0.01f;
            if (cdArr[1].fillAmount == 0)
            {
                skill2Btn.enabled = true;
                isCd2 = false;
            }
        }


        if (isCd3)
        {
            cdArr[2].fillAmount -= 0.01f;
            if (cdArr[2].fillAmount == 0)
            {
                skill3Btn.enabled = true;
                isCd3 = false;
            }
        }
    }

    public void openKillLab(string caption, string value)
    {
        killrootobj.SetActive(true);
        ccarL.text = caption;
        killcarL.text = value;

        // Both tweens are rewound so the kill caption animates from its start again, even if it
        // was already showing.
        killPos.enabled = true;
        killPos.ResetToBeginning();

        killScale.enabled = true;
        killScale.ResetToBeginning();

        // Unlike setTipLab, this overlay hides itself one second later.
        Invoke("closeKillLab", 1.0f);
    }


    public void openTipLab(string caption, string value)
    {
        killrootobj.SetActive(true);
        ccarL.text = caption;
        killcarL.text = value;
        // This variant plays no tween; it only restores the overlay's scale before showing it for
        // one second.
        killrootobj.transform.localScale = Vector3.one;
        Invoke("closeTipLab", 1.0f);

    }

    /// <summary>
    /// Shows the overlay with no timer. UpdateTimer uses it for the final seconds of TAOTAI matches
    /// and hides it again through closeTipLab.
    /// </summary>
    public void setTipLab(string caption, string value)
    {
        killrootobj.SetActive(true);
        ccarL.text = caption;
        killcarL.text = value;
    }

    void closeTipLab()
    {
        // Text colours are reset to white, so the next caption starts from white.
        ccarL.color = killcarL.color = Color.white;
        killrootobj.SetActive(false);
    }

    void closeKillLab()
    {
        ccarL.color = killcarL.color = Color.white;
        killrootobj.SetActive(false);
    }

    public UILabel killcarL;
    public UILabel ccarL;
    public TweenScale killScale;
    public TweenPosition killPos;

    #region

    public void setTip1Lab(string text)
    {
        tipL.text = text;
        tipL.gameObject.SetActive(true);
        // The tween is rewound before it is enabled, so each tip replays its scale animation from
        // the start. Each tip is hidden 1.5 seconds later.
        tipTweenScale.ResetToBeginning();
        tipTweenScale.enabled = true;
        Invoke("closeTip1Lab", 1.5f);
    }

    public void closeTip1Lab()
    {
        tipL.gameObject.SetActive(false);
    }

    void OnApplicationPause()
    {

        // Reuses the cached szui reference, so the settings page is opened only when it is not
        // already open.
        if (szui == null || (szui != null && !szui.isOpen))
        {
            szui = UIManager.GetInstance().openUI(PageType.matchsz) as MatchSzUI;
        }
    }
    #endregion



    public GameObject y1;
    public GameObject y2;
    public GameObject y3;
    public GameObject y4;

    #region   update



    delegate void matchExcec();
    /// <summary>
    /// The current per-frame updater. It starts as idle and is swapped once for a
    /// match-type-specific method.
    /// </summary>
    matchExcec exec;

    void idle()
    {
        if (MatchControllderBase.instance != null && MatchControllderBase.instance.isStartMatch)
        {


            // TAOTAI is matched in its own branch before the lap branch, so TAOTAI matches get
            // UpdateTaotaiMatch. Any other match type leaves exec on idle, and the HUD keeps the
            // values Start set.
            if (MatchManager.matchType == MatchType.TIME_MATCH || MatchManager.matchType == MatchType.PAOKU_MATCH || MatchManager.matchType == MatchType.GOLD_MATCH || MatchManager.matchType == MatchType.ADDTIME_MATCH)
            {
                exec = UpdateTimeMatch;

            }
            else if (MatchManager.matchType == MatchType.TAOTAI_MATCH)
            {
                exec = UpdateTaotaiMatch;
            }
            else if (MatchManager.matchType == MatchType.LAP_MATCH || MatchManager.matchType == MatchType.JINJI_MATCH || MatchManager.matchType == MatchType.TAOTAI_MATCH)
            {
                exec = UpdateLapMatch;
            }
            else if (MatchManager.matchType == MatchType.KILL_MATCH)
            {
                exec = UpdateKillMatch;
            }
        }
    }

    void UpdateKillMatch()
    {
        UpdateTimer(timeL);
        UpdateSpeed(kmL);
    }
    void UpdateLapMatch()
    {
        UpdateTimer(timeL);
        UpdateSpeed(kmL);
        UpdateRanking();
        UpdateLap();
    }
    void UpdateTimeMatch()
    {
        UpdateTimer(timeL);
        UpdateSpeed(kmL);
    }

    void UpdateTaotaiMatch()
    {
        UpdateTimer(timeL);
        UpdateSpeed(kmL);
        UpdateTaotaiRanking();
    }

    /// <summary>
    /// Seconds spent in the match. In the shown code it only grows in the JINJI and LAP branch; the
    /// other branch reads it as time already used against limitT.
    /// </summary>
    public float tmpT = 0;

    void UpdateTimer(UILabel label)
    {
        if (!MatchControllderBase.instance.isStartMatch)
        {
            return;
        }
        float shownTime = 0;

        // Lap-based matches count elapsed time up; every other type counts down from the
        // controller's limitT.
        if (MatchManager.matchType == MatchType.JINJI_MATCH || MatchManager.matchType == MatchType.LAP_MATCH)
        {
            tmpT += Time.deltaTime;

            shownTime = tmpT;
        }
        else
        {
            time = MatchControllderBase.instance.limitT - tmpT;

            if (time < 0)
            {
                time = 0;
            }
            shownTime = time;

            // In TAOTAI matches the last 5 seconds are shown as a whole-second caption in the
            // overlay, which is hidden again while 5 or more seconds remain.
            if (shownTime < 5)
            {
                if (MatchManager.matchType == MatchType.TAOTAI_MATCH)
                {
                    setTipLab("剩余", ((int)shownTime).ToString());
                }
            }
            else
            {
                if (MatchManager.matchType == MatchType.TAOTAI_MATCH)
                {
                    closeTipLab();
                }
                label.color = Color.white;
            }
            
        }

        // Example: 75.5 seconds gives min 1, then 15.5 remains, sed 15, and a fraction of 0.5
        // gives ml 30, shown as "01:15:30". The third field ranges from 0 to 59.
        int min = (int)(shownTime / 60);
        shownTime -= (min * 60);
        int sed = (int)shownTime;
        shownTime -= sed;
        int ml = (int)(shownTime * 60);
        // In ADDTIME matches the label is not updated until the car has finished at least one lap.
        if (mycar.finishLapNum == -1 && MatchManager.matchType == MatchType.ADDTIME_MATCH)
        {
            label.color = Color.white;
            return;
        }

        label.text = string.Format("{0:d2}:{1:d2}:{2:d2}", min, sed, ml);

    }
    #region  idle  up

    /// <summary>
    /// Time of the last jitter roll, and the jitter value itself (an int from -2 to 1, because the
    /// integer Random.Range excludes its upper bound).
    /// </summary>
    public float kmT = 0;
    public float kmV = 0;
    bool LastIsInDrag = false;
    void UpdateSpeed(UILabel label)
    {

        // Shown speed is the raw MatchInfo.Speed scaled by 7.3 and truncated to an int.
        int kmh = (int)(MatchInfo.Speed * 7.3f);
        if (Time.time - kmT > 0.1f)
        {
            kmT = Time.time;
            kmV = UnityEngine.Random.Range(-2, 2);

        }
        // At exactly top speed, the value is recomputed from maxSpeed plus the jitter. For
        // example, a maxSpeed of 60 shows between 436 and 439, changing every 0.1 seconds.
        if (mycar.speed == mycar.maxSpeed)
        {
            kmh = (int)(mycar.maxSpeed * 7.3f + kmV);
        }
        label.text = kmh.ToString();
        // The bar treats a displayed speed of 550 as full.
        kmBar.value = kmh / 550.0f;
        // The colour changes only when the drag state flips: red while in drag, yellow after
        // leaving it.
        if (LastIsInDrag != MatchInfo.IsInDrag)
        {
            if (MatchInfo.IsInDrag)
            {
                label.color = Color.red;
            }
            else
            {
                label.color = Color.yellow;
            }
            LastIsInDrag = MatchInfo.IsInDrag;
        }
    }

    void UpdateRanking()
    {

        string current = MatchInfo.CurrentIdx.ToString();
        string count = MatchInfo.PlayerCount.ToString();
        // The rank stays at the value Start set until the car has finished a lap.
        if (mycar.finishLapNum > -1)
        {
            rankNumL.text = current + "/" + count;
        }

    }


    void UpdateTaotaiRanking()
    {
        if (mycar != null && mycar.finishLapNum > -1)
        {
            string current = MatchInfo.CurrentIdx.ToString();
            string count = MatchInfo.PlayerCount.ToString();
            // quanNum1L holds the player count and quanNum2L holds the current position.
            quanNum1L.text = count;
            quanNum2L.text = current;
        }

    }

    void UpdateLap()
    {
        if (MatchControllderBase.instance != null && MatchControllderBase.instance.mycar != null)
        {
            // finishLapNum is -1 before the first lap. For example, -1 gives 0 and is shown as lap
            // 1, and with a config limit of 3 the finishLapNum value 3 gives 4 and is capped to 3.
            int lap = MatchControllderBase.instance.mycar.finishLapNum + 1;

            if (lap == 0)
            {
                lap = 1;
            }
            if (lap > config.finishLapNum)
            {
                lap = config.finishLapNum;
            }
            if (MatchManager.matchType == MatchType.JINJI_MATCH)
            {
                quanNum1L.text = lap.ToString();
                // JINJI matches show the lap against a fixed total of 1, not config.finishLapNum.
                quanNum2L.text = 1.ToString();
            }
            else if (MatchManager.matchType == MatchType.ADDTIME_MATCH)
            {
                // ADDTIME matches hide the rank labels entirely and show a fixed "1" and "3".
                rankNumL.text = string.Empty;
                rankL.text = string.Empty;
                rankNumL.gameObject.SetActive(false);
                rankL.gameObject.SetActive(false);
                quanNum1L.text = "1";
                quanNum2L.text = "3";
            }
            else
            {
                quanNum1L.text = lap.ToString();
                quanNum2L.text = config.finishLapNum.ToString();
            }
        }
    }
    #endregion
    protected override void Update()
    {
        if (!MatchManager.gamePause)
        {
            // The match updater runs only between match start and match end, while cooldowns keep
            // draining on every unpaused frame.
            if (!MatchControllderBase.instance.isEnd && MatchControllderBase.instance.isStartMatch)
            {

                exec();
            }

            updateCDSkill();

        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (MatchControllderBase.instance.isStartMatch && !MatchControllderBase.instance.isEndAnim)
            {
                // Escape first closes any open popup and clears it as the current popup, and
                // restores timeScale if the popup had frozen it; only when no popup is open does
                // Escape open the settings page.
                if (GameFacadeManager.Instance.currPopUI != null && GameFacadeManager.Instance.currPopUI.isOpen)
                {
                    GameFacadeManager.Instance.currPopUI.Exit();
                    GameFacadeManager.Instance.currPopUI = null;
                    if (Time.timeScale == 0)
                    {
                        Time.timeScale = 1;
                    }
                    

                }
                else 
                {

                    if (szui == null || (szui != null && !szui.isOpen))
                    {
                        szui = UIManager.GetInstance().openUI(PageType.matchsz) as MatchSzUI;
                    }
                }
            }
        }

    }
    #endregion

    #region 开启锁
    public void openLap(string lap)
    {
    }



    #endregion


    public override void Refresh(object refreshData)
    {
        // base.Refresh is not called here. The HUD only re-centres itself, hides the caption
        // overlay and redraws the three item counts.
        transform.localPosition = Vector3.zero;
        isOpen = true;

        killrootobj.SetActive(false);

        chanceItemLabel(item1L, ConfigManager.GetInstance().CurrItem1);
        chanceItemLabel(item2L, ConfigManager.GetInstance().CurrItem2);
        chanceItemLabel(item3L, ConfigManager.GetInstance().CurrItem3);
    }

    /// <summary>
    /// Static, so other code can test for a running start countdown without a reference to this
    /// HUD.
    /// </summary>
    public static bool isJishi = false;
    int shownCount;

    public void startJishi(int count)
    {
        // A repeated count is ignored, so the tick sound plays once per distinct value. shownCount
        // starts at 0, so a first call with 0 shows nothing.
        if (count == shownCount)
        {
            return;
        }
        isJishi = true;
        this.shownCount = count;

        SoundController.instance.PlayEffectSound("U09-MatchCountDown1", false, 100);
        jishiObj.gameObject.SetActive(true);
        daojishiSP.spriteName = "tuitusaiyouxizhong_" + count;
    }

    public void closeJishi()
    {
        // shownCount is -1 only after a close, so the go sound and the hiding run once per
        // countdown.
        if (shownCount == -1)
        {
            return;
        }
        isJishi = false;
        shownCount = -1;
        SoundController.instance.PlayEffectSound("U09-MatchCountDowngo", false, 100);
        jishiObj.SetActive(false);
    }
}
