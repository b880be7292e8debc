/*
 * Keeps one GameObject per object name alive across scene loads and destroys later copies that
 * share that name.
 */
using UnityEngine;
using System.Collections.Generic;

public class DontDestroyOnLoad : MonoBehaviour
{
	public static Dictionary<string,GameObject> s_instances = new Dictionary<string,GameObject>();
	
	void Awake()
	{
		if (s_instances.ContainsKey(gameObject.name))
			DestroyImmediate(this.gameObject);
		else
		{
			DontDestroyOnLoad(gameObject);
			s_instances[gameObject.name] = gameObject;
		}
	}
}
