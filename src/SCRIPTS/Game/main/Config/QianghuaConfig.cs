/*
 * Upgrade rows per car and level. GetCfg returns the first row matching both, or null; GetMaxLevel
 * keeps the highest level for a car, the first on ties, so levels 0, 1 and 3 give the level-3 row
 * and a car with no rows gives null.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

public class QianghuaConfig {
    public int carId;
    public int level;//强化等级 0为购买
    public int money;
    public int rmb;
    public int speed;
    public int acc;
    public int xianshiSpeed;//显示速度
    public int coinAdd;
}


public class QianghuasConfig {
    public List<QianghuaConfig> qianghuas;

    public QianghuaConfig GetCfg(int carId, int level) {
        for (int i = 0; i < qianghuas.Count; ++i)
            if (qianghuas[i].carId == carId && qianghuas[i].level == level)
                return qianghuas[i];
        return null;
    }

    public QianghuaConfig GetMaxLevel(int carId) {
        QianghuaConfig max = null;
        for (int i = 0; i < qianghuas.Count; ++i)
            if (qianghuas[i].carId == carId && (max == null || qianghuas[i].level > max.level))
                max = qianghuas[i];
        return max;
    }

    public int GetCount() {
        return qianghuas.Count;
    }
}
