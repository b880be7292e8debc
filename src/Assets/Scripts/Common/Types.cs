/*
 * Holds the shared enums, interfaces and delegates the game passes between systems. It covers UI
 * pages, loading, match and AI states, match types, skills, rewards, achievement conditions and
 * role sounds, plus the metadata and converter types of the LitJson namespace and the enums of the
 * AnimationOrTween namespace.
 */
using System;
using System.Reflection;
using UnityEngine;

//UI页面
public enum PageType
{
    /// <summary>
    /// Values count from 0 in declaration order, so inserting a page shifts the integer value of
    /// every later page.
    /// </summary>
    shijiaend,
    match,
    jump, victory, fail, level, carport, role, chengjiu,
    top,
    readymatch,
    treasure,
    libao, huodong,//活动
    duihuan,//奖励兑换页面
    jiayou,
    shop, lockmatch,
    touxiang,//模态头像Destroy
    pvp,
    login, fuchou, youhui, shijia,
    qiandao,
    // 新手引导
    guide,
    about,
    help,
    setting,
    notili,
    monthCardReward,
    matchsz,
    itemstrong,
    tip1,
    load,
    tip2,
    tip3,
    pvpvictory,
    pvpfail,
    zhanting, yindao, daoju,
    tehui, goumaicar, quit, libao2,
    jiesuan,
    gold,
    jiesuozhangjie,
    goumaidef,
    shijia1, shijia2, shijia3, shijia4,
    goumaifuck, goumairmb, goumaitip
}

internal class bs
{
}

public enum AIState
{
    none = 0,
    line = 1,
    avoidCar = 2,
    huandao = 3,
    avoidPlayer = 4
}

public interface ICarControl
{
    void Move(Transform carTrans, float Speed, float v);
    void turnAngle(Transform carTrans, float m_steer, float inputV);
    void driftMove(Transform carTrans, float Speed, float inputV);
}
//输入控制类型
public enum InputType
{
    Acceleration,
    Touch
}

//数据预加载类型
public enum GameState
{
    None,
    Loading,
    CarPort,
    LevelUI,
    treasureUI,
    Matching,
    scUI,//赛场
    jinjiUI,
    JinjiMatching,
    chengjiu,
    readyMatch,
    backJinji,
    backLevel,
    backChuji,
    Login,
    jiesuan
}

//比赛类型
public enum MatchType
{
    /// <summary>
    /// Numbering starts at 1, so a default 0 matches no match type.
    /// </summary>
    KILL_MATCH = 1,
    LAP_MATCH = 2,
    TIME_MATCH = 3,
    COIN_MATCH = 4,
    PAOKU_MATCH = 5,
    JINJI_MATCH = 6,
    GOLD_MATCH = 7,
    TAOTAI_MATCH = 8,
    ADDTIME_MATCH = 9
}

public enum buyCarBtnType
{
    diamondBuy = 0,
    strong,
    strongFinish,
    rmbBuy,
    forbidden
}
public enum MatchState
{
    MATCH_STATE_NONE,
    MATCH_STATE_INIT,
    MATCH_STATE_PREMATCH,
    MATCH_STATE_READY_ANIMATOR,
    MATCH_STATE_READY_COUNTDOWN,
    MATCH_STATE_MATCH,
    MATCH_STATE_POST_MATCH,
    MATCH_STATE_SHOW_RESULT,
    MATCH_STATE_MATCH_ANIM_END,
    MATCH_STATE_MATCH_END

}

// 在路的某个位置刷出一个飞行道具
public enum MPTrackTriggerType
{
    Nil = 0,
    Fly = 1
}


/// <summary>
/// 技能类型定义
/// </summary>
public enum SkillType
{
    None = 0,
    SpeedUp = 1,
    Thunder = 2,
    Misslile = 3,
    Shield = 4,
    Recover = 5,
}

//获取奖励的类型
public enum JiangliType
{
    jinbi = 1,
    zuanshi = 2,
    skill1 = 3,
    skill2 = 4,
    skill3 = 5,
    car = 6
}

//成就条件的类型，与表ChengJiuCondition第二列Type一致
public enum ChengjiuConditionType
{
    /// <summary>
    /// Only the first value is set explicitly and the rest count up from it, so usemoney is 7 and
    /// qiandao is 35. Inserting or reordering members shifts every later Type that the table relies
    /// on.
    /// </summary>
    finishkillmatch = 1,
    brokecar, choujiang, rolelevel, diamondChoujiang, selectcar,
    usemoney, allDayFinish, selectTreasure, xiaohaoSkill1, leijiDrift, lianxuChaoche,
    levelstar, biglevelstar, finishlevel, strongFinishCar, buySkill, finishlapmatch, finishtimematch,
    finishjinjimatch, finishpaokumatch, finishSymatch, usediamond, xiaohaomoney, xiaohaodiamond, buycar,
    xiaohaoSkill2, xiaohaoSkill3, 
    speedboard,
    finishDayBonus,
    finishHistoryBonus,
    finishtaotaimatch,
    useskill,
    meiritehui,
    qiandao
}

//成就类型
public enum ChengjiuType
{
    dayType = 1, historyType
}




public enum RoleSoundType
{
    /// <summary>
    /// thunder has no entry in SoundController's GirlSounds table.
    /// </summary>
    acceleration, background, button, crash, drift, race, thunder,shield
}

namespace LitJson
{
    internal enum Condition
    {
        InArray,
        InObject,
        NotAProperty,
        Property,
        Value
    }

    /// <summary>
    /// Each converter has a public generic delegate and an internal object-typed delegate of the
    /// same name.
    /// </summary>
    public delegate IJsonWrapper WrapperFactory();
    public delegate void ExporterFunc<T>(T obj, JsonWriter writer);
    internal delegate void ExporterFunc(object obj, JsonWriter writer);
    public delegate TValue ImporterFunc<TJson, TValue>(TJson input);
    internal delegate object ImporterFunc(object input);

    internal struct PropertyMetadata
    {
        public MemberInfo Info;
        public bool IsField;
        public Type Type;
    }
}

namespace AnimationOrTween
{
    /// <summary>
    /// Direction that the animation will play.
    /// </summary>

    public enum Direction
    {
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }

    /// <summary>
    /// Method by which panels will be disabled on tween completion.
    /// </summary>

    public enum DisableCondition
    {
        /// <summary>
        /// Uses the same -1, 0 and 1 values as Direction, so each disable choice lines up with a
        /// play direction.
        /// </summary>
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1,
    }

    /// <summary>
    /// Condition under which the target is enabled before playing.
    /// </summary>

    public enum EnableCondition
    {
        DoNothing = 0,
        EnableThenPlay = 1,
    }
}
