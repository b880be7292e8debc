// Small working replacement of the NGUI plug-in's buttons and event listener: only the members the game calls.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
	public Color disabledColor = new Color(0.5f, 0.5f, 0.5f, 1f);
	protected Color mDefaultColor = Color.white;
	UIWidget mWidget;

	// The widget whose colour the button sets; its colour when first found is the resting colour.
	UIWidget widget
	{
		get
		{
			if (mWidget == null)
			{
				mWidget = GetComponent<UIWidget>();
				if (mWidget != null) mDefaultColor = mWidget.color;
			}
			return mWidget;
		}
	}

	protected void Awake() { UIWidget w = widget; }

	protected void UpdateColor(bool isPressed)
	{
		UIWidget w = widget;
		// Set at once in this stub; NGUI tweens the colour over the button's duration.
		if (w != null) w.color = isPressed ? pressed : normalColor;
	}

	protected virtual Color normalColor { get { return mDefaultColor; } }

	protected void OnPress(bool isPressed)
	{
		if (enabled) UpdateColor(isPressed);
	}

	// Back to the resting colour (after a press that opened another page).
	public void resetColor()
	{
		UpdateColor(false);
	}
}

public class UIButton : UIButtonColor
{
	// Stands for the button's collider: when off, the button takes no clicks.
	[SerializeField] bool mInteractive = true;

	internal bool interactive { get { return mInteractive; } }

	public bool isEnabled
	{
		get { return enabled && mInteractive; }
		set { mInteractive = value; UpdateColor(false); }
	}

	protected override Color normalColor { get { return isEnabled ? mDefaultColor : disabledColor; } }
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);

	[System.NonSerialized] public VoidDelegate onClick;
	[System.NonSerialized] public BoolDelegate onPress;
	[System.NonSerialized] public BoolDelegate onHover;

	bool Blocked()
	{
		UIButton b = GetComponent<UIButton>();
		return b != null && !b.interactive;
	}

	void OnClick() { if (onClick != null && !Blocked()) onClick(gameObject); }
	void OnPress(bool isPressed) { if (onPress != null && !Blocked()) onPress(gameObject, isPressed); }
	void OnHover(bool isOver) { if (onHover != null && !Blocked()) onHover(gameObject, isOver); }

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}
