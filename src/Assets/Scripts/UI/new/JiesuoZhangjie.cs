/*
 * UpdateContent finds the level page, hides its tt object and shows the unlock price for chapter
 * Bindex; it must run before Update, which uses the page it saved. The button opens the unlock
 * page for that chapter, and once getBigLevel returns 1 for it the overlay closes and tt shows
 * again.
 */
using UnityEngine;

/// <summary>
/// 解锁章节：章节未开启时盖在关卡页上
/// </summary>
public class JiesuoZhangjie : UIBase
{
    public UILabel contentL;
    public UIButton jiesuoBtn;

    private NewLevelUI level;

    protected override void Start()
    {
        UIEventListener.Get(jiesuoBtn.gameObject).onClick = jiesuoDown;
    }

    public void UpdateContent()
    {
        level = UIManager.GetInstance().getUI(PageType.level) as NewLevelUI;
        level.tt.SetActive(false);
        PageConfig cfg = ConfigManager.GetInstance().pagesConfig.GetCfg(PageType.lockmatch.ToString());
        contentL.text = "第" + level.Bindex + "章未开启\n花费" + cfg.priceMoney + "金币解锁";
    }

    void jiesuoDown(GameObject go)
    {
        LockMatchUI ui = UIManager.GetInstance().openUI(PageType.lockmatch) as LockMatchUI;
        ui.bigLebel = level.Bindex;
    }

    protected override void Update()
    {
        if (isOpen && ConfigManager.GetInstance().getBigLevel(level.Bindex) == 1)
        {
            Exit();
            level.tt.SetActive(true);
        }
    }
}
