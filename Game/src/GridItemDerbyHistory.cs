/*
 * Fills one row of a derby race-history list from the player's derby data: the row's position, one
 * race's recorded result sequence, and its win and quinella odds. Refresh is the entry point, and
 * each setter looks up the shared PlayerData singleton by race number and writes one label.
 */
using UnityEngine;
using Game.Core.Common;
using Game.Project;
using Game.Project.Player;
using System.Collections.Generic;

public class GridItemDerbyHistory : MonoBehaviour
{
    [SerializeField]
    private UISprite _modeSprite;
    [SerializeField]
    private UILabel _orderLabel;
    [SerializeField]
    private UILabel _resultLabel;
    [SerializeField]
    private UILabel _winLabel;
    [SerializeField]
    private UILabel _quinellaLabel;

    /// <summary>
    /// idx is zero-based, so the order label shows idx + 1, for example "1" for idx 0.
    /// </summary>
    public void Refresh(int idx, int raceNumber)
    {
        SetModeSprite();
        SetOrderLabel(idx + 1);
        SetResultLabel(raceNumber);
        SetWinLabel(raceNumber);
        SetQuinellaLabel(raceNumber);
    }

    private void SetModeSprite()
    {
        // The mode sprite is hidden on every refresh.
        _modeSprite.gameObject.SetActive(false);
    }

    private void SetOrderLabel(int order)
    {
        _orderLabel.text = order.ToString();
    }

    private void SetResultLabel(int raceNumber)
    {
        List<int> resultList = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().horseInfoData.raceNumber2RaceRecord[raceNumber];
        string resultString = string.Empty;
        // Joins the entries with hyphens, so [3, 1, 5] becomes "3-1-5", and an empty list leaves
        // the label blank.
        for (int i = 0; i < resultList.Count; i++)
        {
            if (resultString.Equals(string.Empty))
            {
                resultString = resultList[i].ToString();
            }
            else
            {
                resultString += string.Format("-{0}",resultList[i]);
            }
        }
        _resultLabel.text = resultString;
    }

    private void SetWinLabel(int raceNumber)
    {
        var contain = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().horseInfoData.raceNumber2FirstwinOdd.ContainsKey(raceNumber);
        // A race with no win odds shows "0", and otherwise the odds show with two decimals, so 2.5
        // shows "2.50".
        _winLabel.text = contain ? SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().horseInfoData.raceNumber2FirstwinOdd[raceNumber].ToString("F2") : "0";
    }

    private void SetQuinellaLabel(int raceNumber)
    {
        var contain = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().horseInfoData.raceNumber2DoublewinOdd.ContainsKey(raceNumber);
        // Uses the same rule as the win label, applied to the quinella odds.
        _quinellaLabel.text = contain ? SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().horseInfoData.raceNumber2DoublewinOdd[raceNumber].ToString("F2") : "0";
    }
}
