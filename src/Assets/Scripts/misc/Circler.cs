/*
 * Orbits the camera around a point offset from the "CarPort" object and spins that object around
 * the same point. Reset captures the center, the camera's view direction in its own local space
 * and the distance. LateUpdate then turns vertical drag into camera pitch and horizontal drag into
 * rotation of the car, and rebuilds the camera position from rotation, direction and distance
 * every frame. Mouse input is read in the editor and the Windows player, touch input everywhere
 * else; with no drag active the car keeps spinning by itself.
 */
using System;
using UnityEngine;

/// <summary>
/// 拖拉旋转视角
/// 垂直360  与 带限制的垂直限制非360
/// </summary>
public class Circler : MonoBehaviour 
{
	/// <summary>
	/// Set on mouse button or touch press and cleared on release; while false, the car spins on its
	/// own instead of following input.
	/// </summary>
	public 	bool			m_IsStartDrag			=false;
	
	private float		targetDistance; 
	private Quaternion 	targetRotation;
	
	private Vector3 	oldPos;
	private Quaternion 	oldRotation;

	#region  相机配置
	
	public Transform target;

	public float 		m_YawLimitMin;
	public float 		m_YawLimitMax ;
	
	public float 		m_PitchLimitMin ;
	public float 		m_PitchLimitMax ;
	
	private float 		m_PrePitchLimitMin;
	private float 		m_PrePitchLimitMax ;
	
	/// <summary>
	/// Direction from the camera to the rotation center, in the camera's local space; rotating it
	/// by the current camera rotation keeps the center in view at any pitch.
	/// </summary>
	Vector3 			m_RelativeDir;
	
	public float		m_Yaw 					= 0f;
	public float		m_Pitch 				= 0f;
	#endregion 
	public 	bool   		enableTargetRotate = true;
		
	public Vector3 baseCenterV3 = new UnityEngine.Vector3(-0.5f,0,1.5f);	
	private Vector3 carRotationCenter = Vector3.zero;
	
	public float 	carRotionAngle = 20f;
		
	/// <summary>
	/// Sign of the idle spin, set opposite to the sign of the last horizontal drag; with the
	/// default negative carRotationFactor, the idle spin keeps turning the way the last drag did.
	/// </summary>
	private int mose_xDirection = 1 ;


	public 	float 		distance 				= 4.0f;

    public 	float 		cameraRotationFactor 	= 8f;

    public 	float 		carRotationFactor 		= -16.0f;
    public 	float 		carRotationSpeed 		= 5.0f;

    public 	float 		cameraDistanceMax 		= 5f;
    public 	float 		cameraDistanceMin 		= 2.5f;
    public 	float 		scrollFactor 			= -2f;
    public 	float 		scrollSpeed 			= 2.0f;
	//触屏参数设置
	public 	float 		touchZoomFactor 		= 0.1f;                      	//触屏手势建议参数0.01f
	public 	float 		touchMoveFactor 		= 0.1f; 						//上划镜头抬头参数建议0.001f
	public 	float 		touchCarRotationFactor	= -0.4f;						//左右转镜头参数建议0.001f
	
	
    /// <summary>
    /// Must run before LateUpdate uses carRotationCenter and m_RelativeDir; if no object named
    /// "CarPort" exists, reading .transform on the null result throws.
    /// </summary>
    public void Reset ()
	{
		target = GameObject.Find("CarPort").transform;							//获取车位置
		carRotationCenter = target.position + this.baseCenterV3;				//汽车朝向中心点

		m_RelativeDir 	= transform.InverseTransformDirection(carRotationCenter - transform.position).normalized;
		
		distance = Vector3.Distance(carRotationCenter,transform.position);
		
		
		targetDistance	= distance;
		targetRotation	= target.rotation;

		m_Yaw			= transform.rotation.eulerAngles.y;							//获取相关运行角度欧拉角相对于汽车角度0
		m_Pitch        	= transform.rotation.eulerAngles.x;
		
		ClampYawPitch();
	}
	
	/// <summary>
	/// 设置PTICH与加减90度取限制值
	/// </summary>
	public void SetNewPitchRange(float fPitchLimitMin, float fPitchLimitMax)
	{
		m_PitchLimitMin = fPitchLimitMin;				//设置镜头角度取值最小值
		m_PitchLimitMax = fPitchLimitMax;				//设置镜头角度最大值
	}
	
	/// <summary>
	/// Restores the limits saved in Start; before Start runs both saved values are 0, which
	/// ClampYawPitch treats as no pitch limit.
	/// </summary>
	public void ResetPtichRange()
	{
		m_PitchLimitMin = m_PrePitchLimitMin;
		m_PitchLimitMax = m_PrePitchLimitMax;
	}

	void Start()
	{
		Reset();
		// Saved after Reset so that ResetPtichRange can return to the inspector limits after
		// SetNewPitchRange has changed them.
		m_PrePitchLimitMin = m_PitchLimitMin;
		m_PrePitchLimitMax = m_PitchLimitMax;

		oldPos = transform.position;
		oldRotation = transform.rotation;
	}

	void OnDestory()
	{
	}
	
