using UnityEngine;

/// <summary>
/// Holds label references and a flag only; it has no logic.
/// </summary>
public class FinishChengjiuItem : MonoBehaviour
{

    public UILabel finishL;
    public UILabel chengjiuName;
    public bool isF;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}



}
