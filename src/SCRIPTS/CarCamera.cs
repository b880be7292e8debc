/*
 * Chase camera that, in LateUpdate, places itself behind a target along a smoothed heading at
 * distance plus a variable follow offset, raised by height and looking at a point offset from the
 * target. The follow offset is driven by the onFollow delegate, swapped like a small state
 * machine: idle tracks speed and hands over to the boost or collision routines, startMatch
 * installs a zoom-in, and each routine reinstalls idle when it ends. Shake has three sources: a
 * landing bob and a fading hit jitter added to the look point, and a random viewport-rect offset.
 * A static slow-motion routine eases Time.timeScale back to 1, and steering adds a yaw from
 * car.slideSpeed.
 */
using UnityEngine;
using System;
 
public class CarCamera : MonoBehaviour {
 
    private delegate void OnScreenFollow();
 
    /// <summary>
    /// Duration of the iTween tween on m_RotationAngle when the steering sign changes.
    /// </summary>
    private const float ROTATION_ADJUST_TIME = 0.5f;
    private const float SPEED_SHAKE_RANGE = 0.02f;
    private const float SPEED_SHAKE_THRESHOLD = 30;
 
    /// <summary>
    /// Routine run once per LateUpdate by followTarget, and only when car is set.
    /// </summary>
    private OnScreenFollow onFollow;
    private OnScreenFollow onHitCar;

    // 存储被追踪目标（容器）
    public Transform target;

    // 速度缓动
    public float velocityDamping = 2.6f;

    // 追踪目标距离
    public float distance = 3.25f;

    // FOV
    public float fov = 75.0f;

    /// <summary>
    /// Extra distance added to distance; negative values pull the camera closer than distance.
    /// </summary>
    private float fFollowDistance = 0.5f;

    /// <summary>
    /// When null, the camera does not follow the heading, yaw with steering or run any onFollow
    /// routine.
    /// </summary>
    public Car car;

    private float targetDistance = 0.5f;
    private float oldD = 0.5f;

    // 追踪目标位移
    public Vector3 target_offset = new Vector3(0, 1.7f, -1.7f);

    public float height = 0.74f;
    public float oldheight = 0.74f;

    private Vector3 prevDirection = Vector3.zero;
    private Vector3 currentDirection = Vector3.zero;

    /// <summary>
    /// Yaw in degrees for a full slideSpeed of 1.
    /// </summary>
    private float MAX_ROTATION_ANGLE = 10;
    private int m_RotationState;
    private float m_RotationAngle;

    public float currentRotationAngle = 0;

    public float xRotationAngle = 0;

    public Transform chetouP;
    public Transform ceP;
    public Transform headP;

    public bool isOk = true;

    public Vector3 chetou_offset;

    private Vector3 p1 = new Vector3();
    private Vector3 p2 = new Vector3();
    private Vector3 p3 = new Vector3();

    private Vector3 r1 = new Vector3();
    private Vector3 r2 = new Vector3();
    private Vector3 r3 = new Vector3();

    #region 相机震动
    private bool bShake;
    #region 左右摇晃
    private float fShakeSpeed;
    private float fShake;
    private float fShakeMaxPos;
    private int shakeTimes;
    #endregion
    #region 撞击震动
    public bool bShakeByHit;
    /// <summary>
    /// Hit jitter amplitudes; shakeByOldHitOffset keeps the base that each hit scales.
    /// </summary>
    private Vector3 shakeByHitOffset = new Vector3(0.3f, 0.1f, 0.1f);
    private Vector3 shakeByOldHitOffset = new Vector3(0.3f, 0.1f, 0.1f);
    private float shakeByHitStartTime;
    private float shakeByHitMaxTime = 1f;
    private float shakeByHitTime = 1f;
    #endregion
    #endregion
    #region 加速相机动作
    private float speedUpOutTime = 6f;
    private float speedUpOutDistance = 4f;
    private float addSpeedUpOutTime = 3f;

    private float speedUpInTime = 8f;
    private float addSpeedUpInTime = 10f;
    private float TmpspeedUpOutTime;
    private float TmpspeedUpInTime;
    #endregion

