/*
 * Swaps the materials of every child MeshRenderer for new ones built from the shader found in
 * Awake. Each new material keeps its main texture and gets rim colour, rim power and brightness.
 * The originals are stored per renderer so that resume can put them back.
 */
using UnityEngine;
using System.Collections.Generic;
[RequireComponent(typeof(BoxCollider))]
public class NPCSimpleController : MonoBehaviour
{

    public Shader shader;
	public Color  color;
	private  Dictionary<Renderer, Material[]> r2m = new Dictionary<Renderer, Material[]>();
	public float power = 10.0f;
	public float brightness = 15.0f;

    void Awake()
    {
		shader = Shader.Find ("KKRace/Ghost Shader");
		color.g = 167;
		color.b = 89;
		color.r = 42;
		color.a = 0;


    }

	public void setColor()
	{
		color.b += 10;
		Debug.Log(color.b);
	}

	public void chance()
	{
		r2m.Clear ();
		MeshRenderer[] mrs = this.GetComponentsInChildren<MeshRenderer> ();
		for (int j = 0; j < mrs.Length; j++) {
			Material[] ms = mrs[j].materials;
			Material[] ms2 = new Material[ms.Length];
			for (int i = 0; i < ms2.Length; i++) {
								ms2 [i] = new Material (shader);
								ms2 [i].mainTexture = ms [i].mainTexture;
								ms2[i].SetVector ("_RimColor", new Vector4 (color.r, color.g, color.b, color.a));
								ms2[i].SetFloat ("_RimPower", power);
								ms2 [i].SetFloat ("_Brightness", brightness);
			}
			mrs[j].materials = ms2;
						// Dictionary.Add throws on a duplicate key, which is why the map is
						// cleared at the start.
						r2m.Add (mrs [j], ms);
				}
	}

	public void resume()
	{
		MeshRenderer[] mrs = this.GetComponentsInChildren<MeshRenderer> ();
		foreach (MeshRenderer mr in mrs) {
			mr.materials = r2m [mr];
				}
	}
}
