/*
 * Race HUD that each frame reads MatchInfo to redraw the current place and player count, the race
 * clock and a three-digit speed readout. The speed digits turn red while IsInDrag holds. Buttons
 * pause by setting Time.timeScale, switch the player's car between manual and automatic driving
 * and between tilt and touch input, fire three skills through MatchInfo.PerformSkill, and quit.
 * openDestroyL shows kill and coin totals from MatchManager for three seconds.
 */
using UnityEngine;

public class UIMatching : UIBase 
{
    public static UIMatching Instance;




    public UISprite		CurRanking	;
    public UISprite		AllRanking	;
	public UILabel		Timer		;
	public UILabel		Distance	;
	public UISprite		Speed_100	;
	public UISprite		Speed_10	;
	public UISprite		Speed_1	    ;
	public UIButton		Skill01Btn	;
	public UIButton		Skill02Btn	;
	public UIButton		Skill03Btn	;
	
	public UIButton		PauseBtn	;

	public UIButton 	czBtn;
	public UIButton 	autoBtn;
	bool Pause = false ;

	public UIButton		quitBtn;

	public Car myCar;

	private UILabel czLab;
	private UILabel autoL;

	public UILabel killcarL;
	public UILabel selectCoinL;
    protected override void Start()
	{
		Instance=this;

		Refresh(null);

        UIEventListener.Get(autoBtn.gameObject).onClick	= OnClickAutoBtn;
        UIEventListener.Get(PauseBtn.gameObject).onClick	= OnPause;

		UIEventListener.Get(Skill02Btn.gameObject).onClick	= OnClickSkill02Btn;
		UIEventListener.Get(Skill01Btn.gameObject).onClick	= OnClickSkill01Btn;
		UIEventListener.Get(Skill03Btn.gameObject).onClick	= OnClickSkill03Btn;

		UIEventListener.Get(quitBtn.gameObject).onClick		= OnClickQuitBtn;

		UIEventListener.Get(czBtn.gameObject).onClick		= OnClickCzBtn;
		killcarL.gameObject.SetActive(false);
		selectCoinL.gameObject.SetActive(false);
	}


	/// <summary>
	/// Shows both labels and schedules closeL three seconds later.
	/// </summary>
	public void openDestroyL()
	{
	
		killcarL.gameObject.SetActive(true);
		selectCoinL.gameObject.SetActive(true);

		killcarL.text="摧毁赛车 "+MatchManager.Instance.current.Killcarnum+"辆!";
		selectCoinL.text="收集金币 "+MatchManager.Instance.current.coinNum;

		Invoke("closeL",3);
	}

	public void closeL()
	{
		killcarL.gameObject.SetActive(false);
		selectCoinL.gameObject.SetActive(false);
		// This cancels every pending Invoke on this component, so if openDestroyL ran twice, the
		// first timer closes the labels and removes the second.
		CancelInvoke();
	}
	protected override void Update()
	{
		UpdateRanking ();
		UpdateTimer ();
		UpdateSpeed ();
	}




	void OnPause(GameObject go)
	{
		// With timeScale 0, Update still runs, but time-scaled movement and Time.deltaTime stop
		// until the next press.
		Pause = !Pause;
		if (Pause) {
			Time.timeScale = 0.0f;
		} else {
			Time.timeScale = 1.0f;
		}
	}


	void OnClickAutoBtn(GameObject go)
	{
		MatchManager.Instance.current.isPlayer=!MatchManager.Instance.current.isPlayer;
		if(autoL==null)
		{
			autoL=autoBtn.GetComponentInChildren<UILabel>();
		}
		if(MatchManager.Instance.current.isPlayer)
		{
  		   autoL.text="手动驾驶";
		}else{
  		   autoL.text="自动驾驶";
		}
	}


	void OnClickSkill02Btn(GameObject go)
	{
		MatchInfo.PerformSkill(SkillType.SpeedUp);   
	}
	
	void OnClickSkill01Btn(GameObject go)
	{
		MatchInfo.PerformSkill(SkillType.Thunder);
	}
	
	void OnClickSkill03Btn(GameObject go)
	{
		MatchInfo.PerformSkill(SkillType.Misslile);
	}

