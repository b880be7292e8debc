using System;
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using Xunit;

// J11-J17, J33: the server's daily features on the server stand-in, payments through the billing stand-in, PvP.
public class ServerAndPaymentTests : IDisposable
{
	readonly GameServer server = new GameServer();
	ConfigManager cm { get { return ConfigManager.GetInstance(); } }

	public ServerAndPaymentTests()
	{
		// The value Start returns is used as the port, so the API host reaches this server for the
		// whole test.
		WWW.HostMap["game-api.example"] = "127.0.0.1:" + server.Start(0);
	}

	/// <summary>
	/// Resets static state so billing, PvP mode and the host mapping do not carry into the next
	/// test.
	/// </summary>
	public void Dispose()
	{
		server.Stop();
		WWW.HostMap.Remove("game-api.example");
		AndroidJavaObject.BillingPaid = false;
		GameFacadeManager.isPVP = false;
	}

	// frames until the condition holds; the server answers in real time
	static bool Until(Func<bool> done, double seconds = 5)
	{
		Stopwatch watch = Stopwatch.StartNew();
		while (!done() && watch.Elapsed.TotalSeconds < seconds)
		{
			Play.Frames(1);
			Thread.Sleep(5);
		}
		return done();
	}

	/// <summary>
	/// The condition is never true, so this always waits the full time. It is used to show that a
	/// page does not appear.
	/// </summary>
	static void Idle(double seconds) { Until(() => false, seconds); }

	// a page opened by a server answer, its buttons set up
	static bool Shown(string page)
	{
		bool shown = Until(() => Play.Find(page) != null);
		Play.Frames(2);
		return shown;
	}

	static void Boot()
	{
		Steps.Boot();
	}

	// a returning player into the garage
	void Garage()
	{
		cm.IsNewPlayer = 1;
		Assert.True(Play.Click("startBtn"));
		Assert.True(Until(() => UICarPort.Instance != null && Play.Find("carport(Clone)") != null));
	}

	static void Open(PageType t)
	{
		UIManager.GetInstance().openUI(t);
		Play.Frames(2);
	}

	static T Page<T>(PageType t) where T : UIBase { return UIManager.GetInstance().getUI(t) as T; }

	static string Tip() { return Page<Tip2UI>(PageType.tip2).nameL.text; }

	static void Pay(string confirm, bool paid)
	{
		AndroidJavaObject.BillingPaid = paid;
		Assert.True(Play.Click(confirm));
		Play.Frames(2);
	}

	[Fact]
	public void SignInShowsTheServersDayAndConfirmPaysItsReward()
	{
		// The server's day is set to yesterday, so the next boot with today's date counts as the
		// second day.
		server.Today = () => DateTime.Today.AddDays(-1);
		Boot();
		Garage();
		Assert.True(Shown("qiandao(Clone)"));
		// days counts from 0 on the first day.
		Assert.Equal(0, GameFacadeManager.Instance.days);
		Play.Click("qiandao(Clone)/confirmBtn");
		Assert.Equal(1000, cm.Money);

		// the next day, on a phone that has not signed in yet today
		server.Today = () => DateTime.Today;
		Boot();
		Garage();
		Assert.True(Shown("qiandao(Clone)"));
		MeiriQiandaoUI page = Page<MeiriQiandaoUI>(PageType.qiandao);
		// Day 2 is highlighted and day 1 ticked; day 2 is not ticked yet.
		Assert.True(page.txArr[1].activeSelf);
		Assert.True(page.gouArr[0].activeSelf);
		Assert.False(page.gouArr[1].activeSelf);
		int items = cm.CurrItem1;
		Play.Click("qiandao(Clone)/confirmBtn");
		Assert.Equal(items + 2, cm.CurrItem1);
		Assert.Equal("第2天 冲刺 +2", Tip());

		// a second sign-in the same day is refused by the server: no page
		Boot();
		Garage();
		Idle(1);
		Assert.Null(Play.Find("qiandao(Clone)"));
	}

	[Fact]
	public void DailyOfferButtonOpensTheOfferWhichPaysOnceADay()
	{
		Boot();
		Garage();
		Assert.True(Play.Click("meiritehuiBtn"));
		int items = cm.CurrItem2;
		Assert.True(Play.Click("tehui(Clone)/fucouBtn"));
		Assert.True(Until(() => Tip() == "奖励领取成功"));
		Assert.Equal(10000, cm.Money);
		Assert.Equal(items + 3, cm.CurrItem2);
		Assert.Null(Play.Find("meiritehuiBtn"));

		// the next start the same day shows no offer, and the server refuses a claim
		Boot();
		Garage();
		Assert.Null(Play.Find("meiritehuiBtn"));
		// The button is hidden, so the handler is called directly to show that the server refuses
		// the claim.
		UICarPort.Instance.meiritehuiDown(null);
		Play.Frames(2);
		Play.Click("tehui(Clone)/fucouBtn");
		Assert.True(Until(() => Tip() == "领取失败"));
		Assert.Equal(0, cm.Money);
	}

