/*
 * Holds the client-side state of the slot machine room: the machine list, the player's
 * reservation, the jackpot amounts, the bet options, the ticket and free-play spin counts, and the
 * award records. Server replies arrive as JSON strings in the Parse methods, which deserialize
 * them with Newtonsoft.Json, store the values through the properties or the machine and record
 * helpers, and then raise Slot1EventId events on the lazily created dispatcher, so listeners read
 * fresh state from the getters. ParseTicketData and ParseFreePlayData set spin counts that
 * ParsePlayResult later decrements. Most error replies return early with no event, and two error
 * codes open a popup instead.
 */
using System;
using System.Collections.Generic;
using Game.Core.Event;
using Game.Core.Common;
using Game.Project.Player;
using Game.Core.Scene;
using Game.Form.Table;
using Game.Core.Util;
using Game.Gui.Panel;
using Game.Project.Data;
using Game.Common;
using Game.Project.Manager;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TitanUtil;

namespace Game.Project.Player
{
    /// <summary>
    /// 拉霸机数据
    /// </summary>
    public sealed class Slot1Data : IPlatfomGameData
    {
        /// <summary>
        /// Reward case of a spin (pattern_data "case"). 10 and 11 pick the bonus panels
        /// (SubSceneSlot1Bonus), 20 is the scatter (slot1_award_case); the others are this client's numbers.
        /// </summary>
        public enum RewardCase
        {
            LinesWinReward = 1,
            Bonus2 = 10,
            Bonus1 = 11,
            Bonus3 = 12,
            Jp1Win = 13,
            Jp2Win = 14,
            Item = slot1_award_case.case_scatter,
            ScatterFinish = 21,
        }

        private string _roomId = string.Empty;

        private EventDispatcher<Slot1Event> _event = null;
        /// <summary>
        /// Created lazily, so listeners may subscribe before any data arrives.
        /// </summary>
        public EventDispatcher<Slot1Event> Event
        {
            get
            {
                if (_event == null)
                {
                    _event = new EventDispatcher<Slot1Event>();
                }
                return _event;
            }
        }

        /// <summary>
        /// Keyed by machine id. Within this class SetMachineData is the only writer and
        /// GetMachineData the only reader, and both go through MachineDataDic.
        /// </summary>
        private Dictionary<int, slot1_machine_data> _machineData = new Dictionary<int, slot1_machine_data>();
        /// <summary>
        /// This is never null after first access, because it is recreated on demand.
        /// </summary>
        private Dictionary<int, slot1_machine_data> MachineDataDic
        {
            get
            {
                if (_machineData == null)
                {
                    _machineData = new Dictionary<int, slot1_machine_data>();
                }
                return _machineData; 
            }
        }

        /// <summary>
        /// Outer key is the record type (jp1, jp2 or self); inner key is the record timestamp, so
        /// records sharing a timestamp within one type collapse to the first one added.
        /// </summary>
        private Dictionary<int, Dictionary<int, slot1_award_record_data>> _awardRecordType2dataDic = new Dictionary<int, Dictionary<int, slot1_award_record_data>>();

        /// <summary>
        /// 获得关注的机台
        /// </summary>
        private int _focusMachineID = 0;
        /// <summary>
        /// Zero means no machine is focused. SetMachineData only picks a first empty machine while
        /// this is 0, and setting KeepingData can overwrite it with the reserved machine regardless
        /// of its current value.
        /// </summary>
        public int FocusMachineID
        {
            get { return _focusMachineID; }
            set { _focusMachineID = value; }
        }

        /// <summary>
        /// 获得房间机台数量
        /// </summary>
        private int _countPerPage = 0;

        private int _machineSum = 0;
        public int MachineSum
        {
            get { return _machineSum; }
            set { _machineSum = value; }
        }

        /// <summary>
        /// 机台每页显示个数
        /// </summary>
        public int CountPerPage
        {
            get { return _countPerPage; }
            set { _countPerPage = value; }
        }

        /// <summary>
        /// Starts as an empty instance, so KeepingData returns a usable object before any
        /// reservation reply has been parsed.
        /// </summary>
        private slot1_keeping_data _keepingData = new slot1_keeping_data();

