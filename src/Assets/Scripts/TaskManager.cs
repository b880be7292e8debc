/*
 * Update calls whichever method taskExec points to (idle until something assigns another, such as
 * newGuide) and then checks timed pages, which open only in the scene named cheku once Time.time
 * reaches their seconds. Achievement pages open when chengjiuFinishExec receives their ID.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/** 任务管理：新手引导，按时间或成就打开的页面 */
public class TaskManager : MonoBehaviour {

	public static TaskManager Instance;

	/** 按时间打开的页面（triger = time，trigerNum 秒） */
	public List<PageConfig> timeTask = new List<PageConfig>();

	/** 完成成就时打开的页面（triger = cj，trigerNum 成就ID） */
	public List<PageConfig> chengjiuTask = new List<PageConfig>();

	public delegate void TaskExec();
	public TaskExec taskExec;

	/** 引导时AI车停下 */
	public bool isStop;

	private int guideStep;
	private int guideItem;
	private NewGuideUI guideUI;

	void Awake ()
	{
		Instance = this;
		taskExec = idle;
	}

	void Update ()
	{
		taskExec ();
		timeExec ();
	}

	void idle ()
	{
	}

	/** 新手引导：直接进入第一关，比赛开始后提示使用冲刺道具，用过或离开比赛就结束 */
	public void newGuide ()
	{
		switch (guideStep) {
		// Each call does at most one step and steps 1 to 3 wait on a condition, so newGuide has to
		// run every frame, for example through taskExec.
		case 0:
			guideStep = 1;
			GameFacadeManager.Instance.enterMatch (1);
			break;
		case 1:
			if (MatchControllderBase.instance != null && MatchControllderBase.instance.isStartMatch) {
				guideUI = UIManager.GetInstance ().openUI (PageType.guide) as NewGuideUI;
				guideStep = 2;
			}
			break;
		case 2:
			if (guideUI.guideExec != null) {
				guideItem = ConfigManager.GetInstance ().CurrItem1;
				guideUI.tipL.text = "点击冲刺按钮加速";
				guideUI.SendMessage ("useSkill1");
				isStop = true;
				guideStep = 3;
			}
			break;
		case 3:
			// The guide ends once the first item's count drops below the value saved at step 2,
			// meaning one was used, or once the match controller is gone.
			if (ConfigManager.GetInstance ().CurrItem1 < guideItem || MatchControllderBase.instance == null) {
				guideUI.Exit ();
				Time.timeScale = 1;
				isStop = false;
				guideStep = 0;
				taskExec = idle;
			}
			break;
		}
	}

	/** 在车库里，游戏时间到了就打开页面 */
	void timeExec ()
	{
		if (Application.loadedLevelName != "cheku") {
			return;
		}
		// Walking backwards keeps the remaining indexes valid after RemoveAt, so each due page
		// opens once and is dropped.
		for (int i = timeTask.Count - 1; i >= 0; i--) {
			if (Time.time >= timeTask[i].trigerNum) {
				openPage (timeTask[i]);
				timeTask.RemoveAt (i);
			}
		}
	}

	/** 成就完成时打开对应的页面 */
	public void chengjiuFinishExec (int cjId)
	{
		for (int i = 0; i < chengjiuTask.Count; i++) {
			if (chengjiuTask[i].trigerNum == cjId) {
				openPage (chengjiuTask[i]);
			}
		}
	}

	void openPage (PageConfig p)
	{
		// 已有兰博基尼时大礼包换成金币礼包，同车库的礼包按钮
		if (p.name == "libao" && (ConfigManager.GetInstance ().Libao == 1 || ConfigManager.GetInstance ().isUnlockCar (6))) {
			UIManager.GetInstance ().openUI (PageType.libao2);
			return;
		}
		// Enum.Parse throws ArgumentException when the name is not a PageType member.
		UIManager.GetInstance ().openUI ((PageType)Enum.Parse (typeof(PageType), p.name));
	}
}
