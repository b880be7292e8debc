using UnityEngine;

public class Piaoyi : MonoBehaviour {

	public bool isLeft;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnTriggerEnter(Collider other)
	{
		// Always acts on the local player's car, whichever Player-tagged object entered. Skipped
		// while nixing is set.
		if (other.transform.root.tag == "Player" && !(MatchManager.Instance.current.m_MyRaceInfo.car as Car).nixing) {
					(MatchManager.Instance.current.m_MyRaceInfo.car as Car).isLeft = isLeft;
					(MatchManager.Instance.current.m_MyRaceInfo.car as Car).autoDrift();
		}
	}
}
