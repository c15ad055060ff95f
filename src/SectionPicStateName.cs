/*
 * Each section state names a picture; the numeric suffixes don't follow declaration order.
 */
using UnityEngine;

public static class SectionPicStateName
{
    //passed
    public const string Passed = "chapter02";
    //locked
    public const string Locked = "chapter01";
    //current
    public const string Current = "chapter03";
    //boss
    public const string Boss = "chapter04";
}
