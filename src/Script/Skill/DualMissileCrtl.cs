/*
 * Self-steering missile. Each physics step before a hit, it lives up to 6 seconds, turns by
 * getAngle, moves forward at 150 units per second and checks a sphere of radius for a valid car.
 * In a kill match the first valid car is flung and reported on the match UI; otherwise it is
 * slowed unless isPower is set. An explosion is then parented to the car and the missile is
 * destroyed. source must be set before FixedUpdate runs.
 */
using UnityEngine;

public class DualMissileCrtl : SKillControllerBase
{
    public float speed;

    private GameObject _hitObj = null;

    private float tmpT = 0.0f;
    public float radius = 1.0f;
    public float fAccelerateSpeed = 70;
    public float maxSpeed = 200;
    public float maxDistance = 40;

    private float fYOffset = 1;

    // Use this for initialization
    void Start()
    {

    }

	/// <summary>
	/// Ignores pos and passes Vector3.zero to the base method.
	/// </summary>
	public override void setTarget(CarBase source, CarBase target, Vector3 pos, bool isFollow = true, float valueTime = 0.0f, bool isOne = true)
	{
		base.setTarget (source, target, Vector3.zero, isFollow, valueTime, isOne);
	}


    /// <summary>
    /// An AI cannot hit an AI, the caster cannot hit its own root, and only colliders whose own tag
    /// is Player or AI qualify.
    /// </summary>
    public bool IsVaildTarget(Transform Caster, Transform hitObject)
    {
        if (Caster.CompareTag("AI") && hitObject.CompareTag("AI"))
        {
            return false;
        }
		

        return (hitObject.CompareTag("Player") || hitObject.CompareTag("AI")) && (Caster != hitObject.transform.root);
    }

    /// <summary>
    /// Casts to the right against the Wall layer. On a hit it returns 90 minus the angle between
    /// forward and the wall normal, otherwise 0. Example: with forward running along the wall, that
    /// angle is 90, so the turn is 0.
    /// </summary>
    public float getAngle()
    {
        RaycastHit hit;
        if (Physics.Raycast(transform.position, transform.right, out hit, 1000, 1 << LayerMask.NameToLayer("Wall")))
        {
            Vector3 normal = hit.normal;
            float angle = Mathf.Acos(Vector3.Dot(transform.forward.normalized, normal.normalized)) * Mathf.Rad2Deg;

            float fangle = 90.0f-angle;
            return fangle;
        }
        return 0;
    }



    void FixedUpdate()
    {
        if(_hitObj != null)
        {
            return;
        }
        speed = 150f;
        tmpT += Time.deltaTime;
        if (tmpT > 6)
        {
            GameObject.Destroy(this.gameObject);
            return;
        }

        float fangle = getAngle();
        // Builds the rotation from the current yaw plus the correction, about the current up axis.
        transform.rotation = Quaternion.AngleAxis(transform.localEulerAngles.y + fangle, transform.up);
        transform.position = transform.position + (transform.forward * speed * Time.deltaTime);
        Collider[] preCols = Physics.OverlapSphere(transform.position, radius);
        GameObject findGameObject = null;
        foreach (Collider preCol in preCols)
        {
            if (IsVaildTarget(source.transform, preCol.transform))
            {
                findGameObject = preCol.transform.root.gameObject;
				CarBase cd = findGameObject.transform.root.GetComponent<CarBase>();
				if(MatchControllderBase.instance is KillMatchController)
				{
					cd.setFly();
				
					NewMatchUI ui = UIManager.GetInstance().getUI(PageType.match) as NewMatchUI;
					if(ui != null)
					{
						ui.openKillLab("摧毁车数:", MatchManager.Instance.current.Killcarnum.ToString());
					}
				}
				else
				{
					if(!cd.isPower)
					{
						cd.subCarSpeed(cd.speed - 5, 2.0f);
					}
					
				}

                break;
            }
            else
            {
                continue;
            }
        }
        // Setting _hitObj makes any further step return at once until the missile is destroyed.
        if (findGameObject != null)
        {
            _hitObj = findGameObject;
			SoundController.instance.PlayEffectSound("k47-missilehits", false, 5, false, true);
            GameObject explosion = GameObject.Instantiate(Resources.Load(ResourcePathDefine.ResourceSkillPath + "baozha")) as GameObject;
            explosion.transform.parent = findGameObject.transform;
            explosion.transform.localPosition = new Vector3(0, 0, -1.5f);
            explosion.transform.localEulerAngles = new Vector3(0, 180.0f, 0);
            explosion.transform.localScale = new Vector3(10, 10, 10);
            AutoDestroySkill us = explosion.AddComponent<AutoDestroySkill>();
            us.destroyTime = 2.0f;
            GameObject.Destroy( this.gameObject);
            return;
        }
    }
    void OnDisable()
    {
        _hitObj = null;
    }
}
