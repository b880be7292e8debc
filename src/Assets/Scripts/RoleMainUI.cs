/*
 * A popup that shows the player's money, diamonds, stamina and exp bars, level, head image,
 * unlocked cars, three daily achievement slots and a name label. Refresh reads every value from
 * ConfigManager and GameFacadeManager, then calls updateChengjiu and UpdateSelectCar. Start wires
 * the buttons and calls Refresh once. Closing writes nL's current text back to
 * GameFacadeManager.pvpPlayer, so the name is saved on close rather than on each change.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class RoleMainUI : PopBase
{
    public UIButton closeBtn ;
    public UIButton headBtn;
    public UIProgressBar expBar;
    public UIProgressBar tiliBar;
    public UILabel jinbiL;
    public UILabel diamondL;
    public UILabel expL;
    public UILabel tiliL;
    public UILabel levelL;
    public UISprite bgImg;
    public UILabel accL;
    public UILabel barLevelL;
    public UILabel barTiliL;
    public UILabel[] chengjiuL;
    public UILabel[] finishL;
    public int bindex = 1;
    public CartPortItem[] itemArr;
    public FinishChengjiuItem[] finishCjArr;
    public bool isFirst = true;
    List<CjConfig> dayConfigs = new List<CjConfig>();
    public UILabel nL;
    void Start()
    {
        UIEventListener.Get(closeBtn.gameObject).onClick = closeDown;
        UIEventListener.Get(headBtn.gameObject).onClick = headDown;
        Refresh(null);
    }
    public override void Refresh(object refreshData)
    {
        base.Refresh(refreshData);
        jinbiL.text = ConfigManager.GetInstance().Money.ToString();
        diamondL.text = ConfigManager.GetInstance().Diamond.ToString();
        // setBindex stores the head index again and rebuilds the sprite name from it.
        setBindex( ConfigManager.GetInstance().getPrefsHeadImg());
        tiliBar.value =  GameFacadeManager.Instance.getTiliBarValue();
        // The cast to float keeps the division from truncating to 0; for example, Exp 30 with
        // maxLevel 60 gives a bar value of 0.5.
        expBar.value =  (float)ConfigManager.GetInstance().Exp / ConfigManager.maxLevel;
        barTiliL.text = GameFacadeManager.Instance.getTiliValueTxt();
        barLevelL.text = ConfigManager.GetInstance().Exp + "/" + ConfigManager.maxLevel;
        levelL.text = ConfigManager.GetInstance().PlayerLevel.ToString();
        updateChengjiu();
        UpdateSelectCar();
        nL.text = GameFacadeManager.Instance.pvpPlayer;
    }
    public void OnFinished()
    { 
    }
    public void UpdateSelectCar()
    {
        // getUnlockCar runs first so that unlockCar holds fresh data before it is read.
        ConfigManager.GetInstance().getUnlockCar();
        string[] unlockStrings = ConfigManager.GetInstance().unlockCar;
        for (int i = 0; i < itemArr.Length; i++)
        {
            // Every item is locked first, so items not listed in unlockCar stay locked after the
            // loop.
            itemArr[i].toLock();
        }
        // Reads every entry except the last, and each entry is parsed as an index into itemArr. An
        // empty entry returns from the method at once.
        for (int i = 0; i < unlockStrings.Length - 1; i++)
        {
            if (unlockStrings[i] == string.Empty)
            {
                return;
            }
            int idx = int.Parse(unlockStrings[i]);
            itemArr[idx].unlock();
        }
        itemArr[0].unlock();
    }
    void closeDown(GameObject go){
        GameFacadeManager.Instance.pvpPlayer = nL.text;
        Debug.Log("nltext     " + nL.text);
        Exit();
    }
    public void setBindex(int index)
    {
        bindex = index;
        // For example, index 3 gives the sprite name "touxiang3".
        bgImg.spriteName = "touxiang"+ bindex;
        ConfigManager.GetInstance().setPrefsHeadImg(bindex);
    }
    void headDown(GameObject go)
    {
        UIManager.GetInstance().openUI(PageType.touxiang);
    }
    /// <summary>
    /// Collects every achievement with chengjiuType 1, in config order, and fills the three
    /// finishCjArr slots. While any slot is not marked isF, slots show entries 0 to 2; once all
    /// three are marked, they show entries from index 3 on. isF is only ever set here, never
    /// cleared.
    /// </summary>
    public void updateChengjiu()
    {
        int slot = 0;
        int i = 0;
        dayConfigs.Clear();
        CjsConfig cjsCfg = ConfigManager.GetInstance().cjsConfig;
        CjConfig cfg;
        for (i = 0; i < cjsCfg.GetCount(); i++)
        {
            cfg = cjsCfg.cjs[i];
            if (cfg.chengjiuType == 1)
            {
                dayConfigs.Add(cfg);
            }
        }
        // With fewer than three entries the method returns before touching any slot, because the
        // first branch indexes dayConfigs[0] to dayConfigs[2].
        if (dayConfigs.Count<3)
        {
            return;
        }
        // isFirst ends true if any of the three slots is not yet marked finished.
        isFirst = false;
        for (i = 0; i < 3; i++)
        {
            if (finishCjArr[i].isF == false)
            {
                isFirst = true;
            }
        }
        if (isFirst)
        {
            for (i = 0; i < 3; i++)
            {
                if (dayConfigs[i].isFinish && dayConfigs[i].isLinqu)
                {
                    finishCjArr[i].isF = true;
                    finishCjArr[i].finishL.text = "已完成";
                }
                else {
                    finishCjArr[i].finishL.text = "未完成";
                }
                // The name joins content, conditionNum and endcontent with no separator between
                // them.
                finishCjArr[i].chengjiuName.text = dayConfigs[i].content + dayConfigs[i].conditionNum + dayConfigs[i].endcontent;
               
            }
        }
        else {
            // With seven entries, slots 0 to 2 get entries 3 to 5 and the slot check stops before
            // entry 6. With only four entries, slot 0 gets entry 3 and slots 1 and 2 keep their
            // earlier text.
            for (i = 3; i < dayConfigs.Count; i++)
            {
                if (slot>=3)
                {
                    return;
                }
                if (dayConfigs[i].isFinish && dayConfigs[i].isLinqu)
                {
                    finishCjArr[slot].isF = true;
                    finishCjArr[slot].finishL.text = "已完成";
                }
                else {
                    finishCjArr[slot].finishL.text = "未完成";
                }
                finishCjArr[slot].chengjiuName.text = dayConfigs[i].content + dayConfigs[i].conditionNum + dayConfigs[i].endcontent;
                slot++;
            }
        }
    }
    void Update()
    {

    }
}
