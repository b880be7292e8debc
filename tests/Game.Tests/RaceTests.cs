/*
 * Plays each race mode from end to end. Enter or EnterPvp boots a returning player with 10000
 * gold, walks the menus into a race and waits for the match controller and HUD. Go gets past the
 * pre-race offer and waits for the countdown. Cross fakes trigger hits by sending OnTriggerEnter
 * with a car's CharacterController, and Settle walks the result and settlement pages back to the
 * level list. The lap, coin and brick fields are built by a SceneLoaded handler whenever a map
 * scene loads, so they refer to the current race only after Enter. The assertions read the match
 * controller, HUD labels and ConfigManager's saved progress.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Steps;

public class RaceTests
{
	/// <summary>
	/// Set by Garage and read by every test afterwards.
	/// </summary>
	ConfigManager cm;
	Lap lap;
	/// <summary>
	/// Built fresh for each map: coin is an Item of type 0 and brick an Item of type 2, and each
	/// has a BoxCollider.
	/// </summary>
	Item coin, brick;

	// From the start to the garage. The map scene also holds the start line and a coin.
	void Garage(int finished)
	{
		Steps.Boot();
		cm = ConfigManager.GetInstance();
		cm.IsNewPlayer = 1;
		// The number of levels already won; Enter passes level - 1 so that the requested level is
		// the next one open.
		cm.FinishLevel = finished;
		// The test-drive test lowers this to 0 to bring up the test-drive race after a loss.
		cm.ShijiaNum = 4;
		cm.Money = 10000;
		HandTrack();
		Host.SceneLoaded += name =>
		{
			// Only scenes whose names start with "map" get the fake track objects.
			if (!name.StartsWith("map")) return;
			// The Lap gets all four line objects assigned before any crossing is sent to it.
			lap = new GameObject("lap").AddComponent<Lap>();
			lap.finishObj = new GameObject("finish");
			lap.startObj = new GameObject("start");
			lap.lap1Obj = new GameObject("lap1");
			lap.lap2Obj = new GameObject("lap2");
			coin = new GameObject("coin").AddComponent<Item>();
			coin.type = 0;
			coin.gameObject.AddComponent<BoxCollider>();
			// Each item gets a named child object under it.
			new GameObject("jinbi").transform.parent = coin.transform;
			brick = new GameObject("brick").AddComponent<Item>();
			brick.type = 2;
			brick.gameObject.AddComponent<BoxCollider>();
			new GameObject("y_danqi").transform.parent = brick.transform;
		};
		Assert.True(Play.Click("startBtn"));
		Assert.True(Shows("carport(Clone)"));
	}

	// The level list, the level, the ready screen with its items bought, and its start button.
	void Enter(int level, params string[] buy)
	{
		Garage(level - 1);
		Assert.True(Play.Click("pveBtn"));
		// The level list shows six buttons per chapter, so level 7 picks "l0" and level 3 picks
		// "l2".
		Assert.True(Play.Click("level(Clone)/l" + (level - 1) % 6 + "/btn"));
		Assert.True(Play.Click("level(Clone)/startBtn"));
		foreach (string b in buy)
			Assert.True(Play.Click("readymatch(Clone)/" + b + "/btn"));
		// Start is sent as OnClick; the load page must show at once.
		Play.Find("readymatch(Clone)/startBtn").SendMessage("OnClick");
		Assert.NotNull(Play.Find("load(Clone)"));
		// Waits up to 10 s for both the controller and the HUD page.
		Assert.True(Until(() => Match != null && Play.Find("match(Clone)") != null, 10));
	}

	// A challenge from the PvP page.
	void EnterPvp()
	{
		Garage(0);
		// Gives tili for the challenge, then jumps straight to the PvP page through the facade.
		cm.Tili = 5;
		GameFacadeManager.Instance.nextPage(GameState.jinjiUI);
		Play.Frames(2);
		Assert.True(Play.Click("jinjiroleItem1/tiaozhanBtn"));
		Start();
		Assert.True(Until(() => Match != null && Play.Find("match(Clone)") != null, 10));
	}

	static void Start() { Assert.True(Play.Click("readymatch(Clone)/startBtn")); }

	static MatchControllderBase Match { get { return MatchControllderBase.instance; } }

	/// <summary>
	/// Two extra frames after the page appears let it finish its setup before the caller reads
	/// labels.
	/// </summary>
	static bool Shows(string page, float seconds = 5)
	{
		bool shown = Until(() => Play.Find(page) != null, seconds);
		Play.Frames(2);
		return shown;
	}

	// The pre-race offer's start ends the prepare (PvP and a resume after a pause have no offer), then the countdown.
	static void Go()
	{
		if (!Match.isPrepare)
			StartFromOffer(5);
		Assert.True(Until(() => Match.isStartMatch, 5));
		NoThunder();
	}

	static string Label(string path) { return Play.Find(path).GetComponent<UILabel>().text; }

	/// <summary>
	/// Only active AI clones are counted, so removed cars drop out of the count.
	/// </summary>
	static GameObject[] AI() { return Host.AllObjects().Where(o => o.name == "AI(Clone)" && o.activeSelf).ToArray(); }

	// A car crossing the start line (or any trigger) sends it the car's collider.
	static void Cross(Component trigger, Component car, int times = 1)
	{
		// Each repeat is a separate crossing; three crossings of lap count as three passes of the
		// start line.
		for (int i = 0; i < times; i++)
			trigger.SendMessage("OnTriggerEnter", car.GetComponent<CharacterController>());
	}

	// The settlement page after the result page, then back to the level list.
	void Settle(string result, string back, string outcome)
	{
		// result and back name the result page and its button, because win and loss pages name
		// their back buttons differently.
		Assert.True(Shows(result));
		Assert.True(Play.Click(result + "/" + back));
		Assert.True(Shows("jiesuan(Clone)"));
		Assert.Equal(outcome, Label("jiesuan(Clone)/resultL"));
		Assert.True(Play.Click("jiesuan(Clone)/backBtn"));
		Assert.True(Shows("level(Clone)"));
		// The settlement back button reloads the garage scene, cheku, with the level list open.
		Assert.Equal("cheku", Application.loadedLevelName);
	}

	[Fact]
	public void EnterRaceBuildsTheGridFromTheBornPointsAndAppliesThePreRacePurchases()
	{
		// b1 is the speed boost and b5 the other ready-screen purchase.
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

		// the pre-race offer: thunder fired at the start and a shield for the whole race
		Assert.True(Shows("wangzhesq(Clone)"));
		// Both offer buttons are bought here.
		Assert.True(Play.Click("wangzhesq(Clone)/skill2btn"));
		Assert.True(Play.Click("wangzhesq(Clone)/skill3Btn"));
		float maxSpeed = Match.mycar.maxSpeed;
		Go();
		Play.Frames(1);
		Assert.True(Match.mycar.m_bSpeedUp);
		// The ready-screen boost raises top speed by 10%; a maxSpeed of 100 becomes 110.
		Assert.Equal(maxSpeed * 1.1f, Match.mycar.maxSpeed, 3);
		// The ready-screen flags are cleared once the race uses them.
		Assert.False(GameFacadeManager.Instance.addSpeed || GameFacadeManager.Instance.skillSq1 || GameFacadeManager.Instance.skillSq2);
		Assert.Contains(UnityEngine.Object.FindObjectsOfType(typeof(DualMissileCrtl)).Cast<DualMissileCrtl>(), m => m.source == Match.mycar);
		Assert.True(Match.mycar.isPower);
		Assert.Equal(2, SkillManager.awayShiled);
		// 800 and 500 at the ready screen plus 1000 for each offer button leaves 6700.
		Assert.Equal(10000 - 800 - 500 - 1000 - 1000, cm.Money);
	}

	[Fact]
	public void MatchFlowCountsDownRacesAndSettlesStarsAndTheNextLevel()
	{
		Enter(1);
		NewMatchUI hud = UIManager.GetInstance().getUI(PageType.match) as NewMatchUI;
		// the prepare waits on the pre-race offer; its start button begins the countdown
		Assert.True(Shows("wangzhesq(Clone)"));
		Play.Wait(1);
		// After a second the race has neither started preparing nor begun the countdown, so it is
		// waiting on the offer.
		Assert.False(Match.isPrepare || NewMatchUI.isJishi);
		Assert.True(Play.Click("wangzhesq(Clone)/startBtn"));
		Assert.Null(Play.Find("wangzhesq(Clone)"));
		Assert.False(Match.isStartMatch);
		Assert.True(hud.jishiObj.activeSelf);
		// The countdown sprite starts at its "_3" frame, and skill buttons stay disabled until the
		// start.
		Assert.Equal("tuitusaiyouxizhong_3", hud.daojishiSP.spriteName);
		Assert.False(hud.skill1Btn.isEnabled);
		Go();
		Assert.False(hud.jishiObj.activeSelf);
		Assert.True(hud.skill1Btn.isEnabled);
		Play.Wait(2.5f);
		Assert.StartsWith("00:02", Label("match(Clone)/timeL"));
		Assert.NotEqual("0", Label("match(Clone)/kmL"));
		Assert.True(Match.mycar.transform.position.z > 5);

		// The first crossing starts lap 1 and the next two finish the race, so three crossings win
		// level 1.
		Cross(lap, Match.mycar, 3);
		Assert.True(Until(() => Match.isEnd, 2));
		// The victory page appears a moment after the race ends, not in the same frame.
		Assert.Null(Play.Find("victory(Clone)"));
		Assert.True(Shows("victory(Clone)"));
		Assert.Equal("第一名", Label("victory(Clone)/slL"));
		Assert.True(Play.Click("victory(Clone)/backbtn"));
		Assert.True(Shows("jiesuan(Clone)"));
		Assert.True((UIManager.GetInstance().getUI(PageType.jiesuan) as Jiesuan).starArr.All(s => s.startSP.gameObject.activeSelf));
		Assert.True(Play.Click("jiesuan(Clone)/backBtn"));
		Assert.True(Shows("level(Clone)"));
		Assert.Null(Play.Find("match(Clone)"));
		// First place gives 3 stars, records the level as finished, counts one lap race and opens
		// level 2.
		Assert.Equal(3, cm.getPrefsLevelStar(1));
		Assert.Equal(1, cm.FinishLevel);
		Assert.Equal(1, cm.FinishLapHistoryNum);
		Assert.True(Play.Click("level(Clone)/l1/btn"));
		Assert.True(Play.Click("level(Clone)/startBtn"));
		Assert.True(Shows("readymatch(Clone)"));
	}

	[Fact]
	public void LapRaceCountsLapsAtTheStartLineAndRanksByLaps()
	{
		Enter(1);
		Go();
		Cross(lap, Match.mycar);
		Play.Frames(2);
		Assert.Equal(0, Match.mycar.finishLapNum);
		// After one crossing the player leads, "1/8", and is on lap "1".
		Assert.Equal("1/8", Label("match(Clone)/rankNumL"));
		Assert.Equal("1", Label("match(Clone)/quanNum1L"));
		// One AI crosses four times and gets ahead, so the player drops to second.
		Cross(lap, AI()[0].transform, 4);
		Play.Frames(2);
		Assert.Equal(2, MatchInfo.CurrentIdx);
		Assert.False(Match.isEnd);
		Cross(lap, Match.mycar, 2);
		Settle("victory(Clone)", "backbtn", "胜利");
		// Finishing second instead of first gives 2 stars.
		Assert.Equal(2, cm.getPrefsLevelStar(1));
	}

	[Fact]
	public void KillRaceCountsCarsRammedWithTheBoostAndStarsByKills()
	{
		Enter(2);
		cm.CurrItem1 = 3;
		(UIManager.GetInstance().getUI(PageType.match) as NewMatchUI).resetItem();
		Go();
		// The boost uses one item1, taking it from 3 to 2.
		Assert.True(Play.Click("match(Clone)/skill1Btn"));
		Assert.True(Match.mycar.m_bSpeedUp);
		Assert.Equal(2, cm.CurrItem1);
		// Sending the player's collider to an AI car while boosting counts as ramming it.
		Cross(AI()[0].transform, Match.mycar);
		Cross(AI()[1].transform, Match.mycar);
		Play.Frames(2);
		Assert.Equal(2, Match.Killcarnum);
		Assert.Equal("2", Label("match(Clone)/quanNum2L"));
		// The kill race runs on its clock for up to 95 s.
		Assert.True(Until(() => Match.isEnd, 95, 0.1f));
		Settle("victory(Clone)", "backbtn", "胜利");
		Assert.Equal(2, cm.getPrefsLevelStar(2));
		// Two rams give 2 stars and add 2 to the lifetime count.
		Assert.Equal(2, cm.FinishBrokecarHistoryNum);
	}

	[Fact]
	public void TimedRacesGetStarsByTimeAndLapsAddTime()
	{
		// time race: the clock runs down, a time brick adds 10 s, finishing inside the 3-star time gives 3 stars
		Enter(3);
		Assert.IsType<TimeMatchController>(Match);
		Go();
		Play.Wait(11.5f);
		Assert.StartsWith("02:18", Label("match(Clone)/timeL"));
		Cross(brick, Match.mycar);
		Play.Frames(2);
		// The brick adds 10 to limitT, making it 150, and moves the displayed clock from 02:18 to
		// 02:28.
		Assert.Equal(150, Match.limitT);
		Assert.False(Match.isEnd);
		Assert.StartsWith("02:28", Label("match(Clone)/timeL"));
		Cross(lap, Match.mycar, 3);
		Settle("victory(Clone)", "backbtn", "胜利");
		Assert.Equal(3, cm.getPrefsLevelStar(3));

		Enter(6);
		Assert.IsType<PaokuMatchManager>(Match);
		Go();
		Play.Wait(2);
		// Two crossings are enough to finish this level.
		Cross(lap, Match.mycar, 2);
		Settle("victory(Clone)", "backbtn", "胜利");
		Assert.Equal(3, cm.getPrefsLevelStar(6));
		Assert.Equal(6, cm.FinishLevel);
		// Winning level 6 finishes all six levels and counts one run of this mode.
		Assert.Equal(1, cm.FinishPaokuHistoryNum);

		Enter(7);
		Assert.IsType<AddTimeMatchController>(Match);
		Go();
		Cross(lap, Match.mycar);
		Play.Frames(2);
		// Each lap crossing adds 30 s, so the 40 s limit becomes 70.
		Assert.Equal(40 + 30, Match.limitT);
		Assert.Equal("+30", Label("match(Clone)/killcarL"));
		Cross(lap, Match.mycar, 3);
		Settle("victory(Clone)", "backbtn", "胜利");
		Assert.Equal(3, cm.getPrefsLevelStar(7));
	}

	[Fact]
	public void SkillsHitTheCarTheyReachAndShieldsKeepToTheirCarAndLevel()
	{
		Enter(1);
		cm.CurrItem2 = 1;
		cm.CurrItem3 = 1;
		(UIManager.GetInstance().getUI(PageType.match) as NewMatchUI).resetItem();
		Go();
		// thunder: a coin beside the car ahead does not hide the car from the missile
		Transform ahead = AI()[0].transform;
		// The car ahead and the coin are moved to the same point, 5 units in front of the player.
		ahead.position = coin.transform.position = Match.mycar.transform.position + Match.mycar.transform.forward * 5;
		Assert.True(Play.Click("match(Clone)/skill3Btn"));
		Play.Frames(1);
		// The thunder hit shows as an explosion child on the car ahead.
		Assert.NotNull(ahead.Find("baozha(Clone)"));

		// a missile stops the car it touches
		SkillManager.createSkill(SkillType.Misslile, Match.mycar);
		Play.Frames(1);
		CarBase hit = AI()[1].GetComponent<CarBase>();
		Assert.NotEqual(0, hit.speed);
		// The missile's trigger receives the target car's collider, and that car's speed drops to
		// 0.
		Cross(UnityEngine.Object.FindObjectOfType(typeof(Missle)) as Missle, hit);
		Assert.Equal(0, hit.speed);

		// the player's shield opens after an AI car's and lasts its level's time (level 1: 4 s)
		CarBase rival = AI()[2].GetComponent<CarBase>();
		// The AI car's shield goes up first, and the player's does not cancel it.
		SkillManager.createSkill(SkillType.Shield, rival);
		Play.Frames(1);
		Assert.True(Play.Click("match(Clone)/skill2Btn"));
		Play.Frames(1);
		Assert.True(Match.mycar.isPower && rival.isPower);
		// The level-1 shield lasts 4 s, so it is gone after 4.5 s.
		Play.Wait(4.5f);
		Assert.False(Match.mycar.isPower);
	}

	[Fact]
	public void GoldRaceCountsCoinsUntilTheTimeIsUpAndPaysThem()
	{
		Enter(4);
		// The gold race has no AI cars.
		Assert.Empty(AI());
		Go();
		Cross(lap, Match.mycar);
		Cross(coin, Match.mycar, 3);
		Assert.Equal("3", Label("match(Clone)/coinNumL"));
		Assert.True(Until(() => Match.isEnd, 65, 0.1f));
		Settle("victory(Clone)", "backbtn", "胜利");
		// Three coins pay 3 gold on top of the 10000.
		Assert.Equal(10003, cm.Money);
		Assert.Equal(3, cm.getPrefsLevelStar(4));
	}

	[Fact]
	public void EliminationRemovesTheLastCarAtEachIntervalUntilOneIsLeft()
	{
		Enter(5);
		Go();
		Cross(lap, Match.mycar);
		// The first elimination comes within 16 s and leaves 5 cars: the player and 4 AI.
		Assert.True(Until(() => Match.getCarNum() == 5, 16));
		Assert.Equal(4, AI().Length);
		Assert.Equal("第6名被淘汰", Label("match(Clone)/tipL"));
		Assert.True(Until(() => Match.isEnd, 65, 0.1f));
		// Eliminations continue until only the player is left.
		Assert.Equal(1, Match.getCarNum());
		Settle("victory(Clone)", "backbtn", "胜利");
		Assert.Equal(3, cm.getPrefsLevelStar(5));
		Assert.Equal(1, cm.FinishTaotaiHistoryNum);
	}

	[Fact]
	public void PauseMenuResumesThroughTheCountdownRestartsAndQuits()
	{
		Enter(1);
		Go();
		Assert.True(Play.Click("match(Clone)/stopBtn"));
		Assert.True(Shows("matchsz(Clone)"));
		// The pause menu stops time.
		Assert.Equal(0, Time.timeScale);
		Assert.True(Play.Click("matchsz(Clone)/musicBtn"));
		Assert.True(Play.Click("matchsz(Clone)/yinxiaoBtn"));
		Assert.Equal(1, PlayerPrefs.GetInt("IsCloseAudio"));
		Assert.Equal(1, PlayerPrefs.GetInt("IsCloseYinxiao"));
		// Resuming goes back through the countdown, so the race is not started yet, and Go has to
		// wait for it again.
		Assert.True(Play.Click("matchsz(Clone)/cBtn"));
		Assert.False(Match.isStartMatch);
		Assert.Equal(1, Time.timeScale);
		Go();

		MatchControllderBase first = Match;
		Assert.True(Play.Click("match(Clone)/stopBtn"));
		Assert.True(Shows("matchsz(Clone)"));
		// Restart asks for confirmation on the zhanting page and then builds a new match
		// controller.
		Assert.True(Play.Click("matchsz(Clone)/startBtn"));
		Assert.True(Shows("zhanting(Clone)"));
		Assert.True(Play.Click("zhanting(Clone)/qdtn"));
		Assert.True(Until(() => Match != first && Match != null && Play.Find("match(Clone)") != null, 10));
		Go();

		Assert.True(Play.Click("match(Clone)/stopBtn"));
		Assert.True(Shows("matchsz(Clone)"));
		// Giving up returns to the garage with normal time and only the garage pages open.
		Assert.True(Play.Click("matchsz(Clone)/fqBtn"));
		Assert.True(Until(() => Application.loadedLevelName == "cheku" && Play.Find("carport(Clone)") != null, 5));
		Assert.Equal("pages: carport(Clone) top(Clone)", Play.Show().Split('\n')[0]);
		Assert.Equal(1, Time.timeScale);
		Assert.True(Play.Click("pveBtn"));
		Assert.True(Shows("level(Clone)"));
	}

	[Fact]
	public void LapAndEliminationLossesGoToTheFailPageAndSaveNothing()
	{
		Enter(1);
		Go();
		// Three AI cars finish four crossings each, so the player ends fourth.
		foreach (GameObject ai in AI().Take(3))
			Cross(lap, ai.transform, 4);
		Cross(lap, Match.mycar, 3);
		Assert.True(Until(() => Match.isEnd, 2));
		Assert.Equal(4, MatchInfo.CurrentIdx);
		Settle("fail(Clone)", "backBtn", "失败");
		Assert.Equal(0, cm.getPrefsLevelStar(1));
		// A loss saves neither stars nor progress.
		Assert.Equal(0, cm.FinishLevel);

		Enter(5);
		Go();
		Cross(lap, Match.mycar);
		foreach (GameObject ai in AI())
			Cross(lap, ai.transform, 2);
		Assert.True(Until(() => Match.isEnd, 16));
		Assert.False(Match.isSuccess);
		Assert.True(Shows("fail(Clone)"));
		Assert.Equal("淘汰", Label("fail(Clone)/lostL"));
		// FinishLevel stays at the 4 that Enter(5) set.
		Assert.Equal(4, cm.FinishLevel);
	}

	[Fact]
	public void TimedLossesOfferAContinueThatResumesTheRace()
	{
		// paid in gold: 30 s more, then the offer comes back at the next loss
		Enter(3);
		Go();
		Cross(lap, Match.mycar);
		Assert.True(Until(() => Match.isEnd, 155, 0.1f));
		Assert.True(Shows("jiayou(Clone)"));
		// The continue offer adds 30 s for 2000 gold, leaving 8000.
		Assert.Equal("30", Label("jiayou(Clone)/timeL"));
		Assert.Equal("2000", Label("jiayou(Clone)/btnL"));
		Assert.True(Play.Click("jiayou(Clone)/jixuBtn"));
		Assert.Equal(8000, cm.Money);
		Assert.Null(Play.Find("jiayou(Clone)"));
		Play.Wait(1);
		Assert.True(Match.isStartMatch && !Match.isEnd);
		// One second after resuming, the clock shows about 28 s of the 30 s added.
		Assert.StartsWith("00:28", Label("match(Clone)/timeL"));
		Assert.True(Until(() => Match.isEnd, 30, 0.1f));
		Assert.True(Shows("jiayou(Clone)"));
		// Closing the second offer goes to the fail page without progress.
		Assert.True(Play.Click("jiayou(Clone)/closebtn"));
		Settle("fail(Clone)", "backBtn", "失败");
		Assert.Equal(2, cm.FinishLevel);

		// not enough gold: the top-up offer, unpaid, ends on the fail page
		Enter(2);
		Go();
		Assert.True(Until(() => Match.isEnd, 95, 0.1f));
		Assert.True(Shows("jiayou(Clone)"));
		// Negating the gold, -10000 after the new Garage, leaves too little for any price.
		cm.Money = -cm.Money;
		Assert.True(Play.Click("jiayou(Clone)/jixuBtn"));
		Assert.True(Play.Click("goumaidef(Clone)/confirmBtn"));
		// The top-up confirm fails payment and the race stays ended.
		Assert.Equal("支付失败", (UIManager.GetInstance().getUI(PageType.tip2) as Tip2UI).nameL.text);
		Assert.True(Match.isEnd);
		Settle("fail(Clone)", "backBtn", "失败");

		// a run finished past its one-star time is lost
		Enter(6);
		Go();
		// After 125 s the finish is past the one-star time, so it gets the continue offer and no
		// stars.
		Play.Wait(125);
		Cross(lap, Match.mycar, 2);
		Assert.True(Shows("jiayou(Clone)"));
		Assert.Equal(0, cm.getPrefsLevelStar(6));
	}

	[Fact]
	public void PvpRaceIsWonByFinishingFirstAndLostWhenTheOpponentDoes()
	{
		EnterPvp();
		// Strengthening the current car to level 1 gives the 1% coin bonus on the win.
		cm.setCarLevel(cm.Idx, 1);
		Assert.Equal("map6", Application.loadedLevelName);
		Assert.IsType<PvpMatchControler>(Match);
		// A PvP race has only two cars: the player and the opponent.
		Assert.Equal(2, Host.AllObjects().Count(o => o.name.EndsWith("(Clone)") && o.GetComponent<CarBase>() != null));
		Go();
		Cross(lap, Match.mycar, 2);
		Assert.True(Shows("pvpvictory(Clone)"));
		// the win pays 1500 for a C car, with the upgrade's 1% coin bonus that its label shows
		Assert.Equal("+1515(1%)", Play.Find("pvpvictory(Clone)").GetComponent<PvpSuccessUI>().coinL.text);
		// 10000 plus 1500 plus 1% of 1500 equals 11515.
		Assert.Equal(11515, cm.Money);
		Assert.True(Play.Click("pvpvictory(Clone)/confirmBtn"));
		Assert.True(Shows("pvp(Clone)"));

		EnterPvp();
		Go();
		// The opponent finishes first, so the revenge page shows, then the fail page.
		Cross(lap, (Match as PvpMatchControler).enemy, 2);
		Assert.True(Shows("fuchou(Clone)"));
		Assert.True(Play.Click("fuchou(Clone)/closeBtn"));
		Assert.True(Shows("pvpfail(Clone)"));
		// The loss pays 50 on the new Garage's 10000.
		Assert.Equal(10050, cm.Money);
	}

	[Fact]
	public void TestDriveFromTheFailPageEndsOnThatCarsPackAndTheNextRaceIsInTheOwnCar()
	{
		Enter(1);
		// With ShijiaNum at 0, the fail page's back button starts a test drive.
		cm.ShijiaNum = 0;
		Go();
		foreach (GameObject ai in AI().Take(3))
			Cross(lap, ai.transform, 4);
		Cross(lap, Match.mycar, 3);
		Assert.True(Shows("fail(Clone)"));
		MatchControllderBase lost = Match;
		Assert.True(Play.Click("fail(Clone)/backBtn"));
		Assert.True(Until(() => Match != lost && Match != null && Play.Find("match(Clone)") != null, 10));
		Go();
		// The test drive uses car 2's model.
		Assert.Equal(cm.carsConfig.GetCfg(2).model + "(Clone)", Match.mycar.carbody.name);
		Cross(lap, Match.mycar, 3);
		Assert.True(Shows("shijia1(Clone)"));
		// The pack offer shown at the end is for car 2, and its payment fails, so car 2 stays
		// locked.
		Assert.Equal(2, (UIManager.GetInstance().getUI(PageType.shijia1) as BuyShijiaUI).N);
		Assert.True(Play.Click("shijia1(Clone)/confirmBtn"));
		Assert.Equal("支付失败", (UIManager.GetInstance().getUI(PageType.tip2) as Tip2UI).nameL.text);
		Assert.False(cm.isUnlockCar(2));
		Settle("victory(Clone)", "backbtn", "胜利");

		MatchControllderBase drive = Match;
		Assert.True(Play.Click("level(Clone)/l0/btn"));
		Assert.True(Play.Click("level(Clone)/startBtn"));
		Start();
		Assert.True(Until(() => Match != drive && Match != null && Play.Find("match(Clone)") != null, 10));
		Go();
		// The next race is back in the selected car at its level-0 speed, and no second test-drive
		// offer appears.
		Assert.Equal(cm.carsConfig.GetCfg((uint)cm.Idx).model + "(Clone)", Match.mycar.carbody.name);
		Assert.Equal((float)cm.qianghuasConfig.GetCfg(cm.Idx, 0).speed, Match.mycar.maxSpeed);
		Assert.Null(Play.Find("shijia2(Clone)"));
	}
}
