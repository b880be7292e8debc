/*
 * Drives a computer-controlled car. FixedUpdate calls ApplySteer, which runs the method held in
 * aiExec and then moves the CharacterController forward by speed; after that, speed is ramped
 * toward maxSpeed. chanceState swaps aiExec between states. The line state raycasts for nearby
 * cars and hands off to short timed turning states, which return to line when the shared tmpT
 * timer runs out. Update spins the wheels, raises the speed cap for a trailing car and rolls
 * random skill casts, while updateCar builds the body and reads per-car config. Start has to run
 * before FixedUpdate so that controller, myTran and the first state request are in place.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AIDriver : CarBase
{
    public delegate void AIMethod();

    /// <summary>
    /// Seconds the line state waits before the first S-bend step; after that, executeLine replaces
    /// it with a whole number from 3 to 5.
    /// </summary>
    private int bendInterval = 7;
    private float rz;
    private float lz;
    private float aa;

    private float laneOffset;

    private float leftT;

    private float rightT;

    private float leftD;

    private float rightD;

    private float oldLaneOffset;

    /// <summary>
    /// Margin kept from each wall when Start derives leftD and rightD, and also the lowest value
    /// those two can take.
    /// </summary>
    private float offsetV = 2.5f;

    private float bendT;

    private int bendStep;

    private int status;

    private float startT;

    /// <summary>
    /// Mask of the Car and PlayerCollider layers, built in Start and used by the forward raycast in
    /// checkCarDistance.
    /// </summary>
    private LayerMask visibleLayers;

    private bool isBlockPlayer;

    public int hero;

    private float oldMaxSpeed;

    private float rankMaxSpeed;

    /// <summary>
    /// Multiplier on the base maxSpeed that gives rankMaxSpeed; updateCar overwrites it from config
    /// tenths, floored at 1.
    /// </summary>
    private float addRankSpeed = 2.5f;

    private float fallTmp;

    private float skillT;

    /// <summary>
    /// Seconds a car must keep trailing in updateRankSpeed before it gets rankMaxSpeed; updateCar
    /// sets it from config tenths.
    /// </summary>
    private float falltime = 3f;

    private float avoidTime;

    private int limitSnakeAngle;

    private int minSnakeAngle = 10;

    private int maxSnakeAngle = 21;

    private int minSnakeDistance = 8;

    private int maxSnakeDistance = 10;

    private int limitDistance;

    private int blockjv = 10;

    public float AccSpeed = 2f;

    protected List<Transform> wayPoints = new List<Transform>();

    public AIMethod aiExec;

    public float turnSpeed = 0.8f;

    private int aiSteer;

    public AicarConfig aiconfig;

    public PvpConfig pvpaiconfig;

    protected CharacterController controller;

    protected Transform myTran;

    protected int idx;

    protected Transform currentPoint;

    protected Vector3 targetDir;

    private CharacterController myControl;

    public float m_Steer;

    private bool isF = true;

    /// <summary>
    /// Timer shared by the timed states. chanceState resets it for avoidCar and enterBrokeCar
    /// resets it for avoidPlayer, and each state method counts it up to decide when to return to
    /// line.
    /// </summary>
    private float tmpT = 0.3f;

    private float moveT = 0.3f;

    private GameObject leftGo;

    private GameObject rightGo;

    public int daodagailv;

    public int chongcigailv;

    public int carId;

    public int ailevel;

    public AIDriverController ac;

    private bool isFinish;

    private bool isUseKill;

    private float hitT;

    private float dangT;

    private int dangnum;

    private bool isDang;

    private float angle;

    private float dangSpeed = 20f;

    private Transform p;

    private Vector3 oldPos;

    /// <summary>
    /// Guards xuhua so that a second call made while the radius is already zero cannot overwrite
    /// oldRadius with 0.
    /// </summary>
    private bool isXuhua;

    private float oldRadius;

    public int pvpSkillLevel = 1;

    private float moveTmpTime = 2f;

    private int chancemoveTime = 10;

    private float leftDistance;

    private float rightDistance;

    private float delT;

    private float ranT = 3f;

    private float limitDist = 5f;

    private float limitRightDist = 12f;

    private float tmpRanT;

    private int turnWallTag = -1;

    private int turnCarTag = -1;

    private int centerCarTag = -1;

    private int gearsRoad = 1;

    private bool avoidLeft = true;

    private float conT;

    private int turnV;

    private int trackVel = 5;

    private float fdTime;

    private float gearDist;

    public AIState currState;

    public AIState lastState;
    
    private bool inLeft = true;

    /// <summary>
    /// Wheel spin angle in degrees, kept within 0 to 360 by Update.
    /// </summary>
    private float luntai;

    /// <summary>
    /// Ignores a request for the state already active, so re-requesting avoidCar cannot keep
    /// resetting tmpT. On a change it records lastState and points aiExec at that state's method; a
    /// state with no branch here leaves aiExec as it was.
    /// </summary>
    public void chanceState(AIState cStates)
    {
        if (cStates == currState)
        {
            return;
        }
        lastState = currState;
        currState = cStates;
        if (cStates == AIState.line)
        {
            aiExec = new AIMethod(executeLine);
        }

        if (cStates == AIState.avoidCar)
        {
            tmpT = 0f;
            aiExec = new AIMethod(executeAvoid);
        }
        if (cStates == AIState.avoidPlayer)
        {
            enterBrokeCar();
            aiExec = new AIMethod(executeBrokeCar);
        }
    }

    /// <summary>
    /// Turns toward the isLeft side only while tmpT is under 0.2 s and switches back to line after
    /// 1 s. With turnSpeed 0.8 the rate is 0.8 × 57.3 × 0.1 ≈ 4.6 degrees per second. It also moves
    /// the car itself unless isThunderHit is set.
    /// </summary>
    private void executeHuandao()
    {
        int side = 0;
        if (isLeft)
        {
            side = -1;
        }
        else
        {
            side = 1;
        }
        tmpT += Time.deltaTime;
        float turnAngle = side * this.turnSpeed * Mathf.Rad2Deg * Time.deltaTime * 0.1f;
        if (turnAngle != 0f && tmpT < 0.2f)
        {
            myTran.Rotate(Vector3.up, turnAngle, Space.World);
        }
        if (this.tmpT > 1f)
        {
            this.chanceState(AIState.line);
        }
        if (!isThunderHit)
        {
            controller.Move(speed * Time.deltaTime * myTran.forward);
        }
    }

    /// <summary>
    /// Yaws the car for 0.3 s of tmpT, turning left when isLeft is set because a negative angle
    /// about world up turns left in Unity. With turnSpeed 0.8 the rate is about 9.2 degrees per
    /// second, roughly 2.75 degrees in total before returning to line. Forward motion comes from
    /// ApplySteer.
    /// </summary>
    private void executeAvoid()
    {
        int side = 0;
        if (isLeft)
        {
            side = -1;
        }
        else
        {
            side = 1;
        }
        tmpT += Time.deltaTime;
        float turnAngle = side * this.turnSpeed * Mathf.Rad2Deg * Time.deltaTime * 0.2f;
        if (turnAngle != 0f)
        {
            myTran.Rotate(Vector3.up, turnAngle, Space.World);
        }
        if (tmpT > 0.3f)
        {
            chanceState(AIState.line);
        }
    }

    /// <summary>
    /// 遇到玩家进入状态
    /// </summary>
    private void enterBrokeCar()
    {
        // Starts the turn window of executeBrokeCar from zero.
        tmpT = 0f;
    }

    /// <summary>
    /// Turns 5 degrees per call while tmpT is under 0.05 s and timeScale is 1. With a 0.02 s fixed
    /// step, tmpT reads 0.02 and 0.04 on the first two calls, giving 10 degrees; at 0.06 the car
    /// returns to line. The timer still advances when time is scaled, so the turn can be skipped
    /// entirely.
    /// </summary>
    private void executeBrokeCar()
    {
        this.tmpT += Time.deltaTime;
        float turnAngle = 0;
        if (isLeft)
        {
            turnAngle = -5;
        }
        else
        {
            turnAngle = 5;
        }
        if (this.tmpT < 0.05f && Time.timeScale == 1f)
        {
            base.transform.Rotate(Vector3.up, turnAngle,Space.World);
        }
        if (this.tmpT > 0.05f)
        {
            this.chanceState(AIState.line);
        }
    }

    /// <summary>
    /// Checks the front, left and right in that order, each within 2 units; the first match picks a
    /// turn side and enters avoidCar. A raycast miss reads 0, hence the &gt; 0 tests. If nothing
    /// matches, it runs the S-bend timer and steers by laneOffset.
    /// </summary>
    private void executeLine()
    {
        float rightWallDistance = checkRightDistance();
        float frontCarDistance = checkCarDistance();
        float leftCarDistance = checkCarLeftDistance();//左侧
        float rightCarDistance = checkCarRightDistance();//右侧
        if (frontCarDistance > 0f && frontCarDistance < 2f)//发现前方有车
        {
            // Dodges left when the right wall is closer than 4 units, otherwise right.
            if (rightWallDistance < 4f)
            {
                isLeft = true;
            }
            else
            {
                isLeft = false;
            }
            chanceState(AIState.avoidCar);
        }
        else if (leftCarDistance > 0f && leftCarDistance < 2f)//避免左边有车
        {
            isLeft = false;
            chanceState(AIState.avoidCar);
        }
        else if (rightCarDistance > 0f && rightCarDistance < 2f)//避免右边有车
        {
            isLeft = true;
            chanceState(AIState.avoidCar);
        }
        else
        {
            // Each time bendInterval elapses, one bend step fires. Steps 1 to 3 each shift
            // laneOffset, with the first step saving the old value, and the next expiry after step
            // 3 restores it. Integer Random.Range excludes its maximum, so the shift is always −3
            // near a right wall and +2 otherwise: from 1 with the wall far away, the offsets go 3,
            // 5, 7 and then back to 1.
            bendT += Time.deltaTime;
            if (this.bendT > this.bendInterval)
            {
                this.bendT = 0f;
                this.bendInterval = UnityEngine.Random.Range(3, 6);// 制造S弯
                if (this.bendStep < 3)
                {
                    this.bendStep++;
                    if (this.bendStep == 1)
                    {
                        this.oldLaneOffset = this.laneOffset;
                    }
                    int bendShift = 0;
                    if (rightWallDistance < 6f)
                    {
                        bendShift = UnityEngine.Random.Range(-3, -2);
                    }
                    else
                    {
                        bendShift = UnityEngine.Random.Range(2, 3);
                    }
                    this.laneOffset += bendShift;
                    this.moveToWayPoint(this.laneOffset);
                    return;
                }
                if (this.bendStep == 3)
                {
                    this.bendStep = 0;
                    this.laneOffset = this.oldLaneOffset;
                }
            }
            // moveToWayPoint is held off for the first 2 s of line-state time, although a bend
            // step still calls it directly.
            if (startT < 2f)
            {
                startT += Time.deltaTime;
            }
            else
            {
                moveToWayPoint(laneOffset);
            }
        }
    }

    /// <summary>
    /// Casts 15 units ahead against cars and the player and returns the hit distance, or 0 when
    /// nothing is hit, so callers treat 0 as a clear path.
    /// </summary>
    public float checkCarDistance()
    {
        RaycastHit raycastHit;
        if (Physics.Raycast(base.transform.position, base.transform.forward, out raycastHit, 15f, visibleLayers))
        {
            return raycastHit.distance;
        }
        return 0f;
    }
    /// <summary>
    /// 检测前方玩家距离
    /// </summary>
    /// <returns></returns>
    public float playerDistance()
    {
        RaycastHit raycastHit;
        // Reaches 30 units and tests only the PlayerCollider layer; 0 means no hit.
        if (Physics.Raycast(base.transform.position, base.transform.forward, out raycastHit, 30f, 1 << LayerMask.NameToLayer("PlayerCollider")))
        {
            return raycastHit.distance;
        }
        return 0f;
    }

    /// <summary>
    /// 检车右侧的游戏车距离
    /// </summary>
    /// <returns></returns>
    private float checkCarRightDistance()
    {
        RaycastHit raycastHit;
        // The side checks reach 10 units and see only the Car layer, so the player is not counted
        // in them.
        if (Physics.Raycast(base.transform.position, base.transform.right, out raycastHit, 10f, 1 << LayerMask.NameToLayer("Car")))
        {
            return raycastHit.distance;
        }
        return 0f;
    }

    /// <summary>
    /// 检测左侧的游戏车距离
    /// </summary>
    /// <returns></returns>
    private float checkCarLeftDistance()
    {
        RaycastHit raycastHit;
        if (Physics.Raycast(base.transform.position, -base.transform.right, out raycastHit, 10f, 1 << LayerMask.NameToLayer("Car")))
        {
            return raycastHit.distance;
        }
        return 0f;
    }
    /// <summary>
    /// 更新落后速度
    /// </summary>
    public void updateRankSpeed()
    {
        int carCurrentIndex = 0;
        // The first call with a non-zero maxSpeed captures the base cap and its boosted value;
        // while maxSpeed is 0, this repeats on every call.
        if (oldMaxSpeed == 0)
        {
            oldMaxSpeed = maxSpeed;
            rankMaxSpeed = oldMaxSpeed * this.addRankSpeed;
        }
        if (matchInfo != null)
        {
            carCurrentIndex = MatchControllderBase.instance.GetCarCurrentIndex(matchInfo);
        }
        // A ranking index above MatchInfo.CurrentIdx counts as trailing. After falltime seconds of
        // continuous trailing, the cap jumps to rankMaxSpeed; for example, base 30 with
        // addRankSpeed 1.5 gives 45.
        if (carCurrentIndex > MatchInfo.CurrentIdx)
        {
            if (this.fallTmp > falltime)
            {
                maxSpeed = rankMaxSpeed;
            }
            else
            {
                fallTmp += Time.deltaTime;
            }

            return;
        }
        // Any call made while not trailing resets the timer and lowers the cap by 10 per second
        // back to base, so 45 returns to 30 in 1.5 s. The clamp also lifts a cap that is below
        // base up to it.
        fallTmp = 0;
        if (maxSpeed != oldMaxSpeed)
        {
            maxSpeed -= Time.deltaTime * 10;
            if (maxSpeed < oldMaxSpeed)
            {
                maxSpeed = oldMaxSpeed;
            }
        }
    }

    /// <summary>
    /// Spawns the body model for carId as a child on the Car layer, then reads config by match
    /// type: the pvp entry in JINJI_MATCH and aiconfig otherwise. Numbers in config are stored in
    /// tenths.
    /// </summary>
    public void updateCar()
    {
        CarConfig tmpCfg = null;
        tmpCfg = ConfigManager.GetInstance().carsConfig.GetCfg((uint)this.carId);
        if (tmpCfg != null)
        {
            go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(ResourcePathDefine.ResourceCarPrefabPath + tmpCfg.model));
            go.transform.parent = base.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.identity;
            go.transform.localScale = Vector3.one;
            go.layer = LayerMask.NameToLayer("Car");
            // Unity names an instantiated copy with a (Clone) suffix, so this lookup finds the
            // object just created; carbody is what the hit wobble coroutines rotate.
            carbody = base.transform.Find(tmpCfg.model + "(Clone)");
            carbody.gameObject.layer = LayerMask.NameToLayer("Car");
            N2O = KKUtils.AddN2OObjs(base.transform);

            
        }
        if (MatchManager.matchType == MatchType.JINJI_MATCH)
        {
            speeditem = GameFacadeManager.Instance.getSkillItem(SkillType.SpeedUp, pvpSkillLevel);
            if (pvpaiconfig != null)
            {
                GameFacadeManager.Instance.setCarColor(go, pvpaiconfig.color);
                // For example, 25 gives 2.5, while 8 gives 0.8 and is raised to 1; a config value
                // of 30 for falltime below becomes 3 seconds.
                addRankSpeed = pvpaiconfig.addRankSpeed / 10f < 1f ? 1f : pvpaiconfig.addRankSpeed / 10f;
                hero = pvpaiconfig.hero;
                daodagailv = pvpaiconfig.daodangailv;
                chongcigailv = pvpaiconfig.chongcigailv;
                falltime = pvpaiconfig.falltime / 10f;
                string[] tmpSkill = null;
                if (pvpaiconfig.skillLevel != null && pvpaiconfig.skillLevel != string.Empty)
                {
                    tmpSkill = pvpaiconfig.skillLevel.Split(',');
                    // At least three comma-separated entries are required, but only the first is
                    // read, as the speed-up level; int.Parse throws on a value that is not a
                    // number.
                    if (tmpSkill != null && tmpSkill.Length > 2)
                    {
                        speeditem = GameFacadeManager.Instance.getSkillItem(SkillType.SpeedUp, int.Parse(tmpSkill[0]));
                        if (speeditem != null)
                        {
                            speedUpAdd = speeditem.power / 10f;
                            SpeedUpTime = speeditem.opTime / 10f;
                        }
                    }
                }
            }
        }
       else  if (this.aiconfig != null)
        {
            GameFacadeManager.Instance.setCarColor(go, aiconfig.color);
            string[] tmpSkill = null;
            addRankSpeed = aiconfig.addRankSpeed / 10f < 1f ? 1f : aiconfig.addRankSpeed / 10f;
            hero = aiconfig.hero;
            daodagailv = aiconfig.daodangailv;
            chongcigailv = aiconfig.chongcigailv;
            falltime = aiconfig.falltime / 10f;
            if (aiconfig.skillLevel != null && aiconfig.skillLevel!=string.Empty)
            {
                tmpSkill = aiconfig.skillLevel.Split(',');
                if (tmpSkill != null && tmpSkill.Length > 2)
                {
                    speeditem = GameFacadeManager.Instance.getSkillItem(SkillType.SpeedUp, int.Parse(tmpSkill[0]));
                    if (speeditem != null)
                    {
                        speedUpAdd = speeditem.power / 10f;
                        SpeedUpTime = speeditem.opTime / 10f;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Makes the car non-solid for 2 s by zeroing its CharacterController radius; huifuShiti then
    /// restores the saved radius.
    /// </summary>
    public void xuhua()
    {
        if (this.isXuhua)
        {
            return;
        }
        if (myControl == null)
        {
            myControl = base.transform.GetComponent<CharacterController>();
        }
        oldRadius = myControl.radius;
        this.myControl.radius = 0f;
        isXuhua = true;
        base.Invoke("huifuShiti", 2f);
    }

    public void huifuShiti()
    {
        myControl.radius = oldRadius;
        isXuhua = false;
        // CancelInvoke with no name stops every pending Invoke on this component, not only the
        // restore call.
        base.CancelInvoke();
    }

    public void fashenjing(Transform t)
    {
    }

    private void Start()
    {
        base.Start();
        visibleLayers = 1 << LayerMask.NameToLayer("Car") | 1 << LayerMask.NameToLayer("PlayerCollider");
        float leftWallDistance = checkLeftDistance();
        float rightWallDistance = checkRightDistance();
        // Example: a left wall at 3 and a right wall at 7 give a width of 10 and laneOffset 5 − 7
        // = −2.
        float roadWidth = leftWallDistance + rightWallDistance;
        laneOffset = roadWidth / 2f - rightWallDistance;
        // Wall distance minus the 2.5 margin, never below 2.5: a right wall at 7 gives 4.5, and
        // one at 4 gives 2.5.
        this.rightD = ((rightWallDistance - this.offsetV < this.offsetV) ? this.offsetV : (rightWallDistance - this.offsetV));
        this.leftD = ((leftWallDistance - this.offsetV < this.offsetV) ? this.offsetV : (leftWallDistance - this.offsetV));
        controller = base.GetComponent<CharacterController>();
        // aiExec is first called by ApplySteer in FixedUpdate, after myTran and controller below
        // have been assigned.
        chanceState(AIState.line);
        myTran = base.transform;
        KKUtils.AddTailLightsEffect(myTran, false);
        speed = 0f;
        // Integer Random.Range, so the result is 5 to 11.
        hitT = UnityEngine.Random.Range(5, 12);

        // Child marker objects placed at fixed local offsets on either side of the car.
        if (leftGo == null)
        {
            leftGo = new GameObject("leftGo");
            leftGo.transform.parent = base.transform;
            leftGo.transform.localEulerAngles = Vector3.zero;
            leftGo.transform.localPosition = new Vector3(0.83f, 1.5f, 0.35f);
        }
        if (rightGo == null)
        {
            rightGo = new GameObject("rightGo");
            rightGo.transform.parent = base.transform;
            rightGo.transform.localEulerAngles = Vector3.zero;
            rightGo.transform.localPosition = new Vector3(-0.65f, 1.5f, 0.35f);
        }
        // Pins the car to height 0, which FixedUpdate also enforces after each step.
        transform.position = new Vector3(transform.position.x,0,transform.position.z);
    }

    /// <summary>
    /// Runs the current state, then moves forward at speed per second; executeAvoid and
    /// executeBrokeCar only rotate, so this Move is what carries the car while they run.
    /// </summary>
    private void ApplySteer()
    {
        this.aiExec();
        if (!this.isThunderHit)
        {
            this.controller.Move(this.speed * Time.deltaTime * this.myTran.forward);
        }
    }

    private void idle()
    {
    }

    /// <summary>
    /// Starts a visual wobble on the body model only; the root transform and its heading are
    /// untouched.
    /// </summary>
    public void hitrightzhuan()
    {
        rz = Time.time;
        StartCoroutine(startrightzhuan());
    }

    /// <summary>
    /// Rotates 0.4 degrees per frame for 0.2 s, then the second phase swings back −0.22 per frame
    /// for 0.4 s. Both loops stop early when timeScale is not 1.
    /// </summary>
    IEnumerator startrightzhuan()
    {
        while (Time.timeScale == 1 && Time.time - rz < 0.2f)
        {
            carbody.Rotate(Vector3.up, 0.4f, Space.World);
            yield return 0;
        }
        lz = Time.time;
        StartCoroutine(stoprightzhuan());
    }

    IEnumerator stoprightzhuan()
    {
        while (Time.timeScale == 1 && Time.time - lz < 0.4f)
        {
            carbody.Rotate(Vector3.up, -0.22f, Space.World);
            yield return 0;
        }
        // Setting the angles to zero removes whatever is left over, since the per-frame steps do
        // not cancel exactly when frame counts vary.
        carbody.transform.localEulerAngles = Vector3.zero;
    }

    public void hitleftzhuan()
    {
        lz = Time.time;
        StartCoroutine(startleftzhuan());
    }

    /// <summary>
    /// Mirror of the right wobble with shorter phases: −0.4 degrees per frame for 0.1 s, then +0.2
    /// for 0.2 s, both timed from lz.
    /// </summary>
    IEnumerator startleftzhuan()
    {
        while (Time.timeScale == 1 && Time.time - lz < 0.1f)
        {
            carbody.Rotate(Vector3.up, -0.4f, Space.World);
            yield return 0;
        }
        lz = Time.time;
        StartCoroutine(stopleftzhuan());
    }

    IEnumerator stopleftzhuan()
    {
        while (Time.timeScale == 1 && Time.time - lz < 0.2f)
        {
            carbody.Rotate(Vector3.up, 0.2f, Space.World);
            yield return 0;
        }
        carbody.transform.localEulerAngles = Vector3.zero;
    }

 

    private void testkill()
    {
        SkillManager.createSkill(SkillType.Thunder, this, MatchControllderBase.instance.mycar);
    }

    protected override void Update()
    {
        // While the task manager is stopped, nothing here runs, including base.Update.
        if (TaskManager.Instance.isStop)
        {
            return;
        }
        base.Update();
        // The CarColor on the spawned body is fetched once, so updateCar must have created go
        // before the first Update.
        if (cc == null)
        {
            cc = go.GetComponent<CarColor>();
            cc.closeLight();
        }
        if (Time.timeScale == 1)
        {
            if (MatchControllderBase.instance.isStartMatch||MatchControllderBase.instance.isEndAnim)
            {
                // The wheel angle grows by 0.4 × speed degrees per frame, so at speed 20 it turns
                // 8 degrees each frame; the spin rate follows the frame rate.
                luntai += speed * 0.4f;
                luntai = luntai % 360;
                cc.bl.transform.localEulerAngles = new Vector3(luntai, 0, 0);
                cc.fl.transform.localEulerAngles = new Vector3(luntai, 0, 0);
                cc.fr.transform.localEulerAngles = new Vector3(luntai, 0, 0);
            }
        }
        // In kill matches, a lap count of −1 is normalised to 0.
        if (MatchManager.matchType==MatchType.KILL_MATCH&&this.finishLapNum==-1)
        {
            this.finishLapNum = 0;
        }
        if (MatchManager.matchType != MatchType.KILL_MATCH)
        {
            if (hero != 0)
            {
                updateRankSpeed();
            }
            if (MatchControllderBase.instance.isStartMatch)
            {
                skillT += Time.deltaTime;
                // Once per second, each non-zero chance value rolls Random.Range(0, n) == 1, a
                // 1-in-n chance. A value of 10 fires about every 10 s on average, while 1 never
                // fires because the only possible result is 0.
                if (skillT > 1f)
                {
                    skillT = 0f;
                    if (daodagailv != 0)
                    {
                        if (UnityEngine.Random.Range(0, daodagailv) == 1)
                        {
                            SkillManager.createSkill(SkillType.Thunder, this, null);
                        }
                    }
                    if (chongcigailv != 0)
                    {
                        if (UnityEngine.Random.Range(0, chongcigailv) == 1)
                        {
                            SkillManager.createSkill(SkillType.SpeedUp, this, null);
                        }
                    }
                }
            }
            
        }
        // A flying car hands control to flySpeed and skips the end-of-match speed.
        if (isFly)
        {
            flySpeed();
            return;
        }
        if (MatchManager.Instance.current&& MatchManager.Instance.current.isEnd)
        {
            // Speed is pinned to 20 each frame once the current match has ended.
            speed = 20f;
        }
    }

    /// <summary>
    /// Steering and acceleration run only while the current match is started or in its end
    /// animation, and are skipped while flying.
    /// </summary>
    private void FixedUpdate()
    {
        if (isFly||MatchManager.Instance.current==null)
        {
            return;
        }
        if (!MatchManager.Instance.current.isStartMatch && !MatchManager.Instance.current.isEndAnim)
        {
            return;
        }
        if (!isThunderHit)
        {
            ApplySteer();
        }
        // Boost multiplies both the rate and the cap by speedUpAdd: AccSpeed 2, speedUpAdd 1.5 and
        // maxSpeed 30 give 3 units per second squared up to 45. When the boost ends, Min drops
        // speed straight back to maxSpeed.
        if (this.SpeedUp)
        {
            this.speed = Mathf.Min(this.speed + this.AccSpeed * this.speedUpAdd * Time.deltaTime, this.maxSpeed * this.speedUpAdd);
        }
        else
        {
            this.speed = Mathf.Min(this.speed + this.AccSpeed * Time.deltaTime, this.maxSpeed);
        }
        // Holds the car on the y = 0 plane after each Move.
        if (myTran.position.y != 0)
        {
            myTran.position = new Vector3(myTran.position.x, 0, myTran.position.z);
        }
    }
}
