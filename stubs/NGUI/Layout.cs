// Replacement for NGUI (not NGUI's code): layout. UIGrid places its children in cells of a fixed size; UITable in rows
// and columns sized by the widgets of each child; UIScrollView moves its content by moving its own transform against its
// panel's clip offset (its scroll bars move it too); UICenterOnChild brings the child nearest the view's centre to the centre.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public delegate void OnReposition();
	public enum Arrangement { Horizontal, Vertical }
	public enum Sorting { None, Alphabetic, Horizontal, Vertical, Custom }

	public Arrangement arrangement = Arrangement.Horizontal;
	public Sorting sorting = Sorting.None;
	public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
	/// <summary>Cells per line (row when horizontal, column when vertical); 0 = one line.</summary>
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool animateSmoothly = false;
	public bool hideInactive = true;
	public bool keepWithinPanel = false;
	public OnReposition onReposition;
	public Comparison<Transform> onCustomSort;

	[NonSerialized] bool mReposition;

	/// <summary>Set to lay the children out on the next frame.</summary>
	public bool repositionNow { set { if (value) { mReposition = true; enabled = true; } } }

	protected virtual void Start() { Reposition(); }

	protected virtual void Update()
	{
		if (mReposition) Reposition();
	}

	/// <summary>The children that take a cell (the active ones when hideInactive), in cell order.</summary>
	public List<Transform> GetChildList()
	{
		List<Transform> list = new List<Transform>();
		Transform t = transform;
		for (int i = 0; i < t.childCount; ++i)
		{
			Transform c = t.GetChild(i);
			if (!hideInactive || c.gameObject.activeSelf) list.Add(c);
		}
		if (sorting == Sorting.Alphabetic) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		else if (sorting == Sorting.Horizontal) list.Sort((a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
		else if (sorting == Sorting.Vertical) list.Sort((a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
		else if (sorting == Sorting.Custom && onCustomSort != null) list.Sort(onCustomSort);
		return list;
	}

	public Transform GetChild(int index)
	{
		List<Transform> list = GetChildList();
		return index >= 0 && index < list.Count ? list[index] : null;
	}

	/// <summary>Lays the children out: cell i goes to column x, row y (x right by cellWidth, y down by cellHeight),
	/// the block shifted by the pivot.</summary>
	[ContextMenu("Execute")]
	public virtual void Reposition()
	{
		mReposition = false;
		List<Transform> list = GetChildList();
		int x = 0, y = 0, maxX = 0, maxY = 0;
		for (int i = 0; i < list.Count; ++i)
		{
			Transform t = list[i];
			float z = t.localPosition.z;
			t.localPosition = new Vector3(cellWidth * x, -cellHeight * y, z);
			maxX = Math.Max(maxX, x);
			maxY = Math.Max(maxY, y);
			if (arrangement == Arrangement.Horizontal)
			{
				if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
			}
			else
			{
				if (++y >= maxPerLine && maxPerLine > 0) { y = 0; ++x; }
			}
		}

		if (pivot != UIWidget.Pivot.TopLeft && list.Count > 0)
		{
			float px = (pivot == UIWidget.Pivot.Top || pivot == UIWidget.Pivot.Center || pivot == UIWidget.Pivot.Bottom) ? 0.5f
				: (pivot == UIWidget.Pivot.TopRight || pivot == UIWidget.Pivot.Right || pivot == UIWidget.Pivot.BottomRight) ? 1f : 0f;
			float py = (pivot == UIWidget.Pivot.Left || pivot == UIWidget.Pivot.Center || pivot == UIWidget.Pivot.Right) ? 0.5f
				: (pivot == UIWidget.Pivot.BottomLeft || pivot == UIWidget.Pivot.Bottom || pivot == UIWidget.Pivot.BottomRight) ? 1f : 0f;
			float dx = -px * maxX * cellWidth;
			float dy = py * maxY * cellHeight;
			foreach (Transform t in list)
			{
				Vector3 p = t.localPosition;
				t.localPosition = new Vector3(p.x + dx, p.y + dy, p.z);
			}
		}

		if (onReposition != null) onReposition();
	}
}

public class UITable : MonoBehaviour
{
	public delegate void OnReposition();
	public enum Direction { Down, Up }
	public enum Sorting { None, Alphabetic, Horizontal, Vertical, Custom }

	/// <summary>Children per row; 0 = one row... laid top to bottom when 1.</summary>
	public int columns = 0;
	public Direction direction = Direction.Down;
	public Sorting sorting = Sorting.None;
	public bool hideInactive = true;
	public bool keepWithinPanel = false;
	public Vector2 padding = Vector2.zero;
	public OnReposition onReposition;

	[NonSerialized] bool mReposition;

	public bool repositionNow { set { if (value) { mReposition = true; enabled = true; } } }

	protected virtual void Start() { Reposition(); }

	protected virtual void Update()
	{
		if (mReposition) Reposition();
	}

	public List<Transform> GetChildList()
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform c = transform.GetChild(i);
			if (!hideInactive || c.gameObject.activeSelf) list.Add(c);
		}
		if (sorting == Sorting.Alphabetic) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		return list;
	}

	/// <summary>Size of a child: the largest widget on it or below it (scaled by the child's scale).</summary>
	static Vector2 SizeOf(Transform t)
	{
		float w = 0f, h = 0f;
		foreach (UIWidget wd in t.GetComponentsInChildren<UIWidget>(false))
		{
			w = Math.Max(w, wd.width);
			h = Math.Max(h, wd.height);
		}
		Vector3 s = t.localScale;
		return new Vector2(w * Math.Abs(s.x), h * Math.Abs(s.y));
	}

	/// <summary>Lays the children out in rows of `columns`: each column as wide as its widest child, each row as tall as
	/// its tallest, plus padding; rows go down (or up).</summary>
	[ContextMenu("Execute")]
	public virtual void Reposition()
	{
		mReposition = false;
		List<Transform> list = GetChildList();
		int cols = columns > 0 ? columns : Math.Max(list.Count, 1);
		int rows = (list.Count + cols - 1) / cols;
		float[] colW = new float[cols];
		float[] rowH = new float[Math.Max(rows, 1)];
		Vector2[] sizes = new Vector2[list.Count];
		for (int i = 0; i < list.Count; ++i)
		{
			sizes[i] = SizeOf(list[i]);
			colW[i % cols] = Math.Max(colW[i % cols], sizes[i].x);
			rowH[i / cols] = Math.Max(rowH[i / cols], sizes[i].y);
		}
		float sign = direction == Direction.Down ? -1f : 1f;
		float y = 0f;
		for (int r = 0; r < rows; ++r)
		{
			float x = 0f;
			for (int c = 0; c < cols; ++c)
			{
				int i = r * cols + c;
				if (i >= list.Count) break;
				Vector3 p = list[i].localPosition;
				list[i].localPosition = new Vector3(x + padding.x, sign * (y + padding.y), p.z);
				x += colW[c] + padding.x * 2f;
			}
			y += rowH[r] + padding.y * 2f;
		}
		if (onReposition != null) onReposition();
	}
}

public class UIScrollView : MonoBehaviour
{
	public delegate void OnDragNotification();
	public enum Movement { Horizontal, Vertical, Unrestricted, Custom }
	public enum DragEffect { None, Momentum, MomentumAndSpring }

	public Movement movement = Movement.Horizontal;
	public DragEffect dragEffect = DragEffect.MomentumAndSpring;
	public UIWidget.Pivot contentPivot = UIWidget.Pivot.TopLeft;
	public bool restrictWithinPanel = true;
	public bool disableDragIfFits = false;
	public float momentumAmount = 35f;
	public UIProgressBar horizontalScrollBar;
	public UIProgressBar verticalScrollBar;
	public OnDragNotification onDragStarted;
	public OnDragNotification onDragFinished;
	public OnDragNotification onStoppedMoving;

	[NonSerialized] bool mHomeSet;
	[NonSerialized] Vector3 mHome;
	[NonSerialized] bool mIgnoreCallbacks;
	[NonSerialized] bool mStarted;

	/// <summary>The panel that clips the content (on this object).</summary>
	public UIPanel panel { get { return GetComponent<UIPanel>(); } }

	public bool isDragging { get { return false; } }

	public bool canMoveHorizontally { get { return movement != Movement.Vertical; } }
	public bool canMoveVertically { get { return movement != Movement.Horizontal; } }

	void Home()
	{
		if (mHomeSet) return;
		UIPanel p = panel;
		// the place the view sits at when its clip offset is zero
		mHome = transform.localPosition + (p != null ? new Vector3(p.clipOffset.x, p.clipOffset.y, 0f) : Vector3.zero);
		mHomeSet = true;
	}

	/// <summary>As NGUI's: a panel that does not clip is made to constrain, so the view is its clip region (300 x 200 unless
	/// set), not the whole screen.</summary>
	protected virtual void Awake()
	{
		UIPanel p = panel;
		if (p != null && p.clipping == UIPanel.Clipping.None) p.clipping = UIPanel.Clipping.ConstrainButDontClip;
		Home();
	}

	void Start() { mStarted = true; HookScrollBars(); }

	/// <summary>Hooked again on each enable: a panel may have set its bars' handlers meanwhile.</summary>
	protected virtual void OnEnable() { if (mStarted) HookScrollBars(); }

	/// <summary>A scroll bar moved by the player moves the view to the share it reads.</summary>
	void HookScrollBars()
	{
		if (horizontalScrollBar != null) EventDelegate.Add(horizontalScrollBar.onChange, OnScrollBar);
		if (verticalScrollBar != null) EventDelegate.Add(verticalScrollBar.onChange, OnScrollBar);
	}

	public void OnScrollBar()
	{
		if (mIgnoreCallbacks) return;
		mIgnoreCallbacks = true;
		SetDragAmount(horizontalScrollBar != null ? horizontalScrollBar.value : 0f, verticalScrollBar != null ? verticalScrollBar.value : 0f, false);
		mIgnoreCallbacks = false;
	}

	/// <summary>Moves the view and its clip region the opposite way, so the content moves by that amount on screen.</summary>
	public virtual void MoveRelative(Vector3 relative)
	{
		Home();
		transform.localPosition = transform.localPosition + relative;
		UIPanel p = panel;
		if (p != null) p.clipOffset = new Vector2(p.clipOffset.x - relative.x, p.clipOffset.y - relative.y);
		UpdateScrollbars();
	}

	public void MoveAbsolute(Vector3 absolute)
	{
		MoveRelative(transform.InverseTransformPoint(absolute) - transform.InverseTransformPoint(Vector3.zero));
	}

	/// <summary>The visible rectangle (min, max) in the view's space: clip centre plus offset, by the view size.</summary>
	void ViewRect(UIPanel p, out Vector2 min, out Vector2 max)
	{
		Vector2 size = p.GetViewSize();
		float cx = p.clipCenter.x + p.clipOffset.x, cy = p.clipCenter.y + p.clipOffset.y;
		min = new Vector2(cx - size.x * 0.5f, cy - size.y * 0.5f);
		max = new Vector2(cx + size.x * 0.5f, cy + size.y * 0.5f);
	}

	/// <summary>How far the content is scrolled, 0..1 of the part that does not fit (x from the left, y from the top);
	/// without content, in views from the first place.</summary>
	Vector2 DragAmount()
	{
		Home();
		UIPanel p = panel;
		if (p == null) return Vector2.zero;
		Vector2 cMin, cMax, vMin, vMax;
		if (!GetContentBounds(out cMin, out cMax))
		{
			Vector2 view = p.GetViewSize();
			Vector3 d = mHome - transform.localPosition;
			return new Vector2(view.x > 0f ? d.x / view.x : 0f, view.y > 0f ? -d.y / view.y : 0f);
		}
		ViewRect(p, out vMin, out vMax);
		float rangeX = (cMax.x - cMin.x) - (vMax.x - vMin.x);
		float rangeY = (cMax.y - cMin.y) - (vMax.y - vMin.y);
		return new Vector2(rangeX > 0f ? (vMin.x - cMin.x) / rangeX : 0f, rangeY > 0f ? (cMax.y - vMax.y) / rangeY : 0f);
	}

	/// <summary>Scrolls to that share (0..1 each way) of the part of the content that does not fit.</summary>
	public virtual void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		Home();
		UIPanel p = panel;
		if (p == null) return;
		Vector2 cMin, cMax, vMin, vMax;
		Vector3 relative;
		if (!GetContentBounds(out cMin, out cMax))
		{
			Vector2 view = p.GetViewSize();
			Vector3 target = new Vector3(mHome.x - x * view.x, mHome.y + y * view.y, transform.localPosition.z);
			relative = target - transform.localPosition;
		}
		else
		{
			ViewRect(p, out vMin, out vMax);
			float rangeX = Math.Max(0f, (cMax.x - cMin.x) - (vMax.x - vMin.x));
			float rangeY = Math.Max(0f, (cMax.y - cMin.y) - (vMax.y - vMin.y));
			// the view's left edge goes to cMin.x + x * rangeX, its top to cMax.y - y * rangeY; the content moves the other way
			relative = new Vector3(vMin.x - (cMin.x + x * rangeX), vMax.y - (cMax.y - y * rangeY), 0f);
		}
		if (!canMoveHorizontally) relative.x = 0f;
		if (!canMoveVertically) relative.y = 0f;
		relative.z = 0f;
		MoveRelative(relative);
		if (updateScrollbars) UpdateScrollbars();
	}

	/// <summary>Rectangle (min x, min y, max x, max y) covered by the active widgets under the view, in its space;
	/// false when there are none.</summary>
	public bool GetContentBounds(out Vector2 min, out Vector2 max)
	{
		min = new Vector2(float.MaxValue, float.MaxValue);
		max = new Vector2(float.MinValue, float.MinValue);
		bool any = false;
		foreach (UIWidget w in GetComponentsInChildren<UIWidget>(false))
		{
			Vector2 po = w.pivotOffset;
			Vector3 s = w.transform.localScale;
			float sx = Math.Abs(s.x), sy = Math.Abs(s.y);
			Vector3 c = transform.InverseTransformPoint(w.transform.position);
			float left = c.x - po.x * w.width * sx, bottom = c.y - po.y * w.height * sy;
			min = new Vector2(Math.Min(min.x, left), Math.Min(min.y, bottom));
			max = new Vector2(Math.Max(max.x, left + w.width * sx), Math.Max(max.y, bottom + w.height * sy));
			any = true;
		}
		return any;
	}

	/// <summary>Back to the start of the content: the content's corner (or side) named by contentPivot is brought to
	/// the same corner of the view.</summary>
	[ContextMenu("Reset Clipping Position")]
	public void ResetPosition()
	{
		Home();
		UIPanel p = panel;
		Vector2 min, max;
		if (p == null || !GetContentBounds(out min, out max))
		{
			MoveRelative(mHome - transform.localPosition);
			return;
		}
		UIWidget.Pivot pv = contentPivot;
		float px = (pv == UIWidget.Pivot.TopLeft || pv == UIWidget.Pivot.Left || pv == UIWidget.Pivot.BottomLeft) ? 0f
			: (pv == UIWidget.Pivot.TopRight || pv == UIWidget.Pivot.Right || pv == UIWidget.Pivot.BottomRight) ? 1f : 0.5f;
		float py = (pv == UIWidget.Pivot.BottomLeft || pv == UIWidget.Pivot.Bottom || pv == UIWidget.Pivot.BottomRight) ? 0f
			: (pv == UIWidget.Pivot.TopLeft || pv == UIWidget.Pivot.Top || pv == UIWidget.Pivot.TopRight) ? 1f : 0.5f;
		Vector2 size = p.GetViewSize();
		float viewX = p.clipCenter.x + p.clipOffset.x + (px - 0.5f) * size.x;
		float viewY = p.clipCenter.y + p.clipOffset.y + (py - 0.5f) * size.y;
		float contentX = min.x + px * (max.x - min.x);
		float contentY = min.y + py * (max.y - min.y);
		Vector3 offset = new Vector3(canMoveHorizontally ? viewX - contentX : 0f, canMoveVertically ? viewY - contentY : 0f, 0f);
		MoveRelative(offset);
	}

	/// <summary>Shows where the view is on its scroll bars (without moving it again).</summary>
	public void UpdateScrollbars()
	{
		bool ignoring = mIgnoreCallbacks;
		mIgnoreCallbacks = true;
		UpdateScrollbars(true);
		mIgnoreCallbacks = ignoring;
	}

	public virtual void UpdateScrollbars(bool recalculateBounds)
	{
		Vector2 d = DragAmount();
		if (horizontalScrollBar != null && canMoveHorizontally) horizontalScrollBar.value = Math.Clamp(d.x, 0f, 1f);
		if (verticalScrollBar != null && canMoveVertically) verticalScrollBar.value = Math.Clamp(d.y, 0f, 1f);
	}

	public void UpdatePosition() { UpdateScrollbars(true); }

	/// <summary>Content bounds are not computed headless: the view stays where it was put.</summary>
	public bool RestrictWithinBounds(bool instant) { return false; }

	public void InvalidateBounds() { }
}

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);

	public float springStrength = 8f;
	public float nextPageThreshold = 0f;
	public OnCenterCallback onCenter;
	/// <summary>Runs once the view has arrived.</summary>
	public EventDelegate.Callback onFinished;

	[NonSerialized] GameObject mCenteredObject;

	public GameObject centeredObject { get { return mCenteredObject; } }

	protected virtual void OnEnable() { Recenter(); }

	/// <summary>The clipping panel the children are shown through: the scroll view's, else the nearest one above.</summary>
	UIPanel viewPanel
	{
		get
		{
			UIScrollView sv = NGUITools.FindInParents<UIScrollView>(gameObject);
			UIPanel p = sv != null ? sv.panel : null;
			return p != null ? p : NGUITools.FindInParents<UIPanel>(gameObject);
		}
	}

	/// <summary>Centre of the view, in the panel's space.</summary>
	static Vector3 ViewCentre(UIPanel p)
	{
		return new Vector3(p.clipCenter.x + p.clipOffset.x, p.clipCenter.y + p.clipOffset.y, 0f);
	}

	static Vector3 InViewSpace(UIPanel p, Transform t)
	{
		return p.transform.InverseTransformPoint(t.position);
	}

	/// <summary>Centres on the active child nearest the view's centre.</summary>
	[ContextMenu("Execute")]
	public void Recenter()
	{
		UIPanel p = viewPanel;
		if (p == null) return;
		Vector3 centre = ViewCentre(p);
		Transform best = null;
		float bestDist = float.MaxValue;
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform c = transform.GetChild(i);
			if (!c.gameObject.activeInHierarchy) continue;
			Vector3 d = InViewSpace(p, c) - centre;
			float dist = d.x * d.x + d.y * d.y;
			if (dist < bestDist)
			{
				bestDist = dist;
				best = c;
			}
		}
		if (best != null) CenterOn(best);
	}

	/// <summary>Moves the view (the panel's object, its clip region the other way) so the target sits at its centre,
	/// then tells onCenter and onFinished.</summary>
	public void CenterOn(Transform target)
	{
		UIPanel p = viewPanel;
		if (p == null || target == null) return;
		UIScrollView sv = p.GetComponent<UIScrollView>();
		Vector3 offset = ViewCentre(p) - InViewSpace(p, target);
		offset.z = 0f;
		if (sv != null)
		{
			if (!sv.canMoveHorizontally) offset.x = 0f;
			if (!sv.canMoveVertically) offset.y = 0f;
			sv.MoveRelative(offset);
		}
		else
		{
			p.transform.localPosition = p.transform.localPosition + offset;
			p.clipOffset = new Vector2(p.clipOffset.x - offset.x, p.clipOffset.y - offset.y);
		}
		mCenteredObject = target.gameObject;
		if (onCenter != null) onCenter(mCenteredObject);
		if (onFinished != null) onFinished();
	}
}
