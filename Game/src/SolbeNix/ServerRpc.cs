/*
 * Builds and sends one-way requests to the game server. Each public static method creates a fresh
 * rpc.Rpc, stamps it with a fixed integer index that names the call, appends its arguments through
 * RpcUtil in parameter order, and passes it to send. send forwards it to
 * StackCore.Instance.SendRpc, which wraps the Rpc in a titan.Client message and writes it to the
 * connection, or drops it silently when no NetCore exists. Nothing is returned. Any answer arrives
 * later through StackCore.on_message and ClientRpc.dispatch, so callers must not expect a result
 * from the call itself.
 */
using System.Collections.Generic;

namespace SolbeNix
{
    /// <summary>
    /// The class holds no fields. All state, including the connection, lives in the StackCore
    /// singleton reached through send, so these methods can be called from anywhere without
    /// creating an instance.
    /// </summary>
    public class ServerRpc
    {
        /// <summary>
        /// This is the single exit point for every request in this class. Reading
        /// StackCore.Instance creates the singleton GameObject if the scene has none, so a call
        /// made before any StackCore exists still reaches a component instead of failing on null.
        /// SendRpc, unlike DoConnect and SendLogin, does not require a registered event handler.
        /// </summary>
        static private void send(rpc.Rpc r)
        {
            StackCore.Instance.SendRpc(r);
        }
        static public void BackpackExtends()
        {
            rpc.Rpc r = new rpc.Rpc();
            // A request without parameters consists of the index alone. The receiver can only tell
            // calls apart by this number, so changing it sends the request to a different call.
            r.index = 1029319344;
            send(r);
        }
        static public void BankGetCredit(string p1)
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = 1660649586;
            // A single string argument is appended with push_string; the string is not checked or
            // trimmed on the client.
            RpcUtil.push_string(r, p1);
            send(r);
        }
        static public void BankGetCreditHistory(string p1)
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = 596361929;
            RpcUtil.push_string(r, p1);
            send(r);
        }
        static public void BankGetTransferHistory()
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = 1596432834;
            send(r);
        }
        static public void BankGetTransferList()
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = -1156572932;
            send(r);
        }
        static public void BankGetTransferPayeeList()
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = -1529105003;
            send(r);
        }
        /// <summary>
        /// The second argument is a signed int, so it is appended with push_sint32 rather than
        /// push_uint32. Keep each push method matched to its parameter's type when changing a
        /// signature.
        /// </summary>
        static public void BankTransfer(string p1,int p2)
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = 980684938;
            RpcUtil.push_string(r, p1);
            RpcUtil.push_sint32(r, p2);
            send(r);
        }
        /// <summary>
        /// Uses the same payload layout as BankTransfer, a string followed by a signed int; only
        /// the index differs.
        /// </summary>
        static public void BankUpdateTransfer(string p1,int p2)
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = -1318201497;
            RpcUtil.push_string(r, p1);
            RpcUtil.push_sint32(r, p2);
            send(r);
        }
        static public void BankUpdateTransferPayeeList(string p1)
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = 848490614;
            RpcUtil.push_string(r, p1);
            send(r);
        }
        static public void BankruptcyProtect()
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = 2018564375;
            send(r);
        }
        /// <summary>
        /// The two uint arguments go in as p1 then p2. push_uint32 takes only a value and no field
        /// name, so the receiver knows them by position alone, and swapping the push lines would
        /// swap their meaning.
        /// </summary>
        static public void BuyStampByGold(uint p1,uint p2)
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = 152020951;
            RpcUtil.push_uint32(r, p1);
            RpcUtil.push_uint32(r, p2);
            send(r);
        }
        static public void BuyStoreItem(uint p1,uint p2)
        {
            rpc.Rpc r = new rpc.Rpc();
            // Uses the same two-uint layout as BuyStampByGold but with its own index, so a call
            // site that mixes up the two methods still compiles and silently hits the other
            // request.
            r.index = 1947329482;
            RpcUtil.push_uint32(r, p1);
            RpcUtil.push_uint32(r, p2);
            send(r);
        }
        /// <summary>
        /// This is the widest layout in the class: two uints, a string, then a uint list and a
        /// string list. Each list is passed whole to a single array push, after the three scalar
        /// arguments.
        /// </summary>
        static public void C2SLuaCmd(uint p1,uint p2,string p3,List<uint> p4,List<string> p5)
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = 1478072920;
            RpcUtil.push_uint32(r, p1);
            RpcUtil.push_uint32(r, p2);
            RpcUtil.push_string(r, p3);
            RpcUtil.push_uint32_array(r, p4);
            RpcUtil.push_string_array(r, p5);
            send(r);
        }
        static public void CardTypeRecord()
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = 1203207160;
            send(r);
        }
        static public void CelebrityRecord()
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = 1986839599;
            send(r);
        }
        /// <summary>
        /// Paired with ChatTurnOn. Both send one uint and differ only in index, so exchanging the
        /// two numbers would invert what each method does.
        /// </summary>
        static public void ChatTurnOff(uint p1)
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = 128957645;
            RpcUtil.push_uint32(r, p1);
            send(r);
        }
        static public void ChatTurnOn(uint p1)
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = -1010226058;
            RpcUtil.push_uint32(r, p1);
            send(r);
        }
        static public void CheckSystemNotice()
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = -1472429414;
            send(r);
        }
        static public void ClearClothesNewStatus(uint p1)
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = -479559213;
            RpcUtil.push_uint32(r, p1);
            send(r);
        }
        static public void ClearRoleNewStatus(uint p1)
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = -656787404;
            RpcUtil.push_uint32(r, p1);
            send(r);
        }
        static public void ClientLogMsg(string p1)
        {
            rpc.Rpc r = new rpc.Rpc();
            // Sends one free-form string, as ClientTracePoint does, under a different index.
            r.index = 737324075;
            RpcUtil.push_string(r, p1);
            send(r);
        }
        static public void ClientTracePoint(string p1)
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = 1927505858;
            RpcUtil.push_string(r, p1);
            send(r);
        }
        static public void CreateName(string p1)
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = -1392094158;
            RpcUtil.push_string(r, p1);
            send(r);
        }
        static public void DailyMissisonList()
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = 962758270;
            send(r);
        }
        static public void DepositList(uint p1)
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = 1119462232;
            RpcUtil.push_uint32(r, p1);
            send(r);
        }
        /// <summary>
        /// Appends four uints in the order p1 to p4; as elsewhere, only their position in the
        /// payload distinguishes them.
        /// </summary>
        static public void DepositLog(uint p1,uint p2,uint p3,uint p4)
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = 1221670784;
            RpcUtil.push_uint32(r, p1);
            RpcUtil.push_uint32(r, p2);
            RpcUtil.push_uint32(r, p3);
            RpcUtil.push_uint32(r, p4);
            send(r);
        }
        /// <summary>
        /// Shares its signed-int-plus-string layout with RankingServerCmd and ScratchCardServerCmd.
        /// The leading value goes through push_sint32, unlike the uint-led command wrappers such as
        /// FriendsServerCmd and FbInviteServerCmd.
        /// </summary>
        static public void DerbyServerCmd(int p1,string p2)
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = -1178752385;
            RpcUtil.push_sint32(r, p1);
            RpcUtil.push_string(r, p2);
            send(r);
        }
        static public void DownloadReward()
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = -974267160;
            send(r);
        }
        static public void Evaluation()
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = 315923793;
            send(r);
        }
        /// <summary>
        /// Has the same argument layout as C2SLuaCmd, TelephoneIdentifyInfo and TitleSystemRequest.
        /// The index alone decides which call the receiver sees.
        /// </summary>
        static public void EventSystemRequest(uint p1,uint p2,string p3,List<uint> p4,List<string> p5)
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = -890879898;
            RpcUtil.push_uint32(r, p1);
            RpcUtil.push_uint32(r, p2);
            RpcUtil.push_string(r, p3);
            RpcUtil.push_uint32_array(r, p4);
            RpcUtil.push_string_array(r, p5);
            send(r);
        }
        static public void FbInviteServerCmd(uint p1,string p2)
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = 307267756;
            RpcUtil.push_uint32(r, p1);
            RpcUtil.push_string(r, p2);
            send(r);
        }
        /// <summary>
        /// Sends a uint followed by a string, the same layout as FbInviteServerCmd, MessageConfirm,
        /// MessageDelete and ShowMessageFeedback.
        /// </summary>
        static public void FriendsServerCmd(uint p1,string p2)
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = 1057335036;
            RpcUtil.push_uint32(r, p1);
            RpcUtil.push_string(r, p2);
            send(r);
        }
        static public void GMCmd(string p1)
        {
            // The whole command travels as one string, with no client-side validation.
            rpc.Rpc r = new rpc.Rpc();
            r.index = -891154868;
            RpcUtil.push_string(r, p1);
            send(r);
        }
        static public void GetBulletinBoard(uint p1)
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = 12645401;
            RpcUtil.push_uint32(r, p1);
            send(r);
        }
        static public void GetDailyMissionReward(uint p1)
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = -1597380933;
            RpcUtil.push_uint32(r, p1);
            send(r);
        }
        static public void GetDailyReward(uint p1)
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = -1953071021;
            RpcUtil.push_uint32(r, p1);
            send(r);
        }
        static public void GetEvaluationReward(uint p1)
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = -240057690;
            RpcUtil.push_uint32(r, p1);
            send(r);
        }
        static public void GetLuckyDeposit()
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = -25237892;
            send(r);
        }
        static public void GetLuckyDepositStatus(uint p1)
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = -1822288230;
            RpcUtil.push_uint32(r, p1);
            send(r);
        }
        static public void GetMessageList()
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = 1213644366;
            send(r);
        }
        static public void GetMonthlyCardReward()
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = -647412086;
            send(r);
        }
        static public void GetVipDailyReward(uint p1)
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = 407458750;
            RpcUtil.push_uint32(r, p1);
            send(r);
        }
        static public void ItemComposite(uint p1)
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = -214681815;
            RpcUtil.push_uint32(r, p1);
            send(r);
        }
        static public void ItemCompositeList()
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = -2022042410;
            send(r);
        }
        static public void ItemList()
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = -566689968;
            send(r);
        }
        /// <summary>
        /// Sends two uints in parameter order, p1 first. Like the other two-uint requests here,
        /// nothing in the payload marks which value is which.
        /// </summary>
        static public void ItemSell(uint p1,uint p2)
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = 24041269;
            RpcUtil.push_uint32(r, p1);
            RpcUtil.push_uint32(r, p2);
            send(r);
        }
        static public void ItemUse(uint p1)
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = -620416310;
            RpcUtil.push_uint32(r, p1);
            send(r);
        }
        static public void LeaderboardList(uint p1)
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = -497053360;
            RpcUtil.push_uint32(r, p1);
            send(r);
        }
        static public void MJ_GetPrizeRetired(uint p1)
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = 1128447680;
            RpcUtil.push_uint32(r, p1);
            send(r);
        }
        static public void MJ_OtherAction(uint p1)
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = 1166332741;
            RpcUtil.push_uint32(r, p1);
            send(r);
        }
        /// <summary>
        /// Appends a uint and then a uint list, following parameter order; the list's length is not
        /// limited here.
        /// </summary>
        static public void MJ_ReplyAction(uint p1,List<uint> p2)
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = -489021465;
            RpcUtil.push_uint32(r, p1);
            RpcUtil.push_uint32_array(r, p2);
            send(r);
        }
        static public void MJ_ReplyInvite(uint p1,uint p2)
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = 1660191650;
            RpcUtil.push_uint32(r, p1);
            RpcUtil.push_uint32(r, p2);
            send(r);
        }
        static public void MJ_ReplyRevive(uint p1,uint p2)
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = 1308828265;
            RpcUtil.push_uint32(r, p1);
            RpcUtil.push_uint32(r, p2);
            send(r);
        }
        /// <summary>
        /// Uses the same two-uint layout as MJ_ReplyInvite and MJ_ReplyRevive, so only the index
        /// separates these three calls.
        /// </summary>
        static public void MJ_SignUp(uint p1,uint p2)
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = 1743096255;
            RpcUtil.push_uint32(r, p1);
            RpcUtil.push_uint32(r, p2);
            send(r);
        }
        static public void MachineAutoSignIn()
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = -1003080181;
            send(r);
        }
        static public void MachineBetList()
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = -957781863;
            send(r);
        }
        static public void MachineDataList(uint p1)
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = -837635732;
            RpcUtil.push_uint32(r, p1);
            send(r);
        }
        static public void MachineExtraPlayFinish()
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = -144949096;
            send(r);
        }
        static public void MachineNoticeReply()
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = 1899711624;
            send(r);
        }
        /// <summary>
        /// Sends two uints as p1 then p2. The reply, if any, comes back asynchronously through
        /// StackCore.on_message, not from this call.
        /// </summary>
        static public void MachinePlay(uint p1,uint p2)
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = 922558882;
            RpcUtil.push_uint32(r, p1);
            RpcUtil.push_uint32(r, p2);
            send(r);
        }
        static public void MachinePlayFinish()
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = -604369113;
            send(r);
        }
        static public void MachinePrizeRecord()
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = 480818397;
            send(r);
        }
        static public void MachineReserveData()
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = 852258817;
            send(r);
        }
        static public void MachineSignIn(uint p1)
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = 1749435859;
            RpcUtil.push_uint32(r, p1);
            send(r);
        }
        static public void MachineSignOut(uint p1)
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = 929245355;
            RpcUtil.push_uint32(r, p1);
            send(r);
        }
        static public void MachineSingleMachineData(uint p1)
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = 945203039;
            RpcUtil.push_uint32(r, p1);
            send(r);
        }
        static public void MahjongKingRecord()
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = -603146866;
            send(r);
        }
        static public void MessageConfirm(uint p1,string p2)
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = -1482150919;
            RpcUtil.push_uint32(r, p1);
            RpcUtil.push_string(r, p2);
            send(r);
        }
        static public void MessageDelete(uint p1,string p2)
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = 1126326207;
            RpcUtil.push_uint32(r, p1);
            RpcUtil.push_string(r, p2);
            send(r);
        }
        /// <summary>
        /// First of five wrappers (PlayerChannel, PlayerChat, PlayerInfo, PlayerPersonalDetail and
        /// PlayerScene) with the same layout: a uint, a uint list and a string list. They differ
        /// only by index.
        /// </summary>
        static public void PlayerChannelServerCmd(uint p1,List<uint> p2,List<string> p3)
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = 1830689642;
            RpcUtil.push_uint32(r, p1);
            RpcUtil.push_uint32_array(r, p2);
            RpcUtil.push_string_array(r, p3);
            send(r);
        }
        static public void PlayerChatServerCmd(uint p1,List<uint> p2,List<string> p3)
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = 2075090111;
            RpcUtil.push_uint32(r, p1);
            RpcUtil.push_uint32_array(r, p2);
            RpcUtil.push_string_array(r, p3);
            send(r);
        }
        static public void PlayerInfoServerCmd(uint p1,List<uint> p2,List<string> p3)
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = 1488515301;
            RpcUtil.push_uint32(r, p1);
            RpcUtil.push_uint32_array(r, p2);
            RpcUtil.push_string_array(r, p3);
            send(r);
        }
        static public void PlayerPersonalDetailServerCmd(uint p1,List<uint> p2,List<string> p3)
        {
            rpc.Rpc r = new rpc.Rpc();
            // This index is negative, as several others are. The field accepts any int, and this
            // code gives the sign no meaning of its own.
            r.index = -6956961;
            RpcUtil.push_uint32(r, p1);
            RpcUtil.push_uint32_array(r, p2);
            RpcUtil.push_string_array(r, p3);
            send(r);
        }
        static public void PlayerSceneServerCmd(uint p1,List<uint> p2,List<string> p3)
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = 1269779636;
            RpcUtil.push_uint32(r, p1);
            RpcUtil.push_uint32_array(r, p2);
            RpcUtil.push_string_array(r, p3);
            send(r);
        }
        /// <summary>
        /// This is the only wrapper with a 64-bit argument. p2 is a ulong appended with push_uint64
        /// after the uint, and narrowing it to fit push_uint32 would drop its upper 32 bits.
        /// </summary>
        static public void PlayerSessionServerCmd(uint p1,ulong p2)
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = -1862137685;
            RpcUtil.push_uint32(r, p1);
            RpcUtil.push_uint64(r, p2);
            send(r);
        }
        static public void PrepaidPromotion()
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = -585811469;
            send(r);
        }
        static public void PrepaidPromotionFirstLogin()
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = 166016050;
            send(r);
        }
        static public void PrepaidPromotionLog(uint p1,uint p2,uint p3)
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = 1672055328;
            // Sends three uints in order p1, p2, p3.
            RpcUtil.push_uint32(r, p1);
            RpcUtil.push_uint32(r, p2);
            RpcUtil.push_uint32(r, p3);
            send(r);
        }
        static public void RaceInfo(uint p1)
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = -1553530665;
            RpcUtil.push_uint32(r, p1);
            send(r);
        }
        static public void RaceList()
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = 740739480;
            send(r);
        }
        static public void RankingServerCmd(int p1,string p2)
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = 2136282938;
            RpcUtil.push_sint32(r, p1);
            RpcUtil.push_string(r, p2);
            send(r);
        }
        static public void RefreshStore()
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = 284773861;
            send(r);
        }
        static public void RoleChange(uint p1)
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = 1005111169;
            RpcUtil.push_uint32(r, p1);
            send(r);
        }
        static public void RoleClothesChange(uint p1)
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = 361938176;
            RpcUtil.push_uint32(r, p1);
            send(r);
        }
        static public void RoleExchangeClothes(uint p1,uint p2)
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = -1603565361;
            RpcUtil.push_uint32(r, p1);
            RpcUtil.push_uint32(r, p2);
            send(r);
        }
        static public void RoleStamp()
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = 1532793026;
            send(r);
        }
        static public void ScratchCardServerCmd(int p1,string p2)
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = 949164384;
            RpcUtil.push_sint32(r, p1);
            RpcUtil.push_string(r, p2);
            send(r);
        }
        /// <summary>
        /// Two strings follow the uint, p2 before p3. Because they share a type, a swapped call
        /// site or a swapped push order would compile but put each value in the other's place.
        /// </summary>
        static public void SendChat(uint p1,string p2,string p3)
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = -1268195895;
            RpcUtil.push_uint32(r, p1);
            RpcUtil.push_string(r, p2);
            RpcUtil.push_string(r, p3);
            send(r);
        }
        static public void ShowMessageFeedback(uint p1,string p2)
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = 365636488;
            RpcUtil.push_uint32(r, p1);
            RpcUtil.push_string(r, p2);
            send(r);
        }
        static public void StoreItemList()
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = -776953253;
            send(r);
        }
        static public void TelephoneIdentifyInfo(uint p1,uint p2,string p3,List<uint> p4,List<string> p5)
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = 1347454311;
            RpcUtil.push_uint32(r, p1);
            RpcUtil.push_uint32(r, p2);
            RpcUtil.push_string(r, p3);
            RpcUtil.push_uint32_array(r, p4);
            RpcUtil.push_string_array(r, p5);
            send(r);
        }
        static public void TitleSystemRequest(uint p1,uint p2,string p3,List<uint> p4,List<string> p5)
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = -1045380173;
            RpcUtil.push_uint32(r, p1);
            RpcUtil.push_uint32(r, p2);
            RpcUtil.push_string(r, p3);
            RpcUtil.push_uint32_array(r, p4);
            RpcUtil.push_string_array(r, p5);
            send(r);
        }
        static public void UpdateDeposit(uint p1)
        {
            // Sends one uint under its own index. The same layout is used by DepositList, so those
            // two calls are told apart only by their index.
            rpc.Rpc r = new rpc.Rpc();
            r.index = -1417547599;
            RpcUtil.push_uint32(r, p1);
            send(r);
        }
        static public void UpdateEvaluationRewardState()
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = 1679015073;
            send(r);
        }
        /// <summary>
        /// To add a request, follow the same steps as this method: new Rpc, unique index, pushes in
        /// parameter order, send. Reusing an existing index would make the new call
        /// indistinguishable from the old one.
        /// </summary>
        static public void UpdateTitleState(uint p1)
        {
            rpc.Rpc r = new rpc.Rpc();
            r.index = -1067011939;
            RpcUtil.push_uint32(r, p1);
            send(r);
        }
    }
}
