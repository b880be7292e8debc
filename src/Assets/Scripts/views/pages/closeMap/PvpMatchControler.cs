/*
 * Runs a lap race against one AI driver that makes a single scripted lightning attack. Match_Start
 * may boost the player, picks a random delay and starts attackExec. Update calls attackExec before
 * the base update, and attackExec moves from attackIdle to enemyAttack to idle.
 */
using UnityEngine;
using System;

public class PvpMatchControler : MatchControllderBase {
	
	public AIDriver enemy;
	public int laps =1;
	public int powers =0;
	
	private delegate void akMethod();
	
	/// <summary>
	/// Seconds before the attack warning; the int overload of Random.Range(5,15) returns 5 to 14.
	/// </summary>
	private int fadong;
	
	
	
	private float attackTime=0f;
	
	private bool isFadong;
	
	private akMethod attackExec;
	
	private Tip1UI tip1UI;
	
	private CarCamera carCamera;
	
	private ConfigManager configManager = ConfigManager.GetInstance ();
	
	
	
	
	
	/// <summary>
	/// Counts up to fadong, then opens the warning and hands over to enemyAttack; attackTime is
	/// reset to 0 first, so the 3 seconds there count from the warning.
	/// </summary>
	private void attackIdle(){
		if(!isFadong){
			attackTime +=Time.deltaTime; 
			if(attackTime > fadong){
				attackTime = 0f;
				isFadong = true;
			}
		}
		if(isFadong){
			tip1UI = UIManager.GetInstance ().openUI (PageType.tip1) as Tip1UI;
			
			tip1UI.setLab("对方打算发动闪电攻击！");
			
			attackExec = enemyAttack;
		}
		
		
	}

	
	
	private void enemyAttack(){
		
		
		attackTime +=Time.deltaTime;
		
		if(attackTime>3f){
			
			// The message afterwards depends on mycar.isPower.
			SkillManager.createSkill(SkillType.Thunder,enemy,mycar);
			
			if(mycar.isPower){
				tip1UI.setLab("成功抵挡对手攻击！");
				
			}else{
				tip1UI.setLab("抵挡失败！");
			}
			
			tip1UI.close();
			attackExec = idle;
			
		}
		
		
		
		
		
	}
	
	
	
	private void idle(){}
	
	
	protected override void startMatchUI(){
		
		Time.timeScale = 1.0f;		
		isPrepare = true;
		
		
		
		
		if(carCamera == null){
			carCamera = Camera.main.GetComponent<CarCamera>();
		
			carCamera.startMatch();
		}
		
		
		
		
		
	}	
	
	
	
	protected override bool isFailue(){
		if(enemy!= null && enemy.finishLapNum >= laps){
			isSuccess = false;
			return true;
		}
		
		return false;
	}
	
	protected override bool isFinishSuccess(){
		if(mycar != null && mycar.finishLapNum >= laps){
			isSuccess = true;
			return true;
		}
		return false;
	}
	
	
	
	protected override void Match_Start()
	{
		base.Match_Start ();
		
		if(GameFacadeManager.Instance.isPvpPower)
		{
			getPower();
		}
		
		fadong = UnityEngine.Random.Range(5,15);
		attackExec = attackIdle;
	}

	
	protected override void Update ()
	{
	
		if(attackExec != null){
			attackExec();
		}
		
		base.Update ();
	}
	
	/// <summary>
	/// Raises the player's speeds by 15% and sets the enemy's to 90% of the boosted values: a
	/// maxSpeed of 100 becomes 115, and the enemy's becomes 103.5.
	/// </summary>
	public void getPower(){
		
		mycar.maxSpeed = mycar.maxSpeed * 1.15f;
		
		mycar.AccSpeed = mycar.AccSpeed * 1.15f;
		
		enemy.maxSpeed = mycar.maxSpeed * 0.9f;
		
		enemy.AccSpeed= mycar.AccSpeed *  0.9f;
		
		GameFacadeManager.Instance.pvpskill2 = 3 ;
		
		GameFacadeManager.Instance.pvpskill3 = 3 ;
		
		NewMatchUI ui = UIManager.GetInstance().getUI(PageType.match) as NewMatchUI;
		
		if(ui)
		{
			ui.resetItem();
		}
		
		
		
	}
	
	
	protected override void Match_End(){
		
		// Returns both skill counts to 1 so that the getPower bonus ends with the match.
		GameFacadeManager.Instance.pvpskill2 = 1 ;
		
		GameFacadeManager.Instance.pvpskill3 = 1 ;
		
		base.Match_End ();
	}
	
	
	protected override void matchChengjiu ()
	{
		configManager.FinishJinjiDayNum++;
		configManager.FinishJinjiHistoryNum++;
		configManager.isChengjiuConditionFinish(2,20,configManager.FinishJinjiHistoryNum);
		configManager.isChengjiuConditionFinish(1,20,configManager.FinishJinjiDayNum);
	}
	
}
