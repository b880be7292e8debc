/*
 * Camera intro: puts the camera at initPos and checks each frame for an object named
 * "Player(Clone)". Once found, it starts one iTween move along paths at the given speed, because
 * Update returns early from then on. When the move completes, it sets CarCamera.isOk and disables
 * this component.
 */
using UnityEngine;
using System.Collections;

public class Tweencamera : MonoBehaviour
{
    public Transform[] paths;
	public Transform initPos;

	public float speed = 0;
	private Transform p;
	// Use this for initialization
    void Start()
    {
		transform.position = initPos.position;
		transform.localEulerAngles = initPos.localEulerAngles;


    }

	void onCompleteFinish()
	{
		Debug.Log("complete-----------");
        CarCamera c = transform.GetComponent<CarCamera>();
        c.isOk = true;
		this.enabled = false;
	}

    void Update()
    {
		if(p != null)
		{
			return;
		}
		if(p == null && GameObject.Find("Player(Clone)") != null)
		{
			 p = GameObject.Find("Player(Clone)").transform;
		}

		if(p != null)
		{
			move();
		}
    }

	void move()
	{
		Hashtable hashtable = new Hashtable();
		hashtable.Add("path", paths);
		hashtable.Add("easeType", iTween.EaseType.linear);
		hashtable.Add("speed", speed);
		hashtable.Add("onComplete", "onCompleteFinish");
		hashtable.Add("movetopath", true);


		iTween.MoveTo(this.gameObject, hashtable);
	}
}