    #region 加速
    private float driftStartInSpeed;
    private float driftStartInDistance;
    private float driftOutSpeed = 7f;
    private float driftOutDistance = 6f;
    private float driftInSpeed = 1;
    private float driftTmp;
    /// <summary>
    /// Viewport jitter rate in Hz; Start sets 20 and the end of each shake sets 40, so later shakes
    /// jitter faster.
    /// </summary>
    public float fps = 20.0f;
    public float shakeDelta = 0.005f;
    /// <summary>
    /// Also used as the viewport's width and height, so the default 1 keeps full size while
    /// offsetting the origin.
    /// </summary>
    public float cameraShakeValue = 1f;

    private float shakeTime;
    private float frameTime;
    public Camera cam;

    /// <summary>
    /// Static switch: setting it starts a one-second viewport jitter on the next LateUpdate.
    /// </summary>
    public static bool isshakeCamera;
    public static bool isSlow;
    private float startT = 0.0f;
    public static float slowTime = 0.2f;
    public static float slowSpeed = 1f;
    public static float tmpSlowTime = 0f;
    #endregion
    private float doOffset;

    public bool brokeShake = false;
    private float oldBroke = 0.0f;
    private float bT = 0.0f;

    private static CarCamera mInstance;
    private float tt;
    public static CarCamera Instance
    {
        get
        {
            return mInstance;
        }
    }

    void Awake()
    {
        if (mInstance == null)
        {
            // Only the first camera to wake becomes Instance; later ones leave it unchanged.
            mInstance = this;
        }
        
    }

    private void idleDrift()
    {
    }
    
	void Start () {
        // Every layer except UI is rendered.
        transform.GetComponent<Camera>().cullingMask = ~(1 << LayerMask.NameToLayer("UI"));
        // Follow state starts in idle.
        onFollow = new OnScreenFollow(idle);
        onHitCar = new OnScreenFollow(hitcarIdle);
        shakeTime = 1;
        fps = 20;
        frameTime = 0.03f;
        shakeDelta = 0.005f;
    }

    public static void startSlow()
    {
        // slowCamera later eases the scale back up.
        Time.timeScale = 0.2f;
        tmpSlowTime = 0f;
        isSlow = true;
    }

    public static void slowCamera()
    {
        if (isSlow)
        {
            // tmpSlowTime counts scaled time; each frame timeScale rises by five times what
            // tmpSlowTime gains, and once tmpSlowTime passes 1 the scale is set to 1.
            tmpSlowTime += Time.deltaTime;
            Time.timeScale += Time.deltaTime * 5;
            if (tmpSlowTime > 1)
            {
                isSlow = false;
                Time.timeScale = 1;
            }
        }
    }

    void shakeCamera()
    {
        if (isshakeCamera)
        {
            if (cam == null)
            {
                cam = Camera.main;
            }
            // Counts one second down; at the end the full-screen rect and default parameters are
            // restored.
            if (shakeTime > 0)
            {
                shakeTime -= Time.deltaTime;
                if (shakeTime <= 0)
                {
                    cam.rect = new Rect(0, 0, 1, 1);
                    isshakeCamera = false;
                    shakeTime = 1;
                    fps = 40.0f;
                    frameTime = 0.03f;
                    shakeDelta = 0.005f;
                }
                else
                {
                    frameTime += Time.deltaTime;
                    // At 20 fps the rect origin moves every 0.05 s by up to ±shakeDelta *
                    // cameraShakeValue, ±0.005 of the screen by default.
                    if (frameTime > 1.0 / fps)
                    {
                        frameTime = 0;
                        cam.rect = new Rect(shakeDelta * (-cameraShakeValue + 2 * cameraShakeValue * UnityEngine.Random.value),
                                                        shakeDelta * (-cameraShakeValue + 2 * cameraShakeValue * UnityEngine.Random.value),
                                                        cameraShakeValue, cameraShakeValue);
                    }
                }
            }
        }
    }
	/// <summary>
	/// Runs after the car has moved for the frame, so the camera uses its final pose.
	/// </summary>
	void LateUpdate () {
        if (target == null)
        {
            return;
        }
        // endMatch clears isOk, which freezes the camera and also stops the shake and slow-motion
        // updates.
        if (isOk)
        {
            shakeCamera();
            slowCamera();

            if (car != null)
            {
                // Each frame covers 2.6 * deltaTime of the gap to the car's heading, about 4% at
                // 60 fps; prevDirection starts at zero, so the vector grows from nothing and
                // followTarget normalises it.
                currentDirection = Vector3.Lerp(prevDirection, target.root.forward, velocityDamping * Time.deltaTime);
            }

            // 当前方向赋值
            prevDirection = currentDirection;

            followTarget();
        }
    }

