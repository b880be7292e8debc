/*
 * Drives a car selection screen that shows one car at a time by index. It spawns that car's model
 * under the scene object named CarPort and fills stat bars, stars, labels and a buy/level button
 * from ConfigManager's car and per-level configs. Start reads the stored index, builds the model,
 * then runs setCarSpeed and updateBtn. The arrow buttons change the index and repeat that rebuild.
 * The bar animation runs through the barExec delegate: setCarSpeed points it at resetBar, which
 * zeroes the bars and hands over to updatebar until every bar reaches its target, then to idle.
 */
using UnityEngine;

public class UICarPort : UIBase
{
    public UILabel libaoL;
	/// <summary>
	/// Set in Refresh only when today's check-in is not yet done, which keeps the gift popup from
	/// opening in that same call; Refresh clears it again before returning.
	/// </summary>
	bool isQiandao=false;
    #region 星星

    /// <summary>
    /// refreshStar turns on the first N of these for a car level of N.
    /// </summary>
    public GameObject[] starArr;

	#endregion
    #region 按钮
    public UIButton libaoBtn;
    public UIButton meiritehuiBtn;
    public UIButton pvpBtn;
    public UIButton pveBtn;
    public UIButton qianghuaBtn;
    public UIButton leftArrowBtn;
    public UIButton rightArrowBtn;
	#endregion

	#region 车子状态
	public UISprite[] dianArr;
	public UISprite carSp ;
	public UISprite levelSp ;

	public UIProgressBar speedBar;
	public UIProgressBar accBar;
	public UIProgressBar speedNextBar;
	public UIProgressBar accNextBar;

	public UILabel speedL;
	public UILabel accL;
	
	/// <summary>
	/// Target fill values for the current level's bars, computed in setCarSpeed and approached
	/// frame by frame in updatebar.
	/// </summary>
	float accV=0;
	float speedV=0;

	float danqiV=0;
	float coinV=0;

	/// <summary>
	/// Targets for the next-level bars; setCarSpeed makes them equal to the current targets when no
	/// next level exists.
	/// </summary>
	float accNextV=0;
	float speedNextV=0;

	#endregion

	public UILabel qianghuaBtnL;

	/// <summary>
	/// Index of the car on show, wrapped into 0..carsConfig.GetCount()-1 by the arrows;
	/// ConfigManager.Idx is only written from it when a car is unlocked or PvE is entered.
	/// </summary>
	public int idx=0;

	/// <summary>
	/// Holds the CarPort scene object inside clearCarport, then the spawned car model;
	/// qianghuaEffect parents its effect to it.
	/// </summary>
	GameObject carModel=null;

	/// <summary>
	/// Local pose for spawned models, copied from CarPort's first existing child before
	/// clearCarport destroys it, so a car placed in the scene sets the pose.
	/// </summary>
	public Vector3 prePos=Vector3.zero;
	public Vector3 preElr=new Vector3(0,157.39f,0);


	Transform CarPort=null;

	/// <summary>
	/// Assigned in Awake, so it points at whichever instance woke last.
	/// </summary>
	static UICarPort instance=null;
	public static UICarPort Instance{
		get{return instance;}
	}
	void Awake(){
		instance=this;
	}

	public GameObject qhSp;
	public GameObject coinSp;
	public GameObject rmbSp;
	public GameObject lockSp;
	public GameObject manjiSp;
	public UILabel carname;

	/// <summary>
	/// The order matters: idx must be read before clearCarport builds the model, and timeScale is
	/// restored to 1 in case it was left at another value, such as 0 from a paused race screen.
	/// </summary>
	void Start()
	{
        UIEventListener.Get(pveBtn.gameObject).onClick = pveDown;
        
        UIEventListener.Get(qianghuaBtn.gameObject).onClick = qianghuaDown;
        UIEventListener.Get(leftArrowBtn.gameObject).onClick = leftArrowDown;
        UIEventListener.Get(rightArrowBtn.gameObject).onClick = rightArrowDown;

        UIEventListener.Get(libaoBtn.gameObject).onClick = libaoDown;
        UIEventListener.Get(meiritehuiBtn.gameObject).onClick = meiritehuiDown;
        UIEventListener.Get(pvpBtn.gameObject).onClick = pvpDown;
        meiritehuiBtn.gameObject.SetActive(GameFacadeManager.Instance.isTehui);

       

		idx = ConfigManager.GetInstance().Idx;
		clearCarport ();
		// Placeholder only; setCarSpeed below switches the delegate to resetBar.
		barExec = idle;

		// Car 0 is unlocked if it was not, so at least that car is owned.
		if(!ConfigManager.GetInstance().isUnlockCar(0))
		{
			ConfigManager.GetInstance().setUnlockCar(0);
		}
		setCarSpeed ();
        updateBtn();
		Time.timeScale=1;
	}
	/// <summary>
	/// The per-frame step of the bar animation; Update calls whichever of resetBar, updatebar or
	/// idle it holds.
	/// </summary>
	private delegate void barmethod();
	private barmethod barExec;

