using UnityEngine;

public class RotateCar : MonoBehaviour
{
	private Circler c;
    // Use this for initialization
    void Start()
    {
       
    }
    
    // Update is called once per frame
    void Update()
    {
		if(c == null)
		{
			// Looked up each frame until the main camera has a Circler.
			c = Camera.main.GetComponent<Circler>();
		}
		if(c != null && !c.m_IsStartDrag)
		{
			// 0.02 degrees per frame, so the spin rate depends on frame rate. It pauses while the
			// Circler is being dragged.
			transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y + 0.02f, transform.localEulerAngles.z);
		}

    }
}
