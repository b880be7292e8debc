/*
 * Every frame, sets the tint alpha of all particle renderers under this object from the
 * ground-plane angle between the object's heading and the main camera's.
 */
using UnityEngine;

public class CarLightController : MonoBehaviour 
{
	public Material[] mats;

	public Color[] colors;

	Transform myTran;

	Transform cameraTr;

	void Start()
	{
		ParticleSystemRenderer[] emitters = this.GetComponentsInChildren<ParticleSystemRenderer> ();
		mats = new Material[emitters.Length];
		colors = new Color[emitters.Length];
				
		for(int i=0; i < emitters.Length; ++i)
		{
			mats[i] = emitters[i].material;

			// The full tint is cached once, so Update only rewrites its alpha and keeps the
			// original RGB.
			colors[i] = mats[i].GetColor("_TintColor");
		}

		myTran = transform;

		cameraTr = Camera.main.transform;
	}

	void Update()
	{
		Vector3 camForward = cameraTr.forward;
		camForward.y = 0;

		Vector3 myForward = myTran.forward;
		myForward.y = 0;

		float angle = Vector3.Angle (camForward.normalized, myForward.normalized);

		// Up to 50 degrees alpha is 0; at 140 degrees t = (140-50)/180 = 0.5, giving 0.4, and the
		// largest angle, 180, gives about 0.58.
		float alpha = Mathf.Lerp (0, 0.8f, (Mathf.Max(angle, 50) - 50)/180);

		for(int i=0; i < mats.Length; ++i)
		{
			colors[i].a = alpha;

			mats[i].SetColor("_TintColor", colors[i]);
		}
	}
}
