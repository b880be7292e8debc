/*
 * Drives a two-tab achievement panel: tab 1 lists config entries whose chengjiuType is 1, tab 2
 * lists those whose type is 2, each as an instantiated "chengjiubeijing" prefab holding its
 * CjConfig. Start builds both lists once, counts totals, sorts and paints them. Every frame Update
 * re-sorts and repaints both lists, so list order and each item's state always follow
 * ConfigManager.finishDayDict and finishHistoryDict. setSortFiled writes each item's lingQu key,
 * listSort orders by it, and the update methods place items by list position. The Cindex setter
 * switches which tab is visible and which tab button sprite is lit.
 */
using UnityEngine;
using System.Collections.Generic;

public class ChengjiuUI : UIBase
{

    public UIButton dayTab;
    public UIButton historyTab;

    public GameObject dayb1;
    public GameObject dayb2;

    public GameObject historyb1;
    public GameObject historyb2;

    public UILabel finishLab;
    public GameObject dayObj;
    public GameObject historyObj;

    private TopUI topUI;

    public GameObject p;

    public GameObject redDaySp;
    public GameObject redHistorySp;

    /// <summary>
    /// Selected tab: 0 before the first assignment, 1 for the day list, 2 for the history list;
    /// other values are stored but change nothing on screen.
    /// </summary>
    private int cindex;
    public int Cindex
    {
        get
        {
            return cindex;
        }
        set
        {
            // Because of this early return, assigning the current tab again skips the visibility
            // switch and the finish-label refresh.
            if (cindex == value)
            {
                return;
            }

            cindex = value;
            if (cindex == 1)
            {
                historyObj.SetActive(false);
                historyb1.gameObject.SetActive(true);
                historyb2.gameObject.SetActive(false);
                dayObj.SetActive(true);
                dayb1.gameObject.SetActive(false);
                dayb2.gameObject.SetActive(true);
                updateFinishLab(1);
            }
            else if (cindex == 2)
            {
                historyObj.SetActive(true);
                historyb1.gameObject.SetActive(false);
                historyb2.gameObject.SetActive(true);
                dayObj.SetActive(false);
                dayb1.gameObject.SetActive(true);
                dayb2.gameObject.SetActive(false);
                updateFinishLab(2); 
            }
        }
    }


    /// <summary>
    /// Totals used as the denominators of the finish label; filled once in Start from the whole
    /// achievement config.
    /// </summary>
    private int dayCount;
    private int historyCount;

    public List<ChengjiuItem> dayItemList = new List<ChengjiuItem>();
    public List<ChengjiuItem> historyItemList = new List<ChengjiuItem>();

    /// <summary>
    /// Vertical step between items: item i is placed at y = padding * i, so with -180 the third
    /// item (i = 2) sits at y = -360.
    /// </summary>
    public int padding = -180;

    public UIScrollView scrollViewDayPan;
    public UIScrollView scrollViewHisPan;

	void Start ()
	{
        UIEventListener.Get(dayTab.gameObject).onClick = dayTabDown;
        UIEventListener.Get(historyTab.gameObject).onClick = historyTabDown;
		initDayItems();
		initHistoryItems();

		// Entries of type 1 count toward the day total; every other type counts toward
		// historyCount, including types the history list does not show.
		int Len = ConfigManager.GetInstance().cjsConfig.cjs.Count;
		for (int i = 0; i < Len; i++)
		{
			if (ConfigManager.GetInstance().cjsConfig.cjs[i].chengjiuType == 1)
			{
				dayCount++;
			}
			else
			{
				historyCount++;
			}
		}

		// Sorting before the first update means the update pass sees items already grouped by
		// their initial lingQu keys from initDayItems and initHistoryItems.
		listSort (dayItemList);
		listSort (historyItemList);

		updateDayItems ();
		updateHistoryItems ();
		updateFinishLab (1);
	}

