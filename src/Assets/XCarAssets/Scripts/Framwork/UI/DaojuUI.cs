/*
 * Buys counts of three skill items before a match, showing the selected skill, its count and the
 * total price.
 */
using UnityEngine;

public class DaojuUI : PopBase{
	public UISprite skillSp;
	public UILabel numL;
	public UILabel countL;

	public UIButton leftBtn;
	public UIButton rightBtn;
	
	public UIButton closeBtn;

	public UIButton confirmBtn;
	public UIButton cancelBtn;

	/// <summary>
	/// Per-slot prices, read lazily from the "daoju" page config's comma-separated peizhi; slot
	/// order follows skillArr.
	/// </summary>
	private string[] peizhiArr;

	public UIButton skillBtn;
	private int bindex;
	/// <summary>
	/// Requested count per skill slot, indexed by bindex (0 to 2).
	/// </summary>
	private int[] skillArr = new int[]{10,10,10};

	private int num = 10;
	/// <summary>
	/// Clamps the count at 0, stores it in the selected slot and shows count times that slot's
	/// price, e.g. 10 items at price 50 gives "500" in countL.
	/// </summary>
	public int Num{
		get{return num;}
		set{
			num = value;
			if( num < 0){
				num = 0;
			}

			skillArr[bindex] = num;
			Debug.Log ("bindex "+bindex);
			if (peizhiArr == null) {
				PageConfig p = ConfigManager.GetInstance().pagesConfig.GetCfg(PageType.daoju.ToString());
				peizhiArr = p.peizhi.Split(',');
			}
			int price = int.Parse(peizhiArr[bindex]);
			countL.text = (skillArr[bindex] * price).ToString();
			numL.text = num.ToString();
		}
	}
	
	
	
	private int Bindex{
		get{
			return bindex;
		}
		// Wraps the index: above 2 becomes 0, below 0 becomes 2, so skillDown cycles 0, 1, 2, 0;
		// then reapplies the slot's count to refresh the labels and picks that skill's sprite.
		set{
			bindex = value;
			
			if( value > 2)
			{
				bindex = 0;
			}
			
			if( value < 0)
			{
				bindex = 2;
			}
			Num = skillArr[bindex];

			if (bindex == 0)
			{
					skillSp.spriteName = "ui_quanchangtisu";
			}
			else if(bindex == 1)
			{
					skillSp.spriteName = "ui_fangyu";
			}else if(bindex == 2){
					skillSp.spriteName = "ui_leidian";
			}
		}
	}

void Start ()
{

	UIEventListener.Get(skillBtn.gameObject).onClick = skillDown;
	UIEventListener.Get(leftBtn.gameObject).onClick = leftDown;
	UIEventListener.Get(rightBtn.gameObject).onClick = rightDown;

	UIEventListener.Get(closeBtn.gameObject).onClick = closeDown;
	UIEventListener.Get(confirmBtn.gameObject).onClick = confirmDown;
	UIEventListener.Get(cancelBtn.gameObject).onClick = cancelDown;
}

	/// <summary>
	/// Starts with 10 of the chosen skill (n = 1, 2 or 3) and 0 of the others; other values of n
	/// keep the previous counts and selection.
	/// </summary>
	public void open(int n)
	{ 
		GameFacadeManager.Instance.IsCloseEngineSound = true;
		switch (n)
		{
			case 1:
				skillArr = new int[]{10,0,0};
				Bindex = 0;
				break;
			case 2:
				skillArr = new int[]{0,10,0};
				Bindex = 1;
				break;
			case 3:
				
				skillArr = new int[]{0,0,10};
				Bindex = 2;
				break;
		}
	}


	public void syMoney()
	{
		 int money = ConfigManager.GetInstance().Money - int.Parse(countL.text);
	}

	/// <summary>
	/// Pauses game time and turns off hit camera shake while the popup is open; Exit restores time
	/// scale 1 and the engine sound flag.
	/// </summary>
	public override void Refresh(object refreshData)
	{
		base.Refresh(refreshData);

		syMoney();

		Time.timeScale = 0f;
		CarCamera.Instance.bShakeByHit = false;
	}

	public override void Exit()
	{
		base.Exit();
		GameFacadeManager.Instance.IsCloseEngineSound = false;
		Time.timeScale = 1f;
		
	}

	void skillDown(GameObject go)
	{
		Bindex ++;
	}

	void leftDown(GameObject go)
	{
		// The button never lowers a count below 1.
		if (skillArr[bindex] > 1) {
						Num--;		
				}
		syMoney();
	}

	void rightDown(GameObject go)
	{
		Num++;
		syMoney();
	 
	}

	void closeDown(GameObject go)
	{
		Exit();
	}

	/// <summary>
	/// countL holds the total price; if Money is short, this popup is deactivated and the gold
	/// top-up popup opens with this as its father, which later calls matchContinue.
	/// </summary>
	void confirmDown(GameObject go)
	{

		
		int money = int.Parse(countL.text);

		bool isPass = ConfigManager.GetInstance().Money >= money;
			if(!isPass)
			{
			active = false;
			GoumaiDefUI ui=UIManager.GetInstance().openUI(PageType.goumaidef) as GoumaiDefUI;

			ui.setFatherUI(this);
			ui.setText(money);
		}	
		else
		{
			matchContinue(true);
		}

	}
	
	void cancelDown(GameObject go)
	{
		Exit();
	}

	// Update is called once per frame
	void Update ()
	{
	
	}

	/// <summary>
	/// On true, charges the total, stores the three counts as the current items and updates the
	/// match screen labels; either way the popup closes, and an open matchsz page is closed too.
	/// </summary>
	public override void matchContinue(bool isContinue)
	{	
		if (isContinue)
		{
			int money = int.Parse(countL.text);
			ConfigManager.GetInstance().Money = -money;

			ConfigManager.GetInstance().CurrItem1 = skillArr[0];
			ConfigManager.GetInstance().CurrItem2 = skillArr[1];
			ConfigManager.GetInstance().CurrItem3 = skillArr[2];


			
			NewMatchUI ui = UIManager.GetInstance().getUI(PageType.match) as NewMatchUI;

			ui.chanceItemLabel (ui.item1L, ConfigManager.GetInstance().CurrItem1);
			ui.chanceItemLabel (ui.item2L, ConfigManager.GetInstance().CurrItem2);
			ui.chanceItemLabel (ui.item3L, ConfigManager.GetInstance().CurrItem3);
						
						
			Exit ();
		} else
		{
			Exit ();
		}
		if (UIManager.GetInstance().isExistPage(PageType.matchsz))
		{
			UIManager.GetInstance().closeUI(PageType.matchsz);
		}
	}



}
