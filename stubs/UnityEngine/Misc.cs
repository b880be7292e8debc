// Part of the stand-in of Unity's engine for running the game's scripts outside Unity: Time, Debug, Input, Application, Screen.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		static float scale = 1f;
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static int frameCount { get; private set; }
		public static float timeScale { get { return scale; } set { scale = value < 0f ? 0f : value; } }

		internal static void Advance(float dt)
		{
			deltaTime = dt * scale;
			time += deltaTime;
			realtimeSinceStartup += dt;
			frameCount++;
		}

		internal static void Reset()
		{
			scale = 1f;
			time = deltaTime = realtimeSinceStartup = 0f;
			frameCount = 0;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		/// <summary>
		/// Only prints a line, unlike Unity, where Debug.Break pauses the editor.
		/// </summary>
		public static void Break() { Console.WriteLine("Debug.Break"); }

		public static void LogException(Exception e)
		{
			string where = e.StackTrace == null ? "" : " | " + e.StackTrace.Split('\n')[0].Trim();
			Console.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message + where);
		}
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		LeftShift = 304, Menu = 319,
		Mouse0 = 323, Mouse1, Mouse2
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), held = new HashSet<KeyCode>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static Vector3 accel;
		internal static Touch[] touchList = new Touch[0];
		static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>(), now = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();

		internal static void BeginFrame()
		{
			now = new HashSet<KeyCode>(held);
			now.UnionWith(pressed);
			down = new HashSet<KeyCode>(now);
			down.ExceptWith(before);
			down.UnionWith(pressed);
			up = new HashSet<KeyCode>(before);
			up.ExceptWith(now);
			pressed.Clear();
		}

		internal static void EndFrame() { before = now; }

		internal static void Reset()
		{
			pressed.Clear(); held.Clear(); axes.Clear(); down.Clear(); up.Clear(); now.Clear(); before.Clear();
			accel = Vector3.zero;
			touchList = new Touch[0];
		}

		public static bool GetKey(KeyCode key) { return now.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }
		public static Vector3 acceleration { get { return accel; } }
		public static int touchCount { get { return touchList.Length; } }
		public static Touch[] touches { get { return touchList; } }
		public static Touch GetTouch(int index) { return touchList[index]; }
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "login";
		public static int loadedLevel { get { return Host.SceneIndex(loadedLevelName); } }
		/// <summary>
		/// isEditor is always false and platform always Android in this stub, unlike Unity, which
		/// reports where it actually runs.
		/// </summary>
		public static bool isEditor { get { return false; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			var op = new AsyncOperation();
			Host.LoadScene(levelName, op);
			return op;
		}

		public static void LoadLevel(string levelName) { Host.LoadScene(levelName, new AsyncOperation()); }

		public static void Quit() { Console.WriteLine("Application.Quit"); Host.QuitRequested = true; }

		/// <summary>
		/// Only prints the URL, unlike Unity, which opens it in the system's browser or handler.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("Application.OpenURL " + url); }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720 here, unlike Unity, which reports the current screen or window
		/// size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public static class SystemInfo
	{
		/// <summary>
		/// A fixed string on every run, unlike Unity, which returns an identifier of the device.
		/// </summary>
		public static string deviceUniqueIdentifier { get { return "0f3c9a1e5b7d4c2a8e6f1b3d5a7c9e20"; } }
	}
}
