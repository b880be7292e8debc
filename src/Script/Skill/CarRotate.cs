using UnityEngine;

public class CarRotate : MonoBehaviour
{
    
    // Use this for initialization
    void Start()
    {
        
    }
    
	private int angle = 5;

    // Update is called once per frame
    void Update()
    {
		// Turns 5 degrees per second about the local up axis.
		transform.Rotate (Vector3.up * angle * Time.deltaTime);
    }
}