    /// <summary>
    /// Snaps the camera to fixed world position p1 and rotation r1.
    /// </summary>
    private void chancePos()
    {
        p1 = new Vector3(2500, 2.6f, 7.722f - 9.096f);
        p2 = new Vector3(2496f, 2.26f, 3.03f);
        p3 = new Vector3(2492.26f, 2.26f, -1.49f);

        r1 = new Vector3(18.5f, 180 + 85, 1.08f);
        r2 = new Vector3(18.5f, 179.2f, 2.574f);
        r3 = new Vector3(18.5f, 88.06f, 2.97f);

        transform.position = p1;
        transform.localEulerAngles = r1;
    }

    private void followTarget()
    {
        float dis = distance;
        float power = 1;

        // With power 1, Lerp returns its end value, so dis is distance + fFollowDistance: 3.25 +
        // 0.5 = 3.75, or 1.25 at -2.
        dis = Mathf.Lerp(distance, distance + fFollowDistance, power);

        // Normalised so dis alone sets how far back the camera sits.
        currentDirection = currentDirection.normalized;

        Vector3 shake = UpdateShake();

        //计算相机的朝向
        Vector3 lookPoint = target.position + target.rotation * (target_offset + shake);

        // 相机位置
        Vector3 currentFollowPosition = lookPoint + -(currentDirection * dis);

        currentFollowPosition += target.up * height;

        transform.position = currentFollowPosition;
        // LookAt comes first so the steering yaw below turns the view without moving the camera.
        transform.LookAt(lookPoint);

        //车辆左右打方向时的相机转动
        if (car != null)
        {
            // slideSpeed 0.5 gives a 5° target yaw, eased at 3 * deltaTime per frame.
            float diff = car.slideSpeed * MAX_ROTATION_ANGLE;
            currentRotationAngle = Mathf.Lerp(currentRotationAngle, diff, 3 * Time.deltaTime);

            int currentState;
            if (car.slideSpeed > 0)
            {
                currentState = 1;
            }
            else if (car.slideSpeed < 0)
            {
                currentState = -1;
            }
            else
            {
                currentState = 0;
            }

            // On a change of steering sign, m_RotationAngle is tweened over 0.5 s with ease
            // in-out, iTween calling OnUpdateRotationAngle by name.
            if (currentState != m_RotationState)
            {
                iTween.ValueTo(this.gameObject, iTween.Hash("from", m_RotationAngle, "to", currentState * MAX_ROTATION_ANGLE, "time", ROTATION_ADJUST_TIME,
                    "easetype", iTween.EaseType.easeInOutQuad,
                    "onupdate", "OnUpdateRotationAngle"));

                m_RotationState = currentState;
            }

            transform.Rotate(0, currentRotationAngle, 0, Space.Self);
            onFollow();
        }
    }
    void hitcarIdle()
    {
        // Switches to the hit zoom while a hit shake is active.
        if (bShakeByHit)
        {
            onFollow = new OnScreenFollow(startHitCar);
        }
    }
    void startHitCar()
    {
        // Pulls in 4 units per second to -2, about 0.6 s from 0.5; stopHitCar then eases out 2 per
        // second to 0.5, about 1.25 s, before clearing bShakeByHit.
        fFollowDistance -= Time.deltaTime * 4;
        if (fFollowDistance < -2f)
        {
            fFollowDistance = -2f;
            onFollow = new OnScreenFollow(stopHitCar);
        }
    }
    void stopHitCar()
    {

        fFollowDistance += Time.deltaTime * 2;
        if (fFollowDistance > 0.5f)
        {
            fFollowDistance = 0.5f;
            onFollow = new OnScreenFollow(idle);
            bShakeByHit = false;
        }
    }

    void idle()
    {
        if (car != null)
        {
            // A boost takes priority over a collision in this check.
            if (car.m_bSpeedUp)
            {
                // oldBroke 0 means no baseline is recorded; for a boost it becomes 1, so
                // speedEffect pulls out to 3 and stopSpeedEffect returns to 1.
                if (oldBroke == 0)
                {
                    oldBroke = 1;
                }
                TmpspeedUpOutTime = speedUpOutTime;
                TmpspeedUpInTime = speedUpInTime;
                onFollow = new OnScreenFollow(speedEffect);
                Debug.Log("oldBroke " + oldBroke);
                return;
            }
            if (car.isBrokeCar)
            {
                if (oldBroke == 0)
                {
                    // A collision keeps the current offset as the level to dip below and return
                    // to.
                    oldBroke = fFollowDistance;
                }
                onFollow = new OnScreenFollow(brokeEffect);
                return;
            }
            // Offset grows with speed ratio: 35 of 70 gives 1, capped at 2, reached by easing at 3
            // * deltaTime per frame.
            targetDistance = (0 + car.speed / car.maxSpeed * 2);
            if (targetDistance > 2.0f)
            {
                targetDistance = 2.0f;
            }
            fFollowDistance = Mathf.Lerp(fFollowDistance,
                                         (targetDistance), Time.deltaTime * 3);
        }
    }

