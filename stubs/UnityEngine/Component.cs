// Part of the stand-in of Unity's engine for running the game's scripts outside Unity: Component, Behaviour, Transform.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		[NonSerialized] internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public bool active { get { return go.activeSelf; } set { go.SetActive(value); } }

		public bool CompareTag(string tag) { return go.tag == tag; }

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public Component GetComponent(string type) { return go.GetComponent(type); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive) { return go.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>() { return go.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return go.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }

		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }

		public Renderer renderer { get { return go.GetComponent<Renderer>(); } }
		public AudioSource audio { get { return go.GetComponent<AudioSource>(); } }
	}

	public class Behaviour : Component
	{
		[NonSerialized] internal bool enabledValue = true;

		public bool enabled
		{
			get { return enabledValue; }
			set
			{
				if (enabledValue == value) return;
				enabledValue = value;
				if (this is MonoBehaviour mb && go != null && go.IsLive && go.activeInHierarchy && mb.awoken)
					Host.SetEnabledLive(mb, value);
			}
		}

	}

	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 lpos, lscale = Vector3.one;
		Quaternion lrot = Quaternion.identity;

		public Vector3 localPosition { get { return lpos; } set { lpos = value; } }
		public Quaternion localRotation { get { return lrot; } set { lrot = value; } }
		public Vector3 localScale { get { return lscale; } set { lscale = value; } }
		public Vector3 localEulerAngles { get { return lrot.eulerAngles; } set { lrot = Quaternion.Euler(value); } }

		public Vector3 position
		{
			get { return parentT == null ? lpos : parentT.TransformPoint(lpos); }
			set { lpos = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentT == null ? lrot : parentT.rotation * lrot; }
			set { lrot = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		public Vector3 lossyScale
		{
			get { return parentT == null ? lscale : Vector3.Scale(parentT.lossyScale, lscale); }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Transform parent { get { return parentT; } set { SetParent(value, true); } }

		public Transform root
		{
			get { Transform t = this; while (t.parentT != null) t = t.parentT; return t; }
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		/// <summary>
		/// Iterates a copy of the child list, so children reparented during a foreach are still
		/// visited; Unity's enumerator reads children by index as it goes, so removing one shifts
		/// the rest and skips the next.
		/// </summary>
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		public void SetParent(Transform p) { SetParent(p, true); }

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if ((object)p == parentT) return;
			for (Transform t = p; t != null; t = t.parentT) if (t == this) return;
			Vector3 wpos = position, wscale = lossyScale;
			Quaternion wrot = rotation;
			bool was = go.activeInHierarchy;
			if (parentT != null) parentT.children.Remove(this);
			parentT = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays)
			{
				position = wpos;
				rotation = wrot;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				lscale = new Vector3(Div(wscale.x, ps.x), Div(wscale.y, ps.y), Div(wscale.z, ps.z));
			}
			bool now = go.activeInHierarchy;
			if (go.IsLive && was != now)
			{
				if (now) Host.Activate(go); else Host.Deactivate(go);
			}
		}

		static float Div(float a, float b) { return b == 0f ? a : a / b; }

		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform found = null;
				foreach (Transform c in t.children)
					if (!c.go.destroyed && c.name == part) { found = c; break; }
				if (found == null) return null;
				t = found;
			}
			return t;
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = lpos + lrot * Vector3.Scale(lscale, p);
			return parentT == null ? v : parentT.TransformPoint(v);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = parentT == null ? p : parentT.InverseTransformPoint(p);
			v = Quaternion.Inverse(lrot) * (v - lpos);
			return new Vector3(Div(v.x, lscale.x), Div(v.y, lscale.y), Div(v.z, lscale.z));
		}

		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }
		public Vector3 InverseTransformDirection(Vector3 d) { return Quaternion.Inverse(rotation) * d; }

		public void Translate(Vector3 translation) { position += TransformDirection(translation); }

		public void Rotate(Vector3 eulerAngles) { Rotate(eulerAngles, Space.Self); }

		public void Rotate(Vector3 eulerAngles, Space relativeTo)
		{
			Quaternion q = Quaternion.Euler(eulerAngles);
			if (relativeTo == Space.Self) lrot = lrot * q;
			else rotation = q * rotation;
		}

		public void Rotate(float x, float y, float z, Space relativeTo) { Rotate(new Vector3(x, y, z), relativeTo); }

		public void Rotate(Vector3 axis, float angle, Space relativeTo)
		{
			if (relativeTo == Space.Self) lrot = lrot * Quaternion.AngleAxis(angle, axis);
			else rotation = Quaternion.AngleAxis(angle, axis) * rotation;
		}

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
		public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }

		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 d = worldPosition - position;
			if (d != Vector3.zero) rotation = Quaternion.LookRotation(d, worldUp);
		}
	}
}
