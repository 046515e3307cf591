// Stand-in for NGUI's panels and scrolling (UIPanel, UIScrollView, SpringPanel, UICenterOnChild, UIDragScrollView, UIGrid): clip and layout values, no drawing.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIPanel : UIRect
{
	public delegate void OnClippingMoved(UIPanel panel);

	public int depth;
	public Vector4 baseClipRegion;
	public OnClippingMoved onClipMove;
	[SerializeField] float mAlpha = 1f;
	[SerializeField] Vector2 mClipOffset;

	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}

	public Vector2 clipOffset
	{
		get { return mClipOffset; }
		set
		{
			if (mClipOffset.x == value.x && mClipOffset.y == value.y) return;
			mClipOffset = value;
			if (onClipMove != null) onClipMove(this);
		}
	}

	// The clip rectangle in the panel's own space: centre x, y and size z, w (the screen when no clip size is set).
	Vector4 ClipRect
	{
		get
		{
			Vector4 r = baseClipRegion;
			if (r.z <= 0f || r.w <= 0f) r = new Vector4(r.x, r.y, Screen.width, Screen.height);
			return new Vector4(r.x + mClipOffset.x, r.y + mClipOffset.y, r.z, r.w);
		}
	}

	public Vector3[] worldCorners
	{
		get
		{
			Vector4 r = ClipRect;
			float x0 = r.x - r.z * 0.5f, x1 = r.x + r.z * 0.5f, y0 = r.y - r.w * 0.5f, y1 = r.y + r.w * 0.5f;
			return new Vector3[]
			{
				transform.TransformPoint(new Vector3(x0, y0, 0f)),
				transform.TransformPoint(new Vector3(x0, y1, 0f)),
				transform.TransformPoint(new Vector3(x1, y1, 0f)),
				transform.TransformPoint(new Vector3(x1, y0, 0f)),
			};
		}
	}

	// How far content spanning min..max (panel space) must move to lie inside the clip rectangle.
	public Vector3 CalculateConstrainOffset(Vector2 min, Vector2 max)
	{
		Vector4 r = ClipRect;
		return new Vector3(Constrain(min.x, max.x, r.x - r.z * 0.5f, r.x + r.z * 0.5f), Constrain(min.y, max.y, r.y - r.w * 0.5f, r.y + r.w * 0.5f), 0f);
	}

	static float Constrain(float min, float max, float areaMin, float areaMax)
	{
		bool fits = max - min <= areaMax - areaMin;
		if (fits ? min < areaMin : min > areaMin) return areaMin - min;
		if (fits ? max > areaMax : max < areaMax) return areaMax - max;
		return 0f;
	}

	/// <summary>
	/// Empty in this stub; NGUI's UIPanel.Refresh rebuilds the panel's draw calls.
	/// </summary>
	public void Refresh() { }
}

public class UIScrollView : MonoBehaviour
{
	public enum Movement { Horizontal, Vertical, Unrestricted, Custom }
	public enum DragEffect { None, Momentum, MomentumAndSpring }
	public delegate void OnDragFinished();

	public Movement movement = Movement.Horizontal;
	public DragEffect dragEffect = DragEffect.MomentumAndSpring;
	public bool restrictWithinPanel = true;
	public OnDragFinished onDragFinished;
	UIPanel mPanel;

	public UIPanel panel
	{
		get { if (mPanel == null) mPanel = GetComponent<UIPanel>(); return mPanel; }
	}

	public Bounds bounds
	{
		get { return NGUIMath.CalculateRelativeWidgetBounds(transform, transform); }
	}

	Vector3 Allowed(Vector3 v)
	{
		if (movement == Movement.Horizontal) v.y = 0f;
		else if (movement == Movement.Vertical) v.x = 0f;
		v.z = 0f;
		return v;
	}

