// Small working replacement of the NGUI plug-in's panel, progress bar and scroll view: only the members the game calls.
using UnityEngine;

public class UIPanel : UIRect
{
	public int depth;
	[SerializeField] float mAlpha = 1f;

	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}
}

public class UIProgressBar : MonoBehaviour
{
	[SerializeField] float mValue = 1f;

	public float value
	{
		get { return mValue; }
		set { mValue = Mathf.Clamp01(value); }
	}
}

public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical }

	// The game's lists (levels, achievements) scroll vertically.
	public Movement movement = Movement.Vertical;
	Vector3 mStart;

	void Awake() { mStart = transform.localPosition; }

	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
	}

	// Moves along the view's own direction only.
	public void MoveRelative(float x, float y)
	{
		if (movement == Movement.Horizontal) MoveRelative(new Vector3(x, 0f, 0f));
		else MoveRelative(new Vector3(0f, y, 0f));
	}

	// Nothing is drawn, so the content has no extent beyond the view: every amount lands on the start position.
	public void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		transform.localPosition = mStart;
	}
}
