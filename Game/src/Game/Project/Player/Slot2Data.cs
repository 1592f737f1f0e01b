/*
 * Holds the client-side state of a slot-machine hall and turns the server's JSON replies into that
 * state: the machine grid, the player's kept machine, the ticket, the bet and line lists, award
 * history, the machine being played and the last spin result. Each Parse method deserializes with
 * Newtonsoft.Json and fills one of the nested data classes. It then either assigns that object
 * through a property setter or dispatches a Slot2EventType id through this instance's own
 * EventDispatcher, so views listen on Event rather than poll. Several of these paths share
 * PlayMode, FocusMachineID and the bet lists, so PlayMode should be set before bet lists or spin
 * results arrive.
 */
using System;
using System.Collections.Generic;
using Game.Core.Event;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using TitanUtil;
using Game.Core.Common;
using Game.Common;

namespace Game.Project.Player
{
    /// <summary>
    /// Implements IPlatfomGameData. ParseBetLineList fetches a Slot2Data through
    /// PlayerData.Instance.GetPlatformGameData&lt;Slot2Data&gt;() to read CanChooseLine.
    /// </summary>
    public sealed class Slot2Data : IPlatfomGameData
    {
        /// <summary>
        /// 最大線數
        /// </summary>
        public const int MAX_LINE = 8;

        /// <summary>Machine states under the names the machine grid uses (MachineData.MACHINE_STATE_*).</summary>
        public enum MachineState
        {
            /// <summary>
            /// Member values equal the MachineData constants, so a MachineData.State int can be
            /// cast straight to this enum; for example, 3 becomes KEEPING. The 0 held by a fresh
            /// MachineData matches no member.
            /// </summary>
            EMPTY = MachineData.MACHINE_STATE_EMPTY,
            PLAYING = MachineData.MACHINE_STATE_PLAY,
            KEEPING = MachineData.MACHINE_STATE_RESERVE,
        }

        /// <summary>"sign_in_type" of a sign-in: the machine given by machine_no, or one the server picks.</summary>
        public enum SignInType
        {
            MACHINE_NO = 1,
            AUTO = 2,
        }

        public enum Slot2GameEvent
        {
            /// <summary>
            /// This aliases Slot2EventType.OnUpdateMachineData as an enum member. The dispatch
            /// calls in this class pass Slot2EventType ids directly, not this enum.
            /// </summary>
            UPDATE_MACHINE_INFO = Slot2EventType.OnUpdateMachineData,
        }

        /// <summary>
        /// 遊戲模式
        /// </summary>
        public enum PlayModeType
        {
            /// <summary>
            /// In Normal mode, a BetType assignment that matches the current list is ignored.
            /// UseTicket always replaces the list, and it also makes each successful
            /// ParsePlayResult lower Ticket.SpinTimes.
            /// </summary>
            Normal,
            UseTicket
        }

        /// <summary>
        /// 轉動時回傳碼
        /// </summary>
        public enum ReplySpinError
        {
            /// <summary>
            /// Members are numbered from 0 in declared order. If the errno carried by DO_BET is
            /// cast to this enum, 0 maps to Success and 4 maps to BetFail.
            /// </summary>
            Success,
            Fail,
            PramError,
            Frequently,
            BetFail,
            SpendMoneyFail
        }

        /// <summary>
        /// 停止時回傳碼
        /// </summary>
        public enum ReplyResultError
        {
            /// <summary>
            /// By declaration order, Success is 0 and Fail is 1, matching the errno convention that
            /// ParsePlayResult treats as success only at 0.
            /// </summary>
            Success,
            Fail
        }

        /// <summary>
        /// 福利轉盤獎勵類型
        /// </summary>
        public enum RewardCase
        {
            /// <summary>
            /// These are explicit values with a gap, since 2 to 4 are unused. ParseMyRecord casts
            /// reward_case to this type and gives Jp1 and Jp2 fixed labels; every other value,
            /// defined or not, gets a multiplier label.
            /// </summary>
            Normal = 1,
            GetStrawberry = 5,
            GetPeach = 6,
            GetPineapple = 7,
            StrawberryReward = 8,
            PeachReward = 9,
            PineappleReward = 10,
            Jp1 = 11,
            Jp2 = 12
        }

        /// <summary>
        /// 三條線獎勵類型
        /// </summary>
        public enum SpecialRewardCase
        {
            /// <summary>
            /// DiskData.SpecialCase stores this as a plain int read from pattern sp_case, so cast
            /// it before comparing. 0 (None) is also what a fresh DiskData holds.
            /// </summary>
            None = 0,
            Fruit = 1,
            AnyBar = 2,
            Cherry = 3,
            Orange = 4,
            Mango = 5,
            Grape = 6,
            WaterMelon = 7,
            Bar1 = 8,
            Bar2 = 9,
            Bar3 = 10,
            Red7 = 11,
            Red7_2 = 12,
            Red7_3 = 13,
            Red7_4 = 14,
            Red7_5 = 15
        }

        /// <summary>
        /// 機台
        /// </summary>
        public class MachineData
        {
            /// <summary>
            /// 機台未被使用
            /// </summary>
            public const int MACHINE_STATE_EMPTY = 1;

            /// <summary>
            /// 機台遊戲中
            /// </summary>
            public const int MACHINE_STATE_PLAY = 2;

            /// <summary>
            /// 機台預約中
            /// </summary>
            public const int MACHINE_STATE_RESERVE = 3;

            /// <summary>
            /// _id is the machine number parsed from the JSON key in ParseMachineList.
            /// SetMachineData keys MachineList by its own id argument, and ParseMachineList passes
            /// this same value there.
            /// </summary>
            private int _id;
            private string _nickName;
            private int _winRate;
            private int _jp1Count;
            private int _jp2Count;

