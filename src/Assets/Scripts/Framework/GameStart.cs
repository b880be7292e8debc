/*
 * Awake keeps its object across scene loads, attaches the persistent managers to it, records the
 * login state and builds a UI root with the login page. UI roots belong to a scene, so
 * OnLevelWasLoaded builds a fresh one after every load and shows the login page again only when
 * the loaded scene is named login.
 */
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

		GameFacadeManager.Instance.stateList.Add(GameState.Login);
		newUIRoot();
		showLogin();
	}

	//页面根属于场景：第一个场景和之后每个加载的场景各有一个，页面随场景一起销毁
	void newUIRoot ()
	{
		UIManager ui = new GameObject("UI Root").AddComponent<UIManager>();
		ui.headPanel = newChild(ui.transform, "headPanel");
		ui.maskUI = newChild(ui.transform, "mask").AddComponent<UISprite>();
		ui.maskPanel = ui.maskUI.gameObject.AddComponent<UIPanel>();
		ui.maskUI.gameObject.SetActive(false);
	}

	GameObject newChild (Transform parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		return go;
	}

	//登录界面属于登录场景，回到登录场景时重新显示
	void OnLevelWasLoaded (int level)
	{
		newUIRoot();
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
