/*
 * Declares the hooks a state observer implements around a StateManager change. The two bool
 * methods can refuse the change, and the void ones mark its start and end.
 */
using UnityEngine;

public interface IStateObserver
{
    //切换状态前的一切检查
    bool OnWillChangeState(StateManager.StateValue OldState, StateManager.StateValue NewState, object OptionData);

    //开始切换状态,当有Function注册失败的时候不会调用此函数
    void OnBeforeChangeState(StateManager.StateValue NewState, object OptionData);

    //即将结束切换，如果返回值是false则不会继续执行下去
    bool OnChangeState(StateManager.StateValue OldState, StateManager.StateValue NewState, object OptionData);

    //切换状态结束，当有Function注册失败的时候不会调用此函数
    void OnAfterChangeState(object OptionData);

    void backState();
}
