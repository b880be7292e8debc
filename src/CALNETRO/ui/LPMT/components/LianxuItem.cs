/*
 * List entry whose setContent writes a number label and swaps the sprite image by atlas name.
 */
using UnityEngine;

public class LianxuItem : MonoBehaviour
{
    public UILabel numL;
    public UISprite sp;
	// Use this for initialization
	void Start ()
	{
	
	}

    public void setContent(string n,string spName)
    {
        numL.text = n;
        sp.spriteName = spName;
    }


}