        /// <summary>
        /// Write these through Jp1Money and Jp2Money; assigning the fields directly would skip the
        /// JP1_CHANGE and JP2_CHANGE events that listeners rely on.
        /// </summary>
        private long _jp1Money = 0;
        private long _jp2Money = 0;

        private bool _canChooseLine = false;


        /// <summary>
        /// Stays null until BetType is first read. UpdateBetType compares incoming lists against
        /// the list that BetType creates.
        /// </summary>
        private List<int> _betType = null;

        /// <summary>
        /// 免费玩数据
        /// </summary>
        private slot1_scatter_data _freePlay = null;
        /// <summary>
        /// Created on first access, so ParseFreePlayData and ParsePlayResult can read and write bet
        /// and count without null checks.
        /// </summary>
        public slot1_scatter_data FreePlay
        {
            get
            {
                if (_freePlay == null)
                {
                    _freePlay = new slot1_scatter_data();
                }
                return _freePlay;
            }
        }

        private int _playingMachineID = 0;
        public int PlayingMachineID
        {
            get { return _playingMachineID; }
            set { _playingMachineID = value; }
        }

        private slot1_playing_machine_data _playingMachineData = null;
        /// <summary>
        /// Null until the first successful ParseMachineData. The setter raises no event, so
        /// ParseMachineData dispatches PLAYING_MACHINE_DATA itself after assigning.
        /// </summary>
        public slot1_playing_machine_data PlayingMachineData
        {
            get { return _playingMachineData; }
            set { _playingMachineData = value; }
        }

        public long Jp1Money
        {
            get { return _jp1Money; }
            // Every assignment raises JP1_CHANGE, even when the value has not changed.
            set 
            {
                _jp1Money = value;
                Event.Dispatch((int)Slot1EventId.JP1_CHANGE);
            }
        }

        /// <summary>
        /// Works like Jp1Money but raises JP2_CHANGE. The field is stored before the dispatch, so
        /// listeners read the new amount.
        /// </summary>
        public long Jp2Money
        {
            get { return _jp2Money; }
            set
            {
                _jp2Money = value;
                Event.Dispatch((int)Slot1EventId.JP2_CHANGE);
            }
        }

        public bool CanChooseLine
        {
            get { return _canChooseLine; }
            set { _canChooseLine = value; }
        }

        /// <summary>
        /// Returns the live list, not a copy. A caller that edits it directly bypasses
        /// UpdateBetType's change check and no UPDATE_BET_LIST_BY_MACHINE_NOTICE is raised.
        /// </summary>
        public List<int> BetType 
        {
            get
            {
                if (_betType == null)
                {
                    _betType = new List<int>();
                }
                return _betType;
            }
        }
        /// <summary>
        /// Null until ParseTicketData runs. ParsePlayResult treats a null ticket or one with
        /// spinTimes 0 as no active ticket.
        /// </summary>
        public ticket_data Ticket { get; set; }

        public slot1_keeping_data KeepingData
        {
            get { return _keepingData; }
            // Assigning null throws. Focus moves to the reserved machine only while the
            // reservation end time is still later than the adjusted server time.
            set
            {
                _keepingData = value;

                // For example, an endTime of 1000 with an adjusted time of 900 moves focus to
                // machineID. An adjusted time of 1000 or later leaves the focus unchanged, but the
                // event below is still raised.
                if (_keepingData.endTime > GameTime.instance.GetAdjustTime())
                {
                    FocusMachineID = _keepingData.machineID;
                }
                Event.Dispatch((int)Slot1EventId.KEEPING_DATA_CHANGE);
            }
        }

        public string RoomId
        {
            get { return _roomId; }
            set
            {
                _roomId = value;
            }
        }

