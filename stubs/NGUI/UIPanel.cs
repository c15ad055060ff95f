// Stand-in for NGUI (UIPanel, UIScrollView, UIProgressBar, UISlider, UIScrollBar): a panel holds its
// depth, sorting order, alpha and widgets; a scroll view moves its content when dragged or scrolled
// (OnPress/OnDrag messages, as UICamera.Notify delivers them) and tells its listeners; sliders and
// scroll bars hold a value from 0 to 1. Nothing is drawn, so a panel has no draw calls.
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public int depth;
	public int sortingOrder;
	public float alpha = 1f;
	public int startingRenderQueue = 3000;
	public List<UIDrawCall> drawCalls = new List<UIDrawCall>();
	public List<UIWidget> widgets = new List<UIWidget>();
}

public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted, Custom }
	public delegate void OnDragNotification();

	public Movement movement = Movement.Horizontal;
	public float scrollWheelFactor = 0.25f;
	public OnDragNotification onDragStarted;
	public OnDragNotification onMomentumMove;
	UIPanel mPanel;
	bool mDragStarted;

	public UIPanel panel { get { if (mPanel == null) mPanel = GetComponent<UIPanel>(); return mPanel; } }

	// A wheel turn of 1 moves the content by 100 * scrollWheelFactor units along the movement axis.
	public void Scroll(float delta)
	{
		if (enabled) MoveRelative(new Vector2(delta, delta) * (100f * scrollWheelFactor));
	}

	void OnPress(bool pressed)
	{
		if (pressed) mDragStarted = false;
	}

	void OnDrag(Vector2 delta)
	{
		if (!enabled) return;
		if (!mDragStarted)
		{
			mDragStarted = true;
			if (onDragStarted != null) onDragStarted();
		}
		MoveRelative(delta);
	}

	// Moves the content (this object) along the allowed axes, then notifies the listeners.
	void MoveRelative(Vector2 delta)
	{
		float x = movement == Movement.Vertical ? 0f : delta.x;
		float y = movement == Movement.Horizontal ? 0f : delta.y;
		transform.localPosition = transform.localPosition + new Vector3(x, y, 0f);
		if (onMomentumMove != null) onMomentumMove();
	}
}

public class UIProgressBar : MonoBehaviour
{
	float mValue;

	public float value { get { return mValue; } set { mValue = value < 0f ? 0f : (value > 1f ? 1f : value); } }
}

public class UISlider : UIProgressBar { }

public class UIScrollBar : UIProgressBar { }
