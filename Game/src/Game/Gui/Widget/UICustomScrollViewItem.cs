using UnityEngine;

/// <summary>
/// One pooled row of a UICustomGrid. Index is the list entry the row shows now: set by the grid
/// when it lays the rows out (0, 1, 2... in order) and changed when a drag reuses the row for
/// another entry.
/// </summary>
public class UICustomScrollViewItem : MonoBehaviour
{
    public int Index { get; set; }
}