            /// <summary>
            /// _state holds one of the MACHINE_STATE_* values. The 0 set by the constructor is none
            /// of them, so a new MachineData counts as neither empty, playing nor reserved.
            /// </summary>
            private int _state;

            public MachineData()
            {
                _id         = 0;
                _nickName   = string.Empty;
                _winRate    = 0;
                _jp1Count   = 0;
                _jp2Count   = 0;

                _state      = 0;
            }

            public int Id
            {
                get { return _id; }
                set { _id = value; }
            }

            public string NickName
            {
                get { return _nickName; }
                set { _nickName = value; }
            }

            public int WinRate
            {
                get { return _winRate; }
                set { _winRate = value; }
            }

            public int Jp1Count
            {
                get { return _jp1Count; }
                set { _jp1Count = value; }
            }
            public int Jp2Count
            {
                get { return _jp2Count; }
                set { _jp2Count = value; }
            }

            public int State
            {
                get { return _state; }
                set { _state = value; }
            }
        }

        /// <summary>
        /// 參與者獲獎紀錄
        /// </summary>
        public class AwardRecordData
        {
            /// <summary>
            /// 歷史獎項種類1(皇冠JP)
            /// </summary>
            public const int AWARD_RECORD_TYPE_JP1 = 1;
            /// <summary>
            /// 歷史獎項種類2(超級幸運)
            /// </summary>
            public const int AWARD_RECORD_TYPE_JP2 = 2;
            /// <summary>
            /// 歷史獎項種類3(個人獎項)
            /// </summary>
            public const int AWARD_RECORD_TYPE_SELF = 3;

            /// <summary>
            /// This holds the winner name for JP1 and JP2 records, but ParseMyRecord stores a
            /// generated prize label here instead.
            /// </summary>
            private string _nickname;
            private int _machineID;
            private long _money;
            private int _total_bet;
            /// <summary>
            /// _timestamp is the key inside each record type's dictionary, so two records of one
            /// type with the same time cannot both be stored.
            /// </summary>
            private int _timestamp;

            public AwardRecordData()
            {
                _nickname  = string.Empty;
                _machineID = 0;
                _money     = 0;
                _timestamp = 0;
            }

            public string Nickname
            {
                get { return _nickname; }
                set { _nickname = value; }
            }

            public int MachineID
            {
                get { return _machineID; }
                set { _machineID = value; }
            }

            public long Money
            {
                get { return _money; }
                set { _money = value; }
            }

            public int TotalBet
            {
                get { return _total_bet; }
                set { _total_bet = value; }
            }

            public int Timestamp
            {
                get { return _timestamp; }
                set { _timestamp = value; }
            }
        }

        /// <summary>
        /// 預約機台資訊
        /// </summary>
        public class KeepingMachineData
        {
            /// <summary>
            /// Filled from reserve_time by ParseKeepingData. It is compared against GameTime's
            /// adjusted time in Cooldown.
            /// </summary>
            private long _endTime;
            private int _machineID;

            public KeepingMachineData()
            {
                _machineID = 0;
                _endTime   = 0;
            }

            public int MachineID
            {
                get { return _machineID; }
                set { _machineID = value; }
            }

            public long EndTime
            {
                get { return _endTime; }
                set { _endTime = value; }
            }

            public int Cooldown
            {
                // Computed on each read as EndTime minus GameTime.instance.GetAdjustTime(); for
                // example, EndTime 1000 with an adjusted time of 940 gives 60. The result is zero
                // or negative once the end time is reached.
                get { return (int)_endTime - GameTime.instance.GetAdjustTime(); }
            }
        }

        /// <summary>
        /// 目前機台資訊
        /// </summary>
        public class PlayingMachineData
        {
            /// <summary>
            /// These fields are filled only by ParseMachineData, from award_rate, jp1_cnt, jp2_cnt,
            /// add_reserve_time, add_vip_reserve_time and player_vip.
            /// </summary>
            private int _jp1Count;
            private int _jp2Count;
            private int _bounsCount;
            private int _winRate;
            private int _sysKeepTime;
            private int _vipKeepTime;
            private int _vipLevel;

            public PlayingMachineData()
            {
                _jp1Count     = 0;
                _jp2Count     = 0;
                _bounsCount   = 0;
                _winRate      = 0;
                _sysKeepTime  = 0;
                _vipKeepTime  = 0;
                _vipLevel     = 0;
            }

            public int Jp1Count
            {
                get { return _jp1Count; }
                set { _jp1Count = value; }
            }

            public int Jp2Count
            {
                get { return _jp2Count; }
                set { _jp2Count = value; }
            }

            public int BounsCount
            {
                get { return _bounsCount; }
                set { _bounsCount = value; }
            }

            public int WinRate
            {
                get { return _winRate; }
                set { _winRate = value; }
            }

            public int SysKeepTime
            {
                get { return _sysKeepTime; }
                set { _sysKeepTime = value; }
            }

            public int VipKeepTime
            {
                get { return _vipKeepTime; }
                set { _vipKeepTime = value; }
            }

            public int VipLevel
            {
                get { return _vipLevel; }
                set { _vipLevel = value; }
            }
        }

        /// <summary>
        /// Ticket-mode state built by ParseTicketData. SpinTimes is the remaining count, which
        /// ParsePlayResult lowers in place after each successful stop.
        /// </summary>
        public class TicketData
        {
            private int _itemId;
            private int _bet;
            private int _betLine;
            private int _spinTimes;
            private long _winMoney;

