/*
 * Boost pad: any Player- or AI-tagged car that enters gets StartSpeedUp(1.5f, 1.6f). With type 2
 * the car also takes this pad's jumpSpeed and gravityJump and jumps. When the player hits a type 1
 * pad, a sound plays and two speed-board counters are incremented. Any other type value does
 * nothing.
 */
using UnityEngine;

public class SpeedBoard : MonoBehaviour
{
	NewMatchUI mUI;
    // Use this for initialization
    void Start()
    {
        
    }

	public int type = 1;

	public float jumpSpeed = 2.0f;

	public float gravityJump = -5;

	public void OnTriggerEnter(Collider other)
	{
		if(type == 1)
		{
			if(other.transform.root.tag == "Player" || other.transform.root.tag == "AI")
			{
						boostedCar = other.transform.root.GetComponent<CarBase> ();
						boostedCar.StartSpeedUp (1.5f, 1.6f);
						if (other.transform.root.tag == "Player") {
								SoundController.instance.PlayEffectSound ("acceleration-edit01", false, 100, false, true);
								ConfigManager.GetInstance ().FinishSpeedBoardHistoryNum++;
								ConfigManager.GetInstance ().FinishSpeedBoardDayNum++;
						}
			}
		}
		else if(type == 2)
		{
			if(other.transform.root.tag == "Player" || other.transform.root.tag == "AI")
			{
				CarBase c = other.transform.root.GetComponent<CarBase>();
				c.jumpSpeed = jumpSpeed;
				c.gravityJump = gravityJump;
				c.startJump();
				c.StartSpeedUp (1.5f, 1.6f);
				
			}
		}


	}


	private CarBase boostedCar;
}
