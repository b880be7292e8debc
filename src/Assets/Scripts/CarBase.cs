/*
 * Base behaviour for a race car that holds its speed, lap and state flags and gives derived car
 * scripts helpers to call each frame. Raycasts against the "Wall" and "Road" layers measure side
 * distances, the angle between the heading and a wall normal, and whether road lies below, and
 * resetPlace uses the road check to respawn the car at a track_trigger door after half a second
 * off the road. Timed effects (boost, post-crash speed flag, jump arc, thunder stop, flying spin,
 * respawn flicker) start from public calls and are advanced by coroutines or per-frame methods.
 * Update here only drives the thunder timer and the flicker, so jumping, flySpeed, moveToWayPoint
 * and resetPlace need a subclass to call them each frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CarBase : MonoBehaviour
{
    public float speed = 10;//速度
    public bool isLeft = false;//是否是左玩家
    public float maxSpeed = 70;//最大速度
    private float zhuangt;//撞击时间
    protected bool isBrokeWall;//撞击完成
    public bool isZhuang;//撞电杆后限速
    /// <summary>
    /// Time.time when a shake began; startShake and stopShake each run for 0.1 s measured from it.
    /// </summary>
    private float shakeStartTime;
    private bool isS;
    public Transform carbody;
    public CarColor cc;//车辆颜色
    public int finishLapNum = -1;//已完成圈数
    public bool isPower;
    public int MAXDOOR;//当前车辆过的门
    public bool isInDrag;//拖拽

    /// <summary>
    /// Multiplier applied to maxSpeed by addBrokeSpeed and subBrokeSpeed; this class never assigns
    /// it.
    /// </summary>
    protected float cz;
    public MatchInfo matchInfo;

    #region 飞车闪烁效果
    /// <summary>
    /// Seconds gathered since the last visibility toggle of go.
    /// </summary>
    private float flickerT = 0;
    private float flickVelT = 0.1f;//每0.1秒闪烁一次
    private int flickcount = 0;//闪烁次数
    private int maxCount = 20;//最大闪烁20次
    private bool isFlicker = false;//是否在闪烁
    #endregion

    public float SpeedUpTime = 2;//能量鱼持续2s
    public float speedUpAdd = 1.2f;//加速速度
    public bool m_bSpeedUp = false;

    private float continueTime;
    private float addSpeed;
    protected bool brokeWallRight = true;
    private Vector3 oldPos;

    /// <summary>
    /// Read by CarCamera.speedEffect to end its boost pull-out once the boost coroutine clears
    /// m_bSpeedUp.
    /// </summary>
    public bool SpeedUp { get { return m_bSpeedUp; } }

    public bool isDrift;
    public SkillController skill;

    public bool isBrokeCar;//被撞飞了
    /// <summary>
    /// ShowN2OEffect toggles every element, so the array must be assigned before any boost starts.
    /// </summary>
    public GameObject[] N2O;//N2O氮气加速效果  加速的时候显示
    public Transform playerCar;
    protected virtual void Start()
    {
        // moveToWayPoint and getTrackAngle read matchInfo without a null check; only resetCar
        // fetches it again if it is missing.
        matchInfo = this.GetComponent<MatchInfo>();
    }

    /// <summary>
    /// Only stores the duration and multiplier used by the next boost; it does not start one,
    /// unlike StartSpeedUp.
    /// </summary>
    public void setSpeedUP(float SpeedUpTime1, float speedUpAdd1)
    {
        SpeedUpTime = SpeedUpTime1;
        speedUpAdd = speedUpAdd1;
    }
    #region 获取角速度
    //获取角度
    public float getAngle()
    {
        RaycastHit hit;
        // Casts up to 1000 units to the car's right against the Wall layer only; with no hit it
        // returns 0, the same value as a heading parallel to the wall.
        if (Physics.Raycast(transform.position, transform.right, out hit, 1000, (1 << LayerMask.NameToLayer("Wall"))))
        {
            Vector3 tmpNormal = hit.normal;

            // Acos of the dot of two unit vectors gives the angle between heading and wall normal
            // in degrees, from 0 to 180.
            float ang = Mathf.Acos(Vector3.Dot(transform.forward.normalized, tmpNormal.normalized)) * 180 / Mathf.PI;  


            // With the wall on the right its normal points left, so a parallel heading gives 90
            // and a result of 0; turning 30° toward the wall gives 120 and -30, turning 30° away
            // gives 60 and +30.
            float anger = 90 - ang;

            return anger;
        }
        return 0;
    }
    #endregion

    /// 按照指定的方位行走
    protected void moveToWayPoint(float n = 0)
    {
        // Aims at the door after the one last passed; an index past doors.Length wraps to 2, so
        // with 10 doors index 10 becomes 2, while index 9 still asks for door 10.
        int tmpIndex = matchInfo.index + 1;
        tmpIndex = tmpIndex > MatchControllderBase.instance.doors.Length ? 2 : tmpIndex;
        Transform trans = MatchControllderBase.instance.getDoor(tmpIndex);
        if (trans != null)
        {
            // n shifts the aim point sideways along the door's right axis, and the point's height
            // is set to 0.
            Vector3 endvec = trans.position + (trans.right * (n));
            float ff = endvec.x;
            endvec = new Vector3(endvec.x,0,endvec.z);
            // Slerp with 5 * deltaTime covers only part of the remaining turn, so the car keeps
            // turning toward the door only while this is called every frame.
            transform.rotation = Quaternion.Slerp(transform.rotation,
                Quaternion.LookRotation(endvec - transform.position), 5 * Time.deltaTime);
        }
    }

    /// <summary>
    /// Same wall-angle measure as getAngle() but taken from any transform's position and axes.
    /// </summary>
    public float getAngle(Transform target)
    {
        RaycastHit hit;
        if (Physics.Raycast(target.position, target.right, out hit, 1000, (1 << LayerMask.NameToLayer("Wall"))))
        {
            Vector3 tmpNormal = hit.normal;

            float ang = Mathf.Acos(Vector3.Dot(target.forward.normalized, tmpNormal.normalized)) * 180 / Mathf.PI;


            float anger = 90 - ang;

            return anger;
        }
        return 0;
    }
    #region 冲撞
    //开始冲撞
    public void startZhuang(float k = 0.8f)
    {
        // Ignored while already active, so the speed is cut once per hit; with k 0.8 a speed of 50
        // drops to 40.
        if (isZhuang) return;
        zhuangt = Time.time;
        isZhuang = true;
        speed = speed * k;
        StartCoroutine(zhuang());
    }
    /// <summary>
    /// Clears isZhuang 0.2 s after zhuangt; yield return 0 waits one frame per loop, and speed is
    /// not restored here.
    /// </summary>
    public IEnumerator zhuang()
    {
        while (Time.time - zhuangt < 0.2f)
        {
            yield return 0;
        }
        isZhuang = false;
    }
    #endregion
    /// <summary>
    /// 返回增加值
    /// </summary>
    public virtual bool StartSpeedUp(float tmpcontinueTime, float tmpaddSpeed)
    {
        // Start time, duration and multiplier are always refreshed, so a call during a running
        // boost extends it without a second coroutine; the return value is true only when a new
        // boost began.
        SpeedStartTime = Time.time;
        SpeedUpTime = tmpcontinueTime;
        speedUpAdd = tmpaddSpeed;
        if (!m_bSpeedUp)
        {
            IEnumerator enumerator = ApplySpeedUp();
            StartCoroutine(enumerator);
            return true;
        }
        return false;
    }


    protected float collideTime;//浮空时间

    #region 飞车
    /// <summary>
    /// Fetched lazily from the main camera when a jump lands.
    /// </summary>
    protected CarCamera camera;
    #endregion

    #region 飞车闪烁效果
    /// <summary>
    /// 设置闪烁
    /// </summary>
    public void setFlicker()
    {
        // Only raises the flag; Flicker, run from Update, does the toggling.
        if (!isFlicker)
        {
            isFlicker = true;
        }
    }
    /// <summary>
    /// Object whose active state Flicker toggles; this class never assigns it, and Flicker uses it
    /// as soon as the flag is set.
    /// </summary>
    protected GameObject go;
    /// <summary>
    /// 显示闪烁效果
    /// </summary>
    private void Flicker()
    {
        if (!isFlicker) return;
        // Ends after more than maxCount toggles, 21 with the default, at least 2.1 s at 0.1 s per
        // toggle; go is forced active since an odd count would leave it hidden.
        if (flickcount > maxCount)
        {
            flickerT = 0;
            flickcount = 0;
            go.SetActive(true);
            isFlicker = false;
            return;
        }
        flickerT += Time.deltaTime;
        if (flickerT > flickVelT)
        {
            flickcount++;
            flickerT = 0;
            if (go.activeSelf)
            {
                go.SetActive(false);
            }
            else {
                go.SetActive(true);
            }
        }
    }
    #endregion

    #region 跳跃相关
    /// <summary>
    /// Upward velocity given at take-off; gravityJump is added to it per second.
    /// </summary>
    public float jumpSpeed = 10;//跳跃速度
    public float gravityJump = -3;
    private float velocityY;
    /// <summary>
    /// 开始跳跃
    /// </summary>
    public void startJump()
    {
        // A second call while airborne is ignored, so the arc cannot be restarted mid-air.
        if (isJump)
        {
            return;
        }
        velocityY = jumpSpeed;
        isJump = true;
    }
    /// <summary>
    /// 车辆跳跃
    /// </summary>
    public void jumping()
    {
        if (isJump)
        {
            // Velocity is updated before position; with 10 and -3 the car rises for about 3.3 s to
            // about 16.7 units and lands after about 6.7 s.
            velocityY += gravityJump * Time.deltaTime;
            transform.position = new Vector3(transform.position.x, transform.position.y + velocityY * Time.deltaTime, transform.position.z);
            if (velocityY < 0)
            {
                // Ground is taken as y = 0 whatever the road height; touching down clamps to it,
                // shakes the camera at 0.8 and plays the crash sound.
                if (transform.position.y < 0)
                {
                    transform.position = new Vector3(transform.position.x, 0, transform.position.z);
                    if (camera == null)
                    {
                        camera = Camera.main.GetComponent<CarCamera>();
                    }
                    if (camera != null)
                    {
                        camera.StartShakeByHit(0.8f);
                    }
                    SoundController.instance.PlayEffectSound("crash-edit01", false, 100f, false, true);
                    isJump = false;
                }
            }
        }
    }


    #endregion

    #region 监测车辆距离墙的距离
    protected float checkRightDistance()
    {
        RaycastHit hit;
        // Looks up to 200 units to the right on the Wall layer; 0 means no wall in range, the same
        // value as touching one.
        if (Physics.Raycast(transform.position, (transform.right), out hit, 200, 1 << LayerMask.NameToLayer("Wall")))
        {
            return hit.distance;
        }
        return 0;
    }

    protected float checkLeftDistance()
    {
        RaycastHit hit;
        if (Physics.Raycast(transform.position, -(transform.right), out hit, 200, 1 << LayerMask.NameToLayer("Wall")))
        {
            return hit.distance;
        }
        return 0;
    }
    /// <summary>
    /// Overloads that measure from another transform's position and axes.
    /// </summary>
    protected float checkRightDistance(Transform target)
    {
        RaycastHit hit;
        if (Physics.Raycast(target.position, (target.right), out hit, 200, 1 << LayerMask.NameToLayer("Wall")))
        {
            return hit.distance;
        }
        return 0;
    }

    protected float checkLeftDistance(Transform target)
    {
        RaycastHit hit;
        if (Physics.Raycast(target.position, -(target.right), out hit, 200, 1 << LayerMask.NameToLayer("Wall")))
        {
            return hit.distance;
        }
        return 0;
    }
    #endregion

    public void addBrokeSpeed()
    {
        // Each call adds 3% to speed and 0.03 to addSpeedValue while it is under 0.3, so about ten
        // steps; speed compounds, 50 becomes 51.5.
        if (addSpeedValue < 0.3f)
        {
            addSpeedValue += 0.03f;
            maxSpeed += (cz * 0.03f);
            speed += (speed * 0.03f);
        }
    }
    public void subBrokeSpeed()
    {
        // Removes 2% of the current speed per call, so it is not the exact inverse of
        // addBrokeSpeed: 51.5 becomes about 50.47.
        if (addSpeedValue > 0)
        {
            addSpeedValue -= 0.02f;
            maxSpeed -= (cz * 0.02f);
            speed -= (speed * 0.02f);
        }
    }

    protected bool isThunderHit = false;
    protected float thunderStopTime = 0;
    /// <summary>
    /// Stops the car at once and starts a stopTime-second timer; calls during an active stop are
    /// ignored.
    /// </summary>
    public virtual void subCarSpeed(float subSpeed, float stopTime =1)
    {
        if (isThunderHit)
            return;
        isThunderHit = true;
        speed = 0;
        tmpThunderTime = 0;
        thunderStopTime = stopTime;
    }

    protected float tmpThunderTime = 0;
    /// <summary>
    /// Counts the stop timer down each frame and clears isThunderHit and isBrokeWall when it
    /// expires; speed is left at whatever was set meanwhile.
    /// </summary>
    void hitBySpeed()
    {
        if (isThunderHit)
        {
            tmpThunderTime += Time.deltaTime;
            if (tmpThunderTime >= thunderStopTime)
            {
                tmpThunderTime = 0;
                isThunderHit = false;
                isBrokeWall = false;
            }
        }
    }
    #region 最大化
    IEnumerator ApplySpeedUp()
    {
        m_bSpeedUp = true;
        ShowN2OEffect(true);
        // Ends when the duration elapses or when something clears m_bSpeedUp.
        while (m_bSpeedUp && (Time.time - SpeedStartTime) < SpeedUpTime)
        {
            // While the match UI's isJishi flag is set, the start time moves forward each frame,
            // so the boost clock pauses and the flame is hidden until the flag clears.
            if (NewMatchUI.isJishi)
            {
                SpeedStartTime = Time.time;
                ShowN2OEffect(false);
            }
            else
            {
                ShowN2OEffect(true);
            }
            yield return 0;
        }
        ShowN2OEffect(false);
        m_bSpeedUp = false;
    }

    public void ShowN2OEffect(bool show)
    {
        for (int i = 0; i < N2O.Length; i++)
        {
            N2O[i].SetActive(show);
        }
    }
    #endregion

    #region 振动
    /// <summary>
    /// Moves the car forward 10 units per second for 0.1 s, about one unit, then resets
    /// shakeStartTime so a following stopShake gets its own 0.1 s.
    /// </summary>
    public void shake()
    {
        shakeStartTime = Time.time;
        StartCoroutine(startShake());
    }
    protected float SpeedStartTime;
    public IEnumerator startShake()
    {
        while (Time.time - shakeStartTime < 0.1f)
        {
            transform.position = transform.position + (transform.forward * 10 * Time.deltaTime);
            yield return 0;
        }
        shakeStartTime = Time.time;
    }
    public IEnumerator stopShake()
    {
        while (Time.time - shakeStartTime < 0.1f)
        {

            // Pushes the body 0.05 along its local forward each frame, so the distance depends on
            // frame rate, then snaps it back to its local origin.
            carbody.localPosition = carbody.localPosition + carbody.localRotation * Vector3.forward * 0.05f;
            yield return 0;
        }
        carbody.localPosition = Vector3.zero;
    }

    #endregion
    #region 飞车
    float currTime;
    #region 开始飞车
    public void setFly()
    {
        // Runs once per flight; in KILL_MATCH and PAOKU_MATCH it adds to the current match's
        // Killcarnum and records the start time for flySpeed's 1-second limit.
        if (isFly) return;
        isFly = true;
        if (MatchManager.matchType == MatchType.KILL_MATCH || MatchManager.matchType == MatchType.PAOKU_MATCH)
            MatchManager.Instance.current.Killcarnum++;
        matchUI = UIManager.GetInstance().getUI(PageType.match) as NewMatchUI;
        currTime = Time.time;
    }
    #endregion
    #region 飞行效果
    /// <summary>
    /// 飞行效果
    /// </summary>
    public void flySpeed()
    {
        // Translate moves along tmpHit in local space at ten times per second, while the yaw gains
        // 50° each frame with pitch held at 50, so the spin rate follows frame rate.
        transform.Translate(tmpHit * Time.deltaTime * 10);
        float z = transform.localEulerAngles.y + 50;
        transform.localEulerAngles = new Vector3(50, z, 0);
        if (Time.time - currTime > 1)
        {
            stopFly();
        }
    }
    #endregion
    #region 停止飞行
    /// <summary>
    /// 停止飞行
    /// </summary>
    public void stopFly()
    {
        speed = 0;
        isFly = false;
    }
    #endregion
    #endregion

    #region 重置车辆
    /// <summary>
    /// 重置车辆
    /// </summary>
    public void resetCar()
    {
        // outWallTime is cleared so resetPlace does not fire again at once after the move.
        outWallTime = 0;
        int tmpIndex = 0;
        if (matchInfo == null)
            matchInfo = transform.GetComponent<MatchInfo>();
        tmpIndex = matchInfo.index;
        // An index of 0 is looked up as track_trigger_1; GameObject.Find returns null when no
        // object has the name.
        if (tmpIndex < 1)
            tmpIndex = 1;
        GameObject door = GameObject.Find("track_trigger_" + (tmpIndex));
        transform.localEulerAngles = door.transform.localEulerAngles;
        transform.position = new Vector3(door.transform.position.x, 0, door.transform.position.z);
        collideTime = 0;
        speed = 0;
        setFlicker();
    }
    #endregion
    #region 检查车辆低下是否有车道
    /// <summary>
    /// 检查车辆低下是否有车道
    /// </summary>
    /// <returns>拿到当前车道所在位置</returns>
    protected float checkFloor()
    {
        RaycastHit hit;
        // The ray starts 10 units above the car along its up axis and goes down 200 units on the
        // Road layer, so a car on the road gets about 10 and 0 means no road below.
        if (Physics.Raycast(transform.position + (transform.up * 10), -transform.up, out hit, 200, 1 << LayerMask.NameToLayer("Road")))
        {
            return hit.distance;
        }
        return 0;
    }
    #endregion


    Vector3 tmpHit;
    private int currDoor;

    #region 车辆状态
    public bool isFly = false;//是否飞行
    public bool isJump = false;//是否跳跃状态

    public Vector3 oldRotate;
    public Vector3 pos;
    public float addSpeedValue = 0;
    #endregion
    #region 重置车辆
    /// <summary>
    /// 重置车辆
    /// </summary>
    void Awake()
    {
        // Records the spawn position in pos.
        pos = transform.position;
        isFly = false;
    }
    #endregion
    /// <summary>
    /// 重置位置
    /// </summary>
    float outWallTime = 0;
    /// <summary>
    /// 检测下体
    /// </summary>
    protected void resetPlace()
    {
        float distance = checkFloor();
        // Off-road time only builds while no road is found; 0.5 s in a row triggers a respawn, and
        // any frame over road clears it.
        if (checkFloor() == 0)
        {
            outWallTime += Time.deltaTime;
            if (outWallTime > 0.5f)
            {
                resetCar();
            }
        }
        else
        {
            outWallTime = 0;
        }
    }

    public int getTrackAngle()
    {
        // An index at or past doors.Length is treated as 0, and the next index wraps to the start.
        int matchIndex = matchInfo.index >= MatchControllderBase.instance.doors.Length ? 0 : matchInfo.index;
        int nextIndex = matchIndex + 1;
        if (nextIndex >= MatchControllderBase.instance.doors.Length)
        {
            nextIndex -= MatchControllderBase.instance.doors.Length;
        }
        Vector3 a = MatchControllderBase.instance.doors[nextIndex].transform.forward;
        Vector3 b = MatchControllderBase.instance.doors[matchIndex].transform.forward;
        float turn = MatchControllderBase.instance.doors[matchIndex].transform.localEulerAngles.y - MatchControllderBase.instance.doors[nextIndex].transform.localEulerAngles.y;
        // Maps the yaw difference into -180 to 180: current 350 and next 10 give 340, then 880 %
        // 360 - 180 = -20, which returns 1.
        turn = (turn + 540) % 360 - 180;
        // Differences within ±7° count as straight.
        if (turn >= 7)
        {
            return -1;
        }
        else if (turn <= -7)
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }

    #region 获取漂移的角速度

    public float getPianyiAngle(Transform target)
    {
        RaycastHit hit;
        // Same as getAngle but the ray starts 10 units ahead along forward, measuring the wall
        // beside a point in front of the car.
        if (Physics.Raycast(target.position + (target.forward * 10), (target.right), out hit, 1000, (1 << LayerMask.NameToLayer("Wall"))))
        {
            Vector3 tmpNormal = hit.normal;

            float ang = Mathf.Acos(Vector3.Dot(target.forward.normalized, tmpNormal.normalized)) * 180 / Mathf.PI;


            float anger = 90 - ang;

            return anger;
        }
        return 0;
    }

    public float getPianyiAngle()
    {
        RaycastHit hit;
        if (Physics.Raycast(transform.position + (transform.forward * 10), (transform.right), out hit, 1000, (1 << LayerMask.NameToLayer("Wall"))))
        {
            Vector3 tmpNormal = hit.normal;

            float ang = Mathf.Acos(Vector3.Dot(transform.forward.normalized, tmpNormal.normalized)) * 180 / Mathf.PI;  

            float anger = 90 - ang;

            return anger;
        }
        return 0;
    }
    #endregion

    #region 处理飞车后续事项
    public NewMatchUI matchUI;
    #endregion

    protected ItemConfig speeditem;
    protected ItemConfig thunderitem;
    /// <summary>
    /// Subclasses that override Update must call this to keep the thunder timer and flicker
    /// running.
    /// </summary>
    protected virtual void Update()
    {
        hitBySpeed();
        Flicker();
    }
    #region 碰撞墙壁后弹回来和判断漂移情况

    protected void OnControllerColliderHit(ControllerColliderHit hit)
    {
    }



    #endregion
}
