/*
 * Holds a list of animation names, and has a coroutine that destroys its GameObject after the
 * given number of seconds.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

// for cartoon play ##
public class SkillArrayAnimController : MonoBehaviour
{
    public List<string> animList = new List<string>();
	// Use this for initialization
	void Start () {
	
	}

    public void StartAnimation ()
    {
    }

    public void StopAnimation()
    {
    }

    IEnumerator DelayToDestory(float time)
    {
        yield return new WaitForSeconds(time);
        Destroy(this.gameObject);
    }
}
