
/// <summary>
/// Window constants. UIAnchorStyle holds the anchor values the controllers return from GetAnchor.
/// </summary>
public class UIWindow
{
	public enum UIAnchorStyle
	{
		LEFT_TOP = 0,
		TOP = 1,
		RIGHT_TOP = 2,
		LEFT = 3,
		CENTER = 4,
		RIGHT = 5,
		LEFT_BOTTOM = 6,
		BOTTOM = 7,
		RIGHT_BOTTOM = 8
	}
}
