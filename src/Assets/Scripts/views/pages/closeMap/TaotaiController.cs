/*
 * Runs an elimination race: each time the countdown reaches zero, the last-placed car is removed.
 * The player wins 3 stars by being the only car left, or gets stars from the rank at which they
 * are removed.
 */
using UnityEngine;

public class TaotaiController : MatchControllderBase {
	
	protected delegate void tipMehod();
	
	protected tipMehod tipExec;
	
	private float tt;
	
	private bool lost =false;
	
	
	protected ConfigManager configManager = ConfigManager.GetInstance();
	
	
	
	protected override void PreMatch_End ()
	{
		base.PreMatch_End ();
		// A limittime of 0 falls back to 10 seconds per round.
		limitT = config.limittime==0? 10f : config.limittime;
		
	}
	
	
	protected override bool isFinishSuccess ()
	{
		
		if(MatchControllderBase.instance.isStartMatch &&  MatchControllderBase.instance.getCarNum() == 1){
			
			currStar = 3;
			isSuccess = true;
			return true;
			
		}
		return false;
	}
	
	/// <summary>
	/// Ranks 1, 2 and 3 give 3, 2 and 1 stars; any other rank gives 0, which isFailue counts as a
	/// loss.
	/// </summary>
	private int getCurrStar(int rank)
	{
		if(rank == 1)
		{
			return 3;
		}
		else if(rank == 2)
		{
			return 2;
		}
		else if (rank == 3)
		{
			return 1;
		}
		else 
		{
			return 0;
		}
	}
	
	protected override bool isFailue ()
	{
		// This refill runs first, so the elimination below happens only once mycar.finishLapNum is
		// no longer -1.
		if(matchUI.time <= 0f && mycar.finishLapNum == -1){
			matchUI.time = limitT;
		}
		
		if(MatchControllderBase.instance.isStartMatch){
			
			matchUI.tmpT += Time.deltaTime;
			
			if(matchUI.time<=0f){
				
				matchUI.tmpT = 0f;
	
				
				int playerRank	 = MatchInfo.PlayerCount;
				
				matchUI.setTip1Lab("第"+playerRank+"名被淘汰");
				
				bool playerOut = MatchControllderBase.instance.deleteAICarIndex();
				
				if(playerOut)
				{
					int currStar	 = getCurrStar(playerRank);
					
					this.currStar = currStar;
					
					if(currStar > 0)
					{
						isSuccess = true;
						
						lost = true;
					}
					else 
					{
						isSuccess = false;
						lost = true;
						
					}
				}
			}				
		}
		// lost stays true once set, so every later check keeps reporting the end.
		return lost;
	}
	
	
	
	
	
	
	public void addTime(int t){}
	
	protected override void matchChengjiu ()
	{
		configManager.FinishTaotaiDayNum++;
		configManager.FinishTaotaiHistoryNum++;
		configManager.isChengjiuConditionFinish(2,32,configManager.FinishTaotaiHistoryNum);
		configManager.isChengjiuConditionFinish(1,32,configManager.FinishTaotaiDayNum);
	}
	
}
