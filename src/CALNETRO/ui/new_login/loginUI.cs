/*
 * Main menu page. Start keeps the screen awake, wires the menu buttons and starts the server
 * requests that have not been made yet. Update disables the camera's AudioSource when sound
 * effects are turned off, requests the menu music, and handles the Escape key. The start button
 * sends new players to the guide and everyone else to the car port.
 */
using UnityEngine;

public class loginUI : UIBase
{
    public UIButton guanyuBtn;
    public UIButton helpBtn;
    public UIButton szBtn;
    public UIButton startBtn;
    public UIButton dhBtn;

    AudioSource audio;

    ExitUI exitUI;

    GameObject gg;
    // Use this for initialization
    void Start()
    {
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        UIEventListener.Get(guanyuBtn.gameObject).onClick = guanyuDown;
        UIEventListener.Get(dhBtn.gameObject).onClick = AboutBtnDown;
        UIEventListener.Get(helpBtn.gameObject).onClick = HelpBtnDown;
        UIEventListener.Get(szBtn.gameObject).onClick = SettingBtnDown;
        UIEventListener.Get(startBtn.gameObject).onClick = startDown;
        
        Refresh(null);
        GameFacadeManager.isCarport = false;
        // The tehui and player requests run only when their state shows they are not done yet.
        // connectMonth runs on every Start.
        if (!GameFacadeManager.Instance.isConnect)
        {
            GameFacadeManager.Instance.connectTehui();
        }
        GameFacadeManager.Instance.connectMonth();
        if (GameFacadeManager.Instance.pvpPlayer == string.Empty)
        {
            GameFacadeManager.Instance.connetPlayer();
        }
    }

    /// <summary>
    /// Left empty, so calling Exit does not close this page.
    /// </summary>
    public override void Exit()
    {
    }

    /// <summary>
    /// Does not call the base Refresh. It recentres the page, marks it open and shows the settings
    /// button.
    /// </summary>
    public override void Refresh(object refreshData)
    {
        transform.localPosition = Vector3.zero;
        isOpen = true;
        szBtn.gameObject.SetActive(true);
    }

   
    // Update is called once per frame
    void Update()
    {
        // The "Camera" object and its AudioSource are looked up lazily and cached. The search
        // repeats each frame until the object exists.
        if (gg == null)
        {
            gg = GameObject.Find("Camera");
        }

        if (gg != null)
        {
            if (audio == null)
            {
                audio = gg.GetComponent<AudioSource>();
            }

            if (audio != null)
            {
                if (audio.enabled && GameFacadeManager.Instance.IsCloseYinxiao) audio.enabled = false;
            }
        }
        // The menu music is requested every frame while this page is active.
        if (SoundController.instance != null)
        {
            SoundController.instance.PlayBgmSound("zhujiemian");
        }
        // Escape first closes the current open popup and restores Time.timeScale to 1 if it was 0.
        // With no open popup, it calls the Android exit function on GameController.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (GameFacadeManager.Instance.pressBtn != null)
            {
                GameFacadeManager.Instance.pressBtn.resetColor();
            }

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
                SoundController.callAndroidFun("GameController", "exit");
            }
        }
    }



    void resetDown(GameObject go)
    {
        ConfigManager.GetInstance().reset();
    }

    void guanyuDown(GameObject go)
    {
        UIManager.GetInstance().openUI(PageType.about);
    }

    void AboutBtnDown(GameObject go)
    {
        UIManager.GetInstance().openUI(PageType.duihuan);
    }


    void HelpBtnDown(GameObject go)
    {
        UIManager.GetInstance().openUI(PageType.help);
    }

    void SettingBtnDown(GameObject go)
    {
        UIManager.GetInstance().openUI(PageType.setting);
    }
    void startDown(GameObject go)
    {

        // An IsNewPlayer of 0 grants 5 of each item and enters the guide instead of the car port.
        if (ConfigManager.GetInstance().IsNewPlayer == 0)
        {
            ConfigManager.GetInstance().CurrItem1 = 5;
            ConfigManager.GetInstance().CurrItem2 = 5;
            ConfigManager.GetInstance().CurrItem3 = 5;
            GameFacadeManager.Instance.enterGuide();
           
            return;
        }
        GameFacadeManager.isCarport = true;
        GameFacadeManager.Instance.nextPage(GameState.CarPort);
    }


}
