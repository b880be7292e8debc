/*
 * Counts down 3, 2, 1 and then "GO!" one second apart, then marks the current match as started,
 * records the start time and hides the label.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class StartUI : MonoBehaviour {

    private int count = 3;
    public UILabel scoreLab;

    void Start()
    {
        StartCoroutine("countNum");
    }

    IEnumerator countNum()
    {
        // The loop runs four times, for count 3, 2, 1 and 0, so the match starts about four
        // seconds after Start, in scaled time.
        while (count > -1)
        {
            if (count == 0)
            {
                scoreLab.text = "GO!";
            }
            else
            {
                scoreLab.text = string.Empty + count;
            }
            count--;
            yield return new WaitForSeconds(1);
        }
        MatchManager.Instance.current.isStartMatch = true;
        MatchManager.Instance.current.currTime = Time.time;
        scoreLab.gameObject.SetActive(false);        
    }
}
