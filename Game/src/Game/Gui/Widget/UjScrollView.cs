using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A scroll view whose direct children are a pool of equal cells standing in a line (down when
/// the movement is vertical, else to the right), cellWidth or cellHeight apart. The list it shows
/// has its own length (SetContent): each cell stands in a slot, slot n shows item n, and when the
/// view moves, cells that fall far behind it are moved to the front and given the next slots, so
/// a few cells show any number of items. A cell whose slot has no item is turned off, unless the
/// view is looping, where slots run on past the end and start again at item 0.
/// The update callback fills a cell each time it is given an item.
/// </summary>
public class UjScrollView : UIScrollView
{
    public delegate void OnItemUpdate(GameObject item, int index);
    public delegate void OnItemUpdate<T>(T item, int index) where T : Component;

    public float cellWidth = 100f;
    public float cellHeight = 100f;
    public bool looping = false;
    /// <summary>Part of the content moved by Scroll(1), in cells.</summary>
    public float scrollWheelFactor = 0.25f;
    public UIWidget backgroundWidget;
    public UICenterOnChild centerOnChild;

    private readonly List<Transform> _cells = new List<Transform>();
    private readonly List<int> _slots = new List<int>();
    // cells this view turned off because their slot has no item (they stay in the pool)
    private readonly HashSet<Transform> _hiddenByView = new HashSet<Transform>();
    private int _count = -1;
    private OnItemUpdate _onItemUpdate;
    private Vector3 _startPosition;
    private Vector2 _startClipOffset;
    private bool _awake;
    private Vector3 _lastPosition;

    private bool Vertical { get { return movement == Movement.Vertical; } }

    private float Step { get { return Vertical ? cellHeight : cellWidth; } }

    /// <summary>Number of items: the SetContent count, or one per cell before any SetContent.</summary>
    private int ItemCount { get { return _count < 0 ? _cells.Count : _count; } }

    protected override void Awake()
    {
        base.Awake();
        _startPosition = transform.localPosition;
        UIPanel p = panel;
        _startClipOffset = p != null ? p.clipOffset : Vector2.zero;
        _awake = true;
        // the cells keep the places they were given until the view first lays them out
        CollectCells();
        AssignSlots(0, false);
    }

    /// <summary>Turned back on: cells turned on or off by others meanwhile join or leave the pool.</summary>
    protected override void OnEnable()
    {
        base.OnEnable();
        if (_awake && CollectCells())
        {
            AssignSlots(0, true);
            Wrap(true);
        }
    }

    void LateUpdate()
    {
        if (transform.localPosition != _lastPosition)
        {
            Wrap(false);
        }
    }

    /// <summary>Lays the cells out again in slots 0, 1, 2... from the start, and puts the view
    /// where its scroll bar points (the start when it has none or it reads 0). A given callback
    /// becomes the update callback and fills the cells at once.</summary>
    public void Reposition()
    {
        Reposition(null);
    }

    public void Reposition(OnItemUpdate onItemUpdate)
    {
        UIProgressBar bar = ScrollBar;
        float barValue = bar != null ? bar.value : 0f;
        CollectCells();
        Vector3 back = _startPosition - transform.localPosition;
        base.MoveRelative(back);
        UIPanel p = panel;
        if (p != null)
        {
            p.clipOffset = _startClipOffset;
        }
        AssignSlots(0, true);
        float to = barValue * ScrollRange();
        if (to > 0f)
        {
            base.MoveRelative(Vertical ? new Vector3(0f, to, 0f) : new Vector3(-to, 0f, 0f));
            Wrap(false);
        }
        _lastPosition = transform.localPosition;
        if (onItemUpdate != null)
        {
            _onItemUpdate = onItemUpdate;
            RefreshAll();
        }
    }

    /// <summary>Shows count items, filling each cell through onItemUpdate (null: cells are only
    /// shown or hidden). With resetIndex the cells are numbered again from slot 0 and then brought to
    /// where the view is now; without it they keep their slots.</summary>
    public void SetContent(int count, OnItemUpdate onItemUpdate, bool resetIndex = true)
    {
        _count = count < 0 ? 0 : count;
        _onItemUpdate = onItemUpdate;
        if (CollectCells() || resetIndex)
        {
            AssignSlots(0, true);
        }
        Wrap(true);
    }

    public void SetContent<T>(int count, OnItemUpdate<T> onItemUpdate, bool resetIndex = true) where T : Component
    {
        OnItemUpdate update = null;
        if (onItemUpdate != null)
        {
            update = (item, index) =>
            {
                T target = item.GetComponent<T>();
                if (target == null)
                {
                    target = item.GetComponentInChildren<T>(true);
                }
                if (target != null)
                {
                    onItemUpdate(target, index);
                }
            };
        }
        SetContent(count, update, resetIndex);
    }

    /// <summary>Scrolls by delta * scrollWheelFactor cells, as NGUI's Scroll turns: a positive delta
    /// brings earlier items into view on a vertical list, later items on a horizontal one. Without
    /// looping it stops at either end.</summary>
    public void Scroll(float delta)
    {
        if (!enabled || Step <= 0f)
        {
            return;
        }
        float move = (Vertical ? delta : -delta) * scrollWheelFactor * Step;
        if (!looping)
        {
            float scrolled = Scrolled();
            float target = Mathf.Clamp(scrolled - move, 0f, ScrollRange());
            move = scrolled - target;
        }
        MoveRelative(Vertical ? new Vector3(0f, -move, 0f) : new Vector3(move, 0f, 0f));
        if (centerOnChild != null && centerOnChild.enabled)
        {
            centerOnChild.Recenter();
        }
    }

    public override void MoveRelative(Vector3 relative)
    {
        base.MoveRelative(relative);
        Wrap(false);
    }

    /// <summary>Goes to that share (0 the start, 1 the end) of the whole list, as its scroll bar reads it.</summary>
    public override void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        float by = Mathf.Clamp01(Vertical ? y : x) * ScrollRange() - Scrolled();
        MoveRelative(Vertical ? new Vector3(0f, by, 0f) : new Vector3(-by, 0f, 0f));
        if (updateScrollbars)
        {
            UpdateScrollbars();
        }
    }

    /// <summary>The scroll bar reads how far the view is along the whole list: 0 at the start,
    /// 1 where the last item reaches the end of the view.</summary>
    public override void UpdateScrollbars(bool recalculateBounds)
    {
        UIProgressBar bar = ScrollBar;
        if (bar == null)
        {
            return;
        }
        float range = ScrollRange();
        bar.value = range > 0f ? Mathf.Clamp01(Scrolled() / range) : 0f;
    }

    private UIProgressBar ScrollBar { get { return Vertical ? verticalScrollBar : horizontalScrollBar; } }

    /// <summary>How far the view can move on from its start before the last item leaves its end.</summary>
    private float ScrollRange()
    {
        return Mathf.Max(0f, ItemCount * Step - ViewLength());
    }

    /// <summary>How far the content has moved on from its start, along the line of cells.</summary>
    private float Scrolled()
    {
        Vector3 moved = transform.localPosition - _startPosition;
        return Vertical ? moved.y : -moved.x;
    }

    /// <summary>Middle of the view along the line of cells, in the cells' space (slot n stands at
    /// n cells).</summary>
    private float ViewMiddle()
    {
        UIPanel p = panel;
        if (p == null)
        {
            return Scrolled() + (ViewLength() - Step) * 0.5f;
        }
        Vector2 middle = p.clipCenter + p.clipOffset;
        return Vertical ? -middle.y : middle.x;
    }

    private float ViewLength()
    {
        UIPanel p = panel;
        if (p == null)
        {
            return _cells.Count * Step;
        }
        Vector2 size = p.GetViewSize();
        return Vertical ? size.y : size.x;
    }

    /// <summary>Takes the children (not the background widget) as the pool: those on, and those
    /// this view turned off.
    /// Returns whether the pool changed.</summary>
    private bool CollectCells()
    {
        List<Transform> found = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (backgroundWidget != null && child == backgroundWidget.transform)
            {
                continue;
            }
            if (child.gameObject.activeSelf || _hiddenByView.Contains(child))
            {
                found.Add(child);
            }
        }
        bool same = found.Count == _cells.Count;
        for (int i = 0; same && i < found.Count; i++)
        {
            same = found[i] == _cells[i];
        }
        if (same)
        {
            return false;
        }
        _cells.Clear();
        _cells.AddRange(found);
        _hiddenByView.RemoveWhere(t => !_cells.Contains(t));
        return true;
    }

    /// <summary>Cells in slots first, first + 1, ... in child order, moved there when place.</summary>
    private void AssignSlots(int first, bool place)
    {
        _slots.Clear();
        for (int i = 0; i < _cells.Count; i++)
        {
            _slots.Add(first + i);
            if (place)
            {
                Place(i);
            }
        }
    }

    private void Place(int cell)
    {
        Transform t = _cells[cell];
        float at = _slots[cell] * Step;
        Vector3 p = t.localPosition;
        t.localPosition = Vertical ? new Vector3(p.x, -at, p.z) : new Vector3(at, p.y, p.z);
    }

    /// <summary>Moves the cells that are a whole pool length away from the view next to it, and
    /// fills the cells whose slot changed (all cells when refreshAll).</summary>
    private void Wrap(bool refreshAll)
    {
        _lastPosition = transform.localPosition;
        int n = _cells.Count;
        if (n == 0 || Step <= 0f)
        {
            return;
        }
        // first slot of the window the pool covers, centred on the middle of the view
        int first = Mathf.RoundToInt(ViewMiddle() / Step - (n - 1) * 0.5f);
        if (!looping)
        {
            first = Mathf.Clamp(first, 0, Mathf.Max(0, ItemCount - n));
        }
        for (int i = 0; i < n; i++)
        {
            int slot = _slots[i];
            if (slot < first)
            {
                slot += n * ((first - slot + n - 1) / n);
            }
            else if (slot >= first + n)
            {
                slot -= n * ((slot - first) / n);
            }
            bool moved = slot != _slots[i];
            if (moved)
            {
                _slots[i] = slot;
                Place(i);
            }
            if (moved || refreshAll)
            {
                Refresh(i);
            }
        }
    }

    private void RefreshAll()
    {
        for (int i = 0; i < _cells.Count; i++)
        {
            Refresh(i);
        }
    }

    /// <summary>Shows the cell with its slot's item, or turns it off when the slot has none.</summary>
    private void Refresh(int cell)
    {
        Transform t = _cells[cell];
        int count = ItemCount;
        int slot = _slots[cell];
        int index = looping && count > 0 ? ((slot % count) + count) % count : slot;
        if (index < 0 || index >= count)
        {
            if (t.gameObject.activeSelf)
            {
                _hiddenByView.Add(t);
                t.gameObject.SetActive(false);
            }
            return;
        }
        if (_hiddenByView.Remove(t))
        {
            t.gameObject.SetActive(true);
        }
        if (_onItemUpdate != null)
        {
            _onItemUpdate(t.gameObject, index);
        }
    }
}
