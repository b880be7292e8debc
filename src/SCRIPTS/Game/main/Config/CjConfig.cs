/*
 * Holds achievement definitions with their conditions and two reward slots, plus per-player
 * finished and claimed flags, in a list searchable by position or ID.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

public class CjConfig {
    public int ID;
    public int chengjiuType;
    public int conditionType;
    public int conditionNum;
    public int jiangliNum1;
    public int jiangliNum2;
    public int jiangliType1;
    public int jiangliType2;
    public string jiangliSp1;
    public string jiangliSp2;
    public string content;
    public string endcontent;

    #region 玩家信息
    /// <summary>
    /// 成就是否完成
    /// </summary>
    public bool isFinish = false;
    /// <summary>
    /// 成就是否领取
    /// </summary>
    public bool isLinqu = false;
    #endregion
}


public class CjsConfig {
    public List<CjConfig> cjs;

    public CjConfig GetCfg(uint i) {
        // A uint argument is treated as a list position; past the end it returns null.
        if (cjs.Count > i) {
            return cjs[(int)i];
        }
        return null;
    }

    public CjConfig GetCfg(int ID) {
        // An int argument searches by ID, returning the first match or null.
        for (int i = 0; i < cjs.Count; ++i)
            if (cjs[i].ID == ID)
                return cjs[i];
        return null;
    }

    public int GetCount() {
        return cjs.Count;
    }
}
