/*
 * Pre-race panel that lets the player buy three match skills before starting a match. Each skill
 * button calls GameFacadeManager.payFailByGotoShop with the readymatch page type and acts only
 * when it returns true. On success it sets one of the skillSq1, skillSq2 or skillSq3 flags on
 * GameFacadeManager, hides that button and flashes a notice label for one second. The start button
 * closes the panel, marks the match controller as prepared, resumes time and starts the race
 * camera.
 */
using UnityEngine;

public class WangzhesqUI : PopBase
{
    public UIButton startBtn;
    public UIButton skill1Btn;
    public UIButton skill2btn;
    public UIButton skill3Btn;
    public UILabel buyLab;
    public TweenScale scaleTween;

    /// <summary>
    /// Cached on the first start press; a non-null value keeps later presses from calling
    /// startMatch again.
    /// </summary>
    private CarCamera carCamera;

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(startBtn.gameObject).onClick = startDown;
        UIEventListener.Get(skill1Btn.gameObject).onClick = skill1Down;
        UIEventListener.Get(skill2btn.gameObject).onClick = skill2Down;
        UIEventListener.Get(skill3Btn.gameObject).onClick = skill3Down;

        Refresh(null);
    }

    /// <summary>
    /// Exit runs before the match state changes. Time.timeScale is reset to 1 so the match runs
    /// even if the game was paused.
    /// </summary>
    public void startDown(GameObject go)
    {
        Exit();
        MatchControllderBase.instance.isPrepare = true;
        Time.timeScale = 1;
        Time.timeScale = 1;
        // Camera.main must carry a CarCamera component, or the startMatch call fails.
        if (carCamera == null)
        {
            carCamera = Camera.main.GetComponent<CarCamera>();
            carCamera.startMatch();
        }
    }

    /// <summary>
    /// The button is hidden only after a successful payment. After a failed payment it stays
    /// visible so the player can try again.
    /// </summary>
    public void skill1Down(GameObject go)
    {
        bool isEnough = GameFacadeManager.Instance.payFailByGotoShop(PageType.readymatch);
        if (isEnough)
        {
            tobuylab("开场自动加速生效");
            skill1Btn.gameObject.SetActive(false);
            GameFacadeManager.Instance.skillSq1 = true;
        }
       
    }

    public void skill2Down(GameObject go)
    {
        bool isEnough = GameFacadeManager.Instance.payFailByGotoShop(PageType.readymatch);
        if (isEnough)
        {
            tobuylab("闪电自动释放生效");
            skill2btn.gameObject.SetActive(false);
            GameFacadeManager.Instance.skillSq2 = true;
        }
    }


    /// <summary>
    /// Shows the notice text and restarts the scale tween from its first frame, so each purchase
    /// replays the pop-in animation.
    /// </summary>
    void tobuylab(string t)
    {
        buyLab.gameObject.SetActive(true);
        buyLab.text = t;
        scaleTween.enabled = true;
        scaleTween.ResetToBeginning();
        // CancelInvoke clears every pending Invoke on this component. A second purchase within one
        // second therefore restarts the one-second timer instead of letting the earlier timer hide
        // the new text early.
        CancelInvoke();
        Invoke("closelab", 1);
    }


    void closelab()
    {
        buyLab.gameObject.SetActive(false);
    }


    public void skill3Down(GameObject go)
    {
        bool isEnough = GameFacadeManager.Instance.payFailByGotoShop(PageType.readymatch);
        if (isEnough)
        {
            tobuylab("全程护盾生效");
            skill3Btn.gameObject.SetActive(false);
            GameFacadeManager.Instance.skillSq3 = true;
        }
    }
       // Update is called once per frame
    void Update()
    {
      
    }
}
