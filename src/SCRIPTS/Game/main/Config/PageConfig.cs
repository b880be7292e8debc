/*
 * Page rows keyed by PageType name: TaskManager reads triger and trigerNum to schedule pages, and
 * LibaoUI splits peizhi on commas. GetCfg returns the first page with that exact name, or null.
 */
using System.Xml.Serialization;
using System.Collections.Generic;

public class PageConfig {
    public string name;//PageType名
    public string res;
    public string triger;
    public int trigerNum;//time: 秒数 cj: 成就ID
    public string peizhi;
    public string dhpeizhi;
    public string czpeizhi;
    public string songpeizhi;
    public string priceMoney;
    public string priceDiamond;
}


public class PagesConfig {
    public List<PageConfig> pages;

    public PageConfig GetCfg(string name) {
        for (int i = 0; i < pages.Count; ++i)
            if (pages[i].name == name)
                return pages[i];
        return null;
    }
}
