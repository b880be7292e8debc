using UnityEngine;

public class WallTriger : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}
	
	public void OnTriggerEnter(Collider other)
	{
		Debug.Log ("aaa--" + other.transform.root.tag);
		// Only logs. The second test uses the collider's own tag, not its root's.
		if(other.transform.root.tag == "AI" ||  other.transform.tag == "Wall")
		{



			Debug.Log ("bbbb--");
		}
	}
}
