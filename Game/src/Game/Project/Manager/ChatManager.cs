/*
 * Keeps a client's chat state. Public messages are stored in per-type lists, with the latest
 * message of each type held for a rotating notice. Private messages are stored per sender name,
 * and the private-chat player list keeps one selected partner. Each add appends the message, then
 * trims the oldest after sorting by timestamp: 100 per public type and 30 per sender. Public adds
 * also replace that type's notice entry. The add methods either dispatch Event (code 1 for public,
 * code 2 with the sender for private) or stay silent. Cooldown checks compare stored times with
 * GameTime's adjusted time.
 */
using Game.Common;
using Game.Core.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Game.Project.Comparer;
using Game.Project.Definition;
using Game.Project.Data;
using Game.Core.Event;

namespace Game.Project.Manager
{
    /// <summary>
    /// 聊天管理器
    /// </summary>
    public class ChatManager : SingletonBase<ChatManager>
    {
        #region 公共頻道變數

        /// <summary>
        /// Public messages keyed by message type; each list is capped at maxDataNum by
        /// CheckPublicChatMessage and is read back through PublicChatList for types 1, 7 and 2.
        /// </summary>
        private Dictionary<int, List<ChatData>> _dict;

        /// <summary>
        /// Holds at most one message per type, because Enqueue empties the queue before adding;
        /// Dequeue reads it in _orderList order.
        /// </summary>
        private Dictionary<int, Queue<ChatData>> _chatDict;

        #endregion

        #region 私訊頻道變數

        /// <summary>
        /// Private messages keyed by the exact data.From string; the default string comparer is
        /// case-sensitive, unlike the case-insensitive player lookups below.
        /// </summary>
        private Dictionary<string, List<ChatData>> _privateChatDict;
        
        #endregion

        /// <summary>
        /// 最大有效資料數量
        /// </summary>
        private int maxDataNum = 100;

        /// <summary>
        /// Replaced wholesale by SetPlayerInfoList, which stores the caller's list object after
        /// sorting it in place.
        /// </summary>
        private List<ChatPlayerInfo> _playerList;

        /// <summary>
        /// 玩家查詢顯示欄位
        /// </summary>
        public Credit SearchPlayerCredit { get { return _bankCreditData; } }

        /// <summary>
        /// 接收器
        /// </summary>
        public EventDispatcher<ChatEvent> Event { get; private set; }

        /// <summary>
        /// Priority order for Dequeue: type 1 first, then type 2; type 7 entries are enqueued but
        /// this list never reaches them.
        /// </summary>
        private List<int> _orderList;

        /// <summary>
        /// Created once here and exposed read-only through SearchPlayerCredit; nothing in this
        /// class replaces it.
        /// </summary>
        private Credit _bankCreditData;

        public ChatManager()
        {
            _bankCreditData = new Credit();
            Event = new EventDispatcher<ChatEvent>();
            _dict = new Dictionary<int, List<ChatData>>();
            _chatDict = new Dictionary<int, Queue<ChatData>>();
            _privateChatDict = new Dictionary<string, List<ChatData>>();
            _playerList = new List<ChatPlayerInfo>();
            _orderList = new List<int>() { 1, 2 };
        }

        #region 公共頻道

        /// <summary>
        /// 免費喊話 CD時間
        /// </summary>
        public int PublicCDTime { get; set; }

