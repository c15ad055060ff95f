/// <summary>
/// Cell of the backpack's equipment tab (UIBackpack): built when it scrolls into view.
/// </summary>
public class BackEquipment : UIDragItem
{
	public ItemObject data;

	public static BackEquipment CreateBackEquipmentItem(ItemObject _data, DragItemData _parameter)
	{
		BackEquipment item = new BackEquipment();
		item.data = _data;
		item.CreatDragItem(_parameter);
		return item;
	}
}
