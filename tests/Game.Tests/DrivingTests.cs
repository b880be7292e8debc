using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Steps;

public class DrivingTests
{
	/// <summary>
	/// Set by Enter; cm is the ConfigManager singleton, so values written to it here, such as item
	/// counts and money, are the ones the game code reads.
	/// </summary>
	ConfigManager cm;
	/// <summary>
	/// The player's car of the running match, taken from Match.mycar only once the match has
	/// started.
	/// </summary>
	Car car;

	/// <summary>
	/// Read afresh each time, so it gives whichever match controller is current; it is null before
	/// a match exists, which is why the wait in Enter checks that first.
	/// </summary>
	static MatchControllderBase Match { get { return MatchControllderBase.instance; } }

	// Boots, picks the level in the level list (or, for 0, a PvP opponent) and presses start on the ready screen.
	void Enter(int level)
	{
		Steps.Boot();
		cm = ConfigManager.GetInstance();
		cm.IsNewPlayer = 1;
		cm.FinishLevel = Math.Max(level - 1, 0);
		// 1 - x swaps 0 and 1; the HUD test expects one use of each skill to bring its count to 0.
		cm.CurrItem1 = 1 - cm.CurrItem1;
		cm.CurrItem2 = 1 - cm.CurrItem2;
		cm.CurrItem3 = 1 - cm.CurrItem3;
		HandTrack();
		Assert.True(Play.Click("startBtn"));
		// Unlike the later waits, this result is not asserted; a timeout here shows up as a failed
		// click on the next step instead.
		Until(() => Play.Find("carport(Clone)") != null, 10);
		// Level 0 takes the PvP path through the jinjiUI page, with Tili set before that page
		// opens.
		if (level == 0)
		{
			cm.Tili = 5;
			GameFacadeManager.Instance.nextPage(GameState.jinjiUI);
			Play.Frames(2);
			Assert.True(Play.Click("jinjiroleItem1/tiaozhanBtn"));
		}
		else
		{
			Assert.True(Play.Click("pveBtn"));
			// Buttons are numbered from zero, so level 1 clicks l0/btn and level 5 clicks l4/btn.
			Assert.True(Play.Click("level(Clone)/l" + (level - 1) + "/btn"));
			Assert.True(Play.Click("level(Clone)/startBtn"));
		}
		Assert.True(Play.Click("readymatch(Clone)/startBtn"));
		if (level != 0)
			StartFromOffer(10);
		Assert.True(Until(() => Match != null && Match.isStartMatch, 10));
		NoThunder();
		car = Match.mycar;
	}

	// right after the car, taken off the road, is put back on the gate
	void AfterReset()
	{
		// z = -500 leaves the car with no road under it; within one second it must be stopped and
		// put on the gate at (0, 0, 10), which later steps also use as a known place, speed and
		// heading.
		car.transform.position = new Vector3(0, 0, -500);
		Assert.True(Until(() => car.speed == 0 && car.transform.position == new Vector3(0, 0, 10), 1));
	}

	static T Place<T>(string name = "zone") where T : Component
	{
		// The new object is a root with no parent; each call makes a separate zone, so a test can
		// hold several at once.
		return new GameObject(name).AddComponent<T>();
	}

	void Touch(Component zone, Component who = null)
	{
		// who defaults to the player car; its CharacterController is passed as the argument a real
		// trigger contact would carry.
		zone.SendMessage("OnTriggerEnter", (who ?? car).GetComponent<CharacterController>());
	}

	static AIDriver[] AI() { return UnityEngine.Object.FindObjectsOfType(typeof(AIDriver)).Cast<AIDriver>().ToArray(); }

