/*
 * Sets the render queue of each child renderer's shared material, which also changes other objects
 * that share those materials; it runs in edit mode too and can wait 0.03 s after Start.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SZUIRenderQueue : MonoBehaviour {

	public bool runOnlyOnce = false;
    public bool delay = false;
    public int renderQueue = 5000;
	// Use this for initialization
	void Start () {
        if(delay)
            Invoke("Reset", 0.03f);
        else
            Reset();
	}

    void Reset()
    {
        Renderer[] rsArr = GetComponentsInChildren<Renderer>();
        foreach (Renderer r in rsArr)
        {
            r.sharedMaterial.renderQueue = renderQueue;   
        }
    }

}
