/*
 * Each LateUpdate watches isFly; on the first frame after a flight it levels the car at height 0
 * with the yaw saved on its last grounded frame, and a boosting player car hitting its trigger
 * launches it.
 */
using UnityEngine;

//AI车被撞飞 落地后摆正
public class BrokeFly : MonoBehaviour {

	private CarBase car;

	private bool isFlying;

	void Start () {
		car = this.transform.GetComponent<CarBase>();
	}

	void LateUpdate () {
		if(car.isFly)
		{
			isFlying = true;
			return;
		}
		if(isFlying)
		{
			//落地 摆正车身
			isFlying = false;
			this.transform.localEulerAngles = new Vector3(0, car.oldRotate.y, 0);
			this.transform.position = new Vector3(this.transform.position.x, 0, this.transform.position.z);
		}
		car.oldRotate = this.transform.localEulerAngles;
	}

	//玩家加速撞上就撞飞
	public void OnTriggerEnter(Collider other)
	{
		if(other.transform.root.tag == "Player" && !car.isFly)
		{
			CarBase player = other.transform.root.GetComponent<CarBase>();
			if(player.m_bSpeedUp)
			{
				car.setFly();
				player.startZhuang();
				SoundController.instance.PlayEffectSound("crash-edit01", false, 100f, false, true);
			}
		}
	}
}