	// Moves the content; the panel's clip moves back by as much, so the view stays where it is.
	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition += relative;
		panel.clipOffset -= new Vector2(relative.x, relative.y);
	}

	public void ResetPosition()
	{
		SetDragAmount(0f, 0f, false);
	}

	// 0..1 across the content: x from left edge to right edge, y from top edge to bottom edge.
	public void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		Bounds b = bounds;
		if (b.size.x == 0f || b.size.y == 0f || panel == null) return;
		Vector3[] c = panel.worldCorners;
		Vector3 lo = transform.InverseTransformPoint(c[0]), hi = transform.InverseTransformPoint(c[2]);
		float hw = (hi.x - lo.x) * 0.5f, hh = (hi.y - lo.y) * 0.5f;
		Vector3 want = new Vector3(Mathf.Lerp(b.min.x + hw, b.max.x - hw, x), Mathf.Lerp(b.max.y - hh, b.min.y + hh, y), 0f);
		MoveRelative(Allowed((lo + hi) * 0.5f - want));
	}

	/// <summary>
	/// Empty in this stub; NGUI's UIScrollView.UpdatePosition sets its scroll bars from the current
	/// content position.
	/// </summary>
	public void UpdatePosition() { }

	public void Press(bool pressed)
	{
		SpringPanel sp = GetComponent<SpringPanel>();
		if (pressed)
		{
			if (sp != null) sp.enabled = false;
			return;
		}
		if (restrictWithinPanel && panel != null) RestrictWithinBounds();
		if (onDragFinished != null) onDragFinished();
	}

	// The touch's move since the last frame (screen pixels, one per unit) moves the content along the allowed axis.
	public void Drag()
	{
		Vector2 delta = UICamera.currentTouch.delta;
		MoveRelative(Allowed(new Vector3(delta.x, delta.y, 0f)));
		if (restrictWithinPanel && panel != null && dragEffect != DragEffect.MomentumAndSpring) RestrictWithinBounds();
	}

	void RestrictWithinBounds()
	{
		Bounds b = bounds;
		Vector3 offset = Allowed(panel.CalculateConstrainOffset(b.min, b.max));
		if (offset.sqrMagnitude <= 0.01f) return;
		if (dragEffect == DragEffect.MomentumAndSpring) SpringPanel.Begin(gameObject, transform.localPosition + offset, 13f);
		else MoveRelative(offset);
	}
}

public class SpringPanel : MonoBehaviour
{
	public Vector3 target;
	public float strength = 10f;

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}

	void Update()
	{
		Vector3 before = transform.localPosition;
		Vector3 after = Vector3.Lerp(before, target, 1f - (float)System.Math.Exp(-strength * Time.unscaledDeltaTime));
		if ((after - target).sqrMagnitude < 0.01f)
		{
			after = target;
			enabled = false;
		}
		transform.localPosition = after;
		UIPanel panel = GetComponent<UIPanel>();
		if (panel != null) panel.clipOffset -= new Vector2(after.x - before.x, after.y - before.y);
	}
}

public class UICenterOnChild : MonoBehaviour
{
	public GameObject centeredObject { get; private set; }

	public void Recenter()
	{
		UIScrollView sv = NGUITools.FindInParents<UIScrollView>(gameObject);
		UIPanel panel = sv != null ? sv.panel : null;
		if (panel == null) return;
		Vector3[] c = panel.worldCorners;
		Vector3 center = (c[0] + c[2]) * 0.5f;
		Transform best = null;
		float min = float.MaxValue;
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			float d = (t.position - center).sqrMagnitude;
			if (t.gameObject.activeInHierarchy && d < min)
			{
				min = d;
				best = t;
			}
		}
		centeredObject = best != null ? best.gameObject : null;
		if (best == null) return;
		Transform pt = panel.transform;
		Vector3 offset = pt.InverseTransformPoint(best.position) - pt.InverseTransformPoint(center);
		if (sv.movement == UIScrollView.Movement.Horizontal) offset.y = 0f;
		else if (sv.movement == UIScrollView.Movement.Vertical) offset.x = 0f;
		offset.z = 0f;
		SpringPanel.Begin(panel.gameObject, pt.localPosition - offset, 8f);
	}
}

public class UIDragScrollView : MonoBehaviour
{
	void OnPress(bool pressed)
	{
		UIScrollView sv = NGUITools.FindInParents<UIScrollView>(gameObject);
		if (sv != null) sv.Press(pressed);
	}

	void OnDrag(Vector2 delta)
	{
		UIScrollView sv = NGUITools.FindInParents<UIScrollView>(gameObject);
		if (sv != null) sv.Drag();
	}
}

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }
	public enum Sorting { None, Alphabetic, Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public Sorting sorting = Sorting.None;
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;

	public static int SortByName(Transform a, Transform b) { return string.Compare(a.name, b.name); }
	public static int SortHorizontal(Transform a, Transform b) { return a.localPosition.x.CompareTo(b.localPosition.x); }
	public static int SortVertical(Transform a, Transform b) { return b.localPosition.y.CompareTo(a.localPosition.y); }

	void Start() { Reposition(); }

	public void Reposition()
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			if (t.gameObject.activeSelf) list.Add(t);
		}
		System.Comparison<Transform> cmp = sorting == Sorting.Alphabetic ? SortByName : sorting == Sorting.Horizontal ? SortHorizontal : sorting == Sorting.Vertical ? (System.Comparison<Transform>)SortVertical : null;
		if (cmp != null) list = list.OrderBy(t => t, Comparer<Transform>.Create(cmp)).ToList();
		int x = 0, y = 0;
		foreach (Transform t in list)
		{
			float z = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal ? new Vector3(cellWidth * x, -cellHeight * y, z) : new Vector3(cellWidth * y, -cellHeight * x, z);
			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}
	}
}
