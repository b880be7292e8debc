/*
 * Drives page navigation, scene loading, purchases and server calls for the game from a single
 * component that other scripts reach through Instance. Navigation keeps a stack of GameState
 * values in stateList. nextPage closes the current page's UI, pushes the new state, and then
 * chanceState either opens the matching UI or starts a coroutine that loads a scene
 * asynchronously. lastPage and backEscape pop the stack the other way. Server calls run as
 * string-named coroutines that post the device identifier to the game's API and write the results
 * into public fields or straight into UI pages. Payment helpers check and deduct currency held by
 * ConfigManager.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// Holds both navigation state and session data fetched from the server, so other scripts read and
/// write its public fields through Instance instead of keeping copies.
/// </summary>
public class GameFacadeManager : MonoBehaviour {

	/** Back 键*/
	public PopBase currPopUI;
	/// <summary>
	/// lastPage sets this back to null after every back navigation.
	/// </summary>
	public UIButton pressBtn;
	public static bool isText;
	private bool isBack;

	public const float speedTime = 2.5f;
	public const float speedDriftTime = 1f;
	public const float speedBoardTime  = 1.5f;
	public const float speedKaichangTime  = 5f;

	public const float speedAdd = 1.6f;
	public const float speedDriftAdd = 1.4f;
	public const float speedBoardAdd = 1.6f;
	public const float speedKaichangAdd = 1.1f;

	public const int pvpLap = 1;
    public static int LEVELNUM = 6;

	/**前往车库*/
	public static bool isCarport;
	/**是否开启商城*/
	public bool isOpenLibao = true;
	/**0，1激活 -1未激活*/
	public int cardstatus = -1;

	public bool isTouch = true;
	public bool isShark = true;

	/**  连接服务器*/
	public bool isConnect = false;

	/** 是否为限时特惠*/
	public bool isTehui;

	/// <summary>
	/// chanceState sets this to a random value from 1 to 14 each time a normal match starts
	/// loading, because Random.Range with ints excludes the upper bound.
	/// </summary>
	public int loadContentV;
	public bool isYellow;
	public int first;
	public static bool isShijia = true;
	/// <summary>
	/// Set by linkQiandao to the server's day count minus one; for example, a reply of 3 stores 2.
	/// </summary>
	public int days;

	/// <summary>
	/// Starts at 1; confirmLinqu and duihuanLinqu set it to 0 on success and to 1 on failure.
	/// </summary>
	public int confirmTehui = 1;
	
	/** 侧边栏**/
	public bool skillSq1;
	public bool skillSq2;
	public bool skillSq3;
	public bool addSpeed;
	
	public static bool isPVP;

	/**  pvp 等级升级使用技能的解锁情况*/
	public int  pvpskill1 =  1;
	public int  pvpskill2 =  1;
	public int  pvpskill3 =  1;

	/** pvp昵称 */
	public string pvpPlayer = string.Empty;

	/// <summary>
	/// Set once in Awake; stays null until the first instance has woken, so Instance must not be
	/// read earlier.
	/// </summary>
	private static GameFacadeManager mInstance;
	
	/// <summary>
	/// Set by getGameState to the entry it pops, and by syncStatesWithList to the top of the stack.
	/// </summary>
	public GameState lastState;
	
	/// <summary>
	/// Normally mirrors the top of stateList; closeState and chanceState both dispatch on it, so it
	/// must be updated before chanceState runs.
	/// </summary>
	public GameState currState;
	
	public GameState currUI;
	
	public GameState lastUI;

	public bool isPvpPower;
	
	/// <summary>
	/// Navigation stack, bottom first. The return paths rebuild it as Login, CarPort, then the
	/// target page. lastPage refuses to pop when one entry or fewer remain.
	/// </summary>
	public List<GameState> stateList = new List<GameState>();
	
	public static GameFacadeManager Instance {
		get {
			return mInstance;
		}
	}

	/// <summary>
	/// Assigns the task manager's new-player guide as its current task executor, replacing whatever
	/// was set before.
	/// </summary>
	public void enterGuide()
	{
		TaskManager.Instance.taskExec = TaskManager.Instance.newGuide;

	}
	
	/// <summary>
	/// The first instance to wake keeps the slot; later instances never replace it, so Instance
	/// keeps pointing at the original.
	/// </summary>
	private void Awake ()
	{
		if (mInstance == null) {
			mInstance = this;
		}
	}
	
	bool isCloseAudio;
	/// <summary>
	/// Reads PlayerPrefs on every get; a missing key yields 0 and therefore false. Setting true
	/// also stops all music, while setting false only stores 0 and does not restart anything.
	/// </summary>
	public bool IsCloseAudio {
		get {
			int key = PlayerPrefs.GetInt ("IsCloseAudio");
			if (key == 0) {
				isCloseAudio = false;
			} else {
				isCloseAudio = true;
			}
			return isCloseAudio;
		}
		set {
			isCloseAudio = value;
			if (isCloseAudio) {
				PlayerPrefs.SetInt ("IsCloseAudio", 1);
				SoundController.instance.stopALlMusic ();
			} else {
				PlayerPrefs.SetInt ("IsCloseAudio", 0);
			}
		}
	}

	bool isCloseYinxiao;

	/// <summary>
	/// The getter assigns through this property's own setter, so every read also writes the same
	/// value back to PlayerPrefs.
	/// </summary>
	public bool IsCloseYinxiao {
		get {
			int key = PlayerPrefs.GetInt ("IsCloseYinxiao");
			if (key == 1) {
				IsCloseYinxiao = true;
			} else {
				IsCloseYinxiao = false;
			}
			return isCloseYinxiao;
		}
		set {
			isCloseYinxiao = value;
			if (isCloseYinxiao) {
				PlayerPrefs.SetInt ("IsCloseYinxiao",1);
			} else {
				PlayerPrefs.SetInt ("IsCloseYinxiao", 0);
			}
		}
	}

	bool isCloseEngineSound;
	/// <summary>
	/// Kept in memory only, unlike the two flags above, so it starts as false for every new
	/// instance.
	/// </summary>
	public bool IsCloseEngineSound {
		get {
			return isCloseEngineSound;
		}
		set {
            isCloseEngineSound = value;
        }
	}


	// 获取汽车中文名字
	public string getCarName(int id)
	{
		// Uses the uint overload of GetCfg, while getCarNameByID uses the int overload; both
		// return the name field of the config found.
		CarConfig  car = ConfigManager.GetInstance().carsConfig.GetCfg((uint)id);
		return car.name;
	}

	// 获取汽车中文名字 by int
	public string getCarNameByID(int id)
	{
		CarConfig car = ConfigManager.GetInstance().carsConfig.GetCfg(id);
		return car.name;
	}

	/** 返回按钮 */
	public void backEscape()
	{
		// Escape first closes an open popup and restores a paused time scale, then returns without
		// navigating. Only when no popup is open does it step back one page.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (currPopUI != null && currPopUI.isOpen)
			{
				currPopUI.Exit();
				currPopUI = null;
				if (Time.timeScale == 0)
				{
					Time.timeScale = 1;
				}
				return;
			}
			lastPage();
		}
	}


	// 签到

	IEnumerator linkQiandao()
	{
		// Every server coroutine below sends the device identifier twice: once as the form token
		// in the body and once as the imei query parameter.
		Hashtable headers = new Hashtable ();
		headers.Add ("Content-Type", "application/x-www-form-urlencoded");
		string data = "token=" + SystemInfo.deviceUniqueIdentifier;
		byte[] bs = System.Text.Encoding.UTF8.GetBytes (data);
		WWW www = new WWW ("http://game-api.example/api.php?action=sign_in&imei=" + SystemInfo.deviceUniqueIdentifier, bs, headers); 
		yield return www;
		// On a transport error or an empty body it returns early and leaves isConnect unchanged.
		if(www.error != null || www.text == null || www.text == string.Empty)
		{
			yield break;
		}
		if(www.text != null && www.text != string.Empty)
		{
			isConnect = true;
			JsonData listJson = JsonMapper.ToObject (www.text);
			string result = listJson["result"].ToString();
			// Only result "0" records the day count and opens the sign-in page; any other result
			// does nothing further.
			if(result == "0")
			{
				days = int.Parse(listJson["days"].ToString()) - 1;
				UIManager.GetInstance().openUI(PageType.qiandao);
			}
		}

	}


	// 玩家昵称
	IEnumerator linkPlayer()
	{
		Hashtable headers = new Hashtable ();
		headers.Add ("Content-Type", "application/x-www-form-urlencoded");
		string data = "token=" + SystemInfo.deviceUniqueIdentifier;
		byte[] bs = System.Text.Encoding.UTF8.GetBytes (data);
		Debug.Log("imei---  " + SystemInfo.deviceUniqueIdentifier);
		WWW www = new WWW ("http://game-api.example/api.php?action=checkuser&imei=" + SystemInfo.deviceUniqueIdentifier , bs, headers); 
		yield return www;
		if(www.error != null || www.text == null || www.text == string.Empty)
		{
			// Yielding 1 waits one frame rather than ending the coroutine, so the next check alone
			// decides whether the body is parsed.
			yield return 1;
		}if(www.error == null || www.error == string.Empty)
		{
			if(www.text != null && www.text != string.Empty)
			{
				isConnect = true;
				JsonData listJson = JsonMapper.ToObject (www.text);
				string usename = listJson["name"].ToString();
				// An empty name from the server clears pvpPlayer instead of keeping an older
				// nickname.
				if(usename != string.Empty)
				{
					pvpPlayer = usename;
				}else{
					pvpPlayer = string.Empty;
				}
			}
		}
	}

	// 保存玩家昵称
	IEnumerator savePlayer(string nickname)
	{
		Hashtable headers = new Hashtable ();
		headers.Add ("Content-Type", "application/x-www-form-urlencoded");
		string data = "token=" + SystemInfo.deviceUniqueIdentifier;
		byte[] bs = System.Text.Encoding.UTF8.GetBytes (data);
		// EscapeUriString percent-encodes characters such as spaces and non-ASCII text before the
		// name goes into the query string.
		nickname = System.Uri.EscapeUriString(nickname);
		WWW www = new WWW ("http://game-api.example/api.php?action=savename&imei=" + SystemInfo.deviceUniqueIdentifier + "&name=" + nickname, bs, headers); 
		yield return www;
		if(www.error != null || www.text == null || www.text == string.Empty)
		{
			yield break;
		}

		if(www.text != null && www.text != string.Empty)
		{
			JsonData listJson = JsonMapper.ToObject (www.text);
			string result = listJson["result"].ToString();
			if(result == "0")
			{
				// On success the stored nickname is copied from the avatar page's label, not from
				// the argument, and then the page closes; this requires that page to be
				// retrievable.
				xiugaitouxiangUI ui = UIManager.GetInstance().getUI(PageType.touxiang) as xiugaitouxiangUI;
				pvpPlayer = ui.nameL.text;
				ui.close();
			}else if(result == "1")
			{
				xiugaitouxiangUI ui = UIManager.GetInstance().getUI(PageType.touxiang) as xiugaitouxiangUI;
				ui.nameL.text = "不能含非法字符!";
			}else{
				xiugaitouxiangUI ui = UIManager.GetInstance().getUI(PageType.touxiang) as xiugaitouxiangUI;
				ui.nameL.text = "参数不能为空";
			}
		}
	}

	public void savePvpPlayer(string nickname)
	{
		// Starting coroutines by name limits them to one argument, and lets StopCoroutine with the
		// same string stop them.
		StartCoroutine("savePlayer",nickname);
	}

	public void connetPlayer()
	{
		StartCoroutine("linkPlayer");
	}	

	public void connectQiandao()
	{
		StartCoroutine ("linkQiandao");
	}

	public void connectTehui()
	{
		StartCoroutine ("linkTehui");
	}

	public void connectMonth()
	{
		StartCoroutine("linkMonth");
	}

	public void confirmMonthCard()
	{
		StartCoroutine("confirmMonth");
	}

	public void cnfirmLinqu()
	{
		StartCoroutine("confirmLinqu");
	}

	/// <summary>
	/// The check=0 query only reads the card status. Results "0", "1" and "2" map directly onto
	/// cardstatus, and any other value leaves it as it was.
	/// </summary>
	IEnumerator linkMonth()
	{
		Hashtable headers = new Hashtable ();
		headers.Add ("Content-Type", "application/x-www-form-urlencoded");
		string data = "token=" + SystemInfo.deviceUniqueIdentifier;
		byte[] bs = System.Text.Encoding.UTF8.GetBytes (data);
		WWW www = new WWW ("http://game-api.example/api.php?action=monthcard&imei=" + SystemInfo.deviceUniqueIdentifier + "&check=0", bs, headers); 
		yield return www;
		if(www.error != null || www.text == null || www.text == string.Empty)
		{
			isConnect = false;
			StopCoroutine("linkMonth");
			yield return null;
		}
		
		isConnect = true;
		JsonData listJson = JsonMapper.ToObject (www.text);
		string result = listJson["result"].ToString();
		if(result == "0")
		{
			cardstatus = 0;
		}else if(result == "1")
		{
			cardstatus = 1;
		}else if(result == "2")
		{
			cardstatus = 2;
		}
	}

	/// <summary>
	/// The check=1 query confirms the card. Results "3" and "4" both set cardstatus to 2 and grant
	/// the reward through the shop page; other results change nothing.
	/// </summary>
	IEnumerator confirmMonth()
	{
		Hashtable headers = new Hashtable ();
		headers.Add ("Content-Type", "application/x-www-form-urlencoded");
		string data = "token=" + SystemInfo.deviceUniqueIdentifier;
		byte[] bs = System.Text.Encoding.UTF8.GetBytes (data);
		WWW www = new WWW ("http://game-api.example/api.php?action=monthcard&imei=" + SystemInfo.deviceUniqueIdentifier + "&check=1", bs, headers); 
		yield return www;
		if(www.error != null || www.text == null || www.text == string.Empty)
		{
			isConnect = false;
			StopCoroutine("confirmMonth");
			yield return null;
		}
		
		isConnect = true;
		JsonData listJson = JsonMapper.ToObject (www.text);
		string result = listJson["result"].ToString();
		ShangchengUI scUI = UIManager.GetInstance().getUI(PageType.shop) as ShangchengUI;
		if(result == "3")
		{
			cardstatus = 2;
			scUI.payJiangli();
		}else if(result == "4")
		{
			cardstatus = 2;
			scUI.payJiangli();
		}
	}

	/// <summary>
	/// The sure=0 query only asks whether the offer is available; isTehui becomes true only for
	/// result "0".
	/// </summary>
	IEnumerator linkTehui()
	{
		Hashtable headers = new Hashtable ();
		headers.Add ("Content-Type", "application/x-www-form-urlencoded");
		string data = "token=" + SystemInfo.deviceUniqueIdentifier;
		byte[] bs = System.Text.Encoding.UTF8.GetBytes (data);
		WWW www = new WWW ("http://game-api.example/api.php?action=preferential&imei=" + SystemInfo.deviceUniqueIdentifier + "&sure=0", bs, headers); 
		yield return www;
		if(www.error != null || www.text == null || www.text == string.Empty)
		{
			isConnect = false;
			StopCoroutine("linkTehui");
			yield return null;
		}
		
		isConnect = true;
		if(www == null)
		{
			yield return null;
		}
		JsonData listJson = JsonMapper.ToObject (www.text);
		string result = listJson["result"].ToString();
		if(result == "0")
		{
			isTehui = true;
		}else{
			isTehui = false;
		}
	}

	/// <summary>
	/// The sure=1 query claims the offer. On success it hides the car-port button, clears isTehui
	/// and hands out the bonus; otherwise it shows a failure tip.
	/// </summary>
	IEnumerator confirmLinqu()
	{
		Hashtable headers = new Hashtable ();
		headers.Add ("Content-Type", "application/x-www-form-urlencoded");
		string data = "token=" + SystemInfo.deviceUniqueIdentifier;
		byte[] bs = System.Text.Encoding.UTF8.GetBytes (data);
		WWW www = new WWW ("http://game-api.example/api.php?action=preferential&imei=" + SystemInfo.deviceUniqueIdentifier + "&sure=1", bs, headers); 
		yield return www;
		if(www.error != null || www.text == null || www.text == string.Empty)
		{
			isConnect = false;
			StopCoroutine("confirmLinqu");
			yield return null;
		}
		
		JsonData listJson = JsonMapper.ToObject (www.text);
		string result = listJson["result"].ToString();
		if(result == "0")
		{
			confirmTehui = 0;
			Instance.isTehui = false;
			UICarPort.Instance.meiritehuiBtn.gameObject.SetActive(false);
			MeiritehuiUI meiriUI = UIManager.GetInstance().getUI(PageType.tehui) as MeiritehuiUI;
			meiriUI.getBonus();
		}else{
			confirmTehui = 1;
			Instance.openTipTxt("领取失败");
		}
	}

	public void duihuan(string codeStr)
	{
		StartCoroutine("duihuanLinqu",codeStr);
	}


	IEnumerator duihuanLinqu(string code)
	{
		Hashtable headers = new Hashtable ();
		headers.Add ("Content-Type", "application/x-www-form-urlencoded");
		string data = "token=" + SystemInfo.deviceUniqueIdentifier;
		byte[] bs = System.Text.Encoding.UTF8.GetBytes (data);
		WWW www = new WWW ("http://game-api.example/api.php?action=recvcompensation&imei=" + SystemInfo.deviceUniqueIdentifier + "&code=" + code, bs, headers); 
		Debug.Log("SystemInfo.deviceUniqueIdentifier " + SystemInfo.deviceUniqueIdentifier + "c  " + code);
		yield return www;
		if(www.error != null)
		{
			isConnect = false;
			StopCoroutine("duihuanLinqu");
			yield return null;
		}

		JsonData listJson = JsonMapper.ToObject (www.text);
		string result = listJson["result"].ToString();
		if(result == "0")
		{
			confirmTehui = 0;
			string price = listJson["price"].ToString();
			string carid = listJson["carid"].ToString();
			int id = int.Parse(carid);
			// The success branch opens the redeem page, while the failure branches only fetch an
			// already existing one.
			DuihuanUI ui = UIManager.GetInstance().openUI(PageType.duihuan) as DuihuanUI;
			// The reply's price is multiplied by 1000 before it is written to Money; for example,
			// price "5" writes 5000.
			int p = int.Parse(price) * 1000;
			ConfigManager.GetInstance().Money = p;
			// A car id of 0 or less means no car comes with the code, so nothing is unlocked.
			if(id > 0)
			{
				ConfigManager.GetInstance().setUnlockCar(id);
			}

			ui.textL.text = "成功领取";
		}else if(result == "1")
		{
			confirmTehui = 1;
			DuihuanUI ui = UIManager.GetInstance().getUI(PageType.duihuan) as DuihuanUI;
			ui.textL.text ="参数格式不正确";
		}else if(result == "2")
		{
			confirmTehui = 1;
			DuihuanUI ui = UIManager.GetInstance().getUI(PageType.duihuan) as DuihuanUI;
			ui.textL.text = "兑换码错误";
		}

	}

	/** 设置状态参数*/
	public void addGameState (GameState value)
	{
		// Pushing the state that is already current is ignored, so this method never adds the same
		// state twice in a row.
		if (value == currState) {
			return;
		}

		// Going to CarPort first trims the stack back to Login. For example, [Login, CarPort,
		// LevelUI, readyMatch] becomes [Login], and then [Login, CarPort] after the push.
		if (value == GameState.CarPort) {
			if (stateList.Count > 0) {
				while (stateList[stateList.Count - 1] != GameState.Login) {
					// List.Remove deletes the first element equal to the top value, so it pops the
					// top only while that state appears once in the list.
					stateList.Remove (stateList[stateList.Count - 1]);
					if (stateList.Count <= 0) {
						break;
					}
				}
			}
		}
		stateList.Add (value);
		currState = value;
	}


	/** 获取当前值*/
	public void getGameState ()
	{

		// sta 0 means step back to the entry below; -1 means reset to the car port. The state that
		// was popped decides which applies.
		int  sta = 0;
		if (stateList.Count - 1 > 0) {
			lastState = stateList [stateList.Count - 1];
		}

		// The shop opened from the level list or the match-ready page returns to that page. For
		// example, [Login, CarPort, LevelUI, scUI] pops to LevelUI, while [Login, CarPort, scUI]
		// resets to [Login, CarPort].
		if (lastState == GameState.scUI && stateList.Count > 1
		    && (stateList[stateList.Count-2] == GameState.LevelUI || stateList[stateList.Count-2] == GameState.readyMatch)) {
			sta = 0 ;
		}else if (lastState == GameState.treasureUI || lastState == GameState.scUI || lastState == GameState.chengjiu) {
			sta = -1;
		}

		// closeState runs while currState still names the page being left, so that page's UI is
		// the one closed.
		stateList.Remove (stateList [stateList.Count - 1]);
		closeState ();

		if (sta == 0) {
			currState = stateList[stateList.Count-1];
		}else{
			stateList.Clear();
			stateList.Add(GameState.Login);
			stateList.Add(GameState.CarPort);
			currState = stateList[stateList.Count-1];
		}
	}

	/** 返回当前值*/
	public void lastPage ()
	{
		// With one entry or none there is nothing to return to, and the stack is left untouched.
		if (stateList.Count <= 1) {
			return;
		}
		getGameState ();
		// getGameState has already moved currState, so chanceState opens the page being returned
		// to.
		chanceState ();
		pressBtn = null;
		// The top bar is reset and the mask hidden after every back step, whichever page is shown.
		TopUI ui = UIManager.GetInstance ().getUI (PageType.top) as TopUI;
		ui.resetSp ();
		UIManager.GetInstance ().maskUI.gameObject.SetActive (false);
	}

	// Use this for initialization
	void Start () 
	{

	}

	public void syncStatesWithList()
	{
		// Needs at least two entries. lastState takes the top and currState the entry just below
		// it, without changing the list.
		lastState = stateList [stateList.Count - 1];
		currState = stateList [stateList.Count - 2];
	}

	/** 进入关卡*/
	public void enterMatch(int Id = -1,int idx = -1)
	{
		CarConfig car = null;
		LevelConfig level = null;

		// An idx of -1 uses the car currently selected in ConfigManager; otherwise the given car
		// is used.
		if (idx== -1) {
			car = ConfigManager.GetInstance().carsConfig.GetCfg((uint)ConfigManager.GetInstance().Idx);
		}else{
			car = ConfigManager.GetInstance().carsConfig.GetCfg(idx);
		}

		// An Id of -1 replays the current level, and the chosen id is written back as CurrLevel so
		// that chanceState and loadLevel read the same level.
		if (Id == -1) {
			Id = ConfigManager.GetInstance().CurrLevel;
		}

		ConfigManager.GetInstance().CurrLevel = Id;
		level = ConfigManager.GetInstance().levelsConfig.GetCfg(Id);

		if (car != null)
		{
			MatchManager.matchType = (MatchType)level.matchtype;

			// A fresh EquipPart replaces the previous one, so only CarID is set and any test-car
			// id from a trial drive is not carried over.
			EquipPart equipPart = new EquipPart();
			equipPart.CarID = car.ID;

			Player.GetInstance().UserMod.equipParts = equipPart;

			nextPage(GameState.Matching);
		}else{
			Debug.Log("不存在关卡ID----" + Id + "-----  " + idx);
		}
	}

	/** 进入竞技赛*/
	public void loadPVPLevel()
	{
		CarConfig car = ConfigManager.GetInstance().carsConfig.GetCfg((uint)MatchManager.playerCarID);
		// The match type is set even when the car lookup fails, in which case no navigation
		// happens.
		MatchManager.matchType = MatchType.JINJI_MATCH;

		if (car != null)
		{
			EquipPart equipPart = new EquipPart();
			equipPart.CarID = car.ID;

			Player.GetInstance().UserMod.equipParts = equipPart;

			Instance.nextPage(GameState.JinjiMatching);
		}
	}

	/** 进入关卡*/
	public void loadShijiaLevel(int ID)
	{

		// A trial drive stores the car in testCarID rather than CarID; getCarQianghuaConfig checks
		// that field first.
		ConfigManager.currShijia = ID;

		EquipPart equipPart = new EquipPart();
		equipPart.testCarID = ID;

		Player.GetInstance().UserMod.equipParts = equipPart;

		nextPage(GameState.Matching);

		// The counter rises right after nextPage returns; the scene load runs asynchronously, so
		// this happens before the new scene is ready.
		ConfigManager.GetInstance().ShijiaNum ++;
	}

	/** 下一个场景*/
	public void nextGotoPage (GameState state)
	{
		// Replaces the top entry instead of pushing, and does not run closeState. If state equals
		// currState, addGameState returns early and the list ends up one entry shorter.
		if (stateList.Count > 0) {
			stateList.Remove (stateList [stateList.Count - 1]);
			addGameState (state);
			chanceState ();
		}
	}


	/** 下一个场景*/
	public void nextPage (GameState state)
	{
		// The order matters: close the old page while currState still names it, push the new
		// state, then open the new page.
		closeState ();
		addGameState (state);
		chanceState ();
	}

	public void openTipTxt(string str)
	{
		Tip2UI tip = UIManager.GetInstance().openUI(PageType.tip2) as Tip2UI;
		tip.pushInfo(-1,1,str);
		tip.startPop();
	}

	public void pvpFinish()
	{
		// Pops down to Login, then pushes CarPort and jinjiUI directly. This bypasses
		// addGameState, so neither its duplicate check nor its CarPort trimming applies.
		while (stateList[stateList.Count-1] != GameState.Login) {
			stateList.Remove(stateList[stateList.Count-1]);
		}
		stateList.Add (GameState.CarPort);
		stateList.Add (GameState.jinjiUI);

		currState = GameState.jinjiUI;
		chanceState ();
	}

	/** 设置道具数量*/
	public void setItemNum(int type, int num)
	{
		// Only types 1 to 3 are stored; any other type is ignored.
		switch (type)
		{
		case 1:
			ConfigManager.GetInstance().CurrItem1 = num;
			break;
		case 2:
			ConfigManager.GetInstance().CurrItem2 = num;
			break;
		case 3:
			ConfigManager.GetInstance().CurrItem3 = num;
			break;
		}
	}

	public string getSkillName(int skillType)
	{
		// Skill types other than 1 to 3 return an empty string; the same holds in
		// getSkillSpriteName.
		string name = string.Empty;
		switch (skillType) {
		case 1:
			name = "冲刺" ;
			break;
		case 2:
			name = "护盾" ;
			break;
		case 3:
			name = "闪电" ;
			break;
		}
		
		return name;
	}
	public string getSkillSpriteName(int skillType)
	{
		string name = string.Empty;
		switch (skillType) {
		case 1:
			name = "jiasu" ;
			break;
		case 2:
			name = "wudi" ;
			break;
		case 3:
			name = "hudun" ;
			break;
		}
		
		return name;
	}

	public bool payFailByGotoShop (PageType p, bool gotoShop = true)
	{
		ConfigManager config = ConfigManager.GetInstance();
		// The page's price config is looked up by the enum's name, so the PageType names must
		// match the config keys.
		PageConfig page = config.pagesConfig.GetCfg(p.ToString());
		if (page.priceMoney != null && page.priceMoney != string.Empty)
		{
			// Returns true when every configured price is covered, or when none is configured. For
			// example, Money 800 and priceMoney "500" writes -500 to Money.
			if (config.Money >= int.Parse(page.priceMoney))
			{
				ConfigManager.GetInstance().Money = int.Parse(page.priceMoney) * -1;
			}else{
				// On a shortfall it returns false and, when gotoShop is set, pushes the shop page.
				if(gotoShop){
					Instance.nextPage (GameState.scUI);
				}
				return false;
			}
		}

		if (page.priceDiamond != null && page.priceDiamond != string.Empty)
		{
			if (config.Diamond >= int.Parse(page.priceDiamond))
			{
				ConfigManager.GetInstance().Diamond = int.Parse(page.priceDiamond) * -1;
			}else{
				if(gotoShop){
					Instance.nextPage (GameState.scUI);
				}
				return false;
			}
		}
		return true;
	}

	public bool payFailByGotoShop (int priceMoney)
	{
		// Delegates with a diamond price of 0, which gives the default gotoShop and isTip.
		return payFailByGotoShop (priceMoney, 0);
	}

	public bool payFailByGotoShop (int priceMoney, int priceDiamond, bool gotoShop = true, bool isTip = true)
	{
		ConfigManager config = ConfigManager.GetInstance();

		// A money price of 0 returns true without charging anything. For example, Money 300 and
		// price 300 passes the check and writes -300.
		if (priceMoney != 0)
		{
			if (config.Money >= priceMoney)
			{
				ConfigManager.GetInstance().Money = priceMoney * -1;
				return true;
			}else{

				if(isTip) {
				openTipTxt("金币不足");
				}

			}
			return false;
		}

		return true;
	}

	public bool payFailByGotoShop(int priceMoney, int priceDiamond, int type, bool isRetCalculateMoney = true)
	{
		ConfigManager config = ConfigManager.GetInstance();
		
		if (priceMoney != 0)
		{
			// With isRetCalculateMoney false the charge never happens, so any non-zero price falls
			// through to the shortage handling and returns false.
			if (config.Money >= priceMoney && isRetCalculateMoney)
			{
				ConfigManager.GetInstance().Money = priceMoney * -1;
				return true;
			}

			// Type 1 opens the purchase dialog with the price, type 2 shows a tip, and any other
			// type returns false silently.
			if(type == 1)
			{
				GoumaiDefUI ui =  UIManager.GetInstance().openUI(PageType.goumaidef) as GoumaiDefUI; 
				ui.setText(priceMoney,0,null,null);
			}else if(type == 2){
				openTipTxt("金币不足");
			}
			return false;
		}
		
		return true;
	}
	/** 技能强化*/
	public QianghuaConfig getCarQianghuaConfig ()
	{
		// A test-car id other than -1 means a trial drive, whose enhancement config is always read
		// at level 0; otherwise the selected car is read at its stored level.
		if (Player.GetInstance().UserMod.equipParts.testCarID != -1)
		{
			return ConfigManager.GetInstance().qianghuasConfig.GetCfg(Player.GetInstance().UserMod.equipParts.testCarID, 0);
		}
		return ConfigManager.GetInstance().qianghuasConfig.GetCfg (ConfigManager.GetInstance().Idx, ConfigManager.GetInstance().getCarLevel(ConfigManager.GetInstance().Idx));
	}
	
	/** 技能强化*/
	public QianghuaConfig getCarQianghuaConfig (int carId)
	{
		// Reads the enhancement config for the given car at that car's stored level.
		return ConfigManager.GetInstance().qianghuasConfig.GetCfg (carId, ConfigManager.GetInstance().getCarLevel(carId));
	}


	/** 技能强化*/
	public ItemConfig getSkillItem(SkillType t, int ID = -1)
	{
		// An ID of -1 reads the item at the skill's stored level; any other ID is passed through
		// as the level.
		if (ID == -1)
		{
			return ConfigManager.GetInstance().itemsConfig.getItems((int)t,ConfigManager.GetInstance().getPrefsLevelSkill((int)t));
		}
		
		return ConfigManager.GetInstance().itemsConfig.getItems((int)t,ID);
	}

	/** 技能强化*/
	public bool toStrongSkill(SkillType t)
	{
		ConfigManager config = ConfigManager.GetInstance();
		// Looks up the next level before storing it. For example, stored level 2 looks up level 3;
		// if that item exists it stores 3 and returns false, and if it does not, nothing changes
		// and true signals the top level.
		int skill_level = config.getPrefsLevelSkill ((int)t);
		int type = (int)t;
		skill_level ++;

		ItemConfig item = config.itemsConfig.getItems (type, skill_level);
		if( item == null)
		{
			return true;
		}
		Debug.Log("dang qian level " + skill_level);
		config.setPrefsLevelSkill ((int)t, skill_level);
		return false;
	}
	
	void closeState()
	{
		// readyMatch is handled by this first check, so the matching branch at the end of the
		// chain is never reached.
		if (currState == GameState.readyMatch) {
			UIManager.GetInstance().closeUI(PageType.readymatch);
		}

		if (currState == GameState.treasureUI)
		{
			UIManager.GetInstance().closeUI(PageType.treasure);
		
		}else if (currState == GameState.chengjiu)
		{
			UIManager.GetInstance().closeUI(PageType.chengjiu);
			
		}else if (currState == GameState.CarPort) {
			UIManager.GetInstance().closeUI (PageType.carport);
		} else if (currState == GameState.scUI) {
			UIManager.GetInstance().closeUI (PageType.shop);
		} else if (currState == GameState.chengjiu) {
			UIManager.GetInstance().closeUI (PageType.chengjiu);
		} else if (currState == GameState.LevelUI) {
			UIManager.GetInstance().closeUI (PageType.level);
			
		} else if (currState == GameState.jinjiUI) {
			UIManager.GetInstance().closeUI (PageType.pvp);
		}else if (currState == GameState.readyMatch) {
			UIManager.GetInstance().closeUI (PageType.readymatch);
		}
	}
	
	void chanceState()
	{		
		// Dispatches on currState. Page states swap NGUI pages in place, while states that need a
		// different scene start a loading coroutine.
		string currlevelName = Application.loadedLevelName;

		LevelConfig level = null;
		Loading loadUI = null;

		if (currState == GameState.treasureUI)
		{
			UIManager.GetInstance().openUI(PageType.treasure);
			
		}else if (currState == GameState.chengjiu)
		{
			UIManager.GetInstance().openUI(PageType.chengjiu);
			
		}else if (currState == GameState.backChuji){
			StartCoroutine("backChuji");
		}else if (currState == GameState.CarPort) {
			// If the car-port scene is already loaded, only its page is opened; otherwise a
			// loading screen is shown and the scene is loaded first.
			if(currlevelName == "cheku")
			{
					UIManager.GetInstance().openUI(PageType.carport);
			}else{
				loadUI = UIManager.GetInstance().openUI (PageType.load) as Loading;
				StartCoroutine("loadCheku");
			}
		} else if (currState == GameState.scUI) {
				UIManager.GetInstance().closeUI (PageType.carport);
				UIManager.GetInstance().openUI (PageType.shop);
		} else if (currState == GameState.backLevel) {
			StartCoroutine("backLevel");
		} else if (currState == GameState.backJinji) {
			loadUI = UIManager.GetInstance().openUI (PageType.load) as Loading;
			StartCoroutine("backJinji");
		}
		else if (currState == GameState.LevelUI) {
			UIManager.GetInstance().closeUI (PageType.carport);
			UIManager.GetInstance().openUI (PageType.level);
			
		}else if (currState == GameState.readyMatch) {
			UIManager.GetInstance().closeUI (PageType.level);
			UIManager.GetInstance().openUI (PageType.readymatch);
			
		} else if (currState == GameState.jinjiUI) {
			UIManager.GetInstance().closeUI (PageType.carport);
			UIManager.GetInstance().openUI (PageType.pvp);
		
		}
		else if (currState == GameState.Matching)
		{
			// The match type is re-read from the level config here, so it overrides any value set
			// earlier by enterMatch.
			level = ConfigManager.GetInstance().levelsConfig.GetCfg(ConfigManager.GetInstance().CurrLevel);
			MatchManager.matchType = (MatchType)level.matchtype;
			SoundController.instance.stopALlMusic ();
			
			loadContentV = UnityEngine.Random.Range(1, 15);
			
			Loading loadUI1 = UIManager.GetInstance().openUI(PageType.load) as Loading;
			StartCoroutine("loadLevel", level);
		}
		else if (currState == GameState.JinjiMatching)
		{
			level = ConfigManager.GetInstance().levelsConfig.GetCfg(ConfigManager.GetInstance().CurrLevel);
			MatchManager.matchType = MatchType.JINJI_MATCH;
			SoundController.instance.stopALlMusic ();
			// The arena path reads CurrLevel only to pass a config; loadLevel ignores its scene
			// for arena matches.
			StartCoroutine("loadLevel", level);
		}
		else if(currState == GameState.Login)
		{
			StartCoroutine("loadLogin");
		}
	}

	/** 按支付类型和金额获取计费点编号 */
	public static string convertRMB2Order(int type, int rmb)
	{
		// Unknown types return the fallback code, while a known type with an unlisted amount
		// returns "none". For example, type 2 with 29 gives "10008", type 2 with 6 gives "none",
		// and type 9 gives "10015".
		switch (type) {
		case 1:
			switch (rmb) {
			case 2: return "10001";
			case 6: return "10002";
			case 8: return "10003";
			case 10: return "10004";
			case 15: return "10005";
			case 30: return "10006";
			}
			break;
		case 2:
			switch (rmb) {
			case 10: return "10007";
			case 29: return "10008";
			}
			break;
		case 3:
			switch (rmb) {
			case 30: return "10009";
			case 20: return "10010";
			}
			break;
		case 4:
			switch (rmb) {
			case 7: return "10011";
			case 12: return "10012";
			case 20: return "10013";
			case 26: return "10014";
			}
			break;
		default:
			return "10015";
		}
		return "none";
	}
	
	IEnumerator loadLevel(LevelConfig cfg)
	{
		int levelId = ConfigManager.GetInstance().CurrLevel;

		// Random.Range(1, 7) gives 1 to 6, but every arena case loads the _1 spawn set and sets
		// pvpsaidao to 1.
		int r = UnityEngine.Random.Range(1, 7);
		string url = string.Empty;
		
		// Arena matches always load map6; all other matches load the scene named in the level
		// config.
		if (MatchManager.matchType == MatchType.JINJI_MATCH) {
			url = "map6";
		}else{
			url = cfg.sceneID;
		}
		theAsync = Application.LoadLevelAsync(url);
		
		// Waits one frame per loop until the scene has finished loading, so the spawn prefab is
		// instantiated into the new scene.
		while (!theAsync.isDone) {
			yield return 0;	
		}
		// Runs after the load, when the previous scene's assets are no longer referenced and can
		// be freed.
		Resources.UnloadUnusedAssets();   
		System.GC.Collect();
		
		GameObject carBornPoint;
		if (MatchManager.matchType == MatchType.KILL_MATCH )
		{
			// The spawn prefab's path is a match prefix, the scene and the lane. For example,
			// KILL_MATCH, scene "map2" and saidao 3 load "kill_map2_3" under the born-point path;
			// match types not listed here spawn nothing.
			carBornPoint = Instantiate(Resources.Load (ResourcePathDefine.ResourceBornPointPath + ("kill_" + url + "_" + cfg.saidao ))) as  GameObject;

		}else if(MatchManager.matchType == MatchType.LAP_MATCH || MatchManager.matchType == MatchType.GOLD_MATCH)
		{
			carBornPoint = Instantiate (Resources.Load (ResourcePathDefine.ResourceBornPointPath + ("lap_" + url + "_" + cfg.saidao))) as  GameObject;

		}else if(MatchManager.matchType == MatchType.TAOTAI_MATCH)
		{
			carBornPoint = Instantiate (Resources.Load (ResourcePathDefine.ResourceBornPointPath + ("taotai_" + url + "_" + cfg.saidao))) as  GameObject;

		}else if(MatchManager.matchType == MatchType.TIME_MATCH || MatchManager.matchType == MatchType.ADDTIME_MATCH)
		{
			carBornPoint = Instantiate (Resources.Load (ResourcePathDefine.ResourceBornPointPath + ("time_" + url + "_" + cfg.saidao))) as  GameObject;
		}else if(MatchManager.matchType == MatchType.PAOKU_MATCH)
		{
			carBornPoint = Instantiate (Resources.Load (ResourcePathDefine.ResourceBornPointPath + ("paoku_" + url + "_" + cfg.saidao))) as  GameObject;
		
		}else if(MatchManager.matchType == MatchType.JINJI_MATCH)
		{
			switch (r)
			{
			case 1:
				carBornPoint = Instantiate (Resources.Load (ResourcePathDefine.ResourceBornPointPath + ("jinji_" + url + "_1"))) as  GameObject;
				MatchManager.pvpsaidao = 1;
				break;
			case 2:
				carBornPoint = Instantiate (Resources.Load (ResourcePathDefine.ResourceBornPointPath + ("jinji_" + url + "_1"))) as  GameObject;
				MatchManager.pvpsaidao = 1;
				break;
			case 3:
				carBornPoint = Instantiate (Resources.Load (ResourcePathDefine.ResourceBornPointPath + ("jinji_" + url + "_1"))) as  GameObject;
				MatchManager.pvpsaidao = 1;
				break;
			case 4:
				carBornPoint = Instantiate (Resources.Load (ResourcePathDefine.ResourceBornPointPath + ("jinji_" + url + "_1"))) as  GameObject;
				MatchManager.pvpsaidao = 1;
				break;
			case 5:
				carBornPoint = Instantiate (Resources.Load (ResourcePathDefine.ResourceBornPointPath + ("jinji_" + url + "_1"))) as  GameObject;
				MatchManager.pvpsaidao = 1;
				break;
			case 6:
				carBornPoint = Instantiate (Resources.Load (ResourcePathDefine.ResourceBornPointPath + ("jinji_" + url + "_1"))) as  GameObject;
				MatchManager.pvpsaidao = 1;
				break;
			}
		}
		StopCoroutine("loadLevel");
	}

	IEnumerator backChuji()
	{
		// isLoad stays true from here until the car-port scene has loaded and the music has
		// restarted; the other loaders share this pattern.
		theAsync = Application.LoadLevelAsync("cheku");
		isLoad = true;
		while (!theAsync.isDone) {
			yield return 0;	
		}
		Resources.UnloadUnusedAssets();  
		System.GC.Collect();
		SoundController.instance.PlayBgmSound ("zhujiemian", true);
		isLoad = false;
		
		// Rebuilds the stack as [Login, CarPort], and nextPage then adds readyMatch. closeState
		// has no branch for backChuji, so no page is closed first.
		while (stateList[stateList.Count-1] != GameState.Login) {
			stateList.Remove(stateList[stateList.Count-1]);
		}
		
		
		if (!UIManager.GetInstance().isExistPage (PageType.top)) {
			UIManager.GetInstance().openUI (PageType.top);
		}
		
		stateList.Add (GameState.CarPort);
		nextPage (GameState.readyMatch);
		
		StopCoroutine ("backChuji");
		
	}


	IEnumerator backJinji()
	{
		// Same sequence as backChuji, but it ends on the arena page.
		theAsync = Application.LoadLevelAsync("cheku");
		isLoad = true;
		while (!theAsync.isDone) {
			yield return 0;	
		}
		Resources.UnloadUnusedAssets();  
		System.GC.Collect();
		SoundController.instance.PlayBgmSound ("zhujiemian", true);
		isLoad = false;
		
		while (stateList[stateList.Count-1] != GameState.Login) {
			stateList.Remove(stateList[stateList.Count-1]);
		}
		
		
		if (!UIManager.GetInstance().isExistPage (PageType.top)) {
			UIManager.GetInstance().openUI (PageType.top);
		}
		
		stateList.Add (GameState.CarPort);
		nextPage (GameState.jinjiUI);
		
		StopCoroutine ("backJinji");
		
	}
	
	
	IEnumerator backLevel()
	{
		theAsync = Application.LoadLevelAsync("cheku");
		isLoad = true;
		while (!theAsync.isDone) {
			yield return 0;	
		}
		Resources.UnloadUnusedAssets();  
		System.GC.Collect();
		SoundController.instance.PlayBgmSound ("zhujiemian", true);
		isLoad = false;

		// Unlike the two loaders above, this one stops popping if the list empties before a Login
		// entry is found.
		if (stateList.Count > 0) {
			while (stateList[stateList.Count-1] != GameState.Login) {
				stateList.Remove(stateList[stateList.Count-1]);
				if (stateList.Count <= 0) {
					break;
				}
			}
		}

		
		if (!UIManager.GetInstance().isExistPage (PageType.top)) {
			UIManager.GetInstance().openUI (PageType.top);
		}

		stateList.Add (GameState.CarPort);
		nextPage (GameState.LevelUI);
		
		StopCoroutine ("backLevel");
		
	}
	// 车库加载
	IEnumerator loadCheku()
	{
		// After the scene loads it only makes sure the top bar exists; the car-port page itself is
		// not opened here.
		theAsync = Application.LoadLevelAsync("cheku");
		isLoad = true;
		while (!theAsync.isDone) {
			yield return 0;	
		}
		Resources.UnloadUnusedAssets();  
		System.GC.Collect();
		SoundController.instance.PlayBgmSound ("zhujiemian", true);
		isLoad = false;
		
		UICarPort ui = UIManager.GetInstance().getUI (PageType.carport) as UICarPort;
		
		if (!UIManager.GetInstance().isExistPage (PageType.top)) {
			UIManager.GetInstance().openUI (PageType.top);
		}
			
		StopCoroutine ("cheku");
	}

	// 登录界面
	IEnumerator loadLogin()
	{
		// Loads the login scene without unloading assets afterwards, unlike the car-port loaders.
		theAsync = Application.LoadLevelAsync("login");
		isLoad = true;
		while (!theAsync.isDone) {
			yield return 0;	
		}
		
		isLoad = false;
		StopCoroutine ("login");
		
	}
	
	// 关卡加载
	IEnumerator loadGuanka()
	{
		// Loads the level scene and only toggles isLoad around the wait.
		theAsync = Application.LoadLevelAsync("level");
		isLoad = true;
		while (!theAsync.isDone) {
			yield return 0;	
		}
		
		isLoad = false;
		
	}

	// pvp加载
	IEnumerator loadPvp()
	{
		// Opens the arena page once the pvp scene has loaded.
		theAsync = Application.LoadLevelAsync("pvp");
		isLoad = true;
		while (!theAsync.isDone) {
			yield return 0;	
		}
		
		isLoad = false;
		
		UIManager.GetInstance().openUI (PageType.pvp);
	}

	/// <summary>
	/// The scene load currently being waited on; each loader overwrites it when it starts.
	/// </summary>
	AsyncOperation theAsync;


	/// <summary>
	/// True while a scene-loading coroutine is waiting for its load to finish.
	/// </summary>
	bool isLoad;

	public void setCarColor(GameObject go,string c)
	{
		if(c != null && c != string.Empty)
		{
			
		}
	}

	public string getMatchName(int matchType)
	{
		// Match types not listed here return an empty string.
		if (matchType == 6) {
			return "竞技赛";
		}else if(matchType == 2)
		{
			return "排位赛";
		}else if(matchType == 1)
		{
			return "击杀赛";
		}else if (matchType== 5)
		{
			return "死亡赛";
		}else if (matchType== 3)
		{
			return "限时赛";
		}

		return string.Empty;
	}

	public string getTiliValueTxt()
	{
		// Formats as current/max; for example, Tili 40 with maxTili 120 gives "40/120".
		return  ConfigManager.GetInstance().Tili.ToString() + "/" + ConfigManager.maxTili.ToString();
	}

	public float getTiliBarValue()
	{
		// The cast to float comes before the division so integer division does not truncate; 40 /
		// 120 gives about 0.333.
		return (float)ConfigManager.GetInstance().Tili / ConfigManager.maxTili;
	}

	public void xiaohaoTili(int amount = 100)
	{
		// Subtracts 100 by default and writes the difference back through the Tili setter.
		ConfigManager.GetInstance().Tili = ConfigManager.GetInstance().Tili - amount;
	}

	/** 清除展示用的车模型 */
	public void clearCarInfo(Transform parent)
	{
		// Destroy takes effect at the end of the frame, so childCount stays constant during the
		// loop and every index remains valid.
		for (int i = 0; i < parent.childCount; i++)
		{
			Destroy(parent.GetChild(i).gameObject);
		}
	}

	/** 在指定节点下展示车模型 */
	public Transform UpdateCarInfo(Transform parent, int carID, Vector3 localP, Vector3 eularP, Vector3 scaleP, bool isClear = true)
	{
		if (isClear)
		{
			clearCarInfo(parent);
		}
		parent.gameObject.SetActive(true);

		// A missing car config leaves the parent cleared and active but empty, and null is
		// returned.
		CarConfig car = ConfigManager.GetInstance().carsConfig.GetCfg((uint)carID);
		GameObject carObj = null;
		if (car != null)
		{
			carObj = (GameObject)Instantiate(Resources.Load(ResourcePathDefine.ResourceCarPrefabPath + car.model));
			carObj.transform.parent = parent;
			carObj.layer = LayerMask.NameToLayer("UI");
			carObj.transform.localPosition = localP;
			carObj.transform.localEulerAngles = eularP;
			carObj.transform.localScale = scaleP;

			int uiLayer = LayerMask.NameToLayer("UI");
			// GetComponentsInChildren includes the root, so the whole model, including nested
			// parts, ends up on the UI layer.
			foreach (Transform child in carObj.GetComponentsInChildren<Transform>())
			{
				child.gameObject.layer = uiLayer;
			}
		}
		return carObj != null ? carObj.transform : null;
	}

	public Transform shijiaUpdateCarInfo(Transform r, Vector3 localP, Vector3 eularP, Vector3 scaleP, bool shijieEnd = false)
	{
		return null;
	}

	public bool isEnoughMoney(int p)
	{
		// Same as Money >= p; for example, Money 300 and p 300 gives true.
		return ConfigManager.GetInstance().Money - p >= 0;
	}

	public bool isEnoughDiamond(int p)
	{
		// Same as Diamond >= p, read from ConfigManager at the time of the call.
		return ConfigManager.GetInstance().Diamond - p >= 0;
	}
}
