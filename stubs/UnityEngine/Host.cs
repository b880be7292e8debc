// Part of the stand-in of Unity's engine for running the game's scripts outside Unity: the host-facing frame loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		class InvokeEntry { public MonoBehaviour mb; public string name; public float at; }

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly List<AsyncOperation> pendingOps = new List<AsyncOperation>();
		static readonly List<Action> nextFrame = new List<Action>();
		static readonly Dictionary<string, int> sceneIndex = new Dictionary<string, int>();
		static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();
		static string pendingScene, resourcesRoot, prefsPath;

		public static event Action<string> SceneLoaded;
		public static bool QuitRequested { get; internal set; }

		public static string ResourcesRoot
		{
			get { return resourcesRoot ?? (resourcesRoot = FindResourcesRoot()); }
			set { resourcesRoot = value; Resources.ClearCache(); }
		}

		public static string PlayerPrefsPath
		{
			get { return prefsPath; }
			set { prefsPath = value; PlayerPrefs.Load(value); }
		}

		static string FindResourcesRoot()
		{
			foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
				for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
				{
					string p = Path.Combine(d.FullName, "src", "Assets", "Resources");
					if (Directory.Exists(p)) return p;
				}
			return Path.Combine("src", "Assets", "Resources");
		}

		public static void Reset()
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroyQueue.Clear();
			pendingOps.Clear();
			nextFrame.Clear();
			pendingScene = null;
			SceneLoaded = null;
			QuitRequested = false;
			prefsPath = null;
			PlayerPrefs.Load(null);
			Resources.ClearCache();
			Time.Reset();
			Input.Reset();
			Physics.Reset();
			Application.loadedLevelName = "login";
			AndroidJavaObject.BillingPaid = false;
		}

		public static void Step(float deltaTime = 1f / 30f)
		{
			Time.Advance(deltaTime);
			Input.BeginFrame();
			if (pendingScene != null) SwitchScene();
			Action[] queued = nextFrame.ToArray();
			nextFrame.Clear();
			foreach (Action a in queued) a();
			List<MonoBehaviour> live = LiveBehaviours();
			RunStarts(live);
			// FixedUpdate runs exactly once per Step, whatever deltaTime is; Unity runs it zero or
			// more times per frame, according to its fixed timestep.
			RunPhase(live, "FixedUpdate");
			RunPhase(live, "Update");
			RunCoroutines();
			RunInvokes();
			RunPhase(live, "LateUpdate");
			// Trigger messages are sent after LateUpdate here; Unity sends them in the physics
			// step that follows FixedUpdate.
			Physics.SendTriggers();
			// OnGUI is called once per Step; Unity may call it several times per frame, once for
			// each GUI event.
			RunPhase(live, "OnGUI");
			foreach (var p in destroyQueue.ToArray())
			{
				if (p.Value > Time.time) continue;
				destroyQueue.Remove(p);
				if (p.Key) DestroyNow(p.Key);
			}
			Input.EndFrame();
		}

		public static void Run(float seconds, float deltaTime = 1f / 30f)
		{
			int n = (int)Math.Ceiling(seconds / deltaTime - 1e-4);
			for (int i = 0; i < n; i++) Step(deltaTime);
		}

		public static List<GameObject> AllObjects()
		{
			var list = new List<GameObject>(objects.Count);
			foreach (GameObject go in objects) if (!go.destroyed) list.Add(go);
			return list;
		}

		public static void PressKey(KeyCode key) { Input.pressed.Add(key); }
		public static void SetKey(KeyCode key, bool held) { if (held) Input.held.Add(key); else Input.held.Remove(key); }
		public static void SetAxis(string name, float v) { Input.axes[name] = v; }
		public static void SetAcceleration(Vector3 a) { Input.accel = a; }
		public static void SetTouches(params Touch[] touches) { Input.touchList = touches ?? new Touch[0]; }

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static void OnNextFrame(Action a) { nextFrame.Add(a); }

		internal static void LoadScene(string name, AsyncOperation op)
		{
			pendingScene = name;
			pendingOps.Add(op);
		}

		internal static int SceneIndex(string name)
		{
			if (!sceneIndex.TryGetValue(name, out int i)) sceneIndex[name] = i = name == "login" ? 0 : sceneIndex.Count + 1;
			return i;
		}

		static void SwitchScene()
		{
			string name = pendingScene;
			pendingScene = null;
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
			Application.loadedLevelName = name;
			try { SceneLoaded?.Invoke(name); }
			catch (Exception e) { Debug.LogException(e); }
			int level = SceneIndex(name);
			foreach (MonoBehaviour mb in LiveBehaviours())
			{
				MethodInfo m = FindMethod(mb.GetType(), "OnLevelWasLoaded", level, true);
				if (m != null && Alive(mb)) Call(mb, m, m.GetParameters().Length == 1 ? new object[] { level } : null);
			}
			foreach (AsyncOperation op in pendingOps) op.done = true;
			pendingOps.Clear();
		}

		static bool Alive(MonoBehaviour mb) { return !mb.destroyed && mb.enabledLive && !mb.go.destroyed; }

		static List<MonoBehaviour> LiveBehaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is MonoBehaviour mb && mb.enabledLive) list.Add(mb);
			return list;
		}

		static void RunStarts(List<MonoBehaviour> live)
		{
			foreach (MonoBehaviour mb in live)
			{
				if (mb.started || !Alive(mb)) continue;
				mb.started = true;
				if (CallMagic(mb, "Start") is IEnumerator e) StartCoroutine(mb, e, "Start");
			}
		}

		static void RunPhase(List<MonoBehaviour> live, string name)
		{
			foreach (MonoBehaviour mb in live)
				if (mb.started && Alive(mb)) CallMagic(mb, name);
		}

		// Awake (once) and OnEnable for a component that is on a live, active object.
		internal static void Wake(Component c)
		{
			if (!(c is MonoBehaviour mb) || mb.destroyed) return;
			if (!mb.awoken)
			{
				mb.awoken = true;
				CallMagic(mb, "Awake");
			}
			if (mb.enabledValue && !mb.enabledLive && !mb.destroyed && mb.go.activeInHierarchy)
			{
				mb.enabledLive = true;
				CallMagic(mb, "OnEnable");
			}
		}

		internal static void Activate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
				if (go.activeInHierarchy) Wake(c);
			foreach (Transform t in go.transform.children.ToArray())
				if (t.gameObject.activeSelf && t.gameObject.activeInHierarchy) Activate(t.gameObject);
		}

		internal static void Deactivate(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour mb)) continue;
				StopCoroutines(mb, x => true);
				CancelInvokes(mb, null);
				if (mb.enabledLive) { mb.enabledLive = false; CallMagic(mb, "OnDisable"); }
			}
			foreach (Transform t in go.transform.children.ToArray())
				if (t.gameObject.activeSelf) Deactivate(t.gameObject);
		}

		internal static void SetEnabledLive(MonoBehaviour mb, bool on)
		{
			if (on && !mb.enabledLive) { mb.enabledLive = true; CallMagic(mb, "OnEnable"); }
			else if (!on && mb.enabledLive) { mb.enabledLive = false; CallMagic(mb, "OnDisable"); }
		}

		internal static void ScheduleDestroy(Object obj, float at)
		{
			destroyQueue.Add(new KeyValuePair<Object, float>(obj, at));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				Transform p = go.transform.parent;
				DestroyTree(go);
				if (p != null) p.children.Remove(go.transform);
			}
			else if (obj is Transform t) DestroyNow(t.gameObject);
			else if (obj is Component c)
			{
				DestroyComponent(c);
				c.go.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Transform t in go.transform.children.ToArray()) DestroyTree(t.gameObject);
			foreach (Component c in go.components.ToArray()) DestroyComponent(c);
			go.destroyed = true;
			objects.Remove(go);
		}

		static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour mb && !mb.destroyed)
			{
				StopCoroutines(mb, x => true);
				CancelInvokes(mb, null);
				if (mb.enabledLive) { mb.enabledLive = false; CallMagic(mb, "OnDisable"); }
				if (mb.awoken) CallMagic(mb, "OnDestroy");
			}
			c.destroyed = true;
		}

		// The most-derived method of that name fitting the argument (any access level).
		internal static MethodInfo FindMethod(Type t, string name, object arg, bool hasArg)
		{
			if (!methodCache.TryGetValue((t, name), out MethodInfo[] all))
			{
				var list = new List<MethodInfo>();
				for (Type b = t; b != null && b != typeof(object); b = b.BaseType)
					foreach (MethodInfo m in b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) list.Add(m);
				methodCache[(t, name)] = all = list.ToArray();
			}
			foreach (MethodInfo m in all)
			{
				ParameterInfo[] ps = m.GetParameters();
				if (ps.Length == 0) return m;
				if (!hasArg) { if (ps[0].HasDefaultValue) return m; continue; }
				Type pt = ps[0].ParameterType;
				if (arg == null ? !pt.IsValueType : pt.IsInstanceOfType(arg) || (arg is IConvertible && pt.IsPrimitive)) return m;
			}
			return null;
		}

		internal static object Call(object target, MethodInfo m, object[] args)
		{
			ParameterInfo[] ps = m.GetParameters();
			try
			{
				if (ps.Length == 1)
				{
					object a = args != null && args.Length > 0 ? args[0] : ps[0].DefaultValue;
					if (a != null && !ps[0].ParameterType.IsInstanceOfType(a)) a = Convert.ChangeType(a, ps[0].ParameterType);
					args = new[] { a };
				}
				else args = null;
				return m.Invoke(target, args);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (Exception e) { Debug.LogException(e); }
			return null;
		}

		static object CallMagic(MonoBehaviour mb, string name)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, null, false);
			return m == null ? null : Call(mb, m, null);
		}

		internal static void SendMessage(GameObject go, string name, object value, bool hasArg, SendMessageOptions options)
		{
			if (go.destroyed || !go.activeInHierarchy) return;
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				if (c.destroyed) continue;
				MethodInfo m = FindMethod(c.GetType(), name, value, hasArg);
				if (m == null) continue;
				received = true;
				Call(c, m, hasArg ? new[] { value } : null);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string name)
		{
			if (routine == null) return null;
			if (mb.destroyed || !mb.go.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = mb, methodName = name, routine = routine };
			c.stack.Push(routine);
			coroutines.Add(c);
			c.Advance();
			if (c.done) coroutines.Remove(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour mb, Predicate<Coroutine> match)
		{
			foreach (Coroutine c in coroutines.ToArray())
				if (c.owner == (object)mb && match(c)) { c.done = true; coroutines.Remove(c); }
		}

		static void RunCoroutines()
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done) continue;
				if (c.owner.destroyed || !c.owner.go.activeInHierarchy) { c.done = true; coroutines.Remove(c); continue; }
				if (c.lastFrame == Time.frameCount || !c.Ready()) continue;
				c.Advance();
				if (c.done) coroutines.Remove(c);
			}
		}

		internal static void AddInvoke(MonoBehaviour mb, string name, float time)
		{
			invokes.Add(new InvokeEntry { mb = mb, name = name, at = Time.time + time });
		}

		internal static void CancelInvokes(MonoBehaviour mb, string name)
		{
			invokes.RemoveAll(e => e.mb == (object)mb && (name == null || e.name == name));
		}

		internal static bool IsInvoking(MonoBehaviour mb, string name)
		{
			return invokes.Exists(e => e.mb == (object)mb && (name == null || e.name == name));
		}

		static void RunInvokes()
		{
			foreach (InvokeEntry e in invokes.ToArray())
			{
				if (!invokes.Contains(e) || Time.time < e.at) continue;
				invokes.Remove(e);
				if (e.mb.destroyed) continue;
				MethodInfo m = FindMethod(e.mb.GetType(), e.name, null, false);
				if (m == null) Debug.LogError("Trying to Invoke method: " + e.mb.GetType().Name + "." + e.name + " couldn't be called.");
				else Call(e.mb, m, null);
			}
		}
	}
}
