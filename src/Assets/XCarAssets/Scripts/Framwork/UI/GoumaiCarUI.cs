/*
 * Confirmation text for buying a car or gold; both buttons only close the popup.
 */
using UnityEngine;

public class GoumaiCarUI : PopBase
{
	public UIButton closeBtn;
	public UIButton confirmBtn;

	private int carId;

	private int money;

	public UILabel myL;
	
	// Use this for initialization
	void Start ()
	{
		UIEventListener.Get(closeBtn.gameObject).onClick = closeDown;
		UIEventListener.Get(confirmBtn.gameObject).onClick = confirmDown;
	}

    public override void Refresh(object refreshData)
    {
        base.Refresh(refreshData);
    }
	//type: 1--金币， 2:人民币
	public void open(int n, int M) {
		money = M;
		if (n == 1)
		{
			myL.text = "您的金币不足，\n是否花费"+(money/10000)+"元\n立刻购买"+money+"金币。";
		}
		else
		{
			myL.text = "是否花费"+money+"元\n解锁此车";
		}

		}

	void closeDown(GameObject go)
	{
		Exit();
	}

	void confirmDown(GameObject go)
	{
		Exit();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
