// Stand-in for the FA analytics / gift-code SDK. Login and Order record nothing and send nothing.
// Exchange(code) asks a redemption service that is not rebuilt: it answers on the next frame through
// CSharpRoot.Instance.ExchangeCallBack("-1"), the game's wrong-code path, whatever the code.
using System.Collections;

public class FA
{
	public static readonly FA Instance = new FA();

	public void Login() { }

	public void Order(string key, float price) { }

	public void Exchange(string code)
	{
		CSharpRoot.Instance.StartCoroutine(AnswerWrongCode());
	}

	IEnumerator AnswerWrongCode()
	{
		yield return null;
		CSharpRoot.Instance.ExchangeCallBack("-1");
	}
}
