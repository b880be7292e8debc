/*
 * Two-state marker made of two sprites. IsSelect shows exactly one of them: liang when selected,
 * hui when not. setC and setWrite recolour the hui sprite with a fixed tint.
 */
using UnityEngine;

public class SelectDian : MonoBehaviour
{
    public UISprite hui;
    public UISprite liang;

    bool isSelect;
    /// <summary>
    /// The setter switches the sprites every time, even when the value does not change.
    /// </summary>
    public bool IsSelect
    {
        get
        {
            return isSelect;
        }
        set
        {
            isSelect = value;
            if (isSelect)
            {
                hui.gameObject.SetActive(false);
                liang.gameObject.SetActive(true);
            }
            else
            {
                hui.gameObject.SetActive(true);
                liang.gameObject.SetActive(false);
            }
        }
    }
    public int type;

    public void setC()
    {
        hui.color = new Color(0.3137255f, 0.3137255f, 1);
    }

    /// <summary>
    /// An n of 0 is tinted at once. Any other n is compared with entries from
    /// ConfigManager.unlockCar parsed as integers, and the first match applies the tint. If nothing
    /// matches, the colour is left as it was. int.Parse throws on any entry it reaches that is not
    /// numeric.
    /// </summary>
    public void setWrite(int n)
    {
        if (n == 0)
        {
            hui.color = new Color(0.3137255f, 0.3137255f, 1);
            return;
        }

        string[] unlocked = ConfigManager.GetInstance().unlockCar;
        for (int i = 0; i < unlocked.Length - 1; i++)
        {
            if (int.Parse(unlocked[i]) == n)
            {
                hui.color = new Color(0.3137255f, 0.3137255f, 1);
                return;
            }
        }
    }

	// Use this for initialization
	void Start ()
	{
	
	}
}
