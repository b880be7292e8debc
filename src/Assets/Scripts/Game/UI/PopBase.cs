/*
 * Base for popup panels. Refresh registers the panel as GameFacadeManager's current popup, raises
 * the mask panel to depth 250, shows the mask and calls the openTween hook. Exit lowers the mask
 * depth back to 23.
 */
using UnityEngine;


/// <summary>
/// 所有弹出面板的父类
/// </summary>
public class PopBase : UIBase
{

    private TopUI  top;
    /// <summary>
    /// 打开界面调用
    /// </summary>
    public override void Refresh(object refreshData)
    {
        base.Refresh(refreshData);
        GameFacadeManager.Instance.currPopUI = this;
        // Depth 250 puts the mask above the other panels while the popup is open; Exit restores
        // 23.
        UIManager.GetInstance().maskPanel.depth = 250;
        isOpen = true;
        UIManager.GetInstance().maskUI.gameObject.SetActive(true);
        openTween();
    }

    /// <summary>
    /// 界面打开的tween
    /// </summary>
    public virtual void openTween()
    {

    }

    /// <summary>
    /// 关闭界面播放的动画
    /// </summary>
    public void closeTween()
    {
        UIManager.GetInstance().maskUI.gameObject.SetActive(false);
        // Animates only the first entry of uiUnits, so a subclass that calls this needs at least
        // one UI unit.
        TweenScale tween = TweenScale.Begin(uiUnits[0].gameObject, .5f, Vector3.zero);
        tween.method = UITweener.Method.EaseInOut;
        tween.from = new Vector3(1, 1, 1);
        tween.to = Vector3.zero;
        tween.PlayForward();
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    public override void Exit()
    {
        base.Exit();
        isOpen = false;
        UIManager.GetInstance().maskPanel.depth = 23;
    }
}
