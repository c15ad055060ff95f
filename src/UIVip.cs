using UnityEngine;

/// <summary>
/// Screen of VipController, opened only from the old dungeon screen: it holds only what src/ calls
/// on it.
/// </summary>
public class UIVip : UIBase
{
	/// <summary>
	/// Shows the effect of a VIP reward: the reward's picture under the effect node, and its name.
	/// </summary>
	public void ShowEffect(AsynTexture texture, string name)
	{
		Transform effect = transform.FindChild("content/CC/effect");
		effect.gameObject.SetActive(true);
		effect.FindChild("name").GetComponent<UILabel>().text = name;
		texture.transform.parent = effect;
		texture.transform.localPosition = Vector3.zero;
		texture.gameObject.SetActive(true);
	}
}
