/*
 * Quality tiers as integer codes one through six; zero has no constant.
 */
using UnityEngine;

public static class QualityLevel
{
    public const int Type_1 = 1;
    public const int Type_2 = 2;
    public const int Type_3 = 3;
    public const int Type_4 = 4;
    public const int Type_5 = 5;
    public const int Type_6 = 6;
}
