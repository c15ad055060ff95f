/*
 * Creates a copy of a prefab inside an NGUI scroll view only when the copy's estimated position
 * falls inside a window along the scroll axis, then shows or hides it as the view moves.
 * CreatDragItem stores the DragItemData and runs Start. Start multiplies up the parent chain's
 * scale, finds the scroll view, subscribes OnDrag to its momentum moves, and tries a first spawn.
 * Each later move retries the spawn and, once the copy exists, toggles it by its world position.
 * OnDestroy drops the subscription.
 */
using UnityEngine;

public class UIDragItem
{
	public UIScrollView scrollView;

	public GameObject root;

	/// <summary>
	/// Transform of the spawned copy; it stays null until Init runs.
	/// </summary>
	protected Transform eg;
	protected DragItemData mParameter;

	public int ParentCount = 10;

	private bool mStarted;
	/// <summary>
	/// Set by FindScrollView to show whether a scroll view was found and subscribed.
	/// </summary>
	protected bool mAlive = false;
	protected bool isSpawn;

	/// <summary>
	/// Holds the scroll view's movement name once found; CheckLimit compares against it.
	/// </summary>
	protected string movement = "Vertical";

	/// <summary>
	/// Window bounds on the scroll axis; both are exclusive, so a coordinate of exactly 4.5 counts
	/// as outside.
	/// </summary>
	protected float mLimit1 = -4.5f;
	protected float mLimit2 = 4.5f;

	protected Vector3 mWorldPosition;
	/// <summary>
	/// Product of the local scales of the parent and all its ancestors, filled in by GetWorldScale.
	/// </summary>
	private Vector3 mWorldScale;

	public UIDragItem ()
	{
		
	}

	public void CreatDragItem (DragItemData parameter)
	{
		mParameter = parameter;
		Start ();

	}

	/// <summary>
	/// Only replaces the data; nothing is respawned or re-measured, so the new data is used only by
	/// a spawn that has not happened yet.
	/// </summary>
	public void ReSetDragParam (DragItemData parameter)
	{
		mParameter = parameter;
	}

	public DragItemData GetDragItemData ()
	{
		return mParameter;
	}

	protected virtual void Start ()
	{


		mStarted = true;
		// Must run before IsSpawn, because the position estimate there multiplies by mWorldScale.
		GetWorldScale (mParameter.parent);
		FindScrollView (mParameter.parent);
		IsSpawn ();
	}

	private void FindScrollView (Transform tran)
	{
		scrollView = NGUITools.FindInParents<UIScrollView> (tran);
		int n = 0;
		// Searches again from each higher ancestor and stops once the counter passes ParentCount.
		while (scrollView == null) {
			tran = tran.parent;
			scrollView = NGUITools.FindInParents<UIScrollView> (tran);
			if (n > ParentCount) {
				break;
			}
			++n;
		}

		if (scrollView == null) {
			Debug.LogError ("UI Drag Item :" + eg.gameObject.name + " Cannt Find UIScrollView");
			mAlive = false;
			return;
		} else {
			scrollView.onMomentumMove += OnDrag;
			// The enum name becomes the string that CheckLimit compares against.
			movement = scrollView.movement.ToString ();
			mAlive = true;
		}
	}

	protected virtual void OnDrag ()
	{
		// Spawning is retried on every move, so an item first placed outside the window appears
		// once scrolling brings it inside.
		if (!IsSpawn ())
			return;
		GetShowItem ();
	}

	public virtual void GetShowItem ()
	{
		if (!isSpawn)
			return;
		if (scrollView != null) {
			// Uses the copy's real world position, unlike the spawn test, which works from the
			// estimated position.
			if (CheckLimit(eg.position,mLimit1,mLimit2))
			{
				SetItemActive (eg, true);
			} else
			{
				SetItemActive (eg, false);
			}
		}
	}

	public virtual bool CheckLimit(Vector3 value,float min,float max)
	{
		// Any movement value other than these two never passes, so such an item is never spawned
		// or shown.
		if(movement == "Vertical")
		{
			if( value.y > min && value.y <max) return true;
			return false;

		}else if(movement == "Horizontal")
		{
			if( value.x > min && value.x <max) return true;
			return false;
		}
		return false;
	}

	private void SetItemActive (Transform tran, bool flag)
	{
		// Calls SetActive only on a real change, which avoids redundant activation on every
		// momentum step.
		if (tran.gameObject.activeSelf != flag)
			tran.gameObject.SetActive (flag);
	}

	public virtual bool IsSpawn ()
	{
		if(!isSpawn)
		{
			// Example: parent at y 1, data position y 3 and accumulated scale 0.5 give y 2.5. That
			// is inside (-4.5, 4.5), so the item spawns.
			mWorldPosition = TransformWroldPoint (mParameter.position, mParameter.parent.position);
			if (CheckLimit(mWorldPosition, mLimit1, mLimit2))
			{
				Init ();
				isSpawn = true;
			}
		}
		return isSpawn;
	}

	private void GetWorldScale (Transform tran)
	{
		Transform ptran = tran.parent;

		Vector3 w = tran.localScale;
		while (ptran != null) {
			Vector3 v = ptran.transform.localScale;
			// Componentwise product; a scale of 2 on the parent and 0.5 on its own parent gives 1.
			w = new Vector3 (w.x * v.x, w.y * v.y, w.z * v.z);
			ptran = ptran.parent;
		}
		mWorldScale = w;
	}

	private Vector3 TransformWroldPoint (Vector3 point, Transform tran)
	{
		Transform ptran = tran;

		Vector3 parentscale = tran.localScale;
		Vector3 p = point;
		while (ptran != null) {
			parentscale = ptran.transform.localScale;
			p = ptran.localPosition + new Vector3 (p.x * parentscale.x, p.y * parentscale.y, p.z * parentscale.z);
			ptran = ptran.parent;
		}

		return p;
	}

	private Vector3 TransformWroldPoint (Vector3 point,Vector3 worldposition, Vector3 localposition)
	{
		Vector3 worldscale =new Vector3(worldposition.x/localposition.x,worldposition.y/localposition.y,worldposition.z/localposition.z);
		point = worldposition + new Vector3 (point.x * worldscale.x, point.y * worldscale.y, point.z * worldscale.z);
		return point;
	}

	private Vector3 TransformWroldPoint (Vector3 point, Vector3 worldposition)
	{
		// World position of the parent plus the local offset times the accumulated scale; rotation
		// is not applied.
		point = worldposition + new Vector3 (point.x * mWorldScale.x, point.y * mWorldScale.y, point.z * mWorldScale.z);
		return point;
	}

	public virtual void Init ()
	{
		GameObject obj = GameObjectTool.Instantiate (mParameter.root);
		obj.SetActive (true);
		// The copy is named after its index and placed under the data's parent with the stored
		// local position and scale.
		obj.name = mParameter.index + "";
		obj.transform.parent = mParameter.parent;
		obj.transform.localPosition = mParameter.position;
		obj.transform.localScale = mParameter.scale;
		root = obj;
		eg =obj.transform ;

	}

	public virtual void OnDestroy ()
	{
		eg = null;
		root = null;
		mParameter = null;
		if (scrollView != null) {
			// Unsubscribing stops the scroll view from calling OnDrag on this item after teardown.
			scrollView.onMomentumMove -= OnDrag;
		}
		scrollView = null;
	}


}

public class DragItemData
{
	public int index;
	public Vector3 position;
	public Vector3 scale;
	public Vector3 rotation;
	public GameObject root;
	public Transform parent;
}