        /// <summary>
        /// Replaces or adds a machine. The first machine seen with state 1 (empty) becomes the
        /// focus when nothing is focused yet.
        /// </summary>
        public void SetMachineData(int id,slot1_machine_data data)
        {
            if (MachineDataDic.ContainsKey(id))
            {
                MachineDataDic[id] = data;
            }
            else
            {
                MachineDataDic.Add(id, data);
            }
            // For example, machines 3 (state 2), 5 (state 1) and 7 (state 1) arriving in that
            // order focus machine 5. Machine 7 is skipped because the focus is no longer 0. A null
            // data is stored and then throws here.
            if (FocusMachineID==0 && data.state==1)
            {
                FocusMachineID = id;
            }
            // The payload carries the machine id at paramsList index 0, the position named by
            // Slot1Event.UPDATE_MACHINE_DATA_EVENT_PARAM_ARG.index.
            Event.Dispatch((int)Slot1EventId.ADD_MACHINE,new Slot1Event(id));
        }

        /// <summary>
        /// Returns null for an unknown id instead of throwing, so callers must check the result
        /// before use.
        /// </summary>
        public slot1_machine_data GetMachineData(int id)
        {
            if (MachineDataDic.ContainsKey(id))
            {
                return MachineDataDic[id];
            }

            return null;
        }

        /// <summary>
        /// Replaces the bet list and raises the event only when its content or order differs, so
        /// resending the same list is silent.
        /// </summary>
        public void UpdateBetType(List<int> bet)
        {
            bool same = true;
            // For example, a current list [10,20] compared with [10,20,50] fails the count check
            // at once. [20,10] passes the count check but differs at index 0. A null bet throws
            // here.
            if (BetType.Count == bet.Count)
            {
                for (int i = 0; i < BetType.Count; i++)
                {
                    if (BetType[i] != bet[i])
                    {
                        same = false;
                        break;
                    }
                }
            }
            else
            {
                same = false;
            }
            if (same == true)
            {
                return;
            }
            
            // Clearing and refilling keeps the same list instance, so references obtained earlier
            // from BetType see the new values.
            BetType.Clear();
            BetType.AddRange(bet);
            Event.Dispatch((int)Slot1EventId.UPDATE_BET_LIST_BY_MACHINE_NOTICE);
        }

        /// <summary>
        /// An unknown type or a null inner dictionary is a no-op. Unlike the add, remove and get
        /// methods, this one never creates an entry for the type.
        /// </summary>
        public void ClearAwardRecord(int type)
        {
            if (!_awardRecordType2dataDic.ContainsKey(type))
            {
                return;
            }
            if (_awardRecordType2dataDic[type]==null)
            {
                return;
            }
            _awardRecordType2dataDic[type].Clear();
        }

        /// <summary>
        /// A second record with an already stored timestamp is ignored rather than replacing the
        /// first.
        /// </summary>
        public void AddAwardRecord(int type, slot1_award_record_data data)
        {
            if (!_awardRecordType2dataDic.ContainsKey(type))
            {
                // The add, remove and get methods all create the inner dictionary on demand,
                // including when a null was stored for the type.
                _awardRecordType2dataDic.Add(type, new Dictionary<int, slot1_award_record_data>());
            }
            if (_awardRecordType2dataDic[type] == null)
            {
                _awardRecordType2dataDic[type] = new Dictionary<int, slot1_award_record_data>();
            }
            if (!_awardRecordType2dataDic[type].ContainsKey(data.timestamp))
            {
                _awardRecordType2dataDic[type].Add(data.timestamp, data);
            }

        }

        /// <summary>
        /// Records are matched only by timestamp, so this removes whichever record of that type
        /// holds data.timestamp, even if its other fields differ. A null data throws.
        /// </summary>
        public void RemoveAwardRecord(int type, slot1_award_record_data data)
        {
            if (!_awardRecordType2dataDic.ContainsKey(type))
            {
                _awardRecordType2dataDic.Add(type, new Dictionary<int, slot1_award_record_data>());
            }
            if (_awardRecordType2dataDic[type] == null)
            {
                _awardRecordType2dataDic[type] = new Dictionary<int, slot1_award_record_data>();
            }
            if (_awardRecordType2dataDic[type].ContainsKey(data.timestamp))
            {
                _awardRecordType2dataDic[type].Remove(data.timestamp);
            }
        }

