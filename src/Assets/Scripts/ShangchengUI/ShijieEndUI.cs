/*
 * A confirmation popup. Close exits and refreshes endShijia. Confirm exits, runs the optional exec
 * callback, opens the settlement page with the current match's isSuccess, and closes the fail and
 * victory pages.
 */
using UnityEngine;

public class ShijieEndUI : PopBase
{
    public UIButton closeBtn;
    public UIButton confirmBtn;
    public ExecMethod exec = null;
    public BuyShijiaUI endShijia;
    void Start()
    {
        UIEventListener.Get(closeBtn.gameObject).onClick = closeDown;
        UIEventListener.Get(confirmBtn.gameObject).onClick = confirmDown;
    }

    public override void Refresh(object refreshData)
    {
        base.Refresh(refreshData);
    }
    void closeDown(GameObject go) {
        Exit();
        endShijia.Refresh(null);
        
       
    }
    void confirmDown(GameObject go) {
        Exit();
        
        // exec stays null unless a caller assigns it, so confirm works with or without a callback.
        if (exec != null)
        {
            exec();
        }
        Jiesuan jiesuan = UIManager.GetInstance().openUI(PageType.jiesuan) as Jiesuan;
        jiesuan.IsSuccess = MatchControllderBase.instance.isSuccess;
        UIManager.GetInstance().closeUI(PageType.fail);
        UIManager.GetInstance().closeUI(PageType.victory);
    }
    public delegate void ExecMethod();
}
