/*
 * Static front for client-to-server requests, where most methods pass their arguments unchanged to
 * the matching ServerRpc method. A few add behaviour. ClientLogMsg limits how many log messages go
 * out per time window, using the shared static counter and sendStartTime. Machine play, machine
 * finish and derby calls drop the request when StackCore is not connected. The sign-in calls lock
 * the UI through LockManager after sending, according to the loaded lobby scene. The chat, event
 * and title helpers build the argument lists that the generic command RPCs expect.
 */
namespace Game.RpcImplement
{
    using Game.Common;
    using Game.Core;
    using Game.Core.Common;
    using Game.Core.Scene;
    using Game.Core.Util;
    using Game.Project;
    using Game.Project.Definition;
    using Game.Project.Manager;
    using System;
    using System.Collections.Generic;
    using SolbeNix;
    using TitanUtil;

    public sealed class RpcSender
    {
        /// <summary>
        /// Counts ClientLogMsg calls made while connected in the current window, including calls
        /// that were dropped. It is reset to 0 whenever a new window opens, and it is static, so
        /// all callers share it.
        /// </summary>
        private static int counter = 0;
        /// <summary>
        /// These are chat command codes passed as cmd to PlayerChatServerCmd. GetChatPlayerInfo
        /// passes the literal 1, which is the same value as GetPlayerInfoReq.
        /// </summary>
        private const uint GetPlayerChatListReq = 3;
        private const uint GetPlayerInfoReq = 1;
        private const uint UpdatePlayerChatList = 5;
        private static Dictionary<string, int> mapClientLogMsgCD;
        private static Dictionary<string, int> mapClientLogMsgCDCount;
        /// <summary>
        /// Adjusted game time at which the current ClientLogMsg window began. It starts at 0, so
        /// the first connected call made at an adjusted time of at least the CD length opens a
        /// fresh window.
        /// </summary>
        private static int sendStartTime;

        public static void BackpackExtends()
        {
            ServerRpc.BackpackExtends();
        }

        public static void BankGetCredit(string name)
        {
            ServerRpc.BankGetCredit(name);
        }

        public static void BankGetCreditHistory(string uid)
        {
            ServerRpc.BankGetCreditHistory(uid);
        }

        public static void BankGetTransferHistory()
        {
            ServerRpc.BankGetTransferHistory();
        }

        public static void BankGetTransferList()
        {
            ServerRpc.BankGetTransferList();
        }

        public static void BankGetTransferPayeeList()
        {
            ServerRpc.BankGetTransferPayeeList();
        }

        public static void BankTransfer(string name, int amount)
        {
            ServerRpc.BankTransfer(name, amount);
        }

        public static void BankUpdateTransfer(string uid, int mode)
        {
            ServerRpc.BankUpdateTransfer(uid, mode);
        }

        public static void BankUpdateTransferPayeeList(string jsonList)
        {
            ServerRpc.BankUpdateTransferPayeeList(jsonList);
        }

        public static void BankruptcyProtect()
        {
            ServerRpc.BankruptcyProtect();
        }

        public static void BuyStoreItem(uint storeId, uint id)
        {
            ServerRpc.BuyStoreItem(storeId, id);
        }

        public static void CardTypeRecord()
        {
            ServerRpc.CardTypeRecord();
        }

        public static void CelebrityRecord()
        {
            ServerRpc.CelebrityRecord();
        }

        public static void CheckSystemNotice()
        {
            ServerRpc.CheckSystemNotice();
        }

        public static void ClearClothesNewStatus(uint id)
        {
            ServerRpc.ClearClothesNewStatus(id);
        }

        /// <summary>
        /// Rate limiter: only while connected, it sends up to the configured count of messages per
        /// window of CD seconds and drops the rest. Calls made while disconnected neither send nor
        /// count.
        /// </summary>
        public static void ClientLogMsg(string msg)
        {
            if (StackCore.Instance.IsConnected)
            {
                int adjustTime = GameTime.instance.GetAdjustTime();
                int clientLogMsgCDSec = SingletonBase<DefineValue>.Instance.GetClientLogMsgCDSec();
                int clientLogMsgCDCount = SingletonBase<DefineValue>.Instance.GetClientLogMsgCDCount();
                // A new window opens once CD seconds have passed since sendStartTime. For example,
                // with CD 60 and a start at 1000, a call at 1059 stays in the window and a call at
                // 1060 resets the counter.
                if ((adjustTime - sendStartTime) >= clientLogMsgCDSec)
                {
                    sendStartTime = adjustTime;
                    counter = 0;
                }
                counter++;
                // Worked example with a count of 5: calls 1 to 4 in a window are sent unchanged,
                // call 5 is sent with the CD prefix, and calls 6 and later are dropped until the
                // window resets. If the count is 0 or less, nothing is ever sent.
                if (counter < clientLogMsgCDCount)
                {
                    ServerRpc.ClientLogMsg(msg);
                }
                else if (counter == clientLogMsgCDCount)
                {
                    // The last message allowed in a window carries the CD length as a prefix, such
                    // as "[CD=60] : msg", which shows where later messages stop being forwarded.
                    string str2 = string.Format("[CD={0}] : {1}", clientLogMsgCDSec.ToString(), msg);
                    ServerRpc.ClientLogMsg(str2);
                }
            }
        }