        /// <summary>
        /// Returns a new list, so callers may change it freely. The order follows dictionary
        /// enumeration, not time.
        /// </summary>
        public List<slot1_award_record_data> GetAwardRecordList(int type)
        {
            if (!_awardRecordType2dataDic.ContainsKey(type))
            {
                _awardRecordType2dataDic.Add(type, new Dictionary<int, slot1_award_record_data>());
            }
            if (_awardRecordType2dataDic[type] == null)
            {
                _awardRecordType2dataDic[type] = new Dictionary<int, slot1_award_record_data>();
            }

            return new List<slot1_award_record_data>(_awardRecordType2dataDic[type].Values);
        }

        /// <summary>
        /// The top-level keys are machine ids as numeric strings and are sorted numerically, so
        /// "10" comes after "9". A non-numeric key throws.
        /// </summary>
        public void ParseMachineList(string json)
        {
            // Values are kept as JToken so each machine's object is read one at a time below.
            // Sorting the ids first makes SetMachineData see machines in ascending id order, which
            // decides which empty machine gets the focus.
            Dictionary<string, JToken> dataList = JsonConvert.DeserializeObject<Dictionary<string, JToken>>(json);
            List<string> idList = new List<string>(dataList.Keys);
            idList.Sort((x, y) =>
            {
                return (Convert.ToInt32(x).CompareTo(Convert.ToInt32(y)));
            });
            for (int i = 0; i < idList.Count; ++i)
            {
                string id = idList[i];
                // The token is converted back to text and parsed again, which throws if a
                // machine's value is not a JSON object.
                JObject data_detail = JObject.Parse(dataList[id].ToString());
                // Each int cast throws when its field is absent or null. The user_name string cast
                // gives null in that case instead.
                int bonusCount = (int)data_detail["bonus_cnt"];
                int winRate = (int)data_detail["award_rate"];
                string nickname = (string)data_detail["user_name"];
                int jp1_cnt = (int)data_detail["jp1_cnt"];
                int jp2_cnt = (int)data_detail["jp2_cnt"];

                int status = (int)data_detail["status"];

                slot1_machine_data machine_data = new slot1_machine_data();
                // The id is parsed again from the key text, so the stored id matches the numeric
                // order used in the sort above.
                machine_data.id = Convert.ToInt32(id);
                machine_data.bonusCount = bonusCount;
                machine_data.jp1Count = jp1_cnt;
                machine_data.jp2Count = jp2_cnt;
                machine_data.nickName = nickname;
                machine_data.state = status;
                machine_data.winRate = winRate;
                SetMachineData(machine_data.id, machine_data);
                // SetMachineData already raised ADD_MACHINE, so each machine raises it twice here.
                Event.Dispatch((int)Slot1EventId.ADD_MACHINE,new Slot1Event(Convert.ToInt32(id)));
            }
        }

        public void ParseKeepingData(string json)
        {
            Dictionary<string, JToken> dataList = JsonConvert.DeserializeObject<Dictionary<string, JToken>>(json);
            // reserve_time is the end time compared with GameTime adjusted time when KeepingData
            // is set.
            long reserve_time = (long)dataList["reserve_time"];
            // "no" is the reserved machine's id. Both fields are required, and a missing one
            // throws before KeepingData changes.
            int no = (int)dataList["no"];

            // Assigning through the property, not the field, applies the focus rule and raises
            // KEEPING_DATA_CHANGE.
            KeepingData = new slot1_keeping_data()
            {
                endTime = reserve_time,
                machineID = no
            };
        }

        public void ParseTicketData(string json)
        {
            // The whole ticket is replaced and no event is raised here. UPDATE_TICKET is raised
            // only from ParsePlayResult when a spin is consumed.
            JToken dataList = JsonConvert.DeserializeObject<JToken>(json);
            ticket_data t_data = new ticket_data();
            t_data.itemId = dataList["item_id"].ToObject<int>();
            t_data.bet = dataList["bet"].ToObject<int>();
            t_data.betLine = dataList["bet_line"].ToObject<int>();
            t_data.spinTimes = dataList["spin_times"].ToObject<int>();

            Ticket = t_data;
        }

