using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A one-line grid of pooled UICustomScrollViewItem rows inside a UICustomScrollView. Reposition
/// lays the rows out and numbers them 0, 1, 2... (their Index). When the view moves, a row that
/// has fallen a whole pool length behind the view is offered the entry on the other side through
/// onDragChangeItem(entry, row); if that answers true (the entry exists and the row now shows it)
/// the row moves there and takes that Index, otherwise it stays, which ends the list.
/// </summary>
public class UICustomGrid : UIGrid
{
    public delegate bool OnDragChangeItem(int index, UICustomScrollViewItem item);

    public OnDragChangeItem onDragChangeItem;

    private bool _laidOut;
    private Vector3 _slotZero;

    private Vector3 Step
    {
        get { return arrangement == Arrangement.Horizontal ? new Vector3(cellWidth, 0f, 0f) : new Vector3(0f, -cellHeight, 0f); }
    }

    public override void Reposition()
    {
        base.Reposition();
        List<UICustomScrollViewItem> items = Items();
        _laidOut = items.Count > 0;
        if (_laidOut)
        {
            _slotZero = items[0].transform.localPosition;
        }
        for (int i = 0; i < items.Count; i++)
        {
            items[i].Index = i;
        }
    }

    /// <summary>Moves the rows that left the view to the entries coming into it (see the class).</summary>
    public void Recycle()
    {
        UIScrollView view = NGUITools.FindInParents<UIScrollView>(gameObject);
        UIPanel panel = view != null ? view.panel : null;
        List<UICustomScrollViewItem> items = Items();
        int n = items.Count;
        float step = arrangement == Arrangement.Horizontal ? cellWidth : cellHeight;
        if (!_laidOut || panel == null || n == 0 || step <= 0f || maxPerLine > 0)
        {
            return;
        }
        // middle of the view in this grid's space, and the slot standing there
        Vector3 gridAt = view.transform.InverseTransformPoint(transform.position);
        Vector2 middle = panel.clipCenter + panel.clipOffset;
        Vector3 local = new Vector3(middle.x - gridAt.x, middle.y - gridAt.y, 0f) - _slotZero;
        float along = arrangement == Arrangement.Horizontal ? local.x : -local.y;
        int first = Mathf.RoundToInt(along / step - (n - 1) * 0.5f);
        for (int i = 0; i < n; i++)
        {
            UICustomScrollViewItem item = items[i];
            int slot = item.Index;
            if (slot < first)
            {
                slot += n * ((first - slot + n - 1) / n);
            }
            else if (slot >= first + n)
            {
                slot -= n * ((slot - first) / n);
            }
            if (slot == item.Index)
            {
                continue;
            }
            if (onDragChangeItem != null && !onDragChangeItem(slot, item))
            {
                continue;
            }
            item.Index = slot;
            float z = item.transform.localPosition.z;
            Vector3 at = _slotZero + Step * slot;
            item.transform.localPosition = new Vector3(at.x, at.y, z);
        }
    }

    /// <summary>The rows that take part in the layout, in their order.</summary>
    private List<UICustomScrollViewItem> Items()
    {
        List<UICustomScrollViewItem> items = new List<UICustomScrollViewItem>();
        List<Transform> children = GetChildList();
        for (int i = 0; i < children.Count; i++)
        {
            UICustomScrollViewItem item = children[i].GetComponent<UICustomScrollViewItem>();
            if (item != null)
            {
                items.Add(item);
            }
        }
        return items;
    }
}
