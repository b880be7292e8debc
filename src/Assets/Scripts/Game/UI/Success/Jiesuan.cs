/*
 * Result popup driven by the IsSuccess setter: setting it writes the win or loss text, the star
 * rows and the coin reward from MatchControllderBase.instance, so the match controller must still
 * exist at that moment. The back button closes the popup, restores time scale 1 and returns to the
 * level page.
 */
using UnityEngine;

//结算：胜负，星数，收集的金币，返回关卡
public class Jiesuan : PopBase
{
    public UIButton backBtn;
    public UILabel resultL;
    public UILabel coinL;
    public VictoryPaneItem[] starArr;

    bool isSuccess;
    public bool IsSuccess
    {
        get { return isSuccess; }
        set
        {
            isSuccess = value;
            setResult();
        }
    }

    void Start()
    {
        UIEventListener.Get(backBtn.gameObject).onClick = backDown;
    }

    void setResult()
    {
        MatchControllderBase match = MatchControllderBase.instance;
        resultL.text = isSuccess ? "胜利" : "失败";

        // A loss shows zero stars whatever currStar holds; each row takes its threshold from
        // starNum by its 1-based n, so n must be 1 to 3.
        int star = isSuccess ? match.currStar : 0;
        int[] starNum = new int[] { match.config.star1num, match.config.star2num, match.config.star3num };
        foreach (VictoryPaneItem item in starArr)
        {
            item.startSP.gameObject.SetActive(false);
            item.rankObj.SetActive(false);
            item.timeOBj.SetActive(false);
            item.pohuaiObj.SetActive(false);
            item.clear();
            item.setValue(starNum[item.n - 1], star);
        }

        //比赛中收集的金币
        int coin = match.coinNum * match.mycar.eatcoin;
        ConfigManager.GetInstance().Money = coin;
        coinL.text = "+" + coin;
    }

    void backDown(GameObject go)
    {
        Exit();
        Time.timeScale = 1;
        GameFacadeManager.Instance.nextPage(GameState.backLevel);
    }
}