        public void ParseFreePlayData(string json)
        {
            // Only the shared FreePlay instance is updated and no event is raised, so listeners
            // learn of the change only on a later spin.
            Dictionary<string, JToken> dataList = JsonConvert.DeserializeObject<Dictionary<string, JToken>>(json);

            // Missing keys reset the value to 0 rather than keeping the previous one.
            FreePlay.bet = dataList.ContainsKey("bet") ? (int)dataList["bet"] : 0;
            FreePlay.count = dataList.ContainsKey("count") ? (int)dataList["count"] : 0;
        }

        public void ParseBetList(string json)
        {
            // Expects a bare JSON array of ints, for example [10,20,50]. Passing it through
            // UpdateBetType means an unchanged list raises no event.
            List<int> dataList = JsonConvert.DeserializeObject<List<int>>(json);
            UpdateBetType(dataList);
        }

        /// <summary>
        /// The server's "time" becomes the record's timestamp key, so two jp1 wins reported with
        /// the same time keep only the first. "bet" is optional and defaults to 0. The other fields
        /// are required.
        /// </summary>
        private void ParseJp1Record(string json)
        {
            List<Dictionary<string, JToken>> jp1List = JsonConvert.DeserializeObject<List<Dictionary<string, JToken>>>(json);
            for (int i = 0; i < jp1List.Count; i++)
            {
                int machine_no = (int)jp1List[i]["machine_no"];
                int money = (int)jp1List[i]["money"];
                string userName = (string)jp1List[i]["name"];
                int time = (int)jp1List[i]["time"];
                int totalBet=0;
                if (jp1List[i].ContainsKey("bet"))
                {
                    totalBet = (int)jp1List[i]["bet"];
                }
                slot1_award_record_data award_record_data = new slot1_award_record_data();
                award_record_data.machineID = machine_no;
                award_record_data.money = money;
                award_record_data.totalBet = totalBet;
                award_record_data.nickname = userName;
                award_record_data.timestamp = time;

                AddAwardRecord(slot1_award_record_data.award_record_type_jp1, award_record_data);
            }
        }

        /// <summary>
        /// Same parsing as ParseJp1Record, with records filed under the jp2 type.
        /// </summary>
        private void ParseJp2Record(string json)
        {
            List<Dictionary<string, JToken>> jp2List = JsonConvert.DeserializeObject<List<Dictionary<string, JToken>>>(json);
            for (int i = 0; i < jp2List.Count; i++)
            {
                int machine_no = (int)jp2List[i]["machine_no"];
                int money = (int)jp2List[i]["money"];
                string userName = (string)jp2List[i]["name"];
                int time = (int)jp2List[i]["time"];
                int totalBet=0;
                if (jp2List[i].ContainsKey("bet"))
                {
                    totalBet = (int)jp2List[i]["bet"];
                }
                slot1_award_record_data award_record_data = new slot1_award_record_data();
                award_record_data.machineID = machine_no;
                award_record_data.money = money;
                award_record_data.totalBet = totalBet;
                award_record_data.nickname = userName;
                award_record_data.timestamp = time;

                AddAwardRecord(slot1_award_record_data.award_record_type_jp2, award_record_data);
            }
        }

        /// <summary>
        /// For the player's own records, nickname holds a label built from reward_case, not a
        /// player name. "total_bet" is optional and defaults to 0.
        /// </summary>
        private void ParseMyRecord(string json)
        {
            List<Dictionary<string, JToken>> myList = JsonConvert.DeserializeObject<List<Dictionary<string, JToken>>>(json);
            for (int i = 0; i < myList.Count; i++)
            {
                int machine_no = (int)myList[i]["machine_no"];
                int money = (int)myList[i]["money"];
                int reward_case = (int)myList[i]["reward_case"];
                int time = (int)myList[i]["time"];
                // The bet defaults to 1 so the multiplier division below never divides by zero
                // when "bet" is absent. A bet of 0 sent by the server would still throw.
                int bet = 1;
                if (myList[i].ContainsKey("bet"))
                {
                    bet = (int)myList[i]["bet"];
                }
                int totalBet=0;
                if (myList[i].ContainsKey("total_bet"))
                {
                    totalBet = (int)myList[i]["total_bet"];
                }

                slot1_award_record_data award_record_data = new slot1_award_record_data();
                award_record_data.machineID = machine_no;
                award_record_data.money = money;
                award_record_data.totalBet = totalBet;
                award_record_data.timestamp = time;

                // reward_case 1 gives "JP1", 2 gives "JP2", and 10, 11 or 12 give "BONUS". Every
                // other value, 30 included, gives a multiplier label computed from money and bet.
                if (reward_case == 1)
                {
                    award_record_data.nickname ="JP1";
                }
                else if (reward_case == 2)
                {
                    award_record_data.nickname = "JP2";
                }
                else if (reward_case == 10 || reward_case == 11 || reward_case == 12)
                {
                    award_record_data.nickname = "BONUS";
                }
                else if (reward_case == 30)
                {
                    // Integer division, for example money 500 with bet 20 gives "25倍彩金", with the
                    // remainder dropped.
                    award_record_data.nickname = string.Format("{0}倍彩金", money / bet);
                }
                else
                {
                    award_record_data.nickname = string.Format("{0}倍彩金", money / bet);
                }

                AddAwardRecord(slot1_award_record_data.award_record_type_self, award_record_data);
            }
        }