            public TicketData()
            {
                _itemId     = 0;
                _bet        = 0;
                _betLine    = 0;
                _spinTimes  = 0;
                _winMoney   = 0;
            }

            public int ItemId
            {
                get { return _itemId; }
                set { _itemId = value; }
            }

            public int Bet
            {
                get { return _bet; }
                set { _bet = value; }
            }

            public int BetLine
            {
                get { return _betLine; }
                set { _betLine = value; }
            }

            public int SpinTimes
            {
                get { return _spinTimes; }
                set { _spinTimes = value; }
            }

            public long WinMoney
            {
                get { return _winMoney; }
                set { _winMoney = value; }
            }

            public Game.Project.Data.ItemDetail ItemDetail
            {
                get
                {
                    // Calls ItemManager.CreateItemDetail on every read with the current ItemId, so
                    // this class caches nothing.
                    return Game.Project.Manager.ItemManager.CreateItemDetail((uint)_itemId, 1);
                }
            }
        }

        /// <summary>
        /// One spin result built by ParsePlayResult. When the field is null, the list getters and
        /// the Joker getter create an empty value on first read, so readers never get null back
        /// even though ParsePlayResult assigns null for missing keys.
        /// </summary>
        public class DiskData
        {
            /// <summary>
            /// Filled from the two-element pattern joker array: index 0 becomes JokerPos and index
            /// 1 becomes JokerPicId.
            /// </summary>
            public class JokerData
            {
                public int JokerPos { get; set; }
                public int JokerPicId { get; set; }
            }
            private long            _money;            //中獎金額                        
            private int             _rewardCase;       //獎項類型
            private int             _specialCase;      //三條線類型

            private List<int>       _red7s;             //紅7 ID array
            private List<int>       _lines;             //線 Position array
            private List<int>       _pics;              //盤面圖 ID array
            private JokerData       _joker;             //友情小丑 Position & PicId

            public DiskData()
            {
                _money      = 0;
                _rewardCase = 0;
                _specialCase = 0;
                _red7s = null;
                _lines = null;
                _pics = null;
                _joker = null;
            }

            public int RewardCase
            {
                get { return _rewardCase; }
                set { _rewardCase = value; }
            }

            public int SpecialCase
            {
                get { return _specialCase; }
                set { _specialCase = value; }
            }

            public List<int> Red7s
            {
                get
                {
                    // Lazy creation also replaces a null assigned through the setter. For example,
                    // ParsePlayResult sets Red7s to null when red_7 is absent, and the next read
                    // stores and returns a new empty list.
                    _red7s = _red7s == null ? new List<int>() : _red7s;
                    return _red7s;
                }
                set { _red7s = value; }
            }

            public List<int> Lines
            {
                get
                {
                    _lines = _lines == null ? new List<int>() : _lines;
                    return _lines;
                }
                set { _lines = value; }
            }

            public List<int> Pics
            {
                get
                {
                    // ParsePlayResult always fills pic, so this fallback matters mainly for a
                    // fresh DiskData or a null assigned by other code.
                    _pics = _pics == null ? new List<int>() : _pics;
                    return _pics;
                }
                set { _pics = value; }
            }

            public long Money
            {
                get { return _money; }
                set { _money = value; }
            }

            /// <summary>
            /// Reads through Joker, so it creates an empty JokerData if none exists. It is true
            /// only when both the position and the picture id are nonzero; with no joker key both
            /// stay 0 and the result is false.
            /// </summary>
            public bool HasJoker { get { return Joker.JokerPos != 0 && Joker.JokerPicId != 0; } }

            public JokerData Joker
            {
                get
                {
                    _joker = _joker == null ? new JokerData() : _joker;
                    return _joker;
                }
                set { _joker = value; }
            }
        }

        /// <summary>
        /// 歷史所有獎項List
        /// </summary>
        private Dictionary<int, Dictionary<int, AwardRecordData>> _awardRecordType2dataDic;

        /// <summary>
        /// 視點機台
        /// </summary>
        private int _focusMachineID;

        /// <summary>
        /// 全部機台數量
        /// </summary>
        private int _machineSum;

        /// <summary>
        /// 一頁有幾台
        /// </summary>
        private int _countPerPage;

        /// <summary>
        /// 目前機台編號
        /// </summary>
        private int _currentMachineNo;

        /// <summary>
        /// 遊戲中機台
        /// </summary>
        private int _playingMachineID;

        /// <summary>
        /// 遊戲中機台
        /// </summary>
        private PlayingMachineData _playingMachine;

        /// <summary>
        /// 機台清單
        /// </summary>
        private Dictionary<int, MachineData> _machineList;

        /// <summary>
        /// 皇冠獎池
        /// </summary>
        private long _jp1Money;

        /// <summary>
        /// 幸運獎池
        /// </summary>
        private long _jp2Money;

        /// <summary>
        /// 線數可選
        /// </summary>
        private bool _canChooseLine;

        /// <summary>
        /// 下注注數
        /// </summary>
        private List<int> _betType;

        /// <summary>
        /// 全部下注注數
        /// </summary>
        private List<int> _allbetType;

        /// <summary>
        /// 下注可選線數
        /// </summary>
        private List<int> _betLineType;

        /// <summary>
        /// 預約機台
        /// </summary>
        private KeepingMachineData _keepingData;

        /// <summary>
        /// ParseTicketData replaces this object wholesale. Only its SpinTimes is changed in place,
        /// by ParsePlayResult.
        /// </summary>
        private TicketData _ticketData;

        /// <summary>
        /// 遊戲結果
        /// </summary>
        private DiskData _diskResult;