	[Fact]
	public void PlayerCarAcceleratesSteersAndIsPutBackOnTheTrack()
	{
		Enter(1);
		Assert.Equal("car0(Clone)", car.carbody.name);
		Assert.Equal((float)cm.qianghuasConfig.GetCfg(0, 0).speed, car.maxSpeed);
		Assert.Equal(InputType.Touch, car.type);
		Play.Frames(6);
		Assert.True(car.speed > 0);
		Assert.True(car.transform.position.z > 0);
		// short trips off the road, each under half a second, do not add up to a reset
		car.transform.position = new Vector3(0, 0, 100);
		// Two trips of 0.35 s, with a frame back on the road between them, add up to 0.7 s off the
		// road, yet neither alone reaches the half second.
		for (int i = 0; i < 2; i++)
		{
			car.transform.position = new Vector3(-40, 0, car.transform.position.z);
			Play.Wait(0.35f);
			car.transform.position = new Vector3(0, 0, car.transform.position.z);
			Play.Frames(1);
		}
		Assert.True(car.transform.position.z > 100);
		// no road under the car: after half a second it is put back on the last gate, stopped
		AfterReset();
		Assert.Equal(0, car.transform.eulerAngles.y);
		// One touch at x = Screen.width, the right edge, must give full steering: slideSpeed 1
		// and, after three frames, a yaw between 1 and 90 degrees from the 0 left by the reset.
		Host.SetTouches(new Touch { position = new Vector2(Screen.width, 0) });
		Play.Frames(3);
		Assert.Equal(1, car.slideSpeed);
		Assert.InRange(car.transform.eulerAngles.y, 1, 90);
		Assert.True(car.speed > 0);
	}

	[Fact]
	public void DriftStartsInDriftZonesEndsOnReleaseAndLongDriftsBoost()
	{
		Enter(1);
		Piaoyi zone = Place<Piaoyi>();
		// The finger is down before the zone is touched, so the release below is what must end the
		// drift.
		Host.SetTouches(new Touch());
		Play.Frames(1);
		Touch(zone);
		Assert.True(car.isDrift);
		// A five-frame drift ends without a boost while the 0.6 s drift below ends with SpeedUp at
		// speedDriftAdd, so the boost threshold lies between the two.
		Play.Frames(5);
		Host.SetTouches();
		Play.Frames(1);
		Assert.False(car.isDrift);
		Assert.False(car.SpeedUp);

		Host.SetTouches(new Touch());
		Touch(zone);
		Play.Wait(0.6f);
		Assert.True(car.isDrift);
		Host.SetTouches();
		Play.Frames(1);
		Assert.False(car.isDrift);
		Assert.True(car.SpeedUp);
		Assert.Equal(GameFacadeManager.speedDriftAdd, car.speedUpAdd);

		// tilt: analog steering; a small tilt ends the drift
		car.type = InputType.Acceleration;
		GameFacadeManager.Instance.isTouch = false;
		// A sideways tilt of 0.4 must read as slideSpeed 0.8, twice the tilt, to three decimals;
		// dropping it to 0.1 below ends the drift with no release.
		Host.SetAcceleration(new Vector3(0.4f, 0, 0));
		Play.Frames(1);
		Assert.Equal(0.8f, car.slideSpeed, 3);
		Touch(zone);
		Play.Frames(2);
		Assert.True(car.isDrift);
		Host.SetAcceleration(new Vector3(0.1f, 0, 0));
		Play.Frames(1);
		Assert.False(car.isDrift);

		// driving the wrong way: no drift in the zone
		AfterReset();
		// Yaw 180 points the car back toward the start; one frame later nixing must be set, and
		// the zone then starts no drift.
		car.transform.eulerAngles = new Vector3(0, 180, 0);
		Play.Frames(1);
		Assert.True(car.nixing);
		Touch(zone);
		Assert.False(car.isDrift);
	}

