/// <summary>
/// Cell of the backpack's gem tab (UIBackpack): built when it scrolls into view.
/// </summary>
public class BackGem : UIDragItem
{
	public ItemObject data;

	public static BackGem CreateBackGemItem(ItemObject _data, DragItemData _parameter)
	{
		BackGem item = new BackGem();
		item.data = _data;
		item.CreatDragItem(_parameter);
		return item;
	}
}
