/*
 * Holds the label reference for one tip entry and has no other behaviour.
 */
using UnityEngine;

public class TipItem : MonoBehaviour
{
    public UILabel tipL;
    void Start()
    {
    }

    

    void Update()
    {
    }
}
