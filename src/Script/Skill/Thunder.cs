/*
 * Lightning hit. setTarget places the effect on the target through the base method and plays a
 * sound if the target is a Car. Unless the target has isPower set, it is flung in kill and PAOKU
 * matches and otherwise slowed through subCarSpeed with subspeed 100 and stopTime.
 */
using UnityEngine;

public class Thunder : SKillControllerBase
{
	public float stopTime;
	private float subspeed = 100f;
    // Use this for initialization
    void Start()
    {
       
    }


    // Update is called once per frame
    void Update()
    {

	}

	public override void setTarget(CarBase source, CarBase target, Vector3 pos, bool isFollow = true, float valueTime = 0.0f, bool isOne = true)
	{
		 base.setTarget (source, target, Vector3.zero, isFollow, valueTime, isOne);

		if(target is Car)
		{
			SoundController.instance.PlayEffectSound("thunder-edit01", false, 100, false, true);
		}
		if(!target.isPower)
		{


			if(MatchManager.matchType == MatchType.KILL_MATCH || MatchManager.matchType == MatchType.PAOKU_MATCH)
			{
				target.setFly();
			}
			else
			{
				target.subCarSpeed(subspeed, stopTime);
			}
		}
	}
}
