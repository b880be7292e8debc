/*
 * A pickup triggered when a Player-rooted collider enters it. It applies an effect by type (0
 * coin, 1 random skill, 2 time), then hides its model and collider for 2 seconds before showing
 * them again.
 */
using UnityEngine;

public class Item : MonoBehaviour {
		
	
	//0 金币  1 道具  2 时间砖
	public int type = 1;

	//true 玩家吃的道具 false 其余车吃道具
	public bool isPlayerEat = true;

	//技能类型
	private SkillType t;

	private BoxCollider collider;

	private Transform model;

	private NewMatchUI ui;

	private Car mycar;


	// Use this for initialization
	void Start () {
	
		if(type == 0)
			model = this.transform.Find ("jinbi");
		else if(type == 1)
			model = this.transform.Find ("f_dj01");
		else if(type == 2)
			model = this.transform.Find ("y_danqi");
		
		
		collider = this.transform.GetComponent<BoxCollider>();

	}


	
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void OnTriggerEnter(Collider other)
	{
	
		if(other.transform.root.tag == "Player")
		{
			eat(other);
		}
		
		
	}

	/// <summary>
	/// 玩家吃道具
	/// </summary>
	/// <param name="other">Other.</param>
	private void eat(Collider other)
	{	
		// The player's car is fetched from the controller on the first pickup and reused
		// afterwards.
		if(null==mycar){
			mycar=MatchControllderBase.instance.mycar;
	
		}
		
		mycar.openEatEffect();
		if(type == 0)
		{


			MatchControllderBase.instance.coinNum ++;
			if(ui==null)
			{
				ui=UIManager.GetInstance().getUI(PageType.match) as NewMatchUI;
			}
			
		
			// The label shows coins times the car's eatcoin; 5 coins at eatcoin 2 reads 10.
			ui.coinNumL.text=(MatchControllderBase.instance.coinNum * mycar.eatcoin).ToString();
		}
		else if(type == 2)
		{
			// Time pickups act only when the current controller is a TimeMatchController, passing
			// 10 to addTime.
			if(MatchControllderBase.instance is TimeMatchController)
			{
				(MatchControllderBase.instance as TimeMatchController).addTime(10);
			}
		}
		else if(type == 1)
		{
			
			randomSKill();
			
			SkillController controller = other.transform.root.GetComponent<SkillController>();
			
			
			controller.PeformSkill(t);
			
			
			ConfigManager.GetInstance().FinishTreasureHistoryNum++;

			
		}
		
		
		hide ();
		// show later calls CancelInvoke, which clears every pending Invoke on this component
		// before restoring the model and collider.
		Invoke("show", 2);
	}
	
	private void hide()
	{
		model.gameObject.SetActive(false);
		collider.enabled = false;
	}

	private void show()
	{
		CancelInvoke();
		model.gameObject.SetActive(true);
		collider.enabled = true;
	}

	/// <summary>
	/// 随机刷技能
	/// </summary>
	private void randomSKill(){
		// The int overload excludes 5, so randomType is 2, 3 or 4, and t is always set before
		// PeformSkill.
		int randomType = Random.Range(2,5);

		if(randomType == 2)t = SkillType.Thunder;
		else if(randomType ==3) t = SkillType.Shield;
		else if(randomType == 4) t = SkillType.SpeedUp;
	}
}
