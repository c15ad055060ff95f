/*
 * Level scaling and damage formulas: HP, attack and defence grow as base times level, while crit
 * grows as base plus 3 per level, so 5 at level 10 gives 35.
 */
using UnityEngine;

public class LTool
{
    public static int GetHpByLevel(int _hp, int _level)
    {
        int value = _hp * _level;
        return value;
    }

    public static int GetAttackByLevel(int _attack, int _level)
    {
        int value = _attack * _level;
        return value;
    }

    public static int GetDefByLevel(int _def, int _level)
    {
        int value = _def * _level;
        return value;
    }

    public static int GetCritByLevel(int _crit, int _level)
    {
        int value = _crit + 3 * _level;
        return value;
    }

    public static int GetHurt(int attack, int def, int hurtmiss)
    {
        if (def > attack)
        {
            return 0;
        }

        int number = Mathf.FloorToInt((def - attack) * (100 - hurtmiss) / 100);
        return number;
    }

    /// <summary>
    /// Returns attack scaled by per and floored: 150 at 1.5 gives 225.
    /// </summary>
    public static int GetSkillHurt(int attack, float per)
    {
        int number = attack;
        attack = Mathf.FloorToInt(attack * per);
        return attack;

    }

    /// <summary>
    /// Steps from by t toward to and returns it; equal inputs return from unchanged.
    /// </summary>
    public static float Lerp(float from, float to, float t)
    {
        if (from > to)
        {
            from -= t;
        }
        else if (from < to)
        {
            from += t;
        }
        return from;
    }
}
