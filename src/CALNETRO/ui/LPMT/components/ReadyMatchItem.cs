/*
 * One purchasable entry on the pre-match screen. Which purchase a click makes depends on the name
 * of the button's parent object, b1 through b5, not on this component's own data. setText must run
 * before a click, because it sets the price m that every payment passes to payFailByGotoShop. The
 * clickAter and clickBefore objects are a pair of visual states, and the code keeps only one of
 * them active.
 */
using UnityEngine;
using System.Collections.Generic;

public class ReadyMatchItem : MonoBehaviour
{
    public GameObject clickAter;
    public GameObject clickBefore;
    public UILabel titlL;
    public UILabel contentL;
    public UILabel skillnumL;
    public UILabel moneyL;
    public UIButton btn;
    public UISprite skillSP;

    /// <summary>
    /// Prefix for the owned-count label; the count is appended directly after it.
    /// </summary>
    private string currentNumLable = "当前数量:";
    Vector3 oldVec;
    Vector3 targetPos;
    ReadyMatchUI mui;
	// Use this for initialization
	void Start ()
	{
	    UIEventListener.Get(btn.gameObject).onClick = getDown;
        UIEventListener.Get(btn.gameObject).onPress = getPress;
        UIEventListener.Get(btn.gameObject).onHover = getHover;
        // Records the skill icon's starting local position when the item starts.
        oldVec = skillSP.transform.localPosition;
	}

    /// <summary>
    /// The title prefix selects which stored count is shown: titles starting with 闪电 show
    /// CurrItem3, 冲刺 shows CurrItem1 and 护盾 shows CurrItem2. Any other title leaves the count label
    /// unchanged.
    /// </summary>
    public void setText(string title, string content, string money)
    {
        if (title.StartsWith("闪电"))
        {
            skillnumL.text = currentNumLable + ConfigManager.GetInstance().CurrItem3;
        }
        else if (title.StartsWith("冲刺"))
        {
            skillnumL.text = currentNumLable + ConfigManager.GetInstance().CurrItem1;
        }
        else if (title.StartsWith("护盾"))
        {
            skillnumL.text = currentNumLable + ConfigManager.GetInstance().CurrItem2;
        }

        titlL.text = title;
        contentL.text = content;
        moneyL.text = money;
        // The money text must be a plain integer such as "200", or int.Parse throws and m keeps
        // its previous value.
        m = int.Parse(money);
    }

    public void getPress(GameObject go, bool isPress)
    {
        if (isPress)
        {
            
        }
    }

    public void getHover(GameObject go, bool isHover)
    {
        
    }


    /// <summary>
    /// Price parsed in setText and passed to every payment attempt in getDown.
    /// </summary>
    int m;

    static Dictionary<string, int> fh;

    /// <summary>
    /// Each case pays m first and applies its reward only when the payment call returns true.
    /// </summary>
    public void getDown(GameObject go)
    {
        string n = go.transform.parent.name;
        switch (n)
        {
            // b1 and b5 are one-time purchases. Success switches to the clickAter state, sets a
            // GameFacadeManager flag and disables the button. Failure reverts to clickBefore so
            // the item looks unbought.
            case "b1":
                if (GameFacadeManager.Instance.payFailByGotoShop(m))
                {
                    if(!clickAter.activeSelf)
                    {
                        clickAter.SetActive(true);
                        clickBefore.SetActive(false);
                    }
                    GameFacadeManager.Instance.addSpeed = true;
                    GameFacadeManager.Instance.openTipTxt("获取速度提升");
                    btn.isEnabled = false;
                    btn.isEnabled = false;
                }
                else
                {
                    clickBefore.SetActive(true);
                    clickAter.SetActive(false);
                }
                break;
            // b2 to b4 stay clickable. The visuals are reset to clickBefore before paying, and a
            // successful payment assigns 1 to the matching CurrItem setter and then shows the
            // count read back from ConfigManager.
            case "b2":
                clickBefore.SetActive(true);
                clickAter.SetActive(false);
                if (GameFacadeManager.Instance.payFailByGotoShop(m))
                {
                    ConfigManager.GetInstance().CurrItem1 = 1;
                    GameFacadeManager.Instance.openTipTxt("获取氮气");
                    skillnumL.text = currentNumLable + ConfigManager.GetInstance().CurrItem1.ToString();
                }
                break;
            case "b3":
                clickBefore.SetActive(true);
                clickAter.SetActive(false);
                if (GameFacadeManager.Instance.payFailByGotoShop(m))
                {
                    ConfigManager.GetInstance().CurrItem2 = 1;
                    GameFacadeManager.Instance.openTipTxt("获取护盾");
                    skillnumL.text = currentNumLable + ConfigManager.GetInstance().CurrItem2.ToString();
                }
                break;
            case "b4":
                clickBefore.SetActive(true);
                clickAter.SetActive(false);
                if (GameFacadeManager.Instance.payFailByGotoShop(m))
                {
                    ConfigManager.GetInstance().CurrItem3 = 1;
                    GameFacadeManager.Instance.openTipTxt("获取导弹");
                    skillnumL.text = currentNumLable + ConfigManager.GetInstance().CurrItem3.ToString();
                }
                break;
            case "b5":
                if (GameFacadeManager.Instance.payFailByGotoShop(m))
                {
                    if(!clickAter.activeSelf)
                    {
                        clickAter.SetActive(true);
                        clickBefore.SetActive(false);
                    }
                    GameFacadeManager.Instance.skillSq1 = true;
                    GameFacadeManager.Instance.openTipTxt("获取开场冲刺");
                    btn.isEnabled = false;
                    btn.isEnabled = false;
                }
                else
                {
                    clickBefore.SetActive(true);
                    clickAter.SetActive(false);
                }
                break;
        }
    }



}
