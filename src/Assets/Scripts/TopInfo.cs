/*
 * A top info bar with labels and a stamina bar. Only the youhui button does anything, opening the
 * youhui page; the arrow handler and setInfo are empty, so nothing here fills the labels.
 */
using UnityEngine;

public class TopInfo : MonoBehaviour
{
    public UIButton arrowBtn;       //展开||收起按钮
    public UIButton youhuiBtn;      //优惠按钮

    public UILabel jinbiL;
    public UILabel diamondL;
    public UILabel tiliL;
    public UIProgressBar tilibar;
   

    void Start()
    {
        UIEventListener.Get(arrowBtn.gameObject).onClick = arrowDown;
        UIEventListener.Get(youhuiBtn.gameObject).onClick = youhuiDown;
    }

    public void setInfo(int jinbi, int diamond, int tili)
    {
    }
    

    void arrowDown(GameObject go)
    {

    }

    void youhuiDown(GameObject go)
    {
        UIManager.GetInstance().openUI(PageType.youhui);
    }

    void Update()
    {

    }
}
