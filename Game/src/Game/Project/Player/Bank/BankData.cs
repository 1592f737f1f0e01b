/*
 * Keeps the client's bank state: the payee list with a cap and pending deletions, received and
 * historical transfers, frozen property entries, credit records and the transferred amount.
 * Received transfers and frozen entries are filtered by GameTime's adjusted time, so expired
 * transfers are pruned whenever they are counted or listed. Sorted views are built by the comparer
 * classes, newest first. ShowPanel registers a reply handler and then sends the transfer-list RPC;
 * the handler unregisters itself and either shows an error box or opens the gold bank panel. The
 * constructor also seeds two ClientPrefs flags with "0" when they are empty.
 */
namespace Game.Project.Player.Bank
{
    using Game.Core.Common;
    using Game.Core.Conf;
    using Game.Core.Event;
    using Game.Core.Scene;
    using Game.Core.WebApi;
    using Game.Common;
    using Game.Core.Util;
    using Game.Project.Comparer;
    using Game.Project.Data;
    using Game.Project.Definition;
    using Game.Gui.Panel;
    using Game.RpcImplement;
    using System;
    using System.Collections.Generic;
    using com.telveza.mars;


    public sealed class BankData
    {
        /// <summary>
        /// 是否有異動到轉帳名單。
        /// </summary>
        private bool _payeeListModified;

        /// <summary>
        /// 銀行轉帳名單。
        /// </summary>
        private List<string> _payeeList;

        /// <summary>
        /// 待删除銀行轉帳名單。
        /// </summary>
        private List<string> _payeeListWaitToDelete;

        /// <summary>
        /// 銀行轉帳收到列表
        /// </summary>
        private Dictionary<string, TransferInfoData> _transferList;

        /// <summary>
        /// 銀行轉帳歷史列表
        /// </summary>
        private Dictionary<string, TransferInfoData> _transferHistory;

        /// <summary>
        /// 被凍結的財產
        /// </summary>
        private List<FrozenPropertyData> _frozenProperty;

        /// <summary>
        /// 玩家信用紀錄
        /// </summary>
        private List<CreditRecord> _creditHistory;

        /// <summary>
        /// 被轉帳的數量
        /// </summary>
        private int _transferredAmount;

        /// <summary>
        /// 玩家的信用
        /// </summary>
        private Credit _selfCredit;

        /// <summary>
        /// 搜尋的玩家信用
        /// </summary>
        private Credit _searchedCredit;

        /// <summary>
        /// 初始化<see cref="BankData"/>类新实例。
        /// </summary>
        public BankData()
        {
            this.Event = new EventDispatcher<BankEvent>();
            this._payeeList = new List<string>();
            this._payeeListWaitToDelete = new List<string>();
            this._frozenProperty = new List<FrozenPropertyData>();
            this._transferHistory = new Dictionary<string, TransferInfoData>();
            this._transferList = new Dictionary<string, TransferInfoData>();
            this._selfCredit = new Credit();
            this._searchedCredit = new Credit();
            this._creditHistory = new List<CreditRecord>();

            // These preference values start as "0" only when they are null or empty; an existing
            // value is left as is.
            if (string.IsNullOrEmpty(ClientPrefs.IsMobileBindForBankEditor))
            {
                ClientPrefs.IsMobileBindForBankEditor = "0";
            }

            if (string.IsNullOrEmpty(ClientPrefs.isPhoneIdentifyEffectiveForBankEditor))
            {
                ClientPrefs.isPhoneIdentifyEffectiveForBankEditor = "0";
            }
        }

        /// <summary>
        /// 取得或者设置银行事件。
        /// </summary>
        public EventDispatcher<BankEvent> Event { get; private set; }

        /// <summary>
        /// 歷史明細是否刷新取得
        /// </summary>
        public bool TransferHistoryUpdated { get; set; }

        /// <summary>
        /// 玩家的信用
        /// </summary>
        public Credit Credit
        {
            get { return this._selfCredit; }
        }

        /// <summary>
        /// 搜尋的玩家信用
        /// </summary>
        public Credit SearchedCredit
        {
            get { return this._searchedCredit; }
        }

        /// <summary>
        /// 設定玩家信用信息紀錄
        /// </summary>
        /// <param name="list"></param>
        public void SetCreditHistory(List<CreditRecord> list)
        {
            this._creditHistory = list;
        }

        /// <summary>
        /// 是否完成行動裝置設定
        /// </summary>
        /// <returns></returns>
        public bool IsMobileBind()
        {
            // Binding state is read from TelephoneVerifyPlatform on each call and is not cached in
            // BankData.
            return TelephoneVerifyPlatform.Instance().IsBind();
        }

