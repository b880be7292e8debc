/*
 * Pause menu shown during a match. Refresh freezes time, syncs the music and sound-effect toggles
 * with the stored GameFacadeManager flags, and checks several achievement conditions. The buttons
 * continue to the zhanting confirmation, quit to pre-match, or leave for the car port. Exit hides
 * the shared mask, clears isOpen and MatchManager.gamePause, and does not change Time.timeScale.
 */
using UnityEngine;

public class MatchSzUI : PopBase
{
    public UIButton startBtn;
    public UIButton cBtn;
    public UIButton fqBtn;
    public UIButton musicBtn;
    public UIButton yinxiaoBtn;
    public GameObject musicSp;
    public GameObject yinxiaoSp;
    /// <summary>
    /// Looked up from UIManager when the component is created.
    /// </summary>
    NewMatchUI matchUI = UIManager.GetInstance().getUI(PageType.match) as NewMatchUI;

    /// <summary>
    /// True means music is on. Turning it on clears IsCloseAudio, hides musicSp and plays the
    /// background source. Turning it off only sets the flag and shows musicSp.
    /// </summary>
    public bool GameAudioBool
    {
        get { return gameAudioBool; }
        set
        {
            // The unchanged-value return means assigning the current value does nothing, including
            // no Play call.
            if (gameAudioBool == value) return;
            gameAudioBool = value;
            if (gameAudioBool)
            {
                GameFacadeManager.Instance.IsCloseAudio = false;
                musicSp.SetActive(false);

                SoundController.instance.audioBgm.Play();
            }
            else
            {
                GameFacadeManager.Instance.IsCloseAudio = true;
                musicSp.SetActive(true);
                
            }
        }
    }
    /// <summary>
    /// Starts true, so a Refresh with music already on changes nothing. With IsCloseAudio true,
    /// Refresh assigns false, which differs from true, so musicSp is shown.
    /// </summary>
    bool gameAudioBool = true;

