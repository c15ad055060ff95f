using UnityEngine;

/// <summary>
/// Integer ids that identify which fight mode is in use.
/// </summary>
public class FightModeTypes
{
    //关卡挂机玩法
    public const int FightLevel = 1;

    //挂科系统 猫医：实验室玩法
    public const int FightLaboratory = 2;
}
