/*
 * Reward notice that shows queued entries one per second. Callers push entries with pushInfo, then
 * call startPop to play them, and the panel closes itself once the stack is empty. Because entries
 * are kept on a Stack, the last entry pushed is shown first. While each reward entry is shown, its
 * value is also passed to the matching ConfigManager setter, so playing the notice is what applies
 * Money, Diamond or item counts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Tip2UI : UIBase
{
    public TweenPosition posT;
    public TweenAlpha alphaT;
	public UILabel vL;
    public UILabel nameL;
    public UISprite sp;

    /// <summary>
    /// Pending entries, removed from the top as popValue shows them.
    /// </summary>
    public Stack<TIp2Info> tipStack = new Stack<TIp2Info>();

    public class TIp2Info
    {
        public int type;
        public int value;
        public string txt;
    }

    /// <summary>
    /// type -1，只显示文字，1 金钱 2，钻石 3，冲刺次数，4，护盾 5，导弹
    /// value 数值
    /// txt 显示名字
    /// </summary>
    public void pushInfo(int type,int value,string txt = "")
    {
        TIp2Info t_TIp2Info = new TIp2Info();
        t_TIp2Info.type = type;
        t_TIp2Info.value = value;
        t_TIp2Info.txt = txt;
        tipStack.Push(t_TIp2Info);
    }

    /// <summary>
    /// Starts the coroutine by name. Calling it again while a run is active starts a second
    /// coroutine that pops from the same stack.
    /// </summary>
    public void startPop()
    {
        StartCoroutine("popValue");
    }

    IEnumerator popValue()
    {
        TIp2Info info = null;
        while(tipStack.Count > 0)
        {
            info = tipStack.Pop();

            // Text-only entries clear the value label and hide the icon. Every other type shows
            // "+value", for example "+500" for value 500.
            if (info.type == -1)
            {
                vL.text = string.Empty;
                nameL.text = info.txt;
                sp.gameObject.SetActive(false);
            }
            else
            {
                vL.text = "+" + info.value.ToString();
                sp.gameObject.SetActive(true);
                // A type outside 1 to 5 that is not -1 still shows "+value", but the name label
                // and sprite keep whatever the previous entry set.
                if (info.type == 1)
                {
                    nameL.text = "金币";
                    sp.spriteName = "jinbi";
                    ConfigManager.GetInstance().Money = info.value;
                }
                else if (info.type == 2)
                {
                    nameL.text = "钻石";
                    sp.spriteName = "zuanshi";
                    ConfigManager.GetInstance().Diamond = info.value;
                }
                else if (info.type == 3)
                {
                    nameL.text = "冲刺";
                    sp.spriteName = "jiasu";
                    ConfigManager.GetInstance().CurrItem1 = info.value;
                }
                else if (info.type == 4)
                {
                    nameL.text = "护盾";
                    sp.spriteName = "wudi";
                    ConfigManager.GetInstance().CurrItem2 = info.value;
                }
                else if (info.type == 5)
                {
                    nameL.text = "闪电";
                    sp.spriteName = "daodan";
                    ConfigManager.GetInstance().CurrItem3 = info.value;
                }
            }
            
            // Both tweens restart from their beginnings for each entry, so every notice replays
            // the slide and fade before the one-second wait.
            posT.ResetToBeginning();
            posT.enabled = true;
            alphaT.ResetToBeginning();
            alphaT.enabled = true;
            yield return new WaitForSeconds(1);
        }
        // Waits one more frame after the last entry, then closes the panel.
        yield return 0;
        Exit();
        StopCoroutine("popValue");
    }

	// Use this for initialization
	void Start ()
	{
	}

    /// <summary>
    /// Overridden to call only OnExit.
    /// </summary>
    public override void Exit()
    {
        OnExit();
    }

	// Update is called once per frame
	void Update ()
	{
	}
}
