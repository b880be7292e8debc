// Small working replacement of the NGUI plug-in's sprites and atlases: only the members the game calls.
using System.Collections.Generic;
using UnityEngine;

public class UISpriteData
{
	public string name;
	public int width;
	public int height;
}

// An atlas knows the sizes of its sprites; with no art shipped, its list starts empty.
public class UIAtlas
{
	public List<UISpriteData> spriteList = new List<UISpriteData>();

	public UISpriteData GetSprite(string name)
	{
		if (string.IsNullOrEmpty(name)) return null;
		foreach (UISpriteData s in spriteList)
			if (s.name == name) return s;
		return null;
	}
}

public class UIBasicSprite : UIWidget
{
	[SerializeField] protected float mFillAmount = 1f;

	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}
}

public class UISprite : UIBasicSprite
{
	public string spriteName;
	UIAtlas mAtlas;

	public UIAtlas atlas
	{
		get { if (mAtlas == null) mAtlas = new UIAtlas(); return mAtlas; }
		set { mAtlas = value; }
	}

	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		UISpriteData sp = atlas.GetSprite(spriteName);
		if (sp == null) return;
		width = sp.width;
		height = sp.height;
	}
}
