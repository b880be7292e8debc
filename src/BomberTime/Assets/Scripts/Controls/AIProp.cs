using UnityEngine;

/// <summary>
/// Per-marker AI stats that GernerateCar falls back on when no aicars entry is left for that
/// marker.
/// </summary>
public class AIProp : MonoBehaviour {

	public float maxspeed;

	public float accSpeed;

	public int Ailevel;

	public int carId;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
