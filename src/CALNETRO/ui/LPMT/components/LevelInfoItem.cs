/*
 * Holds two label references for other code to fill; no logic of its own.
 */
using UnityEngine;

public class LevelInfoItem : MonoBehaviour
{
    public UILabel jinbiL;
    public UILabel expL;
}
