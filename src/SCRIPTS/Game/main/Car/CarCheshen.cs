/*
 * Drives a car through a Unity CharacterController, with three entry points: normal forward motion
 * (Move), yaw steering (turnAngle) and sideways drift motion (driftMove). turnAngle may start a
 * drift through the Car when the player steers against the angle offset at speed, and ends it when
 * input is released or reversed. State is shared across calls: speed comes from the latest Move
 * call, and forwardSpeed is reset to 0 when a drift starts so that driftMove seeds itself from the
 * current speed.
 */
using UnityEngine;

public class CarCheshen : ICarControl {

    public Vector3 speedVec;
    float pinyiValue = 2;
    float pyT = 0;
    float inputTurnSpeed = 1.0f;
    public CharacterController controller;
    public float speed;
    public float inputValue;
    public float auto_Steer;
    float maxLimitAngle = 20;
    float kk;
    float py = 0.8f;
    float startpy = 0.8f;
    float endpy = 1.2f;
    
    float oldY = 0;
    Car mycar;
    float bt;
    int jiajiao = 5;
    float keyT;
    float direct;
    float forwardSpeed;
    float rightSpeed;

    float forwardRate = 0.8f;
    float rightRate = 0.6f;
    int xiuzhengV = 500;
    float wandu = 0.01f;

    /// <summary>
    /// Config values are stored as tenths, so a value of 8 becomes 0.8, and a value of 0 falls back
    /// to the built-in default.
    /// </summary>
    public CarCheshen(CharacterController c, Car cars, CarConfig cfg) {
        controller = c;
        mycar = cars;
        // 推出时漂移蓄力在修正的参数
        this.startpy = this.py = cfg.startpy == 0 ? 0.8f : cfg.startpy / 10f;
        // 最大值
        this.endpy = cfg.endpy == 0 ? 1.2f : cfg.endpy / 10f;
        // 最小值
        this.pinyiValue = cfg.pinyiRate / 10f == 0 ? 0.2f : cfg.pinyiRate / 10f;
        // 方向转向参数
        this.inputTurnSpeed = cfg.turnSpeed / 10f == 0 ? 1f : cfg.turnSpeed / 10f;
        // 漂移前向速度参数
        this.forwardRate = cfg.forwardRate / 10f == 0 ? 0.8f : cfg.forwardRate / 10f;
        // 漂移横向速度参数
        this.rightRate = cfg.rightRate / 10f == 0 ? 0.6f : cfg.rightRate / 10f;
        // 修正速度
        this.xiuzhengV = cfg.xiuzhengV == 0 ? 7 : cfg.xiuzhengV;

        this.pinyiValue = 0.1f;
    }

    public void Move(Transform carTrans, float Speed, float inputV) {
        speed = Speed;
        speedVec = carTrans.forward * speed;
        controller.Move(Time.deltaTime * speedVec);
    }

    public void turnAngle(Transform carTrans, float m_steer, float inputV) {
        auto_Steer = m_steer;
        inputValue = inputV;

        float z = 0;
        // Yaw step for this frame in degrees. For example, input 1, turnSpeed 1 and deltaTime 0.02
        // give about 1.15°.
        z = Mathf.Rad2Deg * Time.deltaTime * inputValue * inputTurnSpeed;


        // Difference between two Car angles measured against tagObj; drift entry and drift-mode
        // turning both use it.
        float crossAngle = mycar.getAngle(mycar.tagObj.transform) - mycar.getPianyiAngle(mycar.tagObj.transform);




        // 普通转向左摇右摆
        if (speed >= 20 && !mycar.isDrift && Mathf.Abs(inputV) != 0) {
            if (crossAngle > jiajiao || crossAngle < -jiajiao) {

                if (!mycar.isDrift) {
                    direct = inputV;
                    // 方向和夹角相反
                    if (crossAngle > 0 && inputV < 0 || (crossAngle < 0 && inputV > 0)) {

                        // Zeroing forwardSpeed makes the next driftMove call restart from the
                        // current Speed.
                        forwardSpeed = rightSpeed = 0;

                        py = startpy;

                        mycar.autoDrift();
                    }
                }
            }
        }

        // 退出漂移
        if (mycar.isDrift) {

            // 触屏退出漂移
            if (GameFacadeManager.Instance.isTouch) {
                // On touch, the drift ends when input is released or flips sign relative to
                // direct, which was captured when the drift started.
                if (inputV == 0 || (direct > 0 && inputV == -1) || (direct < 0 && inputV == 1)) {
                    mycar.closeDrift();
                }
            } else {
                float absV = Mathf.Abs(inputV);
                if (absV < 0.3f) {
                    mycar.closeDrift();
                }
            }
        }


        float angle = mycar.getAngle();

        // At ±40° this frame's rotation is skipped, but only when input pushes the angle further
        // out.
        if (angle >= 40 && inputV < 0 || angle <= -40 && inputV > 0) {
            return;
        }


        if (!mycar.isDrift) {
            carTrans.rotation = Quaternion.AngleAxis(carTrans.localEulerAngles.y + z, carTrans.up);
        } else {
            // The turn gain grows with speed and crossAngle. For example, speed 100 gives wandu
            // 0.04, and crossAngle 10 then multiplies z by 1.4.
            wandu =  speed / 50 * 0.02f;
            carTrans.rotation = Quaternion.AngleAxis(carTrans.localEulerAngles.y + z * (1 + crossAngle * wandu), carTrans.up);
        }
    }

    public void driftMove(Transform carTrans, float Speed, float inputV) {
        if (forwardSpeed == 0) {
            forwardSpeed = rightSpeed = Speed;
        }
        // Forward speed decays at half the rate that sideways speed grows. With xiuzhengV 7 and
        // Speed 30, after one second forward is 26.5 and sideways is 37.
        forwardSpeed -= Time.deltaTime * xiuzhengV * 0.5f;
        rightSpeed += Time.deltaTime * xiuzhengV;

        // The sign of inputV picks which side the sideways part pushes.
        speedVec = forwardRate * forwardSpeed * carTrans.forward + rightRate * rightSpeed * carTrans.right * inputV;
        controller.Move(Time.deltaTime * speedVec);

    }


}
