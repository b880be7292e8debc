/*
 * getItems scans in list order and returns the first row matching both type and level, or null
 * when none does, which callers must check.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

public class ItemConfig {
    public int type;//SkillType
    public int level;
    public int power;
    public int opTime;
}


public class ItemsConfig {
    public List<ItemConfig> items;

    public ItemConfig getItems(int type, int level) {
        for (int i = 0; i < items.Count; ++i)
            if (items[i].type == type && items[i].level == level)
                return items[i];
        return null;
    }

    public int GetCount() {
        return items.Count;
    }
}
