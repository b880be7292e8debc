/*
 * Runs a race as a state machine. Start loads the level config, finds the player's car, collects
 * gates track_trigger_1, 2, … up to the first missing number, registers every MatchInfo and enters
 * prematch. After that, Update moves the race through prematch, countdown, match, post-match and
 * result. Subclasses supply success, failure and achievements through the abstract methods, and
 * may override the virtual steps. The rank methods compare each car's progress (laps, gates and
 * nearness to the next gate) and feed the static MatchInfo fields, elimination and the lookup of
 * the car behind the player.
 */
using UnityEngine;
using System.Collections.Generic;

//比赛管理的基类：准备 -> 倒计时 -> 比赛 -> 结束 -> 结果
public abstract class MatchControllderBase : MonoBehaviour {

	public static MatchControllderBase instance;

	public MatchType matchType;
	public LevelConfig config;
	public Car mycar;
	public MatchInfo m_MyRaceInfo;
	public Transform[] doors;//赛道上的门 track_trigger_1..N
	public List<Transform> targetInfos = new List<Transform>();

	public bool isPrepare;
	public bool isStartMatch;
	public bool isEnd;
	public bool isEndAnim;
	public bool isSuccess;
	public bool isPlayer = true;//手动驾驶

	public int Killcarnum;
	public int coinNum;
	public int currStar;
	public float limitT;
	public float countTime;//倒计时
	public float currTime;//开始比赛的时间

	protected float useTime;
	protected float lapTime;
	protected NewMatchUI matchUI;
	protected Tip1UI fc;

	private MatchState state = MatchState.MATCH_STATE_NONE;
	private List<MatchInfo> infos = new List<MatchInfo>();//还在比赛中的车
	private bool isPrepared;//PreMatch_End 已执行
	private bool isStarted;//Match_Start 已执行
	private float endTime;
	private CarCamera carCamera;
	private GameObject offer;//赛前特权页

	void Awake()
	{
		// Set in Awake so it is in place before the Start and Update methods that read it; a later
		// controller's Awake replaces it.
		instance = this;
	}

	//初始化：关卡配置，玩家车，赛道门，比赛界面
	void Start()
	{
		ConfigManager cm = ConfigManager.GetInstance();
		config = cm.levelsConfig.GetCfg(cm.CurrLevel);
		// Requires an object named Player(Clone) carrying a Car; if it is absent, Find returns
		// null and the GetComponent call throws.
		mycar = GameObject.Find("Player(Clone)").GetComponent<Car>();
		m_MyRaceInfo = mycar.GetComponent<MatchInfo>();

		List<Transform> list = new List<Transform>();
		GameObject door = GameObject.Find("track_trigger_1");
		// The search stops at the first missing number, so a gap ends the list: gates 1, 2 and 4
		// give only two doors.
		while (door != null)
		{
			list.Add(door.transform);
			door = GameObject.Find("track_trigger_" + (list.Count + 1));
		}
		doors = list.ToArray();

		// Every MatchInfo present at Start counts as a racer, the player's included, and the
		// player begins ranked last (CurrentIdx equals the count).
		foreach (MatchInfo info in FindObjectsOfType(typeof(MatchInfo)))
		{
			infos.Add(info);
		}
		MatchInfo.PlayerCount = infos.Count;
		MatchInfo.CurrentIdx = infos.Count;
		MatchInfo.RaceTime = 0;
		SkillManager.awayShiled = 0;

		UIManager.GetInstance().closeUI(PageType.load);
		matchUI = UIManager.GetInstance().openUI(PageType.match) as NewMatchUI;
		SoundController.instance.PlayBgmGuankaSound();
		ChangeState(MatchState.MATCH_STATE_PREMATCH);
	}

	/// <summary>
	/// Sets the state and runs that state's entry work once per call, while Update does the
	/// per-frame work. Entering the match state again does not repeat Match_Start, because
	/// isStarted stays true.
	/// </summary>
	public void ChangeState(MatchState s)
	{
		state = s;
		switch (s)
		{
		case MatchState.MATCH_STATE_PREMATCH:
			isPrepare = false;
			startMatchUI();
			break;
		case MatchState.MATCH_STATE_READY_COUNTDOWN:
			countTime = 0;
			break;
		case MatchState.MATCH_STATE_MATCH:
			isStartMatch = true;
			matchUI.IsForbidden = true;
			matchUI.time = limitT - matchUI.tmpT;//比赛界面的剩余时间
			if (!isStarted)
			{
				isStarted = true;
				currTime = Time.time;
				Match_Start();
			}
			break;
		case MatchState.MATCH_STATE_POST_MATCH:
			endTime = 0;
			Match_End();
			if (carCamera != null)
			{
				carCamera.endMatch();
			}
			// Achievements and level saving happen only on success, before the result page opens
			// one second later.
			if (isSuccess)
			{
				matchChengjiu();
				saveLevel();
			}
			break;
		case MatchState.MATCH_STATE_SHOW_RESULT:
			showResult();
			break;
		}
	}

