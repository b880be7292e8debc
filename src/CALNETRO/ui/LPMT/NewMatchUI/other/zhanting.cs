/*
 * Confirmation popup opened during a match. Confirming resumes time and reloads the race.
 * Cancelling closes the popup and returns the match controller to its pre-match state.
 */
using UnityEngine;

public class zhanting : PopBase
{

    NewMatchUI matchUI = UIManager.GetInstance().getUI(PageType.match) as NewMatchUI;
    public UIButton qdtn;
    public UIButton qxtn;
	// Use this for initialization
	void Start()
	{
		UIEventListener.Get(qdtn.gameObject).onClick = qdDown;
		UIEventListener.Get(qxtn.gameObject).onClick = qxDown;
		
	}

	/// <summary>
	/// Competitive (JINJI) matches reload through loadPVPLevel. Every other match type re-enters
	/// ConfigManager.CurrLevel with -1 as the second argument.
	/// </summary>
	public void qdDown(GameObject go)
	{
        GameFacadeManager.Instance.IsCloseEngineSound = true;
		Time.timeScale = 1;
        if(MatchManager.matchType == MatchType.JINJI_MATCH)
        {
            GameFacadeManager.Instance.loadPVPLevel();
        }
        else
        {
            GameFacadeManager.Instance.enterMatch(ConfigManager.GetInstance().CurrLevel,-1);
        }
	}

	/// <summary>
	/// Clearing isStartMatch before ChangeState puts the controller back into the pre-match flow
	/// instead of a running race.
	/// </summary>
	public void qxDown(GameObject go)
	{
		Exit();
        GameFacadeManager.Instance.IsCloseEngineSound = false;
		MatchControllderBase.instance.isStartMatch = false;
        MatchControllderBase.instance.ChangeState(MatchState.MATCH_STATE_PREMATCH);
	}

    /// <summary>
    /// Recentres the popup on each refresh so it opens at its parent's origin.
    /// </summary>
    public override void Refresh(object refreshData)
    {
        base.Refresh(refreshData);
        transform.localPosition = Vector3.zero;
    }
}
