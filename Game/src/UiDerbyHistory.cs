/*
 * Fills a scroll view with one GridItemDerbyHistory per recorded race, highest race number first,
 * and toggles the panel's GameObject. Show rebuilds the list on every call before activating it.
 */
using System;
using System.Collections.Generic;
using Game.Project;
using UnityEngine;
using Game.Project.Player;

public class UiDerbyHistory : MonoBehaviour
{
    #region serialized members

    [SerializeField]
    private UjScrollView _scrollView;
    #endregion
    #region public method
    public void Show()
    {
        SetScrollView();
        this.gameObject.SetActive(true);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }
    #endregion

    #region private method
    private void SetScrollView()
    {
        if (_scrollView == null)
            return;

        List<int> raceNo = new List<int>(PlayerData.Instance.GetPlatformGameData<DerbyData>().horseInfoData.raceNumber2RaceRecord.Keys);
        // Sorts descending, so keys {3, 7, 5} become [7, 5, 3] and item 0 shows race 7.
        raceNo.Sort((x, y) => y.CompareTo(x));

        int count = raceNo.Count;
        _scrollView.Reposition();
        _scrollView.SetContent<GridItemDerbyHistory>(count, (obj, idx) =>
        {
            obj.Refresh(idx, raceNo[idx]);
        });
    }
    #endregion
}