        /// <summary>
        /// 目前位於的房間
        /// </summary>
        private string _roomId;

        /// <summary>
        /// 事件管理器
        /// </summary>
        private EventDispatcher<Slot2Event> _event;

        /// <summary>
        /// Starts FocusMachineID at 1 and makes every collection and nested object non-null. The
        /// list setters therefore can read Count on the old value without a null check, and callers
        /// can read any property before the first parse.
        /// </summary>
        public Slot2Data()
        {
            _event = new EventDispatcher<Slot2Event>();

            _machineList = new Dictionary<int, MachineData>();
            _awardRecordType2dataDic = new Dictionary<int, Dictionary<int, AwardRecordData>>();
            // Because focus starts at 1, the branch in SetMachineData that picks the first empty
            // machine runs only after FocusMachineID has been set to 0.
            _focusMachineID = 1;
            _machineSum = 0;
            _countPerPage = 0;
            _currentMachineNo = 1;
            _playingMachineID = 0;
            _playingMachine = new PlayingMachineData();
            _jp1Money = 0;
            _jp2Money = 0;
            _canChooseLine = false;
            _betType = new List<int>();
            _allbetType = new List<int>();
            _betLineType = new List<int>();
            _keepingData = new KeepingMachineData();
            _ticketData = new TicketData();
            _diskResult = new DiskData();
            _roomId = string.Empty;
        }

        /// <summary>
        /// 事件管理器
        /// </summary>
        public EventDispatcher<Slot2Event> Event
        {
            get { return _event; }
        }

        /// <summary>
        /// Outside callers change this, and so do SetMachineData and the KeepingMachine setter.
        /// Neither of those raises an event for the focus change.
        /// </summary>
        public int FocusMachineID
        {
            get { return _focusMachineID; }
            set { _focusMachineID = value; }
        }

        public int MachineSum
        {
            get { return _machineSum; }
            set { _machineSum = value; }
        }

        public int CountPerPage
        {
            get { return _countPerPage; }
            set { _countPerPage = value; }
        }

        public int CurrentMachineNo
        {
            get { return _currentMachineNo; }
            set { _currentMachineNo = value; }
        }

        public int PlayingMachineID
        {
            get { return _playingMachineID; }
            set { _playingMachineID = value; }
        }

        public PlayingMachineData PlayingMachine
        {
            get { return _playingMachine; }
            set { _playingMachine = value; }
        }

        public long Jp1Money
        {
            get { return _jp1Money; }
            set
            {
                // CHANGE_JP1 is dispatched on every assignment, even when the amount is unchanged.
                _jp1Money = value;
                Event.Dispatch((int)Slot2EventType.CHANGE_JP1);
            }
        }

        /// <summary>
        /// Same rule as Jp1Money: CHANGE_JP2 is raised on every set, with no comparison against the
        /// old amount.
        /// </summary>
        public long Jp2Money
        {
            get { return _jp2Money; }
            set
            {
                _jp2Money = value;
                Event.Dispatch((int)Slot2EventType.CHANGE_JP2);
            }
        }

        public bool CanChooseLine
        {
            get { return _canChooseLine; }
            set { _canChooseLine = value; }
        }

        /// <summary>
        /// Compares the old and new lists element by element. In Normal mode an identical list
        /// (same count, same values in the same order) is ignored, so CHANGE_BET_TYPE fires only on
        /// a real change: [10,20,50] followed by [10,20,50] sends nothing, while [10,20,100]
        /// replaces the list and sends.
        /// </summary>
        public List<int> BetType
        {
            get { return _betType; }
            set
            {
                // value must not be null, because its Count is read before anything else.
                bool isSame = _betType.Count == value.Count;
                if (isSame == true)
                {
                    for (int i = 0; i < _betType.Count; i++)
                    {
                        if (_betType[i] != value[i])
                        {
                            isSame = false;
                            break;
                        }
                    }
                }

                if (PlayMode == PlayModeType.Normal)
                {
                    if (isSame == false)
                    {
                        _betType = value;
                        Event.Dispatch((int)Slot2EventType.CHANGE_BET_TYPE);
                    }
                }
                else if (PlayMode == PlayModeType.UseTicket)
                {
                    // Ticket mode replaces the list and notifies even when the new list is
                    // identical.
                    _betType = value;
                    Event.Dispatch((int)Slot2EventType.CHANGE_BET_TYPE);
                }
                else
                    Log.Warn("No UpdateBetType process.[PlayMode({0})]", PlayMode);
            }
        }

        /// <summary>
        /// Unlike BetType, assigning here neither compares the lists nor raises an event.
        /// </summary>
        public List<int> AllBetType
        {
            get { return _allbetType; }
            set
            {
                _allbetType = value;
            }
        }

        public List<int> BetLineType
        {
            get { return _betLineType; }
            set
            {
                // Uses the same element-wise comparison as BetType but does not depend on
                // PlayMode. CHANGE_BET_LINE_TYPE fires only when the contents differ; going from
                // [8] to [1,2,...,8] fires it, and repeating [8] does not.
                bool isSame = _betLineType.Count == value.Count;
                if (isSame == true)
                {
                    for (int i = 0; i < _betLineType.Count; i++)
                    {
                        if (_betLineType[i] != value[i])
                        {
                            isSame = false;
                            break;
                        }
                    }
                }
                if (isSame == false)
                {
                    _betLineType = value;
                    Event.Dispatch((int)Slot2EventType.CHANGE_BET_LINE_TYPE);
                }
            }
        }

        /// <summary>
        /// Returns the live dictionary. Writes made through this reference raise no UPDATE_MACHINE
        /// event; within this class only SetMachineData adds or replaces entries.
        /// </summary>
        public Dictionary<int, MachineData> MachineList
        {
            get { return _machineList; }
        }