	[Fact]
	public void MonthButtonOpensTheCardsRewardOnceADay()
	{
		Boot();
		Assert.True(Until(() => GameFacadeManager.Instance.cardstatus == 0));
		Assert.True(Play.Click("dhBtn"));
		// The month card comes from a redeem code. cardstatus goes from 0 to 1 only after the next
		// boot.
		Page<DuihuanUI>(PageType.duihuan).textL.text = "MONTHCARD30";
		Play.Click("duihuan(Clone)/confirmBtn");
		Assert.True(Until(() => Page<DuihuanUI>(PageType.duihuan).textL.text == "成功领取"));

		Boot();
		Assert.True(Until(() => GameFacadeManager.Instance.cardstatus == 1));
		Garage();
		Assert.True(Play.Click("shangchengBtn"));
		Assert.True(Play.Click("monthBtn"));
		Assert.True(Shown("youhui(Clone)"));
		Play.Click("youhui(Clone)/confirmBtn");
		Assert.Equal(5000, cm.Money);
		Assert.Equal(20, cm.Diamond);
		Assert.Equal("月卡奖励已领取", Tip());

		Assert.True(Play.Click("monthBtn"));
		// A second press on the same day opens nothing and pays nothing.
		Idle(0.5);
		Assert.Null(Play.Find("youhui(Clone)"));
		Assert.Equal(5000, cm.Money);
	}

	[Fact]
	public void RedeemCodePaysGoldAndCarOnceAndRefusesBadCodes()
	{
		Boot();
		Assert.True(Play.Click("dhBtn"));
		DuihuanUI page = Page<DuihuanUI>(PageType.duihuan);
		page.textL.text = "SPEEDCAR3";
		Play.Click("duihuan(Clone)/confirmBtn");
		Assert.True(Until(() => page.textL.text == "成功领取"));
		Assert.Equal(10000, cm.Money);
		Assert.True(cm.isUnlockCar(3));

		// The same code is refused the second time.
		page.textL.text = "SPEEDCAR3";
		Play.Click("duihuan(Clone)/confirmBtn");
		Assert.True(Until(() => page.textL.text == "兑换码错误"));
		page.textL.text = "x!";
		Play.Click("duihuan(Clone)/confirmBtn");
		Assert.True(Until(() => page.textL.text == "参数格式不正确"));
		Assert.Equal(10000, cm.Money);
	}

	[Fact]
	public void PvpButtonAsksANicknameOnceThenEntersPvp()
	{
		Boot();
		Garage();
		Assert.True(Until(() => GameFacadeManager.Instance.isConnect));
		Assert.True(Play.Click("pvpBtn"));
		xiugaitouxiangUI page = Page<xiugaitouxiangUI>(PageType.touxiang);
		Assert.True(page.isOpen);
		page.nameL.text = "";
		Play.Click("touxiang(Clone)/confirmBtn");
		Idle(0.5);
		Assert.Equal("请输入名字!", page.nameL.text);
		// Pressing again with the prompt still in the field is refused the same way, and the page
		// stays open.
		Play.Click("touxiang(Clone)/confirmBtn");
		Idle(0.5);
		Assert.Equal("请输入名字!", page.nameL.text);
		Assert.True(page.isOpen);
		// Seven characters is one over the limit of six. This is answered at once, with no wait
		// for the server.
		page.nameL.text = "一二三四五六七";
		Play.Click("touxiang(Clone)/confirmBtn");
		Assert.Equal("不能超过6个字符", page.nameL.text);
		// The space is refused by the server, so this check needs Until.
		page.nameL.text = "a b";
		Play.Click("touxiang(Clone)/confirmBtn");
		Assert.True(Until(() => page.nameL.text == "不能含非法字符!"));
		page.nameL.text = "车手小明";
		Play.Click("touxiang(Clone)/confirmBtn");
		Assert.True(Until(() => !page.isOpen));
		Assert.Equal("车手小明", GameFacadeManager.Instance.pvpPlayer);
		Assert.True(Page<JinjibisaiUI>(PageType.pvp).isOpen);

		// The name comes back from the server at boot, so the second press skips the name page.
		Boot();
		Assert.True(Until(() => GameFacadeManager.Instance.pvpPlayer == "车手小明"));
		Garage();
		Assert.True(Play.Click("pvpBtn"));
		Assert.NotNull(Play.Find("pvp(Clone)"));
		Assert.Null(Play.Find("touxiang(Clone)"));
	}

	[Fact]
	public void ShopTicketAndTestDrivePacksFailUnpaidAndGrantWhenPaid()
	{
		Boot();
		Garage();
		Assert.True(Play.Click("shangchengBtn"));
		Pay("jibishangcheng(Clone)/3", false);
		Assert.Equal("支付失败", Tip());
		Assert.Equal(0, cm.Money);
		Pay("jibishangcheng(Clone)/3", true);
		Assert.Equal("购买成功", Tip());
		// Pack 3 pays 17000.
		Assert.Equal(17000, cm.Money);

		Open(PageType.gold);
		Pay("menpiao(Clone)/confirmBtn", false);
		Assert.Equal("支付失败", Tip());
		Open(PageType.gold);
		Pay("menpiao(Clone)/confirmBtn", true);
		Assert.Equal(1, cm.Ticket);

		Open(PageType.shijia1);
		Pay("shijia1(Clone)/confirmBtn", false);
		Assert.Equal("支付失败", Tip());
		Assert.False(cm.isUnlockCar(2));
		Open(PageType.shijia1);
		Pay("shijia1(Clone)/confirmBtn", true);
		Assert.True(cm.isUnlockCar(2));
		Assert.Equal(2, cm.Idx);
		// 17000 + 10000 from the test-drive pack, which also selects car 2.
		Assert.Equal(27000, cm.Money);
	}

