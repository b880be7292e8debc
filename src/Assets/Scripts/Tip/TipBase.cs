/*
 * A base class for tips. Refresh marks the tip open, runs OnRefresh and restarts the tipScale
 * tween, and close schedules Exit two seconds later.
 */
using UnityEngine;

/// <summary>
/// 提示框基类,一定会有一个TweenScale
/// </summary>
public class TipBase : UIBase
{
    public TweenScale tipScale;
    public override void Refresh(object refreshData)
    {
        isOpen = true;
        OnRefresh();
        if (tipScale != null)
        {
            tipScale.enabled = true;
        }
        // tipScale must be assigned, because ResetToBeginning runs outside the null check above.
        tipScale.ResetToBeginning();
    }
    public virtual void Exit() {
        isOpen = false;
        OnExit();
    }
    public virtual void close() {
        // Invoke finds the method by its name string and counts scaled time, so it does not fire
        // while timeScale is 0.
        Invoke("guanbi", 2);
    }
    void guanbi() {
        Exit();
        isOpen = false;
    }
}