        public void ParsePriceRecord(string json)
        {
            Dictionary<string, JToken> dataDic = JsonConvert.DeserializeObject<Dictionary<string, JToken>>(json);

            // The jp lists are cleared before the errno check, so a failed reply leaves them
            // empty. The "mine" list is never cleared and only gains records.
            ClearAwardRecord(slot1_award_record_data.award_record_type_jp1);
            ClearAwardRecord(slot1_award_record_data.award_record_type_jp2);
            // errno is required, and a missing one throws after the two lists were already
            // cleared.
            int errno = (int)dataDic["errno"];

            if (errno != (int)Slot1ErrorCode.ERROR_NONE)
            {
                return;
            }
            // Each section is optional. Its array is turned back into text and parsed by the
            // matching helper.
            if (dataDic.ContainsKey("jp1"))
            {
                ParseJp1Record(dataDic["jp1"].ToString());
            }
            if (dataDic.ContainsKey("jp2"))
            {
                ParseJp2Record(dataDic["jp2"].ToString());
            }
            if (dataDic.ContainsKey("mine"))
            {
                ParseMyRecord(dataDic["mine"].ToString());
            }
            // UPDATE_PRICE_RECORD is raised only after a successful reply, once all present
            // sections have been parsed.
            Event.Dispatch((int)Slot1EventId.UPDATE_PRICE_RECORD);
        }

        public void ParseMachineData(string json)
        {
            Dictionary<string, JToken> dataDic = JsonConvert.DeserializeObject<Dictionary<string, JToken>>(json);
            // errno is read first, so an error reply needs none of the other fields.
            int errno = (int)dataDic["errno"];
            // On error nothing is dispatched and the previous PlayingMachineData stays.
            if (errno != (int)Slot1ErrorCode.ERROR_NONE)
            {
                return;
            }
            // On success all seven fields are required, and any missing one throws before
            // PlayingMachineData is replaced.
            int winRate = (int)dataDic["award_rate"];
            int jp1Count = (int)dataDic["jp1_cnt"];
            int jp2Count = (int)dataDic["jp2_cnt"];
            int bonusCount = (int)dataDic["bonus_cnt"];
            int sysKeepTime = (int)dataDic["add_reserve_time"];
            int vipKeepTime = (int)dataDic["add_vip_reserve_time"];
            int vipLevel = (int)dataDic["player_vip"];

            // A new object is built each time rather than updating the old one, so a listener
            // holding the previous instance keeps stale values.
            slot1_playing_machine_data data = new slot1_playing_machine_data();
            data.bounsCount = bonusCount;
            data.jp1Count = jp1Count;
            data.jp2Count = jp2Count;
            data.sysKeepTime = sysKeepTime;
            data.vipKeepTime = vipKeepTime;
            data.vipLevel = vipLevel;
            data.winRate = winRate;

            PlayingMachineData = data;
            Event.Dispatch((int)Slot1EventId.PLAYING_MACHINE_DATA);
        }

