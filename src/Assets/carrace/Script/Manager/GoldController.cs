/*
 * Runs a timed match that ends with success and 3 stars once the countdown reaches zero; addTime
 * and matchChengjiu do nothing.
 */
using UnityEngine;

public class GoldController : MatchControllderBase {
	protected ConfigManager configManager = ConfigManager.GetInstance();
	protected tipMehod tipExec ;
	
	protected override void PreMatch_End ()
	{
	    base.PreMatch_End();
		limitT = config.limittime==0 ? 10 : config.limittime ;
	}


	protected override  bool isFinishSuccess(){
		if(instance.isStartMatch && mycar!=null ){
			// While finishLapNum is -1, an expired clock is refilled to limitT, so the match can
			// end only after that changes.
			if (matchUI.time <= 0 && mycar.finishLapNum == -1)
			{
				matchUI.time = limitT;
			}
			matchUI.tmpT+= Time.deltaTime;
			if(matchUI.time<=0){
			
				currStar = 3;
				isSuccess = true;
				return true;
			}
		}
		return false;
	}


	public void addTime(int t){
		
	}


	protected override bool isFailue(){
		return false;
	}


	protected override void  matchChengjiu(){
	
	}


	protected delegate void tipMehod();
}
