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
    public void chanceSP(string name, int c, int m)
    {
        gameObject.SetActive(true);
        sp.spriteName = name;
        countL.text = "第" + c + "次";
        moneyL.text = "+" + m;
        countNum = c;
        moneyNum = m;
    }
}
