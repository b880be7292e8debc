using UnityEngine;

public class UIStart : MonoBehaviour 
{
    public GameObject startBtn;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	void Awake()
	{
		// Registered in Awake; the handler only logs the button name.
		UIEventListener.Get(startBtn).onClick = ButtonClick;
	}

	private void ButtonClick(GameObject button)
	{
		Debug.Log("GameObject " + button.name);
	}
	
}