        /// <summary>
        /// 是否已經取得簡訊序號
        /// </summary>
        /// <returns></returns>
        public bool IsPhoneIdentifyEffective()
        {
            int passTime = TelephoneVerifyPlatform.Instance().GetPassTime();
            TitanUtil.Log.Debug("passTime:{0}", passTime);
            // Only a positive pass time counts as effective; zero or a negative value returns
            // false.
            return passTime > 0;
        }

        /// <summary>
        /// 設定是否有異動到轉帳名單。
        /// </summary>
        /// <param name="value">bool值。</param>
        public void SetPayeeListModifiedFlag(bool value)
        {
            this._payeeListModified = value;
        }

        /// <summary>
        /// 獲得是否有異動到轉帳名單。
        /// </summary>
        /// <returns>bool值。</returns>
        public bool GetPayeeListModifiedFlag()
        {
            return this._payeeListModified;
        }

        /// <summary>
        /// 設定轉帳歷史資料
        /// </summary>
        /// <param name="dict"></param>
        public void SetHistoryData(Dictionary<string, TransferInfoData> dict)
        {
            this._transferHistory = dict;
        }

        /// <summary>
        /// 設定轉帳收到資料。
        /// </summary>
        /// <param name="dict"></param>
        public void SetTarnsferData(Dictionary<string, TransferInfoData> dict)
        {
            this._transferList = dict;
        }

        /// <summary>
        /// 設定被凍結的財產
        /// </summary>
        /// <param name="list"></param>
        public void SetFrozenProperties(List<FrozenPropertyData> list)
        {
            this._frozenProperty = list;
        }

        /// <summary>
        /// 设置转帐名单资料。
        /// </summary>
        /// <param name="list">转帐名单资料。</param>
        public void SetPayeeList(List<string> list)
        {
            /* 名单资料以全量方式进行列表 */
            this._payeeList = list;
        }

        /// <summary>
        /// 添加入转帐名单资料。
        /// </summary>
        /// <param name="payeeName">玩家名。</param>
        public void AddPayeeList(String payeeName)
        {
            /* 避免转帐目标大小写问题所做对应处理 */
            RemovePayeeFromPayeeListIgnoreCase(payeeName);

            // The name is appended after any case-insensitive duplicate has been removed, so the
            // newest entry is always last.
            _payeeList.Insert(_payeeList.Count, payeeName);
            int max = BankDefine.TransferPayeeListMax;
            // Trims from the front, which drops the oldest names. For example, with a max of 10
            // and 11 entries, cut is 1 and the entry at index 0 is removed.
            if (_payeeList.Count > max)
            {
                int cut = _payeeList.Count - max;
                _payeeList.RemoveRange(0, cut);
            }
        }

        /// <summary>
        /// 删除转帐名单资料。
        /// </summary>
        /// <param name="payeeName">玩家名。</param>
        public void RemovePayeeList(String payeeName)
        {
            /* 避免转帐目标大小写问题所做对应处理 */
            RemovePayeeFromPayeeListIgnoreCase(payeeName);
            // The raw name is queued for deletion even if no matching entry was found. The same
            // name can be queued more than once.
            _payeeListWaitToDelete.Add(payeeName);
        }

        public List<string> GetDeletedPayeeList()
        {
            // Returns the internal list itself, so callers see later additions, and
            // ClearDeletedPayeeList empties what they hold.
            return this._payeeListWaitToDelete;
        }

        public void ClearDeletedPayeeList()
        {
            this._payeeListWaitToDelete.Clear();
        }

        public List<string> GetPayeeList()
        {
            // Returns a copy, so callers can change the result without touching the stored payee
            // list or its order.
            var payeeListCopy = new List<string>();
            var count = _payeeList.Count;
            for (var i = 0; i < count; i++)
            {
                payeeListCopy.Add(_payeeList[i]);
            }
            return payeeListCopy;
        }

        public void AddTransferredAmount(int value)
        {
            // Accumulates onto the current value; SetTransferredAmount overwrites it instead.
            this._transferredAmount += value;
        }

        public void SetTransferredAmount(int value)
        {
            this._transferredAmount = value;
        }

        public int GetTransferredAmount()
        {
            return this._transferredAmount;
        }

        /// <summary>
        /// 是否有转帐资料要接收
        /// </summary>
        /// <returns></returns>
        public bool HasTransferToAccept()
        {
            // This goes through GetTransferListCount, so expired transfers are pruned from the
            // stored dictionary as a side effect.
            return (GetTransferListCount() > 0);
        }