	void Update()
	{
        Debug.Log("libao--- " + ConfigManager.GetInstance().Libao);

		if (barExec != null) {
			barExec();
		}
        GameFacadeManager.Instance.backEscape();
    }

    /// <summary>
    /// Returns without building a model when no object named CarPort exists, leaving CarPort null.
    /// </summary>
    private void clearCarport() {

		carModel=GameObject.Find("CarPort");
		if (carModel == null) {
			return;
		}

		CarPort=carModel.transform;
		if(CarPort.childCount>0)
		{
			prePos=CarPort.GetChild(0).localPosition;
			preElr=CarPort.GetChild(0).localEulerAngles;

			// Destroy takes effect at the end of the frame, so childCount stays constant while
			// this loop runs.
			for (int i = 0; i < CarPort.childCount; i++) {
				Destroy(CarPort.GetChild(i).gameObject);
			}
		}

		UpdateCarInfo ();

	}

	/// <summary>
	/// Each bar rises by Time.deltaTime per frame, so an empty bar needs about half a second to
	/// reach 0.5. A bar at or above its target is set to that target, so overshoot is trimmed on
	/// the next frame. When all four match their targets, the delegate returns to idle.
	/// </summary>
	private void updatebar()
	{
		bool allFilled=true;
		if(speedBar.value >= speedV)
		{
			speedBar.value = speedV;
		}else
		{
			speedBar.value += Time.deltaTime;
			allFilled=false;
		}
		if(accBar.value >= accV)
		{
			accBar.value= accV;
		}else
		{
			accBar.value+=Time.deltaTime;
			allFilled=false;
		}



		if(speedNextBar.value >= speedNextV)
		{
			speedNextBar.value = speedNextV;
		}else
		{
			speedNextBar.value += Time.deltaTime;
			allFilled=false;
		}
		if(accNextBar.value >= accNextV)
		{
			accNextBar.value= accNextV;
		}else
		{
			accNextBar.value+=Time.deltaTime;
			allFilled=false;
		}

		if (allFilled) {
			barExec=idle;
		}
	}

	private void idle(){		
	}

	public void resetJL()
	{
	}

	public void chengjiuDown(GameObject go)
	{
		UIManager.GetInstance().openUI (PageType.chengjiu);
	}

	public void choujiangDown(GameObject go)
	{
        GameFacadeManager.Instance.nextPage(GameState.treasureUI);
    }

	public void meiritehuiDown(GameObject go)
	{
		UIManager.GetInstance().openUI(PageType.tehui);
	}
	public void scDown(GameObject go)
	{
        GameFacadeManager.Instance.nextPage(GameState.scUI);
    }
	public void addDown(GameObject go)
	{
        GameFacadeManager.Instance.nextPage(GameState.scUI);
    }

	/// <summary>
	/// A locked car turns this into a purchase. If rmbSp is shown, it opens the goumairmb dialog.
	/// Otherwise it compares the price on qianghuaBtnL with Money: a shortfall opens goumaidef, and
	/// enough money opens a confirm dialog that reports back through matchContinue. An owned car is
	/// stored as selected before the level page opens.
	/// </summary>
	public void pveDown(GameObject go)
	{
		if(!ConfigManager.GetInstance().isUnlockCar(idx))
		{
			if(rmbSp.gameObject.activeSelf)
			{
				GoumaiDefUI d=UIManager.GetInstance().openUI(PageType.goumairmb) as GoumaiDefUI;
				d.setFatherUI(this);
				// The price is parsed from the label text that updateBtn wrote, so the label must
				// hold a plain integer.
				d.setText(int.Parse(qianghuaBtnL.text),0,carname.text,levelSp.spriteName);
				return ;
			}else{
				int cos=int.Parse(qianghuaBtnL.text);
				int m=ConfigManager.GetInstance().Money-cos;

				if(m<0)
				{
					GoumaiDefUI d=UIManager.GetInstance().openUI(PageType.goumaidef) as GoumaiDefUI;
					d.setText(cos,0);
				}else{
					GoumaiDefUI d=UIManager.GetInstance().openUI(PageType.goumaitip) as GoumaiDefUI;
					d.setFatherUI(this);
					d.setText(cos,0,"是否花费"+cos+"金币解锁此车");
				}
			}		
			return;
		}

		GameFacadeManager.isPVP = false;
		ConfigManager.GetInstance().chanceCartype(idx);
		ConfigManager.GetInstance().Idx = idx;
		GameFacadeManager.Instance.nextPage(GameState.LevelUI);
    }

