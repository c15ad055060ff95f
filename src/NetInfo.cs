/*
 * Client-to-server message types. Each subclass supplies its id, and its Serial appends fields
 * after the id that the base Serial writes first, in wire order. String fields are pushed with a
 * fixed length argument of 128 or 32. CMsgLoginGame and CMsgAccRegister both use id 2.
 */
using System;

public abstract class INetMsgBaseC2S
{
	public  abstract short GetC2SMsgID();

	protected INetMsgBaseC2S()
    {
    }

	public short GetMsgID()	
	{
		return GetC2SMsgID();
	}

    /// <summary>
    /// Overrides call this first so the id leads every message.
    /// </summary>
    public virtual void Serial(BetterList<byte> buffer)
    {
        LHelp.Push(buffer, GetMsgID());
    }
}

public class CMsgCustom : INetMsgBaseC2S
{
    public CDataArray dataArray;
    public CMsgCustom()
    { }
    public override short GetC2SMsgID() { return 4; }
    public override void Serial(BetterList<byte> buffer)
    {
        base.Serial(buffer);
        // With no dataArray, the message carries only its id.
        if (dataArray != null)
        {
            dataArray.ToStream(buffer);
        }
    }
}

public class CMsgLogin : INetMsgBaseC2S
{
    public int versionId;
    public string openId;
    public string gameId;
    public string sessionId;
    public string whiteId;
    public CMsgLogin()
    { }
    public override short GetC2SMsgID() { return 1; }
    public override void Serial(BetterList<byte> buffer)
    {
        base.Serial(buffer);
        LHelp.Push(buffer, versionId);
        // Each login string is pushed with a length argument of 128, so field positions do not
        // depend on the string contents.
        LHelp.Push(buffer, openId, 128);
        LHelp.Push(buffer, gameId, 128);
        LHelp.Push(buffer, sessionId, 128);
        LHelp.Push(buffer, whiteId, 128);
    }
}

public class CMsgLoginGame : INetMsgBaseC2S
{
    public UInt64 userId;
    public CMsgLoginGame()
    { }
    public override short GetC2SMsgID() { return 2; }
    public override void Serial(BetterList<byte> buffer)
    {
        base.Serial(buffer);
        LHelp.Push(buffer, userId);
    }
}

public class CMsgCreateRole : INetMsgBaseC2S
{
    public UInt64 userId;
    public byte sex;       
    public byte occupation;
    public string nickName;
    public CMsgCreateRole()
    { }
    public override short GetC2SMsgID() { return 3; }
    public override void Serial(BetterList<byte> buffer)
    {
        base.Serial(buffer);
        LHelp.Push(buffer, userId);
        LHelp.Push(buffer, sex);
        LHelp.Push(buffer, occupation);
        // The nickname is pushed last, after the two single-byte fields, with a length argument of
        // 128.
        LHelp.Push(buffer, nickName, 128);
    }
}
public class CMsgSceneLoaded : INetMsgBaseC2S
{
    public CMsgSceneLoaded()
    { }
    public override short GetC2SMsgID() { return 5; }
    public override void Serial(BetterList<byte> buffer)
    {
        base.Serial(buffer);
    }
}

public class CMsgAccRegister : INetMsgBaseC2S
{
    public string account;
    public string secrte;
    public CMsgAccRegister()
    { }
    public override short GetC2SMsgID() { return 2; }
    public override void Serial(BetterList<byte> buffer)
    {
        base.Serial(buffer);
        LHelp.Push(buffer, account, 128);
        //根据与定制方的协商，密码在客户端md5后传入
        LHelp.Push(buffer, secrte, 32);
    }
}
