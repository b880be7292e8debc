/*
 * Defeat popup. Start plays the lose music on loop, assigns 50 to Money and shows 50. Both buttons
 * restore the time scale and switch to a page state before closing.
 */
using UnityEngine;

public class NewFailUI : PopBase 
{
    public UILabel jinbiL;
    public UILabel timeL;
    public UILabel levelL;

    public UIButton selectBtn;
    public UIButton againBtn;

    void Start()
    {

        SoundController.instance.PlayBgmSound("lose", true);

        UIEventListener.Get(selectBtn.gameObject).onClick = selectDown;
        UIEventListener.Get(againBtn.gameObject).onClick = againDown;

        ConfigManager.GetInstance().Money = 50;
        jinbiL.text = string.Empty + 50;
       
    }

    /// <summary>
    /// Skips base.Refresh and runs its own open sequence: mark open, show the mask, OnRefresh, then
    /// the open tween.
    /// </summary>
    public override void Refresh(object refreshData)
    {
        isOpen = true;
        UIManager.GetInstance().maskUI.gameObject.SetActive(true);
        OnRefresh();
        openTween();
    }
    void linquDown(GameObject go)
    {
    }
    void selectDown(GameObject go)
    {
        Time.timeScale = 1;
        GameFacadeManager.Instance.nextPage(GameState.backJinji);
        Exit();
    }
    void againDown(GameObject go)
    {
        Time.timeScale = 1;
        GameFacadeManager.Instance.nextPage(GameState.backChuji);
        Exit();
    }

    /// <summary>
    /// Only OnExit runs here; base.Exit is not called.
    /// </summary>
    public override void Exit()
    {
        OnExit();
    }
	void Update () 
	{
	
	}
}
