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
		Host.SceneLoaded += PlaceScene;
		new GameObject("Game").AddComponent<GameStart>();
		for (int i = 0; i < 300 && Find("login(Clone)") == null; i++)
			Host.Step();
		Frames(5);
	}

	// What the scenes hold that the game finds by name: the garage's car display, a race's camera and track gates.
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
		for (int i = 1; i <= 6; i++)
			new GameObject("track_trigger_" + i).transform.position = new Vector3(0, 0, 40 * i);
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

	// One typed command: click NAME, key KEYCODE, wait SECONDS, show, quit. False when the game should end.
	public static bool Command(string line)
	{
		string[] w = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		switch (w.Length == 0 ? "" : w[0])
		{
			case "click": Console.WriteLine(Click(w[1]) ? "clicked " + w[1] : "no active " + w[1]); break;
			case "key": Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1])); Frames(2); break;
			case "wait": Wait(float.Parse(w[1], System.Globalization.CultureInfo.InvariantCulture)); break;
			case "show": Console.Write(Show()); break;
			case "quit": return false;
			case "": break;
			default: Console.WriteLine("commands: click NAME, key KEYCODE, wait SECONDS, show, quit"); break;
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
