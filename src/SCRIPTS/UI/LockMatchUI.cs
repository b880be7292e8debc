/*
 * Popup that sells the unlock of one big level for the price in the lockmatch page config. Confirm
 * charges through payFailByGotoShop and, if that succeeds, unlocks bigLebel and redraws the level
 * page. While the popup is open the mask panel sits at depth 90, and Exit puts it back to 23.
 */
using UnityEngine;

public class LockMatchUI : PopBase 
{
    public UIButton closeBtn;
    public UIButton confirmBtn;
    public UILabel diamondL;
    public int bigLebel;

    private int l;

    void Start()
    {
        UIEventListener.Get(closeBtn.gameObject).onClick = closeDown;
        UIEventListener.Get(confirmBtn.gameObject).onClick = confirmDown;

        ConfigManager me = ConfigManager.GetInstance();

        PageConfig currPage = me.pagesConfig.GetCfg(PageType.lockmatch.ToString());
        // priceMoney must be an integer string or int.Parse throws; the same text is shown as it
        // is.
        l = int.Parse(currPage.priceMoney);
        diamondL.text = currPage.priceMoney;

    }

    void closeDown(GameObject go)
    {
        Exit();
    }
    void confirmDown(GameObject go)
    {
        // The popup closes before payment, so on failure only the tip is left showing.
        Exit();

        bool b = GameFacadeManager.Instance.payFailByGotoShop(l, 0, false, true);
        if (b)
        {
            ConfigManager.GetInstance().setUnLockBigLevel(bigLebel);

            NewLevelUI level = UIManager.GetInstance().getUI(PageType.level) as NewLevelUI;
            level.updateUI();
        }

        else
        {
            GameFacadeManager.Instance.openTipTxt("金币不足");
        }
    }


    
    public override void Refresh(object refreshData)
    {
        base.Refresh(refreshData);
        UIPanel p  = UIManager.GetInstance().maskUI.GetComponent<UIPanel>();
        p.depth = 90;
    }
    public override void Exit()
    {
        base.Exit();
        UIPanel p = UIManager.GetInstance().maskUI.GetComponent<UIPanel>();
        p.depth = 23;
        
    }
    void Update()
    {
        
    }
}
