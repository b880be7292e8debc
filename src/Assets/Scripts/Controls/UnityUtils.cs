/*
 * Recursive helpers over a transform hierarchy: finding the first descendant by exact or partial
 * name, collecting every descendant whose name contains a string, and setting a layer on an object
 * and all its descendants.
 */
using UnityEngine;
using System.Collections.Generic;
using Object=UnityEngine.Object;
using Type=System.Type;
using Activator=System.Activator;
using Reflection=System.Reflection;

public class UnityUtils
{
	public UnityUtils ()
	{
	}

	public static Transform FindTargetChildInHierarchy(Transform t, string name)
	{
		// Direct children are checked before any deeper level, then each child's subtree is
		// searched in turn, so a matching direct child wins over a deeper one. Returns null if
		// nothing matches.
		foreach(Transform trans in t)
		{
			if(trans.gameObject.name == name)
			{
				return trans;
			}
		}

		Transform child;
		foreach(Transform trans in t)
		{
			child = FindTargetChildInHierarchy(trans, name);
			if(null != child)
			{
				return child;
			}
		}

		return null;
	}

	public static Transform FindSimilarChildInHierarchy(Transform t, string name)
	{
		foreach(Transform trans in t)
		{
			if(trans.gameObject.name.Contains(name))
			{
				return trans;
			}
		}
		
		Transform child;
		foreach(Transform trans in t)
		{
			child = FindSimilarChildInHierarchy(trans, name);
			if(null != child)
			{
				return child;
			}
		}
		
		return null;
	}

	public static List<Transform> FindSimilarChildsInHierarchy(Transform t, string name, bool parent = true, List<Transform> list = null)
	{
		// The outer call (parent true) creates the list and returns it; recursive calls add to the
		// passed list and return null. The starting transform itself is never added, and every
		// descendant is checked once.
		if (parent) {
			list = new List<Transform>();
		}
		else if(t.gameObject.name.Contains(name))
		{
			list.Add(t);
		}

		foreach(Transform trans in t)
		{
			if(trans.gameObject.name.Contains(name))
			{
				list.Add(trans);
			}

			foreach(Transform ct in trans){
				FindSimilarChildsInHierarchy(ct, name, false, list);
			}
		}

		if (parent) {
			return list;
		}
		return null;
	}

	public static void SetLayerRecursively(GameObject go, int layer)
	{
		if(null != go)
		{		
			go.layer = layer;
			
			foreach(Transform child in go.transform)
			{
				SetLayerRecursively(child.gameObject, layer);
			}
		}
	}	
}
