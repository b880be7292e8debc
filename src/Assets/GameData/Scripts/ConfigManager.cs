/*
 * Keeps the race game's player progress in PlayerPrefs and loads its JSON tables at startup. Awake
 * stores the first instance in a static field. Start sums level stars, parses each
 * Resources/Config text asset with LitJson, then rebuilds achievement state from comma-separated
 * "ID_flag" strings in prefs, so cjsConfig must be loaded before initFinishChengjiu runs. Most
 * properties reread their prefs key on every get and write through on set, and their private
 * fields serve only as a cache. Callers bump counters, then isChengjiuConditionFinish marks
 * matching achievements, appends them to prefs and updates the static dictionaries that drive the
 * red-dot markers.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;
using System;

public class ConfigManager : MonoBehaviour {

	/// <summary>
	/// Ceiling for Tili. It also serves as the bound of 10 in the loops that reset car levels and
	/// big levels.
	/// </summary>
	public const int maxTili = 10;
	private ExitUI exitUI;
	private MatchSzUI szui;
	public static int currShijia;

    /// <summary>
    /// Parsed tables, filled by the Init*Object methods during Start. When a parse throws, the
    /// field keeps its previous value.
    /// </summary>
    public CarsConfig carsConfig;
    public LevelsConfig levelsConfig;
	public CjsConfig cjsConfig;
	public TasksConfig tasksConfig;
    public PagesConfig pagesConfig;
    public AicarsConfig aicarsConfig;
    public PvpsConfig pvpsConfig;
    public ItemsConfig itemsConfig;
    public QianghuasConfig qianghuasConfig;
	
	/// <summary>
	/// Each of these tables has ten entries, indexed by car 0 through 9 like carSpeed. The test
	/// method copies accSpeed into per-car prefs.
	/// </summary>
	public static float[] accSpeed = {5.55f,5.27f,5.02f,3.85f,3.18f,2.91f,2.56f,2.36f,2.25f,2.09f};
	public static float[] accQianghua = {-0.3f,-0.23f,-0.24f,-0.23f,-0.24f,-0.25f,-0.25f,-0.26f,-0.27f,-0.28f};
	public static int[] speedQianghua1 = {10,5,5,6,6,6,6,7,7,10}; //1的概率  
	public static int[] speedQianghua2 = {10,5,5,6,6,6,7,7,7,10}; //2的概率  
    public static int[] speedQianghua3 = { 0, 5, 6, 6, 7, 7, 7, 7, 8, 10 }; //3的概率  
    public static int[] qianghuaNum = { 2, 3, 3, 3, 3, 3, 3, 3, 3, 4 }; //几率为3的概率  
	
	/// <summary>
	/// Set by the first Awake and returned by GetInstance. Later instances do not replace it.
	/// </summary>
	private static ConfigManager mInstance ;
	/// <summary>
	/// Split from the "unlockcar" prefs string, which setUnlockCar always ends with a comma. The
	/// last element is therefore empty, and loops over the array stop at Length - 1.
	/// </summary>
	public string[] unlockCar;
	/// <summary>
	/// Uses the same trailing-comma layout, with "ID_flag" items where a flag of 1 means the reward
	/// was claimed.
	/// </summary>
	public string[] finishHistoryChengjiu;
	public string[] finishDayChengjiu;
    public static int[] buyMethod = { 0, 1, 1, 1, 2, 2, 1, 1, 2, 1 };
    public static int[] choujiangMethod = { 0, 1, 1, 0, 2, 2, 2, 2, 2, 2 };
	/// <summary>
	/// Used by Exp as the amount of experience needed for one level-up.
	/// </summary>
	public static  int maxLevel = 1000;
    public static  bool isShijia = false;
	private bool isToPage = true;
	public string serverDate = string.Empty;
	
	private int libao;
	/// <summary>
	/// Assigning 1 also relabels the car-port gift button when that screen exists.
	/// </summary>
	public int Libao{
		get{
			libao = PlayerPrefs.GetInt("libao");
			return libao;
		}
		set{
			libao = value;
			if(libao == 1){
				if(UICarPort.Instance != null){
					UICarPort.Instance.libaoL.text = "金币大礼包";
				}
			}
			PlayerPrefs.SetInt("libao",libao);
		}
	}
	private int idx;
	public int Idx{
		get{
			// Reads 0 when the key is unset. Start copies this value into the idx field.
			idx =PlayerPrefs.GetInt("idx",0);
			return idx;
		}
		set{
			idx = value;
			PlayerPrefs.SetInt("idx",idx);
		}
	}
	private int ticket;
	public int Ticket{
		get{
			ticket = PlayerPrefs.GetInt("goldticket");
			return ticket;
		}
		set{
			ticket = value;
			Debug.Log("Ticket  "+ticket);
			PlayerPrefs.SetInt("goldticket",ticket);
		}
	}
	
	private int buyMeiritehui;
	public int BuyMeiritehui{
		get{
			buyMeiritehui = PlayerPrefs.GetInt("buyMeiritehui");	
			return buyMeiritehui;
		}
		set{
			buyMeiritehui = value;
			PlayerPrefs.SetInt("buyMeiritehui",buyMeiritehui);	
		}
	}
	private int qiandaoHistoryNum;
	/// <summary>
	/// The setter adds the assigned value to the cached field instead of replacing it.
	/// resetChengjiuNum loads that cache at startup, and any get refreshes it.
	/// </summary>
	public int QiandaoHistoryNum{
		get{
			qiandaoHistoryNum = PlayerPrefs.GetInt("qiandaoHistoryNum");	
			return qiandaoHistoryNum;
		}
		set{
			qiandaoHistoryNum += value;
			PlayerPrefs.SetInt("qiandaoHistoryNum",qiandaoHistoryNum);	
		}
	}
	private int useMoneyHistoryNum;
	/// <summary>
	/// Accumulates in the same way as QiandaoHistoryNum: assigning a value adds it to the cached
	/// total.
	/// </summary>
	public int UseMoneyHistoryNum{
		get{
			useMoneyHistoryNum = PlayerPrefs.GetInt("useMoneyHistoryNum");	
			return useMoneyHistoryNum;
		}
		set{
			useMoneyHistoryNum += value;
			PlayerPrefs.SetInt("useMoneyHistoryNum",useMoneyHistoryNum);	
		}
	}
	private int firstDayStarBonus;
	public int FirstDayStarBonus{
		get{
			firstDayStarBonus = PlayerPrefs.GetInt("firstDayStarBonus");
			return firstDayStarBonus;
		}
		set{
			firstDayStarBonus = value;
			PlayerPrefs.SetInt("firstDayStarBonus",firstDayStarBonus);
		}
	}
	private int firstHistoryBonus;
	public int FirstHistoryBonus{
		get{
			firstHistoryBonus = PlayerPrefs.GetInt("firstHistoryBonus");
			return firstHistoryBonus;
		}
		set{
			firstHistoryBonus = value;
			PlayerPrefs.SetInt("firstHistoryBonus",firstHistoryBonus);
		}
	}
	
	private int strongCarHistoryNum;
	public int StrongCarHistoryNum{
		get{
			strongCarHistoryNum = PlayerPrefs.GetInt("strongCarHistoryNum");
			return strongCarHistoryNum;
		}
		set{
			strongCarHistoryNum = value;
			PlayerPrefs.SetInt("strongCarHistoryNum",strongCarHistoryNum);
		}
	}
	
	private int strongCarDayNum;
	public int StrongCarDayNum{
		get{
			strongCarDayNum = PlayerPrefs.GetInt("strongCarDayNum");
			return strongCarDayNum;
		}
		set{
			strongCarDayNum = value;
			PlayerPrefs.SetInt("strongCarDayNum",strongCarDayNum);
		}
	}
	
	private int starCountNum;
	public int StarCountNum{
		get{
			starCountNum = PlayerPrefs.GetInt("starCountNum");
			return starCountNum;
		}
		set{
			starCountNum = value;
			PlayerPrefs.SetInt("starCountNum",starCountNum);
		}
	}
	
	//获取累积关卡星的总数
	public int getLeijiStar (){
		int total = 0;
		for(int i=1;i<=FinishLevel;i++){
			total += GetInstance().getPrefsLevelStar(i);
		}
		StarCountNum = total;
		return total;
	}
	
	/// <summary>
	/// The range is inclusive at both ends. When starL is greater than endL, the method returns 0.
	/// </summary>
	public int getLeijiZhangStar (int starL,int endL){
		int total = 0;
		for(int i=starL;i<=endL;i++){
			total += GetInstance().getPrefsLevelStar(i);
		}
		return total;
	}
	
	public int getCarLevel (int id) {
		return PlayerPrefs.GetInt("carlevel"+id);
	}
	
	public void setCarLevel (int id,int lv) {
		PlayerPrefs.SetInt("carlevel"+id,lv);
	}
	
	private int shijiaNum;
	public int ShijiaNum{
		get{
			shijiaNum = PlayerPrefs.GetInt("shijiaNum",0);
			return shijiaNum;
		}
		set{
			shijiaNum = value;
			PlayerPrefs.SetInt("shijiaNum",shijiaNum);
		}
	}
	private string qiadaoDate;
	/// <summary>
	/// The setter appends the value plus a comma to the stored list, so getDateNum sees an empty
	/// last element after splitting.
	/// </summary>
	public string QiandaoDate{
		get{
			qiadaoDate = PlayerPrefs.GetString("qiadaoDate");
			return qiadaoDate;
		}
		set{
			string timeStr = PlayerPrefs.GetString("qiadaoDate");
			timeStr += value;
			timeStr +=",";
			PlayerPrefs.SetString("qiadaoDate",timeStr);
		}
	}
	/// <summary>
	/// Counts consecutive sign-in days from the stored list. Zero or one date gives Length &lt;= 2
	/// and returns 1. Each neighbouring pair must be exactly one day apart. Any other gap replaces
	/// the list with today's date and returns 1. For example, three dates a day apart give Length
	/// 4: pairs (0,1) and (1,2) raise days to 3, then next equals Length - 2 and the loop stops
	/// before the empty tail.
	/// </summary>
	public int getDateNum () {			
		string timeStr = PlayerPrefs.GetString("qiadaoDate");
		string[] dates = timeStr.Split(',');
		int days = 1;
		int next=0;
		if(dates.Length <=2){
			return days;
		}
		for(int i=0;i<dates.Length-1;i++){
				next = (i+1);
				DateTime d1 = Convert.ToDateTime(dates[i]);
				DateTime d2 =  Convert.ToDateTime(dates[next]);
				TimeSpan gap = d2.Subtract(d1);
				if(gap.Days == 1){
					days = days +1;
				} else {
					days = 1;
					DateTime now = System.DateTime.Now;
					string newStr = now.Year+"-"+now.Month+"-"+now.Day;
					newStr +=",";
					PlayerPrefs.SetString("qiadaoDate",newStr);
					return 1;
				}
				if(next== dates.Length-2){
					break;
				}	
		}
		// Reaching seven clears the list so the next sign-in starts a new run. A longer run
		// reports 1.
		if(days == 7){
			PlayerPrefs.SetString("qiadaoDate",string.Empty);
		}
		if(days > 7){
			return 1;
		}
		return days;
	}
	
	private int currItem1;
	/// <summary>
	/// The setter adds the value to the stored count and silently ignores any change that would go
	/// below zero. For example, stored 2 with value -3 gives -1, so 2 is kept. The same rule
	/// applies to CurrItem2 and CurrItem3.
	/// </summary>
	public int CurrItem1{
		get{
			currItem1 = PlayerPrefs.GetInt("currItem1");
			return currItem1;
		}
		set{
			int temp = currItem1 = PlayerPrefs.GetInt("currItem1");
			temp += value;
			
			if(temp <0){
				return ;	
			}
			currItem1 += value;
			PlayerPrefs.SetInt("currItem1",currItem1);
		}
	}
	
	private int currItem2;
	public int CurrItem2{
		get{
			currItem2 = PlayerPrefs.GetInt("currItem2");
			return currItem2;
		}
		set{
			int temp = currItem2 = PlayerPrefs.GetInt("currItem2");
			temp += value;
			if(temp <0){
				return ;	
			}
			currItem2 += value;
			PlayerPrefs.SetInt("currItem2",currItem2);
		}
	}
	
	private int currItem3;
	public int CurrItem3{
		get{
			currItem3 = PlayerPrefs.GetInt("currItem3");
			return currItem3;
		}
		set{
			int temp = currItem3 = PlayerPrefs.GetInt("currItem3");
			temp += value;
			
			if(temp <0){
				return ;	
			}
			currItem3 += value;
			PlayerPrefs.SetInt("currItem3",currItem3);
		}
	}
	
	private int leijimoney;
	/// <summary>
	/// Like QiandaoHistoryNum, the setter accumulates into the cached field rather than replacing
	/// it.
	/// </summary>
	public int Leijimoney{
		get{
			leijimoney = PlayerPrefs.GetInt("leijimoney");
			return leijimoney;
		}
		set{
			leijimoney += value;
			PlayerPrefs.SetInt("leijimoney",leijimoney);
		}
	}
	
	private int isNewPlayer;
	public int IsNewPlayer{
		get{
			isNewPlayer = PlayerPrefs.GetInt("isNewPlayer");
			return isNewPlayer;	
		}
		set{
			isNewPlayer = value;
			PlayerPrefs.SetInt("isNewPlayer",isNewPlayer);	
		}
	}
	
	private int money;
	/// <summary>
	/// The setter adds the value to the stored balance and drops any change that would make it
	/// negative. Spending feeds the money-spent achievement, and the top bar label is refreshed
	/// when its page is open. For example, stored 100 with value -30 saves 70 and records 30 spent.
	/// </summary>
	public int Money{
		get{
			money = PlayerPrefs.GetInt("money");
			return money;
		}
		set{
			int tempMoney = PlayerPrefs.GetInt("money");
            tempMoney += value;
			if(tempMoney < 0){
				return ;
			}
			money =tempMoney;
			if(value < 0){
				isXIaohaoMoneyChengjiu(Math.Abs(value));
			}
			if(UIManager.GetInstance().isExistPage(PageType.top)){
				TopUI top  = UIManager.GetInstance().getUI(PageType.top) as TopUI;
				top.jinbiL.text = string.Empty+money;
			}
			PlayerPrefs.SetInt("money",money);
		}
	}
	
	private int diamond;
	/// <summary>
	/// Adds the value like Money does and refuses a negative result, but records no achievement and
	/// updates no UI.
	/// </summary>
	public int Diamond{
		get{
			diamond = PlayerPrefs.GetInt("diamond");	
			return diamond;
		}
		set{
			int temp = PlayerPrefs.GetInt("diamond");
			temp +=value;
			if(temp < 0){
				return ;
			}
			diamond =  temp;
			PlayerPrefs.SetInt("diamond",diamond);
		}
	}
	
	private int exp;
	public int Exp{
		get{
			exp = PlayerPrefs.GetInt("exp");
			return exp;
		}
		set{
			// Adds the value, and once the sum reaches maxLevel it removes maxLevel and raises
			// PlayerLevel by one with a tip. For example, 950 plus 120 stores 70. One assignment
			// grants at most one level.
			int temp = PlayerPrefs.GetInt("exp") +value;
			if(temp >= maxLevel){
				temp = temp - maxLevel;
				PlayerLevel += 1;
				GameFacadeManager.Instance.openTipTxt("恭喜升到"+PlayerLevel+"级");
			}
			exp = temp;
			PlayerPrefs.SetInt("exp",exp);
		}
	}
	
	private int playerLevel;
	public int PlayerLevel{
		get{
			playerLevel = PlayerPrefs.GetInt("playerLevel");
			return playerLevel;
		}
		set{
			playerLevel = value;
			PlayerPrefs.SetInt("playerLevel",playerLevel);
		}
	}
	
	private int playerRank;
	public int PlayerRank{
		get{
			// An unset rank reads as 1000000, the same value that reset writes.
			playerRank = PlayerPrefs.GetInt("playerRank",1000000);
			return playerRank;
		}
		set{
			playerRank = value;
			PlayerPrefs.SetInt("playerRank",playerRank);
		}
	}
	private DateTime lastLoginTime;
	public DateTime LastLoginTime{
		get{
			// The value is stored with DateTime.ToString and parsed with Convert.ToDateTime, both
			// of which follow the current culture.
			lastLoginTime = Convert.ToDateTime(PlayerPrefs.GetString("lastLoginTime")) ;
			return lastLoginTime;
		}
		set{
			lastLoginTime = value;
			PlayerPrefs.SetString("lastLoginTime",lastLoginTime.ToString());
		}
	}
	
	private bool buyMonthCardBool;
	public bool BuyMonthCardBool{
		get{
			// Returns true only for a stored 1.
			if(PlayerPrefs.GetInt("buyMonthCardBool") == 1){
				return true;
			}
			return false;
		}
		set{
			buyMonthCardBool = value;
			PlayerPrefs.SetInt("buyMonthCardBool",1);
		}
	}
	
	
	private int currLevel;
	public int CurrLevel{
		get{
			// Defaults to level 1 when the key is unset.
			currLevel = PlayerPrefs.GetInt("currLevel",1);
			return currLevel;
		}
		set{
			currLevel = value;
			PlayerPrefs.SetInt("currLevel",currLevel);
		}
	}
	
	public int currLevelIndex;
	
	private int finishLevel;
	public int FinishLevel{
		get{
			finishLevel = PlayerPrefs.GetInt("finishlevel");
			return finishLevel;
		}
		set{
			// Only raises the value, comparing against the cached field that a get refreshes. For
			// this reason clearChengjiuNum writes 0 to prefs directly.
			if(finishLevel <value){
				finishLevel = value;
				PlayerPrefs.SetInt("finishlevel",finishLevel);
			}		
		}
	}
	
	public int finishLevelIndex;
	public int currStar;
	public int currBoardIndex;
	
	private int huanyipi;
	public int Huanyipi{
		get{
			huanyipi = PlayerPrefs.GetInt("huanyipi");
			return huanyipi;
		}
		set{
			huanyipi = value;
			PlayerPrefs.SetInt("huanyipi",huanyipi);
		}
	}
	
	private int tili;//体力
	public int Tili{
		get{
			tili = PlayerPrefs.GetInt("tili");
			return tili;
		}
		set{
			// Adds the value to the stored amount and clamps the result into 0..maxTili. For
			// example, 8 plus 5 stores 10, and 2 minus 5 stores 0.
			int temp= value + PlayerPrefs.GetInt("tili");
			if(temp >= maxTili){
				temp = maxTili;
			} else if( temp <= 0){
				temp = 0;
			}
			
			tili = temp;
			PlayerPrefs.SetInt("tili",tili);
		}
	}
	
	private int finishJinjiDayNum;
	public int FinishJinjiDayNum{
		get{
			finishJinjiDayNum = PlayerPrefs.GetInt("finishJinjiDayNum");
			return finishJinjiDayNum;
		}
		set{
			finishJinjiDayNum = value;
			PlayerPrefs.SetInt("finishJinjiDayNum",finishJinjiDayNum);
		}
	}
	
	private int finishJinjiHistoryNum;
	public int FinishJinjiHistoryNum{
		get{
			finishJinjiHistoryNum = PlayerPrefs.GetInt("finishJinjiHistoryNum");
			return finishJinjiHistoryNum;
		}
		set{
			finishJinjiHistoryNum = value;
			PlayerPrefs.SetInt("finishJinjiHistoryNum",finishJinjiHistoryNum);
		}
	}
	
	private int finishKillDayNum;
	public int FinishKillDayNum{
		get{
			finishKillDayNum = PlayerPrefs.GetInt("finishKillDayNum");
			return finishKillDayNum;
		}
		set{
			finishKillDayNum = value;
			PlayerPrefs.SetInt("finishKillDayNum",finishKillDayNum);
		}
	}
	
	private int finishKillHistoryNum;
	public int FinishKillHistoryNum{
		get{
			finishKillHistoryNum = PlayerPrefs.GetInt("finishKillHistoryNum");
			return finishKillHistoryNum;
		}
		set{
			finishKillHistoryNum = value;
			PlayerPrefs.SetInt("finishKillHistoryNum",finishKillHistoryNum);
		}
	}
	
	private int finishLapDayNum;
	public int FinishLapDayNum{
		get{
			finishLapDayNum = PlayerPrefs.GetInt("finishLapDayNum");
			return finishLapDayNum;
		}
		set{
			finishLapDayNum = value;
			PlayerPrefs.SetInt("finishLapDayNum",finishLapDayNum);
		}
	}
	
	private int finishLapHistoryNum;
	public int FinishLapHistoryNum{
		get{
			finishLapHistoryNum = PlayerPrefs.GetInt("finishLapHistoryNum");
			return finishLapHistoryNum;
		}
		set{
			finishLapHistoryNum = value;
			PlayerPrefs.SetInt("finishLapHistoryNum",finishLapHistoryNum);
		}
	}
	
	private int finishPaokuDayNum;
	public int FinishPaokuDayNum{
		get{
			finishPaokuDayNum = PlayerPrefs.GetInt("finishPaokuDayNum");
			return finishPaokuDayNum;
		}
		set{
			finishPaokuDayNum = value;
			PlayerPrefs.SetInt("finishPaokuDayNum",finishPaokuDayNum);
		}
	}
	
	private int finishPaokuHistoryNum;
	public int FinishPaokuHistoryNum{
		get{
			finishPaokuHistoryNum = PlayerPrefs.GetInt("finishPaokuHistoryNum");
			return finishPaokuHistoryNum;
		}
		set{
			finishPaokuHistoryNum = value;
			PlayerPrefs.SetInt("finishPaokuHistoryNum",finishPaokuHistoryNum);
		}
	}
	
	private int finishTimeDayNum;
	public int FinishTimeDayNum{
		get{
			finishTimeDayNum = PlayerPrefs.GetInt("finishTimeDayNum");
			return finishTimeDayNum;
		}
		set{
			finishTimeDayNum = value;
			PlayerPrefs.SetInt("finishTimeDayNum",finishTimeDayNum);
		}
	}
	
	private int finishTimeHistoryNum;
	public int FinishTimeHistoryNum{
		get{
			finishTimeHistoryNum = PlayerPrefs.GetInt("finishTimeHistoryNum");
			return finishTimeHistoryNum;
		}
		set{
			finishTimeHistoryNum = value;
			PlayerPrefs.SetInt("finishTimeHistoryNum",finishTimeHistoryNum);
		}
	}
	
	private int finishSyDayNum;
	public int FinishSyDayNum{
		get{
			finishSyDayNum = PlayerPrefs.GetInt("finishSyDayNum");
			return finishSyDayNum;
		}
		set{
			finishSyDayNum = value;
			PlayerPrefs.SetInt("finishSyDayNum",finishSyDayNum);
		}
	}
	
	private int finishSyHistoryNum;
	public int FinishSyHistoryNum{
		get{
			finishSyHistoryNum = PlayerPrefs.GetInt("finishSyHistoryNum");
			return finishSyHistoryNum;
		}
		set{
			finishSyHistoryNum = value;
			PlayerPrefs.SetInt("finishSyHistoryNum",finishSyHistoryNum);
		}
	}
	
	private int finishBrokecarDayNum;
	public int FinishBrokecarDayNum{
		get{
			finishBrokecarDayNum = PlayerPrefs.GetInt("finishBrokecarDayNum");
			return finishBrokecarDayNum;
		}
		set{
			finishBrokecarDayNum = value;
			PlayerPrefs.SetInt("finishBrokecarDayNum",finishBrokecarDayNum);
		}
	}
	
	private int finishBrokecarHistoryNum;
	public int FinishBrokecarHistoryNum{
		get{
			finishBrokecarHistoryNum = PlayerPrefs.GetInt("finishBrokecarHistoryNum");
			return finishBrokecarHistoryNum;
		}
		set{
			finishBrokecarHistoryNum = value;
			PlayerPrefs.SetInt("finishBrokecarHistoryNum",finishBrokecarHistoryNum);
		}
	}
	
	private int finishTaotaiDayNum;
	public int FinishTaotaiDayNum{
		get{
			finishTaotaiDayNum = PlayerPrefs.GetInt("finishTaotaiDayNum");
			return finishTaotaiDayNum;
		}
		set{
			finishTaotaiDayNum = value;
			PlayerPrefs.SetInt("finishTaotaiDayNum",finishTaotaiDayNum);
		}
	}
	
	private int finishTaotaiHistoryNum;
	public int FinishTaotaiHistoryNum{
		get{
			finishTaotaiHistoryNum = PlayerPrefs.GetInt("finishTaotaiHistoryNum");
			return finishTaotaiHistoryNum;
		}
		set{
			finishTaotaiHistoryNum = value;
			PlayerPrefs.SetInt("finishTaotaiHistoryNum",finishTaotaiHistoryNum);
		}
	}
	
	private int finishChoujiangDayNum;
	public int FinishChoujiangDayNum{
		get{
			finishChoujiangDayNum = PlayerPrefs.GetInt("finishChoujiangDayNum");
			return finishChoujiangDayNum;
		}
		set{
			finishChoujiangDayNum = value;
			PlayerPrefs.SetInt("finishChoujiangDayNum",finishChoujiangDayNum);
		}
	}
	
	private int finishChoujiangHistoryNum;
	public int FinishChoujiangHistoryNum{
		get{
			finishChoujiangHistoryNum = PlayerPrefs.GetInt("finishChoujiangHistoryNum");
			return finishChoujiangHistoryNum;
		}
		set{
			finishChoujiangHistoryNum = value;
			PlayerPrefs.SetInt("finishChoujiangHistoryNum",finishChoujiangHistoryNum);
		}
	}
	
	private int finishUseDiamondDayNum;
	public int FinishUseDiamondDayNum{
		get{
			finishUseDiamondDayNum = PlayerPrefs.GetInt("finishUseDiamondDayNum");
			return finishUseDiamondDayNum;
		}
		set{
			finishUseDiamondDayNum = value;
			PlayerPrefs.SetInt("finishUseDiamondDayNum",finishUseDiamondDayNum);
		}
	}
	
	private int finishUseDiamondHistoryNum;
	public int FinishUseDiamondHistoryNum{
		get{
			finishUseDiamondHistoryNum = PlayerPrefs.GetInt("finishUseDiamondHistoryNum");
			return finishUseDiamondHistoryNum;
		}
		set{
			finishUseDiamondHistoryNum = value;
			PlayerPrefs.SetInt("finishUseDiamondHistoryNum",finishUseDiamondHistoryNum);
		}
	}
	
	private int finishXiaohaoMoneyHistoryNum;
	public int FinishXiaohaoMoneyHistoryNum{
		get{
			finishXiaohaoMoneyHistoryNum = PlayerPrefs.GetInt("finishXiaohaoMoneyHistoryNum");
			return finishXiaohaoMoneyHistoryNum;
		}
		set{
			finishXiaohaoMoneyHistoryNum = value;
			PlayerPrefs.SetInt("finishXiaohaoMoneyHistoryNum",finishXiaohaoMoneyHistoryNum);
		}
	}
	
	private int finishXiaohaoDiamondHistoryNum;
	public int FinishXiaohaoDiamondHistoryNum{
		get{
			finishXiaohaoDiamondHistoryNum = PlayerPrefs.GetInt("finishXiaohaoDiamondHistoryNum");
			return finishXiaohaoDiamondHistoryNum;
		}
		set{
			finishXiaohaoDiamondHistoryNum = value;
			PlayerPrefs.SetInt("finishXiaohaoDiamondHistoryNum",finishXiaohaoDiamondHistoryNum);
		}
	}
	
	private int  finishRenwuDayNum;
	public int  FinishRenwuDayNum{
		get{
			finishRenwuDayNum = PlayerPrefs.GetInt("finishRenwuDayNum");
			return finishRenwuDayNum;
		}
		set{
			finishRenwuDayNum = value;
			PlayerPrefs.SetInt("finishRenwuDayNum",finishRenwuDayNum);
		}
	}
	
	private int finishXiaohaoDaojuHistoryNum;
	public int FinishXiaohaoDaojuHistoryNum{
		get{
			finishXiaohaoDaojuHistoryNum = PlayerPrefs.GetInt("finishXiaohaoDaojuHistoryNum");
			return finishXiaohaoDaojuHistoryNum;
		}
		set{
			finishXiaohaoDaojuHistoryNum = value;
			PlayerPrefs.SetInt("finishXiaohaoDaojuHistoryNum",finishXiaohaoDaojuHistoryNum);
		}
	}
	
	private int finishXiaohaoDaojuDayNum;
	public int FinishXiaohaoDaojuDayNum{
		get{
			finishXiaohaoDaojuDayNum = PlayerPrefs.GetInt("finishXiaohaoDaojuDayNum");
			return finishXiaohaoDaojuDayNum;
		}
		set{
			finishXiaohaoDaojuDayNum = value;
			PlayerPrefs.SetInt("finishXiaohaoDaojuDayNum",finishXiaohaoDaojuDayNum);
		}
	}
	
	private int finishXiaohaoSKill1HistoryNum;
	public int FinishXiaohaoSKill1HistoryNum{
		get{
			finishXiaohaoSKill1HistoryNum = PlayerPrefs.GetInt("finishXiaohaoSKill1HistoryNum");	
			return finishXiaohaoSKill1HistoryNum;
		}
		set{
			finishXiaohaoSKill1HistoryNum = value;
			PlayerPrefs.SetInt("finishXiaohaoSKill1HistoryNum",finishXiaohaoSKill1HistoryNum);
		}
	}
	
	private int finishXiaohaoSKill2HistoryNum;
	public int FinishXiaohaoSKill2HistoryNum{
		get{
			finishXiaohaoSKill2HistoryNum = PlayerPrefs.GetInt("finishXiaohaoSKill2HistoryNum");	
			return finishXiaohaoSKill2HistoryNum;
		}
		set{
			finishXiaohaoSKill2HistoryNum = value;
			PlayerPrefs.SetInt("finishXiaohaoSKill2HistoryNum",finishXiaohaoSKill2HistoryNum);
		}
	}
	
	private int finishXiaohaoSKill3HistoryNum;
	public int FinishXiaohaoSKill3HistoryNum{
		get{
			finishXiaohaoSKill3HistoryNum = PlayerPrefs.GetInt("finishXiaohaoSKill3HistoryNum");	
			return finishXiaohaoSKill3HistoryNum;
		}
		set{
			finishXiaohaoSKill3HistoryNum = value;
			PlayerPrefs.SetInt("finishXiaohaoSKill3HistoryNum",finishXiaohaoSKill3HistoryNum);
		}
	}
	
	private int finishSpeedBoardDayNum;
	public int FinishSpeedBoardDayNum{
		get{
			finishSpeedBoardDayNum = PlayerPrefs.GetInt("finishSpeedBoardDayNum");	
			return finishSpeedBoardDayNum;
		}
		set{
			finishSpeedBoardDayNum = value;
			PlayerPrefs.SetInt("finishSpeedBoardDayNum",finishSpeedBoardDayNum);
		}
	}
	
	private int finishSpeedBoardHistoryNum;
	public int FinishSpeedBoardHistoryNum{
		get{
			finishSpeedBoardHistoryNum = PlayerPrefs.GetInt("finishSpeedBoardHistoryNum");	
			return finishSpeedBoardHistoryNum;
		}
		set{
			finishSpeedBoardHistoryNum = value;	
			PlayerPrefs.SetInt("finishSpeedBoardHistoryNum",finishSpeedBoardHistoryNum);
		}
	}
	
	private int finishTreasureHistoryNum;
	public int FinishTreasureHistoryNum{
		get{
			finishTreasureHistoryNum = PlayerPrefs.GetInt("finishTreasureHistoryNum");	
			return finishTreasureHistoryNum;
		}
		set{
			finishTreasureHistoryNum = value;
			PlayerPrefs.SetInt("finishTreasureHistoryNum",finishTreasureHistoryNum);
		}
	}
	
	
	/// <summary>
	/// These are plain in-memory counters. Unlike the properties above, they are not written to
	/// PlayerPrefs in this class.
	/// </summary>
	public int finishmatchNum;
	
	public int brokecarNum;
	
	public int choujiangNum;
	
	public int diamondChoujiangNum;
	
	public int selectcarNum;
	
	public int allDayFinishNum ;
	
	public int selectTreasureNum;
	
	public int useSkillNum;
	
	public int leijiDriftNum;
	
	public int lianxuChaocheNum;
	
	public int levelstarNum;
	
	public int biglevelstarNum;
	
	public int finishlevelNum;
	
	public int buySkillNum;
	
	
	// 找到某成就的完成度
	public int getCurrFinishedNum(int chengjiuType,int conditionType){
		// A chengjiuType of 1 selects the daily counter, and any other value selects the history
		// counter. Conditions with a single counter ignore the type. Unknown condition types fall
		// through and return 0.
		if(conditionType == (int)CjType.wanchengInDayTiaojinXianzhi){
			if(chengjiuType == 1){
				return StrongCarDayNum;
			} else {
				return StrongCarHistoryNum;
			}
		}
		if(conditionType == (int)CjType.goumaiRitehui){
			return BuyMeiritehui;
		}
		if(conditionType == (int)CjType.RitehuiInFirstDayToSpeed){
			return FirstDayStarBonus;
		}
		if(conditionType == (int)CjType.RitehuiToSpeedXiaoyu90){
			return FirstHistoryBonus;
		}
		
		if(conditionType ==  (int)CjType.ritehuiJiasu){
			if(chengjiuType == 1){
				return FinishSpeedBoardDayNum;	
			} else {
				return FinishSpeedBoardHistoryNum;	
			}
		}
		
		if(conditionType == (int)CjType.IuseTreasureBox){
			return FinishTreasureHistoryNum;	
		}
		if(conditionType == (int)CjType.Iuse1SkillAnickGamehistoryNum){
			return FinishXiaohaoSKill1HistoryNum;	
		}
		if(conditionType == (int)CjType.Iuse1Skill3AnickGamehistoryNum){
			return FinishXiaohaoSKill2HistoryNum;	
		}	
		if(conditionType == (int)CjType.Iuse1Skill2AnickGamehistoryNum ){	
			return FinishXiaohaoSKill3HistoryNum;	
		}	
		if(conditionType == (int)CjType.IxiaohaoMoneyHistory){
			return FinishXiaohaoMoneyHistoryNum;
		}	
	
		if(conditionType == (int)CjType.IxiaohaoDiamondHistory){
			return FinishXiaohaoDiamondHistoryNum;	
		}
		
		if(conditionType == (int)CjType.Ipass100LevelsHistoryNum){
			// Returns the cached field, which holds whatever the last get, set or resetChengjiuNum
			// left there. The same applies to qiandaoHistoryNum below.
			return finishLevel;	
		}
		if(conditionType == (int)CjType.Iselect7LovelyHistorynum){
			// The minus one drops the empty element that follows the trailing comma.
			return unlockCar.Length - 1;	
		}	
		
		if(conditionType ==  (int)CjType.IchoujiangHistorynNum){
			if(chengjiuType == 1){
				return FinishChoujiangDayNum;	 
			} else {
				return FinishChoujiangHistoryNum;	
			}
		}
		
		if(conditionType ==  (int)CjType.IuseDiamondHistoryNum){
			if(chengjiuType == 1){
				return FinishUseDiamondDayNum;
			} else {
				return FinishUseDiamondHistoryNum;	
			}
		}
		
		if(conditionType == (int)CjType.taotai ){
			if(chengjiuType == 1){
				return FinishTaotaiDayNum;	
			} else {
				return FinishTaotaiHistoryNum;	
			}
		}
		
		if(conditionType == (int)CjType.xiaohaoItem){
			if(chengjiuType == 1){
				return FinishXiaohaoDaojuDayNum;	
			} else {
				return FinishXiaohaoDaojuHistoryNum;	
			}
		}
		
		if(conditionType == (int)CjType.IjinjinHistoryNum){
			if(chengjiuType == 1){
				return FinishJinjiDayNum;	
			} else {
				return FinishJinjiHistoryNum;	
			}
		}
		
		if(conditionType ==  (int)CjType.IkillHistoryNum){
			if(chengjiuType == 1){
				return FinishKillDayNum;	
			} else {
				return FinishKillHistoryNum;	
			}
		}
		
		if(conditionType == (int)CjType.IshunyongHistoryNum){
			if(chengjiuType == 1){
				return FinishSyDayNum;	
			} else {
				return FinishSyHistoryNum;	
			}
		}
		
		if(conditionType == (int)CjType.IlapPassHistoryNum){
			if(chengjiuType == 1){
				return FinishLapDayNum;	
			} else {
				return FinishLapHistoryNum;	
			}
		}
		
		if(conditionType == (int)CjType.II_brokecarHistoryNum ){
			if(chengjiuType == 1){
				return FinishBrokecarDayNum;	
			} else {
				return FinishBrokecarHistoryNum;	
			}
		}
		
		if(conditionType == (int)CjType.IpaokuHistoryNum ){
			if(chengjiuType == 1){
				return FinishPaokuDayNum;	
			} else {
				return FinishPaokuHistoryNum;	
			}
		}	
		
		if(conditionType == (int)CjType.ItimeHistoryNum ){
			if(chengjiuType == 1){
				return FinishTimeDayNum;	
			} else {
				return FinishTimeHistoryNum;	
			}
		}	
		
		if(conditionType == (int)CjType.IQiandao7HistoryNum){
			return qiandaoHistoryNum;	
		}	
		
		return 0;
	}
	
	public void isUseDaimondChengjiu(){
		// Counts one diamond use in both the daily and history counters, then tests both
		// achievement types against the new totals.
		FinishUseDiamondDayNum++;
		FinishUseDiamondHistoryNum++;
		isChengjiuConditionFinish(1,(int)CjType.IuseDiamondHistoryNum,FinishUseDiamondDayNum);
		isChengjiuConditionFinish(2,(int)CjType.IuseDiamondHistoryNum,FinishUseDiamondHistoryNum);
	}
	
	public void isXIaohaoDiamondChengjiu(int amount){
		// Adds the amount to the lifetime total and checks only history achievements.
		FinishXiaohaoDiamondHistoryNum += amount;
		isChengjiuConditionFinish(2,(int)CjType.IxiaohaoDiamondHistory,FinishXiaohaoDiamondHistoryNum);
	}
	
	public void isXIaohaoMoneyChengjiu(int amount){
		FinishXiaohaoMoneyHistoryNum += amount;
		isChengjiuConditionFinish(2,(int)CjType.IxiaohaoMoneyHistory,FinishXiaohaoMoneyHistoryNum);
	}
	
	public void isSelectCarChengjiu(){
		int lovelyNum =  GetInstance().unlockCar.Length -1;
		GetInstance().isChengjiuConditionFinish(2,(int)CjType.Iselect7LovelyHistorynum,lovelyNum);
	}
	
	
	
	//	每日成就清空
	private void clearDayChengjiu(){
		// Called by getFinishDayChengjiu when the date changes. History counters are left
		// untouched.
		StrongCarDayNum = 0;
		FinishUseDiamondDayNum = 0;
		FinishTaotaiDayNum = 0;
		FinishJinjiDayNum = 0;
		FinishXiaohaoDaojuDayNum = 0;
		FinishTaotaiDayNum = 0;
		FinishPaokuDayNum = 0;
		FinishTimeDayNum = 0;
		FinishKillDayNum = 0;
		FinishLapDayNum = 0;
		FinishSyDayNum = 0;
		FinishBrokecarDayNum = 0;
		FinishChoujiangDayNum = 0;
		FirstDayStarBonus = 0;
		FinishSpeedBoardDayNum = 0;
	}
	
	//	重置成就计数
	private void resetChengjiuNum(){
		// Reads every persisted counter into its cache field. Setters such as QiandaoHistoryNum
		// add to the cache, and FinishLevel compares against it, so these values must be loaded
		// first.
		firstDayStarBonus = FirstDayStarBonus;
		strongCarHistoryNum = StrongCarHistoryNum;
		strongCarDayNum = StrongCarDayNum;
		firstHistoryBonus = FirstHistoryBonus;
		qiandaoHistoryNum = QiandaoHistoryNum;
		
		buyMeiritehui = BuyMeiritehui;
		finishSpeedBoardHistoryNum = FinishSpeedBoardHistoryNum;
		finishTreasureHistoryNum = FinishTreasureHistoryNum;
		finishXiaohaoSKill1HistoryNum = FinishXiaohaoSKill1HistoryNum;
		
		finishXiaohaoDaojuDayNum = FinishXiaohaoDaojuDayNum;
		finishXiaohaoDaojuHistoryNum = FinishXiaohaoDaojuHistoryNum;
		finishXiaohaoSKill2HistoryNum = FinishXiaohaoSKill2HistoryNum;
		
		finishXiaohaoSKill3HistoryNum = FinishXiaohaoSKill3HistoryNum;
		
		finishXiaohaoMoneyHistoryNum = FinishXiaohaoMoneyHistoryNum;
		
		finishXiaohaoDiamondHistoryNum = FinishXiaohaoDiamondHistoryNum;
		
		finishUseDiamondDayNum = FinishUseDiamondDayNum;
		finishUseDiamondHistoryNum = FinishUseDiamondHistoryNum;
		
		finishChoujiangDayNum = FinishChoujiangDayNum;
		finishChoujiangHistoryNum = FinishChoujiangHistoryNum;
		finishTimeDayNum = FinishTimeDayNum;
		finishTimeHistoryNum = FinishTimeHistoryNum;
		finishSyDayNum = FinishSyDayNum;
		finishSyHistoryNum = FinishSyHistoryNum;
		finishJinjiDayNum = FinishJinjiDayNum;
		finishSpeedBoardDayNum = FinishSpeedBoardDayNum;
		finishTaotaiDayNum = FinishTaotaiDayNum;
		finishTaotaiHistoryNum = FinishTaotaiHistoryNum;
		
		finishJinjiHistoryNum = FinishJinjiHistoryNum;
		finishPaokuDayNum = FinishPaokuDayNum;
		finishPaokuHistoryNum = FinishPaokuHistoryNum;
		finishKillDayNum = FinishKillDayNum;
		finishKillHistoryNum = FinishKillHistoryNum;
		finishLapDayNum = FinishLapDayNum;
		finishLapHistoryNum = FinishLapHistoryNum;
		finishBrokecarHistoryNum = FinishBrokecarHistoryNum;
		finishBrokecarDayNum = FinishBrokecarDayNum;
		
		currLevel = CurrLevel;
		finishLevel = FinishLevel;
	}
	
	// 清空历史成就计数
	public void clearChengjiuNum(){
		PlayerPrefs.SetString("historyChengjiu",string.Empty);
		PlayerPrefs.SetString("dayChengjiu",string.Empty);
		// Written directly because the FinishLevel setter never lowers the value.
		PlayerPrefs.SetInt("finishlevel",0);
		StrongCarHistoryNum = 0;
		FirstHistoryBonus = 0;
		QiandaoHistoryNum = 0;
		StrongCarDayNum = 0;
		FinishXiaohaoDaojuHistoryNum = 0;
		FinishXiaohaoSKill1HistoryNum = 0;
		FinishXiaohaoSKill2HistoryNum = 0;
		FinishXiaohaoSKill3HistoryNum = 0;
		FinishXiaohaoDiamondHistoryNum = 0;
		FinishXiaohaoMoneyHistoryNum = 0;
		FinishTimeDayNum = 0;
		FinishTimeHistoryNum = 0;
		FinishJinjiDayNum = 0;
		FinishTaotaiDayNum = 0;
		FinishTaotaiHistoryNum = 0;
		FinishPaokuDayNum = 0;
		FinishKillDayNum = 0;
		FinishLapDayNum = 0;
		FinishJinjiHistoryNum = 0;
		FinishPaokuHistoryNum = 0;
		FinishKillHistoryNum = 0;
		FinishLapHistoryNum = 0;
		FinishBrokecarDayNum = 0;
		FinishBrokecarHistoryNum = 0;
		FinishSyHistoryNum = 0;
		FinishSyDayNum = 0;
		FinishChoujiangDayNum = 0;
		FinishChoujiangHistoryNum = 0;
		FinishUseDiamondDayNum = 0;
		FinishXiaohaoDaojuDayNum = 0;
		FinishUseDiamondHistoryNum = 0;
		CurrLevel =1;
		FinishLevel = 0;
		PlayerPrefs.SetString("unlockcar",string.Empty);
		
		// The bound is maxTili, which is 10, so car levels 0 through 9 are cleared.
		for(int i=0;i<maxTili;i++){
			PlayerPrefs.SetInt("carlevel"+i,0);
		}
	}
	
	//获取历史成就
	public void getFinishHistoryChengjiu(){
		string history =  PlayerPrefs.GetString("historyChengjiu",string.Empty);
		// An empty store leaves the previous array unchanged.
		if(history != null && history != string.Empty){
			finishHistoryChengjiu = history.Split(',');
		}
	}
	
	//设置已完成的成就
	public void setFinishDayChengjiu(CjConfig c,int isLinqu=0){
		// Handles only daily achievements. An achievement that is already finished and claimed is
		// left alone.
		if(c == null || c.chengjiuType == 2){
			return ;
		}
		if(c.isFinish && c.isLinqu){
			return ;
		}
		Chengjiu cc = new Chengjiu();
		// First completion: notifies TaskManager, marks the achievement finished but unclaimed,
		// and appends "ID_flag," to the daily string.
		if(!c.isFinish){
			
			TaskManager.Instance.chengjiuFinishExec(c.ID);
			cc.isFinish = c.isFinish = true;
			cc.isLinqu = c.isLinqu = false;
			
			string dayChengjiuStr = PlayerPrefs.GetString("dayChengjiu");
			string value = c.ID+"_"+isLinqu;
			dayChengjiuStr += value;
			dayChengjiuStr +=",";
			PlayerPrefs.SetString("dayChengjiu",dayChengjiuStr);
			finishDayChengjiu =  dayChengjiuStr.Split(',');
		} else {
			// Claiming: a comma is prepended so the first entry can also match ",ID_0,". That
			// match is replaced with ",ID_1,", and Substring(1) removes the added comma. For
			// example, stored "5_0,8_0," with ID 5 becomes "5_1,8_0,".
			if(isLinqu == 1){
				cc.isFinish = c.isFinish = true;
				cc.isLinqu = c.isLinqu = true;
				string dayChengjiuStr = PlayerPrefs.GetString("dayChengjiu");
				string value = ","+c.ID+"_"+0+",";
				string value1 = ","+c.ID+"_"+1+",";
				dayChengjiuStr = (","+dayChengjiuStr).Replace(value,value1).Substring(1);
				PlayerPrefs.SetString("dayChengjiu",dayChengjiuStr);
				finishDayChengjiu =  dayChengjiuStr.Split(',');
			}
		}
		// The dictionary entry is replaced on every path past the early returns, and this is what
		// feeds the red-dot checks.
		finishDayDict[c.ID] = cc;
	}
	
	public void isRedSp(){
		// Shows the top bar red dot when either dictionary holds an achievement that is finished
		// but not claimed.
		TopUI top = UIManager.GetInstance().getUI(PageType.top) as TopUI;
		if(isFinishDict()){
			if(top != null){
				top.redSp.gameObject.SetActive(true);	
			}
		} else {
			if(top != null){
				top.redSp.gameObject.SetActive(false);	
			}
		}
	}
	
	public bool isDayRedSp(){
		// Updates the daily tab dot only when the achievement page exists, but returns the answer
		// either way. isHistoryRedSp does the same for the history tab.
		ChengjiuUI chengjiuUI = UIManager.GetInstance().getUI(PageType.chengjiu) as ChengjiuUI;	
		if(chengjiuUI != null){
			if(isFinishDayDict()){
				if(chengjiuUI != null){
					chengjiuUI.redDaySp.gameObject.SetActive(true);	
				}
			} else {
				if(chengjiuUI != null){
					chengjiuUI.redDaySp.gameObject.SetActive(false);	
				}
			}
		}
		return isFinishDayDict();
	}
	
	public bool isHistoryRedSp(){
		ChengjiuUI chengjiuUI = UIManager.GetInstance().getUI(PageType.chengjiu) as ChengjiuUI;	
		if(chengjiuUI != null){
			if(isFinishHistoryDict()){
				if(chengjiuUI != null){
					chengjiuUI.redHistorySp.gameObject.SetActive(true);	
				}
			} else {
				if(chengjiuUI != null){
					chengjiuUI.redHistorySp.gameObject.SetActive(false);	
				}
			}
		}
		return isFinishHistoryDict();
	}
	
	private bool isFinishDayDict(){
		// Any finished, unclaimed entry makes the result true. An empty dictionary gives false.
		foreach(int key in finishDayDict.Keys) {
				if(finishDayDict[key].isFinish && !finishDayDict[key].isLinqu){
					return true;
				}
		}
		return false;
		
	}
	
	private bool isFinishHistoryDict(){
		foreach(int key in finishHistoryDict.Keys) {
				if(finishHistoryDict[key].isFinish && !finishHistoryDict[key].isLinqu){
					return true;
				}
		}
		return false;
		
	}
	
	private bool isFinishDict(){
		// Runs the same test over both dictionaries, daily first.
		foreach(int key in finishDayDict.Keys) {
				if(finishDayDict[key].isFinish && !finishDayDict[key].isLinqu){
					return true;
				}
		}
		foreach(int key in finishHistoryDict.Keys) {
				if(finishHistoryDict[key].isFinish && !finishHistoryDict[key].isLinqu){
					return true;
				}
		}
		return false;
		
	}
	
	/// <summary>
	/// Static, so shared by every instance. Keyed by achievement ID and rebuilt from prefs by
	/// initFinishChengjiu.
	/// </summary>
	public static Dictionary<int,Chengjiu> finishDayDict = new Dictionary<int, Chengjiu>();
	public static Dictionary<int,Chengjiu> finishHistoryDict = new Dictionary<int, Chengjiu>();
	
	public void setFinishHistoryChengjiu(CjConfig c,int isLinqu=0){
		// Mirror of setFinishDayChengjiu for history achievements, using the "historyChengjiu" key
		// and finishHistoryDict.
		if(c == null || c.chengjiuType == 1){
			return ;
		}
		if(c.isFinish && c.isLinqu){
			return ;
		}
		Chengjiu cc = new Chengjiu();
		if(!c.isFinish){
			TaskManager.Instance.chengjiuFinishExec(c.ID);
			cc.isFinish = c.isFinish = true;
			cc.isLinqu = c.isLinqu = false;
			
			string historyChengjiuStr = PlayerPrefs.GetString("historyChengjiu");
			string value = c.ID+"_"+isLinqu;
			historyChengjiuStr += value;
			historyChengjiuStr +=",";
			
			PlayerPrefs.SetString("historyChengjiu",historyChengjiuStr);
			this.finishHistoryChengjiu =  historyChengjiuStr.Split(',');
		} else {
			if(isLinqu == 1){
				cc.isFinish = c.isFinish = true;
				cc.isLinqu = c.isLinqu = true;
				string historyChengjiuStr = PlayerPrefs.GetString("historyChengjiu");
				string value = ","+c.ID+"_"+0+",";
				string value1 = ","+c.ID+"_"+1+",";
				historyChengjiuStr = (","+historyChengjiuStr).Replace(value,value1).Substring(1);
				PlayerPrefs.SetString("historyChengjiu",historyChengjiuStr);
				this.finishHistoryChengjiu =  historyChengjiuStr.Split(',');
			}
		}
		finishHistoryDict[c.ID] = cc;
	}
	
	
	
	public void getFinishDayChengjiu(){
		// The short date string decides whether a new day has begun. The first call of a day
		// resets the month-card claim, sets Huanyipi to 1000, refills Tili, and clears all daily
		// achievement state.
		string currDateStr = System.DateTime.Now.ToShortDateString();
		string prevDate = PlayerPrefs.GetString("currdate1");
		if(prevDate != currDateStr){
			PlayerPrefs.SetInt("MonthCardLinqu",0);
			Huanyipi = 1000;
			PlayerPrefs.SetInt("tili",maxTili);
			PlayerPrefs.SetString("currdate1",currDateStr);			
			PlayerPrefs.SetString("dayChengjiu",string.Empty);
			// Nulled so that resetFinishDayChengjiu restores no entries on a new day.
			finishDayChengjiu = null;
			clearDayChengjiu();
		} else {
			string day = PlayerPrefs.GetString("dayChengjiu");
			if(day != null && day != string.Empty){
				finishDayChengjiu = day.Split(',');
			}
		}
	}
	
	public void resetFinishDayChengjiu(){
		getFinishDayChengjiu();
		if(finishDayChengjiu != null && finishDayChengjiu.Length > 0){
			CjConfig c = null;
			string[] idAndLinqu = null;
			Chengjiu cc = null;			
			// Stops at Length - 1 to skip the empty element after the trailing comma. Each
			// "ID_flag" item restores the finished state and claim flag, both on the config entry
			// and in finishDayDict.
			for(int i=0;i< finishDayChengjiu.Length - 1 ;i++){
				idAndLinqu = (finishDayChengjiu[i].Split('_'));
				c= cjsConfig.GetCfg(int.Parse(idAndLinqu[0]));
				// IDs missing from cjsConfig, or IDs of the other achievement type, are skipped.
				if(c!= null && c.chengjiuType == 1){
					c.isFinish= true;
					if(int.Parse(idAndLinqu[1]) == 0){
						c.isLinqu = false;
					} else {
						c.isLinqu= true;
					}
					cc = new Chengjiu();
					cc.isFinish= true;
					cc.isLinqu = c.isLinqu;
					finishDayDict[c.ID] = cc ;
				}
			}
		}
	}
	
	public void resetFinishHistoryChengjiu(){
		getFinishHistoryChengjiu();
		if(finishHistoryChengjiu != null && finishHistoryChengjiu.Length > 0){
			CjConfig c = null;
			string[] idAndLinqu = null;
			Chengjiu cc = null;			
			// Does the same as the daily restore, but for history entries and finishHistoryDict.
			for(int i=0;i< finishHistoryChengjiu.Length - 1 ;i++){
				idAndLinqu = (finishHistoryChengjiu[i].Split('_'));
				c= cjsConfig.GetCfg(int.Parse(idAndLinqu[0]));
				if(c!= null && c.chengjiuType == 2){
					c.isFinish= true;
					if(int.Parse(idAndLinqu[1]) == 0){
						c.isLinqu = false;
					} else {
						c.isLinqu= true;
					}
					cc = new Chengjiu();
					cc.isFinish= true;
					cc.isLinqu = c.isLinqu;
					finishHistoryDict[c.ID] = cc ;
				}
			}
		}
	}
	
	public void initFinishChengjiu(){
		// Caches the counters first, then restores daily and history completion. cjsConfig must
		// already be parsed.
		resetChengjiuNum();
		resetFinishDayChengjiu();
		resetFinishHistoryChengjiu();
	}
	
	
	//	判断该成就是否完成
	public void isChengjiuConditionFinish(int chengjiuType,int conditionType,int conditionNum){
		// Scans unfinished achievements of the given type and condition. The two special-offer
		// conditions finish the first match and stop. The car-purchase condition, compared through
		// a different enum, finishes only on an exact conditionNum match and stops at the first
		// candidate either way. All other conditions finish every achievement whose threshold is
		// at most conditionNum. For example, thresholds 10, 50 and 100 with a count of 60 finish
		// the first two.
		int count = cjsConfig.GetCount();
		for(int i=0;i<count;i++){
			if(!cjsConfig.cjs[i].isFinish && cjsConfig.cjs[i].chengjiuType == chengjiuType && cjsConfig.cjs[i].conditionType == conditionType){
				if(conditionType == (int)CjType.RitehuiInFirstDayToSpeed){
					setFinishDayChengjiu(cjsConfig.cjs[i]);
					return ;
				}else if(conditionType == (int)CjType.RitehuiToSpeedXiaoyu90){
					setFinishHistoryChengjiu(cjsConfig.cjs[i]);
					return ;
				} else if(conditionType == (int)ChengjiuConditionType.buycar){
					if(cjsConfig.cjs[i].conditionNum == conditionNum){
						setFinishHistoryChengjiu(cjsConfig.cjs[i]);	
					}
					return ;
				} else {
					if( cjsConfig.cjs[i].conditionNum <= conditionNum){
						if(cjsConfig.cjs[i].chengjiuType  == 1){
							setFinishDayChengjiu(cjsConfig.cjs[i]);
						} else {
							setFinishHistoryChengjiu(cjsConfig.cjs[i]);
						}
					}
				}
			}
		}
	}
	
	//判断今天是否已签到
	public bool isAreadyQiandao () {
		// Also records today's date. The first call of a day returns false, and later calls that
		// day return true.
		string currDateStr = System.DateTime.Now.ToLongDateString();
		string prevDate = PlayerPrefs.GetString("currdate");
		Debug.Log("qiandao -- "+currDateStr); 
		if(prevDate == currDateStr){
			return true;
		} 
		PlayerPrefs.SetString("currdate",currDateStr);
		return false;
	}
	
	//获取昵称
	public string getNickName(string name){
		string nickname = string.Empty;
		// Unknown names give an empty string.
		switch(name){
		  	case "touxiang1":
				nickname = "玩家1";
				break;
			case "touxiang2":
				nickname = "玩家2";
				break;
			case "touxiang3":
				nickname = "玩家3";
				break;
			case "touxiang4":
				nickname = "玩家4";
				break;
		}
		
		return nickname;
	}
	
	//关卡相关
	//获取星星数
	public int getPrefsLevelStar(int l){
		return PlayerPrefs.GetInt("star_"+l.ToString());
	}
	
	//设置星星书
	public void setPrefsLevelStar(int l,int starnum){
		// Keeps the best result, so a lower star count never overwrites a higher one.
		if(getPrefsLevelStar(l) < starnum){
			PlayerPrefs.SetInt("star_"+l.ToString(),starnum);
		}
	}
	
	//小关技能等级
	public int getPrefsLevelSkill(int skillId){
		// Unset skills read as level 1.
		return PlayerPrefs.GetInt("skilllevel"+skillId.ToString(),1);
	}
	
	//设置小关技能等级
	public void setPrefsLevelSkill(int skillId,int l){
		PlayerPrefs.SetInt("skilllevel"+skillId.ToString(),l);
	}
	
	public int getBigLevel(int l){
		// A value of 1 marks a big level as unlocked. Unset levels read 0.
		return PlayerPrefs.GetInt("biglevel_"+l.ToString());
	}
	
	public void setUnLockBigLevel (int l){
		PlayerPrefs.SetInt("biglevel_"+l.ToString(),1);
	}
	
	public void setPrefsHeadImg(int L){
		PlayerPrefs.SetInt("headimg",L);
	}
	
	public int getPrefsHeadImg (){
		int headImg =  PlayerPrefs.GetInt("headimg");
		// A 0 means no head image was saved, so image 1 is the default.
		if(headImg == 0){
			headImg = 1;
		}
		return headImg;
	}
	
	public int getPrefsBoardIndex(){
		int boardIndex = PlayerPrefs.GetInt("boardIndex");
		// Also caches the index in currBoardIndex.
		currBoardIndex = boardIndex;
		return boardIndex;
	}
	
	public void setPrefsBoardIndex (int finishL){
		PlayerPrefs.SetInt("boardIndex",finishL);
	}
	
	//获取车的类型
	public void getPrefsCartype(){
		UICarPort.Instance.idx = PlayerPrefs.GetInt("cartype");
	}
	
	//改变车的类型
	public void chanceCartype(int v){
		PlayerPrefs.SetInt("cartype",v);
	}
	
	//获取已经解锁的车
    public void getUnlockCar()
    {
        unlockCar = null;
		string uc = PlayerPrefs.GetString("unlockcar",string.Empty);
		// An empty store splits into a single empty element.
		unlockCar = uc.Split(',');
	}
	
	public void setUnlockCar(int idx) {
		// Duplicates are ignored, so each car is stored once.
		if(isUnlockCar(idx)){
			return ;
		}
		string uc = PlayerPrefs.GetString("unlockcar",string.Empty);
		uc += idx;
		uc += ",";
		PlayerPrefs.SetString("unlockcar",uc);
		// Rereads and splits the string so unlockCar matches what is stored.
		uc = PlayerPrefs.GetString("unlockcar",string.Empty);
		unlockCar = null;
		unlockCar = uc.Split(',');
		if(UICarPort.Instance != null){
		UICarPort.Instance.lockSp.SetActive(false);	
		}
	}
	
	//是否解锁了这个车
	public bool isUnlockCar (int idx) {
		// Loads the list lazily. The loop skips the trailing empty element and parses each stored
		// ID with int.Parse.
		if(unlockCar == null){
			getUnlockCar();
		}
		if(unlockCar != null && unlockCar.Length >0){
			for(int i=0;i<unlockCar.Length - 1 ;i++){
				if(int.Parse(unlockCar[i]) == idx){
					return true;
				}
			}
			return false;
		} else {
			return false;	
		}
		
	}
	
	//已解锁车的最大值
	public int maxUnlockCar(){
		if(unlockCar == null){
			getUnlockCar();	
		}
		int maxv = 0;
		// A Length above 1 means at least one ID is stored. For example, "0,3,1," splits into four
		// elements, the scan covers indices 1 and 2, and 3 is returned. With nothing stored the
		// method returns 0.
		if(unlockCar != null && unlockCar.Length > 1){
			maxv = int.Parse(unlockCar[0]);
			for(int i=1;i<unlockCar.Length -1 ; i++){
				if(maxv < int.Parse(unlockCar[i])){
					maxv = int.Parse(unlockCar[i]);
				}
			}
			return maxv;
		} else {
			return maxv ;	
		}
	}
	
	//功能函数
	public static   int[] carSpeed = {150,170,200,250,280,300,350,360,380,450};
	
	public static ConfigManager GetInstance(){
		return mInstance;
	}
	
	void Awake () {
		// Only the first instance becomes the shared one.
		if(mInstance == null){
			mInstance = this;
		}
	}
	
	
	//加载各种配置
	void Start () {
		// The config must be loaded before initFinishChengjiu, because that method reads
		// cjsConfig. idx is refreshed from prefs last.
		getLeijiStar();
		LoadAllResourceConfigObjects();
		initFinishChengjiu();
		idx = Idx;
	}
	
	public void resetAll () {
		ShijiaNum = 0;
		reset();
	}
	
	private void loadPrefs () {
		// Makes sure car 0 is unlocked when no cars are stored, then caches experience and level.
		string unlockKar = PlayerPrefs.GetString("unlockcar",string.Empty);
		if(unlockKar == string.Empty){
			setUnlockCar(0);
		}
		exp = Exp;
		playerLevel = PlayerLevel;
	}
	
	//清除数据 测试用
	public void reset () {
		// Written directly because the Money setter only adds to the stored value.
		PlayerPrefs.SetInt("money",0);
		PlayerRank = 1000000;
		IsNewPlayer = 0;
		clearChengjiuNum();
		Libao = 0;
		PlayerPrefs.SetInt("item1",1);
		PlayerPrefs.SetInt("item2",1);
		PlayerPrefs.SetInt("item3",1);
		PlayerPrefs.SetInt("finishlevel",0);
		// Clears stars for levels 0 through 60. Big levels 1 through 10 are cleared further down.
		for(int i=0;i<=60;i++){
			PlayerPrefs.SetInt("star_"+i.ToString(),0);	
		}
		PlayerPrefs.SetString("unlockcar",string.Empty);
		for(int i=0;i<maxTili;i++){
			PlayerPrefs.SetInt("carlevel"+i,0);
		}
		for(int i=1;i<=maxTili;i++){
			PlayerPrefs.SetInt("biglevel_"+i,0);	
		}
	}
	
	private void test () {
		// Resets progress, then seeds per-car speed and acceleration prefs for cars 0 through 9
		// from carSpeed and accSpeed.
		PlayerPrefs.SetInt("finishlevel",0);
		CurrLevel = 1;
		PlayerPrefs.SetInt("bigLevel",0);
		for(int i=0;i<maxTili;i++){
			PlayerPrefs.SetInt("carlevel"+i,0);
			PlayerPrefs.SetInt("carspeedPage"+i,carSpeed[i]);
			PlayerPrefs.SetFloat("caraccPage"+i,accSpeed[i]);
		}
		for(int i=1;i<8;i++){
			PlayerPrefs.SetInt("star_"+i.ToString(),0);	
		}
	}
	
	void Update () {
	}

	private void toPage () {
		isToPage = true;
		GameFacadeManager.Instance.lastPage();
	}
	
	//************************************************
	//***********************资源初始化 开始**************
	//************************************************
	private void LoadAllResourceConfigObjects()
	{
		// The loop index is passed as the step, so the key order from ServerInfo must match
		// RESOURCECONFIG_INDEX for each table to reach its parser.
		List<string> allKeyList = ServerInfo.GetAllConfigKeys();
		for(uint i=0;i<(uint)allKeyList.Count;i++)
		{
			InitResourceConfigObject(i);
		}
	}
	//加载某类型的资源
	public bool InitResourceConfigObject(uint step)
	{
		List<string> allKeyList = ServerInfo.GetAllConfigKeys();
		// An out-of-range step or a missing asset returns false. A step with no matching parser
		// still unloads the asset and returns true.
		if((uint)allKeyList.Count<=step)
		{
			return false;
		}
		string key = allKeyList[(int)step];
		
		string jsonFullFilePath = GetResourceJsonPath();
		string filename = "Config/"+key;
		// Loaded from Resources/Config using the key name.
		TextAsset tassetListGrid = (Resources.Load(filename) as TextAsset);
		if (tassetListGrid != null)
		{
			string strListGridText = tassetListGrid.text;
			if(step == (uint)RESOURCECONFIG_INDEX.RESOURCECONFIG_CAR)
			{
				FillObjectFromCarJSON(strListGridText, step);
			}else if(step == (uint)RESOURCECONFIG_INDEX.RESOURCECONFIG_LEVEL){
				
				Debug.Log("zen me hui shi");
				FillObjectFromLevelJSON(strListGridText,step);
			}else if(step == (uint)RESOURCECONFIG_INDEX.RESOURCECONFIG_CHENGJIU){
				FillObjectFromChengjiuJSON(strListGridText,step);
			}else if(step == (uint)RESOURCECONFIG_INDEX.RESOURCECONFIG_PAGE){
				FillObjectFromPageJSON(strListGridText,step);
			} else if(step == (uint)RESOURCECONFIG_INDEX.RESOURCECONFIG_AICAR){
				FillObjectFromAiCarsJSON(strListGridText,step);
			} else if(step == (uint)RESOURCECONFIG_INDEX.RESOURCECONFIG_ITEM){
				FillObjectFromItemsJSON(strListGridText,step);
			} else if(step == (uint)RESOURCECONFIG_INDEX.RESOURCECONFIG_QIANGHUA){
				FillObjectFromQianghuaJSON(strListGridText,step);
			}else if(step == (uint)RESOURCECONFIG_INDEX.RESOURCECONFIG_PVP){
				FillObjectFromPvpsJSON(strListGridText,step);
			}
			Resources.UnloadAsset(tassetListGrid);
			return true;
		}
		else
		{
			return false;
		}
	}
	
	private string GetResourceJsonPath()
	{
		return ResourcePathDefine.ResourceCfgPath;
	}
	
	//解析道具
	private void FillObjectFromItemsJSON(string JsonContent, uint step)
    {
        // Catches and logs anything the parser throws, so LoadAllResourceConfigObjects goes on to
        // the remaining tables. The other FillObjectFrom methods work the same way.
        try
        {
            InitItemsObject(JsonContent);
        }
        catch (Exception e)
        {
			Debug.Log("FillObjectFromJSON fail, step="+step+" ; "+e);
            return;
        }  
	}
	
	//解析pve
	private void FillObjectFromPvpsJSON(string JsonContent, uint step)
    {
        try
        {
            InitPvpsObject(JsonContent);
        }
        catch (Exception e)
        {
			Debug.Log("FillObjectFromJSON fail, step="+step+" ; "+e);
            return;
        }  
	}
	
	//解析aicar
	private void FillObjectFromAiCarsJSON(string JsonContent, uint step)
    {
        try
        {
            InitAiCarsObject(JsonContent);
        }
        catch (Exception e)
        {
			Debug.Log("FillObjectFromJSON fail, step="+step+" ; "+e);
            return;
        }  
	}
	//解析成就
	private void FillObjectFromChengjiuJSON(string JsonContent, uint step)
    {
        try
        {
            InitChengjiusObject(JsonContent);
        }
        catch (Exception e)
        {
			Debug.Log("FillObjectFromJSON fail, step="+step+" ; "+e);
            return;
        }  
	}
	
	//解析小关
	private void FillObjectFromLevelJSON(string JsonContent, uint step)
    {
        try
        {
            InitLevelsObject(JsonContent);
        }
        catch (Exception e)
        {
			Debug.Log("FillObjectFromJSON fail, step="+step+" ; "+e);
            return;
        }  
	}
	
	//解析强化
	private void FillObjectFromQianghuaJSON(string JsonContent, uint step)
    {
        try
        {
            InitQianghuaObject(JsonContent);
        }
        catch (Exception e)
        {
			Debug.Log("FillObjectFromJSON fail, step="+step+" ; "+e);
            return;
        }  
	}
	
	//车辆档案解析
	private void FillObjectFromCarJSON(string JsonContent, uint step)
    {
        try
        {
            InitCarsObject(JsonContent);
        }
        catch (Exception e)
        {
			Debug.Log("FillObjectFromJSON fail, step="+step+" ; "+e);
            return;
        }  
	}
    //页面解析
    private void FillObjectFromPageJSON(string JsonContent, uint step)
    {
        try
        {
            InitPagesObject(JsonContent);
        }
        catch (Exception e)
        {
            Debug.Log("FillObjectFromJSON fail, step=" + step + " ; " + e);
            return;
        }
    }

	
	//强化配置解析初始化
	private void InitQianghuaObject(string  ListText){
		try
		{
			qianghuasConfig = JsonMapper.ToObject<QianghuasConfig>(ListText);
		}catch(Exception ex){
			Debug.Log("qianghuasConfig fail,"+ex); 
		}
		// Logged outside the try, so after a failed parse this line can throw. That exception then
		// reaches the handler in FillObjectFromQianghuaJSON.
		Debug.Log(" init qianghuasConfig "+qianghuasConfig.GetCount());
	}
	//车辆配置解析
	private void InitCarsObject(string  ListText){
		try
		{
			// If the parse fails, the field keeps its previous value. The same holds for the other
			// Init methods.
			carsConfig = JsonMapper.ToObject<CarsConfig>(ListText);
		}catch(Exception ex){
			Debug.Log("InitCarsObject fail,"+ex); 
		}
	}
	
	//解析小关
	private void InitLevelsObject(string  ListText){
		try
		{
			levelsConfig = JsonMapper.ToObject<LevelsConfig>(ListText);
		}catch(Exception ex){
			Debug.Log("InitCarsObject fail,"+ex); 
		}
	}
	
	//解析成就
	private void InitChengjiusObject(string  ListText){
		try
		{
			cjsConfig = JsonMapper.ToObject<CjsConfig>(ListText);
		}catch(Exception ex){
			Debug.Log("InitchengjiuObject fail,"+ex); 
		}
	}
	
	//解析aicar
	private void InitAiCarsObject(string  ListText){
		try
		{
			aicarsConfig = JsonMapper.ToObject<AicarsConfig>(ListText);
		}catch(Exception ex){
			Debug.Log("InitCarsObject fail,"+ex); 
		}
	}
	
	//解析pve
	private void InitPvpsObject(string  ListText){
		try
		{
			pvpsConfig = JsonMapper.ToObject<PvpsConfig>(ListText);
		}catch(Exception ex){
			Debug.Log("InitCarsObject fail,"+ex); 
		}
	}
	
	//解析道具
	private void InitItemsObject(string  ListText){
		try
		{
			itemsConfig = JsonMapper.ToObject<ItemsConfig>(ListText);
		}catch(Exception ex){
			Debug.Log("InitCarsObject fail,"+ex); 
		}
		// Like the strengthening log above, this runs outside the try, so any exception it throws
		// is caught by FillObjectFromItemsJSON.
		Debug.Log(" init item "+itemsConfig.GetCount());
	}
	
	//页面解析
	private void InitPagesObject(string ListText){
		try{
            pagesConfig = JsonMapper.ToObject<PagesConfig>(ListText);
			// Pages triggered by "time" or "cj" are queued into TaskManager's lists. All other
			// pages stay only in pagesConfig.
			for(int i=0;i<pagesConfig.pages.Count;i++){
				if(pagesConfig.pages[i].triger == "time"){
					TaskManager.Instance.timeTask.Add(pagesConfig.pages[i]);
				}
				if(pagesConfig.pages[i].triger == "cj"){
					TaskManager.Instance.chengjiuTask.Add(pagesConfig.pages[i]);
				}
			}
		} catch ( Exception ex){
            Debug.Log("InitCarsObject fail," + ex);
		}
	}
	//************************************************
	//***********************资源初始化 结束**************
	//************************************************
	
}
