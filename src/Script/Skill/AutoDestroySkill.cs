/*
 * Destroys its GameObject destroyTime seconds after Start, so destroyTime must be set before Start
 * runs.
 */
using UnityEngine;

public class AutoDestroySkill : MonoBehaviour
{
    public float destroyTime = 1.5f;

    // Use this for initialization
    void Start()
    {
        Invoke("realDestroy", destroyTime);
    }

    void realDestroy()
    {
        GameObject.Destroy(this.gameObject);
    }
}
