/*
 * SpeedUp boosts the car directly with the configured item's opTime and power divided by 10
 * (opTime 30 gives 3); every other skill type goes to SkillManager.createSkill.
 */
using UnityEngine;

//车辆释放技能(道具箱)
public class SkillController : MonoBehaviour {

	private CarBase car;

	void Start () {
		car = this.transform.GetComponent<CarBase>();
	}

	public void PeformSkill(SkillType t)
	{
		if(t == SkillType.SpeedUp)
		{
			//加速按技能等级
			ItemConfig item = GameFacadeManager.Instance.getSkillItem(SkillType.SpeedUp);
			car.StartSpeedUp(item.opTime / 10f, item.power / 10f);
		}
		else
		{
			SkillManager.createSkill(t, car, null);
		}
	}
}
