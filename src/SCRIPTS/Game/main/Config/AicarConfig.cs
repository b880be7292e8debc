/*
 * Holds per-AI-car settings and a list that can be looked up by position or by ID.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

public class AicarConfig {
    public int ID;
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


public class AicarsConfig {
    public List<AicarConfig> aicars;

    /// <summary>
    /// Taking uint makes this a positional lookup, so an int argument picks the ID search below.
    /// Out-of-range input returns null.
    /// </summary>
    public AicarConfig GetCfg(uint i) {
        if (aicars.Count > i) {
            return aicars[(int)i];
        }
        return null;
    }

    public AicarConfig GetCfg(int ID) {
        // On duplicate IDs the first match wins, and null is returned when nothing matches.
        for (int i = 0; i < aicars.Count; ++i)
            if (aicars[i].ID == ID)
                return aicars[i];
        return null;
    }

    public int GetCount() {
        return aicars.Count;
    }
}
