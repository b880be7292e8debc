/*
 * Progress bar with a text readout and a warning sprite b, which is shown while the tracked amount
 * is low or after openShan.
 */
using UnityEngine;

public class TimeBar : UIBase
{
    public UISprite b;
    public UILabel uiL;
    public UIProgressBar bar;

    // Use this for initialization
    void Start()
    {
        b.gameObject.SetActive(false);
    }

    public void openShan()
    {
        b.gameObject.SetActive(true);
        bar.value = 0;
    }

    public void closeShan()
    {
        b.gameObject.SetActive(false);
        bar.value = 1;
    }

    /// <summary>
    /// For example, uset 3.7 and limit 10 display "3/10", set the bar to 0.37, and show b because
    /// 3.7 is below 5. A limit of 0 yields an infinite or NaN ratio.
    /// </summary>
    public void updateBar(float uset,float limit)
    {
        uiL.text = (int)uset + "/" + (int)limit;
        bar.value = uset / limit;
        if (uset < 5f)
        {
            b.gameObject.SetActive(true);
        }
        else
        {
            b.gameObject.SetActive(false);
        }
    }

        // Update is called once per frame
    void Update()
    {

    }
}