        /// <summary>
        /// Builds a new list on every read, so callers can reorder it without touching the stored
        /// lists, though the ChatData objects are shared. It also creates empty lists for types 1,
        /// 7 and 2 as a side effect. The result is sorted oldest first; List.Sort is not stable, so
        /// entries with equal timestamps can come out in any order.
        /// </summary>
        public List<ChatData> PublicChatList
        {
            get
            {
                if (!_dict.ContainsKey(1))
                {
                    _dict[1] = new List<ChatData>();
                }
                if (!_dict.ContainsKey(7))
                {
                    _dict[7] = new List<ChatData>();
                }
                if (!_dict.ContainsKey(2))
                {
                    _dict[2] = new List<ChatData>();
                }

                List<ChatData> newList = new List<ChatData>();
                for (int i = 0; i < _dict[1].Count; ++i)
                    newList.Add(_dict[1][i]);

                for (int i = 0; i < _dict[7].Count; ++i)
                    newList.Add(_dict[7][i]);

                for (int i = 0; i < _dict[2].Count; ++i)
                    newList.Add(_dict[2][i]);

                // SortList sorts in place and returns the same instance, so the reassignment
                // changes nothing.
                newList = SortList(newList);
                return newList;
            }
        }

        /// <summary>
        /// Same storing, trimming and notice update as AddPublicChatMessage, but nothing is
        /// dispatched, so Event listeners are not told about these messages.
        /// </summary>
        public void AddPublicChatMessageFromRedis(ChatData data)
        {
            if (!_dict.ContainsKey(data.Type))
            {
                _dict[data.Type] = new List<ChatData>();
            }

            _dict[data.Type].Add(data);
            CheckPublicChatMessage(data);

            //加入左下角的Queue
            Enqueue(data);
        }


        public void AddPublicChatMessage(ChatData data)
        {
            if (!_dict.ContainsKey(data.Type))
            {
                _dict[data.Type] = new List<ChatData>();
            }

            _dict[data.Type].Add(data);
            CheckPublicChatMessage(data);

            //加入左下角的Queue
            Enqueue(data);

            // Dispatches code 1 with no ChatEvent payload, unlike the private path.
            Event.Dispatch(1);
        }

        /// <summary>
        /// 公頻系統公告訊息(自動加時間戳taimeStamp)
        /// </summary>
        /// <param name="strID"></param>
        public void AddPublicNoticeMessage(int strID)
        {
            // System notice stored as type 7 and stamped with the current adjusted time; going
            // through AddPublicChatMessage means it is trimmed, enqueued and dispatched like any
            // other message.
            ChatData data = new ChatData();
            data.Type = 7;
            data.Message = DefString.GetString(strID);
            data.TimeStamp = GameTime.instance.GetAdjustTime();
            AddPublicChatMessage(data);
        }

        /// <summary>
        /// 檢查List內公共頻道訊息數量
        /// </summary>
        private void CheckPublicChatMessage(ChatData data)
        {
            if (!_dict.ContainsKey(data.Type))
            {
                return;
            }

            // Trims only once a type exceeds the cap. Example: with 101 stored, removeNum is 1;
            // after the ascending sort, index 0 holds the oldest message, and that one is dropped.
            if (_dict[data.Type].Count > maxDataNum)
            {
                int removeNum = _dict[data.Type].Count - maxDataNum;

                // The sort must come before RemoveRange so that the front of the list really holds
                // the oldest entries.
                List<ChatData> tempData = SortList(_dict[data.Type]); 
                _dict[data.Type] = tempData;
                _dict[data.Type].RemoveRange(0, removeNum);
            }
        }

        /// <summary>
        /// 檢查CD時間
        /// </summary>
        public bool CheckPublicCDTime()
        {
            // PublicCDTime is a point in time in the same units as GetAdjustTime. Example:
            // PublicCDTime 100 and a current time of 100 returns true; only a future value blocks
            // sending.
            if (PublicCDTime > GameTime.instance.GetAdjustTime())
                return false;
            else
                return true;
        }

        /// <summary>
        /// 清除目前玩家資料
        /// </summary>
        public void ClearPublicChat()
        {
            // Empties only type 1; type 7 and type 2 lists and the notice queues are kept.
            if (_dict.ContainsKey(1))
            {
                _dict[1].Clear();
            }
        }

        #endregion

        #region 左下角 IconNotice

