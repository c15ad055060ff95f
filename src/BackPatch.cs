/// <summary>
/// Cell of the backpack's piece tab (UIBackpack): built when it scrolls into view.
/// </summary>
public class BackPatch : UIDragItem
{
	public ItemObject data;

	public static BackPatch CreateBackPatchItem(ItemObject _data, DragItemData _parameter)
	{
		BackPatch item = new BackPatch();
		item.data = _data;
		item.CreatDragItem(_parameter);
		return item;
	}
}
