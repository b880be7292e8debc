 
/// <summary>
/// Per-player achievement state, covering whether it is finished and whether the reward was
/// claimed.
/// </summary>
public class Chengjiu {
    /// <summary>
    /// 成就是否领取
    /// </summary>
    public bool isLinqu;
    /// <summary>
    /// 成就是否完成
    /// </summary>
    public bool isFinish;
}