	protected virtual void Update()
	{
		switch (state)
		{
		case MatchState.MATCH_STATE_PREMATCH:
			// isPrepare is set by startMatchUI or by other code. PreMatch_End runs only the first
			// time, so coming back to prematch does not reload the time limit.
			if (isPrepare)
			{
				if (!isPrepared)
				{
					isPrepared = true;
					PreMatch_End();
				}
				ChangeState(MatchState.MATCH_STATE_READY_COUNTDOWN);
			}
			break;
		case MatchState.MATCH_STATE_READY_COUNTDOWN:
			//3-2-1 然后开始
			countTime += Time.deltaTime;
			// Counts whole seconds elapsed: countTime 0.4 shows 3, 1.2 shows 2, 2.9 shows 1, and
			// from 3.0 the match starts.
			int secondsLeft = 3 - (int)countTime;
			if (secondsLeft > 0)
			{
				matchUI.startJishi(secondsLeft);
			}
			else
			{
				matchUI.closeJishi();
				ChangeState(MatchState.MATCH_STATE_MATCH);
			}
			break;
		case MatchState.MATCH_STATE_MATCH:
			MatchInfo.RaceTime += Time.deltaTime;
			updateRank();
			if (isFinishSuccess() || isFailue())
			{
				updateRank();
				ChangeState(MatchState.MATCH_STATE_POST_MATCH);
			}
			break;
		case MatchState.MATCH_STATE_POST_MATCH:
			//冲线后车继续跑一秒
			endTime += Time.deltaTime;
			if (endTime > 1)
			{
				ChangeState(MatchState.MATCH_STATE_SHOW_RESULT);
			}
			break;
		}
	}

	//准备：赛前特权页，它的开始按钮结束准备并开始开场镜头；暂停后回来直接开始
	protected virtual void startMatchUI()
	{
		// Before PreMatch_End has run, this only creates the offer page once, because offer then
		// stays set, and it leaves isPrepare false. On later entries it restores time scale 1 and
		// sets isPrepare, so Update goes straight on to the countdown.
		if (!isPrepared)
		{
			if (offer == null)
			{
				// Camera.main needs a camera tagged MainCamera; the CarCamera found here is the
				// one that receives endMatch at post-match.
				carCamera = Camera.main.GetComponent<CarCamera>();
				offer = Instantiate(Resources.Load(ResourcePathDefine.ResourceUIPath + "wangzhesq")) as GameObject;
				offer.transform.parent = UIManager.GetInstance().headPanel.transform;
			}
			return;
		}
		Time.timeScale = 1;
		isPrepare = true;
	}

	//准备结束：关卡的限时
	protected virtual void PreMatch_End()
	{
		limitT = config.limittime;
	}

	//开场：赛前购买的道具生效
	protected virtual void Match_Start()
	{
		GameFacadeManager gm = GameFacadeManager.Instance;
		// Each purchase flag is cleared after it is applied, so a purchase affects one race start
		// only.
		if (gm.addSpeed)
		{
			//本场比赛最高速度提升10%
			mycar.maxSpeed = mycar.maxSpeed * 1.1f;
			gm.addSpeed = false;
		}
		if (gm.skillSq1)
		{
			//起跑时自动冲刺
			mycar.StartSpeedUp(GameFacadeManager.speedKaichangTime, GameFacadeManager.speedKaichangAdd);
			gm.skillSq1 = false;
		}
		if (gm.skillSq2)
		{
			//闪电自动释放
			MatchInfo.PerformSkill(SkillType.Thunder);
			gm.skillSq2 = false;
		}
		if (gm.skillSq3)
		{
			//全程护盾
			SkillManager.awayShiled = 1;
			// awayShiled is set before the shield is created; Start puts it back to 0 for each
			// race.
			MatchInfo.PerformSkill(SkillType.Shield);
			gm.skillSq3 = false;
		}
	}

	//冲线：停止比赛，车继续滑行
	protected virtual void Match_End()
	{
		isStartMatch = false;
		isEnd = true;
		isEndAnim = true;
		matchUI.IsForbidden = false;
	}

	protected abstract bool isFinishSuccess();

	protected abstract bool isFailue();

	protected abstract void matchChengjiu();

