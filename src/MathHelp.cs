using UnityEngine;

public static class MathHelp
{
    /// <summary>
    /// UINT移位
    /// </summary>
    /// <param name="Value">被移位的值</param>
    /// <param name="tick">移位位数</param>
    /// <returns>符合C语言的移位值</returns>
    public static uint MoveLeftTick(uint Value, ushort tick)
    {
        // Shifting as ulong and then masking keeps the low 32 bits, so high bits fall off as in C:
        // 0x80000001 shifted by 1 gives 2.
        return (uint)(((ulong)Value << tick) & 0xffffffff);    //与0xffffffff然后转化成UINT是为了消除有符号变无符号多余出来的F
    }

    /// <summary>
    /// 两段式二次缩放用于正弦类运动 不建议使用
    /// </summary>
    /// <param name="StepVal"></param>
    /// <param name="fStep0Rate"></param>
    /// <param name="fScale0Max"></param>
    /// <param name="fScale1Max"></param>
    /// <returns></returns>
    public static float GetPingPoingMTMBM(float StepVal, float fStep0Rate, float fScale0Max, float fScale1Max)
    {
        // Four phases over StepVal 0 to 1. Up to half of fStep0Rate the scale goes from 1 to
        // fScale0Max and is back to 1 by fStep0Rate. The rest is halved for 1 to fScale1Max and
        // back. Rate 0.5 splits at 0.25, 0.5 and 0.75.
        StepVal = Mathf.Clamp(StepVal, 0, 1);
        fStep0Rate = Mathf.Clamp(fStep0Rate, 0, 1);

        float fHalfStep0Rate = 0.5f * fStep0Rate;
        float fHalfStep2Rate = 0.5f - fHalfStep0Rate;

        if (fHalfStep0Rate > StepVal)
        {
            return Mathf.Lerp(1, fScale0Max, StepVal / fHalfStep0Rate);
        }
        else if (fStep0Rate > StepVal)
        {
            return Mathf.Lerp(fScale0Max, 1, (StepVal - fHalfStep0Rate) / fHalfStep0Rate);
        }
        else if (fStep0Rate + fHalfStep2Rate > StepVal)
        {
            return Mathf.Lerp(1, fScale1Max, (StepVal - fStep0Rate) / fHalfStep2Rate);
        }
        else
        {
            return Mathf.Lerp(fScale1Max, 1, (StepVal - fStep0Rate - fHalfStep2Rate) / fHalfStep2Rate);
        }
    }

    /// <summary>
    /// 计算传入值的符号
    /// </summary>
    /// <param name="val"></param>
    /// <returns></returns>
    public static int Sign(int val)
    {
        if (0 == val)
        {
            return 0;
        }
        else if (0 < val)
        {
            return 1;
        }
        else
        {
            return -1;
        }
    }

    /// <summary>
    /// 用插值在给定值域中实现乒乓球状数据
    /// </summary>
    /// <param name="fBegin"></param>
    /// <param name="fEnd"></param>
    /// <param name="step"></param>
    /// <returns></returns>
    public static float GetPingPong(float fBegin, float fEnd, float step)
    {
        // Steps 0 to 0.5 run fBegin to fEnd, 0.5 to 1 run back; step 0.75 gives the midpoint. Lerp
        // clamps, so steps past 1 stay at fBegin.
        if (0.5f > step)
        {
            return Mathf.Lerp(fBegin, fEnd, step * 2);
        }

        return Mathf.Lerp(fEnd, fBegin, step * 2 - 1);
    }