        public static void ClientTracePoint(string msg)
        {
            ServerRpc.ClientTracePoint(msg);
        }

        public static void CreateName(string nickname)
        {
            ServerRpc.CreateName(nickname);
        }

        public static void DailyMissisonList()
        {
            ServerRpc.DailyMissisonList();
        }

        public static void DepositList(uint id)
        {
            ServerRpc.DepositList(id);
        }

        public static void DepositLog(uint status, uint logType, uint tableId, uint depositMoney)
        {
            ServerRpc.DepositLog(status, logType, tableId, depositMoney);
        }

        /// <summary>
        /// When not connected, the derby command is dropped without any log entry.
        /// </summary>
        public static void DerbyServerCmd(int cmd, string json)
        {
            if (StackCore.Instance.IsConnected)
            {
                ServerRpc.DerbyServerCmd(cmd, json);
            }
        }

        public static void DownloadReward()
        {
            ServerRpc.DownloadReward();
        }

        public static void Evaluation()
        {
            ServerRpc.Evaluation();
        }

        /// <summary>
        /// The event id goes in the single int slot. The other slots get an empty string and
        /// one-element lists holding 0 and an empty string, not empty or null lists.
        /// </summary>
        public static void EventSystemRequest(uint protocol, uint eventId)
        {
            uint eventIdA = eventId;
            string str = string.Empty;
            List<uint> vecNum = new List<uint> { 0 };
            List<string> vecStr = new List<string> { string.Empty };
            ServerRpc.EventSystemRequest(protocol, eventIdA, str, vecNum, vecStr);
        }

        public static void FbInviteServerCmd(uint cmd, string json)
        {
            ServerRpc.FbInviteServerCmd(cmd, json);
        }

        public static void FriendsServerCmd(uint cmd, string json)
        {
            ServerRpc.FriendsServerCmd(cmd, json);
        }

        /// <summary>
        /// Page defaults to 1 when the caller gives none.
        /// </summary>
        public static void GetBulletinBoard(uint page = 1)
        {
            ServerRpc.GetBulletinBoard(page);
        }

        public static void GetDailyMissisonReward(uint id)
        {
            ServerRpc.GetDailyMissionReward(id);
        }

        public static void GetDailyReward(uint id)
        {
            ServerRpc.GetDailyReward(id);
        }

        public static void GetEvaluationReward(uint id)
        {
            ServerRpc.GetEvaluationReward(id);
        }

        public static void GetLuckyDeposit()
        {
            ServerRpc.GetLuckyDeposit();
        }

        public static void GetLuckyDepositStatus(uint id)
        {
            ServerRpc.GetLuckyDepositStatus(id);
        }

        public static void GetMessageList()
        {
            ServerRpc.GetMessageList();
        }

        public static void GetMonthlyCardReward()
        {
            ServerRpc.GetMonthlyCardReward();
        }

        public static void GetVipDailyReward(uint id)
        {
            ServerRpc.GetVipDailyReward(id);
        }

        public static void ItemComposite(uint compositeId)
        {
            ServerRpc.ItemComposite(compositeId);
        }

        public static void ItemCompositeList()
        {
            ServerRpc.ItemCompositeList();
        }

        public static void ItemList()
        {
            ServerRpc.ItemList();
        }

        public static void ItemSell(uint itemId, uint itemAmount)
        {
            ServerRpc.ItemSell(itemId, itemAmount);
        }

        public static void ItemUse(uint itemId)
        {
            ServerRpc.ItemUse(itemId);
        }

        public static void LeaderboardList(uint raceId)
        {
            ServerRpc.LeaderboardList(raceId);
        }

        /// <summary>
        /// Loading the store sends the StoreItemList request.
        /// </summary>
        public static void LoadStore()
        {
            ServerRpc.StoreItemList();
        }

