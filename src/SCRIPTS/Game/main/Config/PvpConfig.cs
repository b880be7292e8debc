using System.Xml.Serialization;
using System.Collections.Generic;

public class PvpConfig {
    public int ID;
    public string name;//对手昵称
    public int rank;
    public int maxspeed;
    public int accspeed;
    public string color;
    public int cartype;
    public string skillLevel;
    public int hero;
    public int falltime;
    public int addRankSpeed;
    public int daodangailv;
    public int chongcigailv;
}


public class PvpsConfig {
    public List<PvpConfig> pvps;

    public PvpConfig GetCfg(int ID) {
        for (int i = 0; i < pvps.Count; ++i)
            if (pvps[i].ID == ID)
                return pvps[i];
        return null;
    }

    public int GetCount() {
        return pvps.Count;
    }
}
