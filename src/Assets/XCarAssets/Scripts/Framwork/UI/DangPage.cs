/*
 * Shows the shared mask while the page is refreshed and hides it again on Exit.
 */
using UnityEngine;


public class DangPage:UIBase
{

	public override void Refresh(object refreshData)
	{
        base.Refresh(refreshData);
		UIManager.GetInstance().maskUI.gameObject.SetActive(true);
	}

    public override void Exit()
    {
        base.Exit();
        UIManager.GetInstance().maskUI.gameObject.SetActive(false);
    }

}