        /// <summary>
        /// The request is sent first and the UI is locked afterwards, with a key chosen by lobby
        /// scene. In any other scene no lock is taken and nothing is logged, unlike MachineSignIn.
        /// </summary>
        public static void MachineAutoSignIn()
        {
            ServerRpc.MachineAutoSignIn();
            switch (GameRuntime.LoadedSceneName)
            {
                case "slot1lobby":
                    SingletonBase<LockManager>.Instance.LockAll("slot1WaitReplySignIn");
                    break;

                case "slot2lobby":
                    SingletonBase<LockManager>.Instance.LockAll("slot2WaitReplySignIn");
                    break;
            }
        }

        public static void MachineBetList()
        {
            ServerRpc.MachineBetList();
        }

        public static void MachineDataList(uint p1)
        {
            ServerRpc.MachineDataList(p1);
        }

        /// <summary>
        /// When disconnected this only writes a debug log; the request is not queued or retried.
        /// </summary>
        public static void MachineExtraPlayFinish()
        {
            if (!StackCore.Instance.IsConnected)
            {
                Log.Debug("StackCore is not connect.", new object[0]);
            }
            else
            {
                ServerRpc.MachineExtraPlayFinish();
            }
        }

        public static void MachineNoticeReply()
        {
            ServerRpc.MachineNoticeReply();
        }

        /// <summary>
        /// Uses the same connection guard as MachineExtraPlayFinish, so a play sent while
        /// disconnected is lost after a debug log.
        /// </summary>
        public static void MachinePlay(uint p1, uint p2)
        {
            if (!StackCore.Instance.IsConnected)
            {
                Log.Debug("StackCore is not connect.", new object[0]);
            }
            else
            {
                ServerRpc.MachinePlay(p1, p2);
            }
        }

        public static void MachinePlayFinish()
        {
            if (!StackCore.Instance.IsConnected)
            {
                Log.Debug("StackCore is not connect.", new object[0]);
            }
            else
            {
                ServerRpc.MachinePlayFinish();
            }
        }

        public static void MachinePrizeRecord()
        {
            ServerRpc.MachinePrizeRecord();
        }

        public static void MachineReserveData()
        {
            ServerRpc.MachineReserveData();
        }

        /// <summary>
        /// Sends the sign-in, logs it, then locks the UI with a per-lobby key. A scene other than
        /// the two slot lobbies gets a warning and no lock.
        /// </summary>
        public static void MachineSignIn(uint p1)
        {
            ServerRpc.MachineSignIn(p1);
            Log.Debug("send sign in({0})", new object[] { p1 });
            switch (GameRuntime.LoadedSceneName)
            {
                case "slot1lobby":
                    SingletonBase<LockManager>.Instance.LockAll("slot1WaitReplySignIn");
                    break;

                case "slot2lobby":
                    SingletonBase<LockManager>.Instance.LockAll("slot2WaitReplySignIn");
                    break;

                default:
                    Log.Warn("No process [LoadedSceneName({0})]", new object[] { GameRuntime.LoadedSceneName });
                    break;
            }
        }

        /// <summary>
        /// The int machine id is cast to uint. In the default unchecked context a negative id
        /// wraps, so -1 becomes 4294967295.
        /// </summary>
        public static void MachineSingleMachineData(int machineID)
        {
            ServerRpc.MachineSingleMachineData((uint) machineID);
        }

        /// <summary>
        /// Convert.ToUInt32 turns the flag into 1 for true and 0 for false before sending.
        /// </summary>
        public static void MachineSignOut(bool p1)
        {
            Log.Debug("MachineSignOut({0})", new object[] { p1 });
            ServerRpc.MachineSignOut(Convert.ToUInt32(p1));
        }

        public static void MahjongKingRecord()
        {
            ServerRpc.MahjongKingRecord();
        }

        public static void MJ_OtherAction(uint action)
        {
            ServerRpc.MJ_OtherAction(action);
        }

        /// <summary>
        /// A null actionParam is passed to ServerRpc as it is; no empty list is put in its place.
        /// </summary>
        public static void MJ_ReplyAction(uint action, List<uint> actionParam = null)
        {
            ServerRpc.MJ_ReplyAction(action, actionParam);
        }

        public static void MJ_SignUp(uint gid, uint type = 0)
        {
            ServerRpc.MJ_SignUp(gid, type);
        }

        /// <summary>
        /// Takes format as an int and casts it to uint, whereas MessageDelete takes a uint
        /// directly.
        /// </summary>
        public static void MessageConfirm(int format, string uid)
        {
            ServerRpc.MessageConfirm((uint) format, uid);
        }

        public static void MessageDelete(uint format, string uid)
        {
            ServerRpc.MessageDelete(format, uid);
        }

        public static void PlayerChatServerCmd(uint cmd, List<uint> intargs, List<string> strargs)
        {
            ServerRpc.PlayerChatServerCmd(cmd, intargs, strargs);
        }

