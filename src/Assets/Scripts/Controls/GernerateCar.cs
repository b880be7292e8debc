using UnityEngine;

using System.Collections.Generic;


public class GernerateCar : MonoBehaviour {

	private Transform[] _points;
	
	void Start () {

		if(MatchManager.matchType != MatchType.LAP_MATCH
		   && MatchManager.matchType != MatchType.JINJI_MATCH 
		   && MatchManager.matchType != MatchType.GOLD_MATCH
		   && MatchManager.matchType != MatchType.TAOTAI_MATCH) {
			killOrPaokuBorn();
		}
		else
		{
			createCar();
		}

	}
	
	
	private void createCar()
	{
		
		
		GameObject g;//父级
		
		GameObject d;//子级
		

		LevelConfig levelConfig=ConfigManager.GetInstance().levelsConfig.GetCfg (ConfigManager.GetInstance().CurrLevel);
		
		
		AicarsConfig aiConfig=ConfigManager.GetInstance().aicarsConfig;
		
		
		string[] aicarArray=null;
		if (levelConfig.aicars != null && levelConfig.aicars != string.Empty) {
			aicarArray = levelConfig.aicars.Split(new char[]{','});
		}
		
		int count=0;
		
		
		
		List<MatchInfo> infos=new List<MatchInfo>();
		
		GameObject match=new GameObject();
		
		match.name="match";
		
		
		MatchControllderBase current=null;

		if(MatchManager.matchType==MatchType.JINJI_MATCH)
		{
		
			current=match.AddComponent<PvpMatchControler>();
			
		}
		else if(MatchManager.matchType==MatchType.LAP_MATCH){
			current=match.AddComponent<LapMatchController>();
		}else if(MatchManager.matchType==MatchType.GOLD_MATCH)
		{
			current=match.AddComponent<GoldController>();
		}
		else if(MatchManager.matchType==MatchType.TAOTAI_MATCH)
		{
			current=match.AddComponent<TaotaiController>();


		}



		MatchManager.Instance.current= current;
		
		//当前路线
		g =transform.gameObject;
		
		
		if(g!=null)
		{
			_points=g.GetComponentsInChildren<Transform>();
			
			
			//如果不是仅仅金鸡，那就是赛道的
			if(MatchManager.matchType!=MatchType.JINJI_MATCH)
			{
				current.matchType=MatchManager.matchType=(MatchType)(levelConfig.matchtype);
			}
			else
			{
				current.matchType=MatchManager.matchType;
			}
			
			for (int i=1;i<_points.Length;i++)
			{
				
				_points[i].gameObject.SetActive(false);
				
				string p=_points[i].name.Substring(0,1);
				
				if(p=="p")
				{
					int num=int.Parse(_points[i].name.Substring(_points[i].name.Length-1,1));
					//玩家创建
					d=GameObject.Instantiate(Resources.Load(ResourcePathDefine.ResourceCarPath + 
						                                             "Player")) as GameObject;
					
					d.transform.position=_points[i].position;
					d.transform.eulerAngles=_points[i].localEulerAngles;
					
					GameObject mainCam=GameObject.Find("Main Camera");
					CarCamera carCamera=mainCam.GetComponent<CarCamera>();
					
					carCamera.car=d.GetComponent<Car>();
					carCamera.target=d.transform;
					
				
				}
				else
				{
					//金币赛跑的方法
					if(MatchManager.matchType == MatchType.GOLD_MATCH)
						continue;
					
					
					d=GameObject.Instantiate(Resources.Load(ResourcePathDefine.ResourceCarPath + 
						                                             "AI")) as GameObject;
					
					
					AIDriver driver=d.GetComponent<AIDriver>();
					
					if(MatchManager.matchType == MatchType.JINJI_MATCH){
						
						
						PvpsConfig pvpConfig=	ConfigManager.GetInstance().pvpsConfig;

						(current as PvpMatchControler).enemy=driver;

						driver.pvpaiconfig=pvpConfig.GetCfg(MatchManager.pvpCarID);

						if(driver.pvpaiconfig!=null){
							driver.maxSpeed = driver.pvpaiconfig.maxspeed;
							driver.AccSpeed = driver.pvpaiconfig.accspeed/10f;
							driver.carId = (driver.pvpaiconfig.cartype - 1); // 由于规则变更这里要减1 
						}

					}
					else if(aicarArray != null && aicarArray.Length > 0 && count < aicarArray.Length){
						driver.aiconfig = aiConfig.GetCfg(int.Parse(aicarArray[count]));
						if(driver.aiconfig != null){
							driver.maxSpeed = driver.aiconfig.maxspeed;
							driver.AccSpeed = driver.aiconfig.accspeed/10f;
							driver.carId = driver.aiconfig.cartype;
						}
					}else {
						AIProp prop = _points[i].GetComponent<AIProp>();
						if(prop != null){
							driver.maxSpeed = prop.maxspeed;
							driver.AccSpeed = prop.accSpeed;
							driver.ailevel = prop.Ailevel;
							driver.carId = prop.carId;
						}
						else {
							driver.maxSpeed = 30 + Random.Range(0 , 45);
							driver.AccSpeed = 10 + Random.Range(0 , 10);
							driver.carId = Random.Range(0 , 10);
						}
					}



					//修改速度
					driver.updateCar();
					

					infos.Add(d.GetComponent<MatchInfo>());
					
					
					
					d.transform.position=_points[i].position;
					d.transform.position=new Vector3(d.transform.position.x,0, d.transform.position.z);
					d.transform.eulerAngles=_points[i].localEulerAngles;
					
					
					d.AddComponent<BrokeFly>();
					
					count++;
				}
				
			}
			
			
			
		}
	}
	

