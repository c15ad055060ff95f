/*
 * Integer ids for the camera state while a skill is used: none is -1, then effect_0 to effect_15.
 */
using UnityEngine;

/// <summary>
/// 使用技能时相机的状态
/// </summary>
public class EnumCameraEffect
{
    /// <summary>
    /// Negative, so id 0 stays a real effect rather than meaning no effect.
    /// </summary>
    public const int none = -1;
    public const int effect_0 = 0;
    public const int effect_1 = 1;
    public const int effect_2 = 2;
    public const int effect_3 = 3;
    public const int effect_4 = 4;
    public const int effect_5 = 5;
    public const int effect_6 = 6;
    public const int effect_7 = 7;
    public const int effect_8 = 8;
    public const int effect_9 = 9;
    public const int effect_10 = 10;
    public const int effect_11 = 11;
    public const int effect_12 = 12;
    public const int effect_13 = 13;
    public const int effect_14 = 14;
    public const int effect_15 = 15;
}