        /// <summary>
        /// 被凍結的財產
        /// </summary>
        /// <returns></returns>
        public int GetFrozenPropertiesAmount()
        {
            int frozenVal = 0;
            int count = this._frozenProperty.Count;
            int iTime = GameTime.instance.GetAdjustTime();
            for (int i = 0; i < count; i++)
            {
                // Only entries whose ExpiredTime is still in the future count. For example, at
                // time 1000, entries (500, expires 1200) and (300, expires 900) give 500.
                if (iTime < _frozenProperty[i].ExpiredTime)
                {
                    frozenVal += this._frozenProperty[i].Amount;
                }
            }

            return frozenVal;
        }

        /// <summary>
        /// 玩家目前能使用的收益值
        /// </summary>
        /// <returns></returns>
        public int GetAvailableGoldAmount()
        {
            uint uid = Convert.ToUInt32("2");
            int totalVal = (int)(GameFunc.GetMoney(uid));
            int frozenVal = this.GetFrozenPropertiesAmount();
            // Clamps at zero. With a total of 100 and 150 frozen, the result is 0 rather than -50.
            return Math.Max(totalVal - frozenVal, 0); // 避免客戶端的財產數量異常
        }

        /// <summary>
        /// 收到轉帳資料的數量
        /// </summary>
        /// <returns></returns>
        public int GetTransferListCount()
        {
            // 收到轉帳的消息，但尚未領取
            this.RemoveExpiredTransferInfo();
            // The count reflects only transfers whose deadline has not passed, because the prune
            // runs first.
            return this._transferList.Count;
        }

        /// <summary>
        /// 移除收取轉帳資料列表項目
        /// </summary>
        /// <param name="uid">收到轉帳的歷史記錄ID</param>
        /// <returns></returns>
        public Boolean ReomveTransferListByUid(string uid)
        {
            // Returns whether an entry was actually removed, so a missing uid gives false without
            // any other effect.
            if (this._transferList.ContainsKey(uid))
            {
                this._transferList.Remove(uid);
                return true;
            }

            return false;
        }

        /// <summary>
        /// 回傳收到的歷史轉帳明細列表
        /// </summary>
        /// <returns></returns>
        public List<TransferInfoData> GetTransferList()
        {
            // Expired entries are removed from the stored dictionary before the list is built, not
            // just left out of the result.
            this.RemoveExpiredTransferInfo();

            TransferInfoComparer.ComparerStruct[] structs =
            {
                new TransferInfoComparer.ComparerStruct(TransferInfoSortFunc.CreateTime, OrderType.DESC)
            };

            TransferInfoComparer cpm = new TransferInfoComparer(structs);
            List<TransferInfoData> poRecordList = new List<TransferInfoData>();
            // The values are copied into a new list and sorted by creation time, newest first; the
            // dictionary is unchanged.
            poRecordList.AddRange(this._transferList.Values);
            poRecordList.Sort(cpm);
            return poRecordList;
        }

        /// <summary>
        /// 回傳轉帳歷史列表
        /// </summary>
        /// <returns></returns>
        public List<TransferInfoData> GetTransferHistoryList()
        {
            // History entries are not filtered by time here, unlike received transfers.
            TransferInfoComparer.ComparerStruct[] structs =
            {
                new TransferInfoComparer.ComparerStruct(TransferInfoSortFunc.CreateTime, OrderType.DESC)
            };

            TransferInfoComparer cpm = new TransferInfoComparer(structs);
            List<TransferInfoData> poRecordList = new List<TransferInfoData>();
            poRecordList.AddRange(this._transferHistory.Values);
            poRecordList.Sort(cpm);
            return poRecordList;
        }

        /// <summary>
        /// 顯示轉帳TAB
        /// </summary>
        public void ShowPanel()
        {
            // The listener is added before the RPC is sent, so the reply event always finds a
            // handler; OnReplyGetTransferList removes it again.
            this.Event.AddListener(BankEventType.ReplyGetTransferList, this.OnReplyGetTransferList);
            RpcSender.BankGetTransferList();
        }

        /// <summary>
        /// 刪除過期的轉帳資料
        /// </summary>
        private void RemoveExpiredTransferInfo()
        {
            // Keys are collected first and removed afterwards, because removing from a Dictionary
            // while enumerating it throws InvalidOperationException.
            List<string> list = new List<string>();
            int iTime = GameTime.instance.GetAdjustTime();
            foreach (var item in this._transferList)
            {
                // A strict > means a transfer whose deadline equals the current time is still
                // kept.
                if (iTime > item.Value.Deadline)
                {
                    list.Add(item.Key);
                }
            }

            int count = list.Count;
            for (int i = 0; i < count; i++)
            {
                string key = list[i];
                this._transferList.Remove(key);
            }
        }

