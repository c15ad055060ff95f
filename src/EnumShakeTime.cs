/*
 * Three float shake times, rising from 0.1 to 0.5.
 */
using UnityEngine;

public class EnumShakeTime
{
    public const float time1 = 0.1f;
    public const float time2 = 0.2f;
    public const float time3 = 0.5f;
}
