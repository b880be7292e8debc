/*
 * Fail screen buttons: back switches to the CarPort state and next switches to the Matching state,
 * both with null data.
 */
using UnityEngine;

public class FailUI : MonoBehaviour
{
	public UIButton backBtn;
	public UIButton nextBtn;
	// Use this for initialization
	void Start ()
	{
		UIEventListener.Get(backBtn.gameObject).onClick = backBtnDown;
		UIEventListener.Get(nextBtn.gameObject).onClick = nextBtnDown;
	}

	public void backBtnDown(GameObject go)
	{
		StateManager.GetInstance().GotoState(StateManager.StateValue.CarPort, null);
	}

	public void nextBtnDown(GameObject go)
	{
		StateManager.GetInstance().GotoState(StateManager.StateValue.Matching, null);
	}
}
