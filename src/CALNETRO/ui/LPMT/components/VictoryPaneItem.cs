/*
 * One star slot on the victory panel. clear shows the goal display that fits the current match
 * type, and setValue lights the star and writes the goal number.
 */
using UnityEngine;

public class VictoryPaneItem : MonoBehaviour
{
    public UISprite startSP;
    public GameObject rankObj;
    public GameObject timeOBj;
    public GameObject pohuaiObj;
    public UILabel rankL;
    public UILabel timeL;
    public UILabel pohuaiL;

    /// <summary>
    /// This slot's star index, compared against the star count earned.
    /// </summary>
    public int n;
    
    /// <summary>
    /// Only activates one object; it does not hide the other two. PAOKU_MATCH shares the time
    /// display with TIME_MATCH.
    /// </summary>
    public void clear()
    {
        if (MatchManager.matchType == MatchType.TIME_MATCH || MatchManager.matchType == MatchType.PAOKU_MATCH)
        {
            timeOBj.gameObject.SetActive(true);
        }
        else if (MatchManager.matchType == MatchType.KILL_MATCH)
        {
            pohuaiObj.gameObject.SetActive(true);
        }
        else if (MatchManager.matchType == MatchType.LAP_MATCH)
        {
            rankObj.gameObject.SetActive(true);
        }

    }

    /// <summary>
    /// The star lights when n is at most stars. For example, slot 2 lights for 2 or 3 stars but is
    /// left untouched for 1 star. For LAP_MATCH no goal text is written here.
    /// </summary>
    public void setValue(int goal,int stars)
    {
        if (n <= stars)
        {
            startSP.gameObject.SetActive(true);
        }
        if (MatchManager.matchType == MatchType.TIME_MATCH || MatchManager.matchType == MatchType.PAOKU_MATCH)
        {
            timeL.text = goal.ToString();
        }
        else if(MatchManager.matchType ==MatchType.KILL_MATCH)
        {
            pohuaiL.text = goal.ToString();
        }
    }

}
