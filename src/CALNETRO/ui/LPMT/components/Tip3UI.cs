/*
 * Level briefing panel. On start it reads the current level's config, shows the achievement
 * condition and the three star thresholds in a format chosen by match type, then closes itself
 * after four seconds.
 */
using UnityEngine;

public class Tip3UI : UIBase
{
    public UILabel lab;
    public UILabel l1;
    public UILabel l2;
    public UILabel l3;
    public UILabel nameL;

    void Start()
    {

        // CurrLevel must have an entry in levelsConfig, or lf is null and the label writes that
        // follow fail.
        LevelConfig lf = ConfigManager.GetInstance().levelsConfig.GetCfg(ConfigManager.GetInstance().CurrLevel);
        lab.text = "成就条件:" + lf.introduce;
        // Types 1, 3 and 5 append a unit to the star counts; for example, type 3 with star1num 60
        // shows "60秒" in l1. Type 2 shows fixed rank texts. Any other type leaves nameL and l1 to
        // l3 unchanged.
        if (lf.matchtype == 1)
        {
            nameL.text = "破坏赛";
            l1.text = lf.star1num + "辆";
            l2.text = lf.star2num + "辆";
            l3.text = lf.star3num + "辆";
        }
        else if (lf.matchtype == 2)
        {
            nameL.text = "排位赛";
            l1.text = "第一名";
            l2.text = "第二名";
            l3.text = "第三名";
        }
        else if (lf.matchtype == 3)
        {
            nameL.text = "限时赛";
            l1.text = lf.star1num + "秒";
            l2.text = lf.star2num + "秒";
            l3.text = lf.star3num + "秒";
        }
        else if (lf.matchtype == 5)
        {
            nameL.text = "躲避赛";
            l1.text = lf.star1num + "秒";
            l2.text = lf.star2num + "秒";
            l3.text = lf.star3num + "秒";
        }
        // The four-second timer starts at the end of Start, so it runs only once per instance.
        Invoke("close", 4);
    }

    void close()
    {
        Exit();
    }
    // Update is called once per frame
    void Update()
    {

    }
}
