/*
 * Payment popup in three modes set by popType: 0 tops up missing gold, 1 buys with money for a
 * car, 2 confirms a slot. A father popup, when set, is told the outcome through matchContinue.
 * Orders go to the Android side through SoundController.callAndroid, and orderNotify applies the
 * returned result string. Gold packages come from the shop page config: peizhi gives prices and
 * czpeizhi gives gold amounts, paired by index.
 */
using UnityEngine;

public class GoumaiDefUI : PopBase
{
    public UIButton closeBtn;
    public UIButton confirmBtn;
    public UILabel jinbibzL;
    public UILabel jinb2yL;
    public UILabel y2jinbL;
    public UILabel title;
    private UIBase fatherUI;

    //0 表示补足金币，默认0
    //1 表示人民币购买
    //2 槽位支付
    public int popType;
    private int money;


    private PageConfig p;
    
    private int[] rmbYIniArr;

    private int[] jinbiIniArr;

    // Use this for initialization
    void Start ()
    {
        UIEventListener.Get(closeBtn.gameObject).onClick = closeDown;
        UIEventListener.Get(confirmBtn.gameObject).onClick = confirmDown;
        initPeizhi();
    }

    /// <summary>
    /// Links the popup that opened this one; it is cleared after its outcome is reported.
    /// </summary>
    public void setFatherUI(UIBase fatherPop)
    {
        fatherUI = fatherPop;
    }

    /// <summary>
    /// Closing in mode 0 also closes the father and runs its exitAfter, so the purchase it was
    /// waiting on is abandoned; modes 1 and 2 leave the father open.
    /// </summary>
    void closeDown(GameObject go)
    {
        Exit();
        if (fatherUI != null && popType != 1 && popType != 2)
        {
            fatherUI.Exit();
            fatherUI.exitAfter();
            fatherUI = null;
        }
    }

    void confirmDown(GameObject go)
    {
        if (fatherUI != null)
        {

            // arr[1] is the price of the package chosen by convert2Text.
            if (popType == 0)
            {

                int[] arr = convert2Text();
                string orderCode = GameFacadeManager.convertRMB2Order(1, arr[1]);

                SoundController.callAndroid("goumaidef(Clone)", orderCode);
            }
            else if (popType == 1)
            {
                string orderCode = GameFacadeManager.convertRMB2Order(2, money);
                SoundController.callAndroid("goumaiRMBcar(Clone)", orderCode);
            }
            else if (popType == 2)
            {
                // Slot mode needs no payment: the father continues at once.
                fatherUI.matchContinue(true);
                fatherUI = null;
                Exit();
            }
        }
        else
        {
            if (popType == 0)
            {

                int[] arr = convert2Text();


                string orderCode = GameFacadeManager.convertRMB2Order(1, arr[1]);

                SoundController.callAndroid("goumaidef(Clone)", orderCode);
            }
            else if (popType == 1)
            {
                string orderCode = GameFacadeManager.convertRMB2Order(2, money);
                SoundController.callAndroid("goumaiRMBcar(Clone)", orderCode);
            }
            else if (popType == 2)
            {
                Exit();
            }
        }
    }



    /// <summary>
    /// A result ending in "1|" is success; in mode 0, Money is set to the gold amount of the
    /// package recomputed from the current Money and money, then the father, if any, continues.
    /// </summary>
    void orderNotify(string str)
    {
        Exit();
        if (str.EndsWith("1|"))
        {
            
            GameFacadeManager.Instance.openTipTxt("购买成功");
            if (fatherUI != null)
            {
                if (popType == 0)
                {
                    

                    int[] arr = convert2Text();
                    ConfigManager.GetInstance().Money = arr[2];
                }
               
                fatherUI.matchContinue(true);
                fatherUI = null;
            }
            else
            {
                if (popType == 0)
                {
                    int[] arr = convert2Text();
                    ConfigManager.GetInstance().Money = arr[2];
                }
            }
        }
        else
        {
            // On failure the father is told not to continue and is unlinked.
            if (fatherUI != null)
            {
                fatherUI.matchContinue(false);
                fatherUI = null;
            }
            GameFacadeManager.Instance.openTipTxt("支付失败");
        }
    
    }

    /// <summary>
    /// Stores the amount and fills the labels for the mode; mode 1 needs a non-empty level, whose
    /// last character, upper-cased, becomes the title.
    /// </summary>
    public void setText(int m,int outType = 0,string tip = null ,string level=null) {
        money = m;
        if (popType == 0)
        {
            int[] arr = convert2Text();
            jinbibzL.text = arr[0] + string.Empty;
            jinb2yL.text = arr[1] + "元";
            y2jinbL.text = arr[2] + "金币";

        }
        else if (popType == 1)
        {
            jinbibzL.text = money + "元";
            jinb2yL.text = tip;

            title.text = level.Substring(level.Length - 1, 1).ToUpper();
        }
        else if (popType == 2)
        {
            jinbibzL.text = tip;
           
        }
    }
    // Update is called once per frame
    void Update ()
    {
    }
    
   

    /// <summary>
    /// Converts each string with Convert.ToInt32, so a non-numeric entry throws FormatException.
    /// </summary>
    public static int[] ToIntArray(string[] Content)
    {
        int[] result = new int[Content.Length];
        for (int i = 0; i < Content.Length; i++)
        {
            result[i] = System.Convert.ToInt32(Content[i].ToString());
        }
        return result;
    }

    /// <summary>
    /// Loads the price and gold arrays once; on a length mismatch it logs an error and pauses the
    /// editor, then still converts both arrays.
    /// </summary>
    private void initPeizhi()
    {
        if (p == null)
        {
            ConfigManager c = ConfigManager.GetInstance();
            p = c.pagesConfig.GetCfg(PageType.shop.ToString());


            string[] peizhiArr = p.peizhi.Split(',');
            string[] czArr = p.czpeizhi.Split(',');


            if (peizhiArr == null || czArr == null || czArr.Length != peizhiArr.Length)
            {
                Debug.LogError("商城配置文件错误！！！");
                Debug.Break();
            }
            rmbYIniArr = ToIntArray(peizhiArr);
            jinbiIniArr = ToIntArray(czArr);
        }
    }

    /// <summary>
    /// Returns {shortfall, price, gold} for the smallest package covering money minus current
    /// Money, or all zeros when nothing is missing. With gold [1000, 5000, 20000], prices [1, 4,
    /// 15], Money 300 and money 2000: shortfall 1700 picks index 1, giving {1700, 4, 5000}.
    /// </summary>
    private int[] convert2Text()
    {
        initPeizhi();

        int[] num = new int[3];

        int cuM = ConfigManager.GetInstance().Money;
        int bz = money - cuM;
        
        if (bz > 0)
        {
            num[0] = bz;
            // A shortfall above the largest package falls back to that last package.
            if (bz > jinbiIniArr[jinbiIniArr.Length - 1])
            {
                num[1] = rmbYIniArr[jinbiIniArr.Length - 1];
                num[2] = jinbiIniArr[jinbiIniArr.Length - 1];
            }
            else
            {
                for (int i = 0; i < jinbiIniArr.Length; i++)
                {
                    if (bz <= jinbiIniArr[i])
                    {
                        num[1] = rmbYIniArr[i];
                        num[2] = jinbiIniArr[i];
                        break;
                    }
                }
            }
        }

        return num;
    }

}