	public void  updateRedSp()
	{
 		bool isDayFinish =  ConfigManager.GetInstance().isDayRedSp();
 		bool isHistoryFinish = ConfigManager.GetInstance().isHistoryRedSp();
	}


  
    /// <summary>
    /// Caches TopUI on first use, hides its pane, shows the shared mask, repaints both lists and
    /// selects the day tab.
    /// </summary>
    public override void Refresh(object refreshData)
    {
        base.Refresh(refreshData);
        if (topUI == null)
        {
             topUI = UIManager.GetInstance().getUI(PageType.top) as TopUI;
        }
        topUI.closeNoAddPane();
        UIManager.GetInstance().maskUI.gameObject.SetActive(true);
        isOpen = true;

		updateDayItems();
		updateHistoryItems();
		Cindex = 1;

		updateRedSp();
    }

    /// <summary>
    /// Shows finished count over total for the chosen tab, e.g. 3 entries in finishDayDict with
    /// dayCount 10 gives "3/10"; any n other than 1 shows the history figures.
    /// </summary>
    void updateFinishLab(int n)
    {
        if (n == 1)
        {
            finishLab.text = ConfigManager.finishDayDict.Count + "/" + dayCount;
        }
        else
        {
            finishLab.text = ConfigManager.finishHistoryDict.Count + "/" + historyCount;
        }
    }

	/// <summary>
	/// Creates one item under dayObj per type-1 config entry, keeps the config index i in the
	/// object name, links the item to its CjConfig and gives it an initial sort key.
	/// </summary>
	void initDayItems()
	{
		int len = ConfigManager.GetInstance().cjsConfig.GetCount();
		for (int i = 0; i < len; i++)
		{
			if (ConfigManager.GetInstance().cjsConfig.cjs[i].chengjiuType == 1)
			{
				GameObject p = Instantiate(Resources.Load(ResourcePathDefine.ResourceUIPath + "chengjiubeijing")) as GameObject;
				p.name = "chengjiubeijing" + i;
				p.transform.parent = dayObj.transform;
				// This start position is replaced by updateDayItems, which sets every item to (0,
				// padding * index, 0).
				p.transform.localPosition = new Vector3(-265f,98f,0f);
				p.transform.localScale = Vector3.one;
				ChengjiuItem item_tmp = p.GetComponent<ChengjiuItem>();
				dayItemList.Add(item_tmp);
				item_tmp.cj = ConfigManager.GetInstance().cjsConfig.cjs[i];
				setSortFiled(item_tmp, ChengjiuType.dayType, i);
			}
		}
	}
	
	void initHistoryItems()
	{
		int len = ConfigManager.GetInstance().cjsConfig.GetCount();
		for (int i = 0; i < len; i++)
		{
			if (ConfigManager.GetInstance().cjsConfig.cjs[i].chengjiuType == 2)
			{
				GameObject p = Instantiate(Resources.Load(ResourcePathDefine.ResourceUIPath + "chengjiubeijing")) as GameObject;
				p.name = "chengjiubeijing" + i;
				p.transform.parent = historyObj.transform;
				p.transform.localScale = Vector3.one;
				p.transform.localPosition = Vector3.zero;
				
				ChengjiuItem item_tmp = p.GetComponent<ChengjiuItem>();
				historyItemList.Add(item_tmp);
				item_tmp.cj = ConfigManager.GetInstance().cjsConfig.cjs[i];
				setSortFiled(item_tmp, ChengjiuType.historyType, i);
			}
		}
	}

