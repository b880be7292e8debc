/*
 * Base class for skill effects. It holds the source and target cars and has two placement methods
 * that differ only in which car the effect follows. With isFollow, the effect is parented to that
 * car at zero local offset and rotation; otherwise it is placed at pos. isOne resets scale to one,
 * and a positive valueTime adds AutoDestroySkill to remove the effect after that many seconds.
 */
using UnityEngine;

public class SKillControllerBase : MonoBehaviour
{
    public CarBase source;
	public CarBase target;
    // Use this for initialization
    void Start()
    {

    }
    
    // Update is called once per frame
    void Update()
    {
		

    }

	public virtual void setTarget(CarBase source, CarBase target, Vector3 pos, bool isFollow = true, float valueTime = 0.0f, bool isOne = true)
	{
		this.source = source;
		this.target = target;
		if(!isFollow)
		{
			transform.position = pos;
		}
		else
		{
			// target must not be null when isFollow is true.
			transform.parent = target.transform;
			transform.localPosition = Vector3.zero;
			transform.localEulerAngles = Vector3.zero;
		}
		if(isOne)
		{
			transform.localScale = Vector3.one;
		}

		if(valueTime > 0)
		{
			AutoDestroySkill tmpAuto = this.gameObject.AddComponent<AutoDestroySkill>();
			tmpAuto.destroyTime = valueTime;
		}
	}

	public virtual void setSource(CarBase source, CarBase target, Vector3 pos, bool isFollow = true, float valueTime = 0.0f, bool isOne = true)
	{
		this.source = source;
		this.target = target;
		if(!isFollow)
		{
			transform.position = pos;
		}
		else
		{
			transform.parent = source.transform;
			transform.localPosition = Vector3.zero;
			transform.localEulerAngles = Vector3.zero;
		}
		if(isOne)
		{
			transform.localScale = Vector3.one;
		}
		
		if(valueTime > 0)
		{
			AutoDestroySkill tmpAuto = this.gameObject.AddComponent<AutoDestroySkill>();
			tmpAuto.destroyTime = valueTime;
		}
	}
}
