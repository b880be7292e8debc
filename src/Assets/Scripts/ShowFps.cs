/*
 * Shows frames per second in a label by counting frames and recomputing the average once per
 * updateInterval of real time.
 */
using UnityEngine;

public class ShowFps : MonoBehaviour {


    private double lastInterval;
    private int frames = 0;//帧数
    private float currFPS;
    public float updateInterval = 0.5f;//刷新间隔
    public UILabel fpsLab ;

    void Start()
    {
        lastInterval = Time.realtimeSinceStartup;
        frames = 0;
    }

	
	void Update () {
        ++frames;
        float timenow = Time.realtimeSinceStartup;
        if (timenow > lastInterval + updateInterval)
        {
            // For example, 31 frames over 0.52 s gives about 59.62. realtimeSinceStartup keeps the
            // rate correct even when timeScale is 0, and the label shows the last value to two
            // decimals every frame.
            currFPS = (float)(frames / (timenow - lastInterval));
            frames = 0;
            lastInterval = timenow;
        }
        fpsLab.text = currFPS.ToString("f2");
    }
}
