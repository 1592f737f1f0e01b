/*
 * Builds a summary from the current bet odds: the three single-horse bets and three two-horse
 * combinations with the lowest odds, each with horse number sprites, odds text and horse names.
 * Show activates the object, then SetAlone and SetDouble each read BetKey2Odds from PlayerData,
 * default absent keys to zero, sort ascending and write the first three results into the
 * serialized arrays by row index. Horse names come from horseNumber2horseDesignData; a horse
 * without design data gets an empty name.
 */
using System;
using System.Collections.Generic;
using Game.Project;
using Game.Project.Player;
using UnityEngine;
public class UiDerbyHotInfo : MonoBehaviour
{
    #region serialized members

    /// <summary>
    /// Row arrays for single-horse bets; each needs at least three entries, one per displayed row,
    /// index-aligned across the four arrays.
    /// </summary>
    [SerializeField]
    private UILabel[] _aloneHorseNameLabels;
    [SerializeField]
    private UILabel[] _aloneOddLabels;
    [SerializeField]
    private UILabel[] _aloneStarLabels;
    [SerializeField]
    private UISprite[] _aloneHorseNumberSprites;

    /// <summary>
    /// Row arrays for pair bets, again three rows; "top" and "down" hold the first and second horse
    /// of the pair key.
    /// </summary>
    [SerializeField]
    private UILabel[] _doubleTopHorseNameLabels;
    [SerializeField]
    private UILabel[] _doubleDownHorseNameLabels;
    [SerializeField]
    private UILabel[] _doubleOddLabels;
    [SerializeField]
    private UILabel[] _doubleStarLabels;
    [SerializeField]
    private UISprite[] _doubleTopHorseNumberSprites;
    [SerializeField]
    private UISprite[] _doubleDownHorseNumberSprites;
    #endregion

    #region public method
    public void Show()
    {
        this.gameObject.SetActive(true);
        SetAlone();
        SetDouble();
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }
    #endregion

    #region private method
    private void SetAlone()
    {
        Dictionary<string, float> betKey2OddsDic = PlayerData.Instance.GetPlatformGameData<DerbyData>().BetData.BetKey2Odds;

        // Every horse 1 to 6 gets an entry even without odds, so the sort always has six keys and
        // three rows can always be filled; missing odds become 0 and therefore sort to the front.
        Dictionary<string, float> aloneBetkey2OddsDic = new Dictionary<string, float>();
        for (int one = 1; one <= 6; one++)
        {
            string single = one.ToString();
            float odds = betKey2OddsDic.ContainsKey(single) ? betKey2OddsDic[single] : 0f;
            aloneBetkey2OddsDic.Add(single, odds);
        }
        List<string> Key = new List<string>(aloneBetkey2OddsDic.Keys);
        // Ascending by odds: odds of 3.2 for "1" and 1.8 for "2" put horse 2 before horse 1.
        // List.Sort is not stable, so rows with equal odds may come in any order.
        Key.Sort((x, y) =>
        {
            return aloneBetkey2OddsDic[x].CompareTo(aloneBetkey2OddsDic[y]);
        });
        for (int i = 0; i < 3; i++)
        {
            int horseNumber = Convert.ToInt32(Key[i]);

            _aloneHorseNumberSprites[i].spriteName = string.Format("number_{0}", horseNumber);
            // F2 always prints two decimals, so 1.8 shows as "1.80".
            _aloneOddLabels[i].text = aloneBetkey2OddsDic[Key[i]].ToString("F2");

            SetHorseName(_aloneHorseNameLabels[i], horseNumber);
            SetStarLevel(_aloneStarLabels[i], horseNumber);
        }
    }

    private void SetDouble()
    {
        Dictionary<string, float> betKey2OddsDic = PlayerData.Instance.GetPlatformGameData<DerbyData>().BetData.BetKey2Odds;

        List<KeyValuePair<string, float>> doubleBetKey2OddsDic = new List<KeyValuePair<string, float>>();

        // The inner loop starts at one + 1, so each unordered pair appears once with the smaller
        // number first: 15 keys, from (1,2) to (5,6).
        for (int one = 1; one <= 6; one++)
        {
            for (int two = one + 1; two <= 6; two++)
            {
                string key = DerbyData.CombineKey(one, two);
                float odds = betKey2OddsDic.ContainsKey(key) ? betKey2OddsDic[key] : 0f;
                doubleBetKey2OddsDic.Add(new KeyValuePair<string, float>(key, odds));
            }
        }

        doubleBetKey2OddsDic.Sort((x, y) =>
        {
            return x.Value.CompareTo(y.Value);
        });

        for (int i = 0; i < 3; i++)
        {
            // The first part of the split key becomes the top row horse and the second part the
            // bottom row horse; Convert.ToInt32 throws if a part is not a number.
            string[] blah = DerbyData.SplitBetKey(doubleBetKey2OddsDic[i].Key);
            int topHorseNumber = Convert.ToInt32(blah[0]);
            int downHorseNumber = Convert.ToInt32(blah[1]);

            _doubleTopHorseNumberSprites[i].spriteName = string.Format("number_{0}", topHorseNumber);
            _doubleDownHorseNumberSprites[i].spriteName = string.Format("number_{0}", downHorseNumber);
            _doubleOddLabels[i].text = doubleBetKey2OddsDic[i].Value.ToString("F2");

            SetHorseName(_doubleTopHorseNameLabels[i], topHorseNumber);
            SetHorseName(_doubleDownHorseNameLabels[i], downHorseNumber);
            SetStarLevel(_doubleStarLabels[i], topHorseNumber, downHorseNumber);
        }

    }

