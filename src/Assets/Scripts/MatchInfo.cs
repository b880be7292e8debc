/*
 * Tracks, for each car, the last track gate it has crossed, and keeps the player's rank, car
 * count, speed, drag flag and race time in static fields for other code to read. Update depends on
 * the gates that MatchControllderBase.instance collects and does nothing until they exist.
 * PerformSkill either speeds up the player's car or creates a skill through SkillManager.
 */
using UnityEngine;

//每辆车的比赛信息：过的门；静态的是玩家的比赛信息
public class MatchInfo : MonoBehaviour
{
    public static int CurrentIdx;//玩家名次
    public static int PlayerCount;//比赛车数
    public static float Speed;//玩家速度
    public static bool IsInDrag;
    public static float RaceTime;

    public int index;//最后过的门 track_trigger_index
    [System.NonSerialized]
    public CarBase car;//同一物体上的车

    private const float doorWidth = 30;//门的半宽

    void Start()
    {
        car = GetComponent<CarBase>();
    }

    void Update()
    {
        // Only a car of type Car copies its values into the shared fields; any other CarBase
        // leaves them unchanged.
        if (car is Car)
        {
            Speed = car.speed;
            IsInDrag = car.isInDrag;
        }
        MatchControllderBase match = MatchControllderBase.instance;
        if (match == null || match.doors == null || match.doors.Length == 0)
        {
            return;
        }
        //过了下一个门的平面
        int next = index + 1 > match.doors.Length ? 1 : index + 1;
        // Gates are numbered 1..N and index starts at 0, so the first target is gate 1, and with 8
        // gates index 8 wraps back to 1.
        Transform door = match.getDoor(next);
        Vector3 offset = transform.position - door.position;
        // A car counts as past the gate once it is on or beyond the gate's plane along the gate's
        // forward direction and within doorWidth to either side. At most one gate advances per
        // frame.
        if (Vector3.Dot(offset, door.forward) >= 0 && Mathf.Abs(Vector3.Dot(offset, door.right)) < doorWidth)
        {
            index = next;
        }
    }

    //玩家释放技能
    public static void PerformSkill(SkillType skill)
    {
        Car mycar = MatchControllderBase.instance.mycar;
        if (skill == SkillType.SpeedUp)
        {
            //强化等级的氮气
            ItemConfig item = GameFacadeManager.Instance.getSkillItem(SkillType.SpeedUp);
            // opTime and power are divided by ten before use; for example, opTime 30 gives 3.
            mycar.StartSpeedUp(item.opTime / 10f, item.power / 10f);
            SoundController.instance.PlayEffectSound("acceleration-edit01", false, 100f, false, true);
        }
        else
        {
            SkillManager.createSkill(skill, mycar, null);
        }
    }
}
