/*
 * Ends a lap race once the player's car completes the configured number of laps, and turns its
 * finishing position into stars saved for the current level.
 */
using UnityEngine;

public class LapMatchController : MatchControllderBase {
	private ConfigManager configManager = ConfigManager.GetInstance();
	
	protected override  bool isFinishSuccess(){
		if (mycar.finishLapNum >= config.finishLapNum ) {
			// A lapTime of 0 means no finish has been recorded yet; the result waits at least one
			// second after the finish before reading the position.
			if(lapTime == 0){
				lapTime = Time.time ;
			}
			if(Time.time - lapTime<1){
				return false;
			}
			int index = getCurrentIndex();
			// Positions 1, 2 and 3 give 3, 2 and 1 stars; any later position is a failure and no
			// stars are saved.
			if(index <= 3){
				if(index == 1){
					configManager.setPrefsLevelStar(configManager.CurrLevel ,3);
					currStar = 3;
				}else if(index == 2){
					configManager.setPrefsLevelStar(configManager.CurrLevel ,2);
					currStar = 2;
				}else if(index == 3){
					configManager.setPrefsLevelStar(configManager.CurrLevel ,1);
					currStar = 1;
				}
				isSuccess = true ;
			}else{
				isSuccess = false;
			}
			return true;
		}
		return false;
	}


	private int getCurrStar(int rank){
		if(rank == 3){
			return 1;
		}else if(rank == 2){
			return 2;
		}else if(rank == 1){
			return 2;
		}else {
			return 0;
		}
	}


	protected override bool isFailue(){
		return false;
	}


	protected override void  matchChengjiu(){
		//完成圈数越快越好竞速
		configManager.FinishLapDayNum ++;
		configManager.FinishLapHistoryNum ++;
		configManager.isChengjiuConditionFinish(2,18,configManager.FinishLapHistoryNum);
		configManager.isChengjiuConditionFinish(1,18,configManager.FinishLapDayNum);
	}
}
