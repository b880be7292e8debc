/*
 * A popup that prices an action by the level string of the car at ConfigManager's Idx and shows
 * that price. The fucou button pays that price through payFailByGotoShop; on success it moves to
 * the backChuji state, sets Time.timeScale to 1, sets isPvpPower and closes, and otherwise it
 * shows a tip. The close button exits and opens the PVP fail page instead.
 */
using UnityEngine;

public class ReverseUI : PopBase
{
    public UIButton closeBtn;
    public UIButton fucouBtn;
    public UILabel priceL;
    int price = 0;
    void Start()
    {
        // Start calls Refresh itself, so the price is shown even if nothing else refreshes the
        // popup.
        Refresh(null);
        UIEventListener.Get(closeBtn.gameObject).onClick = closeDown;
        UIEventListener.Get(fucouBtn.gameObject).onClick = fuchouDown;
    }

    public override void Refresh(object refreshData)
    {
        base.Refresh(refreshData);
        CarConfig cfg =  ConfigManager.GetInstance().carsConfig.GetCfg((uint)ConfigManager.GetInstance().Idx);
        // Four level strings map to 3000, 6000, 10000 and 16000; any other level leaves price at
        // its previous value, which is 0 on first use.
        if (cfg.level == "youxidating_c")
        {
            price = 3000;
        }
        else if (cfg.level == "youxidating_b")
        {
            price = 6000;
        }
        else if (cfg.level == "youxidating_a")
        {
            price = 10000;
        }
        else if (cfg.level == "youxidating_s")
        {
            price = 16000;
        }
        priceL.text = price.ToString();
    }

    void closeDown(GameObject go){
        Exit();
        UIManager.GetInstance().openUI(PageType.pvpfail);
    }

    void fuchouDown(GameObject go)
    {
        bool b = GameFacadeManager.Instance.payFailByGotoShop(price, 0, true, true);
        if (b)
        {

            GameFacadeManager.Instance.nextPage(GameState.backChuji);
            // Game time runs at normal speed again once the payment succeeds.
            Time.timeScale = 1;
            GameFacadeManager.Instance.isPvpPower = true;
            Exit();
        }
        else
        {
            GameFacadeManager.Instance.openTipTxt("钻石不足");
        }
    }

    void closeL()
    {
    }
    void Update()
    {

    }
}
