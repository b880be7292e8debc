using UnityEngine;

public class Exit : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	private void OnGUI(){
		if(GUI.Button(new Rect(Screen.width-220, 10, 150, 150), "Exit"))
		{
			// This is ignored when running inside the Unity editor.
			Application.Quit();
		}
	}
}
