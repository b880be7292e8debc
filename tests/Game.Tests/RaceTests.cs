using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests
{
	ConfigManager cm;
	Lap lap;
	Item coin;

	// From the start to the ready screen of a level, buying its items, then its start button. The map scene
	// gets what it holds: the camera, six gates along the track, the start line and a coin.
	void Enter(int level, params string[] buy)
	{
		Play.Boot(StartTests.NewPrefs());
		cm = ConfigManager.GetInstance();
		cm.IsNewPlayer = 1;
		cm.FinishLevel = level - 1;
		cm.ShijiaNum = 4;
		cm.Money = 10000;
		Host.SceneLoaded += name =>
		{
			if (!name.StartsWith("map")) return;
			GameObject cam = new GameObject("Main Camera");
			cam.tag = "MainCamera";
			cam.AddComponent<Camera>();
			cam.AddComponent<CarCamera>();
			for (int i = 1; i <= 6; i++)
				new GameObject("track_trigger_" + i).transform.position = new Vector3(0, 0, 40 * i);
			lap = new GameObject("lap").AddComponent<Lap>();
			lap.finishObj = new GameObject("finish");
			lap.startObj = new GameObject("start");
			lap.lap1Obj = new GameObject("lap1");
			lap.lap2Obj = new GameObject("lap2");
			coin = new GameObject("coin").AddComponent<Item>();
			coin.type = 0;
			coin.gameObject.AddComponent<BoxCollider>();
			new GameObject("jinbi").transform.parent = coin.transform;
		};
		Assert.True(Play.Click("startBtn"));
		Assert.True(Shows("carport(Clone)"));
		Assert.True(Play.Click("pveBtn"));
		Assert.True(Play.Click("level(Clone)/l" + (level - 1) + "/btn"));
		Assert.True(Play.Click("level(Clone)/startBtn"));
		foreach (string b in buy)
			Assert.True(Play.Click("readymatch(Clone)/" + b + "/btn"));
		Assert.True(Play.Click("readymatch(Clone)/startBtn"));
		Console.WriteLine("SHOW " + Application.loadedLevelName + Play.Show());
		Assert.NotNull(Play.Find("load(Clone)"));
		Assert.True(Until(() => Match != null && Play.Find("match(Clone)") != null, 10));
	}

	static MatchControllderBase Match { get { return MatchControllderBase.instance; } }

	static bool Until(Func<bool> done, float seconds, float dt = 1f / 30f)
	{
		for (float t = 0; t < seconds && !done(); t += dt)
			Host.Step(dt);
		return done();
	}

	static bool Shows(string page, float seconds = 5)
	{
		bool shown = Until(() => Play.Find(page) != null, seconds);
		Play.Frames(2);
		return shown;
	}

	static void Go() { Assert.True(Until(() => Match.isStartMatch, 5)); }

	static string Label(string path) { return Play.Find(path).GetComponent<UILabel>().text; }

	static GameObject[] AI() { return Host.AllObjects().Where(o => o.name == "AI(Clone)" && o.activeSelf).ToArray(); }

	// A car crossing the start line (or any trigger) sends it the car's collider.
	static void Cross(Component trigger, Component car, int times = 1)
	{
		for (int i = 0; i < times; i++)
			trigger.SendMessage("OnTriggerEnter", car.GetComponent<CharacterController>());
	}

	// The settlement page after the result page, then back to the level list.
	void Settle(string result, string back, string outcome)
	{
		Assert.True(Shows(result));
		Assert.True(Play.Click(result + "/" + back));
		Assert.True(Shows("jiesuan(Clone)"));
		Assert.Equal(outcome, Label("jiesuan(Clone)/resultL"));
		Assert.True(Play.Click("jiesuan(Clone)/backBtn"));
		Assert.True(Shows("level(Clone)"));
		Assert.Equal("cheku", Application.loadedLevelName);
	}

	[Fact]
	public void EnterRaceBuildsTheGridFromTheBornPointsAndAppliesThePreRacePurchases()
	{
		Enter(1, "b1", "b5");
		Assert.Equal("map1", Application.loadedLevelName);
		Assert.IsType<LapMatchController>(Match);
		Assert.Same(Match, MatchManager.Instance.current);
		Assert.Null(Play.Find("load(Clone)"));
		GameObject player = Play.Find("Player(Clone)");
		Assert.Equal("Player", player.tag);
		Assert.NotNull(player.GetComponent<SkillController>());
		Assert.Same(player.GetComponent<Car>(), Camera.main.GetComponent<CarCamera>().car);
		Assert.Equal(7, AI().Length);
		Assert.All(AI(), a => Assert.NotNull(a.GetComponent<BrokeFly>()));
		Assert.All(AI(), a => Assert.NotNull(a.GetComponent<MatchInfo>()));

		float maxSpeed = Match.mycar.maxSpeed;
		Go();
		Assert.True(Match.mycar.m_bSpeedUp);
		Assert.Equal(maxSpeed * 1.1f, Match.mycar.maxSpeed, 3);
		Assert.False(GameFacadeManager.Instance.addSpeed || GameFacadeManager.Instance.skillSq1);
		Assert.Equal(10000 - 800 - 500, cm.Money);
	}

	[Fact]
	public void MatchFlowCountsDownRacesAndSettlesStarsAndTheNextLevel()
	{
		Enter(1);
		NewMatchUI hud = UIManager.GetInstance().getUI(PageType.match) as NewMatchUI;
		Play.Frames(3);
		Assert.False(Match.isStartMatch);
		Assert.True(hud.jishiObj.activeSelf);
		Assert.Equal("tuitusaiyouxizhong_3", hud.daojishiSP.spriteName);
		Assert.False(hud.skill1Btn.isEnabled);
		Go();
		Assert.False(hud.jishiObj.activeSelf);
		Assert.True(hud.skill1Btn.isEnabled);
		Play.Wait(2.5f);
		Assert.StartsWith("00:02", Label("match(Clone)/timeL"));
		Assert.NotEqual("0", Label("match(Clone)/kmL"));
		Assert.True(Match.mycar.transform.position.z > 5);

		Cross(lap, Match.mycar, 3);
		Assert.True(Until(() => Match.isEnd, 2));
		Assert.Null(Play.Find("victory(Clone)"));
		Assert.True(Shows("victory(Clone)"));
		Assert.Equal("第一名", Label("victory(Clone)/slL"));
		Assert.True(Play.Click("victory(Clone)/backbtn"));
		Assert.True(Shows("jiesuan(Clone)"));
		Assert.True((UIManager.GetInstance().getUI(PageType.jiesuan) as Jiesuan).starArr.All(s => s.startSP.gameObject.activeSelf));
		Assert.True(Play.Click("jiesuan(Clone)/backBtn"));
		Assert.True(Shows("level(Clone)"));
		Assert.Null(Play.Find("match(Clone)"));
		Assert.Equal(3, cm.getPrefsLevelStar(1));
		Assert.Equal(1, cm.FinishLevel);
		Assert.Equal(1, cm.FinishLapHistoryNum);
		Assert.False(Play.Find("level(Clone)/l1").GetComponent<NewLevelBtn>().IsLock);
	}

	[Fact]
	public void LapRaceCountsLapsAtTheStartLineAndRanksByLaps()
	{
		Enter(1);
		Go();
		Cross(lap, Match.mycar);
		Play.Frames(2);
		Assert.Equal(0, Match.mycar.finishLapNum);
		Assert.Equal("1/8", Label("match(Clone)/rankNumL"));
		Assert.Equal("1", Label("match(Clone)/quanNum1L"));
		Cross(lap, AI()[0].transform, 4);
		Play.Frames(2);
		Assert.Equal(2, MatchInfo.CurrentIdx);
		Assert.False(Match.isEnd);
		Cross(lap, Match.mycar, 2);
		Settle("victory(Clone)", "backbtn", "胜利");
		Assert.Equal(2, cm.getPrefsLevelStar(1));
	}
}