	/// <summary>
	/// Result callback from a dialog this screen registered as its father. On success, the negated
	/// label price goes to Money only for the non-rmb path. A still-locked car is then unlocked at
	/// level 0 and selected. Unlocking car 6 also sets Libao to 1, the same value libaoDown and
	/// Refresh use to switch to the libao2 page.
	/// </summary>
	public override void matchContinue(bool isBuySucceed)
	{
		if (isBuySucceed) {	
			int cos=int.Parse(qianghuaBtnL.text);
			if(!rmbSp.gameObject.activeSelf)
			{
				ConfigManager.GetInstance().Money = -cos;
			}

			if(!ConfigManager.GetInstance().isUnlockCar(idx))
			{
				ConfigManager.GetInstance().setUnlockCar(idx);
				GameFacadeManager.Instance.openTipTxt("购买成功");
				ConfigManager.GetInstance().setCarLevel(idx,0);
				ConfigManager.GetInstance().Idx = idx;
				if(idx==6)
					ConfigManager.GetInstance().Libao=1;

				updateBtn();
				return ;
			}
		}
	}

	/// <summary>
	/// With no connection it shows a tip and calls connectTehui. With an empty pvpPlayer it opens
	/// the touxiang page first. Only when both checks pass does it go to the PvP page.
	/// </summary>
	public void pvpDown(GameObject go)
	{
		if (!GameFacadeManager.Instance.isConnect) {
			GameFacadeManager.Instance.openTipTxt("请连接网络");
			GameFacadeManager.Instance.connectTehui();
			return;
		}
		if (GameFacadeManager.Instance.pvpPlayer == string.Empty) {
			UIManager.GetInstance().openUI(PageType.touxiang);
			return;
		}
		enterPVP ();
    }
	public void enterPVP(){
		GameFacadeManager.Instance.nextPage(GameState.jinjiUI);
	}

	/// <summary>
	/// Spawns the SK_Recover effect under the model of the carport page that UIManager holds; getUI
	/// creates that page if needed. AutoDestroySkill removes the effect after 3 seconds, and a
	/// sound plays with it.
	/// </summary>
	void qianghuaEffect()
	{
		if(Instance.carModel!=null)
		{
			GameObject go = (GameObject)Instantiate(Resources.Load(ResourcePathDefine.ResourceSkillPath+"SK_Recover"));

			go.transform.parent=(UIManager.GetInstance().getUI(PageType.carport) as UICarPort).carModel.transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localEulerAngles = Vector3.zero;

			AutoDestroySkill autoDestroy = go.AddComponent<AutoDestroySkill>();
			autoDestroy.destroyTime = 3f;
			
			SoundController.instance.PlayEffectSound("shield-04", false, 100f);
		}

	}

	/// <summary>
	/// Level 3 becomes 2 after the decrement, so stars 0, 1 and 2 are shown; level 0 or less hides
	/// them all.
	/// </summary>
	void refreshStar(int level)
	{
		level--;
		for (int i = 0; i < starArr.Length; i++) {
			if(level>=i)
			{
				starArr[i].SetActive(true);
			}else
			{
				starArr[i].SetActive(false);
			}
		}
	}