        /// <summary>
        /// Set only on a successful stop in ParsePlayResult, so after a failed stop it still holds
        /// the previous spin.
        /// </summary>
        public DiskData DiskResult
        {
            get { return _diskResult; }
            set
            {
                _diskResult = value;
            }
        }

        public KeepingMachineData KeepingMachine
        {
            get { return _keepingData; }
            set
            {
                _keepingData = value;
                // value must be non-null, because Cooldown is read from it. A live keep (Cooldown
                // above zero at assignment time) moves the focus to the kept machine, while an
                // expired one leaves the focus alone.
                if (_keepingData.Cooldown > 0)
                    _focusMachineID = _keepingData.MachineID;
                // CHANGE_KEEPING_MACHINE is raised on every assignment, whether or not the focus
                // moved.
                Event.Dispatch((int)Slot2EventType.CHANGE_KEEPING_MACHINE);
            }
        }

        /// <summary>
        /// No event is raised here. ParsePlayResult raises CHANGE_TICKET itself after changing
        /// SpinTimes in place.
        /// </summary>
        public TicketData Ticket
        {
            get { return _ticketData; }
            set { _ticketData = value; }
        }

        /// <summary>
        /// Auto-property that defaults to Normal, the first member with value 0. The BetType setter
        /// and ParsePlayResult read it.
        /// </summary>
        public PlayModeType PlayMode { get; set; }

        public string RoomId
        {
            get { return _roomId; }
            set { _roomId = value; }
        }

        /// <summary>
        /// 設定機台資料
        /// </summary>
        /// <param name="id"></param>
        /// <param name="data"></param>
        public void SetMachineData(int id, MachineData data)
        {
            // Inserts or replaces, so a repeated id overwrites the earlier MachineData.
            if (_machineList.ContainsKey(id) == true)
            {
                _machineList[id] = data;
            }
            else
            {
                _machineList.Add(id, data);
            }

            // The focus is taken only when it is 0 and this machine is empty. In one pass of
            // ParseMachineList the lowest-numbered empty machine therefore wins, because later
            // machines find the focus already nonzero.
            if (_focusMachineID == 0 && data.State == MachineData.MACHINE_STATE_EMPTY)
            {
                _focusMachineID = id;
            }

            // The id is boxed into paramsList[0] of the event.
            Event.Dispatch((int)Slot2EventType.UPDATE_MACHINE, new Slot2Event(id));
        }

        public void ClearAwardRecord(int type)
        {
            // A type that is missing or mapped to null is a silent no-op. Otherwise the inner
            // dictionary is emptied but kept in place.
            if (_awardRecordType2dataDic.ContainsKey(type) == false)
                return;
            if (_awardRecordType2dataDic[type] == null)
                return;

            _awardRecordType2dataDic[type].Clear();
        }

        /// <summary>
        /// Creates the type's dictionary on first use. A record whose Timestamp already exists for
        /// that type is dropped and the existing one kept; adding two JP1 records both at time 100
        /// keeps only the first.
        /// </summary>
        public void AddAwardRecord(int type, AwardRecordData data)
        {
            if (_awardRecordType2dataDic.ContainsKey(type) == false)
                _awardRecordType2dataDic.Add(type, new Dictionary<int, AwardRecordData>());

            if (_awardRecordType2dataDic[type] == null)
                _awardRecordType2dataDic[type] = new Dictionary<int, AwardRecordData>();

            if (_awardRecordType2dataDic[type].ContainsKey(data.Timestamp) == false)
                _awardRecordType2dataDic[type].Add(data.Timestamp, data);
        }

        public void RemoveAwardRecord(int type, AwardRecordData data)
        {
            if (_awardRecordType2dataDic.ContainsKey(type) == false)
                _awardRecordType2dataDic.Add(type, new Dictionary<int, AwardRecordData>());

            if (_awardRecordType2dataDic[type] == null)
                _awardRecordType2dataDic[type] = new Dictionary<int, AwardRecordData>();

            // Matches by Timestamp alone, so the stored record with that time is removed even if
            // its other fields differ. An unknown type is first added as an empty entry.
            if (_awardRecordType2dataDic[type].ContainsKey(data.Timestamp) == true)
                _awardRecordType2dataDic[type].Remove(data.Timestamp);
        }

        public List<AwardRecordData> GetAwardRecordList(int type)
        {
            if (_awardRecordType2dataDic.ContainsKey(type) == false)
                _awardRecordType2dataDic.Add(type, new Dictionary<int, AwardRecordData>());

            if (_awardRecordType2dataDic[type] == null)
                _awardRecordType2dataDic[type] = new Dictionary<int, AwardRecordData>();

            // Builds a new list from the inner dictionary's values, so adding to or removing from
            // the returned list does not change what is stored. An unknown type comes back as an
            // empty list and is left behind as an empty entry.
            return new List<AwardRecordData>(_awardRecordType2dataDic[type].Values);
        }

