/*
 * Builds a match at scene start from the spawn markers under this object. Start picks the path by
 * MatchManager.matchType: lap, jinji, gold and taotai go through createCar, and every other type
 * goes through killOrPaokuBorn. Each path adds the right controller to a new "match" object and
 * registers it as MatchManager.Instance.current. It then spawns the Player prefab, points the main
 * camera's CarCamera at it, and spawns AI prefabs whose top speed, acceleration and car id come
 * from config, from an AIProp on the marker, or from random values. pvpcarSpeed separately scales
 * an AI driver's stats by the player's level lead.
 */
using UnityEngine;

using System.Collections.Generic;


public class GernerateCar : MonoBehaviour {

	/// <summary>
	/// Filled by GetComponentsInChildren, which lists the searched transform itself first, so both
	/// spawn loops start at index 1.
	/// </summary>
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
		
		
		GameObject route;//父级
		
		GameObject car;//子级
		

		LevelConfig levelConfig=ConfigManager.GetInstance().levelsConfig.GetCfg (ConfigManager.GetInstance().CurrLevel);
		
		
		AicarsConfig aiConfig=ConfigManager.GetInstance().aicarsConfig;
		
		
		string[] aicarArray=null;
		// aicars is a comma-separated list of AI config ids handed out in spawn order. For
		// example, "4,7" gives the first AI car config 4 and the second config 7; count holds the
		// next index.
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
		route =transform.gameObject;
		
		
		if(route!=null)
		{
			_points=route.GetComponentsInChildren<Transform>();
			
			
			//如果不是仅仅金鸡，那就是赛道的
			if(MatchManager.matchType!=MatchType.JINJI_MATCH)
			{
				// For every type except jinji, both the global and the controller match type are
				// replaced by levelConfig.matchtype. The gold check further down reads this new
				// value, not the type that chose the controller.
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
				
				// The first letter of a marker's name decides its role: p spawns the player and
				// anything else an AI car. In gold matches non-p markers are skipped, so no AI is
				// spawned.
				if(p=="p")
				{
					int slot=int.Parse(_points[i].name.Substring(_points[i].name.Length-1,1));
					//玩家创建
					car=GameObject.Instantiate(Resources.Load(ResourcePathDefine.ResourceCarPath + 
						                                             "Player")) as GameObject;
					
					car.transform.position=_points[i].position;
					car.transform.eulerAngles=_points[i].localEulerAngles;
					
					GameObject mainCam=GameObject.Find("Main Camera");
					CarCamera carCamera=mainCam.GetComponent<CarCamera>();
					
					carCamera.car=car.GetComponent<Car>();
					carCamera.target=car.transform;
					
				
				}
				else
				{
					//金币赛跑的方法
					if(MatchManager.matchType == MatchType.GOLD_MATCH)
						continue;
					
					
					car=GameObject.Instantiate(Resources.Load(ResourcePathDefine.ResourceCarPath + 
						                                             "AI")) as GameObject;
					
					
					AIDriver driver=car.GetComponent<AIDriver>();
					
					// In jinji matches the AI's stats come from pvpsConfig for
					// MatchManager.pvpCarID, and the driver is stored as the controller's enemy.
					if(MatchManager.matchType == MatchType.JINJI_MATCH){
						
						
						PvpsConfig pvpConfig=	ConfigManager.GetInstance().pvpsConfig;

						(current as PvpMatchControler).enemy=driver;

						driver.pvpaiconfig=pvpConfig.GetCfg(MatchManager.pvpCarID);

						if(driver.pvpaiconfig!=null){
							driver.maxSpeed = driver.pvpaiconfig.maxspeed;
							// Config acceleration is divided by 10, so accspeed 25 becomes 2.5.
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
							// Random.Range on ints excludes the upper bound, so this fallback
							// gives maxSpeed 30 to 74, AccSpeed 10 to 19 and carId 0 to 9.
							driver.maxSpeed = 30 + Random.Range(0 , 45);
							driver.AccSpeed = 10 + Random.Range(0 , 10);
							driver.carId = Random.Range(0 , 10);
						}
					}



					//修改速度
					driver.updateCar();
					

					infos.Add(car.GetComponent<MatchInfo>());
					
					
					
					car.transform.position=_points[i].position;
					// Y is forced to 0 so AI cars start on the ground plane, whatever the marker's
					// height.
					car.transform.position=new Vector3(car.transform.position.x,0, car.transform.position.z);
					car.transform.eulerAngles=_points[i].localEulerAngles;
					
					
					car.AddComponent<BrokeFly>();
					
					count++;
				}
				
			}
			
			
			
		}
	}
	

	/// <summary>
	/// Scales the speed and acceleration from pvpCarID's QianghuaConfig by a bonus chosen from
	/// playerLevel - pvpLevel, sets a matching skill level, and writes speed, acceleration and car
	/// id onto pvpCar.
	/// </summary>
	public void pvpcarSpeed(int pvpLevel,int pvpCarID,int playerLevel,int playerCarID,AIDriver pvpCar){
		
		CarConfig pvpConfig=ConfigManager.GetInstance().carsConfig.GetCfg((uint)pvpCarID);
		
		QianghuaConfig qConfig=GameFacadeManager.Instance.getCarQianghuaConfig(pvpCarID);
		
		float speed=qConfig.speed;
		
		float acc=qConfig.acc/10f;
	
		
			int levelGap=playerLevel-pvpLevel;
			
			float bonus=0;
			
			// The bands do not overlap, so exactly one branch sets the bonus. Any gap under 10,
			// negative ones included, gets 0.05 and skill level 1; a gap of 80 or more gets 0.20
			// and level 5.
			if(levelGap<10){
				bonus= 0.05f;
				pvpCar.pvpSkillLevel=1;
			}
				if(levelGap>=10&&levelGap<20){
				bonus= 0.1f;
				pvpCar.pvpSkillLevel=1;
			}
			if(levelGap>=20&&levelGap<30){
				bonus= 0.12f;
				pvpCar.pvpSkillLevel=2;
			}
			
			if(levelGap>=30&&levelGap<40){
				bonus= 0.10f;
				pvpCar.pvpSkillLevel=2;
			}
			
			if(levelGap>=40&&levelGap<50){
				bonus= 0.10f;
				pvpCar.pvpSkillLevel=3;
			}
			
			if(levelGap>=50&&levelGap<60){
				bonus= 0.15f;
				pvpCar.pvpSkillLevel=3;
			}
			
			if(levelGap>=60&&levelGap<70){
				bonus= 0.15f;
				pvpCar.pvpSkillLevel=4;
			}
			
			if(levelGap>=70&&levelGap<80){
				bonus= 0.20f;
				pvpCar.pvpSkillLevel=4;
			}else if(levelGap>=80){
				bonus= 0.20f;
				pvpCar.pvpSkillLevel=5;
			}
		
			// Example: a gap of 25 falls in the 20-29 band with bonus 0.12, so speed 50 becomes 56
			// and acc 3 becomes 3.36.
			acc=acc*(1+bonus);

			speed=speed*(1+bonus);

		
			pvpCar.maxSpeed=speed;
	
			pvpCar.AccSpeed=acc;
	
			pvpCar.carId=pvpCarID;
		
	}
	
	/// <summary>
	/// 生成杀戮或者碰酷AI赛跑车
	/// </summary>
	public void killOrPaokuBorn()
	{
		// Spawns the player at the child named player, and an AI car at every marker named b under
		// the child p0, for time, paoku, kill and add-time matches.
		GameObject route;
		
		GameObject car;
		
		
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
		
		route=transform.gameObject;
		
		Transform pp=null;
		
		// Transform.Find with a plain name looks only at direct children, so player and p0 must
		// sit directly under this object.
		pp=this.transform.Find("player");
		
		
		car=GameObject.Instantiate(Resources.Load(ResourcePathDefine.ResourceCarPath + 
			                                             "Player")) as GameObject;
		
		car.transform.position=pp.position;
		car.transform.eulerAngles=pp.localEulerAngles;
		
		GameObject mainCam=GameObject.Find("Main Camera");
		CarCamera carCamera=mainCam.GetComponent<CarCamera>();
		
		carCamera.car=car.GetComponent<Car>();
		carCamera.target=car.transform;
		
		pp.gameObject.SetActive(false);
	
		pp=this.transform.Find("p0");
	
		_points=pp.GetComponentsInChildren<Transform>();
	
		// The controller was picked from the incoming type. Both matchType values are then
		// replaced from the level config, and the paoku check below uses the replaced value.
		current.matchType=MatchManager.matchType=(MatchType)(levelConfig.matchtype);
	
		for (int i=1;i<_points.Length;i++)
		{
			_points[i].gameObject.SetActive(false);
			
			
			if(_points[i].name=="b")
			{
				
				car=GameObject.Instantiate(Resources.Load(ResourcePathDefine.ResourceCarPath + 
					                                             "AI")) as GameObject;
				

				AIDriver driver=car.GetComponent<AIDriver>();
	
				// Stat selection follows createCar: the aicars list first, then an AIProp on the
				// marker, then random values.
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
				
				car.AddComponent<BrokeFly>();
				car.transform.position=_points[i].position;
				car.transform.position=new Vector3(car.transform.position.x,0, car.transform.position.z);
				car.transform.eulerAngles=_points[i].localEulerAngles;
				
				if(MatchManager.matchType==MatchType.PAOKU_MATCH && levelConfig.nixing == 1) // 发车后的第一段赛道需要逆行
				{
					car.transform.forward=-car.transform.forward;
				}
	
				// AI transforms are appended in marker order. Borntriger indexes this list by the
				// order of the b markers it finds under its own parent.
				MatchControllderBase.instance.targetInfos.Add(car.transform);
			
			}
			
		}
		
		// A second pass over the whole hierarchy, not just p0, turns off the renderer of every
		// object named b. The objects stay active, so their colliders and scripts keep working.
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
