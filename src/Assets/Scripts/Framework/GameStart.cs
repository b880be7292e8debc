using UnityEngine;

//启动：第一个场景里的常驻管理器和登录界面
public class GameStart : MonoBehaviour
{
	void Awake ()
	{
		DontDestroyOnLoad(gameObject);
		gameObject.AddComponent<GameFacadeManager>();
		gameObject.AddComponent<ConfigManager>();
		gameObject.AddComponent<TaskManager>();
		gameObject.AddComponent<SoundController>();
		gameObject.AddComponent<Player>();
		gameObject.AddComponent<StateManager>();

		UIManager ui = gameObject.AddComponent<UIManager>();
		ui.headPanel = newChild("headPanel");
		ui.maskUI = newChild("mask").AddComponent<UISprite>();
		ui.maskPanel = ui.maskUI.gameObject.AddComponent<UIPanel>();
		ui.maskUI.gameObject.SetActive(false);

		GameFacadeManager.Instance.stateList.Add(GameState.Login);
		showLogin();
	}

	GameObject newChild (string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = transform;
		return go;
	}

	//登录界面属于登录场景，回到登录场景时重新显示
	void OnLevelWasLoaded (int level)
	{
		if (Application.loadedLevelName == "login")
		{
			showLogin();
		}
	}

	void showLogin ()
	{
		Instantiate(Resources.Load(ResourcePathDefine.ResourceUIPath + "login"));
	}
}
