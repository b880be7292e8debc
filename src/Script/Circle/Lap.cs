/*
 * Lap-line trigger. When a Player- or AI-tagged car root enters it, and the match's end animation
 * has not started, it increments that car's finishLapNum and sets the car's MAXDOOR to this
 * trigger's LAPNUM. For the player it also starts a coroutine that waits about a second and then
 * shows the lap1, lap2 or finish banner, based on the match type and the lap count in the match
 * config. Start hides all banners except the start banner in add-time matches.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Lap : MonoBehaviour
{
    public int LAPNUM = 0;

    private LevelConfig cfg;

	Car c;

	
	private float displayT = 0;
	public GameObject finishObj = null;
	public GameObject startObj = null;
	public GameObject lap1Obj = null;
	public GameObject lap2Obj = null;
    void Start()
    {
        setAll(false);

		if(MatchManager.matchType == MatchType.ADDTIME_MATCH)
		{
			startObj.gameObject.SetActive(true);
		}
    }

	/// <summary>
	/// All four banner fields must be assigned, because each one is dereferenced.
	/// </summary>
	void setAll(bool isOpen = false)
	{
		finishObj.gameObject.SetActive(isOpen);
		startObj.gameObject.SetActive(isOpen);

		lap1Obj.gameObject.SetActive(isOpen);
		lap2Obj.gameObject.SetActive(isOpen);
	}

    // Update is called once per frame
    void Update()
    {
    }

	IEnumerator displayLap(Car c, int lapCount)
	{
		// Every running coroutine reads the shared displayT, so a new crossing, which resets it,
		// delays them all.
		while(Time.time - displayT < 1.0f)
		{
			yield return 0;
		}
		if(MatchManager.matchType == MatchType.ADDTIME_MATCH)
		{
			if(c.finishLapNum == 0)
			{
				setAll(false);
				lap1Obj.gameObject.SetActive(true);
			}
			if(c.finishLapNum == 1)
			{
				setAll(false);
				lap2Obj.gameObject.SetActive(true);
			}
			// The checks run in order, so with lapCount 2 and finishLapNum 1 the lap2 banner is
			// replaced by the finish banner.
			if(c.finishLapNum == lapCount - 1)
			{
				setAll(false);
				finishObj.gameObject.SetActive(true);
			}
		}
		if(MatchManager.matchType == MatchType.LAP_MATCH)
		{
			setAll(false);
			if(c.finishLapNum == lapCount - 1)
			{
				setAll(false);
				finishObj.gameObject.SetActive(true);
			}
		}
	}

    public void OnTriggerEnter(Collider other)
    {
		if(MatchControllderBase.instance != null && !MatchControllderBase.instance.isEndAnim)
		{
	        if (other.transform.root.tag == "Player")
	        {
				// Caches the first player car that crosses, and later crossings reuse it.
				if(c == null)
				{
					c = other.transform.root.GetComponent<Car>();
				}
				c.finishLapNum ++;

				int lapCount = MatchControllderBase.instance.config.finishLapNum;
				displayT = Time.time;
				StartCoroutine(displayLap(c, lapCount));
				c.MAXDOOR = LAPNUM;
	        }
	        else if (other.transform.root.tag == "AI")
	        {
	            AIDriver c = other.transform.root.GetComponent<AIDriver>();
	            c.finishLapNum++;

                c.MAXDOOR = LAPNUM;
	        }
		}
    }

    void openFinish()
    {
        if (finishObj != null)
        {
            finishObj.SetActive(true);
        }
    }



}
