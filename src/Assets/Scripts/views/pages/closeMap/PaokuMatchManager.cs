//跑酷赛：限时跑完，用时定星
public class PaokuMatchManager : TimeMatchController {
	
	protected override bool isFinishSuccess ()
	{
		if(base.isFinishSuccess())
		{
			// Lower times are better, so thresholds go from star3 down: with limits 30, 40 and 50,
			// a time of 35 gives 2 stars, while a time over 50 still succeeds but leaves currStar
			// unchanged.
			if(useTime <= config.star3num)
			{
				currStar = 3;
			}
			else if(useTime <= config.star2num)
			{
				currStar = 2;
			}
			else if(useTime <= config.star1num)
			{
				currStar = 1;
			}
			return true;
		}
		return false;
	}
	
	protected override void matchChengjiu ()
	{
		configManager.FinishPaokuDayNum++;
		configManager.FinishPaokuHistoryNum++;
		configManager.isChengjiuConditionFinish(2,21,configManager.FinishPaokuHistoryNum);
		configManager.isChengjiuConditionFinish(1,21,configManager.FinishPaokuDayNum);
	}
	
}
