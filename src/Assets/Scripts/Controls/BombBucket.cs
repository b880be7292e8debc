/*
 * A one-shot trap. When a collider whose root is tagged Player enters its trigger, it stops the
 * car (type 0) or resets it (type 1), shakes the main camera, plays a crash sound and spawns a
 * short effect, then destroys itself.
 */
using UnityEngine;

public class BombBucket : MonoBehaviour {

	// 类型 0 减速 1 重生
	public int type = 0;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnTriggerEnter(Collider other)
	{
		if(other.transform.root.tag == "Player")
		{
			if(type == 0)
			{
				Car car = other.transform.root.GetComponent<Car>();
				car.speed = 0;

				Camera.main.gameObject.SendMessage("StartShakeByHit", 1f);
				SoundController.instance.PlayEffectSound("crash-edit01", false, 100f, false, true);
				GameObject g = GameObject.Instantiate(Resources.Load(ResourcePathDefine.ResourceSkillPath + "TongYong_BufEff04")) as GameObject;
				// Parenting to the bucket gives the effect the bucket's position and rotation.
				// Unparenting afterwards keeps that pose and lets the effect outlive the Destroy
				// below; AutoDestroySkill then removes it after 2 seconds.
				g.transform.parent = this.transform;
				g.transform.localPosition = Vector3.zero;
				g.transform.localEulerAngles = Vector3.zero;
				AutoDestroySkill auto = g.AddComponent<AutoDestroySkill>();
				auto.destroyTime = 2.0f;
				g.transform.parent = null;
			}
			else if(type == 1)
			{
				Car car = other.transform.root.GetComponent<Car>();
				car.resetCar();

				Camera.main.gameObject.SendMessage("StartShakeByHit", 1f);
				SoundController.instance.PlayEffectSound("crash-edit01", false, 100f, false, true);
				GameObject g = GameObject.Instantiate(Resources.Load(ResourcePathDefine.ResourceSkillPath + "TongYong_BufEff04")) as GameObject;
				g.transform.parent = this.transform;
				g.transform.localPosition = Vector3.zero;
				g.transform.localEulerAngles = Vector3.zero;
				AutoDestroySkill auto = g.AddComponent<AutoDestroySkill>();
				auto.destroyTime = 2.0f;
				g.transform.parent = null;
			}

			// This runs for any type value, so a type other than 0 or 1 only removes the bucket.
			Object.Destroy(this.gameObject);
		}
	}
}
