/*
 * Shows a fixed six-horse information panel from the player's DerbyData: each horse's name, five
 * rated attributes as colored level text, and up to seven past results. Show activates the object,
 * then walks horse numbers 1 to 6, writing name and detail labels by zero-based order, and fills
 * the record labels in a separate pass. Every value is read from PlayerData at call time, so
 * calling Show again refreshes the panel.
 */
using System;
using System.Collections.Generic;
using Game.Project;
using Game.Project.Player;
using UnityEngine;

public class UiDerbyHorseInfo : MonoBehaviour
{
    #region serialized members

    [SerializeField]
    private UILabel[] _nameLabels;
    [SerializeField]
    private UILabel[] _detailLabels;
    [SerializeField]
    private UILabel[] _recordLabels;
    #endregion

    #region private members
    /// <summary>
    /// Indexed by level - 1, in parallel with LevelString, so levels 1 to 3 each get one color; any
    /// other level value throws on lookup.
    /// </summary>
    private Color[] DetailColor = new Color[] { new Color(0f,148f/255f, 253f/255f),
                                                new Color(253f/255f, 93f/255f,133f/255f),
                                                new Color(69f/255f,146f/255f,0f),
                                                };
    private string[] LevelString = new string[]{    "Weak",
                                                    "Normal",
                                                    "Good",
                                                };
    #endregion


    #region public method
    public void Show()
    {
        this.gameObject.SetActive(true);

        // Horse numbers are 1-based and label slots 0-based: slot i shows horse i + 1, so the name
        // labels need six entries and the detail labels thirty.
        for (int i = 0; i < 6; ++i)
        {
            int horseNumber = i + 1;
            SetHorseName(i, horseNumber);
            SetHorseDetail(i, horseNumber);
        }
        SetRecord();
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }
    #endregion

    #region private method
    private void SetHorseName(int order, int horseNumber)
    {
        if (_nameLabels[order] != null)
        {
            if (PlayerData.Instance.GetPlatformGameData<DerbyData>().horseInfoData.horseNumber2horseDesignData.ContainsKey(horseNumber))
            {
                _nameLabels[order].text = PlayerData.Instance.GetPlatformGameData<DerbyData>().horseInfoData.horseNumber2horseDesignData[horseNumber].namech;
            }
            else
            {
                _nameLabels[order].text = string.Empty;
            }
        }
    }

    private void SetHorseDetail(int ord, int horseNumber)
    {
        // Replaces the initializer's English texts with DefString lookups on every call, before
        // any index is read; the level-to-text order follows the IDs as listed here.
        LevelString = new string[]{
                        Game.Common.DefString.GetString(3615),
                        Game.Common.DefString.GetString(3614),
                        Game.Common.DefString.GetString(3613)
                        };

        // Each horse owns five consecutive detail labels: order 2 (horse 3) writes slots 10 to 14,
        // in the order speed, startrun, sprint, curve, breakout.
        int index = ord * 5;
        bool contain = PlayerData.Instance.GetPlatformGameData<DerbyData>().horseInfoData.horseNumber2horseDesignData.ContainsKey(horseNumber);//原地起跑
        // A horse missing from the design data falls back to level 1, so it shows the first text
        // and color rather than blanks.
        int level = contain ? PlayerData.Instance.GetPlatformGameData<DerbyData>().horseInfoData.horseNumber2horseDesignData[horseNumber].speed : 1;
        _detailLabels[index].text = LevelString[level - 1];
        _detailLabels[index].color = DetailColor[level - 1];

        level = contain ? PlayerData.Instance.GetPlatformGameData<DerbyData>().horseInfoData.horseNumber2horseDesignData[horseNumber].startrun : 1;//行進間起跑
        _detailLabels[index + 1].text = LevelString[level - 1];
        _detailLabels[index + 1].color = DetailColor[level - 1];

        level = contain ? PlayerData.Instance.GetPlatformGameData<DerbyData>().horseInfoData.horseNumber2horseDesignData[horseNumber].sprint : 1;//衝刺
        _detailLabels[index + 2].text = LevelString[level - 1];
        _detailLabels[index + 2].color = DetailColor[level - 1];

        level = contain ? PlayerData.Instance.GetPlatformGameData<DerbyData>().horseInfoData.horseNumber2horseDesignData[horseNumber].curve : 1;//過彎
        _detailLabels[index + 3].text = LevelString[level - 1];
        _detailLabels[index + 3].color = DetailColor[level - 1];

        level = contain ? PlayerData.Instance.GetPlatformGameData<DerbyData>().horseInfoData.horseNumber2horseDesignData[horseNumber].breakout : 1;//突進
        _detailLabels[index + 4].text = LevelString[level - 1];
        _detailLabels[index + 4].color = DetailColor[level - 1];
    }

    private void SetRecord()
    {
        for (int i = 0; i < 6; ++i)
        {
            int horseNumber = i + 1;
            bool contain = PlayerData.Instance.GetPlatformGameData<DerbyData>().horseInfoData.horseNumber2RaceRecord.ContainsKey(horseNumber);

            List<int> record = contain ? PlayerData.Instance.GetPlatformGameData<DerbyData>().horseInfoData.horseNumber2RaceRecord[horseNumber] : new List<int>();
            _recordLabels[i].text = string.Empty;
            if (record == null || record.Count == 0)
                continue;

            int hasSetCount = 0;

            // Walks the list from its end, so the last entry is written first; [3, 1, 5] yields
            // "5-1-3", and at most the seven last entries are shown.
            for (int j = record.Count - 1; j >= 0; --j)
            {
                // The first value is written bare and later ones get a leading dash, which relies
                // on the label having been cleared above.
                if (_recordLabels[i].text.Equals(string.Empty))
                {
                    _recordLabels[i].text = record[j].ToString();
                }
                else
                    _recordLabels[i].text += string.Format("-{0}", record[j]);

                ++hasSetCount;
                if (hasSetCount >= 7)
                    break;
            }
        }

    }

    #endregion
}