    /// <summary>
    /// 更新抢购按钮
    /// </summary>
    public void updateBtn()
    {
		// Reads the configs for the current level, the next level and the car's highest level. If
		// the current level has no config or is already the highest, all price and lock sprites
		// are hidden, manjiSp is shown and the button is disabled.
		QianghuaConfig qh=ConfigManager.GetInstance().qianghuasConfig.GetCfg(idx,ConfigManager.GetInstance().getCarLevel(idx));
		QianghuaConfig qhnext=ConfigManager.GetInstance().qianghuasConfig.GetCfg(idx,ConfigManager.GetInstance().getCarLevel(idx)+1);
		
		QianghuaConfig maxQh=ConfigManager.GetInstance().qianghuasConfig.GetMaxLevel(idx);
		
		if(qh==null || qh.level== maxQh.level)
		{
			qhSp.gameObject.SetActive(false);
			coinSp.gameObject.SetActive(false);
			rmbSp.gameObject.SetActive(false);
			
			lockSp.gameObject.SetActive(false);
			
			qianghuaBtnL.gameObject.SetActive(false);
			
			manjiSp.gameObject.SetActive(true);
			
			if(qh!=null)
				refreshStar(qh.level);
			qianghuaBtn.isEnabled=false;
			qianghuaBtn.enabled=false;
		}else
		{
			manjiSp.gameObject.SetActive(false);
			qianghuaBtnL.gameObject.SetActive(true);
			qianghuaBtn.isEnabled=true;
			qianghuaBtn.enabled=true;
			
			// A locked car shows the lock and the current level's price. An owned car shows the
			// next level's price, or the current one if no next level exists.
			if(!ConfigManager.GetInstance ().isUnlockCar(idx))
			{
				if(qh.rmb==0){
					qhSp.gameObject.SetActive(false);
					coinSp.gameObject.SetActive(true);
					rmbSp.gameObject.SetActive(false);
					
					lockSp.gameObject.SetActive(true);
					qianghuaBtnL.text=qh.money.ToString();
				}else
				{
					qhSp.gameObject.SetActive(false);
					coinSp.gameObject.SetActive(false);
					// The active state of rmbSp is read later by pveDown, qianghuaDown and
					// matchContinue to choose the payment path.
					rmbSp.gameObject.SetActive(true);
					lockSp.gameObject.SetActive(true);
					qianghuaBtnL.text=qh.money.ToString();
				}
			}else{
				qhSp.gameObject.SetActive(true);
				coinSp.gameObject.SetActive(false);
				rmbSp.gameObject.SetActive(false);
				
				lockSp.gameObject.SetActive(false);
				refreshStar(qh.level);
				if(qhnext!=null)
				{
					qianghuaBtnL.text=qhnext.money.ToString();
					
				}else{
					qianghuaBtnL.text=qh.money.ToString();
				}
			}
		}
		
		setCarSpeed ();
    }
	
	/// <summary>
	/// For a locked car the target config is the current level, and paying unlocks the car at that
	/// same level. For an owned car it is the next level, and paying raises the level by one.
	/// </summary>
	public void qianghuaDown(GameObject go)
	{

		int m= ConfigManager.GetInstance ().Money;

		int level = ConfigManager.GetInstance ().getCarLevel (idx);
		QianghuaConfig qhn = null;
		if(!ConfigManager.GetInstance().isUnlockCar(idx))
		{

		     qhn = ConfigManager.GetInstance().qianghuasConfig.GetCfg(idx,level);

		}else{
			 qhn= ConfigManager.GetInstance().qianghuasConfig.GetCfg(idx,level+1);
		}

		// The rmb path opens its dialog and returns before any money check.
		if(rmbSp.gameObject.activeSelf)
		{
			GoumaiDefUI d=UIManager.GetInstance().openUI(PageType.goumairmb) as GoumaiDefUI;
			d.setFatherUI(this);
			d.setText(int.Parse(qianghuaBtnL.text),0,carname.text,levelSp.spriteName);
			return ;
		}
		// The check uses the config price, while the dialog shows the label price.
		if(m - qhn.money < 0)
		{
			if(rmbSp.gameObject.activeSelf)
			{
			}else{
				GoumaiDefUI d=UIManager.GetInstance().openUI(PageType.goumaidef) as GoumaiDefUI;
				d.setText(int.Parse(qianghuaBtnL.text));
			}

			return;
		}

		ConfigManager.GetInstance().Money=-qhn.money;
		if(!ConfigManager.GetInstance().isUnlockCar(idx))
		{
			ConfigManager.GetInstance().setUnlockCar(idx);
			GameFacadeManager.Instance.openTipTxt("购买成功");
			ConfigManager.GetInstance().setCarLevel(idx,level);
			ConfigManager.GetInstance().Idx = idx;
			updateBtn();
			return ;
		}

		// For example, level 2 is stored as 3, and the tip shows 3.
		level = level + 1;

        ConfigManager.GetInstance().StrongCarHistoryNum ++;
        // Both the lifetime and the daily level-up counters are bumped and passed to
        // isChengjiuConditionFinish with ids 2 and 1.
        ConfigManager.GetInstance().isChengjiuConditionFinish(2, 16, ConfigManager.GetInstance().StrongCarHistoryNum);
        ConfigManager.GetInstance().StrongCarDayNum++;
        ConfigManager.GetInstance().isChengjiuConditionFinish(1, 16, ConfigManager.GetInstance().StrongCarDayNum);
        qianghuaBtnL.text=qhn.money.ToString();

		ConfigManager.GetInstance().setCarLevel(idx,level);

		qianghuaEffect ();
		GameFacadeManager.Instance.openTipTxt("强化"+level+"次");

		ConfigManager.GetInstance().isRedSp();
		setCarSpeed();

        updateBtn();
	}

