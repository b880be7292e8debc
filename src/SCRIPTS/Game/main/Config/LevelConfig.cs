/*
 * Level rows keyed by ID; in PaokuMatchManager the star numbers are time limits with star3num the
 * strictest. GetCfg returns the first row with that ID in list order, or null when none matches.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

public class LevelConfig {
    public int ID;
    public string name;
    public string introduce;
    public int matchtype;
    public string sceneID;
    public int saidao;//赛道
    public string aicars;
    public int limittime;
    public int star1num;
    public int star2num;
    public int star3num;
    public int finishLapNum;//完成圈数
    public int finishStar;
    public int nixing;//逆行
    public int itemId;
    public string mapbg;
}


public class LevelsConfig {
    public List<LevelConfig> levels;

    public LevelConfig GetCfg(int ID) {
        for (int i = 0; i < levels.Count; ++i)
            if (levels[i].ID == ID)
                return levels[i];
        return null;
    }

    public int GetCount() {
        return levels.Count;
    }
}
