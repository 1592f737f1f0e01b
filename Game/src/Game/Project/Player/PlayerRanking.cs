/*
 * Caches ranking state on the client and turns server replies into events. OnReply is the entry
 * point: it parses the JSON, stores its parts through the Set methods, then raises an event on
 * Event whose id comes from RankingEvent.EventCode. The reply code is passed as the first
 * parameter, so listeners can tell success from failure. Game types number from 1 and index the
 * TypesByGame rows. A ranking type maps to a list of period uids, and per-uid dictionaries hold
 * details, lists, rank and scores. Nothing is ever removed, so stored data lasts as long as the
 * instance.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Game.Core.Common;
using Game.Core.Event;
using Game.Core.Form;
using Game.Form.Row;
using Game.Form.Table;
using Game.Gui.Panel;
using Game.Project.Data;
using Game.Project.Player.Ranking;

namespace Game.Project.Player
{
    /// <summary>
    /// Event object carrying a reply's values in paramsList; each EventCode member equals a
    /// RankingEventType value, so casting it to int gives the dispatch id.
    /// </summary>
    public class RankingEvent : EventBase
    {
        /// <summary>
        /// Ids the ranking replies are raised with (the RankingEventType values).
        /// </summary>
        public enum EventCode
        {
            ReplyGetRankingTop = RankingEventType.GET_RANKING_TOP_REPLY,
            ReplyGetRankingDataByGame = RankingEventType.GET_RANKING_DATA_BY_GAME_REPLY,
            ReplyGetRankData = RankingEventType.GET_RANK_DATA_REPLY,
            ReplyGetPopupData = RankingEventType.GET_POPUP_DATA_REPLY,
            ReplyGetPopupDataByUid = RankingEventType.GET_POPUP_DATA_BY_UID_REPLY,
        }

        /// <summary>
        /// Both constants equal EventCode.ReplyGetPopupData as int, so a listener on either gets
        /// the same events.
        /// </summary>
        public const int UPDATE_RANKING_POPUPDATA = RankingEventType.GET_POPUP_DATA_REPLY;
        public const int ReplyGetPopupData = RankingEventType.GET_POPUP_DATA_REPLY;

        public RankingEvent()
        {
        }

        public RankingEvent(params object[] list)
        {
            paramsList = list;
        }

        /// <summary>
        /// Null when built with the parameterless constructor; OnReply fills it with (code, json),
        /// (code, game) or (code, uid, json) depending on the reply.
        /// </summary>
        public object[] paramsList { get; private set; }
    }

    /// <summary>
    /// The rankings the player has seen: ranking periods per ranking type, the lists of each
    /// period, the player's own rank and score in them and the current leader of each type. Filled
    /// from RankingClientCmd replies (RankingRpcCmd, JSON).
    /// </summary>
    public class PlayerRanking
    {
        public static class ReplyEventKey
        {
            public const int GetRankingTop = RankingEventType.GET_RANKING_TOP_REPLY;
            public const int GetRankingDataByGame = RankingEventType.GET_RANKING_DATA_BY_GAME_REPLY;
            public const int GetRankDataByGame = RankingEventType.GET_RANK_DATA_REPLY;
            public const int GetPopupData = RankingEventType.GET_POPUP_DATA_REPLY;
            public const int GetPopupDataByUid = RankingEventType.GET_POPUP_DATA_BY_UID_REPLY;
        }

        public static class RankingRpcType
        {
            public const int RankingDataByGame = RankingEventType.GET_RANKING_DATA_BY_GAME_REPLY;
        }

        /// <summary>
        /// The game whose rankings are shown (RankingGameType).
        /// </summary>
        public static int Game { get; set; }

        /// <summary>
        /// The ranking view shown.
        /// </summary>
        public static PanelRanking.RankingObj NowRankingObj { get; set; }

        public static int NowRankingObjInt
        {
            // Casts without a range check, so any int is accepted as a view.
            get { return (int)NowRankingObj; }
            set { NowRankingObj = (PanelRanking.RankingObj)value; }
        }

        /// <summary>
        /// Row i lists the ranking types of game type i + 1, in tab order; the row count is the
        /// number of games, and every by-game lookup indexes through it.
        /// </summary>
        static readonly int[][] TypesByGame = new int[][]
        {
            new int[] { RankingType.MJ_WIN, RankingType.MJ_SELF_PICK, RankingType.MJ_GOLD },
            new int[] { RankingType.SLOT1_GOLD, RankingType.SLOT1_BET, RankingType.SLOT1_BONUS },
            new int[] { RankingType.SLOT2_GOLD, RankingType.SLOT2_BET, RankingType.SLOT2_FRUIT },
            new int[] { RankingType.DERBY_WIN, RankingType.DERBY_GOLD, RankingType.DERBY_SPECIAL },
        };

        readonly Dictionary<int, List<string>> _history = new Dictionary<int, List<string>>();
        readonly Dictionary<string, RankingData> _rankingData = new Dictionary<string, RankingData>();
        readonly Dictionary<int, int> _latestIdByType = new Dictionary<int, int>();
        /// <summary>
        /// Uid to its fetched list; the presence of a key, even with an empty list, marks the uid
        /// as fetched.
        /// </summary>
        readonly Dictionary<string, List<PlayerRedisData>> _rankData = new Dictionary<string, List<PlayerRedisData>>();
        readonly Dictionary<string, int> _rank = new Dictionary<string, int>();
        readonly Dictionary<string, long> _score = new Dictionary<string, long>();
        readonly Dictionary<string, long> _nextScore = new Dictionary<string, long>();
        Dictionary<int, PlayerRedisData> _top = new Dictionary<int, PlayerRedisData>();
        bool _remind;

        public PlayerRanking()
        {
            Event = new EventDispatcher<RankingEvent>();
        }

        public EventDispatcher<RankingEvent> Event { get; private set; }

        #region by game

        public int GetGameTypeCount()
        {
            return TypesByGame.Length;
        }

        public int GetGameTypeByIndex(int index)
        {
            // Index 1 gives game type 2; any index outside 0..count-1 falls back to
            // RankingGameType.MJ rather than failing.
            return index >= 0 && index < TypesByGame.Length ? index + 1 : RankingGameType.MJ;
        }

        public List<int> GetRankingTypesByGame(int game)
        {
            // Returns a fresh copy, so callers may change it; game 2 gives the three SLOT1 types,
            // and 0 or 5 gives an empty list.
            return game >= 1 && game <= TypesByGame.Length ? new List<int>(TypesByGame[game - 1]) : new List<int>();
        }

        /// <summary>
        /// The ranking type on a game's tab, 0 when there is none.
        /// </summary>
        public int GetRankingTypeByGame(int game, int tab)
        {
            var types = GetRankingTypesByGame(game);
            // Tab 0 of game 1 is MJ_WIN; a tab past the row's end, or a game out of range, gives
            // 0.
            return tab >= 0 && tab < types.Count ? types[tab] : 0;
        }

        public int GetFirstRankingTypeByGame(int game)
        {
            return GetRankingTypeByGame(game, 0);
        }

        public int GetGameTypeByRankingType(int rankingType)
        {
            // Linear search over all rows; the first game whose row contains the type wins, and an
            // unknown type gives 0.
            for (int i = 0; i < TypesByGame.Length; i++)
            {
                if (Array.IndexOf(TypesByGame[i], rankingType) >= 0)
                {
                    return i + 1;
                }
            }
            return 0;
        }

        /// <summary>
        /// The string ids naming a game's ranking tabs (the design table's name of each type).
        /// </summary>
        public List<int> GetRankingNameIdByGame(int game)
        {
            var ids = new List<int>();
            var table = SingletonBase<DesignTableManager>.Instance.GetDesignTable<RankingDesignTable>();
            foreach (int type in GetRankingTypesByGame(game))
            {
                int nameId = 0;
                // Every id of the design table is scanned for each type, and the first row of that
                // type whose name parses as an int supplies the id. TryParse leaves nameId at 0 on
                // failure, so a type with no such row adds 0, keeping the list parallel to the
                // tabs.
                foreach (int id in table.GetAllID())
                {
                    RankingDesignData row = table.GetDesignData(id);
                    if (row != null && row.type == type && int.TryParse(row.name, out nameId))
                    {
                        break;
                    }
                }
                ids.Add(nameId);
            }
            return ids;
        }

        #endregion

        public int GetIndexByGameType(int gameType)
        {
            // Inverse of GetGameTypeByIndex: game type 3 gives index 2, and out of range gives 0.
            return gameType >= 1 && gameType <= TypesByGame.Length ? gameType - 1 : 0;
        }

        /// <summary>
        /// Name of the tab icon of a game's rankings.
        /// </summary>
        public string GetIconNameByGameType(int gameType)
        {
            switch (gameType)
            {
                case RankingGameType.MJ: return "ranking_icon_mj";
                case RankingGameType.SLOT1: return "ranking_icon_slot1";
                case RankingGameType.SLOT2: return "ranking_icon_slot2";
                case RankingGameType.DERBY: return "ranking_icon_derby";
                default: return string.Empty;
            }
        }

        #region by ranking period

        /// <summary>
        /// The periods (ranking uids, oldest first) of a ranking type.
        /// </summary>
        public void SetRankingHistory(int rankingType, List<string> rankingUids)
        {
            // The given list is kept as is, not copied, and null is stored as an empty list.
            _history[rankingType] = rankingUids ?? new List<string>();
        }

        List<string> History(int rankingType)
        {
            List<string> list;
            // A missing type yields a new empty list that is not stored, so adding to it changes
            // nothing.
            return _history.TryGetValue(rankingType, out list) ? list : new List<string>();
        }

        public int GetRankingCountByRankingType(int rankingType)
        {
            return History(rankingType).Count;
        }

        /// <summary>
        /// A period of a ranking type by its place in the history, empty when there is none.
        /// </summary>
        public string GetRankingUidFromHistory(int rankingType, int index)
        {
            var list = History(rankingType);
            return index >= 0 && index < list.Count ? list[index] : string.Empty;
        }

        public string GetLatestRankingUid(int rankingType)
        {
            var list = History(rankingType);
            // The last uid is the newest only because OnReply sorts periods by StartTime before
            // storing; an empty history gives an empty uid.
            return list.Count == 0 ? string.Empty : list[list.Count - 1];
        }

        /// <summary>
        /// The design-table id of the running ranking of each type.
        /// </summary>
        public void SetRankingTypeAndIdMapping(Dictionary<int, int> typeToId)
        {
            // The whole map is replaced, and null leaves it empty; OnReply passes a merged copy so
            // other games' ids survive.
            _latestIdByType.Clear();
            if (typeToId != null)
            {
                foreach (var kv in typeToId)
                {
                    _latestIdByType[kv.Key] = kv.Value;
                }
            }
        }

        public int GetLatestRankingIdByRankingType(int rankingType)
        {
            int id;
            return _latestIdByType.TryGetValue(rankingType, out id) ? id : 0;
        }

        public void SetRankingData(string rankingUid, RankingData data)
        {
            _rankingData[rankingUid] = data;
        }

        public RankingData GetRankingData(string rankingUid)
        {
            RankingData data;
            return rankingUid != null && _rankingData.TryGetValue(rankingUid, out data) ? data : null;
        }

        public bool IsNeedGetRankDataFromServer(string rankingUid)
        {
            // Once SetRankData has run for a uid this stays false for the life of the instance,
            // even if the stored list was empty; a null uid is checked as the empty key.
            return !_rankData.ContainsKey(rankingUid ?? string.Empty);
        }

        public void SetRankData(string rankingUid, List<PlayerRedisData> list)
        {
            // Null is stored as an empty list, which still counts as fetched.
            _rankData[rankingUid] = list ?? new List<PlayerRedisData>();
        }

        public List<PlayerRedisData> GetRankData(string rankingUid)
        {
            List<PlayerRedisData> list;
            // Null means never fetched, while an empty list means fetched with no entries.
            return rankingUid != null && _rankData.TryGetValue(rankingUid, out list) ? list : null;
        }

        public void SetRank(string rankingUid, int rank)
        {
            _rank[rankingUid] = rank;
        }

        /// <summary>
        /// The player's own rank in a period, 0 when not ranked.
        /// </summary>
        public int GetRank(string rankingUid)
        {
            int rank;
            return rankingUid != null && _rank.TryGetValue(rankingUid, out rank) ? rank : 0;
        }

        public void SetScore(string rankingUid, long score)
        {
            _score[rankingUid] = score;
        }

        public long GetScore(string rankingUid)
        {
            long score;
            return rankingUid != null && _score.TryGetValue(rankingUid, out score) ? score : 0;
        }

        /// <summary>
        /// Score needed for the next rank up.
        /// </summary>
        public void SetNextScore(string rankingUid, long score)
        {
            _nextScore[rankingUid] = score;
        }

        public long GetNextScore(string rankingUid)
        {
            long score;
            return rankingUid != null && _nextScore.TryGetValue(rankingUid, out score) ? score : 0;
        }

        /// <summary>
        /// The leader of each ranking type.
        /// </summary>
        public void SetRankingTopData(Dictionary<int, PlayerRedisData> top)
        {
            // Replaces all leaders at once; a type missing from the new map reads null afterwards.
            _top = top ?? new Dictionary<int, PlayerRedisData>();
        }

        public PlayerRedisData GetRankingTopDataByRankingType(int rankingType)
        {
            PlayerRedisData top;
            return _top.TryGetValue(rankingType, out top) ? top : null;
        }

        /// <summary>
        /// Whether a ranking result is waiting to be seen.
        /// </summary>
        public bool GetRemindFlag()
        {
            return _remind;
        }

        /// <summary>
        /// Calls a function of the Lua ranking module.
        /// </summary>
        public object[] CallLuaRankMethod(string method, object[] args)
        {
            return HLUA.CallMethod("ZENROTOR/player/ranking/PlayerRanking.lua", "PlayerRanking", method, args);
        }

        #endregion

        #region replies

        static List<PlayerRedisData> ParseList(JToken token)
        {
            // An absent or non-array token gives an empty list rather than null, so a uid stored
            // from a reply never reads null from GetRankData.
            return token == null || token.Type != JTokenType.Array ? new List<PlayerRedisData>() : token.ToObject<List<PlayerRedisData>>();
        }

        /// <summary>
        /// One RankingClientCmd reply: cmd is a RankingRpcCmd reply, json its data with "code".
        /// The data is stored, then the matching event is raised with (code, ...); the top and the
        /// lists also hand on their JSON, which the Lua theme shows.
        /// </summary>
        public void OnReply(int cmd, string json)
        {
            // An empty reply is treated as an empty object; text that is not a JSON object makes
            // JObject.Parse throw before any state changes or event.
            JObject data = string.IsNullOrEmpty(json) ? new JObject() : JObject.Parse(json);
            // A reply without "code" counts as success.
            int code = data["code"] == null ? RankingRpcErrorCode.SUCCESS : (int)data["code"];
            // Any reply carrying "remind" updates the flag, whatever its cmd or code.
            if (data["remind"] != null)
            {
                _remind = (bool)data["remind"];
            }
            bool ok = code == RankingRpcErrorCode.SUCCESS;
            // A missing "ranking_uid" becomes an empty string, which the rank-data branch treats
            // as nothing to store.
            string uid = (string)data["ranking_uid"] ?? string.Empty;

            switch (cmd)
            {
                case RankingRpcCmd.GET_RANKING_TOP_REPLY:
                    // On failure, or without a "top" object, the previous leaders stay. Keys are
                    // ranking types as text, so "3" becomes key 3; a non-numeric key makes
                    // Convert.ToInt32 throw.
                    if (ok && data["top"] is JObject)
                    {
                        var top = new Dictionary<int, PlayerRedisData>();
                        foreach (var pair in (JObject)data["top"])
                        {
                            top[Convert.ToInt32(pair.Key)] = pair.Value.ToObject<PlayerRedisData>();
                        }
                        SetRankingTopData(top);
                    }
                    // Raised whether or not the reply succeeded; listeners read the code from
                    // paramsList[0].
                    Event.Dispatch((int)RankingEvent.EventCode.ReplyGetRankingTop, new RankingEvent(code, json));
                    break;

                case RankingRpcCmd.GET_RANKING_DATA_BY_GAME_REPLY:
                    int game = data["game_type"] == null ? Game : (int)data["game_type"];
                    if (ok && data["rankings"] is JArray)
                    {
                        var rankings = data["rankings"].ToObject<List<RankingData>>();
                        // Sorting by StartTime lets the loop below end on the newest period.
                        // Periods starting at 100 and 200 with Ids 7 and 9 give history [uid of
                        // 100, uid of 200] and latest id 9.
                        rankings.Sort((a, b) => a.StartTime.CompareTo(b.StartTime));
                        // Starts from a copy of the current map so the types of other games keep
                        // their ids when SetRankingTypeAndIdMapping clears it.
                        var latest = new Dictionary<int, int>(_latestIdByType);
                        // Only this game's types are handled, and rankings of other types in the
                        // reply are dropped. A type with no period gets an empty history but keeps
                        // its previous latest id.
                        foreach (int type in GetRankingTypesByGame(game))
                        {
                            var uids = new List<string>();
                            foreach (var r in rankings.FindAll(x => x.Type == type))
                            {
                                SetRankingData(r.Uid, r);
                                uids.Add(r.Uid);
                                latest[type] = r.Id;
                            }
                            SetRankingHistory(type, uids);
                        }
                        SetRankingTypeAndIdMapping(latest);
                    }
                    Event.Dispatch((int)RankingEvent.EventCode.ReplyGetRankingDataByGame, new RankingEvent(code, game));
                    break;

                case RankingRpcCmd.GET_RANK_DATA_REPLY:
                case RankingRpcCmd.GET_POPUP_DATA_BY_UID_REPLY:
                    // Nothing is stored on failure or without a uid; rank, score and next_score
                    // absent from a successful reply leave earlier values in place.
                    if (ok && uid.Length > 0)
                    {
                        SetRankData(uid, ParseList(data["list"]));
                        if (data["rank"] != null)
                        {
                            SetRank(uid, (int)data["rank"]);
                        }
                        if (data["score"] != null)
                        {
                            SetScore(uid, (long)data["score"]);
                        }
                        if (data["next_score"] != null)
                        {
                            SetNextScore(uid, (long)data["next_score"]);
                        }
                    }
                    // Both reply kinds store the same way and differ only in the event id.
                    Event.Dispatch(cmd == RankingRpcCmd.GET_RANK_DATA_REPLY
                        ? (int)RankingEvent.EventCode.ReplyGetRankData
                        : (int)RankingEvent.EventCode.ReplyGetPopupDataByUid, new RankingEvent(code, uid, json));
                    break;

                case RankingRpcCmd.GET_POPUP_DATA_REPLY:
                    // Popup data is not stored here; listeners get only the code and the raw JSON.
                    Event.Dispatch((int)RankingEvent.EventCode.ReplyGetPopupData, new RankingEvent(code, json));
                    break;

                default:
                    TitanUtil.Log.Warn("ranking reply {0} not handled: {1}", cmd, json);
                    break;
            }
        }

        #endregion
    }
}