	/// <summary>
	/// Unlocks and selects the current car at its stored level; no money is taken here.
	/// </summary>
	public void buycar()
	{
		int level = ConfigManager.GetInstance ().getCarLevel (idx);

		ConfigManager.GetInstance().setUnlockCar(idx);
		GameFacadeManager.Instance.openTipTxt("购买成功");
		ConfigManager.GetInstance().setCarLevel(idx,level);
		ConfigManager.GetInstance().Idx = idx;
        updateBtn();
	}
	/// <summary>
	/// Runs for one frame through barExec, then hands over to updatebar so all four bars refill
	/// from empty.
	/// </summary>
	public void resetBar()
	{
		accBar.value = 0;
		speedBar.value = 0;
		accNextBar.value=0;
		speedNextBar.value=0;
		
		barExec = updatebar;
	}

	/// <summary>
	/// Returns early without touching bars or labels when the current level has no config.
	/// </summary>
	public void setCarSpeed()
	{

		CarConfig cf = ConfigManager.GetInstance().carsConfig.GetCfg( (uint)idx );

		int level = ConfigManager.GetInstance ().getCarLevel (idx);

		QianghuaConfig qh=ConfigManager.GetInstance().qianghuasConfig.GetCfg(idx,level);
		QianghuaConfig qhnext=ConfigManager.GetInstance().qianghuasConfig.GetCfg(idx,level+1);

	
		if(qh==null)
			return ;

		refreshStar (qh.level);
		float max = 368;
		float maxacc = 225;

		// Fills are scaled against fixed maxima: xianshiSpeed 184 gives 184/368 = 0.5, and acc 90
		// gives 0.4.
		speedV =(qh.xianshiSpeed)/ (max);
		speedL.text = (qh.speed*8)+" KMH";

		accV=qh.acc/ maxacc;
		// The time label is 10 / (acc / 10) * 3; for example, acc 100 gives 10 / 10 * 3 = 3, shown
		// as "3 S".
		float jz=qh.acc/10 ;
		jz=10/jz*3;
		string jzs=jz.ToString();

		// Strings longer than five characters are cut to four, so "3.333333" becomes "3.33", while
		// a five-character "3.125" is kept.
		if(jzs.Length>5)
		{
			jzs=jzs.Substring(0,4);
		}
		accL.text=jzs+" S";

		if(qhnext!=null){

			accNextV=qhnext.acc/ maxacc;
			speedNextV =(qhnext.xianshiSpeed)/ (max);
		}else
		{
			accNextV=accV;
			speedNextV=speedV;
		}
		
		// An empty level sprite name falls back to youxitong_a.
		if(cf.level == string.Empty)
		{
			cf.level="youxitong_a";
		}

		levelSp.spriteName = cf.level;      
		carSp.spriteName = cf.carlogo;
        carname.text = cf.name;
        carSp.GetComponent<UISprite>().MakePixelPerfect();

		// Restarts the bar animation on the next Update.
		barExec=resetBar;
	}
	public void leftArrowDown(GameObject go)
	{
		idx--;
		// Wraps around: with 5 cars, going left from 0 lands on 4.
		if(idx < 0 )
		{
			idx = ConfigManager.GetInstance().carsConfig.GetCount()-1;
		}
		UpdateCarInfo ();
        updateBtn();
    }

	public void rightArrowDown(GameObject go)
	{
		idx++;
		if(idx >= ConfigManager.GetInstance ().carsConfig.GetCount() )
		{
			idx = 0;
		}
		UpdateCarInfo ();
        updateBtn();
    }