    /// <summary>
    /// Mirrors GameAudioBool for sound effects, and also enables or disables the AudioSource on the
    /// object named "Camera" when that object exists.
    /// </summary>
    public bool GameYinxiaoBool
    {
        get { return gameYinxiaoBool; }
        set
        {
            if (gameYinxiaoBool == value) return;
            gameYinxiaoBool = value;

            GameObject cameraObj = GameObject.Find("Camera");
            if (gameYinxiaoBool)
            {
                GameFacadeManager.Instance.IsCloseYinxiao = false;
                yinxiaoSp.SetActive(false);
                if (cameraObj != null)
                {
                    AudioSource cameraAudio = cameraObj.GetComponent<AudioSource>();
                    if (cameraAudio != null)
                    {
                        cameraAudio.enabled = true;
                    }
                    yinxiaoSp.SetActive(false);
                }
                
            }
            else
            {
                GameFacadeManager.Instance.IsCloseYinxiao = true;
                yinxiaoSp.SetActive(true);
                if (cameraObj != null)
                {
                    AudioSource cameraAudio = cameraObj.GetComponent<AudioSource>();
                    if (cameraAudio != null)
                    {
                        cameraAudio.enabled = false;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Starts true, with the same first-sync rule as gameAudioBool.
    /// </summary>
    bool gameYinxiaoBool = true;

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(startBtn.gameObject).onClick = startDown;
        //退出
        UIEventListener.Get(cBtn.gameObject).onClick = cDown;
        //返回
        UIEventListener.Get(fqBtn.gameObject).onClick = fqDown;

        UIEventListener.Get(musicBtn.gameObject).onClick = musicDown;
        UIEventListener.Get(yinxiaoBtn.gameObject).onClick = yinxiaoDown;
        // In PVP the start button is hidden and the quit and give-up buttons are moved to new
        // positions.
        if (GameFacadeManager.isPVP)
        {
            startBtn.gameObject.SetActive(false);
        }
        if (GameFacadeManager.isPVP)//如果竞技模式
        {
            cBtn.transform.localPosition = new Vector3(cBtn.transform.localPosition.x, 63.85f, cBtn.transform.localPosition.z);//退出升高一段距离
            fqBtn.transform.localPosition = new Vector3(-22.27f, -23.5f, fqBtn.transform.localPosition.z);
        }
        SoundController.instance.PlayEffectLoopSoundStatus(2, 0, 0);
    }

    public void yinxiaoDown(GameObject go)
    {
        GameYinxiaoBool = !GameYinxiaoBool;
    }

    public void musicDown(GameObject go)
    {
        GameAudioBool = !GameAudioBool;
    }

   
    /// <summary>
    /// Time.timeScale is 0 from here until another handler resets it. Hit-based camera shake is
    /// turned off while the menu is open.
    /// </summary>
    public override void Refresh(object refreshData)
    {
        base.Refresh(refreshData);
        Time.timeScale = 0;
        CarCamera.Instance.bShakeByHit = false;
        // The toggles are synced from the stored flags, so the icons match settings changed
        // elsewhere.
        GameAudioBool = !GameFacadeManager.Instance.IsCloseAudio;
        GameYinxiaoBool = !GameFacadeManager.Instance.IsCloseYinxiao;
        
        transform.localPosition = Vector3.zero;
        ConfigManager cf = ConfigManager.GetInstance();

        // Re-evaluates five achievement conditions using the counters stored in ConfigManager.
        cf.isChengjiuConditionFinish(2, 33, ConfigManager.GetInstance().FinishXiaohaoDaojuHistoryNum);
        cf.isChengjiuConditionFinish(1, 33, ConfigManager.GetInstance().FinishXiaohaoDaojuDayNum);
        cf.isChengjiuConditionFinish(2, 29, ConfigManager.GetInstance().FinishSpeedBoardHistoryNum);
        cf.isChengjiuConditionFinish(1, 29, ConfigManager.GetInstance().FinishSpeedBoardDayNum);
        cf.isChengjiuConditionFinish(2, 9, ConfigManager.GetInstance().FinishTreasureHistoryNum);

    }
    /// <summary>
    /// 继续游戏
    /// </summary>
    /// <param name="go"></param>
    public void startDown(GameObject go)
    {
        // Closes this menu and opens the zhanting confirmation page, then resets the match
        // countTime to 0.
        GameFacadeManager.Instance.IsCloseEngineSound = true;
        Exit();
        UIManager.GetInstance().openUI(PageType.zhanting);
        MatchControllderBase.instance.countTime = 0;

    }
    /// <summary>
    /// 退出赛道
    /// </summary>
    /// <param name="go"></param>
    public void cDown(GameObject go)
    {
        // Exit runs first, then countTime and isStartMatch are cleared before the controller
        // returns to the pre-match state.
        Exit();
        MatchControllderBase.instance.countTime = 0;
        MatchControllderBase.instance.isStartMatch = false;
        MatchControllderBase.instance.ChangeState(MatchState.MATCH_STATE_PREMATCH);
    }

    /// <summary>
    /// Does not call the base Exit. It hides the shared mask and clears the pause flags itself
    /// before OnExit.
    /// </summary>
    public override void Exit()
    {
        UIManager.GetInstance().maskUI.gameObject.SetActive(false);
        isOpen = false;
        MatchManager.gamePause = false;
        OnExit();
    }

    /// <summary>
    /// Clears the pause flag and goes to the car port through nextGotoPage without calling Exit on
    /// this menu.
    /// </summary>
    public void fqDown(GameObject go)
    {
        MatchManager.gamePause = false;
        GameFacadeManager.Instance.nextGotoPage(GameState.CarPort);
        
        GameFacadeManager.Instance.isPvpPower = false;
        GameFacadeManager.Instance.IsCloseEngineSound = true;
    }
    // Update is called once per frame
    void Update()
    {

    }
}