	void OnClickQuitBtn(GameObject go)
	{
		Debug.Log("quit demo");
		Application.Quit();
	}

	/// <summary>
	/// The car is looked up from MatchManager on the first press and cached. The label text comes
	/// from the type read before the switch, so it names the mode that was active until this press.
	/// </summary>
	void OnClickCzBtn(GameObject go)
	{
		if(myCar==null)
		{
			myCar=MatchManager.Instance.current.m_MyRaceInfo.GetComponent<Car>();
		}

		string inputName="重力";
		if(myCar.type==InputType.Touch)
		{
			inputName="触摸";
		}
		if(myCar.type==InputType.Acceleration)
		{
			myCar.type=InputType.Touch;
		}else if(myCar.type==InputType.Touch)
		{
			myCar.type=InputType.Acceleration;
		}

		if (czLab==null)
		{
			czLab=czBtn.GetComponentInChildren<UILabel>();
		}

		czLab.text=inputName;
	}

	/// <summary>
	/// 更新排名
	/// </summary>
	void UpdateRanking()
	{
		// The place sprite is named after the number and is resized to 1.5 times its atlas size
		// only when it changes; for example, sprite "3" at 40x50 becomes 60x75.
		string curRankingStr=MatchInfo.CurrentIdx.ToString();

		if (CurRanking.spriteName != curRankingStr) {
			
			CurRanking.spriteName=curRankingStr;


			UISpriteData data=CurRanking.atlas.GetSprite(curRankingStr);
			if(data!=null)
			{
				CurRanking.width=(int)(data.width*1.5f);
				CurRanking.height=(int)(data.height*1.5f);
			}

		}
		AllRanking.spriteName		= MatchInfo.PlayerCount.ToString();
	}

	/// <summary>
	/// 更新时间
	/// </summary>
	void UpdateTimer()
	{
		// The third field is the leftover fraction of a second times 60, so it runs 0 to 59; for
		// example, 125.5 s shows as 02'05'30.
		float   fTime	= MatchInfo.RaceTime;
		int     iMinute	= 0  ;  
		int     iSec	= 0;   
		int     iMSec	= 0; 
		
		iMinute = (int)(fTime/60);  
		fTime -= iMinute * 60; 
		
		iSec = (int)fTime;    
		fTime -= iSec;    
		
		iMSec = (int)(fTime * 60);
		
		Timer.text=string.Format("{0:d2}'{1:d2}'{2:d2}",iMinute,iSec,iMSec);
	}

	bool LastIsInDrag = false ;
	/// <summary>
	/// 更新速度
	/// </summary>
	void UpdateSpeed()
	{
		// Speed is doubled and truncated, then split into digits, with leading zero digits hidden;
		// for example, 37.4 gives 74, so the hundreds digit is hidden and 7 and 4 are shown.
		int Ratio = (int)(MatchInfo.Speed*2);
		
		if(Ratio<100)
		{
			Speed_100.enabled = false ;
			
			if(Ratio<10)
			{
				Speed_10.enabled = false ;
			}
			else
			{
				Speed_10.enabled = true;
			}
		}
		else
		{
			Speed_100.enabled = true;
			Speed_10.enabled = true;
		}
		
		int value_100	= (Ratio/100);
		int value_10	= (Ratio-value_100*100)/10;
		int value_1		= Ratio-value_100*100-value_10*10;
		
		Speed_100.spriteName	= value_100.ToString();
		Speed_10.spriteName		= value_10.ToString();
		Speed_1.spriteName		= value_1.ToString();
		
		// Colours are only reassigned when IsInDrag changes, not on every frame.
		if(LastIsInDrag !=MatchInfo.IsInDrag)
		{
			if(MatchInfo.IsInDrag)
			{
				Speed_100.color = Color.red;
				Speed_10.color = Color.red;
				Speed_1.color = Color.red;
			}
		
			else
			{
				Speed_100.color = Color.white;
				Speed_10.color = Color.white;
				Speed_1.color = Color.white;
			}
			LastIsInDrag = MatchInfo.IsInDrag ;
		}

	}




}
