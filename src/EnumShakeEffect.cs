/*
 * String ids for camera shake effects; none holds idle, not an empty string.
 */
using UnityEngine;

public class EnumShakeEffect
{
    public const string none = "idle";
    public const string shake1 = "shake1";
    public const string shake2 = "shake2";
	public const string shake3_loop = "shake3_loop";
    public const string shake4 = "shake4";
    public const string shake5 = "shake5";
    public const string shake6 = "shake6";
}
