using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

// The host's part: boots the game's start on the engine stand-in, runs frames, clicks, and lists what is shown.
public static class Play
{
	public static void Boot(string prefsPath)
	{
		Host.Reset();
		Host.PlayerPrefsPath = prefsPath;
		// Subscribed before the game starts, so the first scene it loads already gets its camera,
		// gates and roads.
		Host.SceneLoaded += PlaceScene;
		new GameObject("Game").AddComponent<GameStart>();
		// At most 300 frames waiting for the login page; Boot goes on either way.
		for (int i = 0; i < 300 && Find("login(Clone)") == null; i++)
			Host.Step();
		Frames(5);
	}

	// A race scene's track round the grid that the born-point view places (the player at the origin, heading +z): gates
	// track_trigger_1..8 (x, z, heading) at the corners and middles of a rectangle of straights that turns right at each
	// corner, the first just past the start line; the start line and one each of the track objects (views) on the first
	// straight; road boxes on layer Road under the four straights (x, z, width, length), 24 wide and overlapping at the
	// corners, their tops below the cars, so the infield is off the road.
	static readonly float[,] gates = { { 0, 10, 0 }, { 0, 180, 45 }, { 50, 180, 90 }, { 100, 180, 135 }, { 100, 70, 180 }, { 100, -40, 225 }, { 50, -40, 270 }, { 0, -40, 315 } };
	/// <summary>
	/// Worked numbers: the first box (z 70, length 244) spans z -52..192, past the gates at z -40
	/// and 180 by 12; the cross boxes (124 wide) span x -12..112, over both side roads.
	/// </summary>
	static readonly float[,] roads = { { 0, 70, 24, 244 }, { 50, 180, 124, 24 }, { 100, 70, 24, 244 }, { 50, -40, 124, 24 } };
	public static readonly string[] track = { "lap", "coin", "box", "brick", "speedboard", "piaoyi", "bomb" };
	/// <summary>
	/// One z per entry of track, in the same order and of the same length; "lap" at 5 lies before
	/// the first gate at z 10.
	/// </summary>
	static readonly float[] trackZ = { 5, 30, 45, 60, 75, 90, 105 };

	// What the scenes hold that the game finds by name: the garage's car display; a race's camera and track.
	static void PlaceScene(string scene)
	{
		if (scene == "cheku")
			new GameObject("CarPort");
		if (!scene.StartsWith("map"))
			return;
		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		cam.AddComponent<CarCamera>();
		for (int i = 0; i < gates.GetLength(0); i++)
		{
			Transform gate = new GameObject("track_trigger_" + (i + 1)).transform;
			gate.position = new Vector3(gates[i, 0], 0, gates[i, 1]);
			gate.eulerAngles = new Vector3(0, gates[i, 2], 0);
		}
		for (int i = 0; i < roads.GetLength(0); i++)
		{
			GameObject road = new GameObject("road");
			road.layer = LayerMask.NameToLayer("Road");
			// Centre y -3 and height 2 put each road's top at y -2, under the gates and objects at
			// y 0.
			road.transform.position = new Vector3(roads[i, 0], -3, roads[i, 1]);
			road.AddComponent<BoxCollider>().size = new Vector3(roads[i, 2], 2, roads[i, 3]);
		}
		for (int i = 0; i < track.Length; i++)
			UnityEngine.Object.Instantiate(Resources.Load("itemPrefab/" + track[i]), new Vector3(0, 0, trackZ[i]), Quaternion.identity);
	}

	public static void Frames(int n)
	{
		for (int i = 0; i < n; i++)
			Host.Step();
	}

	public static void Wait(float seconds) { Host.Run(seconds); }

	// The active object of that name, the newest first; "a/b" is an object b below one named a.
	public static GameObject Find(string name)
	{
		string[] parts = name.Split('/');
		return Host.AllObjects().Where(go => go.activeInHierarchy && go.name == parts[parts.Length - 1] && Below(go.transform.parent, parts, parts.Length - 2)).LastOrDefault();
	}

