using UnityEngine;

/// <summary>
/// Scroll view over a UICustomGrid whose few pooled rows show a longer list. Its scroll range is
/// not measured from the rows (only the pool exists) but given by SetBoundsMinMax for the whole
/// list; SetDragAmount then goes to that share of the range (0 the start, 1 the end). Each move
/// lets the grids under it reuse the rows that left the view.
/// </summary>
public class UICustomScrollView : UIScrollView
{
    private bool _hasBounds;
    private Vector2 _contentSize;
    private Vector3 _home;

    private bool Vertical { get { return movement == Movement.Vertical; } }

    protected override void Awake()
    {
        base.Awake();
        UIPanel p = panel;
        // where the view sits when its clip offset is zero
        _home = transform.localPosition + (p != null ? new Vector3(p.clipOffset.x, p.clipOffset.y, 0f) : Vector3.zero);
    }

    /// <summary>Sets the scroll range for count entries of the grid: each entry is width x height,
    /// the entries follow one another at the grid's cell size along the scroll direction.</summary>
    public void SetBoundsMinMax(UICustomGrid grid, float width, float height, int count)
    {
        if (count < 0)
        {
            count = 0;
        }
        float stepX = grid != null ? grid.cellWidth : width;
        float stepY = grid != null ? grid.cellHeight : height;
        _contentSize = Vertical
            ? new Vector2(width, count > 0 ? (count - 1) * stepY + height : 0f)
            : new Vector2(count > 0 ? (count - 1) * stepX + width : 0f, height);
        _hasBounds = true;
    }

    public override void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        if (!_hasBounds)
        {
            base.SetDragAmount(x, y, updateScrollbars);
            return;
        }
        Vector2 range = Range();
        float rangeX = range.x;
        float rangeY = range.y;
        Vector3 at = transform.localPosition;
        Vector3 target = new Vector3(
            canMoveHorizontally ? _home.x - Mathf.Clamp01(x) * rangeX : at.x,
            canMoveVertically ? _home.y + Mathf.Clamp01(y) * rangeY : at.y,
            at.z);
        MoveRelative(target - at);
        if (updateScrollbars)
        {
            UpdateScrollbars();
        }
    }

    /// <summary>With bounds set, the scroll bars read the share of the range scrolled.</summary>
    public override void UpdateScrollbars(bool recalculateBounds)
    {
        if (!_hasBounds)
        {
            base.UpdateScrollbars(recalculateBounds);
            return;
        }
        Vector2 range = Range();
        Vector3 at = transform.localPosition;
        if (horizontalScrollBar != null && canMoveHorizontally)
        {
            horizontalScrollBar.value = range.x > 0f ? Mathf.Clamp01((_home.x - at.x) / range.x) : 0f;
        }
        if (verticalScrollBar != null && canMoveVertically)
        {
            verticalScrollBar.value = range.y > 0f ? Mathf.Clamp01((at.y - _home.y) / range.y) : 0f;
        }
    }

    /// <summary>How far the view can move each way: the list's size less the view's.</summary>
    private Vector2 Range()
    {
        UIPanel p = panel;
        Vector2 view = p != null ? p.GetViewSize() : Vector2.zero;
        return new Vector2(Mathf.Max(0f, _contentSize.x - view.x), Mathf.Max(0f, _contentSize.y - view.y));
    }

    public override void MoveRelative(Vector3 relative)
    {
        base.MoveRelative(relative);
        UICustomGrid[] grids = GetComponentsInChildren<UICustomGrid>();
        for (int i = 0; i < grids.Length; i++)
        {
            grids[i].Recycle();
        }
    }
}
