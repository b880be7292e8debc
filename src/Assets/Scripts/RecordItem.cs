/*
 * Shows one record row with a sprite, a count and a money gain; clear hides it and chanceSP
 * reactivates and refills it.
 */
using UnityEngine;

public class RecordItem : MonoBehaviour {

    public int countNum;
    public int moneyNum;
    public UISprite sp;

    public UILabel countL;
    public UILabel moneyL;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    public void clear()
    {
        gameObject.SetActive(false);
    }
    public void chanceSP(string name, int count, int money)
    {
        gameObject.SetActive(true);
        sp.spriteName = name;
        // For count 3 and money 50, the labels read 第3次 and +50.
        countL.text = "第" + count + "次";
        moneyL.text = "+" + money;
        countNum = count;
        moneyNum = money;
    }
}
