using UnityEngine;

public class ColdPayUI : UIBase
{
	

	public UIButton closeBtn;
	public UIButton confirmBtn;
	public UISprite[] sp;
	// Use this for initialization
	void Start ()
	{
		// Start calls Refresh with no data, so the page shows without a caller.
		Refresh(null);
	}


	// Update is called once per frame
	void Update ()
	{
	
	}
}
