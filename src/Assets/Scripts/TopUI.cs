/*
 * The top bar of the main screens. The chengjiu, choujiang and shop buttons each highlight their
 * own sprite, move GameFacadeManager to a state and record the pressed button, and back returns to
 * the previous page. Refresh shows the star count and money and hides every highlight. Other pages
 * call closeInMatch and openInMatch to switch the shop area in and out of its match state, and
 * forbiddenBtn to lock or unlock all five buttons.
 */
using UnityEngine;

public class TopUI : UIBase
{
    public UISprite chengjiuSP;
    public UISprite choujiangSp;
    public UISprite shopSp;
    public UISprite redSp;
    private UISprite lastSp;
    private UISprite currSp;
    public UIButton chengjiuBtn;
    public UIButton choujiangBtn;
    public UIButton shangchengBtn;
    public UIButton backBtn;
    public UIButton scBtn;
    public UILabel jinbiL;
    public UILabel shopL;
    public UILabel starL;
    public GameObject pane;
    public GameObject btnobj;
    ExitUI exitUI;
    void Start()
    {
        UIEventListener.Get(chengjiuBtn.gameObject).onClick = chengjiuDown;
        UIEventListener.Get(choujiangBtn.gameObject).onClick = choujiangDown;
        UIEventListener.Get(shangchengBtn.gameObject).onClick = shangchengDown;
        // scBtn shares shangchengDown, so a tap on it also highlights shopSp and records
        // shangchengBtn as the pressed button.
        UIEventListener.Get(scBtn.gameObject).onClick = shangchengDown;
        UIEventListener.Get(backBtn.gameObject).onClick = backDown;
        Refresh(null);
    }
    public void closeeAllObj()
    {
        chengjiuSP.gameObject.SetActive(false);
        choujiangSp.gameObject.SetActive(false);
        shopSp.gameObject.SetActive(false);
    }
    public void forbiddenBtn(bool isF)
    {
        // Both the UIButton's isEnabled and the component's enabled flag are set for each button.
        chengjiuBtn.isEnabled = isF;
        choujiangBtn.isEnabled = isF;
        shangchengBtn.isEnabled = isF;
        scBtn.isEnabled = isF;
        backBtn.isEnabled = isF;
        chengjiuBtn.enabled = isF;
        choujiangBtn.enabled = isF;
        shangchengBtn.enabled = isF;
        scBtn.enabled = isF;
        backBtn.enabled = isF;
    }

    public void closePane()
    {
        
    }

    public void openPane()
    {
        
    }

    public void closeNoAddPane()
    {
        
    }
    public void closeInMatch()
    {
        // openInMatch undoes exactly these steps.
        btnobj.SetActive(false);
        scBtn.isEnabled = false;
        scBtn.enabled = false;
        shopSp.gameObject.SetActive(true);
        shopL.text = "推图赛";
    }
    public void openInMatch()
    {
        btnobj.SetActive(true);
        scBtn.isEnabled = true;
        scBtn.enabled = true;
        shopSp.gameObject.SetActive(false);
        shopL.text = "商城";
    }
    public void openNoAddPane()
    {
        
    }

    public override void Refresh(object refreshData)
    {
        base.Refresh(refreshData);
        starL.text = ConfigManager.GetInstance().StarCountNum.ToString();
        jinbiL.text = ConfigManager.GetInstance().Money.ToString();
        // Every highlight is hidden after base.Refresh, but lastSp still points at the previous
        // sprite.
        closeeAllObj();
    }
    /// <summary>
    /// Hides the previous highlight, then shows and remembers the new one, so at most one sprite
    /// chosen through here is active at a time. resetSp hides currSp without clearing either
    /// reference.
    /// </summary>
    void chanceSp(UISprite sp)
    {
        if (lastSp != null)
        {
            lastSp.gameObject.SetActive(false);
        }
        currSp = sp;
        currSp.gameObject.SetActive(true);
        lastSp = currSp;
    }
    public void chengjiuDown(GameObject go)
    {
        chanceSp(chengjiuSP);
        GameFacadeManager.Instance.nextPage(GameState.chengjiu);
        GameFacadeManager.Instance.pressBtn = chengjiuBtn;
    }
    
    public void choujiangDown(GameObject go)
    {
        chanceSp(choujiangSp);
        GameFacadeManager.Instance.nextPage(GameState.treasureUI);
        GameFacadeManager.Instance.pressBtn = choujiangBtn;
    }
    public void resetSp()
    {
        if (currSp != null)
        {
            currSp.gameObject.SetActive(false);
        }
    }
    public void shangchengDown(GameObject go)
    {
        chanceSp(shopSp);
        GameFacadeManager.Instance.nextPage(GameState.scUI);
        GameFacadeManager.Instance.pressBtn = shangchengBtn;
    }
    public void backDown(GameObject go)
    {
        GameFacadeManager.Instance.lastPage();
    }
}
