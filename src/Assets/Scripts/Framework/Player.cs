/*
 * Holds a globally reachable Player that owns a fresh UserModel, and answers state-change
 * callbacks by accepting every transition without acting on it.
 */
using UnityEngine;

public class Player : MonoBehaviour,IStateObserver
{
	private static Player mInstance;
	public UserModel UserMod;
	
	public static Player GetInstance()
	{
		return mInstance;
	}
	void Start ()
	{
		// GetInstance returns null until this Start has run, because the static field is only
		// assigned here.
		mInstance = this;
		
		UserMod = new UserModel();
	}
	
	// Update is called once per frame
	void Update ()
	{

	}
	
	#region statemanager 接口
	public bool OnWillChangeState( StateManager.StateValue OldState, StateManager.StateValue NewState, object OptionData )
	{
		return true;
	}
	
	public void OnBeforeChangeState( StateManager.StateValue NewState, object OptionData )
	{
		
		
	}
	
	
	public bool OnChangeState( StateManager.StateValue OldState, StateManager.StateValue NewState, object OptionData )
	{
		return true;
	}
	
	public void OnAfterChangeState(  object OptionData)
	{
		
	}

    public void backState()
    {

    }

	#endregion

}
