/*
 * Tints every assigned renderer from an "r,g,b" string and switches a light object's material
 * between a red and a black colour.
 */
using UnityEngine;

public class CarColor : MonoBehaviour {

    public MeshRenderer[] renders;
    public Transform bl;
    public Transform fl;
    public Transform fr;
    public GameObject obj ;
    private Color lightOpenColor = new Color(0.9f, 0.07f, 0.07f, 0.58f);
    private Color lightCloseColor = new Color(0.0f, 0.0f, 0.0f);

    public void setColor(string c) {
        if(c == string.Empty) {
            return;
        }

        // Each part is a 0–255 integer, so "255,128,0" gives (1, 0.502, 0). Input with fewer than
        // three parts is ignored, extra parts are unused, and non-numeric parts make int.Parse
        // throw.
        string[] arr = c.Split(',');
        if(arr == null || arr.Length < 3) {
            return;
        }

        float r = int.Parse(arr[0]) / 255.0f;
        float g = int.Parse(arr[1]) / 255.0f;
        float b = int.Parse(arr[2]) / 255.0f;

        foreach (Renderer render in renders) {
            if (render != null) {
                render.material.color = new Color(r, g, b);
            }
        }
    }

    public void openLight() {
        if(obj != null) {
            // Sets the shader's _Color property on the material of obj's renderer.
            obj.renderer.material.SetColor("_Color", lightOpenColor);
        }
    }

    public void closeLight() {
        if(obj != null) {
            obj.renderer.material.SetColor("_Color", lightCloseColor);
        }
    }
}