        /// <summary>
        /// 解析機台清單
        /// </summary>
        /// <param name="json"></param>
        public void ParseMachineList(string json)
        {
            // Expects a JSON object whose keys are machine numbers and whose values carry
            // award_rate, user_name, jp1_cnt, jp2_cnt and status.
            Dictionary<string, JToken> dic = JsonConvert.DeserializeObject<Dictionary<string, JToken>>(json);
            List<string> machineList = new List<string>(dic.Keys);
            // Sorts the keys numerically, not as text: keys "10", "2" and "9" are processed as 2,
            // 9, 10, which decides the first empty machine that SetMachineData focuses. A
            // non-numeric key makes Convert.ToInt32 throw FormatException.
            machineList.Sort((x, y) => Convert.ToInt32(x).CompareTo(Convert.ToInt32(y)));
            for (int i = 0; i < machineList.Count; i ++)
            {
                string no = machineList[i];
                // Each entry is parsed again from its text into a JObject so fields can be indexed
                // by name. The int casts below throw if a field is missing, while a missing
                // user_name simply gives a null nickname.
                JObject root = JObject.Parse(dic[no].ToString());
                int wp = (int)root["award_rate"];
                string nk = (string)root["user_name"];
                int jp1 = (int)root["jp1_cnt"];
                int jp2 = (int)root["jp2_cnt"];
                int state = (int)root["status"];

                MachineData machine = new MachineData();
                machine.Id = Convert.ToInt32(no);
                machine.Jp1Count = jp1;
                machine.Jp2Count = jp2;
                machine.NickName = nk;
                machine.State = state;
                machine.WinRate = wp;

                SetMachineData(machine.Id, machine);

                Event.Dispatch((int)Slot2EventType.UPDATE_MACHINE, new Slot2Event(Convert.ToInt32(no)));
            }
        }

        public void ParseKeepingData(string json)
        {
            Dictionary<string, JToken> root = JsonConvert.DeserializeObject<Dictionary<string, JToken>>(json);
            // Both keys are required. Indexing the Dictionary with a missing key throws
            // KeyNotFoundException, as it does in the other Dictionary-based parsers here.
            long et = (long)root["reserve_time"];
            int no = (int)root["no"];

            KeepingMachineData data = new KeepingMachineData();
            data.EndTime   = et;
            data.MachineID = no;
            
            // Assigning through KeepingMachine rather than the field applies its focus rule and
            // raises CHANGE_KEEPING_MACHINE.
            KeepingMachine = data;
        }

        public void ParseTicketData(string json)
        {
            // All four keys are required. A missing key yields a null token, and the ToObject call
            // on it then fails.
            JToken root = JsonConvert.DeserializeObject<JToken>(json);
            TicketData data = new TicketData();
            data.ItemId     = root["item_id"].ToObject<int>();
            data.Bet        = root["bet"].ToObject<int>();
            data.BetLine    = root["bet_line"].ToObject<int>();
            data.SpinTimes  = root["spin_times"].ToObject<int>();

            // The Ticket setter raises no event, so nothing is notified of the new ticket here,
            // and WinMoney stays at 0.
            Ticket = data;
        }

        /// <summary>
        /// 解析注數清單
        /// </summary>
        /// <param name="json"></param>
        public void ParseBetList(string json)
        {
            List<int> tempList = JsonConvert.DeserializeObject<List<int>>(json);
            // The list is sorted ascending before assignment, so the server's ordering does not
            // affect the BetType comparison: [50,10,20] and [10,20,50] both become [10,20,50], and
            // the second causes no event in Normal mode.
            tempList.Sort((x, y) => x.CompareTo(y));
            BetType = tempList;
        }

        public void ParseAllBetList(string json)
        {
            List<int> tempList = JsonConvert.DeserializeObject<List<int>>(json);
            tempList.Sort((x, y) => x.CompareTo(y));
            // Sorted the same way, but stored without any comparison or event.
            AllBetType = tempList;
        }

        /// <summary>
        /// 解析線數清單
        /// </summary>
        public void ParseBetLineList()
        {
            List<int> lineList = new List<int>();
            // Builds the line list from CanChooseLine instead of JSON, reading the flag from the
            // Slot2Data that PlayerData.Instance.GetPlatformGameData<Slot2Data>() returns. True
            // gives [1,2,...,8] and false gives just [8].
            if (PlayerData.Instance.GetPlatformGameData<Slot2Data>().CanChooseLine == true)
            {
                for (int i = 1; i <= MAX_LINE; i++)
                {
                    lineList.Add(i);
                }
            }
            else
            {
                lineList.Add(MAX_LINE);
            }

            // The BetLineType setter raises CHANGE_BET_LINE_TYPE only if this list differs from
            // the current one.
            BetLineType = lineList;
        }

        /// <summary>
        /// 解析跑馬燈jp1資料
        /// </summary>
        /// <param name="json"></param>
        private void ParseJp1Record(string json)
        {
            // Expects a JSON array of objects with machine_no, money, name and time. bet is
            // optional and stays 0 when absent.
            List<Dictionary<string, JToken>> historys = JsonConvert.DeserializeObject<List<Dictionary<string, JToken>>>(json);

            for (int i = 0; i < historys.Count; i ++)
            {
                int machineNo  = (int)historys[i]["machine_no"];
                int money      = (int)historys[i]["money"];
                string name    = (string)historys[i]["name"];
                int timestamp  = (int)historys[i]["time"];
                int bet = 0;
                if (historys[i].ContainsKey("bet"))
                    bet = (int)historys[i]["bet"];

                AwardRecordData data = new AwardRecordData();
                data.MachineID = machineNo;
                data.Money     = money;
                data.Nickname  = name;
                data.TotalBet  = bet;
                data.Timestamp = timestamp;

                // AddAwardRecord drops duplicate times within JP1. No event is raised here;
                // ParsePriceRecord raises CHANGE_AWARD_RECORD after all sections are read.
                AddAwardRecord((int)AwardRecordData.AWARD_RECORD_TYPE_JP1, data);
            }
        }