        public void ParseMachineNotice(string json)
        {
            Dictionary<string, JToken> dataDic = JsonConvert.DeserializeObject<Dictionary<string, JToken>>(json);
            // A missing cmd is treated as 0 and ignored.
            int cmd = dataDic.ContainsKey("cmd") ? (int)dataDic["cmd"] : 0;
            // Only allow_spin is handled. Any other cmd raises nothing.
            if (cmd == (int)slot1_machine_notify_cmd.allow_spin)
            {
                // wait_reply_time is required for allow_spin and travels as paramsList index 0 of
                // the ALLOW_SPIN event.
                int keepTime = (int)dataDic["wait_reply_time"];
                Event.Dispatch((int)Slot1EventId.ALLOW_SPIN, new Slot1Event(keepTime));
            }
        }

        public void ParseBetListByMachineReplyBetList(string json)
        {
            Dictionary<string, JToken> dataDic = JsonConvert.DeserializeObject<Dictionary<string, JToken>>(json);
            // The list is nested under "bet_list" in this reply and is routed through
            // ParseBetList, so the same change check applies.
            ParseBetList(dataDic["bet_list"].ToString());
        }

        public void ParseBetResult(string json)
        {
            Dictionary<string, JToken> dataDic = JsonConvert.DeserializeObject<Dictionary<string, JToken>>(json);
            // Only money-not-enough and machine-has-reserved are surfaced, both via ERROR_CODE.
            // The other errors return with no event.
            int errno = (int)dataDic["errno"];
            // BET_SUCCESS is raised only when errno equals ERROR_NONE, so a listener waiting for
            // it gets nothing on ignored errors.
            if (errno != (int)Slot1ErrorCode.ERROR_NONE)
            {
                switch (errno)
                {
                    case (int)Slot1ErrorCode.ERROR_SLOT1_KEEP_FULL:
                        break;
                    case (int)Slot1ErrorCode.ERROR_SLOT1_MACHINE_OCCUPIED:
                        break;
                    case (int)Slot1ErrorCode.ERROR_SLOT1_MACHINE_HAS_RESERVED:
                        Event.Dispatch((int)Slot1EventId.ERROR_CODE, new Slot1Event(errno));
                        break;
                    case (int)Slot1ErrorCode.ERROR_SLOT1_PLAYER_MONEY_NOT_ENOUGH:
                        // The deposit popup is opened before ERROR_CODE is raised for the same
                        // errno.
                        OnSlot1DontHaveEnoughtMoney();
                        Event.Dispatch((int)Slot1EventId.ERROR_CODE, new Slot1Event(errno));
                        break;
                    case (int)Slot1ErrorCode.ERROR_SLOT1_RESERVE_OPERATION_FREQUENTLY:
                        break;
                    default:
                        break;
                }
                return;
            }
            Event.Dispatch((int)Slot1EventId.BET_SUCCESS);
        }

