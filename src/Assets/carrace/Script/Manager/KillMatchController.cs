/*
 * Runs a timed match scored by destroyed cars. Each frame Killcarnum is compared with the
 * configured star thresholds, and the UI shows the next target. When the clock expires, the match
 * succeeds if at least one star was earned. matchChengjiu adds the result to the daily and
 * lifetime counters.
 */
using UnityEngine;

public class KillMatchController : MatchControllderBase {
	private ConfigManager configManager = ConfigManager.GetInstance();
	private int lastStar=-1;
	protected override void PreMatch_End ()
	{
	    base.PreMatch_End();
		limitT = config.limittime;
	}


	protected override  bool isFinishSuccess(){

		if (matchUI.time <= 0 && mycar.finishLapNum == -1)
		{
			matchUI.time = limitT;
		}
		if(isStartMatch ){
			// Thresholds are checked from the highest down: with star1num 2, star2num 5 and
			// star3num 8, seven kills give 2 stars.
			int currStar = getCurrStar();
			this.currStar = currStar;
			// Tips fire only when the star count changes and announce the next threshold; at 1
			// star, for example, the 2-star target is shown.
			if(lastStar != currStar){
				lastStar = currStar;
				if(lastStar == 0){
					matchUI.openTipLab("1星目标 " ,config.star1num.ToString() );
					matchUI.quanNum1L.text = config.star1num.ToString();
				}else if(lastStar == 1){
					matchUI.openTipLab("2星目标 " ,config.star2num.ToString());
					matchUI.quanNum1L.text = config.star2num.ToString();
				}else if(lastStar == 2){
					matchUI.openTipLab("3星目标 " ,config.star3num.ToString());
					matchUI.quanNum1L.text = config.star3num.ToString();
				}
			}
			matchUI.quanNum2L.text = Killcarnum.ToString();
			matchUI.tmpT +=Time.deltaTime ;
			if(matchUI.time<=0){
				if(currStar > 0){
					isSuccess = true;
				}else{
					isSuccess = false;
				}
				return true;
			}
		}
		return false;
	}


	private int getCurrStar(){
		
		if(Killcarnum  >= config.star3num ){
			return 3;
		}else if(Killcarnum  >= config.star2num){
			return 2;
		}else if(Killcarnum  >= config.star1num){
			return 1;
		}else {
			return 0;
		}
	}


	protected override bool isFailue(){

		return false;
	}


	protected override void  matchChengjiu(){
		//完成积分赛
		configManager.FinishKillDayNum ++;
		configManager.FinishKillHistoryNum ++;
		configManager.isChengjiuConditionFinish(2,1,configManager.FinishKillHistoryNum);
		configManager.isChengjiuConditionFinish(1,1,configManager.FinishKillDayNum);

		//炸毁 辆车 
		configManager.FinishBrokecarDayNum+=Killcarnum;
		configManager.FinishBrokecarHistoryNum+=Killcarnum;
		configManager.isChengjiuConditionFinish(2,2,configManager.FinishBrokecarHistoryNum);
		configManager.isChengjiuConditionFinish(1,2,configManager.FinishBrokecarDayNum);
	}

	/// <summary>
	/// Restarts the countdown at t seconds, clears elapsed time, calls reset() and shows a tip with
	/// the seconds added.
	/// </summary>
	public void addTime(int t){
		
		matchUI.tmpT = 0f;
		matchUI.time = t;
		limitT = t;
		reset();
		matchUI.setTip1Lab("增加游戏时间 " + t + "秒");
	}

}