    #region 开局相机动作
    public void endMatch()
    {
        isOk = false;
    }
    public void startMatch()
    {
        // Starts 15 units further back; startMatchEffect speeds its zoom by 0.1 each frame, so its
        // pace depends on frame count.
        fFollowDistance = 15f;
        onFollow = new OnScreenFollow(startMatchEffect);
    }
    void startMatchEffect()
    {
        fFollowDistance -= Time.deltaTime * startT;
        startT += 0.1f;
        // Past -1 the camera backs out at 2 per second to 0.5, then idles.
        if (fFollowDistance <= -1.0f)
        {
            onFollow = new OnScreenFollow(stopstartMatchEffect);
        }
    }
    void stopstartMatchEffect()
    {
        fFollowDistance += Time.deltaTime * 2;
        if (fFollowDistance >= 0.5f)
        {
            onFollow = new OnScreenFollow(idle);
        }
    }
    #endregion
    #region 车辆浮空
    void jumpEffect()
    {
        fFollowDistance += Time.deltaTime * 2;
        if (fFollowDistance < 3f)
        {
            fFollowDistance = 3f;
            onFollow = new OnScreenFollow(jumpBackEffect);
        }
    }
    /// <summary>
    /// Pulls in 3 per second to -1.5, then jumpStopEffect backs out 1 per second to 0.5 and returns
    /// to idle.
    /// </summary>
    void jumpBackEffect()
    {
        fFollowDistance -= Time.deltaTime * 3;
        if (fFollowDistance < -1.5f)
        {
            fFollowDistance = -1.5f;
            onFollow = new OnScreenFollow(jumpStopEffect);
        }

    }
    void jumpStopEffect()
    {

        fFollowDistance += Time.deltaTime;
        if (fFollowDistance > 0.5f)
        {
            fFollowDistance = 0.5f;
            onFollow = new OnScreenFollow(idle);
        }

    }
    #endregion
    #region 车辆碰撞减速
    void brokeEffect()
    {
        // Dips 3 per second to 0.2 below the baseline, then stopBrokeEffect returns at the same
        // rate; with a baseline of 1.0 that is about 0.07 s each way.
        fFollowDistance -= Time.deltaTime * 3;
        if (fFollowDistance < oldBroke - 0.2f)
        {
            onFollow = new OnScreenFollow(stopBrokeEffect);
        }

    }
    void stopBrokeEffect()
    {

        fFollowDistance += Time.deltaTime * 3;
        if (fFollowDistance > oldBroke)
        {
            // Clearing the car's flag and the baseline lets idle notice the next collision.
            car.isBrokeCar = false;
            fFollowDistance = oldBroke;
            oldBroke = 0;
            onFollow = new OnScreenFollow(idle);
        }

    }
    #endregion
    #region 漂移相关

    void driftOutEffect()
    {
        fFollowDistance += Time.deltaTime * driftOutSpeed;
        // Moves out 7 per second; past driftOutDistance + 2, which is 8, it snaps back to 6 and
        // starts closing in.
        if (fFollowDistance > (driftOutDistance + 2))
        {
            fFollowDistance = driftOutDistance;
            onFollow = new OnScreenFollow(stopDriftEffect);
        }
    }
    void stopDriftEffect()
    {
        if (fFollowDistance == oldBroke)
        {
            if (!car.isDrift)
            {
                onFollow = new OnScreenFollow(idle);
            }
            return;
        }
        fFollowDistance -= Time.deltaTime * driftOutSpeed;
        if (fFollowDistance < oldBroke)
        {
            // Clamping to oldBroke exactly lets the equality test above match on the next frame;
            // idle resumes only once the car has stopped drifting.
            fFollowDistance = oldBroke;
        }
    }
    #endregion
    #region 加速
    void speedEffect()
    {
        fFollowDistance += Time.deltaTime * 1;
        // Offset eases out 1 per second, capped at oldBroke + 2, until the car reports its boost
        // over.
        TmpspeedUpOutTime += Time.deltaTime;
        if (fFollowDistance > (oldBroke + 2))
        {
            fFollowDistance = oldBroke + 2;
        }
        if (!car.SpeedUp)
        {
            onFollow = new OnScreenFollow(stopSpeedEffect);

        }
    }

