// 任务类型

using LitJson;


public static class TaskAchievementTypeDefine
{
    /// <summary>
    /// Codes run 0 to 6, so zero is a valid kind here, unlike the daily-task codes that start at
    /// one.
    /// </summary>
    public const int Type_0 = 0;
    public const int Type_1 = 1;
    public const int Type_2 = 2;
    public const int Type_3 = 3;
    public const int Type_4 = 4;
    public const int Type_5 = 5;
    public const int Type_6 = 6;
}
