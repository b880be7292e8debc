/*
 * Player car driven each frame: Start loads the test or equipped car's model, effects and upgraded
 * speed and acceleration; Update reads steering, ramps speed toward the cap, moves through
 * CarCheshen and flags driving against the current gate. Drifts are switched on and off from
 * outside, and ending a long enough drift grants a boost.
 */
using UnityEngine;

// 玩家的车
public class Car : CarBase {

    public InputType type = InputType.Touch;//操控方式 触屏箭头或重力
    public float slideSpeed;//转向输入 -1左 1右
    public float AccSpeed = 2f;//加速度
    public bool nixing;//逆行
    public GameObject tagObj;//测量弯道夹角的参照
    public int eatcoin = 1;//每个金币的数量
    public GameObject eatEffect;//吃道具特效

    CarCheshen cheshen;
    float driftT;//漂移开始时间
    float driftBoostT = 0.5f;//漂移多久出弯加速

    protected override void Start() {
        base.Start();
        EquipPart part = Player.GetInstance().UserMod.equipParts;
        int carId = part.testCarID != -1 ? part.testCarID : part.CarID;
        CarConfig cfg = ConfigManager.GetInstance().carsConfig.GetCfg(carId);

        go = (GameObject)Object.Instantiate(Resources.Load(ResourcePathDefine.ResourceCarPrefabPath + cfg.model));
        go.transform.parent = transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;
        carbody = go.transform;
        cc = go.GetComponent<CarColor>();
        N2O = KKUtils.AddN2OObjs(transform);
        KKUtils.AddTailLightsEffect(transform, false);

        QianghuaConfig qh = GameFacadeManager.Instance.getCarQianghuaConfig();
        maxSpeed = qh.speed;
        // acc is divided by 10, so acc 25 gives 2.5 speed per second.
        AccSpeed = qh.acc / 10f;
        cz = maxSpeed;
        speed = 0;

        cheshen = new CarCheshen(GetComponent<CharacterController>(), this, cfg);
        //车库关掉的引擎声 比赛里打开
        GameFacadeManager.Instance.IsCloseEngineSound = false;
    }

    protected override void Update() {
        base.Update();
        if (MatchManager.matchType == MatchType.KILL_MATCH && finishLapNum == -1) {
            finishLapNum = 0;
        }
        if (isFly) {
            flySpeed();
            return;
        }
        MatchControllderBase match = MatchControllderBase.instance;
        // Before the start, and outside the end animation, the car does not move; once isEnd is
        // set, steering stays 0 but speed and movement continue.
        if (!match.isStartMatch && !match.isEndAnim) {
            return;
        }
        float inputV = 0;
        if (!match.isEnd) {
            inputV = type == InputType.Touch ? touchInput() : Mathf.Clamp(Input.acceleration.x * 2f, -1f, 1f);
        }
        slideSpeed = inputV;

        // Under a thunder hit speed is frozen and the car is neither turned nor moved, though
        // jumping and resetPlace still run.
        if (!isThunderHit) {
            // Boosting multiplies rate and cap by speedUpAdd: AccSpeed 2, speedUpAdd 1.5 and
            // maxSpeed 100 give +3 per second up to 150, and the frame after the boost ends Min
            // pulls speed back to 100.
            if (m_bSpeedUp) {
                speed = Mathf.Min(speed + AccSpeed * speedUpAdd * Time.deltaTime, maxSpeed * speedUpAdd);
            } else {
                speed = Mathf.Min(speed + AccSpeed * Time.deltaTime, maxSpeed);
            }
            cheshen.turnAngle(transform, 0, inputV);
            if (isDrift) {
                cheshen.driftMove(transform, speed, inputV);
            } else {
                cheshen.Move(transform, speed, inputV);
            }
        }
        jumping();
        resetPlace();

        if (match.doors != null && match.doors.Length > 0) {
            // Past the last gate the index wraps to 0; a negative dot product means the car points
            // more than 90 degrees away from that gate's forward.
            int i = matchInfo.index >= match.doors.Length ? 0 : matchInfo.index;
            nixing = Vector3.Dot(transform.forward, match.doors[i].transform.forward) < 0;
        }
        SoundController.instance.PlayEffectLoopSoundStatus(match.isEnd ? 2u : 1u, speed, maxSpeed);
    }

    // 触屏左右半屏
    float touchInput() {
        float v = 0;
        for (int i = 0; i < Input.touchCount; i++) {
            // Each touch adds -1 on the left half or +1 on the right, so one touch per side
            // cancels to 0.
            v += Input.GetTouch(i).position.x < Screen.width / 2 ? -1 : 1;
        }
        return Mathf.Clamp(v, -1, 1);
    }

    public void autoDrift() {
        if (isDrift) {
            return;
        }
        isDrift = true;
        // Kept so closeDrift boosts only drifts held at least driftBoostT, 0.5 s by default; a
        // repeat call mid-drift keeps the first time.
        driftT = Time.time;
        SoundController.instance.PlayEffectSound("drift-edit01", false, 100f, false, true);
    }

    public void closeDrift() {
        if (!isDrift) {
            return;
        }
        isDrift = false;
        // 漂移出弯加速
        if (Time.time - driftT >= driftBoostT) {
            StartSpeedUp(GameFacadeManager.speedDriftTime, GameFacadeManager.speedDriftAdd);
        }
    }

    public override void subCarSpeed(float subSpeed, float stopTime = 1) {
        if (!isThunderHit) {
            isBrokeCar = true;
        }
        base.subCarSpeed(subSpeed, stopTime);
    }

    public void openEatEffect() {
        eatEffect.SetActive(true);
        // Cancelling the pending close first keeps the effect on until 0.5 s after the latest
        // pickup.
        CancelInvoke("closeEatEffect");
        Invoke("closeEatEffect", 0.5f);
    }

    void closeEatEffect() {
        eatEffect.SetActive(false);
    }
}
