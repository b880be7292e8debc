/*
 * A settings popup with three toggles: sound effects, background music, and touch versus gravity
 * control. Each toggle is a property whose setter writes its flag to GameFacadeManager and
 * switches the matching indicator objects, and each button just negates its property. Refresh
 * loads all three from GameFacadeManager's stored flags, so the panel reflects the saved state
 * each time it opens.
 */
using UnityEngine;

public class SettingUI : PopBase
{
    
    public UIButton effectButton;
    public UIButton musicButton;
    public UIButton gracityBtn;
    public UIButton closeBtn;
    public GameObject offSp;
    public GameObject yinxiaoSp;
    public GameObject zhongli;
    public GameObject touch;
    public UILabel aLabel;
    //音效开关
    private bool gameYinxiaoBool = true;
    public bool GameYinxiaoBool
    {
        get { return gameYinxiaoBool; }
        set
        {
            // Assigning the current value returns early with no side effects. For example, if
            // IsCloseYinxiao is false, Refresh assigns true, which matches the field's initial
            // value, so the camera's AudioSource is not touched.
            if (gameYinxiaoBool == value)
                return;

            gameYinxiaoBool = value;
            if (gameYinxiaoBool)//开音效
            {
                GameFacadeManager.Instance.IsCloseYinxiao = false;
                yinxiaoSp.SetActive(false);
                // The camera is found by its object name; if no such object exists, only the flag
                // and the icon change.
                GameObject cameraGo =  GameObject.Find("Camera");
                if (cameraGo!=null)
                {
                    AudioSource audioSource = cameraGo.GetComponent<AudioSource>();
                    audioSource.enabled = true;
                }
            }
            else//关音效
            {
                GameFacadeManager.Instance.IsCloseYinxiao = true;
                yinxiaoSp.SetActive(true);
                GameObject cameraGo = GameObject.Find("Camera");
                if (cameraGo != null)
                {
                    AudioSource audioSource = cameraGo.GetComponent<AudioSource>();
                    audioSource.enabled = false;
                }
            }
        }
    }

    //背景音乐开关
    private bool gameAudioBool = true;
    public bool GameAudioBool
    {
        get { return gameAudioBool; }
        set
        {
            if (gameAudioBool == value)
                return;

            gameAudioBool = value;
            if (gameAudioBool)//开背景
            {
                GameFacadeManager.Instance.IsCloseAudio = false;
                // Turning music on also starts audioBgm; the off branch only sets the flag and the
                // icon.
                SoundController.instance.audioBgm.Play();
                offSp.SetActive (false);
            }
            else//关背景
            {
                GameFacadeManager.Instance.IsCloseAudio = true;
                offSp.SetActive (true);
            }
        }
    }

    //重力感应开关
    private bool touchBool = true;

    /// <summary>
    /// Unlike the other two properties, there is no equality check here, so every assignment,
    /// including the one in Refresh, updates both indicators, isTouch and the label.
    /// </summary>
    public bool TouchBool
    {
        get { return touchBool; }
        set
        {
            touchBool = value;
            if (touchBool)
            {
                zhongli.SetActive(false);
                touch.SetActive(true);
                GameFacadeManager.Instance.isTouch = true;
                aLabel.text = "触屏";
            }
            else
            {
                zhongli.SetActive(true);
                touch.SetActive(false);
                GameFacadeManager.Instance.isTouch = false;
                aLabel.text = "重力";
            }
        }
    }
    void Start()
    {
        UIEventListener.Get(effectButton.gameObject).onClick = effectDown;
        UIEventListener.Get(musicButton.gameObject).onClick = musicDown;
        UIEventListener.Get(gracityBtn.gameObject).onClick = gravityDown;
        UIEventListener.Get(closeBtn.gameObject).onClick = closeDown;
    }
    void effectDown(GameObject go)
    {
        this.GameYinxiaoBool = !this.GameYinxiaoBool;
    }
    void musicDown(GameObject go)
    {
        this.GameAudioBool = !this.GameAudioBool;
        
    }
    void gravityDown(GameObject go)
    {
        this.TouchBool = !this.TouchBool;      
    }
    void closeDown(GameObject go)
    {
        Exit();
    }
    
    public override void Refresh(object refreshData)
    {
        base.Refresh(refreshData);
        // The stored flags mean "closed" and the properties mean "on", hence the negation.
        GameAudioBool = !GameFacadeManager.Instance.IsCloseAudio;
        GameYinxiaoBool = !GameFacadeManager.Instance.IsCloseYinxiao;
        TouchBool = GameFacadeManager.Instance.isTouch;        
    }
}
