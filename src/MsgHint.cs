using UnityEngine;

/// <summary>
/// Behaviour of the hint prefab (MsgHintController): shows its text on its child "Label", then goes
/// away after LIFE_TIME seconds.
/// </summary>
public class MsgHint : MonoBehaviour
{
	private const float LIFE_TIME = 2f;

	public void Init(string txt)
	{
		transform.FindChild("Label").GetComponent<UILabel>().text = txt;
		Destroy(gameObject, LIFE_TIME);
	}
}