	[Fact]
	public void SpeedBoardsBoostAndJumpBombsStopOrResetTheCar()
	{
		Enter(1);
		int boards = cm.FinishSpeedBoardHistoryNum;
		Touch(Place<SpeedBoard>());
		Assert.True(car.SpeedUp);
		Assert.Equal(1.6f, car.speedUpAdd);
		Assert.Equal(boards + 1, cm.FinishSpeedBoardHistoryNum);
		Play.Wait(1.6f);
		Assert.False(car.SpeedUp);

		SpeedBoard jump = Place<SpeedBoard>();
		// type 2 turns the same component into a jump instead of a boost.
		jump.type = 2;
		Touch(jump);
		Play.Frames(2);
		Assert.True(car.isJump);
		Assert.True(car.transform.position.y > 0);
		Assert.True(Until(() => !car.isJump, 3));
		Assert.Equal(0, car.transform.position.y);
		// the same jump at twice the frame rate goes as high
		float[] top = new float[2];
		// Pass 0 steps time by 1/30 s and pass 1 by 1/60 s; top[i] is written inside the predicate
		// while Until runs, before the loop moves i on, and the two peaks must agree within 10
		// percent.
		for (int i = 0; i < 2; i++)
		{
			Touch(jump);
			Assert.True(Until(() => { top[i] = Mathf.Max(top[i], car.transform.position.y); return !car.isJump; }, 3, 1f / (30 + 30 * i)));
		}
		Assert.InRange(top[1], top[0] * 0.9f, top[0] * 1.1f);

		Play.Wait(0.3f);
		BombBucket bomb = Place<BombBucket>();
		Touch(bomb);
		Assert.Equal(0, car.speed);
		Assert.True(CarCamera.Instance.bShakeByHit);
		Play.Frames(1);
		Assert.True(bomb == null);

		car.transform.position = new Vector3(3, 0, 90);
		BombBucket reset = Place<BombBucket>();
		// type 1 makes the bomb a reset: from (3, 0, 90) the car goes straight back to the gate at
		// (0, 0, 10).
		reset.type = 1;
		Touch(reset);
		Assert.Equal(new Vector3(0, 0, 10), car.transform.position);
	}

	[Fact]
	public void AICarsDriveTowardTheGates()
	{
		Enter(1);
		AIDriver[] ai = AI();
		Assert.Equal(7, ai.Length);
		Assert.All(ai, a => Assert.NotNull(a.GetComponent<BrokeFly>()));
		Assert.All(ai, a => Assert.NotNull(a.matchInfo));
		// on the player's scale: the first level's cars are no faster than the player's first car
		Assert.All(ai, a => Assert.InRange(a.maxSpeed, car.maxSpeed * 0.8f, car.maxSpeed));
		Assert.All(ai, a => Assert.InRange(a.AccSpeed, car.AccSpeed * 0.8f, car.AccSpeed));
		// The car on the grid at x = 5, z = 0 is the one expected to use aicarsConfig entry 2.
		AIDriver right = ai.First(a => a.transform.position.x == 5 && a.transform.position.z == 0);
		Assert.Equal((float)cm.aicarsConfig.GetCfg(2).maxspeed, right.maxSpeed);
		Play.Wait(2.5f);
		Assert.True(right.speed > 0);
		Assert.True(right.transform.position.z > 0);
		// it steers toward the next gate in the middle of the track
		Assert.True(right.transform.eulerAngles.y > 180);
		Assert.True(right.transform.position.x < 5);
		// now and then an AI car boosts with its own skill level's values
		Assert.True(Until(() => ai.Any(a => a.SpeedUp), 20));
		AIDriver boost = ai.First(a => a.SpeedUp);
		// skillLevel is a comma-separated list whose first entry picks the skill level; a power of
		// 30 there would give speedUpAdd 3.
		Assert.Equal(GameFacadeManager.Instance.getSkillItem(SkillType.SpeedUp, int.Parse(boost.aiconfig.skillLevel.Split(',')[0])).power / 10f, boost.speedUpAdd);
	}

	[Fact]
	public void PvpOpponentIsSetUpFromItsConfigAndDrives()
	{
		Enter(0);
		AIDriver enemy = (Match as PvpMatchControler).enemy;
		PvpConfig cfg = cm.pvpsConfig.GetCfg(MatchManager.pvpCarID);
		Assert.Same(cfg, enemy.pvpaiconfig);
		Assert.Equal((float)cfg.maxspeed, enemy.maxSpeed);
		// cartype counts from 1, so cartype 1 selects carsConfig entry 0, and the body is named
		// after that entry's model plus (Clone).
		Assert.Equal(cm.carsConfig.GetCfg((uint)(cfg.cartype - 1)).model + "(Clone)", enemy.carbody.name);
		Assert.NotNull(enemy.GetComponent<BrokeFly>());
		Assert.Equal(new Vector3(-5, 0, 0), enemy.transform.position);
		Play.Wait(1);
		Assert.True(enemy.transform.position.z > 0);
	}

