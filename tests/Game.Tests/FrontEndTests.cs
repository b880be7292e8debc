/*
 * Drives the front-end screens through simulated clicks, key presses and frame steps, then checks
 * ConfigManager values, PlayerPrefs, the GameFacadeManager state stack and which page clones are
 * open. Every test starts from the private Boot, which wraps Steps.Boot. Garage builds on Boot to
 * reach the garage with a chosen gold balance. Levels and Ready must follow Garage in that order
 * to reach the level list and then the ready screen. Pages are read back through Page, which casts
 * the UIManager page for a PageType, and Open finds a page by its clone's name. Goods and Paid let
 * the draw tests compare gold and item counts before and after a prize.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Steps;

// J2-J10, J18, J19: the meta-game screens through the start, then the rules they rest on.
public class FrontEndTests
{
	/// <summary>
	/// Fetched on every use rather than kept in a field, so each test reads whatever instance
	/// exists after its own Boot.
	/// </summary>
	static ConfigManager cm { get { return ConfigManager.GetInstance(); } }
	static GameFacadeManager gfm { get { return GameFacadeManager.Instance; } }

	/// <summary>
	/// The as cast gives null when the page registered for t is not a T.
	/// </summary>
	static T Page<T>(PageType t) where T : UIBase { return UIManager.GetInstance().getUI(t) as T; }

	/// <summary>
	/// Unity names instantiated prefabs with a "(Clone)" suffix, so res is the prefab's own name,
	/// for example "carport" finds "carport(Clone)".
	/// </summary>
	static bool Open(string res) { return Play.Find(res + "(Clone)") != null; }

	/// <summary>
	/// Reads the label of the tip2 page, which the tests use to read the latest toast message.
	/// </summary>
	static string Tip() { return Page<Tip2UI>(PageType.tip2).nameL.text; }

	/// <summary>
	/// The two frames let the key handler run before the next assertion looks at the pages.
	/// </summary>
	static void Escape() { Host.PressKey(KeyCode.Escape); Play.Frames(2); }

	// a fresh player on the login page; today's sign-in counts as done, so the garage asks no server
	static void Boot()
	{
		Steps.Boot();
		PlayerPrefs.SetString("currdate", DateTime.Now.ToLongDateString());
	}

	// a returning player presses start
	static void Garage(int money = 0)
	{
		Boot();
		// A value of 1 makes start go straight to the garage; J3 shows that a fresh player is sent
		// to the guide race first.
		cm.IsNewPlayer = 1;
		cm.Money = money;
		Assert.True(Play.Click("startBtn"));
		Assert.True(Until(() => Open("carport") && Open("top")));
		Assert.Equal("cheku", Application.loadedLevelName);
		// stateList works as a stack of visited states; J18 shows it growing as pages open and
		// shrinking on back.
		Assert.Equal(new[] { GameState.Login, GameState.CarPort }, gfm.stateList);
	}

	static void Levels()
	{
		Assert.True(Play.Click("pveBtn"));
		Assert.True(Until(() => Open("level")));
	}

	static void Ready(int level)
	{
		// Level buttons are numbered from zero, so Ready(1) clicks "l0/btn" and Ready(3) would
		// click "l2/btn".
		Assert.True(Play.Click("level(Clone)/l" + (level - 1) + "/btn"));
		Assert.True(Play.Click("level(Clone)/startBtn"));
		Assert.True(Open("readymatch"));
	}

	[Fact]
	public void J2_LoginDialogsAndSettings()
	{
		// Each login dialog opens and closes, the settings toggle both ways, and Escape closes an
		// open popup before it ever asks to quit.
		Boot();
		Assert.True(Play.Click("guanyuBtn"));
		Assert.True(Open("about"));
		Assert.True(Play.Click("about(Clone)/closeBtn"));
		Assert.False(Open("about"));
		Assert.True(Play.Click("helpBtn"));
		Escape();
		Assert.False(Open("help"));

		Assert.True(Play.Click("szBtn"));
		SettingUI setting = Page<SettingUI>(PageType.setting);
		Assert.True(Play.Click("musicButton"));
		// The music button flips IsCloseAudio between 1 and 0, and offSp follows it.
		Assert.Equal(1, PlayerPrefs.GetInt("IsCloseAudio"));
		Assert.True(setting.offSp.activeSelf);
		Assert.True(Play.Click("musicButton"));
		Assert.Equal(0, PlayerPrefs.GetInt("IsCloseAudio"));
		Assert.False(setting.offSp.activeSelf);
		Assert.True(Play.Click("effectButton"));
		Assert.Equal(1, PlayerPrefs.GetInt("IsCloseYinxiao"));
		// Switching to gravity clears isTouch and changes the control label.
		Assert.True(Play.Click("gracityBtn"));
		Assert.False(gfm.isTouch);
		Assert.Equal("重力", setting.aLabel.text);
		Assert.True(Play.Click("setting(Clone)/closeBtn"));
		Assert.False(Open("setting"));

		Assert.True(Play.Click("dhBtn"));
		Assert.True(Open("duihuan"));
		Escape();
		Assert.False(Open("duihuan"));
		// The first Escape only closes the exchange popup; the second, with nothing left open on
		// the login page, requests quit.
		Assert.False(Host.QuitRequested);
		Escape();
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void J3_FirstStartPlaysTheGuideRaceLaterStartsGoToTheGarage()
	{
		Boot();
		Assert.True(Play.Click("startBtn"));
		// A fresh player's first start hands out 5 of each of the three items.
		Assert.Equal(new[] { 5, 5, 5 }, new[] { cm.CurrItem1, cm.CurrItem2, cm.CurrItem3 });
		StartFromOffer(15);
		Assert.True(Until(() => Open("guide"), 15));
		Play.Frames(3);
		Assert.Equal(cm.levelsConfig.GetCfg(1).sceneID, Application.loadedLevelName);
		// While the guide page is up, both TaskManager and the time scale are stopped; pressing
		// skill1 resumes them and uses one item1, taking it from 5 to 4.
		Assert.True(TaskManager.Instance.isStop);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Play.Click("skill1Btn"));
		Assert.False(Open("guide"));
		Assert.False(TaskManager.Instance.isStop);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(4, cm.CurrItem1);
		// Finishing the guide marks the player as returning, which is why the later start in this
		// run skips the guide.
		Assert.Equal(1, cm.IsNewPlayer);

		// the pause menu leaves the guide race for the garage; a second start in the same run goes there too
		Escape();
		Assert.True(Play.Click("fqBtn"));
		Assert.True(Until(() => Open("carport")));
		// The first line of Play.Show lists the open pages, so no pause or race page is left
		// behind.
		Assert.Equal("pages: carport(Clone) top(Clone)", Play.Show().Split('\n')[0]);
		Assert.Equal(1f, Time.timeScale);
		Escape();
		Assert.True(Until(() => Open("login")));
		Assert.True(Play.Click("startBtn"));
		Assert.True(Until(() => Open("carport") && Open("top")));
		// The item count from the guide race carries over within the same run.
		Assert.Equal(4, cm.CurrItem1);

		// A new Boot through Garage sets IsNewPlayer to 1 without the guide, so this returning
		// player has no item1 at all.
		Garage();
		Assert.Equal(0, cm.CurrItem1);
	}

	[Fact]
	public void J4_GarageBrowsesTheCars()
	{
		Garage();
		UICarPort port = UICarPort.Instance;
		Transform display = GameObject.Find("CarPort").transform;
		// The garage opens on car 0.
		Assert.Equal(cm.carsConfig.GetCfg(0u).name, port.carname.text);
		Assert.True(Play.Click("rightArrowBtn"));
		CarConfig car = cm.carsConfig.GetCfg(1u);
		QianghuaConfig qh = cm.qianghuasConfig.GetCfg(1, 0);
		Assert.Equal(1, port.idx);
		Assert.Equal(car.name, port.carname.text);
		Assert.Equal(car.level, port.levelSp.spriteName);
		// The speed label is the config speed times 8; a speed of 30 would show "240 KMH".
		Assert.Equal(qh.speed * 8 + " KMH", port.speedL.text);
		Assert.Equal(qh.money.ToString(), port.qianghuaBtnL.text);
		// Car 1 is not owned yet, so its lock sprite shows.
		Assert.True(port.lockSp.activeSelf);
		// The car model most recently added under CarPort is the one for the selected car.
		Assert.Equal(car.model + "(Clone)", display.GetChild(display.childCount - 1).name);
		// the bars grow until each one shows its value, the next level's acceleration (the shortest) too
		Play.Wait(2);
		// Bars are scaled by 368, so an xianshiSpeed of 184 gives a bar value of 0.5.
		Assert.Equal(qh.xianshiSpeed / 368f, port.speedBar.value);
		// The next bar uses the level-1 config of the same car.
		Assert.Equal(cm.qianghuasConfig.GetCfg(1, 1).xianshiSpeed / 368f, port.speedNextBar.value);
		Assert.True(Play.Click("leftArrowBtn"));
		Assert.True(Play.Click("leftArrowBtn"));
		// Left from index 1 goes to 0, then wraps to the last car, count - 1.
		Assert.Equal(cm.carsConfig.GetCount() - 1, port.idx);
	}

	[Fact]
	public void J5_BuyACarWithGold()
	{
		Garage(50000);
		// Unlocking car 1 costs its level-0 strengthen money.
		int price = cm.qianghuasConfig.GetCfg(1, 0).money;
		Play.Click("rightArrowBtn");
		// Pressing pveBtn on a locked car opens the purchase prompt instead of the level list.
		Assert.True(Play.Click("pveBtn"));
		Assert.Equal("是否花费" + price + "金币解锁此车", Page<GoumaiDefUI>(PageType.goumaitip).jinbibzL.text);
		Assert.True(Play.Click("goumaitip(Clone)/confirmBtn"));
		Assert.False(Open("goumaitip"));
		Assert.Equal(50000 - price, cm.Money);
		// Buying also selects the car, so Idx becomes 1 and the next pveBtn opens the level list.
		Assert.True(cm.isUnlockCar(1));
		Assert.Equal(1, cm.Idx);
		Assert.Equal("购买成功", Tip());
		Assert.False(UICarPort.Instance.lockSp.activeSelf);
		Assert.True(Play.Click("pveBtn"));
		Assert.True(Until(() => Open("level")));
	}

	[Fact]
	public void J6_StrengthenACarToItsTopLevel()
	{
		Garage(2000000);
		int top = cm.qianghuasConfig.GetMaxLevel(0).level;
		int money = cm.Money;
		// Each strengthen charges the money of the level being reached; going from level 0 to 1
		// charges GetCfg(0, 1).money.
		for (int level = 1; level <= top; level++)
		{
			Assert.True(Play.Click("qianghuaBtn"));
			money -= cm.qianghuasConfig.GetCfg(0, level).money;
			Assert.Equal(level, cm.getCarLevel(0));
			Assert.Equal(money, cm.Money);
			Assert.Equal("强化" + level + "次", Tip());
		}
		// Both the lifetime and the daily strengthen counters count every step of the loop.
		Assert.Equal(top, cm.StrongCarHistoryNum);
		Assert.Equal(top, cm.StrongCarDayNum);
		Assert.True(UICarPort.Instance.manjiSp.activeSelf);
		// At the top level the full-level sprite shows and a further strengthen click is refused.
		Assert.False(Play.Click("qianghuaBtn"));
	}

	[Fact]
	public void J7_LevelSelectShowsChaptersStarsAndLocks()
	{
		Garage();
		// Two stars on level 1 and one level finished leave levels 1 and 2 open and level 3
		// locked.
		cm.setPrefsLevelStar(1, 2);
		cm.FinishLevel = 1;
		Levels();
		NewLevelUI page = Page<NewLevelUI>(PageType.level);
		string[] chapters = cm.pagesConfig.GetCfg("level").peizhi.Split(',');
		Assert.Equal("第1章", page.zhangName.text);
		Assert.Equal(chapters[0], page.levelName.text);
		// The chapter's star label counts the 2 stars earned so far.
		Assert.Equal("2/18", page.starL.text);
		NewLevelBtn first = page.levelList[0], second = page.levelList[1], third = page.levelList[2];
		Assert.Equal(cm.levelsConfig.GetCfg(1).name, first.levelName.text);
		// Two stars lit means starArr[1] is on and starArr[2] is off.
		Assert.True(first.starArr[1].activeSelf && !first.starArr[2].activeSelf);
		Assert.False(second.lockObj.activeSelf);
		Assert.True(third.lockObj.activeSelf);
		Assert.True(Play.Click("level(Clone)/l2/btn"));
		// Selecting the locked third level hides the start button.
		Assert.False(page.startBtn.gameObject.activeSelf);
		Assert.True(Play.Click("level(Clone)/l1/btn"));
		// The button index is one below the level number, so l1 selects level 2.
		Assert.Equal(2, cm.CurrLevel);
		Assert.True(Play.Click("level(Clone)/startBtn"));
		Assert.True(Open("readymatch"));
		Assert.Equal(GameState.readyMatch, gfm.currState);
	}

	[Fact]
	public void J8_ReadyScreenBoostsAndStart()
	{
		// 1100 gold covers b2 at 300 and then b1 at 800, leaving nothing for b5.
		Garage(1100);
		Levels();
		Ready(1);
		int tili = cm.Tili;
		Assert.True(Play.Click("b2/btn"));
		Assert.Equal(1, cm.CurrItem1);
		Assert.Equal(800, cm.Money);
		Assert.Equal("当前数量:1", Play.Find("b2/skillnumL").GetComponent<UILabel>().text);
		Assert.True(Play.Click("b1/btn"));
		Assert.True(gfm.addSpeed);
		Assert.Equal(0, cm.Money);
		// b1 is refused a second time once gold has run out, and the boost flag stays set.
		Assert.False(Play.Click("b1/btn"));
		Assert.True(Play.Click("b5/btn"));
		Assert.False(gfm.skillSq1);
		Assert.Equal("金币不足", Tip());
		// Start is triggered by sending OnClick straight to the button's object.
		Play.Find("readymatch(Clone)/startBtn").SendMessage("OnClick");
		// Starting costs one tili, and the count never drops below zero.
		Assert.Equal(Math.Max(tili - 1, 0), cm.Tili);
		Assert.Equal(GameState.Matching, gfm.currState);
		Assert.True(Open("load"));
		Assert.True(Until(() => Application.loadedLevelName == cm.levelsConfig.GetCfg(1).sceneID));
	}

	[Fact]
	public void J9_TreasureDrawsPayTheirSlot()
	{
		// 20000 gold pays for a single draw and then ten draws.
		Garage(20000);
		Assert.True(Play.Click("choujiangBtn"));
		TreasureUI page = Page<TreasureUI>(PageType.treasure);
		int[] before = Goods();
		Assert.True(Play.Click("oneBtn"));
		Assert.Equal(20000 - page.oneMoney, cm.Money);
		// The single-draw button stays disabled while the wheel spins; IsForbidden turns true once
		// the draw is done.
		Assert.False(page.oneBtn.isEnabled);
		Assert.True(Until(() => page.IsForbidden, 30));
		int[] gain = Goods().Zip(before, (a, b) => a - b).ToArray();
		// Adding the draw price back to the gold change leaves only what the prize paid, so some
		// slot must match it exactly.
		gain[0] += page.oneMoney;
		Assert.Contains(page.treasureArr, t => Paid(t.itemType, t.Num, gain));

		// ten draws, skipped at once: the summary lists ten slots and pays them
		before = Goods();
		Assert.True(Play.Click("mutibtn"));
		Assert.True(Play.Click("jumpBtn"));
		LianxuChoujiang jump = Page<LianxuChoujiang>(PageType.jump);
		Assert.True(Open("jump"));
		Assert.Equal(0, jump.startIndex);
		int[] shown = new int[5];
		foreach (LianxuItem row in jump.itemArr)
		{
			TreasureItem slot = page.treasureArr.First(t => t.spname == row.sp.spriteName && t.treasureNameLab.text == row.numL.text);
			// Car slots (itemType 4) add nothing to the counts; gold slots sum into shown[0], and
			// item slots sum into shown[1] to shown[3].
			shown[slot.itemType] += slot.itemType == 4 ? 0 : slot.Num;
		}
		gain = Goods().Zip(before, (a, b) => a - b).ToArray();
		// The gold change is the shown gold minus the ten-draw price; rows worth 500 and 300 with
		// a price of 3000 would give -2200.
		Assert.Equal(shown[0] - page.mutiMoney, gain[0]);
		Assert.Equal(shown.Skip(1).Take(3), gain.Skip(1).Take(3));
		Assert.True(page.IsForbidden);
	}

	/// <summary>
	/// The index order matches itemType: 0 is gold and 1 to 3 are the three items.
	/// </summary>
	static int[] Goods() { return new[] { cm.Money, cm.CurrItem1, cm.CurrItem2, cm.CurrItem3 }; }

	/// <summary>
	/// A prize below type 4 must change exactly its own good by num and nothing else; for type 2
	/// with num 3 the wanted gain is {0,0,3,0}. Any other type must leave every good unchanged and
	/// have car num unlocked.
	/// </summary>
	static bool Paid(int type, int num, int[] gain)
	{
		int[] want = new int[4];
		if (type < 4) want[type] = num;
		return (type < 4 || cm.isUnlockCar(num)) && want.SequenceEqual(gain);
	}

	[Fact]
	public void J10_ClaimAnAchievement()
	{
		Garage(10000);
		// The chosen daily achievement has a condition count of 1, so the single strengthen below
		// completes it.
		CjConfig cj = cm.cjsConfig.cjs.First(c => c.chengjiuType == 1 && c.conditionType == 16 && c.conditionNum == 1);
		Assert.True(Play.Click("qianghuaBtn"));
		TopUI top = Page<TopUI>(PageType.top);
		// Completing it lights the garage's red dot and the daily tab's dot.
		Assert.True(top.redSp.gameObject.activeSelf);
		Assert.True(Play.Click("chengjiuBtn"));
		ChengjiuUI page = Page<ChengjiuUI>(PageType.chengjiu);
		Assert.True(page.redDaySp.activeSelf);
		ChengjiuItem row = page.dayItemList.First(i => i.cj.ID == cj.ID);
		Assert.True(row.linquBtn.gameObject.activeSelf);
		int money = cm.Money;
		Assert.True(Play.Click(row.name + "/linquBtn"));
		Assert.Equal(money + cj.jiangliNum1, cm.Money);
		// The claim is stored in dayChengjiu as the achievement ID followed by "_1".
		Assert.Contains(cj.ID + "_1", PlayerPrefs.GetString("dayChengjiu"));
		Assert.True(row.yilinquObj.activeSelf);
		Assert.False(row.linquBtn.gameObject.activeInHierarchy);
		Assert.False(page.redDaySp.activeSelf);
		// Once nothing is left to claim, both dots go out.
		Assert.False(top.redSp.gameObject.activeSelf);
	}

	[Fact]
	public void J18_BackWalksTheStackClosingPopupsFirst()
	{
		Garage();
		Levels();
		// Chapter 2 is locked, so opening it shows the unlock page; jiesuoBtn then opens lockmatch
		// on top of it.
		Assert.True(Play.Click("level(Clone)/rightBtn"));
		Assert.True(Play.Click("jiesuoBtn"));
		Assert.True(Open("lockmatch"));
		// Escape closes only the topmost popup.
		Escape();
		Assert.True(Open("level") && !Open("lockmatch"));
		Assert.True(Play.Click("level(Clone)/leftBtn"));
		// Moving back to chapter 1 closes the chapter unlock page.
		Assert.False(Open("jiesuozhangjie"));
		Ready(1);
		Assert.Equal(new[] { GameState.Login, GameState.CarPort, GameState.LevelUI, GameState.readyMatch }, gfm.stateList);
		// Each Escape or back pops one state: first readymatch, then the level list.
		Escape();
		Assert.True(Open("level") && !Open("readymatch"));
		Assert.True(Play.Click("backBtn"));
		Assert.True(Open("carport") && !Open("level"));
		Escape();
		// Backing out of the garage reloads the login scene and leaves only Login on the stack.
		Assert.True(Until(() => Application.loadedLevelName == "login" && Open("login")));
		Assert.Equal(new[] { GameState.Login }, gfm.stateList);
		Assert.Equal("pages: login(Clone)", Play.Show().Split('\n')[0]);
	}

	// back pressed twice in the garage before the login scene loads: the second finds nothing left to leave
	[Fact]
	public void ASecondBackBeforeTheLoginLoadsIsIgnored()
	{
		Garage();
		GameObject back = Play.Find("top(Clone)/backBtn");
		// Both clicks arrive in the same frame, before the login scene has loaded.
		back.SendMessage("OnClick");
		back.SendMessage("OnClick");
		Assert.True(Until(() => Open("login")));
		// The second back does not pop Login off the stack.
		Assert.Equal(new[] { GameState.Login }, gfm.stateList);
	}

	[Fact]
	public void J19_PagesOpenAfterTheirTimeOrTheirAchievement()
	{
		Garage(10000);
		PageConfig byCj = cm.pagesConfig.pages.First(p => p.triger == "cj");
		PageConfig byTime = cm.pagesConfig.pages.First(p => p.triger == "time");
		// The page with the cj trigger stays shut until the strengthen below completes its
		// achievement.
		Assert.False(Open(byCj.res));
		Assert.True(Play.Click("qianghuaBtn"));
		Assert.True(Open(byCj.res));
		Assert.True(Play.Click(byCj.res + "(Clone)/closeBtn"));
		Assert.False(Open(byTime.res));
		// trigerNum is an absolute Time.time, so this waits until one second before it and checks
		// the page is still shut.
		Play.Wait(byTime.trigerNum - Time.time - 1);
		Assert.False(Open(byTime.res));
		Play.Wait(2);
		Assert.True(Open(byTime.res));
		// Once opened, the page is dropped from the timed tasks.
		Assert.DoesNotContain(byTime, TaskManager.Instance.timeTask);
	}

	[Fact]
	public void ThePackThatOpensAfterItsTimeIsTheGoldPackOnceTheGiftPacksCarIsOwned()
	{
		Garage();
		// Owning car 6 switches the timed pack from libao to libao2.
		cm.setUnlockCar(6);
		// Waits one second past the time trigger.
		Play.Wait(cm.pagesConfig.pages.First(p => p.triger == "time").trigerNum - Time.time + 1);
		Assert.True(Open("libao2"));
		Assert.False(Open("libao"));
	}

	[Fact]
	public void BackFromTheLotteryShopOrAchievementsGoesToTheGarageButTheShopReturnsToTheLevels()
	{
		Garage();
		Assert.True(Play.Click("choujiangBtn"));
		// The achievements page is opened on top of the lottery page, yet a single back returns to
		// the garage.
		Assert.True(Play.Click("chengjiuBtn"));
		Assert.True(Play.Click("backBtn"));
		Assert.Equal(new[] { GameState.Login, GameState.CarPort }, gfm.stateList);
		Assert.True(Open("carport") && !Open("chengjiu") && !Open("treasure"));

		Levels();
		// The shop opened from the level list goes back to the level list, not to the garage.
		Assert.True(Play.Click("shangchengBtn"));
		Assert.True(Open("jibishangcheng"));
		Assert.True(Play.Click("backBtn"));
		Assert.True(Open("level") && !Open("jibishangcheng"));
		Assert.Equal(GameState.LevelUI, gfm.currState);
	}

	[Fact]
	public void NotEnoughGoldIsRefusedAndOffersATopUp()
	{
		// a gold level already won needs a ticket
		Garage(500);
		// With four levels finished, level 4 (button l3) counts as already won.
		cm.FinishLevel = 4;
		Levels();
		Assert.True(Play.Click("level(Clone)/l3/btn"));
		Assert.True(Play.Click("level(Clone)/startBtn"));
		Assert.True(Open("menpiao"));
		Assert.False(Open("readymatch"));
		Escape();
		Assert.True(Play.Click("backBtn"));

		// With 500 gold, buying car 1, strengthening and ten draws each open the top-up page and
		// leave the gold untouched.
		Play.Click("rightArrowBtn");
		Assert.True(Play.Click("pveBtn"));
		Assert.True(Open("goumaidef"));
		Assert.False(Open("goumaitip"));
		Assert.False(cm.isUnlockCar(1));
		Escape();
		Assert.True(Play.Click("qianghuaBtn"));
		Assert.True(Open("goumaidef"));
		Assert.Equal(500, cm.Money);
		Escape();

		Assert.True(Play.Click("choujiangBtn"));
		Assert.True(Play.Click("mutibtn"));
		Assert.True(Open("goumaidef"));
		Assert.Equal(500, cm.Money);
		Escape();
		Assert.True(Play.Click("oneBtn"));
		Assert.Equal("金币不足", Tip());
		Assert.Equal(500, cm.Money);
		// A refused single draw leaves the wheel in the same state J9 waits for after a draw.
		Assert.True(Page<TreasureUI>(PageType.treasure).IsForbidden);
	}

	[Fact]
	public void ALockedChapterOpensOnlyWhenPaid()
	{
		// 19999 gold is one short of the 20000 the chapter page shows.
		Garage(19999);
		Levels();
		Assert.True(Play.Click("level(Clone)/rightBtn"));
		Assert.Equal("第2章", Page<NewLevelUI>(PageType.level).zhangName.text);
		JiesuoZhangjie zj = Page<JiesuoZhangjie>(PageType.jiesuozhangjie);
		Assert.Contains("20000", zj.contentL.text);
		Assert.True(Play.Click("jiesuoBtn"));
		Assert.True(Play.Click("lockmatch(Clone)/confirmBtn"));
		Assert.Equal("金币不足", Tip());
		// A refused unlock keeps chapter 2 at 0 and keeps its unlock page open.
		Assert.Equal(0, cm.getBigLevel(2));
		Assert.True(Open("jiesuozhangjie"));

		cm.Money = 1;
		Assert.True(Play.Click("jiesuoBtn"));
		Assert.True(Play.Click("lockmatch(Clone)/confirmBtn"));
		Assert.Equal(1, cm.getBigLevel(2));
		Assert.Equal(0, cm.Money);
		Assert.False(Open("jiesuozhangjie"));
		Assert.True(Play.Click("level(Clone)/leftBtn"));
		// Leaving the chapter and coming back does not reopen the unlock page once the chapter is
		// unlocked.
		Assert.True(Play.Click("level(Clone)/rightBtn"));
		Assert.False(Open("jiesuozhangjie"));
	}

	[Fact]
	public void RedDotsFollowWhatIsLeftToClaim()
	{
		Garage(10000);
		Assert.True(Play.Click("chengjiuBtn"));
		ChengjiuUI page = Page<ChengjiuUI>(PageType.chengjiu);
		// The fresh player has nothing to claim, so both tab dots start off.
		Assert.False(cm.isDayRedSp());
		Assert.False(cm.isHistoryRedSp());
		Assert.False(page.redDaySp.activeSelf || page.redHistorySp.activeSelf);
		// Reporting progress with these arguments lights only the history dot.
		cm.isChengjiuConditionFinish(2, 16, 10);
		Assert.True(cm.isHistoryRedSp());
		Assert.True(page.redHistorySp.activeSelf);
		Assert.False(cm.isDayRedSp());
		Assert.True(Play.Click("historyTab"));
		// The history row that shows a claim button is the one just completed.
		ChengjiuItem row = page.historyItemList.First(i => i.linquBtn.gameObject.activeSelf);
		Assert.True(Play.Click(row.name + "/linquBtn"));
		Assert.False(cm.isHistoryRedSp());
		Assert.False(page.redHistorySp.activeSelf);
	}

	// J9: each of ten spun draws pays what the slot it stops on shows
	[Fact]
	public void J9_TenSpunDrawsPayTheSlotsTheyStopOn()
	{
		Garage(9000);
		Assert.True(Play.Click("choujiangBtn"));
		TreasureUI page = Page<TreasureUI>(PageType.treasure);
		Assert.True(Play.Click("mutibtn"));
		// Taken after the click, so the ten-draw price is already paid and each step below sees
		// only the prize.
		int[] before = Goods();
		int draws = 0;
		// Gives up after 6000 frames or once the wheel stops.
		for (int f = 0; f < 6000 && !page.IsForbidden; f++)
		{
			int spun = page.cc;
			Play.Frames(1);
			// A draw has ended when cc is nonzero before a frame and 0 after it. Any other frame
			// is skipped.
			if (spun == 0 || page.cc != 0)
				continue;
			// The stopped slot is found by the sprite and label the wheel is showing.
			TreasureItem slot = page.treasureArr.First(t => t.spname == page.sp.spriteName && t.treasureNameLab.text == page.label.text);
			// The goods gained since the previous stop must match that slot alone.
			Assert.True(Paid(slot.itemType, slot.Num, Goods().Zip(before, (a, b) => a - b).ToArray()));
			before = Goods();
			draws++;
		}
		Assert.Equal(10, draws);
	}
}
