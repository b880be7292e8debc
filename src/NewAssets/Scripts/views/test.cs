using UnityEngine;

public class Test : MonoBehaviour {	
	
	
	// Use this for initialization
	void  Start () {		
		// -1 equals SleepTimeout.NeverSleep, which keeps the screen awake.
		Screen.sleepTimeout = -1;		
	}
	
	
	// Update is called once per frame
	void Update () {
		
	}
}
