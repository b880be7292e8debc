/*
 * Static helpers that dress a car model with effect prefabs loaded from the skill resource path.
 * Each one finds every transform below the target whose name contains a marker string and parents
 * one prefab instance to each with a reset local pose. Light helpers can add a CarLightController
 * to each marker; the N2O and grass helpers return their instances inactive so the caller can
 * switch them on.
 */
using UnityEngine;
using System.Collections.Generic;

public class KKUtils{
	/// <summary>
	/// 添加车灯特效
	/// </summary>
	/// <param name="target">Target.</param>
	/// <param name="AddCrl">是否添加调整透明度控制器</param>
	public static void AddHeadChedengsEffect(Transform target, bool AddCrl = false)
	{
		Object o = Resources.Load(ResourcePathDefine.ResourceSkillPath + "Effect_chedeng");
		// If the prefab does not load, nothing is added.
		if(null != o)
		{
			List<Transform> lightDeng = UnityUtils.FindSimilarChildsInHierarchy(target, "Carlight_chedeng");
			for(int i = 0; i < lightDeng.Count; ++i)
			{
				GameObject g = GameObject.Instantiate(o) as GameObject;
				// Parenting first, then zeroing the local position and rotation and setting unit
				// scale, puts the effect exactly on the marker and makes it inherit the marker's
				// scale.
				g.transform.parent = lightDeng[i];
				g.transform.localPosition = Vector3.zero;
				g.transform.localRotation = Quaternion.identity;
				g.transform.localScale = Vector3.one;

				if(AddCrl)
				{
					// The controller goes on the marker, not on the effect. Its Start collects the
					// ParticleSystemRenderers under the marker, which include this effect, and
					// fades them by camera angle.
					lightDeng[i].gameObject.AddComponent<CarLightController>();
				}
			}
		}
	}

	/// <summary>
	/// 添加车头灯
	/// </summary>
	/// <param name="target">Target.</param>
	/// <param name="AddCrl">是否添加调整透明度控制器</param>
	public static void AddHeadLightsEffect(Transform target, bool AddCrl = false)
	{
		Object o = Resources.Load(ResourcePathDefine.ResourceSkillPath + "Effect_cheguang");
		if(null != o)
		{
			List<Transform> lightHead = UnityUtils.FindSimilarChildsInHierarchy(target, "Carlight_cheguang");
			for(int i = 0; i < lightHead.Count; ++i)
			{
				GameObject g = GameObject.Instantiate(o) as GameObject;
				g.transform.parent = lightHead[i];
				g.transform.localPosition = Vector3.zero;
				g.transform.localRotation = Quaternion.identity;
				g.transform.localScale = Vector3.one;

				if(AddCrl)
				{
					lightHead[i].gameObject.AddComponent<CarLightController>();
				}
			}
		}

		// The same call also attaches Effect_houdeng to every Carlight_houdeng marker.
		Object o2 = Resources.Load(ResourcePathDefine.ResourceSkillPath + "Effect_houdeng");
		if(null != o2)
		{
			List<Transform> lightTail = UnityUtils.FindSimilarChildsInHierarchy(target, "Carlight_houdeng");
			for(int i = 0; i < lightTail.Count; ++i)
			{
				GameObject g = GameObject.Instantiate(o2) as GameObject;
				g.transform.parent = lightTail[i];
				g.transform.localPosition = Vector3.zero;
				g.transform.localRotation = Quaternion.identity;
				g.transform.localScale = Vector3.one;
				
				if(AddCrl)
				{
					lightTail[i].gameObject.AddComponent<CarLightController>();
				}
			}
		}
	}

	public static void AddTailLightsEffect(Transform target, bool AddCrl = false)
	{
		Object o = Resources.Load(ResourcePathDefine.ResourceSkillPath + "TailLight_001");
		if(null != o)
		{
			// The marker here is lowercase carlight_B, and string.Contains is case-sensitive.
			List<Transform> lightTail = UnityUtils.FindSimilarChildsInHierarchy(target, "carlight_B");
			for(int i = 0; i < lightTail.Count; ++i)
			{
				GameObject g = GameObject.Instantiate(o) as GameObject;
				g.transform.parent = lightTail[i];
				// The instance sits 0.01 units back along the marker's local z.
				g.transform.localPosition = -Vector3.forward * 0.01f;
				g.transform.localRotation = Quaternion.identity;
				g.transform.localScale = Vector3.one;
				
				if(AddCrl)
				{
					lightTail[i].gameObject.AddComponent<CarLightController>();
				}
			}
		}
	}

	public static GameObject[] AddN2OObjs(Transform target)
	{
		Object o = Resources.Load(ResourcePathDefine.ResourceSkillPath + "SK_TailInjection_001");
		List<GameObject> n2o = new List<GameObject>();

		List<Transform> n2oPoints = UnityUtils.FindSimilarChildsInHierarchy(target, "carN2o_");
		for(int i = 0; i < n2oPoints.Count; ++i)
		{
			GameObject g = GameObject.Instantiate(o) as GameObject;
			g.transform.parent = n2oPoints[i];
			g.transform.localPosition = -Vector3.forward * 0.01f;
			g.transform.localRotation = Quaternion.identity;
			g.transform.localScale = Vector3.one;

			// Returned inactive; the caller decides when to show them.
			g.SetActive(false);
			
			n2o.Add(g);
		}

		// The array follows the order in which FindSimilarChildsInHierarchy found the markers.
		return n2o.ToArray();
	}

	public static GameObject[] AddGrassObjs(Transform target)
	{
		Object o = Resources.Load(ResourcePathDefine.ResourceSkillPath + "Grassland_001");
		List<GameObject> grass = new List<GameObject>();
		
		List<Transform> grassPoints = UnityUtils.FindSimilarChildsInHierarchy(target, "carcao_");
		for(int i = 0; i < grassPoints.Count; ++i)
		{
			GameObject g = GameObject.Instantiate(o) as GameObject;
			g.transform.parent = grassPoints[i];
			g.transform.localPosition = -Vector3.forward * 0.01f;
			g.transform.localRotation = Quaternion.identity;
			g.transform.localScale = Vector3.one;
			
			g.SetActive(false);
			
			grass.Add(g);
		}
		
		return grass.ToArray();
	}
}
