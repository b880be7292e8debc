/*
 * Holds per-car settings and a list looked up by position or ID. CarCheshen divides the drift
 * tunables by ten and treats 0 as a default.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

public class CarConfig {
    public int ID;
    public string name;
    public string model;
    public string carlogo;
    public int RMBPrice;
    public int turnSpeed;//漂移时可调转方向的参数
    public string level;
    public int piaoyiR;

    public int pinyiRate;//修正时漂移轮廓半径的最小值
    public int forwardRate;//漂移前向速度参数
    public int rightRate;//漂移横向速度参数
    public int xiuzhengV;//修正速度
    public int startpy;//推出漂移蓄力在修正时的参数
    public int endpy;//最大值
    public string carname;
}


public class CarsConfig {
    public List<CarConfig> cars;

    /// <summary>
    /// Positional lookup by uint, returning null past the end. An int argument instead selects the
    /// ID search.
    /// </summary>
    public CarConfig GetCfg(uint i) {
        if (cars.Count > i) {
            return cars[(int)i];
        }
        return null;
    }

    public CarConfig GetCfg(int ID) {
        // Linear scan that returns the first car with this ID, or null.
        for (int i = 0; i < cars.Count; ++i)
            if (cars[i].ID == ID)
                return cars[i];
        return null;
    }

    public int GetCount() {
        return cars.Count;
    }
}
