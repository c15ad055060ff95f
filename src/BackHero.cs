/// <summary>
/// Cell of the backpack's hero tab (UIBackpack): built when it scrolls into view.
/// </summary>
public class BackHero : UIDragItem
{
	public NpcObject data;

	public static BackHero CreateBackHeroItem(NpcObject _data, DragItemData _parameter)
	{
		BackHero item = new BackHero();
		item.data = _data;
		item.CreatDragItem(_parameter);
		return item;
	}
}