    /// <summary>
    /// 判断两个矩形是否相交
    /// </summary>
    /// <param name="lhs"></param>
    /// <param name="rhs"></param>
    /// <returns></returns>
    public static bool RectIntersect(Rect lhs, Rect rhs)
    {
        // True when, on each axis, an edge of lhs lies in rhs's span [x, xMax) / [y, yMax), or the
        // min edge of rhs lies in lhs's span.
        if ((rhs.x <= lhs.x && rhs.xMax > lhs.x) || (rhs.x <= lhs.xMax && rhs.xMax > lhs.xMax) || (lhs.x <= rhs.x && lhs.xMax > rhs.x))
        {
            if ((rhs.y <= lhs.y && rhs.yMax > lhs.y) || (rhs.y <= lhs.yMax && rhs.yMax > lhs.yMax) || (lhs.y <= rhs.y && lhs.yMax > rhs.y))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 判断点是否在矩形中
    /// </summary>
    /// <param name="point">点</param>
    /// <param name="rt">矩形</param>
    /// <returns></returns>
    public static bool PtInRect(Vector2 point, Rect rt)
    {
        // Min edges are inclusive, max edges exclusive: a point on xMax or yMax is outside.
        if (rt.x <= point.x && rt.xMax > point.x && rt.y <= point.y && rt.yMax > point.y)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 浮点数相等
    /// </summary>
    /// <param name="fLhs"></param>
    /// <param name="fRhs"></param>
    /// <returns></returns>
    public static bool FloatEqual(float fLhs, float fRhs)
    {
        float fResult = fLhs - fRhs;

        // Equal when the difference is strictly within 0.0002.
        return (-0.0002f < fResult && 0.0002f > fResult ? true : false);
    }

    /// <summary>
    /// 矩形水平镜像
    /// </summary>
    /// <param name="rt"></param>
    /// <returns></returns>
    public static Rect MirrorX(Rect rt)
    {
        // y must come before yMax, because the yMax setter sizes the height from the current y.
        // The negative width makes the rect run from the old xMax back to the old x.
        return new Rect()
        {
            x = rt.xMax,
            width = -rt.width,
            y = rt.y,
            yMax = rt.yMax,
        };
    }

    /// <summary>
    /// 矩形偏移半个单位
    /// </summary>
    /// <param name="rt"></param>
    /// <returns></returns>
    public static Rect OffsetHalf(Rect rt)
    {
        // yMax follows y, so the height shrinks by 1: y 0 and yMax 10 become 0.5 to 9.5.
        return new Rect()
        {
            x = rt.x + 0.5f,
            xMax = rt.xMax - 0.5f,
            y = rt.y + 0.5f,
            yMax = rt.yMax - 0.5f,
        };
    }

    /// <summary>
    /// 矩形等比移动
    /// </summary>
    /// <param name="rt"></param>
    /// <param name="fScale"></param>
    /// <returns></returns>
    public static Rect MoveAndScale(Rect rt, float fScale)
    {
        // Scales position and size about the origin: (2, 3, 4, 5) times 2 gives (4, 6, 8, 10).
        return new Rect()
        {
            x = rt.x * fScale,
            width = rt.width * fScale,
            y = rt.y * fScale,
            height = rt.height * fScale,
        };
    }

    /// <summary>
    /// 以矩形的中心为基础等比缩放
    /// </summary>
    /// <param name="rt"></param>
    /// <param name="fScale"></param>
    /// <returns></returns>
    public static Rect HoldCenterScale(Rect rt, float fScale)
    {
        // center is set last so it places the already resized rect: (0, 0, 10, 10) times 0.5 gives
        // (2.5, 2.5, 5, 5).
        return new Rect()
        {
            width = rt.width * fScale,
            height = rt.height * fScale,
            center = rt.center,
        };
    }

    /// <summary>
    /// 根据步骤插值角度
    /// </summary>
    /// <param name="start"></param>
    /// <param name="end"></param>
    /// <param name="step"></param>
    /// <returns></returns>
    public static float GetAngleByStep(bool ccw, float start, float end, float step)
    {
        float fStepValue = Mathf.Clamp(step, 0, 1);
        float fResultAngle = 0;

        // ccw raises end by 360 when it is below start, so the angle grows; the other branch
        // raises start, so it shrinks. Ccw from 350 to 10 at step 0.75 gives 365, which wraps to
        // 5.
        if (ccw)
        {
            float fTmpEnd = (start > end) ? end + 360 : end;
            fResultAngle = Mathf.Lerp(start, fTmpEnd, fStepValue);
        }
        else
        {
            float fTmpStart = (start < end) ? start + 360 : start;
            fResultAngle = Mathf.Lerp(fTmpStart, end, fStepValue);
        }

        // Wraps only once and only above 360; exactly 360 is returned as is.
        if (360 < fResultAngle) 
        {
            fResultAngle -= 360;
        }

        return fResultAngle;
    }

    /// <summary>
    /// 求向量交集
    /// </summary>
    /// <param name="v2Range"></param>
    /// <param name="rhs"></param>
    /// <returns></returns>
    public static Vector2 Intersection(Vector2 v2Range, Vector2 rhs)
    {
        // Clamps rhs into the range, whatever the order of either pair: range (10, 0) with rhs
        // (-5, 4) gives (0, 4). An rhs wholly outside collapses onto one bound.
        float fMin = Mathf.Min(v2Range.x, v2Range.y);
        float fMax = Mathf.Max(v2Range.x, v2Range.y);
        Vector2 v2 = Vector2.zero;
        float fLhs = Mathf.Clamp(rhs.x, fMin, fMax);
        float fRhs = Mathf.Clamp(rhs.y, fMin, fMax);
        v2.Set(Mathf.Min(fLhs, fRhs), Mathf.Max(fLhs, fRhs));
        return v2;
    }

    /// <summary>
    /// 周围和中间共八个点0,4为中心点
    /// </summary>
    /// <param name="rt"></param>
    /// <returns></returns>
    public static Vector2[] FormatRect(Rect rt)
    {
        // Points run round the rect: 0 (center.x, y), 1 (xMax, y), 2 (xMax, center.y), 3 (xMax,
        // yMax), 4 (center.x, yMax), 5 (x, yMax), 6 (x, center.y), 7 (x, y).
        Vector2[] v2List = new Vector2[8];
        for (int i = 0; i < 8; i++ )
        {
           v2List[i] = new Vector2();
        }
        Vector2 v2Center = rt.center;

        for (int i = 1; i <= 3; i++)
        {
            v2List[i].x = rt.xMax;
            v2List[i + 4].x = rt.x;

            v2List[(i + 6) % 8].y = rt.y;
            v2List[i + 2].y = rt.yMax;
        }

        for (int i = 0; i <= 4; i += 4)
        {
            v2List[i].x = v2Center.x;
            v2List[i+2].y = v2Center.y;
        }

        return v2List;
    }

    /// <summary>
    /// Bytes转换Million(MB)
    /// </summary>
    /// <param name="bytesVal">bytes值</param>
    /// <returns>返回转换后的MB值</returns>
    public static long BytesToMillion(long bytesVal)
    {
        if (0 == bytesVal)
            return bytesVal;

        // Integer division drops the remainder: 1572864 bytes gives 1.
        return bytesVal / 1024 / 1024;
    }

    /// <summary>
    /// Million(MB)转换为bytes
    /// </summary>
    /// <param name="millionVal">MB值</param>
    /// <returns>返回转换后的bytes值</returns>
    public static long MillionToBytes(long millionVal)
    {
        if (0 == millionVal)
            return millionVal;

        // 3 gives 3145728.
        return millionVal * 1024 * 1024;
    }

    /// <summary>
    /// 获取2位小数的浮点数
    /// </summary>
    /// <param name="num">原浮点值</param>
    /// <returns>返回两位小数的浮点值</returns>
    public static float FloatLength(float num)
    {
        // "#00.00" rounds to two decimals and pads to two integer digits: 3.14159 becomes "03.14",
        // which parses back to 3.14. Formatting and parsing both use the current culture.
        return float.Parse(num.ToString("#00.00"));
    }
}
