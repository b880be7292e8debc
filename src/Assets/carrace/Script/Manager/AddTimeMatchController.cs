/*
 * Runs a timed lap match where each change in the completed lap count adds bonus seconds to the
 * clock, and the lap count reached when time runs out sets the star rating. isFinishSuccess
 * follows lap changes through lastLap, updates the match UI and ends the match on timeout or at
 * lap count 3. addTime restarts the clock.
 */
using UnityEngine;

//增加时间场
public class AddTimeMatchController : MatchControllderBase {
	private int currLap;//当前圈数
	/// <summary>
	/// Starts at -1, so the first change of finishLapNum to 0 counts as a new lap and its bonus is
	/// applied once.
	/// </summary>
	private int lastLap = -1;//上一次的圈数
	protected ConfigManager configManager=ConfigManager.GetInstance();

	private void idle(){}
	
	protected override void PreMatch_End ()
	{
	    base.PreMatch_End();
	}


	protected override  bool isFinishSuccess(){
		if(instance.isStartMatch){
			
			// While finishLapNum is still -1 the clock is held at limitT, so no time is lost
			// before the first lap count.
			if (mycar!=null && mycar.finishLapNum == -1)
			{
				matchUI.time = limitT;
			}
			if(mycar != null){
				currLap= mycar.finishLapNum;
				// Bonuses apply only when the lap count changes, once per value: with star1num 30,
				// limitT grows by 30 when the count reaches 0.
				if(lastLap != currLap){
					lastLap = currLap;
					if(lastLap == 0 ){
						matchUI.tmpT = 0f;
						matchUI.rankL.text = "1星目标";
						matchUI.quanNum1L.text = "1";
						limitT+=config.star1num ;
						matchUI.rankNumL.text = config.star1num.ToString();
						matchUI.openTipLab("1星目标 " ,"+"+config.star1num);
					}else if(lastLap == 1){
						matchUI.rankL.text = "2星目标";
						matchUI.quanNum1L.text = "2";

						limitT+=config.star2num;
						matchUI.rankNumL.text = config.star2num.ToString();;
						matchUI.openTipLab("2星目标 " ,"+"+config.star2num);
					}else if(lastLap == 2){
						matchUI.rankL.text = "3星目标";
						matchUI.quanNum1L.text = "3";
						limitT+=config.star3num ;
						matchUI.rankNumL.text = config.star3num.ToString();;
						matchUI.openTipLab("3星目标 " ,"+"+config.star3num);
					}
				}

			}
			if(lastLap >= 0){
				matchUI.tmpT += Time.deltaTime ;

				// Stars equal the lap count when time expires: timeout at count 0 is a failure, at
				// count 1 gives 1 star, and reaching count 3 gives 3 stars whatever the time.
				if(matchUI.time<=0 && lastLap == 0){

					currStar = 0;
					isSuccess = false;
					return true;
				}else if(matchUI.time<=0 && lastLap == 1){
					isSuccess = true;
					currStar = 1;
					return true;
				}else if(matchUI.time<=0 && lastLap == 2){
					isSuccess = true;
					currStar = 2;
					return true;
				}else if(lastLap == 3){
					isSuccess = true;
					currStar = 3;
					return true;
				}
			}
		}
		return false;
	}


	private int getCurrStar(){
		
		if(matchUI.tmpT  <= config.star3num){
			return 3;
		}else if(matchUI.tmpT  <= config.star2num){
			return 2;
		}else if(matchUI.tmpT  <= config.star1num){
			return 1;
		}else {
			return 0;
		}
	}


	/// <summary>
	/// Restarts the countdown at t seconds, clears elapsed time and calls reset(); the match UI is
	/// looked up through UIManager here instead of using the matchUI field.
	/// </summary>
	public void addTime(int t){
		useTime = 0;
		NewMatchUI matchUI=(UIManager.GetInstance().getUI(PageType.match) as NewMatchUI);
		matchUI.tmpT = 0f;
		matchUI.time = limitT=t;
		reset();
	}


	protected override bool isFailue(){
		return false;
	}


	/// <summary>
	/// Raises this mode's daily and lifetime counters and passes each new total to the achievement
	/// check.
	/// </summary>
	protected override void  matchChengjiu(){
		//完成圈速竞速
		configManager.FinishTimeDayNum++;
		configManager.FinishTimeHistoryNum++;
		configManager.isChengjiuConditionFinish(2,19,configManager.FinishTimeHistoryNum);
		configManager.isChengjiuConditionFinish(1,19,configManager.FinishTimeDayNum);

	}
}
