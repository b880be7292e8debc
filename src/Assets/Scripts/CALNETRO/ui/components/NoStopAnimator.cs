using UnityEngine;

public class NoStopAnimator : MonoBehaviour {

    double lastTime;
    ParticleSystem particle;

    void Awake() {
        particle = GetComponent<ParticleSystem>();
    }

	// Use this for initialization
	void Start () {
        lastTime = Time.realtimeSinceStartup;
    }
	
	// Update is called once per frame
	void Update () {
        // Steps the particles by real time, so they keep animating while Time.timeScale is 0, for
        // example behind a paused menu.
        float deltaTime = Time.realtimeSinceStartup - (float)lastTime;
        // Advances from the current state, including child systems, without restarting.
        particle.Simulate(deltaTime, true, false);
        lastTime = Time.realtimeSinceStartup;
    }
}
