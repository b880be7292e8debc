/*
 * Popup offering car 9. Start spawns that car's model inside the popup on the UI layer. Confirm
 * resumes time and starts a match with the car set as testCarID, and close opens the fail page.
 */
using UnityEngine;

public class NewCarDriverUI : PopBase 
{
	public UIButton confirmBtn;
	public UIButton closeBtn;
    public UILabel carL;

	private GameObject carModel;
	private int carId = 9;

	void Start()
	{
		UIEventListener.Get (closeBtn.gameObject).onClick  = closeDown;
		UIEventListener.Get (confirmBtn.gameObject).onClick = confirmDown;

		UpdateCarInfo();
	}

	private void UpdateCarInfo()
	{
		CarConfig cc = ConfigManager.GetInstance().carsConfig.GetCfg((uint)carId);

		if(cc != null)
		{

			// The prefab path is ResourceCarPrefabPath followed by the config's model name.
			carModel = (GameObject)GameObject.Instantiate(Resources.Load(ResourcePathDefine.ResourceCarPrefabPath + cc.model));
			carModel.layer= LayerMask.NameToLayer("UI");
			carModel.transform.parent = uiUnits[0].transform;
			carModel.transform.localPosition = new Vector3(0, -74, -400);
            carModel.transform.localEulerAngles = new Vector3(2.8f, 153, 0);
			carModel.transform.localScale =new Vector3(100,100,100);
			carModel.AddComponent<CarRotate>();
			
			Transform[] arr = carModel.GetComponentsInChildren<Transform>();
			
			Transform[] arrB = null;
			
			// Every transform under the model moves to the UI layer, so the UI camera draws the
			// whole car and not just its root.
			for (int i = 0; i < arr.Length; i++) 
			{
				arr[i].gameObject.layer = LayerMask.NameToLayer("UI");
				arrB = arr[i].GetComponentsInChildren<Transform>();
				for(int j = 0;j < arrB.Length ;j ++)
				{
					arrB[j].gameObject.layer = LayerMask.NameToLayer("UI");
				}
			}
		}

        carL.text = " 获取" + cc.name + "!";

	}

	public void closeDown(GameObject o)
	{
		Exit();
		UIManager.GetInstance().openUI(PageType.fail);

	}
	public void confirmDown(GameObject o)
	{
		Exit ();
	    // Restores normal speed so the next match does not start paused.
	    Time.timeScale = 1;

        CarConfig cc = ConfigManager.GetInstance().carsConfig.GetCfg((uint)carId);
        LevelConfig lc = ConfigManager.GetInstance().levelsConfig.GetCfg(ConfigManager.GetInstance().CurrLevel);
        MatchManager.matchType = (MatchType)lc.matchtype;

        if (cc != null)
        {
            EquipPart cmod = new EquipPart();
            // Only testCarID is set on the new EquipPart; CarID keeps its default.
            cmod.testCarID = cc.ID;

            Player.GetInstance().UserMod.equipParts = cmod;
            GameFacadeManager.Instance.nextPage(GameState.Matching);
        }

	}
}
