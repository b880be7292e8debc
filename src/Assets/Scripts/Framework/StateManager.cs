/*
 * Runs one global screen-state machine: observers go into a list, and each transition notifies
 * them in three passes, before, during and after the stored state is replaced. Awake creates the
 * observer list and resets the state to None, so registration must come after Awake. Start then
 * requests the Login state, which is dropped if no observer has registered yet.
 */
using UnityEngine;
using System.Collections.Generic;

public class StateManager : MonoBehaviour 
{
	//公开状态常量
	public enum StateValue 
	{
		None,					//没有任何状态！
		Loading,				//loading界面
		CarPort,				//主界面car港口
		MatchLoading,
        LevelUI,                //关卡选择界面
        treasureUI,             //Lottery界面
        Matching,               //匹配对战界面
        FinishGame,             //结算界面
        scUI,                   //极速赛主界面
        jinjiUI,                //极速赛商店界面
        JinjiMatching,          //极速赛匹配界面
        Login,                  //账号登录界面
    };

	public static StateManager GetInstance()
	{
		return mInstance;
	}
	
	#region Unity
	void Awake()
	{	
		mInstance = this;
		mStateValue = StateValue.None;
		
		mAllObservers = new List<StateObserverData>();
	}
	
	void Start () 
	{

        //普通模式
        GotoState(StateManager.StateValue.Login, null);
	}
	
	void Update () 
	{

	}
	#endregion

	#region 状态管理接口
    /// <summary>
    /// Returns false and leaves the state unchanged when no observer is registered. Otherwise the
    /// change always happens, since no code here calls OnWillChangeState.
    /// </summary>
    public bool GotoState( StateValue NewState , object OptionData )
	{
		if(mAllObservers.Count==0)
			return false;
					
		RealChangeState(NewState,OptionData);
		
		return true;
	}
	
	//状态变化回调
	public void OnChangeState( StateValue OldState, StateValue NewState, object OptionData )
	{
		// Relays an externally reported change to every observer without updating mStateValue.
		foreach( StateObserverData data in mAllObservers )
		{
			data.mObserver.OnChangeState(OldState,NewState,OptionData);
		}
	}
	#endregion

	void RealChangeState( StateValue NewState , object OptionData )
	{
		foreach( StateObserverData data in mAllObservers )
		{
			// Observers still read the old mStateValue during this pass, because it is only
			// replaced after the loop.
			data.mObserver.OnBeforeChangeState(NewState,OptionData);
		}

		// The old value must be captured before the overwrite so observers receive both states.
		StateValue OldState = mStateValue ;
		
		mStateValue = NewState;
		mCurrentOptionData = OptionData;
		
		foreach( StateObserverData data in mAllObservers )
		{
			data.mObserver.OnChangeState(OldState,NewState,OptionData);
		}
		
		foreach( StateObserverData data in mAllObservers )
		{
			data.mObserver.OnAfterChangeState(OptionData);
		}
	}

    public void backState()
    {
        foreach (StateObserverData data in mAllObservers)
		{
			data.mObserver.backState();
		}
    }
				
	public void RegisterObserver( IStateObserver obs , bool DelayChange )
	{
		StateObserverData data = new StateObserverData( );
		data.mObserver = obs ;
		data.mIsDelayObserver = DelayChange ;
			
		mAllObservers.Add(data);
	}
	
	public void UnregisterObserver( IStateObserver obs )
	{
		if(mAllObservers.Count ==0)
			return ;
		
		// Removes only the first matching entry, and breaks right after Remove so the loop does
		// not continue over a list it has just modified.
		foreach( StateObserverData data in mAllObservers )
		{
			if(data.mObserver==obs)
			{
				mAllObservers.Remove(data);
				break ;
			}
		}
	}

	private static StateManager mInstance ;
	private object mCurrentOptionData ;
	
	public StateValue mStateValue ;
	
	private List<StateObserverData> mAllObservers ;
}	

public class StateObserverData
{
	public IStateObserver mObserver;
	public bool mIsDelayObserver ;
}
