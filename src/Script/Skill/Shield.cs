/*
 * Shield effect that sets the source car's isPower, which the skill hit code checks before slowing
 * or flinging a car. After OpTime seconds it clears isPower and deactivates itself, unless
 * isForever is set. The player's shield is stored in SkillManager.myShield so that open can reuse
 * it. In lap, time and JINJI matches, an AI car touching it gets xuhua called.
 */
using UnityEngine;

public class Shield : SKillControllerBase
{
    // Use this for initialization
    void Start()
    {
		if(source is Car)
			SkillManager.myShield = this;
		ttTime = Time.time;
		source.isPower = true;
    }

	public float OpTime = 5.0f;
    public float ttTime;

    public bool isRun = true;
    public bool isForever = false;
    // Update is called once per frame
    void Update()
    {
        if(isForever)
        {
            return;
        }
		if(isRun && Time.time - ttTime > OpTime)
		{
			source.isPower = false;
			gameObject.SetActive(false);
            isRun = false;
		}
    }

    public void open()
    {
        ttTime = Time.time;
        isRun = true;
        source.isPower = true;
        gameObject.SetActive(true);
    }

    public bool isPlayer = false;

	public void OnTriggerEnter(Collider other)
	{
		if(other.transform.root.tag == "AI")
		{
			if(MatchManager.matchType == MatchType.LAP_MATCH || MatchManager.matchType == MatchType.TIME_MATCH || MatchManager.matchType == MatchType.JINJI_MATCH)
			{
				
				AIDriver c = other.transform.root.GetComponent<AIDriver>();
				c.xuhua();
			}
		}
	}
}
