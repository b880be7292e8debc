/*
 * setContent shows one row per reward ID, hides unused rows, and takes each name and icon from the
 * treasure page returned by getUI, which must not be null. Only rows from startIndex on are
 * granted: 10 IDs, 8 rows and startIndex 3 show rows 0 to 7, grant rows 3 to 7, and leave IDs 8
 * and 9 unused.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 连续抽奖：跳过十连抽后列出全部奖励，并发放跳过的那几次
/// </summary>
public class LianxuChoujiang : PopBase
{
    public UIButton closeBtn;
    public LianxuItem[] itemArr;
    public int startIndex;

    void Start()
    {
        UIEventListener.Get(closeBtn.gameObject).onClick = closeDown;
    }

    public void setContent(List<int> bonuList)
    {
        TreasureUI treasure = UIManager.GetInstance().getUI(PageType.treasure) as TreasureUI;
        for (int i = 0; i < itemArr.Length; i++)
        {
            itemArr[i].gameObject.SetActive(i < bonuList.Count);
            if (i < bonuList.Count)
            {
                TreasureItem item = treasure.getItem(bonuList[i]);
                itemArr[i].setContent(item.treasureNameLab.text, item.spname);
                if (i >= startIndex)
                {
                    jiangli(item);
                }
            }
        }
    }

    void jiangli(TreasureItem item)
    {
        // Type 0 is passed to Money, type 4 unlocks the car whose ID is Num, and every other type
        // goes to setItemNum with Num.
        switch (item.itemType)
        {
            case 0:
                ConfigManager.GetInstance().Money = item.Num;
                break;
            case 4:
                ConfigManager.GetInstance().setUnlockCar(item.Num);
                break;
            default:
                GameFacadeManager.Instance.setItemNum(item.itemType, item.Num);
                break;
        }
    }

    void closeDown(GameObject go)
    {
        Exit();
    }
}
