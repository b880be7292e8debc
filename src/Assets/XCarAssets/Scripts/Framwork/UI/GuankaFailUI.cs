/*
 * Fail popup that may offer a trial drive of a locked car instead of going straight to the result
 * screen.
 */
using UnityEngine;

public class GuankaFailUI : PopBase
{
	public UIButton backBtn;


	public UILabel shijiaL;
	public UILabel lostL;
	public UIButton shijiaBtn;
	public GameObject shijiaObj;
	public UISprite carportSp;
	/// <summary>
	/// Car IDs from the "fail" page config, indexed by ConfigManager.ShijiaNum; at least four
	/// entries are needed because indexes 0 to 3 are read.
	/// </summary>
	private string[] peizhiArr;

	private int shijiaID;

    public UILabel shijiaTipL;
	
   
	// Use this for initialization
	void Start ()
	{
	}

	/// <summary>
	/// Shows the logo and name of the car whose ID is in shijiaID.
	/// </summary>
	public void UpdateShijia()
	{
		CarConfig cfg = ConfigManager.GetInstance ().carsConfig.GetCfg ((uint)shijiaID);
		carportSp.spriteName = cfg.carlogo;
		shijiaL.text = cfg.name;

	}

	/// <summary>
	/// Advances the shared ShijiaNum while isUnlockCar returns true for the current car, storing
	/// each new ID in shijiaID; returns false once ShijiaNum reaches 4, so the advance persists
	/// across calls.
	/// </summary>
	public bool hasLockedShijiaCar()
	{
		shijiaID = int.Parse(peizhiArr[ConfigManager.GetInstance().ShijiaNum]);
		bool isLock = ConfigManager.GetInstance ().isUnlockCar (shijiaID);
		
		while(isLock)
		{
			ConfigManager.GetInstance().ShijiaNum++;
			if (ConfigManager.GetInstance().ShijiaNum >= 4)
			{
				return false;
			}
			shijiaID = int.Parse(peizhiArr[ConfigManager.GetInstance().ShijiaNum]);
			isLock = ConfigManager.GetInstance ().isUnlockCar (shijiaID);
		}
		if (ConfigManager.GetInstance().ShijiaNum >= 4)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Trial is offered only outside KILL_MATCH while ShijiaNum is below 4; the back button is
	/// rebound to the trial or to the result screen each time.
	/// </summary>
	public override void Refresh(object refreshData)
	{
		base.Refresh(refreshData);

		PageConfig p = ConfigManager.GetInstance().pagesConfig.GetCfg(PageType.fail.ToString());
		peizhiArr = p.peizhi.Split(',');

		// 显示试驾
		if (MatchManager.matchType != MatchType.KILL_MATCH && ConfigManager.GetInstance ().ShijiaNum < 4) {
						shijiaObj.SetActive (true);
						shijiaID = int.Parse (peizhiArr [ConfigManager.GetInstance ().ShijiaNum]);

			bool hasLockedCar = hasLockedShijiaCar();
						// Checking ShijiaNum here matches the return value of hasLockedShijiaCar,
						// which is false exactly when ShijiaNum reached 4.
						if (ConfigManager.GetInstance().ShijiaNum < 4) {
                            Debug.Log("卧槽尼玛");
								UpdateShijia ();
                            shijiaTipL.text = "点击屏幕试驾";
						UIEventListener.Get (backBtn.gameObject).onClick = shijiaDown;
				} else {
						shijiaObj.SetActive (false);
						UIEventListener.Get (backBtn.gameObject).onClick = backDown;
				}
		} else {
				shijiaObj.SetActive (false);
				UIEventListener.Get (backBtn.gameObject).onClick = backDown;
		}

				// The lost label changes only for TAOTAI_MATCH; other match types keep the
				// prefab's text.
				if (MatchManager.matchType == MatchType.TAOTAI_MATCH)
				{
						lostL.text = "淘汰";
				}
        SoundController.instance.PlayBgmSound("lose",true);
	}
	
	//0 试驾  1点屏幕退出到大厅
	void shijiaDown(GameObject go)
	{
		GameFacadeManager.isShijia = true;
		GameFacadeManager.Instance.loadShijiaLevel(shijiaID);

	}

	/// <summary>
	/// Closes this popup and opens the result page marked as a loss.
	/// </summary>
	void backDown(GameObject go)
	{
        Exit();
		Jiesuan ui = UIManager.GetInstance().openUI(PageType.jiesuan) as Jiesuan;
		ui.IsSuccess = false;
	}
}
