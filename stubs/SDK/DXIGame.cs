// Stand-in for the DXIGame billing SDK (carrier payment plug-in). No payment service exists here:
// every Pay request is answered unpaid on the next frame through CSharpRoot.Instance.PayCallBack("-1", uipath),
// the game's own cancel path. Nothing in this stand-in grants a purchase.
// Channel calls answer the values the game defaults to. Exit() sets the public static flag
// DXIGame.Exited, which the host reads to end its loop.
using System.Collections;

public static class DXIGame
{
	// Set by Exit(); the host ends its loop when it sees it.
	public static bool Exited = false;

	static string mPayChannel = "0";

	public static void Pay(string code, string uipath)
	{
		CSharpRoot.Instance.StartCoroutine(AnswerUnpaid(uipath));
	}

	// The SDK answers after its own dialog, never inside Pay.
	static IEnumerator AnswerUnpaid(string uipath)
	{
		yield return null;
		CSharpRoot.Instance.PayCallBack("-1", uipath);
	}

	public static void SetPayChannel(string channel)
	{
		mPayChannel = channel;
	}

	public static string GetChannelId()
	{
		return "DXIGame";
	}

	public static string GetRegionID()
	{
		return "00";
	}

	public static string GetNumType()
	{
		return "3";
	}

	public static void Exit()
	{
		Exited = true;
	}
}