	/// <summary>
	/// Lays out and repaints each day item in current list order and returns true when at least one
	/// item is finished but not yet claimed.
	/// </summary>
	bool updateDayItems()
	{
		bool isReset = false;
		ChengjiuItem itemTmp = null;
		CjConfig itemcjConfig = null;
		Chengjiu finishItem = null;
		Vector3 pos = Vector3.zero;
		for (int i = 0; i < dayItemList.Count; i++)
		{
            itemTmp = dayItemList[i];
			pos.y = padding * i;
			itemTmp.transform.localPosition = pos;
            itemcjConfig = itemTmp.cj;
            finishItem = null;
            // Progress from finishDayDict is copied onto the shared CjConfig object, so the flags
            // persist on the config even for later calls where the ID is absent.
            if (ConfigManager.finishDayDict.ContainsKey(itemcjConfig.ID))
            {
                finishItem = ConfigManager.finishDayDict[itemcjConfig.ID];
                itemcjConfig.isFinish = finishItem.isFinish;
                itemcjConfig.isLinqu = finishItem.isLinqu;
            }
            
            itemTmp.coinL.text = itemcjConfig.jiangliNum1.ToString();

            if (itemcjConfig.isFinish)
            {
                itemTmp.cj = itemcjConfig;
				// Condition text is content alone when endcontent is null or empty, otherwise
				// content, then conditionNum, then endcontent.
				if(itemcjConfig.endcontent == null || itemcjConfig.endcontent == string.Empty){
					itemTmp.conditionL.text = itemcjConfig.content;
				}else{
					itemTmp.conditionL.text = itemcjConfig.content + itemcjConfig.conditionNum + itemcjConfig.endcontent;
				}
                
                if (itemcjConfig.isLinqu)
                {

                    itemTmp.linquCj();
                }
                else
                {
                    // A claimable item makes the tab handler scroll the panel back to the top.
                    isReset = true;
                    itemTmp.openCj();
                }
            }
            else
            {
				
                itemTmp.nofinishCj();
				
				if(itemcjConfig.endcontent == null || itemcjConfig.endcontent == string.Empty){
					itemTmp.conditionL.text = itemcjConfig.content;
				}else{
					itemTmp.conditionL.text = itemcjConfig.content + itemcjConfig.conditionNum + itemcjConfig.endcontent;	
				}

               
            }
			// Re-keys the item with its current position as the suffix, so the next listSort keeps
			// items within a group in their present order.
			setSortFiled(itemTmp, ChengjiuType.dayType, i);
        }
		return isReset;
	}

	/// <summary>
	/// Same pass as updateDayItems over the history list and finishHistoryDict, with the claim
	/// button also switched on for claimable items.
	/// </summary>
	bool updateHistoryItems()
	{
		bool isReset = false;
		ChengjiuItem itemTmp = null;
		CjConfig itemcjConfig = null;
		Chengjiu finishItem = null;
		Vector3 pos = Vector3.zero;
		for (int i = 0; i < historyItemList.Count; i++)
		{
			itemTmp = historyItemList[i];
			pos.y = padding * i;
			itemTmp.transform.localPosition = pos;
			itemcjConfig = itemTmp.cj;
			finishItem = null;
			if (ConfigManager.finishHistoryDict.ContainsKey(itemcjConfig.ID))
			{
				finishItem = ConfigManager.finishHistoryDict[itemcjConfig.ID];
				itemcjConfig.isFinish = finishItem.isFinish;
				itemcjConfig.isLinqu = finishItem.isLinqu;
			}
			
			
			
			int currFinishNum = ConfigManager.GetInstance().getCurrFinishedNum(itemcjConfig.chengjiuType, itemcjConfig.conditionType);
			itemTmp.coinL.text = itemcjConfig.jiangliNum1.ToString();
			
			if (itemcjConfig.isFinish)
			{
				itemTmp.cj = itemcjConfig;
				if(itemcjConfig.endcontent == null || itemcjConfig.endcontent == string.Empty){
					itemTmp.conditionL.text = itemcjConfig.content;
				}else{
					itemTmp.conditionL.text = itemcjConfig.content + itemcjConfig.conditionNum + itemcjConfig.endcontent;
				}
				
				if (itemcjConfig.isLinqu)
				{
					
					itemTmp.linquCj();
				}
				else
				{
					 
					itemTmp.openCj();
					isReset = true;
					itemTmp.linquBtn.gameObject.SetActive(true);
				}
			}
			else
			{
				itemTmp.nofinishCj();
				if(itemcjConfig.endcontent == null || itemcjConfig.endcontent == string.Empty){
					itemTmp.conditionL.text = itemcjConfig.content;
				}else{
					itemTmp.conditionL.text = itemcjConfig.content + itemcjConfig.conditionNum + itemcjConfig.endcontent;	
				}
			}
			setSortFiled(itemTmp, ChengjiuType.historyType, i);
		}

		return isReset;
	}

