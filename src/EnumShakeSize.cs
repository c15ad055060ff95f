/*
 * Three float shake sizes, rising from 0.2 to 3.
 */
using UnityEngine;

public class EnumShakeSize
{
    public const float size1 = 0.2f;
    public const float size2 = 1f;
    public const float size3 = 3f;
}