        /// <summary>
        /// 解析跑馬燈jp2資料
        /// </summary>
        /// <param name="json"></param>
        private void ParseJp2Record(string json)
        {
            // Uses the same layout and rules as the JP1 parser, but stores records under
            // AWARD_RECORD_TYPE_JP2.
            List<Dictionary<string, JToken>> historys = JsonConvert.DeserializeObject<List<Dictionary<string, JToken>>>(json);

            for (int i = 0; i < historys.Count; i ++)
            {
                int machineNo  = (int)historys[i]["machine_no"];
                int money      = (int)historys[i]["money"];
                string name    = (string)historys[i]["name"];
                int timestamp  = (int)historys[i]["time"];
                int bet = 0;
                if (historys[i].ContainsKey("bet"))
                    bet = (int)historys[i]["bet"];

                AwardRecordData data = new AwardRecordData();
                data.MachineID = machineNo;
                data.Money = money;
                data.Nickname = name;
                data.TotalBet = bet;
                data.Timestamp = timestamp;

                AddAwardRecord((int)AwardRecordData.AWARD_RECORD_TYPE_JP2, data);
            }
        }

        /// <summary>
        /// 解析我的中獎紀錄
        /// </summary>
        /// <param name="json"></param>
        private void ParseMyRecord(string json)
        {
            // Personal wins carry no player name, so reward_case picks the label that is stored in
            // Nickname instead.
            List<Dictionary<string, JToken>> historys = JsonConvert.DeserializeObject<List<Dictionary<string, JToken>>>(json);

            for (int i = 0; i < historys.Count; i ++)
            {
                int machineNo  = (int)historys[i]["machine_no"];
                int money      = (int)historys[i]["money"];
                int rewardCase = (int)historys[i]["reward_case"];
                int timestamp  = (int)historys[i]["time"];
                // bet defaults to 1 rather than 0 because it is the divisor in the multiplier
                // label. A missing bet therefore shows money itself as the multiplier.
                int bet        = 1;
                if (historys[i].ContainsKey("bet"))
                    bet = (int)historys[i]["bet"];
                // TotalBet stores total_bet, which defaults to 0. bet is used only to build the
                // label.
                int total_bet  = 0;
                if (historys[i].ContainsKey("total_bet"))
                    total_bet = (int)historys[i]["total_bet"];

                AwardRecordData data = new AwardRecordData();
                data.MachineID = machineNo;
                data.Money     = money;
                data.TotalBet  = total_bet;
                data.Timestamp = timestamp;
                RewardCase mode = (RewardCase)rewardCase;
                switch (mode)
                {
                    case RewardCase.Jp1:
                        data.Nickname = string.Format("皇冠彩金");
                        break;
                    case RewardCase.Jp2:
                        data.Nickname = string.Format("金星彩金");
                        break;
                    case RewardCase.Normal:
                        // Uses integer division: money 500 with bet 50 gives "10倍彩金", and money 75
                        // with bet 50 gives "1倍彩金".
                        data.Nickname = string.Format("{0}倍彩金", money / bet);
                        break;
                    default:
                        data.Nickname = string.Format("{0}倍彩金", money / bet);
                        break;
                }
                
                // Stored under AWARD_RECORD_TYPE_SELF, which ParsePriceRecord never clears. These
                // records accumulate across calls, with duplicates removed by time.
                AddAwardRecord((int)AwardRecordData.AWARD_RECORD_TYPE_SELF, data);
            }
        }

        /// <summary>
        /// 解析得獎紀錄清單
        /// </summary>
        /// <param name="json"></param>
        public void ParsePriceRecord(string json)
        {
            Dictionary<string, JToken> root = JsonConvert.DeserializeObject<Dictionary<string, JToken>>(json);
            // The JP1 and JP2 lists are emptied before errno is checked, so an error reply leaves
            // them empty. The personal list is not cleared here.
            ClearAwardRecord(AwardRecordData.AWARD_RECORD_TYPE_JP1);
            ClearAwardRecord(AwardRecordData.AWARD_RECORD_TYPE_JP2);

            // On a nonzero errno no section is parsed and CHANGE_AWARD_RECORD is not raised,
            // although the JP lists were already cleared.
            int errno = (int)root["errno"];
            if (errno != 0)
                return;

            // Each section is optional, and its JSON text is handed to the matching private parser
            // in the order jp1, jp2, mine.
            if (root.ContainsKey("jp1"))
                ParseJp1Record(root["jp1"].ToString());
            if (root.ContainsKey("jp2"))
                ParseJp2Record(root["jp2"].ToString());
            if (root.ContainsKey("mine"))
                ParseMyRecord(root["mine"].ToString());

            Event.Dispatch((int)Slot2EventType.CHANGE_AWARD_RECORD);
        }

        /// <summary>
        /// 解析遊戲中機台資料
        /// </summary>
        /// <param name="json"></param>
        public void ParseMachineData(string json)
        {
            Dictionary<string, JToken> root = JsonConvert.DeserializeObject<Dictionary<string, JToken>>(json);

            // A nonzero errno returns before PlayingMachine is replaced, so the previous data
            // stays and UPDATE_FINISH_NOTICE_READY is not raised.
            int errno = (int)root["errno"];
            if (errno != 0)
                return;

            int wp = (int)root["award_rate"]; // 機率
            int jp1 = (int)root["jp1_cnt"]; // 累積幾轉
            int jp2 = (int)root["jp2_cnt"]; // 累積幾轉 
            int keepTime = (int)root["add_reserve_time"];
            int vipKeepTime = (int)root["add_vip_reserve_time"];
            int vipLevel = (int)root["player_vip"];

            // A new object replaces PlayingMachine rather than updating the old one, so references
            // taken earlier keep the old values.
            PlayingMachineData machine = new PlayingMachineData();
            machine.Jp1Count    = jp1;
            machine.Jp2Count    = jp2;
            machine.SysKeepTime = keepTime;
            machine.VipKeepTime = vipKeepTime;
            machine.VipLevel    = vipLevel;
            machine.WinRate     = wp;

            PlayingMachine = machine;

            Event.Dispatch((int)Slot2EventType.UPDATE_FINISH_NOTICE_READY);
        }

