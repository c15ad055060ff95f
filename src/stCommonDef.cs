/*
 * Network message limits, wire value type codes and thread identifiers, held as shared constants.
 */
using System;
using System.Net.Sockets;

public static class stCommonDef
{
    //账号名字符串长度最大值
    public const Int32 MSG_ACCOUNT_LENGTH = 128;

    //账号名密码
    public const Int32 MSG_TEXT_LENGTH = 32;
}

public static class emUnitType
{
    /// <summary>
    /// Type codes run 0 to 9 in order, and UNIT_TYPE_MAX at 200 lies far above them.
    /// </summary>
    public const Int32 UNIT_TYPE_BYTE = 0;
    public const Int32 UNIT_TYPE_WORD = 1;
    public const Int32 UNIT_TYPE_DWORD = 2;
    public const Int32 UNIT_TYPE_FLOAT = 3;
    public const Int32 UNIT_TYPE_STRING = 4;
    public const Int32 UNIT_TYPE_WIDESTR = 5;
    public const Int32 UNIT_TYPE_LONG = 6;
    public const Int32 UNIT_TYPE_DOUBLE = 7;
    public const Int32 UNIT_TYPE_VECTOR = 8;
    public const Int32 UNIT_TYPE_QUATERNION = 9;
    public const Int32 UNIT_TYPE_MAX = 200;
}

public enum enumThreadID
{
    /// <summary>
    /// Web and Res are 0 and 1, while Receive and Send start at 10.
    /// </summary>
    enumThread_Web = 0,
    enumThread_Res = 1,
    enumThread_Receive = 10,
    enumThread_Send = 11,
}