        /// <summary>
        /// 排程輪播清單
        /// 入隊
        /// </summary>
        /// <param name="data"></param>
        public void Enqueue(ChatData data)
        {
            // A type's queue is created on first use.
            if (!_chatDict.ContainsKey(data.Type))
            {
                _chatDict[data.Type] = new Queue<ChatData>();
            }
            // Empties the queue so the new message replaces any older one of the same type.
            while (_chatDict[data.Type].Count >= 1) //取代舊資料
            {
                _chatDict[data.Type].Dequeue();
            }

            _chatDict[data.Type].Enqueue(data);
        }

        /// <summary>
        /// 排程輪播清單
        /// 出隊
        /// </summary>
        /// <returns></returns>
        public ChatData Dequeue()
        {
            // Example: with one type-1 and one type-2 entry queued, the first call returns the
            // type-1 message, the second returns type 2, and the third returns null.
            for (int i = 0; i < _orderList.Count; ++i)
            {
                if (!_chatDict.ContainsKey(_orderList[i]))
                    continue;
                if (_chatDict[_orderList[i]].Count > 0)
                    return _chatDict[_orderList[i]].Dequeue();
            }
            return null;
        }
        #endregion

        #region 私訊頻道

        /// <summary>
        /// 取得指定名稱訊息列表
        /// </summary>
        /// <param name="nickName"></param>
        /// <returns></returns>
        public List<ChatData> PrivateChatList(string nickName)
        {
            // Returns a sorted copy. Asking for an unknown name leaves an empty entry under that
            // name.
            List<ChatData> data = new List<ChatData>();

            if (!_privateChatDict.ContainsKey(nickName))
            {
                _privateChatDict[nickName] = new List<ChatData>();
            }

            for (int i = 0; i < _privateChatDict[nickName].Count; i++)
            {
                data.Add(_privateChatDict[nickName][i]);
            }

            data = SortList(data);

            return data;
        }

        /// <summary>
        /// DB資料
        /// 新增訊息
        /// </summary>
        /// <param name="data"></param>
        public void AddPrivateChatMessageFromDB(ChatData data)
        {
            // Stored under data.From; the notice method sets From to the conversation partner's
            // name, so From acts as the conversation key.
            string from = data.From;

            if (!_privateChatDict.ContainsKey(from))
            {
                _privateChatDict[from] = new List<ChatData>();
            }

            _privateChatDict[from].Add(data);
            // Trimming runs after the add, so a list briefly reaches 31 before dropping back to
            // 30.
            CheckPrivateChatMessage(data);
        }
        
        /// <summary>
        /// 取得資料
        /// 新增訊息
        /// </summary>
        /// <param name="data"></param>
        public void AddPrivateChatMessage(ChatData data)
        {
            string from = data.From;

            if (!_privateChatDict.ContainsKey(from))
            {
                _privateChatDict[from] = new List<ChatData>();
            }

            _privateChatDict[from].Add(data);
            CheckPrivateChatMessage(data);

            // Listeners receive the sender name as ParamsList[0].
            Event.Dispatch(2, new ChatEvent(from));
        }

        /// <summary>
        /// 私頻系統公告訊息(自動加時間戳taimeStamp)
        /// </summary>
        /// <param name="strID"></param>
        /// <param name="nickName"></param>
        public void AddPrivateNoticeMessage(int strID, string nickName)
        {
            // Type 7 notice placed in the conversation with nickName; it is stored, trimmed and
            // dispatched with code 2 like a received message.
            ChatData data = new ChatData();
            data.Type = 7;
            data.Message = DefString.GetString(strID);
            data.TimeStamp = GameTime.instance.GetAdjustTime();
            data.From = nickName;

            AddPrivateChatMessage(data);
        }

        /// <summary>
        /// 檢查List內私頻訊息數量
        /// </summary>
        /// <param name="data"></param>
        private void CheckPrivateChatMessage(ChatData data)
        {
            string from = data.From;

            if (!_privateChatDict.ContainsKey(from))
            {
                return;
            }

            // Per-conversation cap of 30. Example: 31 stored gives removeNum 1, and the oldest
            // message after sorting is removed.
            if (_privateChatDict[from].Count > 30)
            {
                int removeNum = _privateChatDict[from].Count - 30;
                List<ChatData> tempData = SortList(_privateChatDict[from]);
                _privateChatDict[from] = tempData;
                _privateChatDict[from].RemoveRange(0, removeNum);
            }
        }

