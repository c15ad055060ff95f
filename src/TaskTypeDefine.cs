// 任务类型

public static class TaskTypeDefine
{
    /// <summary>
    /// Codes run 0 to 7, so an unset int field equals Type_0.
    /// </summary>
    public const int Type_0 = 0;
    public const int Type_1 = 1;
    public const int Type_2 = 2;
    public const int Type_3 = 3;
    public const int Type_4 = 4;
    public const int Type_5 = 5;
    public const int Type_6 = 6;
    public const int Type_7 = 7;
}