	/// <summary>
	/// Does nothing when idx has no car config. Otherwise it needs CarPort to be set by
	/// clearCarport. It replaces CarPort's children with the car model at the saved pose, scaled by
	/// 2, and adds head and car light effects. It then adds a second instance of the same prefab as
	/// a child, turned 180° about Z.
	/// </summary>
	void UpdateCarInfo( )
	{	
		CarConfig carcfg = ConfigManager.GetInstance().carsConfig.GetCfg(  (uint)idx );
		if (carcfg != null) 
		{
			if(CarPort.childCount>0)
			{
			
				for (int i = 0; i < CarPort.childCount; i++) {
					Destroy(CarPort.GetChild(i).gameObject);
				}
			}

			carModel = (GameObject)Instantiate(Resources.Load(ResourcePathDefine.ResourceCarPrefabPath+carcfg.model));
			carModel.transform.parent = CarPort ;
			carModel.transform.localPosition = prePos;
			carModel.transform.localEulerAngles = preElr;
			carModel.transform.localScale = new Vector3(2,2,2);
			
			KKUtils.AddHeadLightsEffect(carModel.transform);//头灯
            KKUtils.AddHeadChedengsEffect(carModel.transform);	//车灯			

			GameObject mirror = (GameObject)Instantiate(Resources.Load(ResourcePathDefine.ResourceCarPrefabPath+carcfg.model)); 

			mirror.transform.parent=carModel.transform;		
			mirror.transform.localPosition = prePos;
            mirror.transform.localEulerAngles = new Vector3(0,0,180) ;
            mirror.transform.localScale = Vector3.one ;
		}

	}

    /// <summary>
    /// Called by UIManager on every openUI. It starts connectQiandao when today's check-in is
    /// missing, tells GameFacadeManager to close the engine sound, mutes the Camera's AudioSource
    /// when IsCloseYinxiao is set, and calls isRedSp.
    /// </summary>
    public override void Refresh(object refreshData)
    {
        base.Refresh(refreshData);

		if(ConfigManager.GetInstance().Libao==1)
		{
			libaoL.text="金币大礼包";
		}


        if (!ConfigManager.GetInstance().isAreadyQiandao() )
        {
            isQiandao = true;
            GameFacadeManager.Instance.connectQiandao();
        }
        GameFacadeManager.Instance.IsCloseEngineSound = true;

        if (GameFacadeManager.Instance.IsCloseYinxiao)
        {
            GameObject cameraGo = GameObject.Find("Camera");
            if (cameraGo != null)
            {
                AudioSource yinxiao = cameraGo.GetComponent<AudioSource>();
                if (yinxiao != null)
                    yinxiao.enabled = false;
            }
        }

        ConfigManager.GetInstance().isRedSp();

		// The gift popup needs no check-in in this call, isOpenLibao, and FinishLevel above 1. If
		// car 6 is owned, Libao becomes 1.
		if (isQiandao == false&&GameFacadeManager.Instance.isOpenLibao && ConfigManager.GetInstance().FinishLevel>1) {
		
		
			bool isUnlock = ConfigManager.GetInstance().isUnlockCar (6);
			if (isUnlock) {
				ConfigManager.GetInstance ().Libao = 1;
				libaoL.text="金币大礼包";
			}

			// When GameFacadeManager.first is 0, the popup opens unconditionally and first is set
			// to 1.
			if (GameFacadeManager.Instance.first==0) {
			
				GameFacadeManager.Instance.first=1;

				if(ConfigManager.GetInstance().Libao==0)
				{
					UIManager.GetInstance().openUI (PageType.libao);

				}else
				{
					UIManager.GetInstance().openUI (PageType.libao2);
				}
				return ;
			}


			// Integer Random.Range excludes the upper bound, so roll is 1 to 4 and the popup opens
			// about one time in four.
			int roll =Random.Range (1, 5);

			if(roll==1)
			{
				if(ConfigManager.GetInstance().Libao==0)
				{
					UIManager.GetInstance().openUI (PageType.libao);
					
				}else
				{
					UIManager.GetInstance().openUI (PageType.libao2);
				}
			}
		}

		isQiandao=false;
    }

	/// <summary>
	/// Owning car 6 forces Libao to 1. Libao 0 opens libao, 1 opens libao2, and any other value
	/// opens nothing.
	/// </summary>
	public void libaoDown(GameObject go)
	{

		bool isUnlock=ConfigManager.GetInstance().isUnlockCar(6);
		if(isUnlock)
		{
			ConfigManager.GetInstance().Libao=1;
			libaoL.text="金币大礼包";
		}

		if(ConfigManager.GetInstance().Libao==0)
		{
			UIManager.GetInstance ().openUI (PageType.libao);
			
		}else if(ConfigManager.GetInstance().Libao==1)
		{
			UIManager.GetInstance ().openUI (PageType.libao2);
		}
	}

    public void backDown(GameObject go)
    {
    }
}
