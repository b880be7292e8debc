/*
 * Start creates one opponent row per pvp config under roleObj, placing row i at y = padding × i
 * (0, -120, -240 with the default) and passing its ID, both ranks and car type; Refresh shows the
 * current Money and Tili.
 */
using UnityEngine;
using System.Collections.Generic;

//竞技比赛 选择对手
public class JinjibisaiUI : UIBase
{
    public UILabel moneyL;
    public UILabel tiliL;
    public GameObject roleObj;
    public float padding = -120;

	void Start ()
	{
        List<PvpConfig> pvps = ConfigManager.GetInstance().pvpsConfig.pvps;
        int playerRank = ConfigManager.GetInstance().PlayerRank;
        for (int i = 0; i < pvps.Count; i++)
        {
            GameObject p = Instantiate(Resources.Load(ResourcePathDefine.ResourceUIPath + "jinjiroleItem")) as GameObject;
            p.name = "jinjiroleItem" + i;
            p.transform.parent = roleObj.transform;
            // Scale is reset after parenting, because setting Transform.parent keeps the world
            // scale and would change the local one.
            p.transform.localScale = Vector3.one;
            p.transform.localPosition = new Vector3(0f, padding * i, 0f);

            jinjiroleItem item = p.GetComponent<jinjiroleItem>();
            item.carId = pvps[i].ID;
            item.playerRank = playerRank;
            item.pvpRank = pvps[i].rank;
            //cartype 从1开始，也是对手AI车的编号
            item.chanceL(pvps[i].cartype, pvps[i].cartype - 1, pvps[i].name, pvps[i].rank);
        }
	}

    public override void Refresh(object refreshData)
    {
        base.Refresh(refreshData);
        moneyL.text = ConfigManager.GetInstance().Money.ToString();
        tiliL.text = ConfigManager.GetInstance().Tili.ToString();
    }
}
