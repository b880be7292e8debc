/*
 * Shows a loading popup whose sprite spins and whose label shows a tip picked by
 * GameFacadeManager.Instance.loadContentV. Each frame, Update turns the sprite and calls open,
 * which passes that number to content, so the label follows the value for as long as the object is
 * active. The first instance to wake becomes the shared Instance.
 */
using UnityEngine;

public class Loading : PopBase
{
    public UISprite obj;
    public UILabel contentL;

    public GameObject p;
    /// <summary>
    /// Only the first Loading to run Awake sets this; any later one leaves it pointing at the
    /// first.
    /// </summary>
    private static Loading mInstance;
    void Update ()
    {
        // Turns the sprite 20 degrees around z every frame, so the spin speed depends on the frame
        // rate.
        obj.transform.Rotate(new Vector3(0, 0, 20));
        open();
    }
    public static Loading Instance {
        get { return mInstance; }
    }

    void Awake()
    {
        if (mInstance == null)
        {
            Debug.Log("loadin=========================>");
            mInstance = this;
        }
    }

    public void open()
    {
        content(GameFacadeManager.Instance.loadContentV);
    }

    public void close()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The numbers 1 to 14 each pick a tip; any other value, including 0, keeps the default tip
    /// assigned first.
    /// </summary>
    public void content(int n)
    {
        string str = "强化赛车，可以提高赛车的属性";
        switch (n)
        {
            case 1:
                str = "比赛中使用氮气，可以瞬间提升车速，超过对手！";
                break;
            case 2:
                str = "购买超值礼包可获得顶级赛车和大量金币，道具";
                break;
            case 3:
                str = "使用导弹，可以攻击对手，使其减速";
                break;
            case 4:
                str = "抽奖需要金币，但是可获得宝贝";
                break;
            case 5:
                str = "速度与激情的释放，名车碰撞挑战极限";
                break;
            case 6:
                str = "在黄金赛中可以获得大量金币";
                break;
            case 7:
                str = "使用护盾，可以防止攻击";
                break;
            case 8:
                str = "购买顶级赛车，享受畅爽激情赛车";
                break;
            case 9:
                str = "每完成一个赛事站的最后一关都会获得奖励";
                break;
            case 10:
                str = "连续签到7次，可获得大量奖品";
                break;
            case 11:
                str = "每一关卡第一次获得三星都会有奖励";
                break;
            case 12:
                str = "完成每日成就，记得领取奖励哦";
                break;
            case 13:
                str = "征战四方，一起来狂飙车神";
                break;
            case 14:
                str = "比赛失败后会弹出试驾礼包，珍惜机会哦";
                break;
            default:
                break;
        }
        contentL.text = str;
    }

    /// <summary>
    /// Sets one uniform scale; with no argument, every axis becomes 1.5.
    /// </summary>
    public void setLocale(float v = 1.5f)
    {
        transform.localScale = new Vector3(v, v, v);
    }
}