        public void ParsePlayResult(string json)
        {
            Dictionary<string, JToken> dataDic = JsonConvert.DeserializeObject<Dictionary<string, JToken>>(json);
            // On any error the ticket and free-play counts stay unchanged, because the counting
            // below is never reached.
            int errno = (int)dataDic["errno"];
            if (errno != (int)Slot1ErrorCode.ERROR_NONE)
            {
                switch (errno)
                {
                    // This value equals 1, so any play reply with errno 1 shows this popup.
                    case (int)Slot1ErrorCode.ERROR_SLOT1_MACHINE_PLAY_AGAIN:
                        ShowError();
                        break;
                    default:
                        break;
                }

                return;
            }

            // On success, money, pattern_data, case, main_line and pic are all required. line and
            // line_reward fall back to empty lists when absent.
            long money = (long)dataDic["money"];

            // pattern_data arrives as a nested object and is parsed again from its text form.
            Dictionary<string, JToken> pattern_data = JsonConvert.DeserializeObject<Dictionary<string, JToken>>(dataDic["pattern_data"].ToString());

            int rewardCase = (int)pattern_data["case"];
            int mainLine = (int)pattern_data["main_line"];
            List<int> line = pattern_data.ContainsKey("line") ? JsonConvert.DeserializeObject<List<int>>(pattern_data["line"].ToString()) : new List<int>();
            List<int> lineReward = pattern_data.ContainsKey("line_reward") ? JsonConvert.DeserializeObject<List<int>>(pattern_data["line_reward"].ToString()) : new List<int>();
            List<int> disk = JsonConvert.DeserializeObject<List<int>>(pattern_data["pic"].ToString());

            // A ticket with spins left takes priority: it consumes one spin, and a scatter hit
            // during a ticket run does not grant free plays.
            int spinTimes = 0;
            // For example, a ticket with spinTimes 3 goes to 2 and raises UPDATE_TICKET, while
            // FreePlay.count stays untouched even if free plays remain.
            if (Ticket != null && Ticket.spinTimes != 0)
            {
                Ticket.spinTimes--;
                Event.Dispatch((int)Slot1EventId.UPDATE_TICKET);
            }
            else if (rewardCase == (int)slot1_award_case.case_scatter)
            {
                // main_line is 1-based into line_reward. For example, main_line 2 with line_reward
                // [0,8] grants 8 free plays. A short list gives 0, and main_line 0 with a
                // non-empty list throws.
                spinTimes = lineReward.Count < mainLine ? 0 : lineReward[mainLine - 1];
                // Scatter overwrites the remaining count instead of adding to it, and raises no
                // UPDATE_FREE_PLAY_TIMES.
                FreePlay.count = spinTimes;
            }
            else if (FreePlay.count > 0)
            {
                // For example, a count of 5 drops to 4 on a spin that is neither a ticket spin nor
                // a scatter, and UPDATE_FREE_PLAY_TIMES is raised.
                FreePlay.count--;
                Event.Dispatch((int)Slot1EventId.UPDATE_FREE_PLAY_TIMES);
            }

            // Bundles the reel symbols, lines, line rewards, reward case and win amount so one
            // event payload carries the whole spin result.
            slot1_disk_data disk_data = new slot1_disk_data();
            disk_data.disk = disk;
            disk_data.line = line;
            disk_data.lineReward = lineReward;
            disk_data.mainLine = mainLine;
            disk_data.rewardCase = rewardCase;
            disk_data.winMoney = money;
            // errno is always 0 here. PLAY_SUCCESS shares its id with ERROR_CODE, so listeners
            // must tell them apart by the payload.
            Event.Dispatch((int)Slot1EventId.PLAY_SUCCESS, new Slot1Event(errno,disk_data));
        }

        public void ParseLobbyReconnect(string json)
        {
            // The reply body is not read. The event carries a Slot1Event built without arguments,
            // so its paramsList is null.
            Event.Dispatch((int)Slot1EventId.LOBBY_RECONNECT,new Slot1Event());
        }

        public void ParseGameReconnect(string json)
        {
            // Like ParseLobbyReconnect, the json is not read and the payload's paramsList is null.
            Event.Dispatch((int)Slot1EventId.GAME_RECONNECT,new Slot1Event());
        }

        public void ParseLobbySwitchRoom()
        {
            // Takes no reply text, and the payload's paramsList is null.
            Event.Dispatch((int)Slot1EventId.LOBBY_ROOM_SWITCH, new Slot1Event());
        }

        private void OnSlot1DontHaveEnoughtMoney()
        {
            // The first button logs a trace point and then requests a deposit. The second button
            // only cancels.
            List<PopupBtnData> btns = new List<PopupBtnData>()
                {
                    new PopupBtnData(DefString.GetString(308), 
                    () => {
                        SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_SLOT1PLAY_SHOW_DEPOSIT_WHEN_NOT_ENOUGH_MONEY, null);
                        SingletonBase<DepositManager>.Instance.RequestDeposit();
                    }),
                    new PopupBtnData(DefString.Cancel)
                };

            var query = new QueryData();
            query.SetBtn(btns);
            query.SetContent(DefString.GetString(3064));

            // The popup is shown through the global popup manager, with the same id used for
            // logging and for the content string.
            SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(3064, query);
        }

        private void ShowError()
        {
            // A single confirm button with no callback, so the popup only informs.
            List<PopupBtnData> btns = new List<PopupBtnData>()
                {
                    new PopupBtnData(DefString.Confirm)
                };

            var query = new QueryData();
            query.SetBtn(btns);
            query.SetContent(DefString.GetString(3055));

            SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(3055, query);
        }
    }
}
