/*
 * Guide overlay with a step delegate that starts as idle; useSkill1 moves a marker onto the match
 * page's skill1 button, shows the tip and pauses time.
 */
using UnityEngine;




public class NewGuideUI : UIBase
{
    public GameObject tipUI;
    public UILabel tipL;
    public UISprite tiger;
    public guide guideExec;
    public delegate void guide();

    private NewMatchUI matchUI;

    void Start()
    {
        guideExec = idle;
        matchUI = UIManager.GetInstance().getUI(PageType.match) as NewMatchUI;
    }

    public void open()
    {
        Refresh(null);
    }

    void Update()
    {

    }

    void idle()
    {

    }

    void useSkill1()
    {
        tiger.transform.position = matchUI.skill1Btn.transform.position;
        tipUI.gameObject.SetActive(true);
        Time.timeScale = 0;

    }
}
