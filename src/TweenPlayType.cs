using UnityEngine;

public enum TweenPlayType
{
    /// <summary>
    /// InTurn is 0, so an unset field defaults to serial playback.
    /// </summary>
    InTurn,//串行执行
    Sequence = InTurn,//UiTweenGroup 的串行名
    ConCurrent,//并行执行
}