        /// <summary>
        /// 依照不分大小寫移除轉帳名單中的玩家
        /// </summary>
        /// <param name="payeeName">玩家名。</param>
        private void RemovePayeeFromPayeeListIgnoreCase(string payeeName)
        {
            // Matches are gathered first and removed in a second pass, which avoids shifting
            // indices during the scan. Every entry GameFunc.IsNameEqual accepts is removed, not
            // only the first.
            List<string> list = new List<string>();
            int count = _payeeList.Count;
            for (int i = 0; i < count; i++)
            {
                if (GameFunc.IsNameEqual(payeeName, this._payeeList[i]))
                {
                    list.Add(this._payeeList[i]);
                }
            }

            count = list.Count;
            for (int i = 0; i < count; i++)
            {
                this._payeeList.Remove(list[i]);
            }
        }

        /// <summary>
        /// 取得轉入的明細
        /// </summary>
        /// <returns></returns>
        public List<CreditRecord> GetTransferInCreditHistory()
        {
            List<CreditRecord> list = new List<CreditRecord>();
            for (int i = 0; i < this._creditHistory.Count; i++)
            {
                // Keeps only records whose Action equals 46, then sorts them by creation
                // timestamp, newest first, in a new list.
                if (this._creditHistory[i].Action == 46)
                {
                    list.Add(this._creditHistory[i]);
                }
            }

            CreditHistoryDataComparer.ComparerStruct[] structs =
            {
                new CreditHistoryDataComparer.ComparerStruct(CreditHistoryDataSortFunc.CreateTimeStamp, OrderType.DESC)
            };

            CreditHistoryDataComparer cpm = new CreditHistoryDataComparer(structs);
            list.Sort(cpm);
            return list;
        }

        /// <summary>
        /// 取得轉出的明細
        /// </summary>
        /// <returns></returns>
        public List<CreditRecord> GetTransferOutCreditHistory()
        {
            List<CreditRecord> list = new List<CreditRecord>();
            for (int i = 0; i < this._creditHistory.Count; i++)
            {
                // Same as the transfer-in filter but for Action 45.
                if (this._creditHistory[i].Action == 45)
                {
                    list.Add(this._creditHistory[i]);
                }
            }

            CreditHistoryDataComparer.ComparerStruct[] structs =
            {
                new CreditHistoryDataComparer.ComparerStruct(CreditHistoryDataSortFunc.CreateTimeStamp, OrderType.DESC)
            };

            CreditHistoryDataComparer cpm = new CreditHistoryDataComparer(structs);
            list.Sort(cpm);
            return list;
        }

        /// <summary>
        /// 取得所有明細
        /// </summary>
        /// <returns></returns>
        public List<CreditRecord> GetAllCreditHistory()
        {
            CreditHistoryDataComparer.ComparerStruct[] structs =
            {
                new CreditHistoryDataComparer.ComparerStruct(CreditHistoryDataSortFunc.CreateTimeStamp, OrderType.DESC)
            };

            CreditHistoryDataComparer cpm = new CreditHistoryDataComparer(structs);
            // Sorts the stored list in place and returns that same list, so callers hold a live
            // reference and the stored order changes.
            this._creditHistory.Sort(cpm);
            return this._creditHistory;
        }

        /// <summary>
        /// 银行事件回复处理。
        /// </summary>
        /// <param name="e">事件参数。</param>
        private void OnReplyGetTransferList(BankEvent e)
        {
            // Unregisters through the PlayerData singleton's Bank dispatcher, so each ShowPanel
            // call handles only one reply.
            SingletonBase<PlayerData>.Instance.Bank.Event.RemoveListener(BankEventType.ReplyGetTransferList, this.OnReplyGetTransferList);

            // The first event parameter must be a boxed int error code; 0 means success.
            int err = (int)e.paramsList[0];
            if (0 != err)
            {
                string errMsg = PanelGoldBank.GetErrorMsg(err);
                // The log ID is offset by 100000, so error 5 is shown with log ID 100005.
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(
                                    100000 + err, 
                                    errMsg);
            }
            else
            {
                SingletonBase<SceneGlobal>.Instance.PanelGoldBank.Show(null, null);
            }
        }
    }

    /// <summary>
    /// 银行消息事件
    /// </summary>
    public class BankEvent : EventBase
    {
        /// <summary>
        /// 构建 <see cref="BankEvent"/> 类的新实例。
        /// </summary>
        public BankEvent()
        {
        }

        /// <summary>
        /// 消息参数列表
        /// </summary>
        public object[] paramsList { get; private set; }

        /// <summary>
        /// 创建 <see cref="BankEvent"/> 类的新实例。
        /// </summary>
        public BankEvent(params object[] list)
        {
            // The constructor stores the params array itself, and listeners index into it by
            // position.
            this.paramsList = list;
        }
    }
}
