// Stand-in for NGUI (UIWidget, UIBasicSprite, UILabel, UISprite, UITexture, UIDrawCall): the widgets
// hold the state the screens set and read (text, sprite name, colour, alpha, depth, size, fill amount).
// Nothing is drawn, so no widget ever has a draw call.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	public int depth;
	public Color color = Color.white;
	public Transform anchorTarget;
	protected int mWidth = 100;
	protected int mHeight = 100;
	UIPanel mPanel;

	public float alpha { get { return color.a; } set { Color c = color; c.a = value; color = c; } }
	public int width { get { return mWidth; } set { mWidth = value < minWidth ? minWidth : value; } }
	public int height { get { return mHeight; } set { mHeight = value < minHeight ? minHeight : value; } }
	public virtual int minWidth { get { return 2; } }
	public virtual int minHeight { get { return 2; } }
	// No rendering: widgets are never batched into a draw call.
	public UIDrawCall drawCall { get { return null; } }

	// The first panel up the hierarchy, which lists this widget while it is enabled.
	public UIPanel panel { get { if (mPanel == null) FindPanel(); return mPanel; } }

	protected void OnEnable() { FindPanel(); }

	void FindPanel()
	{
		mPanel = NGUITools.FindInParents<UIPanel>(transform);
		if (mPanel != null && !mPanel.widgets.Contains(this)) mPanel.widgets.Add(this);
	}

	protected void OnDisable()
	{
		if (mPanel != null) mPanel.widgets.Remove(this);
		mPanel = null;
	}

	// Snaps the widget to whole units, as pixel-perfect drawing would.
	public virtual void MakePixelPerfect()
	{
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3((float)System.Math.Round(p.x), (float)System.Math.Round(p.y), (float)System.Math.Round(p.z));
	}

	// Anchors the four sides to the target (kept for reference; no layout is computed).
	public void SetAnchor(Transform t) { anchorTarget = t; }
}

public class UIDrawCall
{
	public int finalRenderQueue;
	public int sortingOrder;
}

public class UIBasicSprite : UIWidget
{
	float mFillAmount = 1f;

	public float fillAmount { get { return mFillAmount; } set { mFillAmount = value < 0f ? 0f : (value > 1f ? 1f : value); } }
}

public class UISprite : UIBasicSprite
{
	public string spriteName;
}

public class UITexture : UIBasicSprite
{
	public Texture mainTexture;
	public Material material;
}

public class UILabel : UIWidget
{
	public string text = "";
	public int fontSize = 16;
	public int spacingX;
	public bool applyGradient;
	public Color gradientTop = Color.white;
	public Color gradientBottom = new Color(0.7f, 0.7f, 0.7f);
}
