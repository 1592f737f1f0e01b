/*
 * Holds per-game play counters parsed from JSON objects of name-to-number pairs. StatisticsData
 * owns the dictionary and its decoding. Each sealed subclass only adds read-only properties that
 * look up one fixed key or derive a percentage from two of them. A property's key text has to
 * match the JSON name exactly, since Get does a plain dictionary lookup. Statistics creates one
 * block per game up front, so its four properties are never null.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Game.Project.Player
{
    /// <summary>
    /// A block of play statistics kept as name -> value; each named property reads its entry
    /// (0 when absent).
    /// </summary>
    public abstract class StatisticsData : IStatistics
    {
        /// <summary>
        /// Replaced, not cleared, by DecodeJsonData and by the Data setter, so a dictionary handed
        /// out earlier keeps its old entries.
        /// </summary>
        Dictionary<string, int> _data = new Dictionary<string, int>();

        public Dictionary<string, int> Data
        {
            get { return _data; }
            // A null assignment becomes an empty dictionary, which keeps Get from failing on a
            // null map.
            set { _data = value ?? new Dictionary<string, int>(); }
        }

        public void DecodeJsonData(string json)
        {
            // The old entries are dropped before parsing, so keys missing from the new JSON read 0
            // afterwards.
            _data = new Dictionary<string, int>();
            // An empty JSON array, which JObject.Parse would reject, reads as no entries.
            if (string.IsNullOrEmpty(json) || json == "[]")
            {
                return;
            }
            foreach (var pair in JObject.Parse(json))
            {
                // Strings, booleans, nulls and nested objects are skipped, so such a key reads 0.
                if (pair.Value.Type == JTokenType.Integer || pair.Value.Type == JTokenType.Float)
                {
                    // Convert.ToInt32 rounds a fraction to the nearest integer, with halves going
                    // to even: 7.6 gives 8, 6.5 gives 6 and 7.5 gives 8.
                    _data[pair.Key] = Convert.ToInt32((double)pair.Value);
                }
            }
        }

        protected int Get(string key)
        {
            int v;
            return _data.TryGetValue(key, out v) ? v : 0;
        }

        /// <summary>
        /// part of whole in percent, 0 when whole is 0.
        /// </summary>
        protected static int Percent(int part, int whole)
        {
            // Integer division truncates: Percent(2, 3) is 66 and Percent(1, 3) is 33, and a part
            // larger than the whole gives over 100.
            return whole <= 0 ? 0 : part * 100 / whole;
        }
    }

    public sealed class MjStatisticsData : StatisticsData
    {
        public int RoundTotal { get { return Get("RoundTotal"); } }
        public int WinRoundTotal { get { return Get("WinRoundTotal"); } }
        public int DrawRoundTotal { get { return Get("DrawRoundTotal"); } }
        public int LoseRoundTotal { get { return Get("LoseRoundTotal"); } }
        public int SelfPickCount { get { return Get("SelfPickCount"); } }
        /// <summary>
        /// Taken over wins, not rounds: with WinCount 5 and SelfPickCount 2 it is 40, and 0 when
        /// there are no wins.
        /// </summary>
        public int SelfPickPercent { get { return Percent(SelfPickCount, WinCount); } }
        public int DuckCount { get { return Get("DuckCount"); } }
        /// <summary>
        /// Taken over all rounds: RoundTotal 20 and DuckCount 3 give 15.
        /// </summary>
        public int DuckPercent { get { return Percent(DuckCount, RoundTotal); } }
        public int WinCount { get { return Get("WinCount"); } }
        public int WinPercent { get { return Percent(WinCount, RoundTotal); } }
        public int AllPickupsCount { get { return Get("AllPickupsCount"); } }
        public int AllPongsCount { get { return Get("AllPongsCount"); } }
        public int BigFourWindsCount { get { return Get("BigFourWindsCount"); } }
        public int BigThreeDragonsCount { get { return Get("BigThreeDragonsCount"); } }
        public int ConcealedHandCount { get { return Get("ConcealedHandCount"); } }
        public int EarthlyHandCount { get { return Get("EarthlyHandCount"); } }
        public int EarthlyWinCount { get { return Get("EarthlyWinCount"); } }
        public int EightBonusCount { get { return Get("EightBonusCount"); } }
        public int ExtraTileWinCount { get { return Get("ExtraTileWinCount"); } }
        public int FiveConcealedPongsCount { get { return Get("FiveConcealedPongsCount"); } }
        public int FourConcealedPongsCount { get { return Get("FourConcealedPongsCount"); } }
        public int HeavenlyHandCount { get { return Get("HeavenlyHandCount"); } }
        public int HeavenlyWinCount { get { return Get("HeavenlyWinCount"); } }
        public int HumanWinCount { get { return Get("HumanWinCount"); } }
        public int LastDrawnTileCount { get { return Get("LastDrawnTileCount"); } }
        public int MixOneSuitCount { get { return Get("MixOneSuitCount"); } }
        public int PureHonorsCount { get { return Get("PureHonorsCount"); } }
        public int PureSameCount { get { return Get("PureSameCount"); } }
        public int RobKongCount { get { return Get("RobKongCount"); } }
        /// <summary>
        /// The key is read with this spelling, so the JSON name must be spelled the same way.
        /// </summary>
        public int SevneBonusVSBonusCount { get { return Get("SevneBonusVSBonusCount"); } }
        public int SmallFourWindsCount { get { return Get("SmallFourWindsCount"); } }
        public int SmallThreeDragonsCount { get { return Get("SmallThreeDragonsCount"); } }
        public int ThreeConcealedPongsCount { get { return Get("ThreeConcealedPongsCount"); } }
    }

    public sealed class Slot1StatisticsData : StatisticsData
    {
        public int Spin { get { return Get("Spin"); } }
        public int BestGold { get { return Get("BestGold"); } }
        public int FreeSpin { get { return Get("FreeSpin"); } }
        public int Bonus1 { get { return Get("Bonus1"); } }
        public int Bonus2 { get { return Get("Bonus2"); } }
        public int Jp1 { get { return Get("Jp1"); } }
        public int Jp1BestGold { get { return Get("Jp1BestGold"); } }
        public int Jp2 { get { return Get("Jp2"); } }
        public int Jp2BestGold { get { return Get("Jp2BestGold"); } }
    }

    public sealed class Slot2StatisticsData : StatisticsData
    {
        /// <summary>
        /// Slot1 and Slot2 share names such as Spin and Jp1, but each block has its own dictionary,
        /// so their values never mix.
        /// </summary>
        public int Spin { get { return Get("Spin"); } }
        public int BestGold { get { return Get("BestGold"); } }
        public int Fruit { get { return Get("Fruit"); } }
        public int Jp1 { get { return Get("Jp1"); } }
        public int Jp1BestGold { get { return Get("Jp1BestGold"); } }
        public int Jp2 { get { return Get("Jp2"); } }
        public int Jp2BestGold { get { return Get("Jp2BestGold"); } }
        public int Cherry { get { return Get("Cherry"); } }
        public int Grape { get { return Get("Grape"); } }
        public int Mango { get { return Get("Mango"); } }
        public int Orange { get { return Get("Orange"); } }
        public int WaterMelon { get { return Get("WaterMelon"); } }
        public int Red7 { get { return Get("Red7"); } }
        public int Bar1 { get { return Get("Bar1"); } }
        public int Bar2 { get { return Get("Bar2"); } }
        public int Bar3 { get { return Get("Bar3"); } }
        public int AnyBar { get { return Get("AnyBar"); } }
    }

    public sealed class DerbyStatisticsData : StatisticsData
    {
        /// <summary>
        /// Round and Win are plain counts; no win rate is derived here, unlike in MjStatisticsData.
        /// </summary>
        public int Round { get { return Get("Round"); } }
        public int Win { get { return Get("Win"); } }
        public int BestGold { get { return Get("BestGold"); } }
        public int Jp { get { return Get("Jp"); } }
        public int Star { get { return Get("Star"); } }
        public int GodHorse { get { return Get("GodHorse"); } }
        public int DoubleLine { get { return Get("DoubleLine"); } }
        public int DoubleOdds { get { return Get("DoubleOdds"); } }
    }

    /// <summary>
    /// The player's play statistics per game, filled from the record JSON
    /// {"mj": {...}, "slot1": {...}, "slot2": {...}, "derby": {...}}.
    /// </summary>
    public class Statistics
    {
        public Statistics()
        {
            // All four blocks exist from construction and the setters are private, so callers may
            // read them without null checks; until data is decoded every counter reads 0.
            MjStatistics = new MjStatisticsData();
            Slot1Statistics = new Slot1StatisticsData();
            Slot2Statistics = new Slot2StatisticsData();
            DerbyStatistics = new DerbyStatisticsData();
        }

        public MjStatisticsData MjStatistics { get; private set; }
        public Slot1StatisticsData Slot1Statistics { get; private set; }
        public Slot2StatisticsData Slot2Statistics { get; private set; }
        public DerbyStatisticsData DerbyStatistics { get; private set; }
    }
}