        /// <summary>
        /// 檢查私訊目標CD時間
        /// 預設false
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        public bool CheckPrivateCDTime(ChatPlayerInfo target)
        {
            // A null target counts as still on cooldown, so sending is refused.
            if (target == null)
                return false;
            if (target.CDTime > GameTime.instance.GetAdjustTime())
                return false;
            else
                return true;
        }

        /// <summary>
        /// 清除目前玩家資料
        /// </summary>
        /// <param name="nickName"></param>
        public void ClearPrivateChat(string nickName)
        {
            // Empties the list but keeps the key, so PrivateChatList returns an empty list
            // afterwards.
            if (_privateChatDict.ContainsKey(nickName))
            {
                _privateChatDict[nickName].Clear();
            }
        }

        #endregion

        #region ChatPlayerList

        /// <summary>
        /// Currently selected chat partner; ChatPlayerList and SetPlayerInfoList fill it when it is
        /// null, and it can also be set from outside.
        /// </summary>
        public ChatPlayerInfo ChoosePlayerInfo { get; set; }

        /// <summary>
        /// 取得私頻聊天列表
        /// </summary>
        /// <returns></returns>
        public List<ChatPlayerInfo> ChatPlayerList()
        {
            // Returns a copy with the selected player taken out. If nothing is selected, the first
            // player becomes the selection. If the selected name is in the list, the selection is
            // refreshed to the current instance from _playerList. If the name is not in the list,
            // the selection is left as is and nothing is removed.
            List<ChatPlayerInfo> data = new List<ChatPlayerInfo>(_playerList.ToArray());

            if (data.Count > 0)
            {
                if (ChoosePlayerInfo == null)
                {
                    ChoosePlayerInfo = data[0];
                    data.Remove(data[0]);
                }
                else if (CheckPlayerInList(ChoosePlayerInfo.NickName))
                {
                    ChatPlayerInfo choose = GetPlayerInfo(ChoosePlayerInfo.NickName);
                    ChoosePlayerInfo = choose;
                    data.Remove(choose);
                }
            }

            return data;
        }

        public void SetPlayerInfoList(List<ChatPlayerInfo> list)
        {
            // Clear empties the previously stored list object, which may be a list the caller
            // handed in earlier, before the new one is stored.
            _playerList.Clear();
            _playerList = SortPlayerInfoList(list);

            // Sets a default selection only when none exists; an existing selection is kept even
            // if it is missing from the new list.
            if (_playerList.Count > 0 && ChoosePlayerInfo == null)
            {
                ChoosePlayerInfo = _playerList[0];
            }

            // 是否要播放提示音效
            // 未讀訊息觸發
            bool isAllRead = CheckPlayerAllIsRead();
            // Only set to true here; resetting it is left to whoever reads it.
            if (!isAllRead)
                PlaySoundFlag = true;
        }

        /// <summary>
        /// 設定CD時間
        /// </summary>
        /// <param name="target"></param>
        /// <param name="cdTime"></param>
        public void SetChooseCDTime(ChatPlayerInfo target, int cdTime)
        {
            if (target != null)
                target.CDTime = cdTime;
        }

        /// <summary>
        /// 播放音效flag
        /// 未讀訊息觸發
        /// </summary>
        public bool PlaySoundFlag { get; set; }

