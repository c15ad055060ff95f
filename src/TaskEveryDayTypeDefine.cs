// 任务类型
public static class TaskEverydayTypeDefine
{
    /// <summary>
    /// Daily task codes run 1 to 8, so a default int of zero matches none of them.
    /// </summary>
    public const int Type_1 = 1;
    public const int Type_2 = 2;
    public const int Type_3 = 3;
    public const int Type_4 = 4;
    public const int Type_5 = 5;
    public const int Type_6 = 6;
    public const int Type_7 = 7;
    public const int Type_8 = 8;
}
