using System;
using System.IO;
using UnityEngine;
using Xunit;

// Steps the tests share: a fresh start of the game, and frames until something holds.
static class Steps
{
	// The start on a new (or the given) PlayerPrefs file; the achievements an earlier start finished in this
	// process are forgotten, as a new process would.
	public static void Boot(string prefs = null)
	{
		ConfigManager.finishDayDict.Clear();
		ConfigManager.finishHistoryDict.Clear();
		Play.Boot(prefs ?? Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs"));
	}

	// For tests that send the track's triggers by hand: the example's start line and track objects stay out of the way.
	public static void HandTrack()
	{
		Host.SceneLoaded += name =>
		{
			if (name.StartsWith("map"))
				foreach (string t in Play.track)
					GameObject.Find(t + "(Clone)").SetActive(false);
		};
	}

	// A race's prepare ends with the pre-race offer's start button, once the offer has started.
	public static void StartFromOffer(float seconds)
	{
		Assert.True(Until(() => Play.Find("wangzhesq(Clone)") != null, seconds));
		Play.Frames(1);
		Assert.True(Play.Click("wangzhesq(Clone)/startBtn"));
	}

	// AI cars fire thunder at the player at random; tests that follow the player's car keep them from firing.
	public static void NoThunder()
	{
		foreach (AIDriver a in UnityEngine.Object.FindObjectsOfType(typeof(AIDriver)))
			a.daodagailv = 0;
	}

	public static bool Until(Func<bool> done, float seconds = 5, float dt = 1f / 30f)
	{
		for (float t = 0; t < seconds && !done(); t += dt)
			Host.Step(dt);
		return done();
	}
}
