// Small working replacement of the iTween plug-in: only the members the game calls (Hash, MoveTo along a path, MoveBy, RotateBy, ValueTo).
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInOutQuad = 2, easeOutExpo = 16, easeInOutExpo = 17, linear = 21, easeInOutBack = 28 }
	/// <summary>
	/// Has no loop value, unlike iTween's LoopType, so a tween here can only play once or
	/// ping-pong.
	/// </summary>
	public enum LoopType { none = 0, pingPong = 2 }

	enum Kind { Path, MoveBy, RotateBy, Value }

	Kind kind;
	Hashtable args;
	EaseType ease;
	LoopType loop;
	float time, delay, wait, elapsed, last, from, to;
	bool reverse;
	Vector3 amount;
	Vector3[] points;

	public static Hashtable Hash(params object[] args)
	{
		Hashtable table = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	public static void MoveTo(GameObject target, Hashtable args)
	{
		iTween t = Launch(target, args, Kind.Path);
		// Only the path key is read, unlike iTween, whose MoveTo also accepts a single position or
		// x, y and z.
		object p = t.args["path"];
		Vector3[] path;
		if (p is Transform[])
		{
			Transform[] ts = (Transform[])p;
			path = new Vector3[ts.Length];
			for (int i = 0; i < ts.Length; i++) path[i] = ts[i].position;
		}
		else path = (Vector3[])p;
		if (!t.args.Contains("movetopath") || (bool)t.args["movetopath"])
		{
			Vector3[] withStart = new Vector3[path.Length + 1];
			withStart[0] = target.transform.position;
			Array.Copy(path, 0, withStart, 1, path.Length);
			path = withStart;
		}
		t.points = ControlPoints(path);
		if (t.args.Contains("speed")) t.time = PathLength(t.points) / Num(t.args, "speed", 1f);
	}

	public static void MoveBy(GameObject target, Hashtable args)
	{
		iTween t = Launch(target, args, Kind.MoveBy);
		t.amount = t.Amount();
	}

	// x, y and z count whole turns.
	public static void RotateBy(GameObject target, Hashtable args)
	{
		iTween t = Launch(target, args, Kind.RotateBy);
		t.amount = t.Amount() * 360f;
	}

	public static void ValueTo(GameObject target, Hashtable args)
	{
		iTween t = Launch(target, args, Kind.Value);
		t.from = Num(t.args, "from", 0f);
		t.to = Num(t.args, "to", 0f);
	}

	/// <summary>
	/// Keys not read here, such as onstart, islocal, orienttopath or ignoretimescale, have no
	/// effect in this stub, unlike iTween, which honours them.
	/// </summary>
	static iTween Launch(GameObject target, Hashtable raw, Kind kind)
	{
		Hashtable a = new Hashtable(StringComparer.OrdinalIgnoreCase);
		foreach (DictionaryEntry e in raw) a[e.Key.ToString()] = e.Value;
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = a;
		t.time = Num(a, "time", 1f);
		t.delay = t.wait = Num(a, "delay", 0f);
		t.ease = a.Contains("easetype") ? (EaseType)Parse(typeof(EaseType), a["easetype"]) : EaseType.easeOutExpo;
		t.loop = a.Contains("looptype") ? (LoopType)Parse(typeof(LoopType), a["looptype"]) : LoopType.none;
		return t;
	}

	static object Parse(Type type, object value)
	{
		if (value is string) return Enum.Parse(type, (string)value, true);
		return value.GetType() == type ? value : Enum.ToObject(type, Convert.ToInt32(value));
	}

	static float Num(Hashtable a, string key, float otherwise)
	{
		return a.Contains(key) ? Convert.ToSingle(a[key]) : otherwise;
	}

	Vector3 Amount()
	{
		if (args.Contains("amount")) return (Vector3)args["amount"];
		return new Vector3(Num(args, "x", 0f), Num(args, "y", 0f), Num(args, "z", 0f));
	}

	void Update()
	{
		if (wait > 0f)
		{
			wait -= Time.deltaTime;
			return;
		}
		elapsed += Time.deltaTime;
		float pct = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
		Apply(Ease(reverse ? 1f - pct : pct));
		if (pct < 1f) return;
		if (loop == LoopType.pingPong)
		{
			reverse = !reverse;
			elapsed = 0f;
			wait = delay;
			return;
		}
		Call("oncomplete", null);
		Destroy(this);
	}

	void Apply(float e)
	{
		switch (kind)
		{
			case Kind.Path: transform.position = Interp(points, e); break;
			case Kind.MoveBy: transform.Translate(amount * (e - last)); break;
			case Kind.RotateBy: transform.Rotate(amount * (e - last)); break;
			case Kind.Value: Call("onupdate", from + (to - from) * e); break;
		}
		last = e;
	}

	void Call(string key, object value)
	{
		if (!args.Contains(key)) return;
		GameObject receiver = args.Contains(key + "target") ? (GameObject)args[key + "target"] : gameObject;
		if (value == null && args.Contains(key + "params")) value = args[key + "params"];
		if (value == null) receiver.SendMessage((string)args[key], SendMessageOptions.DontRequireReceiver);
		else receiver.SendMessage((string)args[key], value, SendMessageOptions.DontRequireReceiver);
	}

	float Ease(float t)
	{
		float v = t * 2f;
		switch (ease)
		{
			case EaseType.easeInOutQuad:
				if (v < 1f) return 0.5f * v * v;
				v--;
				return -0.5f * (v * (v - 2f) - 1f);
			case EaseType.easeOutExpo:
				return 1f - MathF.Pow(2f, -10f * t);
			case EaseType.easeInOutExpo:
				if (v < 1f) return 0.5f * MathF.Pow(2f, 10f * (v - 1f));
				v--;
				return 0.5f * (2f - MathF.Pow(2f, -10f * v));
			case EaseType.easeInOutBack:
				float s = 1.70158f * 1.525f;
				if (v < 1f) return 0.5f * (v * v * ((s + 1f) * v - s));
				v -= 2f;
				return 0.5f * (v * v * ((s + 1f) * v + s) + 2f);
			default:
				return t;
		}
	}

	// Catmull-Rom control points: the path with one extra point at each end (a closed path wraps round).
	static Vector3[] ControlPoints(Vector3[] path)
	{
		if (path.Length == 1) path = new Vector3[] { path[0], path[0] };
		int n = path.Length;
		Vector3[] pts = new Vector3[n + 2];
		Array.Copy(path, 0, pts, 1, n);
		pts[0] = pts[1] + (pts[1] - pts[2]);
		pts[n + 1] = pts[n] + (pts[n] - pts[n - 1]);
		if (Vector3.Distance(pts[1], pts[n]) < 0.0001f)
		{
			pts[0] = pts[n - 1];
			pts[n + 1] = pts[2];
		}
		return pts;
	}

	static Vector3 Interp(Vector3[] pts, float t)
	{
		int sections = pts.Length - 3;
		int i = Math.Min((int)MathF.Floor(t * sections), sections - 1);
		i = Math.Max(i, 0);
		float u = t * sections - i;
		Vector3 a = pts[i], b = pts[i + 1], c = pts[i + 2], d = pts[i + 3];
		return 0.5f * ((-a + 3f * b - 3f * c + d) * (u * u * u) + (2f * a - 5f * b + 4f * c - d) * (u * u) + (-a + c) * u + 2f * b);
	}

	static float PathLength(Vector3[] pts)
	{
		float length = 0f;
		Vector3 prev = Interp(pts, 0f);
		int steps = (pts.Length - 2) * 20;
		for (int i = 1; i <= steps; i++)
		{
			Vector3 cur = Interp(pts, (float)i / steps);
			length += Vector3.Distance(prev, cur);
			prev = cur;
		}
		return length;
	}
}