        /// <summary>
        /// 玩家列表排序
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private List<ChatPlayerInfo> SortPlayerInfoList(List<ChatPlayerInfo> data)
        {
            // 重寫排序
            ChatPlayerListComparer.ComparerStruct[] list = new ChatPlayerListComparer.ComparerStruct[]{
                    new ChatPlayerListComparer.ComparerStruct(ChatPlayerListSortFunc.IsRead, OrderType.ASC),
                    new ChatPlayerListComparer.ComparerStruct(ChatPlayerListSortFunc.TimeStamp, OrderType.DESC)
                };
            // Sorts in place on two keys: read state first, then timestamp descending, so the
            // newest player comes first among those with the same read state.
            ChatPlayerListComparer comparer = new ChatPlayerListComparer(list);
            data.Sort(comparer);

            return data;
        }

        /// <summary>
        /// Matches through GameFunc.IsNameEqual, whereas GetPlayerInfo uses its own
        /// case-insensitive comparison.
        /// </summary>
        public bool CheckPlayerInList(string name)
        {
            for (int i = 0; i < _playerList.Count; ++i)
            {
                if (GameFunc.IsNameEqual(name, _playerList[i].NickName))
                {
                    return true;
                }
            }

            return false;
        }

        public ChatPlayerInfo GetPlayerInfo(string name)
        {
            for (int i = 0; i < _playerList.Count; ++i)
            {
                // Case-insensitive, culture-aware comparison; returns the first match, or null
                // when no name matches.
                if (string.Compare(name, _playerList[i].NickName, true) == 0)
                {
                    return _playerList[i];
                }
            }

            return null;
        }

        /// <summary>
        /// 是否有未讀訊息
        /// </summary>
        /// <returns></returns>
        public bool CheckPlayerAllIsRead()
        {
            // An empty player list counts as all read.
            for (int i = 0; i < _playerList.Count; i++)
            {
                if (!_playerList[i].IsRead)
                    return false;
            }
            return true;
        }

        #endregion

        #region ChatData

        /// <summary>
        /// 訊息排序
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        private List<ChatData> SortList(List<ChatData> data)
        {
            // 重寫排序
            ChatDataComparer.ComparerStruct[] list = new ChatDataComparer.ComparerStruct[]{
                    new ChatDataComparer.ComparerStruct(ChatDataSortFunc.TimeStamp, OrderType.ASC)
                };
            // Single key, timestamp ascending, so the oldest message is at index 0. Both trim
            // methods rely on this order. The list is sorted in place and the same instance is
            // returned.
            ChatDataComparer comparer = new ChatDataComparer(list);
            data.Sort(comparer);

            return data;
        }

        #endregion

        /// <summary>
        /// 檢查訊息編碼
        /// </summary>
        /// <param name="inputValue"></param>
        /// <returns></returns>
        public bool CheckMessageLimit(string inputValue)
        {
            // Returns true if the input contains at least one character from any of the three
            // ranges, not if every character is in range. Example: "abc" followed by an emoji
            // passes, a string of only emoji fails, and an empty string fails. The English range
            // stops at 0x7A, so { | } ~ do not count. The regexes are rebuilt on every call.
            Regex pChinese = new Regex(@"[\u4e00-\u9fff]");     //[0x4E00,0x9FFF]   中文
            Regex pJapan = new Regex(@"[\uFF01-\uFF5E]");       //[0xFF01,0xFF5E]   全形符號
            Regex pEnglish = new Regex(@"[\x20-\x7A]");         //[0x20,0x7A]       英文 數字

            if (!pChinese.IsMatch(inputValue) && !pJapan.IsMatch(inputValue) && !pEnglish.IsMatch(inputValue))
            {
                return false;
            }

            return true;
        }
        
        /// <summary>
        /// 可搜尋之會員帳戶資料
        /// </summary>
        public string SearchPlayerName { get; set; }
    }

    /// <summary>
    /// Carries an untyped argument array; the private-message path puts the sender name at index 0.
    /// </summary>
    public class ChatEvent : EventBase
    {
        public ChatEvent()
        {
        }

        public ChatEvent(params object[] list)
        {
            this.ParamsList = list;
        }

        /// <summary>
        /// Stays null when the parameterless constructor is used.
        /// </summary>
        public object[] ParamsList { get; private set; }
    }
}
