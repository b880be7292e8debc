/*
 * Runs a timed lap race: useTime grows while the match runs, finishing the required laps ends it
 * with stars based on useTime, and going past limitT fails it. The methods chained through
 * tipExec, driven from isFinishSuccess, show the 3-, 2- and 1-star targets and then the unlock
 * goal. The chain moves on each time useTime passes the current target.
 */
using UnityEngine;

public class TimeMatchController : MatchControllderBase {
	
	protected ConfigManager configManager = ConfigManager.GetInstance();
	
	protected delegate void tipMehod();
	
	protected tipMehod tipExec;
	
	private void idle(){
	}
	
	protected override void PreMatch_End ()
	{
		base.PreMatch_End ();
		limitT = config.limittime;
	}
	
	private void start4Exec(){
		
		 fc = UIManager.GetInstance().openUI(PageType.tip1) as Tip1UI;
			fc.setLab("三星目标："+config.star3num); 
			fc.close();
			tipExec  = start3Exec;
	}
	
	private void start3Exec(){
		
		if(config.star3num<useTime){
			fc = UIManager.GetInstance().openUI(PageType.tip1) as Tip1UI;
			fc.setLab("二星目标："+config.star2num); 
			fc.close();
			tipExec  = start2Exec;
		}
		
	}
	
	
	private void start2Exec(){
		
		if(config.star2num<useTime){
			fc = UIManager.GetInstance().openUI(PageType.tip1) as Tip1UI;
			fc.setLab("一星目标："+config.star1num); 
			fc.close();
			tipExec  = start1Exec;
		}
		
	}
	
	private void start1Exec(){
		if(config.star1num<useTime){
			fc = UIManager.GetInstance().openUI(PageType.tip1) as Tip1UI;
			fc.setLab("解锁下个关卡："+config.limittime+"内完成比赛"); 
			fc.close();
			tipExec  = idle;
		}
	}

	
	
	protected override bool isFinishSuccess ()
	{
		
		// Starts the chain on the first check; start4Exec shows the three-star goal at once.
		if(tipExec == null){
			tipExec = start4Exec;
		}
		
		
		tipExec();
			
		
		
		if(mycar != null && mycar.finishLapNum >= config.finishLapNum){
			
			currStar = getCurrStar();
			
			if(currStar > 0 && currStar >= config.finishStar)
			{
				isSuccess = true;
			}
			else 
			{
				isSuccess = false;				
			}
			return true;
		}
		return false;
	}
	
	
	/// <summary>
	/// Assumes star3num &lt;= star2num &lt;= star1num; with 60, 80 and 100, a useTime of 75 gives 2
	/// stars.
	/// </summary>
	private int getCurrStar()
	{
		if(this.useTime <= config.star3num )
		{
			return 3;
		}
		else if(this.useTime <= config.star2num)
		{
			return 2;
		}
		else if(useTime <= config.star1num)
		{
			return 1;
		}
		
		return 0;
	}
	
	
	
	/// <summary>
	/// Subtracts t seconds from useTime without going below 0 (5 minus 10 gives 0), then shows the
	/// message through fc, which a tip stage must already have set.
	/// </summary>
	public void addTime(int t){
		float ft = useTime;
		ft-= t;
		if(ft<0){
			ft=0f;
		}
		useTime = ft;
		NewMatchUI ui = UIManager.GetInstance().getUI(PageType.match) as NewMatchUI;
		ui.tmpT =0f ;
		reset();
		
		fc.setLab("增加游戏时间 "+t+"秒"); 
		fc.close();
	}

	protected override bool isFailue ()
	{
		
		if(MatchControllderBase.instance.isStartMatch){				
			
			useTime +=  Time.deltaTime;							
		}
		matchUI.tmpT = useTime;//比赛界面显示 limitT - tmpT
		
		if(useTime > limitT){
			isSuccess = false;
			return true;
		}
		
		return false;
	}
	
	
	
	protected override void matchChengjiu ()
	{
		configManager.FinishTimeDayNum++;
		configManager.FinishTimeHistoryNum++;
		configManager.isChengjiuConditionFinish(2,19,configManager.FinishTimeHistoryNum);
		configManager.isChengjiuConditionFinish(1,19,configManager.FinishTimeDayNum);
	}
	
}