	public void pvpcarSpeed(int pvpLevel,int pvpCarID,int playerLevel,int playerCarID,AIDriver pvpCar){
		
		CarConfig pvpConfig=ConfigManager.GetInstance().carsConfig.GetCfg((uint)pvpCarID);
		
		QianghuaConfig qConfig=GameFacadeManager.Instance.getCarQianghuaConfig(pvpCarID);
		
		float a=qConfig.speed;
		
		float b=qConfig.acc/10f;
	
		
			int level=playerLevel-pvpLevel;
			
			float d=0;
			
			if(level<10){
				d= 0.05f;
				pvpCar.pvpSkillLevel=1;
			}
				if(level>=10&&level<20){
				d= 0.1f;
				pvpCar.pvpSkillLevel=1;
			}
			if(level>=20&&level<30){
				d= 0.12f;
				pvpCar.pvpSkillLevel=2;
			}
			
			if(level>=30&&level<40){
				d= 0.10f;
				pvpCar.pvpSkillLevel=2;
			}
			
			if(level>=40&&level<50){
				d= 0.10f;
				pvpCar.pvpSkillLevel=3;
			}
			
			if(level>=50&&level<60){
				d= 0.15f;
				pvpCar.pvpSkillLevel=3;
			}
			
			if(level>=60&&level<70){
				d= 0.15f;
				pvpCar.pvpSkillLevel=4;
			}
			
			if(level>=70&&level<80){
				d= 0.20f;
				pvpCar.pvpSkillLevel=4;
			}else if(level>=80){
				d= 0.20f;
				pvpCar.pvpSkillLevel=5;
			}
		
			b=b*(1+d);

			a=a*(1+d);

		
			pvpCar.maxSpeed=a;
	
			pvpCar.AccSpeed=b;
	
			pvpCar.carId=pvpCarID;
		
	}
	
