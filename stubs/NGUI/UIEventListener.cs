// Stand-in for NGUI (UIEventListener, UICamera): input reaches an object as NGUI's UICamera delivers
// it, by sending OnPress/OnClick/OnDrag/OnDragOver to every behaviour of the object.
// Host and tests: UICamera.Click(go) presses, releases and clicks go, so its UIEventListener.onClick
// and the OnClick() of its other behaviours run; UICamera.Notify(go, "OnDrag", delta) sends any other event.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);
	public delegate void VectorDelegate(GameObject go, Vector2 delta);

	public VoidDelegate onClick;
	public BoolDelegate onPress;
	public VectorDelegate onDrag;
	public VoidDelegate onDragOver;

	// The listener of the object, added on first use.
	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}

	void OnClick() { if (onClick != null) onClick(gameObject); }
	void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
	void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }
	void OnDragOver(GameObject draggedObject) { if (onDragOver != null) onDragOver(gameObject); }
}

public class UICamera : MonoBehaviour
{
	// Sends the event to every behaviour of the object, if the object is active.
	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go != null && go.activeInHierarchy) go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}

	// A tap on the object: press, release, click. As NGUI's raycast, a tap misses an object whose collider is disabled.
	public static void Click(GameObject go)
	{
		if (go != null && System.Array.Exists(go.GetComponents<Collider>(), c => !c.enabled)) return;
		Notify(go, "OnPress", true);
		Notify(go, "OnPress", false);
		Notify(go, "OnClick", null);
	}
}