	/// <summary>
	/// Matches parts[i], parts[i-1], ... going up from t, passing over ancestors that match
	/// nothing: "a/b" also finds b two levels below a. With one part i starts at -1, so any parent
	/// fits.
	/// </summary>
	static bool Below(Transform t, string[] parts, int i)
	{
		for (; i >= 0 && t != null; t = t.parent)
			if (t.name == parts[i]) i--;
		return i < 0;
	}

	// The OnClick message to the object, skipped while its button is disabled.
	public static bool Click(string name)
	{
		GameObject go = Find(name);
		UIButton button = go == null ? null : go.GetComponent<UIButton>();
		if (go == null || (button != null && !button.isEnabled))
			return false;
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		Frames(2);
		return true;
	}

	public static string Show()
	{
		StringBuilder sb = new StringBuilder("pages:");
		foreach (GameObject go in Host.AllObjects().Where(go => go.activeInHierarchy && go.GetComponent<UIBase>() != null && go.GetComponent<UIBase>().isOpen))
			sb.Append(' ').Append(go.name);
		sb.AppendLine();
		foreach (GameObject go in Host.AllObjects().Where(go => go.activeInHierarchy && go.GetComponent<UILabel>() != null))
			sb.Append("  ").Append(go.name).Append(": ").AppendLine(go.GetComponent<UILabel>().text);
		return sb.ToString();
	}

	// Holds a touch on the left or right half of the screen for that long.
	public static void Hold(bool left, float seconds)
	{
		Host.SetTouches(new Touch { position = new Vector2(left ? Screen.width / 4 : Screen.width * 3 / 4, Screen.height / 2), phase = TouchPhase.Stationary });
		Wait(seconds);
		// No touches afterwards, so the hold ends when the wait does.
		Host.SetTouches();
	}

	// What typing into an input field leaves in its label.
	public static bool Type(string label, string text)
	{
		GameObject go = Find(label);
		if (go == null || go.GetComponent<UILabel>() == null)
			return false;
		go.GetComponent<UILabel>().text = text;
		return true;
	}

	/// <summary>
	/// Invariant culture, so "0.5" reads the same on any locale; a non-number throws.
	/// </summary>
	static float Num(string s) { return float.Parse(s, System.Globalization.CultureInfo.InvariantCulture); }

	// One typed command: click NAME, key KEYCODE, touch left|right SECONDS, tilt X, type NAME TEXT, wait SECONDS,
	// show, quit. False when the game should end.
	public static bool Command(string line)
	{
		string[] w = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		// The rest splits once more: "type name hello world" gives a = {"name", "hello world"}, so
		// typed text may hold spaces.
		string[] a = w.Length > 1 ? w[1].Split(new[] { ' ' }, 2) : new string[0];
		switch (w.Length == 0 ? "" : w[0])
		{
			case "click" when w.Length > 1: Console.WriteLine(Click(w[1]) ? "clicked " + w[1] : "no active " + w[1]); break;
			case "key" when w.Length > 1: Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); Frames(2); break;
			case "touch" when a.Length > 1: Hold(a[0] == "left", Num(a[1])); break;
			case "tilt" when w.Length > 1: Host.SetAcceleration(new Vector3(Num(w[1]), 0, 0)); break;
			case "type" when w.Length > 1: Console.WriteLine(Type(a[0], a.Length > 1 ? a[1] : "") ? "typed " + w[1] : "no active " + a[0]); break;
			case "wait" when w.Length > 1: Wait(Num(w[1])); break;
			case "show": Console.Write(Show()); break;
			case "quit": return false;
			case "": break;
			default: Console.WriteLine("commands: click NAME, key KEYCODE, touch left|right SECONDS, tilt X, type NAME TEXT, wait SECONDS, show, quit"); break;
		}
		Frames(3);
		return !Host.QuitRequested;
	}

	public static void Main(string[] args)
	{
		Boot(args.Length > 0 ? args[0] : "play.prefs");
		string line;
		while ((line = Console.ReadLine()) != null && Command(line)) { }
	}
}