    void stopSpeedEffect()
    {
        if (fFollowDistance == oldBroke)
        {
            oldBroke = 0;
            onFollow = new OnScreenFollow(idle);
            return;
        }
        fFollowDistance -= Time.deltaTime * 1;
        if (fFollowDistance < oldBroke)
        {
            // The exact clamp lets the equality test fire next frame, clearing oldBroke and
            // reverting to idle.
            fFollowDistance = oldBroke;
        }
    }
    #endregion

    void OnUpdateRotationAngle(float angle)
    {
        m_RotationAngle = angle;
    }

    #region 根据撞击力度来震动
    public void StartShakeByHit(float intensity)
    {
        // Intensity is limited to 0.4 to 1.2; 0.8 from a jump landing gives amplitudes (0.24,
        // 0.08, 0.08) over 0.8 s, replacing any hit shake in progress.
        if (intensity < 0.4f)
        {
            intensity = 0.4f;
        }
        if (intensity > 1.2f)
        {
            intensity = 1.2f;
        }
        shakeByHitOffset = shakeByOldHitOffset * intensity;
        shakeByHitStartTime = Time.time;
        shakeByHitTime = shakeByHitMaxTime * intensity;
        bShakeByHit = true;
    }
    #endregion

    #region 相机震动
    //up/down 和 left/right摇晃
    Vector3 UpdateShake()
    {
        Vector3 shake = Vector3.zero;
        //up/down left/right
        if (bShake)
        {
            fShake += fShakeSpeed * Time.deltaTime;

            int nSign = 1;
            // Bob: first phase moves y from 0 down to -fShakeMaxPos, second returns it to 0 at
            // half speed, and the next frame ends it.
            if (shakeTimes == 0)
            {
                shake = Vector3.zero;
                nSign *= -1;
            }
            else if (shakeTimes == 1)
            {
                shake = new Vector3(0, -fShakeMaxPos, 0);
            }
            if (shakeTimes >= 2)
            {
                bShake = false;
            }
            shake.y += nSign * fShake;
            if (Mathf.Abs(fShake) >= fShakeMaxPos)
            {
                fShake = 0f;
                shakeTimes++;
                if (shakeTimes == 1)
                {
                    fShakeSpeed /= 2;
                }
            }
        }

        //撞击震动
        //物理影响震动（撞击，金色漂移）
        if (bShakeByHit)
        {
            // delta is the elapsed fraction, so amplitude shrinks linearly: halfway at intensity
            // 1, x stays within ±0.15.
            float delta = (Time.time - shakeByHitStartTime) / shakeByHitTime;
            float remain = 1f - delta;
            shake.x += UnityEngine.Random.Range(-shakeByHitOffset.x * remain, shakeByHitOffset.x * remain);
            shake.y += UnityEngine.Random.Range(-shakeByHitOffset.y * remain, shakeByHitOffset.y * remain);
            shake.z += UnityEngine.Random.Range(-shakeByHitOffset.z * remain, shakeByHitOffset.z * remain);
            if (delta > 1)
            {
                bShakeByHit = false;
            }


        }
        return shake;
    }
    public void StartShake(float height,
        float fMaxShakeHeight, float fMaxShakeSpeed, float fMinShakeSpeed,
        float fMaxShake, float fMinShake)
    {
        // Ignored while a bob is running.
        if (bShake)
            return;
        float value = height / fMaxShakeHeight;
        value = Mathf.Clamp(value, 0f, 1f);
        // height over fMaxShakeHeight is clamped to 0 to 1; 2 of 10 gives 0.2 and no shake, 7
        // gives 0.7, placing speed and depth 70% of the way from min to max.
        if (value < 0.4f)
            return;
        fShakeSpeed = Mathf.Lerp(fMinShakeSpeed, fMaxShakeSpeed, value);
        shakeTimes = 0;
        fShakeMaxPos = Mathf.Lerp(fMinShake, fMaxShake, value);
        bShake = true;
    }
    #endregion
}