	/// <summary>
	/// Repaints the day list, scrolls it to the top if something is claimable, re-sorts, then shows
	/// the day tab.
	/// </summary>
	void dayTabDown(GameObject go)
	{
    

		bool isReset = updateDayItems();
		if (isReset)
		{
			scrollViewDayPan.SetDragAmount(0.0f, 0.0f, false);
		}

		listSort (dayItemList);

		Cindex = 1;
	}
	
	void historyTabDown(GameObject go)
	{
		bool isReset = updateHistoryItems();
		if (isReset)
		{
			scrollViewHisPan.SetDragAmount(0.0f, 0.0f, false);
		}

		listSort (historyItemList);
		
		Cindex = 2;
	}

    /// <summary>
    /// Resets both scroll panels, brings both lists up to date and sorted for the next opening,
    /// hides the mask and restores the TopUI pane.
    /// </summary>
    public override void Exit()
    {
        base.Exit();
        scrollViewDayPan.SetDragAmount(0.0f, 0.0f, false);
        scrollViewHisPan.SetDragAmount(0.0f, 0.0f, false);



		updateDayItems();
		updateHistoryItems();

		listSort (dayItemList);
		listSort (historyItemList);


        UIManager.GetInstance().maskUI.gameObject.SetActive(false);

        if (topUI == null)
        {
            topUI = UIManager.GetInstance().getUI(PageType.top) as TopUI;
        }
        topUI.openNoAddPane();
    }


	/// <summary>
	/// Runs every frame: sort first, then update, so positions always match the new order; also
	/// forwards to the back/escape handling.
	/// </summary>
	private void Update()
	{
		listSort (dayItemList);
		listSort (historyItemList);



		updateDayItems();
		updateHistoryItems();

		GameFacadeManager.Instance.backEscape();
	}
 
	/// <summary>
	/// Orders by the first character of lingQu ("0" finished and unclaimed, "1" unfinished, "2"
	/// claimed), then by key length, then by full string; a null list is ignored.
	/// </summary>
	public static void listSort(List<ChengjiuItem> list)
	{
		if (list != null) {
			list.Sort(delegate(ChengjiuItem A, ChengjiuItem B) {
				int rs = 0;
				rs = string.Compare(A.lingQu.Substring(0,1), B.lingQu.Substring(0,1));
				if (rs == 0)
				{
					// The length step makes numeric suffixes sort numerically: "0_9" (length 3)
					// comes before "0_10" (length 4), whereas a plain string compare would put
					// "0_10" first.
					rs = A.lingQu.Length - B.lingQu.Length;
					
					if( rs == 0 )
					{
						rs = string.Compare(A.lingQu, B.lingQu);
					}
				}
				
				return rs;
			});
		}
	}

	/// <summary>
	/// Builds the sort key from the item's progress in the matching finish dictionary: "2_" if
	/// claimed, "0_" if finished but unclaimed, "1_" if the ID has no entry, followed by index.
	/// </summary>
	void setSortFiled(ChengjiuItem itemC, ChengjiuType type, int index){
		Dictionary<int, Chengjiu> sDict = null;
		if( type == ChengjiuType.dayType )		{
			sDict = ConfigManager.finishDayDict;	
		}else{
			sDict = ConfigManager.finishHistoryDict;	
		}

		if ( sDict.ContainsKey( itemC.cj.ID ) ){
			if( sDict[itemC.cj.ID].isLinqu )	{
				itemC.lingQu = "2_" + index;
			}else{
				itemC.lingQu = "0_" + index;
			}
		}
		else
		{
			itemC.lingQu = "1_" + index;
		}	
	}

}
