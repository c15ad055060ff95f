/// <summary>
/// Cell of the backpack's prop tab (UIBackpack): built when it scrolls into view.
/// </summary>
public class BackProp : UIDragItem
{
	public ItemObject data;

	public static BackProp CreateBackPropItem(ItemObject _data, DragItemData _parameter)
	{
		BackProp item = new BackProp();
		item.data = _data;
		item.CreatDragItem(_parameter);
		return item;
	}
}
