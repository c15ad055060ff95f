/*
 * Integer codes for magic point kinds, and a point that pairs one code with its object.
 */
using UnityEngine;

public class MagicType
{
    public const int Recover = 1;
    public const int Fire = 2;
    public const int Ice = 3;
}

public class MagicPoint
{
    public int type;
    public GameObject point;
}
