/*
 * Victory popup. Start labels the result as a place for TAOTAI and LAP matches and as a plain win
 * otherwise. Refresh and Exit override PopBase without calling its versions, so the mask and
 * current-popup handling there are skipped. The back button closes the popup and opens the Jiesuan
 * page marked as a success.
 */
using UnityEngine;

public class NewSuccessUI : PopBase
{
    public UIButton backbtn;
    public UILabel slL;
    bool delayClick = false;

    LevelConfig cfg = ConfigManager.GetInstance().levelsConfig.GetCfg(ConfigManager.GetInstance().CurrLevel);

 


    void setText(int stars)
    {
        // Stars map to places: 3 is first, 2 is second, 1 is third. Any other value leaves the
        // label unchanged.
        if (stars == 3)
        {
            slL.text = "第一名";
        }
        else if (stars == 2)
        {
            slL.text = "第二名";
        }
        else if (stars == 1)
        {
            slL.text = "第三名";
        }
    }

    void Start()
    {
        UIEventListener.Get(backbtn.gameObject).onClick = backDown;
        if (MatchManager.matchType == MatchType.TAOTAI_MATCH || MatchManager.matchType == MatchType.LAP_MATCH)
        {
            setText(MatchControllderBase.instance.currStar);

        }
        else
        {
            slL.text = "胜利";
        }
        transform.localPosition = Vector3.zero;
    }

    public override void Refresh(object refreshData)
    {
        // base.Refresh is not called, so this popup does not become currPopUI and does not raise
        // the mask.
        isOpen = true;
        OnRefresh();
        openTween();
        SoundController.instance.PlayBgmSound("win", true);
    }



    public override void Exit()
    {
        OnExit();
    }

    void backDown(GameObject go)
    {
        Exit();

        Jiesuan ui = UIManager.GetInstance().openUI(PageType.jiesuan) as Jiesuan;
        // The flag is set right after opening, so the result page knows it was reached from a win.
        ui.IsSuccess = true; 
    }
}
