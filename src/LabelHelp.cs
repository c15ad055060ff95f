/*
 * Splits an integer into seven decimal digit strings for digit-sprite displays such as
 * LHelp.SetFightPowerNum, with nums[0] holding the ones digit.
 */
using UnityEngine;

public class LabelHelp
{
    public static NumHelp ParseNum(int num)
    {
        NumHelp helps = new NumHelp();
        helps.num = num;
        // Example: 1234567 gives nums[6] "1" down to nums[0] "7"; Abs drops the sign of negative
        // input.
        helps.nums[6] = Mathf.Abs(num / 1000000).ToString();
        num = num % 1000000;
        helps.nums[5] = Mathf.Abs(num / 100000).ToString();
        num = num % 100000;
        helps.nums[4] = Mathf.Abs(num / 10000).ToString();
        num = num % 10000;
        helps.nums[3] = Mathf.Abs(num / 1000).ToString();
        num = num % 1000;
        helps.nums[2] = Mathf.Abs(num / 100).ToString();
        num = num % 100;
        helps.nums[1] = Mathf.Abs(num / 10).ToString();
        num = num % 10;
        helps.nums[0] = Mathf.Abs(num / 1).ToString();
        return helps;
    }
}

public class NumHelp
{
    public int num;
    public string[] nums = new string[7];
}
