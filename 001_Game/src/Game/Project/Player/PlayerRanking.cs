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

        public const int UPDATE_RANKING_POPUPDATA = RankingEventType.GET_POPUP_DATA_REPLY;
        public const int ReplyGetPopupData = RankingEventType.GET_POPUP_DATA_REPLY;

        public RankingEvent()
        {
        }

        public RankingEvent(params object[] list)
        {
            paramsList = list;
        }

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
            get { return (int)NowRankingObj; }
            set { NowRankingObj = (PanelRanking.RankingObj)value; }
        }

        static readonly int[][] TypesByGame = new int[][]
        {
            new int[] { RankingType.MJ_WIN, RankingType.MJ_SELF_PICK, RankingType.MJ_GOLD },
            new int[] { RankingType.SLOT1_GOLD, RankingType.SLOT1_BET, RankingType.SLOT1_BONUS },
            new int[] { RankingType.SLOT2_GOLD, RankingType.SLOT2_BET, RankingType.SLOT2_FRUIT },
            new int[] { RankingType.DERBY_WIN, RankingType.DERBY_GOLD, RankingType.DERBY_SPECIAL },
        };

        readonly Dictionary<int, List<RankingData>> _history = new Dictionary<int, List<RankingData>>();
        readonly Dictionary<string, List<PlayerRedisData>> _rankData = new Dictionary<string, List<PlayerRedisData>>();
        readonly Dictionary<string, int> _rank = new Dictionary<string, int>();
        readonly Dictionary<string, long> _score = new Dictionary<string, long>();
        readonly Dictionary<int, PlayerRedisData> _top = new Dictionary<int, PlayerRedisData>();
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
            return index >= 0 && index < TypesByGame.Length ? index + 1 : RankingGameType.MJ;
        }

        public List<int> GetRankingTypesByGame(int game)
        {
            return game >= 1 && game <= TypesByGame.Length ? new List<int>(TypesByGame[game - 1]) : new List<int>();
        }

        /// <summary>
        /// The ranking type on a game's tab, 0 when there is none.
        /// </summary>
        public int GetRankingTypeByGame(int game, int tab)
        {
            var types = GetRankingTypesByGame(game);
            return tab >= 0 && tab < types.Count ? types[tab] : 0;
        }

        public int GetFirstRankingTypeByGame(int game)
        {
            return GetRankingTypeByGame(game, 0);
        }

        public int GetGameTypeByRankingType(int rankingType)
        {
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

        #region by ranking period

        List<RankingData> History(int rankingType)
        {
            List<RankingData> list;
            return _history.TryGetValue(rankingType, out list) ? list : new List<RankingData>();
        }

        public int GetRankingCountByRankingType(int rankingType)
        {
            return History(rankingType).Count;
        }

        public string GetLatestRankingUid(int rankingType)
        {
            var list = History(rankingType);
            return list.Count == 0 ? string.Empty : list[list.Count - 1].Uid;
        }

        public int GetLatestRankingIdByRankingType(int rankingType)
        {
            var list = History(rankingType);
            return list.Count == 0 ? 0 : list[list.Count - 1].Id;
        }

        public RankingData GetRankingData(string rankingUid)
        {
            foreach (var list in _history.Values)
            {
                var data = list.Find(d => d.Uid == rankingUid);
                if (data != null)
                {
                    return data;
                }
            }
            return null;
        }

        public bool IsNeedGetRankDataFromServer(string rankingUid)
        {
            return !_rankData.ContainsKey(rankingUid ?? string.Empty);
        }

        public List<PlayerRedisData> GetRankData(string rankingUid)
        {
            List<PlayerRedisData> list;
            return rankingUid != null && _rankData.TryGetValue(rankingUid, out list) ? list : null;
        }

        /// <summary>
        /// The player's own rank in a period, 0 when not ranked.
        /// </summary>
        public int GetRank(string rankingUid)
        {
            int rank;
            return rankingUid != null && _rank.TryGetValue(rankingUid, out rank) ? rank : 0;
        }

        public long GetScore(string rankingUid)
        {
            long score;
            return rankingUid != null && _score.TryGetValue(rankingUid, out score) ? score : 0;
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

        #endregion

        #region replies

        static List<PlayerRedisData> ParseList(JToken token)
        {
            return token == null || token.Type != JTokenType.Array ? new List<PlayerRedisData>() : token.ToObject<List<PlayerRedisData>>();
        }

        /// <summary>
        /// One RankingClientCmd reply: cmd is a RankingRpcCmd reply, json its data with "code".
        /// The data is stored, then the matching event is raised with (code, ...).
        /// </summary>
        public void OnReply(int cmd, string json)
        {
            JObject data = string.IsNullOrEmpty(json) ? new JObject() : JObject.Parse(json);
            int code = data["code"] == null ? RankingRpcErrorCode.SUCCESS : (int)data["code"];
            if (data["remind"] != null)
            {
                _remind = (bool)data["remind"];
            }
            bool ok = code == RankingRpcErrorCode.SUCCESS;
            string uid = (string)data["ranking_uid"] ?? string.Empty;

            switch (cmd)
            {
                case RankingRpcCmd.GET_RANKING_TOP_REPLY:
                    if (ok && data["top"] is JObject)
                    {
                        foreach (var pair in (JObject)data["top"])
                        {
                            _top[Convert.ToInt32(pair.Key)] = pair.Value.ToObject<PlayerRedisData>();
                        }
                    }
                    Event.Dispatch((int)RankingEvent.EventCode.ReplyGetRankingTop, new RankingEvent(code));
                    break;

                case RankingRpcCmd.GET_RANKING_DATA_BY_GAME_REPLY:
                    int game = data["game_type"] == null ? Game : (int)data["game_type"];
                    if (ok && data["rankings"] is JArray)
                    {
                        foreach (int type in GetRankingTypesByGame(game))
                        {
                            _history.Remove(type);
                        }
                        foreach (var r in data["rankings"].ToObject<List<RankingData>>())
                        {
                            List<RankingData> list;
                            if (!_history.TryGetValue(r.Type, out list))
                            {
                                _history[r.Type] = list = new List<RankingData>();
                            }
                            list.Add(r);
                        }
                        foreach (var list in _history.Values)
                        {
                            list.Sort((a, b) => a.StartTime.CompareTo(b.StartTime));
                        }
                    }
                    Event.Dispatch((int)RankingEvent.EventCode.ReplyGetRankingDataByGame, new RankingEvent(code, game));
                    break;

                case RankingRpcCmd.GET_RANK_DATA_REPLY:
                case RankingRpcCmd.GET_POPUP_DATA_BY_UID_REPLY:
                    if (ok && uid.Length > 0)
                    {
                        _rankData[uid] = ParseList(data["list"]);
                        if (data["rank"] != null)
                        {
                            _rank[uid] = (int)data["rank"];
                        }
                        if (data["score"] != null)
                        {
                            _score[uid] = (long)data["score"];
                        }
                    }
                    Event.Dispatch(cmd == RankingRpcCmd.GET_RANK_DATA_REPLY
                        ? (int)RankingEvent.EventCode.ReplyGetRankData
                        : (int)RankingEvent.EventCode.ReplyGetPopupDataByUid, new RankingEvent(code, uid));
                    break;

                case RankingRpcCmd.GET_POPUP_DATA_REPLY:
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