        /// <summary>
        /// 解析機台指令
        /// </summary>
        /// <param name="json"></param>
        public void ParseMachineNotice(string json)
        {
            Dictionary<string, JToken> root = JsonConvert.DeserializeObject<Dictionary<string, JToken>>(json);

            // cmd is optional and treated as 0 when absent. Only cmd 1 is handled, passing
            // wait_reply_time as paramsList[0] of UPDATE_FINISH_NOTICE_CLOSE; any other value is
            // ignored.
            int cmd = root.ContainsKey("cmd") ? (int)root["cmd"] : 0;
            if (cmd == 1)
            {
                int waitSec = (int)root["wait_reply_time"];
                Event.Dispatch((int)Slot2EventType.UPDATE_FINISH_NOTICE_CLOSE, new Slot2Event(waitSec));
            }
        }

        public void ParseBetListByMachineReplyBetList(string json)
        {
            Dictionary<string, JToken> root = JsonConvert.DeserializeObject<Dictionary<string, JToken>>(json);

            // Runs the three list updates in order: bets, all bets, then lines. Each list setter
            // decides on its own whether to raise its change event.
            ParseBetList(root["bet_list"].ToString());
            ParseAllBetList(root["all_bet_list"].ToString());
            ParseBetLineList();
        }

        /// <summary>
        /// 解析下注結果
        /// </summary>
        /// <param name="json"></param>
        public void ParseBetResult(string json)
        {
            Dictionary<string, JToken> root = JsonConvert.DeserializeObject<Dictionary<string, JToken>>(json);

            // errno is forwarded as paramsList[0] of DO_BET whatever its value. Nothing else in
            // the reply is read.
            int errno = root["errno"].ToObject<int>();
            Event.Dispatch((int)Slot2EventType.DO_BET, new Slot2Event(errno));
        }

        /// <summary>
        /// 解析停止結果
        /// </summary>
        /// <param name="json"></param>
        public void ParsePlayResult(string json)
        {
            Dictionary<string, JToken> root = JsonConvert.DeserializeObject<Dictionary<string, JToken>>(json);

            int errno = root["errno"].ToObject<int>();
            // A nonzero errno skips all result parsing, and DO_PLAY is still raised below with
            // that errno.
            if (errno == 0)
            {
                // pattern_data is deserialized again from its text so its keys can be tested with
                // ContainsKey. case, sp_case and pic are required.
                Dictionary<string, JToken> pattern = JsonConvert.DeserializeObject<Dictionary<string, JToken>>(root["pattern_data"].ToString());

                DiskData data   = new DiskData();
                data.Money      = root["money"].ToObject<long>();
                data.RewardCase = pattern["case"].ToObject<int>();
                data.SpecialCase = pattern["sp_case"].ToObject<int>();
                data.Pics       = pattern["pic"].ToObject<List<int>>();
                // A missing line or red_7 is stored as null, which the DiskData getters turn into
                // an empty list on read.
                data.Lines      = pattern.ContainsKey("line") ? pattern["line"].ToObject<List<int>>() : null;
                data.Red7s      = pattern.ContainsKey("red_7") ? pattern["red_7"].ToObject<List<int>>() : null;
                if (pattern.ContainsKey("joker") == true)
                {
                    // joker is a [position, picture id] array. An array with fewer than two
                    // elements makes the indexing throw.
                    List<int> value = pattern["joker"].ToObject<List<int>>();
                    data.Joker.JokerPos   = value[0];
                    data.Joker.JokerPicId = value[1];
                }
                else
                {
                    // Null here makes the Joker getter produce an empty JokerData later, so
                    // HasJoker is false.
                    data.Joker = null;
                }

                // DiskResult is replaced before DO_PLAY is dispatched, so listeners reading it see
                // the new spin.
                DiskResult = data;

                // The count decreases locally on every successful stop in ticket mode. It stops
                // at 0 and never goes negative.
                if (PlayMode == PlayModeType.UseTicket && Ticket != null && Ticket.SpinTimes != 0)
                {
                    Ticket.SpinTimes--;
                    Event.Dispatch((int)Slot2EventType.CHANGE_TICKET);
                }
            }

            // Raised for success and failure alike, with errno in paramsList[0]. On success,
            // CHANGE_TICKET (if raised) comes first.
            Event.Dispatch((int)Slot2EventType.DO_PLAY, new Slot2Event(errno));
        }

        public void ParseLobbyReconnect(string json)
        {
            // Raises LOBBY_RECONNECT with a Slot2Event whose paramsList is null. The reply content
            // is not parsed here.
            Event.Dispatch((int)Slot2EventType.LOBBY_RECONNECT, new Slot2Event());
        }

        public void ParseGameReconnect(string json)
        {
            // Same as the lobby case, but raises GAME_RECONNECT with an argument-free Slot2Event.
            Event.Dispatch((int)Slot2EventType.GAME_RECONNECT, new Slot2Event());
        }

        public void ParseLobbySwitchRoom()
        {
            // Takes no reply text and raises LOBBY_SWITCH_ROOM with an argument-free Slot2Event.
            Event.Dispatch((int)Slot2EventType.LOBBY_SWITCH_ROOM, new Slot2Event());
        }
    }
}