    /// <summary>
    /// Shared by both sections; a null label is skipped, and a horse without design data clears the
    /// label instead of keeping its old text.
    /// </summary>
    private void SetHorseName(UILabel label, int horseNumber)
    {
        if (label != null)
        {
            if (PlayerData.Instance.GetPlatformGameData<DerbyData>().horseInfoData.horseNumber2horseDesignData.ContainsKey(horseNumber))
            {
                label.text = PlayerData.Instance.GetPlatformGameData<DerbyData>().horseInfoData.horseNumber2horseDesignData[horseNumber].namech;
            }
            else
            {
                label.text = string.Empty;
            }
        }
    }

    /// <summary>
    /// Returns without doing anything when the horse has no design data or the label is null.
    /// </summary>
    private void SetStarLevel(UILabel label, int horseNumber)
    {
        int level = 0;
        if (!PlayerData.Instance.GetPlatformGameData<DerbyData>().horseInfoData.horseNumber2horseDesignData.ContainsKey(horseNumber) ||
        label == null)
            return;
        level += PlayerData.Instance.GetPlatformGameData<DerbyData>().horseInfoData.horseNumber2horseDesignData[horseNumber].curve;
        level += PlayerData.Instance.GetPlatformGameData<DerbyData>().horseInfoData.horseNumber2horseDesignData[horseNumber].startrun;
        level += PlayerData.Instance.GetPlatformGameData<DerbyData>().horseInfoData.horseNumber2horseDesignData[horseNumber].breakout;
        level += PlayerData.Instance.GetPlatformGameData<DerbyData>().horseInfoData.horseNumber2horseDesignData[horseNumber].speed;
        level += PlayerData.Instance.GetPlatformGameData<DerbyData>().horseInfoData.horseNumber2horseDesignData[horseNumber].sprint;
    }

    /// <summary>
    /// Pair version: returns early unless both horses have design data and the label is set.
    /// </summary>
    private void SetStarLevel(UILabel label, int topHorseNumber, int downHorseNumber)
    {
        int level = 0;
        if (!PlayerData.Instance.GetPlatformGameData<DerbyData>().horseInfoData.horseNumber2horseDesignData.ContainsKey(topHorseNumber) ||
        !PlayerData.Instance.GetPlatformGameData<DerbyData>().horseInfoData.horseNumber2horseDesignData.ContainsKey(downHorseNumber) ||
        label == null)
            return;
        level += PlayerData.Instance.GetPlatformGameData<DerbyData>().horseInfoData.horseNumber2horseDesignData[topHorseNumber].curve;
        level += PlayerData.Instance.GetPlatformGameData<DerbyData>().horseInfoData.horseNumber2horseDesignData[topHorseNumber].startrun;
        level += PlayerData.Instance.GetPlatformGameData<DerbyData>().horseInfoData.horseNumber2horseDesignData[topHorseNumber].breakout;
        level += PlayerData.Instance.GetPlatformGameData<DerbyData>().horseInfoData.horseNumber2horseDesignData[topHorseNumber].speed;
        level += PlayerData.Instance.GetPlatformGameData<DerbyData>().horseInfoData.horseNumber2horseDesignData[topHorseNumber].sprint;

        level += PlayerData.Instance.GetPlatformGameData<DerbyData>().horseInfoData.horseNumber2horseDesignData[downHorseNumber].curve;
        level += PlayerData.Instance.GetPlatformGameData<DerbyData>().horseInfoData.horseNumber2horseDesignData[downHorseNumber].startrun;
        level += PlayerData.Instance.GetPlatformGameData<DerbyData>().horseInfoData.horseNumber2horseDesignData[downHorseNumber].breakout;
        level += PlayerData.Instance.GetPlatformGameData<DerbyData>().horseInfoData.horseNumber2horseDesignData[downHorseNumber].speed;
        level += PlayerData.Instance.GetPlatformGameData<DerbyData>().horseInfoData.horseNumber2horseDesignData[downHorseNumber].sprint;
    }
    #endregion
}