	[Fact]
	public void GoldTopUpAndRmbCarFailUnpaidAndGrantWhenPaid()
	{
		Boot();
		Garage();
		Play.Click("rightArrowBtn");
		Assert.True(Play.Click("pveBtn"));
		Pay("goumaidef(Clone)/confirmBtn", false);
		Assert.Equal("支付失败", Tip());
		Assert.Equal(0, cm.Money);
		Play.Click("pveBtn");
		Pay("goumaidef(Clone)/confirmBtn", true);
		int money = cm.Money;
		// The top-up covers the price that qianghuaBtnL shows for the selected car.
		Assert.True(money >= int.Parse(UICarPort.Instance.qianghuaBtnL.text));

		Play.Click("leftArrowBtn");
		Play.Click("leftArrowBtn");
		Assert.Equal("10008", GameFacadeManager.convertRMB2Order(2, int.Parse(UICarPort.Instance.qianghuaBtnL.text)));
		Assert.True(Play.Click("pveBtn"));
		Pay("goumaiRMBcar(Clone)/confirmBtn", false);
		Assert.Equal("支付失败", Tip());
		Assert.False(cm.isUnlockCar(9));
		Play.Click("pveBtn");
		Pay("goumaiRMBcar(Clone)/confirmBtn", true);
		Assert.True(cm.isUnlockCar(9));
		// A car paid through billing leaves gold unchanged.
		Assert.Equal(money, cm.Money);
	}

	[Fact]
	public void PvpListsOpponentsAndChallengeNeedsStamina()
	{
		Boot();
		Garage();
		// Negative stamina is shown as 0.
		cm.Tili = -cm.Tili;
		Assert.True(Until(() => GameFacadeManager.Instance.isConnect));
		GameFacadeManager.Instance.pvpPlayer = "车手小明"; // a name the server gave at login
		Assert.True(Play.Click("pvpBtn"));
		JinjibisaiUI page = Page<JinjibisaiUI>(PageType.pvp);
		Assert.Equal(cm.pvpsConfig.pvps.Count, page.roleObj.transform.childCount);
		Assert.Equal("漂移达人", Play.Find("jinjiroleItem1/usernameL").GetComponent<UILabel>().text);
		Assert.Equal("0", page.tiliL.text);

		Assert.True(Play.Click("jinjiroleItem1/tiaozhanBtn"));
		Play.Click("notili(Clone)/confirmBtn");
		Assert.Equal("金币不足", Tip());
		cm.Money = 30000;
		Play.Click("notili(Clone)/confirmBtn");
		Assert.Equal("10", page.tiliL.text);
		// Ten stamina for 20000 gold: 30000 - 20000 = 10000.
		Assert.Equal("10000", page.moneyL.text);

		Assert.True(Play.Click("jinjiroleItem1/tiaozhanBtn"));
		// The first opponent's car and level are kept for the race.
		Assert.Equal(1, MatchManager.pvpCarID);
		Assert.Equal(910, MatchManager.pvpLevel);
		Assert.True(GameFacadeManager.isPVP);
		Assert.False(page.isOpen);
		Assert.NotNull(Play.Find("readymatch(Clone)"));
	}

	[Fact]
	public void GiftPackFailsUnpaidAndGrantsItsCarWhenPaidThenTheGoldPackShows()
	{
		Boot();
		Garage();
		Assert.True(Play.Click("libaoBtn"));
		LibaoUI page = Page<LibaoUI>(PageType.libao);
		Assert.Equal("30元", page.priceL.text);
		Assert.Equal("兰博基尼", page.carL.text);
		Pay("libao(Clone)/confirmBtn", false);
		Assert.Equal("支付失败", Tip());
		Assert.False(cm.isUnlockCar(6));
		Assert.Equal(0, cm.Money);

		Play.Click("libaoBtn");
		Pay("libao(Clone)/confirmBtn", true);
		Assert.Equal("购买成功", Tip());
		Assert.True(cm.isUnlockCar(6));
		Assert.Equal(20000, cm.Money);
		Assert.Equal("金币大礼包", UICarPort.Instance.libaoL.text);

		Assert.True(Play.Click("libaoBtn"));
		Assert.Equal("20元", Page<LibaoUI>(PageType.libao2).priceL.text);
		Pay("libao2(Clone)/confirmBtn", true);
		// 20000 + 50000 from the gold pack = 70000.
		Assert.Equal(70000, cm.Money);
	}
}
