/*
 * GetCfg matches on the ID inherited from AicarConfig and returns the first hit or null;
 * JinjibisaiUI builds one row per entry in list order.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

//竞技对手：AI车的配置加上昵称和排名
public class PvpConfig : AicarConfig {
    public string name;//对手昵称
    public int rank;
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