	void LateUpdate () 
	{

		#region 移动端和PC的分支判断
		if (Application.isEditor ||Application.platform == RuntimePlatform.WindowsPlayer)
        {
			if(Input.GetMouseButtonDown(0))
			{
				m_IsStartDrag = true;
			}
			else if(Input.GetMouseButtonUp(0))
			{
				m_IsStartDrag = false;
			}
			
			if(m_IsStartDrag)
			{
				
				// Each mouse axis is clamped to [-3,3] and divided by 3, giving [-1,1]; a Mouse Y
				// of 1.5 gives 0.5 and lowers pitch by 8 * 0.5 = 4 degrees.
				Vector2 fMouseDir = new Vector2(Mathf.Clamp(Input.GetAxis("Mouse X"),-3,3)/3, Mathf.Clamp(Input.GetAxis("Mouse Y"),-3,3)/3);
				
				m_Pitch -= cameraRotationFactor * fMouseDir.y;
				// Yaw is read back from the transform rather than accumulated, so vertical drag
				// changes only pitch here.
				m_Yaw  = transform.eulerAngles.y;
				
				ClampYawPitch();
				transform.rotation = Quaternion.Euler(m_Pitch, m_Yaw, transform.rotation.eulerAngles.z);
				
				if (enableTargetRotate)
					targetRotation = Quaternion.Euler(targetRotation.eulerAngles.x, targetRotation.eulerAngles.y + carRotationFactor * fMouseDir.x, targetRotation.eulerAngles.z);
				
				if(fMouseDir.x > 0)
				{
					mose_xDirection = -1;
				}
				if(fMouseDir.x  < 0)
				{
					mose_xDirection = 1;
				}
				
				target.RotateAround(carRotationCenter, target.transform.up, carRotationFactor * fMouseDir.x);
			}
			
			else
			{
				target.RotateAround(carRotationCenter, target.transform.up, carRotionAngle * Time.deltaTime * mose_xDirection);
			}
			
			
			// targetDistance is set only in Reset, so this eases distance back toward the value
			// measured there.
			distance = Mathf.Lerp(distance, targetDistance, Time.deltaTime * scrollSpeed);
			// Places the camera distance units back along its view direction from the center, so
			// it stays aimed at the center.
			transform.position = (transform.rotation * (-m_RelativeDir * distance)) + carRotationCenter;
		}
        else
        {
			if (Input.touchCount == 1)
            {
					Touch touch1 = Input.GetTouch(0);
				if(touch1.phase == TouchPhase.Began)
				{
					m_IsStartDrag = true;
				}
				else if(touch1.phase == TouchPhase.Ended)
				{
					m_IsStartDrag = false;
				}
			}
			
			

			if(m_IsStartDrag && Input.touchCount > 0)
			{
				float deltaX  = 0;
				Touch touch = Input.GetTouch(0);
				if (touch.phase == TouchPhase.Moved)
				{
						m_Pitch  			-= touchMoveFactor * (touch.deltaPosition.y);
						m_Yaw  				= transform.eulerAngles.y;
						deltaX = touch.deltaPosition.x;
					
						// Caps the horizontal delta at ±100 pixels; with touchCarRotationFactor at
						// -0.4, one frame turns the car at most 40 degrees.
						if(touch.deltaPosition.x>100)
						{
							deltaX = 100;
						}
						if(touch.deltaPosition.x<-100)
						{
							deltaX = -100;
						}
						ClampYawPitch();
						transform.rotation = Quaternion.Euler(m_Pitch, m_Yaw, transform.rotation.eulerAngles.z);
							
						if (enableTargetRotate)
	                    	targetRotation = Quaternion.Euler(targetRotation.eulerAngles.x, targetRotation.eulerAngles.y + touchCarRotationFactor * deltaX, targetRotation.eulerAngles.z);

						target.RotateAround(carRotationCenter, target.transform.up, touchCarRotationFactor * deltaX);

						if( deltaX  > 0)
						{
							mose_xDirection = -1;
						}
						if( deltaX  < 0)
						{
							mose_xDirection = 1;
						}
					}
			}
			else
			{
				// The touch idle spin uses a fixed 20 degrees per second rather than
				// carRotionAngle.
				target.RotateAround(carRotationCenter, target.transform.up, 20f * Time.deltaTime * mose_xDirection);
			}

			
			distance = Mathf.Lerp(distance, targetDistance,  Time.deltaTime * scrollSpeed);
			transform.position =  (transform.rotation * (-m_RelativeDir * distance)) + carRotationCenter;
		}
		#endregion
	}
	/// <summary>
	/// Wraps pitch into [-180,180], so a read-back euler angle of 350 becomes -10 before clamping.
	/// If both limits of an axis are 0, that axis is not clamped; a yaw above 180 is shifted by
	/// -360 first.
	/// </summary>
	private void ClampYawPitch()	//转换视角
	{
		if (m_Pitch > 180)
			m_Pitch -= 360;
		
		if (m_Pitch < -180)
			m_Pitch += 360;
		
		if (m_YawLimitMin != 0 || m_YawLimitMax != 0)
		{
			if (m_Yaw > 180)
				m_Yaw = ClampAngle(m_Yaw - 360, m_YawLimitMin, m_YawLimitMax);
			else
				m_Yaw = ClampAngle(m_Yaw, m_YawLimitMin, m_YawLimitMax);
		}
		
		if (m_PitchLimitMin != 0 || m_PitchLimitMax != 0)
		{
			m_Pitch = ClampAngle(m_Pitch, m_PitchLimitMin, m_PitchLimitMax);
		}
	}

	/// <summary>
	/// Applies only one ±360 correction, then clamps the angle to [min, max].
	/// </summary>
	private static float ClampAngle (float angle, float min, float max)
	{
		if (angle < -360)
			angle += 360;
		
		if (angle > 360)
			angle -= 360;
		
		return Mathf.Clamp (angle, min, max);
	}
	
	/// <summary>
	/// Re-measures center, distance and angles after a tween has moved the camera, then turns the
	/// component back on.
	/// </summary>
	public void OnTweenEnd()
    {
		Reset();
		
		this.enabled = true;
	}
	
	public void OnAfterChangeState(System.Object OptionData)
    {
		this.enabled = true;
	}
}
