/*
 * Keeps one UIBase per PageType. Pages are instantiated from Resources on first request, using the
 * resource name from ConfigManager's pagesConfig, parented under headPanel and cached in pageDict.
 * openUI calls Refresh on every call, while getUI calls it only when it creates the page. Update
 * fades a mask sprite in after startMask.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIManager : MonoBehaviour
{
    public UIPanel maskPanel ;
    public GameObject[] baseWindows ;
    public GameObject headPanel;

    bool isOutMask=false;

    //页面配置
    private PagesConfig pageConfig;

    //页面字典

    public Dictionary<PageType, UIBase> pageDict = new Dictionary<PageType, UIBase>();
    private static UIManager instance;
    public UISprite maskUI;
    
    public static UIManager GetInstance()
    {
        if (instance != null)
        {
            return instance;
        }
        return null;
    }

    /// <summary>
    /// Puts the new object under headPanel, resets its scale and world position, and lets a
    /// KKUIGenerateUnit on it place itself.
    /// </summary>
    GameObject newUIPrefab(string res)
    {
		Debug.Log ("---- "+res);
        GameObject go = (GameObject)Instantiate(Resources.Load(ResourcePathDefine.ResourceUIPath + res));
        go.transform.root.parent = headPanel.transform;
        go.transform.localScale = Vector3.one;
        go.transform.position = Vector3.zero;
		if(go.GetComponent<KKUIGenerateUnit>())
		{
			go.GetComponent<KKUIGenerateUnit>().SetPos();
		}
        return go;
    }

	public void setMaskDepth(int depth)
	{
		maskPanel.depth = depth;
	}
    //对外接口
    public UIBase getUI(PageType pagetype)
    {
        GameObject go=null;
        if (!pageDict.ContainsKey(pagetype))
        {
            PagesConfig pc = ConfigManager.GetInstance().pagesConfig;
            PageConfig page = pc.GetCfg(pagetype.ToString());

            go = newUIPrefab(page.res);
            pageDict[pagetype]=go.GetComponent<UIBase>();
            pageDict[pagetype].Refresh(null);
            return pageDict[pagetype];
        }

        return pageDict[pagetype];
    }
    //获取某个类型页面，并初始化对应脚本
    public UIBase openUI(PageType pagetype)
    {
        PagesConfig pc = ConfigManager.GetInstance().pagesConfig;
        PageConfig page = pc.GetCfg(pagetype.ToString());
        GameObject go = null;
        if (!pageDict.ContainsKey(pagetype))
        {
            go=newUIPrefab(page.res);
            pageDict[pagetype] = go.GetComponent<UIBase>();
        }
        pageDict[pagetype].Refresh(null);
        return pageDict[pagetype];
    }

    /// <summary>
    /// Calls Exit but leaves the entry in pageDict, so a later openUI reuses the same object.
    /// </summary>
    public void closeUI(PageType pagetype)
    {
        if (pageDict.ContainsKey(pagetype))
        {
            pageDict[pagetype].Exit();
        }
    }
    public bool isExistPage(PageType pagetype)
    {
        if (GetInstance().pageDict.ContainsKey(pagetype))
        {
            return true;
        }
        return false;
    }

    public void startMask()
    {
		isOutMask=true;
        maskUI.alpha = 0;
        maskUI.gameObject.SetActive(true);
    }
    /// <summary>
    /// Alpha rises by 2 per second, so the mask goes from 0 to 1 in about half a second and then
    /// stops; it is never hidden here.
    /// </summary>
    private void easeoutMask()
    {
		if(!isOutMask)
		return ;
        maskUI.alpha += Time.deltaTime * 2;

        if (maskUI.alpha > 1)
        {
            maskUI.alpha = 1;
			isOutMask=false;
        }
    }

    public void destroyUI()
    {

    }

    void Awake()
    {
        instance = this;
    }

    void Start ()
    {
    }
	
	void Update () 
	{
        easeoutMask();
    }
}
