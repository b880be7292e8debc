/*
 * SetPos places this object at the stored pos, relative to its parent.
 */
using UnityEngine;

/// <summary>
/// 页面单元，打开时放到自己的位置
/// </summary>
public class KKUIGenerateUnit : MonoBehaviour
{
    public Vector3 pos;

    public void SetPos()
    {
        transform.localPosition = pos;
    }
}