	[Fact]
	public void AICarsBehindThePlayerCatchUpAndSlowDownWhenAhead()
	{
		Enter(5);
		// First throws if no AI car at level 5 has hero set, so the test fails at this step in
		// that case.
		AIDriver hero = AI().First(a => a.hero != 0);
		float max = hero.maxSpeed;
		// the player a lap ahead of every AI car
		car.finishLapNum = 1;
		Play.Wait(2);
		Assert.Equal(max, hero.maxSpeed);
		Play.Wait(2);
		Assert.Equal(max * 1.2f, hero.maxSpeed, 3);
		// Lap 2 puts the hero a lap ahead of the player; its raised speed must start falling
		// within 0.5 s and be back exactly at the original value within 3 s.
		hero.finishLapNum = 2;
		Play.Wait(0.5f);
		Assert.True(hero.maxSpeed < max * 1.2f);
		Assert.True(Until(() => hero.maxSpeed == max, 3));
	}

	[Fact]
	public void HudSkillButtonsSpendItemsAndTheRaceShopSellsMore()
	{
		Enter(1);
		NewMatchUI hud = UIManager.GetInstance().getUI(PageType.match) as NewMatchUI;
		// Each skill button spends one item; after the first, the label shows + instead of a
		// count.
		Assert.True(Play.Click("match(Clone)/skill1Btn"));
		Assert.True(car.SpeedUp);
		Assert.Equal(0, cm.CurrItem1);
		Assert.Equal("+", hud.item1L.text);
		Assert.True(Play.Click("match(Clone)/skill2Btn"));
		Assert.True(car.isPower);
		Assert.Equal(0, cm.CurrItem2);
		Assert.True(Play.Click("match(Clone)/skill3Btn"));
		Assert.Equal(0, cm.CurrItem3);
		// Single requires exactly one missile fired by the player car, and it must start more than
		// 5 units ahead of it.
		DualMissileCrtl missile = UnityEngine.Object.FindObjectsOfType(typeof(DualMissileCrtl)).Cast<DualMissileCrtl>().Single(m => m.source == car);
		Assert.True(missile.transform.position.z > car.transform.position.z + 5);

		// the kill banner closes itself
		hud.openKillLab("摧毁车数:", "1");
		Assert.True(hud.killrootobj.activeSelf);
		Play.Wait(1.1f);
		Assert.False(hud.killrootobj.activeSelf);

		// none left: the button opens the race shop, which is paid once
		cm.Money = 100000;
		int money = cm.Money;
		Assert.True(Play.Click("match(Clone)/skill3Btn"));
		DaojuUI shop = UIManager.GetInstance().getUI(PageType.daoju) as DaojuUI;
		Assert.True(shop.isOpen);
		// Opening the shop sets timeScale to 0 and confirming sets it back to 1; the price is read
		// from the shop's own label, and one purchase makes item 3 and its HUD label 10.
		Assert.Equal(0f, Time.timeScale);
		int price = int.Parse(shop.countL.text);
		Assert.True(price > 0);
		Assert.True(Play.Click("daoju(Clone)/confirmBtn"));
		Assert.Equal(money - price, cm.Money);
		Assert.Equal(10, cm.CurrItem3);
		Assert.Equal("10", hud.item3L.text);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void ItemBoxesGiveASkillAndCoinsCount()
	{
		Enter(1);
		int boxes = cm.FinishTreasureHistoryNum;
		Item box = Place<Item>();
		new GameObject("f_dj01").transform.parent = box.transform;
		box.gameObject.AddComponent<BoxCollider>();
		// A frame passes before the touch so the new box has run its first update.
		Play.Frames(1);
		Touch(box);
		Assert.Equal(boxes + 1, cm.FinishTreasureHistoryNum);
		Assert.True(car.eatEffect.activeSelf);
		Assert.False(box.transform.Find("f_dj01").gameObject.activeSelf);
		Play.Wait(2.1f);
		Assert.True(box.transform.Find("f_dj01").gameObject.activeSelf);
		Assert.False(car.eatEffect.activeSelf);

		// boxes give each of the three skills: speed-up at the player's skill level, shield, thunder
		for (int i = 0; i < 30; i++)
		{
			Item more = Place<Item>();
			new GameObject("f_dj01").transform.parent = more.transform;
			more.gameObject.AddComponent<BoxCollider>();
			Play.Frames(1);
			Touch(more);
		}
		// The thirty boxes touched above must between them have given all three outcomes for these
		// asserts to hold.
		Assert.True(car.SpeedUp);
		Assert.Equal(GameFacadeManager.Instance.getSkillItem(SkillType.SpeedUp).power / 10f, car.speedUpAdd);
		Assert.True(car.isPower);
		Assert.Contains(UnityEngine.Object.FindObjectsOfType(typeof(DualMissileCrtl)).Cast<DualMissileCrtl>(), m => m.source == car);

		Item coin = Place<Item>();
		// type 0 makes the box a coin with a jinbi child; one coin sets coinNum and the HUD label
		// to 1.
		coin.type = 0;
		new GameObject("jinbi").transform.parent = coin.transform;
		coin.gameObject.AddComponent<BoxCollider>();
		Play.Frames(1);
		Touch(coin);
		Assert.Equal(1, Match.coinNum);
		Assert.Equal("1", (UIManager.GetInstance().getUI(PageType.match) as NewMatchUI).coinNumL.text);
	}

	[Fact]
	public void CameraFollowsTheCarWithHitAndBoostEffects()
	{
		Enter(1);
		Transform cam = CarCamera.Instance.transform;
		Play.Frames(1);
		Assert.True(cam.position.z < car.transform.position.z);
		Assert.True(cam.position.y > car.transform.position.y);
		Play.Wait(2);
		// subCarSpeed(0, 1) breaks the car; up to 5 s are allowed for it to recover before the
		// normal camera distance is measured.
		car.subCarSpeed(0, 1);
		Assert.True(car.isBrokeCar);
		Assert.True(Until(() => !car.isBrokeCar, 5));
		float near = Vector3.Distance(cam.position, car.transform.position);
		// A boost of 3 for 1.5 s must pull the camera more than 0.5 further back within one
		// second, and after the boost it must come back to within 0.2 of the earlier distance.
		car.StartSpeedUp(3, 1.5f);
		Play.Wait(1);
		Assert.True(Vector3.Distance(cam.position, car.transform.position) > near + 0.5f);
		// after the boost it comes back
		Assert.True(Until(() => !car.SpeedUp && Vector3.Distance(cam.position, car.transform.position) < near + 0.2f, 8));
		// AI brake lights are switched off
		Assert.Equal(Color.black, AI()[0].cc.obj.renderer.material.GetColor("_Color"));
	}

	[Fact]
	public void GarageCameraIntroPathAndEffectsRun()
	{
		Steps.Boot();
		ConfigManager.GetInstance().IsNewPlayer = 1;
		Transform port = null;
		// Runs on each scene load; only cheku gets the CarPort reference and a main camera tagged
		// MainCamera with a Circler.
		Host.SceneLoaded += name =>
		{
			if (name != "cheku") return;
			port = GameObject.Find("CarPort").transform;
			GameObject cam = new GameObject("Main Camera");
			cam.tag = "MainCamera";
			cam.AddComponent<Camera>();
			cam.transform.position = new Vector3(0, 2, -5);
			cam.AddComponent<Circler>();
		};
		Assert.True(Play.Click("startBtn"));
		Assert.True(Until(() => Play.Find("carport(Clone)") != null, 10));
		// the garage car turns by itself, and with the finger
		Play.Wait(1);
		// One second of turning on its own must leave the garage car between 18 and 25 degrees of
		// yaw.
		Assert.InRange(port.eulerAngles.y, 18, 25);
		Host.SetTouches(new Touch { phase = TouchPhase.Began });
		Play.Frames(1);
		// A drag of 50 pixels to the right must turn the car by -20 degrees in one frame, 0.4
		// degrees per pixel, while the 10-pixel vertical part takes the Circler's pitch below
		// -0.5.
		Host.SetTouches(new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(50, 10) });
		float yaw = port.eulerAngles.y;
		Play.Frames(1);
		Assert.Equal(yaw - 20, port.eulerAngles.y, 1);
		Assert.True(Camera.main.GetComponent<Circler>().m_Pitch < -0.5f);
		Host.SetTouches(new Touch { phase = TouchPhase.Ended });
		Play.Frames(1);
		Host.SetTouches();

		// the race camera's intro flies its path, then hands over to the follow camera
		Transform[] path = { new GameObject("c1").transform, new GameObject("c2").transform };
		path[1].position = new Vector3(0, 5, 10);
		GameObject cam = new GameObject("race camera");
		cam.AddComponent<Camera>();
		CarCamera follow = cam.AddComponent<CarCamera>();
		// follow starts with isOk false; the intro, at speed 10 from c1 at the origin to c2 at (0,
		// 5, 10), must be mid-path after 25 frames and then end with isOk true, itself disabled
		// and the camera exactly on c2.
		follow.isOk = false;
		Tweencamera intro = cam.AddComponent<Tweencamera>();
		intro.paths = path;
		intro.initPos = path[0];
		intro.speed = 10;
		new GameObject("Player(Clone)");
		Play.Frames(25);
		Assert.InRange(cam.transform.position.z, 0.5f, 9.5f);
		Assert.True(Until(() => follow.isOk, 5));
		Assert.False(intro.enabled);
		Assert.Equal(new Vector3(0, 5, 10), cam.transform.position);

		// iTween sample, fps label, tail light fading with the camera angle
		GameObject mover = new GameObject("sample");
		mover.AddComponent<MoveSample>();
		Play.Wait(0.5f);
		Assert.InRange(mover.transform.position.x, 0.1f, 2);
		ShowFps fps = new GameObject("fps").AddComponent<ShowFps>();
		fps.fpsLab = fps.gameObject.AddComponent<UILabel>();
		Play.Wait(1.2f);
		Assert.Equal("30.00", fps.fpsLab.text);
		GameObject light = new GameObject("light");
		ParticleSystemRenderer glow = new GameObject("glow").AddComponent<ParticleSystemRenderer>();
		glow.transform.parent = light.transform;
		light.AddComponent<CarLightController>();
		Camera.main.transform.eulerAngles = Vector3.zero;
		light.transform.eulerAngles = new Vector3(0, 180, 0);
		Play.Frames(2);
		// Camera yaw 0 and light yaw 180 must give a tint alpha of 0.8 × 130 / 180, about 0.578.
		Assert.Equal(0.8f * 130 / 180, glow.material.GetColor("_TintColor").a, 3);
	}

	[Fact]
	public void RaceSoundsFollowTheSettings()
	{
		Enter(1);
		SoundController sound = SoundController.instance;
		Assert.True(sound.audioBgm.isPlaying);
		Assert.Equal("tuitu1", sound.audioBgm.clip.name);
		Assert.Equal("U09-MatchCountDowngo", sound.audioRole.clip.name);
		Play.Frames(3);
		// The engine loop's pitch must track speed: at half of maxSpeed it would be 0.4.
		Assert.Equal(car.speed / car.maxSpeed * 0.8f, sound.audioLoopEffect.pitch, 3);
		Touch(Place<SpeedBoard>());
		Assert.Equal("acceleration-edit01", sound.audioRole.clip.name);
		// With IsCloseYinxiao set, the bomb hit plays no new role clip, so the name stays the one
		// from the speed board.
		GameFacadeManager.Instance.IsCloseYinxiao = true;
		Touch(Place<BombBucket>());
		Assert.Equal("acceleration-edit01", sound.audioRole.clip.name);
	}
}
