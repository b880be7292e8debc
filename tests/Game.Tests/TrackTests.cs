using System.Linq;
using UnityEngine;
using Xunit;
using static Steps;

// Races on the loop the example places, played through the stand-in's physics: the road, the start line, coins
// and missiles.
public class TrackTests
{
	ConfigManager cm;

	static MatchControllderBase Match { get { return MatchControllderBase.instance; } }

	static Car Car { get { return Match.mycar; } }

	// From the start through the level list and the ready screen to the race's go, with one thunder item.
	void Race(int level)
	{
		Steps.Boot();
		cm = ConfigManager.GetInstance();
		cm.IsNewPlayer = 1;
		cm.FinishLevel = level - 1;
		cm.CurrItem3 = 1 - cm.CurrItem3;
		Assert.True(Play.Click("startBtn"));
		Assert.True(Until(() => Play.Find("carport(Clone)") != null, 10));
		Assert.True(Play.Click("pveBtn"));
		Assert.True(Play.Click("level(Clone)/l" + (level - 1) + "/btn"));
		Assert.True(Play.Click("level(Clone)/startBtn"));
		Assert.True(Play.Click("readymatch(Clone)/startBtn"));
		StartFromOffer(10);
		Assert.True(Until(() => Match.isStartMatch, 10));
		NoThunder();
	}

	[Fact]
	public void LapRaceIsDrivenRoundTheLoopWithTouchesAndEndsByRank()
	{
		Race(1);
		Assert.True(Until(() => Car.finishLapNum == 0, 3));
		for (int lap = 1; lap <= 2; lap++)
		{
			// up to each corner gate, which the track reports as a right turn, then a touch on the right half of the
			// screen, held until the car has turned onto the next straight
			for (int i = 1; i < Match.doors.Length; i += 2)
			{
				Transform corner = Match.doors[i];
				float heading = (i + 1) / 2 * 90 % 360;
				Assert.True(Until(() => Vector3.Dot(corner.position - Car.transform.position, Car.transform.forward) <= Car.speed, 30));
				Assert.Equal(1, Car.getTrackAngle());
				Host.SetTouches(new Touch { position = new Vector2(Screen.width, 0) });
				Assert.True(Until(() => (heading - Car.transform.eulerAngles.y + 540) % 360 - 180 < 1, 10));
				Host.SetTouches();
			}
			Assert.True(Until(() => Car.finishLapNum == lap, 10));
		}
		Assert.True(Until(() => Match.isEnd, 2));
		int rank = MatchInfo.CurrentIdx, stars = rank <= 3 ? 4 - rank : 0;
		Assert.True(Until(() => Play.Find(stars > 0 ? "victory(Clone)" : "fail(Clone)") != null, 5));
		Assert.Equal(stars, cm.getPrefsLevelStar(1));
	}

	[Fact]
	public void KillRaceCountsTheCarAThunderMissileReaches()
	{
		Race(2);
		Transform ai = Host.AllObjects().First(o => o.name == "AI(Clone)").transform;
		ai.position = Car.transform.position + Car.transform.forward * 20;
		Assert.True(Play.Click("match(Clone)/skill3Btn"));
		Assert.True(Until(() => Match.Killcarnum == 1, 1));
		Assert.True(ai.GetComponent<AIDriver>().isFly);
		Assert.Equal("1", Play.Find("match(Clone)/quanNum2L").GetComponent<UILabel>().text);
	}

	[Fact]
	public void GoldRaceCountsTheCoinTheCarDrivesOver()
	{
		Race(4);
		Assert.True(Until(() => Match.coinNum == 1, 10));
		Assert.Equal("1", Play.Find("match(Clone)/coinNumL").GetComponent<UILabel>().text);
	}

	[Fact]
	public void TheRoadKeepsTheCarGoingAndOffItTheCarIsPutBackOnTheGate()
	{
		Race(1);
		// straight on along the road to the first corner, never put back on a gate
		Assert.True(Until(() => Match.m_MyRaceInfo.index == 2, 30));
		// and on past the corner off the road: half a second later it is back on the corner gate, stopped
		Assert.True(Until(() => Car.speed == 0 && Car.transform.position == Match.doors[1].position, 15));
	}

	[Fact]
	public void ACarThatCutsAcrossTheInfieldToTheStartLineIsPutBackOnAGateAndCountsNoLap()
	{
		Race(1);
		Assert.True(Until(() => Car.finishLapNum == 0, 3));
		// from the bottom straight's middle gate, headed across the infield at the start line
		Car.transform.position = Match.doors[6].position;
		Car.transform.LookAt(Play.Find("lap(Clone)").transform);
		Assert.True(Until(() => Car.speed == 0 && Match.doors.Any(d => d.position == Car.transform.position), 10));
		Assert.Equal(0, Car.finishLapNum);
	}

	[Fact]
	public void ACarThatTurnsIntoTheInfieldAtTheStartAndComesBackOverTheLinesEndCountsNoLap()
	{
		Race(1);
		Assert.True(Until(() => Car.finishLapNum == 0, 3));
		// off the road beside the first straight, just past the line and headed back at its end
		Car.transform.position = new Vector3(20, 0, 9);
		Car.transform.eulerAngles = new Vector3(0, 180, 0);
		Assert.True(Until(() => Car.speed == 0 && Match.doors.Any(d => d.position == Car.transform.position), 10));
		Assert.Equal(0, Car.finishLapNum);
	}
}
