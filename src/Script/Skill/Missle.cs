/*
 * Missile whose per-frame step is the swappable execFunc. Start puts it 0.8 above the source car,
 * unparents it keeping that pose, copies the source's speed and sets idle, which switches to move
 * on the first Update. move speeds up each frame and destroys the missile after 4 seconds. Hitting
 * a car with the source's enemy tag adds a buff effect on it, slows it unless isPower is set, and
 * destroys the missile.
 */
using UnityEngine;

public class Missle : SKillControllerBase
{
    public delegate void exec();

    private exec execFunc;

    private float tmpT;

    private float speed = 30f;

    // Use this for initialization
    void Start()
    {
        curr = Time.time;
		transform.parent = source.transform;
		transform.localPosition = new Vector3(0, 0.8f, 0);
		transform.localRotation = Quaternion.identity;
		transform.parent = null;

        speed = source.speed;
		execFunc = this.idle;
    }

	void idle()
	{
		execFunc = this.move;
	}



	public void OnTriggerEnter(Collider other)
	{
		// The enemy tag depends on the source's root tag: an AI source targets Player, and any
		// other source targets AI.
		string enemy = string.Empty;
    	if (source.transform.root.tag == "AI")
    	{
    	    enemy = "Player";
    	}
    	else
    	{
    	    enemy = "AI";
    	}
		if(other.transform.root.tag == enemy)
		{
			target = other.transform.root.GetComponent<CarBase>();
			GameObject go = GameObject.Instantiate(Resources.Load(ResourcePathDefine.ResourceSkillPath + "TongYong_BufEff04")) as GameObject;
			SKillControllerBase sc = go.AddComponent<SKillControllerBase>();
			sc.setSource(target, null,  target.transform.position, false, 2.0f, false);
			if(!target.isPower)
			{
				target.subCarSpeed(200, 1.0f);
			}
			GameObject.Destroy(this.gameObject);
		}
	}
    float curr = 0;

	void move()
	{
		// Adds 5 per frame, so after 10 frames a starting speed of 30 becomes 80.
		speed += 5;
		transform.Translate(Vector3.forward * speed * Time.deltaTime);
		if(Time.time - curr > 4)
		{
			GameObject.Destroy(this.gameObject);
		}
	}

	void leftRight()
	{
		transform.Translate(Vector3.right * Time.deltaTime * 5);
		transform.Translate(Vector3.forward * speed * Time.deltaTime);
		tmpT += Time.deltaTime;
		if(tmpT > 0.8f)
		{
			transform.parent = null;
			execFunc = this.move;
		}
	}


    void go()
    {
		target = MatchControllderBase.instance.getBehind();
		if(target == null)
		{
			execFunc = this.move;
			return;
		}
        speed += 2;
		transform.LookAt(target.transform);
		transform.Translate(Vector3.forward * speed * Time.deltaTime);

        if (Vector3.Distance(transform.position, target.transform.position) <= (speed * Time.deltaTime))
        {
			
			GameObject go = GameObject.Instantiate(Resources.Load(ResourcePathDefine.ResourceSkillPath + "TongYong_BufEff04")) as GameObject;
			SKillControllerBase sc = go.AddComponent<SKillControllerBase>();
			sc.setSource(target, null,  target.transform.position, false, 2.0f, false);

			target.setFly();

			GameObject.Destroy(this.gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {
        execFunc();
    }
}