        /// <summary>
        /// The name travels as the only string argument, with null int arguments. Cmd 1 has the
        /// same value as GetPlayerInfoReq.
        /// </summary>
        public static void GetChatPlayerInfo(string name)
        {
            List<string> strargs = new List<string> { name };
            PlayerChatServerCmd(1, null, strargs);
        }

        public static void GetChatPlayerList(string name)
        {
            List<string> strargs = new List<string> { name };
            PlayerChatServerCmd(GetPlayerChatListReq, null, strargs);
        }

        public static void UpdateChatPlayerList(string name)
        {
            List<string> strargs = new List<string> { name };
            PlayerChatServerCmd(UpdatePlayerChatList, null, strargs);
        }

        public static void PlayerInfoServerCmd(uint cmd, List<uint> intargs, List<string> strargs)
        {
            ServerRpc.PlayerInfoServerCmd(cmd, intargs, strargs);
        }

        /// <summary>
        /// Sends PlayerInfoServerCmd with cmd 6 and null lists, calling ServerRpc directly rather
        /// than through the wrapper above, which would make the same call.
        /// </summary>
        public static void FinishNewbieMode()
        {
            ServerRpc.PlayerInfoServerCmd(6, null, null);
        }

        /// <summary>
        /// The SceneRpcCmd value is sent as its underlying number cast to uint.
        /// </summary>
        public static void SendSceneServerCmd(SceneRpcCmd cmd, List<uint> intargs, List<string> strargs)
        {
            ServerRpc.PlayerSceneServerCmd((uint) cmd, intargs, strargs);
        }

        public static void PrepaidPromotion()
        {
            ServerRpc.PrepaidPromotion();
        }

        public static void PrepaidPromotionFirstLogin()
        {
            ServerRpc.PrepaidPromotionFirstLogin();
        }

        public static void PrepaidPromotionLog(uint status, uint logType, uint productId)
        {
            ServerRpc.PrepaidPromotionLog(status, logType, productId);
        }

        public static void RaceInfo(uint raceId)
        {
            ServerRpc.RaceInfo(raceId);
        }

        public static void RaceList()
        {
            ServerRpc.RaceList();
        }

        public static void RankingServerCmd(int cmd, string json)
        {
            ServerRpc.RankingServerCmd(cmd, json);
        }

        public static void RefreshStore()
        {
            ServerRpc.RefreshStore();
        }

        public static void RoleChange(uint id)
        {
            ServerRpc.RoleChange(id);
        }

        public static void RoleClothesChange(uint id)
        {
            ServerRpc.RoleClothesChange(id);
        }

        public static void RoleExchangeClothes(uint roleId, uint exchangeCount)
        {
            ServerRpc.RoleExchangeClothes(roleId, exchangeCount);
        }

        public static void RoleStamp()
        {
            ServerRpc.RoleStamp();
        }

        public static void SendChat(uint type, string to, string msg)
        {
            ServerRpc.SendChat(type, to, msg);
        }

        public static void ShowMessageFeedback(uint id, string str)
        {
            ServerRpc.ShowMessageFeedback(id, str);
        }

        /// <summary>
        /// Protocols of TelephoneIdentifyInfo the client sends on its own: SYN tells the server the
        /// phone is bound on the device.
        /// </summary>
        public static class TelephoneIdentifyInfoType
        {
            public const uint SYN = 1;
        }

        /// <summary>
        /// Optional arguments default to 0, an empty string and null lists, and the null lists are
        /// passed through without being replaced.
        /// </summary>
        public static void TelephoneIdentifyInfo(uint protocol, uint p2 = 0, string p3 = "", List<uint> p4 = null, List<string> p5 = null)
        {
            ServerRpc.TelephoneIdentifyInfo(protocol, p2, p3, p4, p5);
        }

        /// <summary>
        /// Same argument shape as EventSystemRequest, with titleId in the single int slot and
        /// placeholder one-element lists.
        /// </summary>
        public static void TitleSystemRequest(uint protocol, uint titleId)
        {
            string p = string.Empty;
            List<uint> p2 = new List<uint> { 0 };
            List<string> p3 = new List<string> { string.Empty };
            ServerRpc.TitleSystemRequest(protocol, titleId, p, p2, p3);
        }

        public static void UpdateDeposit(uint id)
        {
            ServerRpc.UpdateDeposit(id);
        }

        public static void UpdateEvaluationRewardState()
        {
            ServerRpc.UpdateEvaluationRewardState();
        }

        public static void UpdateTitleState(uint type)
        {
            ServerRpc.UpdateTitleState(type);
        }
    }
}
