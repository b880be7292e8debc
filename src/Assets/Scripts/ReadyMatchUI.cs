/*
 * A pre-match page that fills its ready items from config and starts the match from a single
 * button. On Start it splits three comma-separated strings from the readymatch page config and
 * gives each item the entries at its own index. Refresh switches the top UI into its in-match
 * state with closeInMatch and writes the current counts of three items, and Exit reverses that
 * state with openInMatch. The start button enters the current level, or loads a PVP level when
 * GameFacadeManager.isPVP is set.
 */
using System;
using UnityEngine;

public class ReadyMatchUI : DangPage
{
    public ReadyMatchItem[] readyItemArr; 
    public UIButton startBtn;
    TopUI topUI;
    protected override void Start()
    {
        base.transform.localPosition = Vector3.zero;
        UIEventListener.Get(startBtn.gameObject).onClick = startDown;
        PageConfig pageConfig = ConfigManager.GetInstance().pagesConfig.GetCfg(PageType.readymatch.ToString());
        // The three lists are indexed in parallel by item position, so each needs at least
        // readyItemArr.Length entries or the loop throws IndexOutOfRangeException.
        string[] peizhiArr = pageConfig.peizhi.Split(',');
        string[] dhpeizhiArr = pageConfig.dhpeizhi.Split(',');
        string[] czpeizhiArr = pageConfig.czpeizhi.Split(',');
        for (int i = 0; i < readyItemArr.Length; i++)
        {
            readyItemArr[i].setText(peizhiArr[i],dhpeizhiArr[i],czpeizhiArr[i]);
        }
    }
    public override void Refresh(object refreshData)
    {
        base.Refresh(refreshData);
        // topUI is looked up on first use and cached, because Refresh and Exit both need it and
        // either one may run first.
        if (topUI ==null)
        {
            topUI = UIManager.GetInstance().getUI(PageType.top) as TopUI;
        }
        topUI.closeInMatch();
        // Only items 1 to 3 get a count, from CurrItem1 to CurrItem3; item 0 is left alone, so
        // readyItemArr needs at least four entries.
        readyItemArr[1].skillnumL.gameObject.SetActive(true);
        readyItemArr[2].skillnumL.gameObject.SetActive(true);
        readyItemArr[3].skillnumL.gameObject.SetActive(true);
        readyItemArr[1].skillnumL.text = "当前数量"+ ConfigManager.GetInstance().CurrItem1;
        readyItemArr[2].skillnumL.text = "当前数量"+ ConfigManager.GetInstance().CurrItem2;
        readyItemArr[3].skillnumL.text = "当前数量"+ ConfigManager.GetInstance().CurrItem3;

    }
    public void startDown(GameObject go)
    {
        if (!GameFacadeManager.isPVP)
        {
            GameFacadeManager.Instance.enterMatch(ConfigManager.GetInstance().CurrLevel,-1);
            ConfigManager.GetInstance().Tili = -1;
        }
        else
        {
            GameFacadeManager.Instance.loadPVPLevel();
        }
        
    }
    public override void Exit()
    {
        base.Exit();
        if (topUI ==null)
        {
            topUI = UIManager.GetInstance().getUI(PageType.top) as TopUI;
        }
        topUI.openInMatch();
    }
    void Update()
    {
        // Runs every frame while this page is active.
        GameFacadeManager.Instance.backEscape();
    }
}
