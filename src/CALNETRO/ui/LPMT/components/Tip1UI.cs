/*
 * Tip popup with one text label. setLab opens the tip if it is closed before writing the text, and
 * setPos starts a short horizontal position tween from a given point.
 */
using UnityEngine;

public class Tip1UI : TipBase
{

    public UILabel tipLab;
    public TweenPosition posTween;


    /// <summary>
    /// Refresh runs only while isOpen is false, so updating an already visible tip changes only its
    /// text.
    /// </summary>
    public void setLab(string lab)
    {
        if (!isOpen)
        {
            Refresh(null);
        }
        tipLab.text = lab;
    }

    public override void close()
    {
        base.close();
    }

    /// <summary>
    /// The tween runs from pos to a point 10 units further left on x. For example, (100, 50, 0)
    /// moves to (90, 50, 0).
    /// </summary>
    public void setPos(Vector3 pos)
    {
        posTween.from = pos;
        posTween.to = new Vector3(pos.x - 10,pos.y,pos.z);
        posTween.enabled = true;
    }
}