	//通关：保存星数，解锁下一关
	void saveLevel()
	{
		// Checks the static MatchManager.matchType, not this object's field; JINJI_MATCH races
		// save neither stars nor progress.
		if (MatchManager.matchType == MatchType.JINJI_MATCH)
		{
			return;
		}
		ConfigManager cm = ConfigManager.GetInstance();
		cm.setPrefsLevelStar(cm.CurrLevel, currStar);
		// FinishLevel only grows, so replaying an earlier level leaves it unchanged.
		if (cm.FinishLevel < cm.CurrLevel)
		{
			cm.FinishLevel = cm.CurrLevel;
		}
	}

	void showResult()
	{
		// Opens one result page. JINJI_MATCH picks between two pages; otherwise success gives
		// victory, failure in the three timed controller types gives the continue page, and any
		// other failure gives fail.
		UIManager ui = UIManager.GetInstance();
		if (MatchManager.matchType == MatchType.JINJI_MATCH)
		{
			ui.openUI(isSuccess ? PageType.pvpvictory : PageType.fuchou);
		}
		else if (isSuccess)
		{
			ui.openUI(PageType.victory);
		}
		else if (this is TimeMatchController || this is KillMatchController || this is AddTimeMatchController)
		{
			//限时的比赛可以加油继续
			ui.openUI(PageType.jiayou);
		}
		else
		{
			ui.openUI(PageType.fail);
		}
		//试驾结束：这辆车(2..5)的礼包
		int testCar = Player.GetInstance().UserMod.equipParts.testCarID;
		// Test car IDs 2..5 map onto four consecutive page types starting at shijia1, so ID 4
		// opens shijia1 + 2.
		if (testCar >= 2 && testCar <= 5)
		{
			ui.openUI(PageType.shijia1 + (testCar - 2));
		}
	}

	//付费继续：回到比赛
	protected void reset()
	{
		// The end flags are cleared before the state change so the race resumes. Match_Start is
		// not repeated.
		isEnd = false;
		isEndAnim = false;
		ChangeState(MatchState.MATCH_STATE_MATCH);
	}

	#region 名次
	//进度：圈数，过的门，离下一个门的距离
	float getProgress(MatchInfo info)
	{
		// A lap is worth doors.Length + 1 units and a gate one unit, since index never exceeds
		// doors.Length. A fraction below 1 then grows as the car nears its next gate. Example with
		// 8 gates, lap count 1, index 3 and 9 units from gate 4: 2*9 + 3 + 1/10 = 21.1.
		float p = (info.car.finishLapNum + 1) * (doors.Length + 1) + info.index;
		if (doors.Length > 0)
		{
			Transform next = getDoor(info.index + 1 > doors.Length ? 1 : info.index + 1);
			p += 1f / (1f + Vector3.Distance(info.transform.position, next.position));
		}
		return p;
	}

	public int GetCarCurrentIndex(MatchInfo info)
	{
		// The rank is 1 plus the number of other racers with strictly greater progress, so equal
		// progress gives a shared rank.
		float p = getProgress(info);
		int idx = 1;
		foreach (MatchInfo other in infos)
		{
			if (other != info && getProgress(other) > p)
			{
				idx++;
			}
		}
		return idx;
	}

	protected int getCurrentIndex()
	{
		return GetCarCurrentIndex(m_MyRaceInfo);
	}

	void updateRank()
	{
		MatchInfo.CurrentIdx = getCurrentIndex();
		MatchInfo.PlayerCount = infos.Count;
	}

	public Transform getDoor(int i)
	{
		// Gate numbers are 1-based; 0 or anything above doors.Length falls outside the array.
		return doors[i - 1];
	}

	public int getCarNum()
	{
		return infos.Count;
	}

	//淘汰最后一名，是玩家返回true
	public bool deleteAICarIndex()
	{
		// Picks the racer with the highest rank number, and on ties the later one in the list
		// because of >=. If that racer is the player, nothing is removed and true is returned;
		// otherwise the car leaves the list and is deactivated.
		MatchInfo last = null;
		int lastIdx = 0;
		foreach (MatchInfo info in infos)
		{
			int idx = GetCarCurrentIndex(info);
			if (idx >= lastIdx)
			{
				lastIdx = idx;
				last = info;
			}
		}
		if (last == m_MyRaceInfo)
		{
			return true;
		}
		infos.Remove(last);
		last.gameObject.SetActive(false);
		updateRank();
		return false;
	}

	//玩家后面的车
	public CarBase getBehind()
	{
		// Finds the racer ranked one behind the player, taking the first in the list if several
		// share that rank. It returns null when none has that rank, for example when the player is
		// last.
		int idx = getCurrentIndex() + 1;
		foreach (MatchInfo info in infos)
		{
			if (GetCarCurrentIndex(info) == idx)
			{
				return info.car;
			}
		}
		return null;
	}
	#endregion
}
