using UnityEngine;

/// <summary>
/// The contents panel of one gift in the gift shop (UIGiftShopping): only the selected gift's
/// panel is shown.
/// </summary>
public class GiftInfoItem
{
	public int mData;
	private GameObject mRoot;

	public static GiftInfoItem CreateItem(int _data, GameObject _root)
	{
		GiftInfoItem item = new GiftInfoItem();
		item.mData = _data;
		item.mRoot = _root;
		_root.SetActive(false);
		return item;
	}

	public void Activetrue()
	{
		mRoot.SetActive(true);
	}

	public void Activefalse()
	{
		mRoot.SetActive(false);
	}

	public void Destroy()
	{
		GameObjectTool.Destroy(mRoot);
		mRoot = null;
	}
}