	/// <summary>
	/// 生成杀戮或者碰酷AI赛跑车
	/// </summary>
	public void killOrPaokuBorn()
	{
		GameObject g;
		
		GameObject d;
		
		
		List<MatchInfo> infos=new List<MatchInfo>();
		
		
		string[] aicarArray=null;
		
		LevelConfig levelConfig=ConfigManager.GetInstance().levelsConfig.GetCfg (ConfigManager.GetInstance().CurrLevel);
		
		AicarsConfig aiConfig=ConfigManager.GetInstance().aicarsConfig;
		if (levelConfig.aicars != null && levelConfig.aicars != string.Empty) {
			aicarArray = levelConfig.aicars.Split(new char[]{','});
		}
		
		int count=0;
		
		
		
		//创建一个空物体,当赛跑的管理中心
		GameObject match=new GameObject();
		
		match.name="match";
		
		
		MatchControllderBase current=null;
		
		if(MatchManager.matchType==MatchType.TIME_MATCH)
		{

			current=match.AddComponent<TimeMatchController>();

		}
		else if(MatchManager.matchType==MatchType.PAOKU_MATCH){
			
			current=match.AddComponent<PaokuMatchManager>();
		}
		else if(MatchManager.matchType==MatchType.KILL_MATCH)
		{
			current=match.AddComponent<KillMatchController>();
		}
		else if(MatchManager.matchType==MatchType.ADDTIME_MATCH)
		{
			current=match.AddComponent<AddTimeMatchController>();
		}
		
		MatchManager.Instance.current= current;
		
		g=transform.gameObject;
		
		Transform pp=null;
		
		pp=this.transform.Find("player");
		
		
		d=GameObject.Instantiate(Resources.Load(ResourcePathDefine.ResourceCarPath + 
			                                             "Player")) as GameObject;
		
		d.transform.position=pp.position;
		d.transform.eulerAngles=pp.localEulerAngles;
		
		GameObject mainCam=GameObject.Find("Main Camera");
		CarCamera carCamera=mainCam.GetComponent<CarCamera>();
		
		carCamera.car=d.GetComponent<Car>();
		carCamera.target=d.transform;
		
		pp.gameObject.SetActive(false);
	
		pp=this.transform.Find("p0");
	
		_points=pp.GetComponentsInChildren<Transform>();
	
		current.matchType=MatchManager.matchType=(MatchType)(levelConfig.matchtype);
	
		for (int i=1;i<_points.Length;i++)
		{
			_points[i].gameObject.SetActive(false);
			
			
			if(_points[i].name=="b")
			{
				
				d=GameObject.Instantiate(Resources.Load(ResourcePathDefine.ResourceCarPath + 
					                                             "AI")) as GameObject;
				

				AIDriver driver=d.GetComponent<AIDriver>();
	
				if(aicarArray != null && aicarArray.Length > 0 && count < aicarArray.Length){
					driver.aiconfig = aiConfig.GetCfg(int.Parse(aicarArray[count]));
					if(driver.aiconfig != null){
						driver.maxSpeed = driver.aiconfig.maxspeed;
						driver.AccSpeed = driver.aiconfig.accspeed/10f;
						driver.carId = driver.aiconfig.cartype;
					}
				}else {
					AIProp prop = _points[i].GetComponent<AIProp>();
					if(prop != null){
						driver.maxSpeed = prop.maxspeed;
						driver.AccSpeed = prop.accSpeed;
						driver.ailevel = prop.Ailevel;
						driver.carId = prop.carId;
					}
					else {
						driver.maxSpeed = 30 + Random.Range(0 , 45);
						driver.AccSpeed = 10 + Random.Range(0 , 10);
						driver.carId = Random.Range(0 , 10);
					}
				}
				// 修改速度
				driver.updateCar();
		
				count ++;
				
				d.AddComponent<BrokeFly>();
				d.transform.position=_points[i].position;
				d.transform.position=new Vector3(d.transform.position.x,0, d.transform.position.z);
				d.transform.eulerAngles=_points[i].localEulerAngles;
				
				if(MatchManager.matchType==MatchType.PAOKU_MATCH && levelConfig.nixing == 1) // 发车后的第一段赛道需要逆行
				{
					d.transform.forward=-d.transform.forward;
				}
	
				MatchControllderBase.instance.targetInfos.Add(d.transform);
			
			}
			
		}
		
		pp=this.transform;
		
		_points=pp.GetComponentsInChildren<Transform>();
		
		
		//隐藏砖头
		
		for (int i=1;i<_points.Length;i++)
		{
			if(_points[i].name=="b")
			{
				_points[i].renderer.enabled=false;
				
				
			}
		}
		
		
	}
	
	
	// Update is called once per frame
	void Update () {
	
	}
}
