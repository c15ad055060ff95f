// 签到类型
public static class SignType
{
    /// <summary>
    /// Sign-in kinds run from 1 to 3, and no constant is zero.
    /// </summary>
    public const int Type_1 = 1;
    public const int Type_2 = 2;
    public const int Type_3 = 3;
}
