/*
 * Handles server replies on the client. Each RT class reads typed parameters from an rpc.Rpc in
 * build and returns a closure that calls a virtual Invoke later. The sealed subclass overrides
 * Invoke to parse the JSON payload with Newtonsoft.Json and write the result into shared
 * singletons such as PlayerData and LuckyDeposit. Many handlers then dispatch an event. They store
 * their data before dispatching so that listeners reading the singletons see the new values.
 */
using System.Collections.Generic;
using Game.Project.Data;
using Game.Core.Common;
using Game.Project;
using Game.Core.Util;
using Newtonsoft.Json;
namespace SolbeNix{
    /// <summary>
    /// Handles the leaderboard reply. It turns a JSON object of rank rows into LeaderboardRowData
    /// and stores it, together with the player's own rank and score, for one race.
    /// </summary>
    public sealed class ReplyLeaderboardList : ReplyLeaderboardListRT
    {
        public ReplyLeaderboardList(){
            
        }
        
        /// <summary>
        /// top50Data must be a JSON object whose keys parse as uint, and each value maps to
        /// RankData. The three Set calls below all use raceId, so one reply replaces one race's
        /// board, rank and score together.
        /// </summary>
        protected override void Invoke(uint raceId, string top50Data, uint rank, uint score)
        {
            Dictionary<uint, RankData> dict = JsonConvert.DeserializeObject<Dictionary<uint, RankData>>(top50Data);
            
            RankData data;
            Game.Project.Data.LeaderboardRowData LDData;
            List<Game.Project.Data.LeaderboardRowData> rankList = new List<Game.Project.Data.LeaderboardRowData>();
            // Rows are appended in the deserialized dictionary's enumeration order. Nothing here
            // sorts them by their rank field.
            foreach (var item in dict)
            {
                data = item.Value;
                // check title expired time
                uint titleExpiredTime = data.title_expired_time;

                // A title counts only while the adjusted game time has not passed its expiry. For
                // example, an expiry of 1000 and a time of 1001 clear title_id to 0, while a time
                // of 1000 keeps it. A title_id that is already 0 is left as it is, whatever the
                // expiry.
                if (data.title_id != (uint)0 && Game.Common.GameTime.instance.GetAdjustTime() > titleExpiredTime){
                    data.title_id = 0;
                }

                // The row is built from the possibly cleared title_id, so an expired title never
                // reaches the stored board.
                LDData = new Game.Project.Data.LeaderboardRowData(data.id, data.name, data.acc_id, data.rank, data.score, data.role_id, data.title_id);
                rankList.Add(LDData);
            }
            
            // Board, rank and score are stored before the event, so listeners reading Race on
            // ReplyLeaderBoardList see this reply's values.
            SingletonBase<PlayerData>.Instance.Race.SetLeaderBoardData(raceId, rankList);
            SingletonBase<PlayerData>.Instance.Race.SetRank(raceId, rank);
            SingletonBase<PlayerData>.Instance.Race.SetScore(raceId, score);

            SingletonBase<PlayerData>.Instance.Race.Event.Dispatch(Game.Project.Player.RaceEventType.ReplyLeaderBoardList);
        }
    }
    
    // ==============================================

    public class ReplyLuckyDepositRT : ClientRpcRTBase
    {
        /// <summary>
        /// The parameter is read from the rpc when build runs. The returned closure captures only
        /// the popped value and this, so Invoke can run later without touching r.
        /// </summary>
        public override System.Action build(rpc.Rpc r)
        {
            string p1 = RpcUtil.pop_string(r, 0);   //data

            return () => {
                this.Invoke(p1);
            };
        }


        protected virtual void Invoke(string p1)
        {

        }
    }
    /// <summary>
    /// Applies the lucky deposit JSON to the LuckyDeposit singleton and then asks listeners to show
    /// it.
    /// </summary>
    public sealed class ReplyLuckyDeposit : ReplyLuckyDepositRT
    {
        public ReplyLuckyDeposit(){
            
        }
        
        protected override void Invoke(string p1)
        {
            LuckyDepositData data = JsonConvert.DeserializeObject<LuckyDepositData>(p1);
            // The three fields are written before ShowLuckyDeposit is dispatched, so a handler
            // opening the panel reads this reply's id, end time and first-login flag.
            SingletonBase<LuckyDeposit>.Instance.Id = data.id;
            SingletonBase<LuckyDeposit>.Instance.EndTime = data.end_buy_time;
            SingletonBase<LuckyDeposit>.Instance.IsFirstLogin = data.is_first_login;

            SingletonBase<LuckyDeposit>.Instance.Event.Dispatch(LuckyDepositEventType.ShowLuckyDeposit);
        }
    }
    // ==============================================

    public class ReplyLuckyDepositStatusRT : ClientRpcRTBase
    {
        public override System.Action build(rpc.Rpc r)
        {
            string p1 = RpcUtil.pop_string(r, 0);   //data           

            return () => {
                this.Invoke(p1);
            };
        }


        protected virtual void Invoke(string p1)
        {

        }
    }
    /// <summary>
    /// Writes the same three LuckyDeposit fields as ReplyLuckyDeposit but dispatches no event, so
    /// the stored state changes without the show event firing.
    /// </summary>
    public sealed class ReplyLuckyDepositStatus : ReplyLuckyDepositStatusRT
    {
        public ReplyLuckyDepositStatus(){
            
        }
        
        protected override void Invoke(string p1)
        {
            LuckyDepositData data = JsonConvert.DeserializeObject<LuckyDepositData>(p1);
            SingletonBase<LuckyDeposit>.Instance.Id = data.id;
            SingletonBase<LuckyDeposit>.Instance.EndTime = data.end_buy_time;
            SingletonBase<LuckyDeposit>.Instance.IsFirstLogin = data.is_first_login;
        }
    }

    // ==============================================

    public class ReplyMahjongKingRecordRT : ClientRpcRTBase
    {
        public override System.Action build(rpc.Rpc r)
        {
            uint p1 = RpcUtil.pop_uint32(r, 0);   //status
            string p2 = RpcUtil.pop_string(r, 0);   //jsonData           

            return () => {
                this.Invoke(p1, p2);
            };
        }


        protected virtual void Invoke(uint p1, string p2)
        {

        }
    }
    public sealed class ReplyMahjongKingRecord : ReplyMahjongKingRecordRT
    {
        public ReplyMahjongKingRecord(){
            
        }
        // 取得麻將王場次資訊
        // 場次，判斷完成幾場
        // status            code;
        // jsonData          data;
        //   : { mahjongking_flag }
        //     資料不一定是連續的(Key沒連号)，自行處理需要的
        protected override void Invoke(uint status, string jsonData)
        {
            // Only a SUCCEED status parses jsonData. On any other status the stored record is left
            // as it was and the payload is only logged.
            if(status == (uint)rpc.RESULT.CODE.SUCCEED){
                Dictionary<string, uint> dict = JsonConvert.DeserializeObject<Dictionary<string, uint>>(jsonData);
                SingletonBase<PlayerData>.Instance.MahjongKingRecord.SetData(dict);
            }
            else{
                DebugTracer.Error(DebugTracer.KEY_ERROR, "get MahjongKingRecord fail, status:{0}, jsonData:{1}.", status, jsonData);
            }
            // The race-record event fires after both branches. Listeners therefore also run after
            // a failure, and then read whatever record was stored before.
            SingletonBase<PlayerData>.Instance.Race.Event.Dispatch(Game.Project.Player.RaceEventType.ReplyRaceRecord);
        }
    }
    
    // ==============================================

    public class ReplyMessageConfirmRT : ClientRpcRTBase
    {
        public override System.Action build(rpc.Rpc r)
        {
            uint p1 = RpcUtil.pop_uint32(r, 0);   //status
            string p2 = RpcUtil.pop_string(r, 0);   //uid           

            return () => {
                this.Invoke(p1, p2);
            };
        }


        protected virtual void Invoke(uint p1, string p2)
        {

        }
    }
    public sealed class ReplyMessageConfirm : ReplyMessageConfirmRT
    {
        public ReplyMessageConfirm(){
            
        }
        // 訊息確認回
        // * code 
        //   * 0    : Succeed    => 刪除 uid 消息
        //   * 107  : 消息不存在 => 更新消息
        //   * 其他 : 發 event，讓 fig 端提示用戶
        //     代碼參考 rpc.RESULT.CODE
        protected override void Invoke(uint code, string uid)
        {
            if (code == (uint) rpc.RESULT.CODE.SUCCEED)
            {
                SingletonBase<PlayerData>.Instance.Message.DeleteMessage(uid);
            }
            else if (code == 107)
            {
                // For 107 nothing is deleted locally; only the list event is raised.
                SingletonBase<PlayerData>.Instance.Message.Event.Dispatch((int)Game.Project.Player.MessageEventType.ReplyMessageList);
            }
            else
            {
                // The error event carries both the code and the uid, so the listener can tell
                // which message failed and with which result.
                SingletonBase<PlayerData>.Instance.Message.Event.Dispatch((int)Game.Project.Player.MessageEventType.ReplyMessageConfirmError, new Game.Project.Player.MessageEvent(code, uid));
            }
        }
    }
    // ==============================================

    public class ReplyMessageDelRT : ClientRpcRTBase
    {
        public override System.Action build(rpc.Rpc r)
        {
            uint p1 = RpcUtil.pop_uint32(r, 0);   //code
            string p2 = RpcUtil.pop_string(r, 0);   //uid           

            return () => {
                this.Invoke(p1, p2);
            };
        }


        protected virtual void Invoke(uint p1, string p2)
        {
        }
    }
    public sealed class ReplyMessageDel : ReplyMessageDelRT
    {
        public ReplyMessageDel(){
            
        }
        
        protected override void Invoke(uint code, string uid)
        {
            DebugTracer.Error(DebugTracer.KEY_ERROR, "need implementation, code:{0}, uid:{1}", code, uid);
        }
    }
    // ==============================================

    public class ReplyMessageListRT : ClientRpcRTBase
    {
        public override System.Action build(rpc.Rpc r)
        {
            string p1 = RpcUtil.pop_string(r, 0);   //message           

            return () => {
                this.Invoke(p1);
            };
        }
        protected virtual void Invoke(string p1)
        {

        }
    }
    public sealed class ReplyMessageList : ReplyMessageListRT
    {
        public ReplyMessageList(){
        }
        
        /// <summary>
        /// Messages can arrive over several replies. Each reply's "data" is passed to
        /// ReceiveMessages, but SetMessages and the list event follow only on the reply whose
        /// "flag" is 0. For example, flags 1, 1, 0 give three ReceiveMessages calls but only one
        /// SetMessages call and one event.
        /// </summary>
        protected override void Invoke(string p1)
        {
            // p1 must be a JSON object with both a "data" and a "flag" key. A missing key throws
            // from the indexer before any later step runs.
            var dict = JsonConvert.DeserializeObject<Dictionary<string, Newtonsoft.Json.Linq.JToken>>(p1);

            var data = Game.Project.Utils.MessageParser.Process(dict["data"]);
            SingletonBase<PlayerData>.Instance.Message.ReceiveMessages(data);

            // The explicit cast reads the flag as an int, so a non-numeric flag throws. Any value
            // other than 0, negatives included, leaves the listing incomplete.
            bool isComplete = ((int) dict["flag"] == 0) ? true : false;
            if(isComplete){
                SingletonBase<PlayerData>.Instance.Message.SetMessages();
                SingletonBase<PlayerData>.Instance.Message.Event.Dispatch((int)Game.Project.Player.MessageEventType.ReplyMessageList);
            }
        }
    }
    // ==============================================

    public class ReplyPrepaidPromotionRT : ClientRpcRTBase
    {
        public override System.Action build(rpc.Rpc r)
        {
            string p1 = RpcUtil.pop_string(r, 0);   //data           

            return () => {
                this.Invoke(p1);
            };
        }


        protected virtual void Invoke(string p1)
        {

        }
    }
    public sealed class ReplyPrepaidPromotion : ReplyPrepaidPromotionRT
    {
        public ReplyPrepaidPromotion(){
            
        }

        protected override void Invoke (string p1)
        {
            Game.Project.Player.PrepaidPromotionData data = JsonConvert.DeserializeObject<Game.Project.Player.PrepaidPromotionData>(p1);
            // Only the exact value 1 counts as true; 0, 2 or any other number gives false. The
            // same holds for the next two flags.
            SingletonBase<PlayerData>.Instance.PrepaidPromotion.IsBuyType1 = data.is_buy_type_1 == 1 ? true : false;
            SingletonBase<PlayerData>.Instance.PrepaidPromotion.IsBuyType2 = data.is_buy_type_2 == 1 ? true : false;
            SingletonBase<PlayerData>.Instance.PrepaidPromotion.IsPlayedToday = data.is_played_today == 1 ? true : false;
            SingletonBase<PlayerData>.Instance.PrepaidPromotion.ResetTime = data.reset_time;
            SingletonBase<PlayerData>.Instance.PrepaidPromotion.FirstLogin = data.first_login;
        }
    }
    // ==============================================

    public class ReplyRaceInfoRT : ClientRpcRTBase
    {
        public override System.Action build(rpc.Rpc r)
        {
            uint p1 = RpcUtil.pop_uint32(r, 0);   //raceId
            string p2 = RpcUtil.pop_string(r, 0);   //jsonRaceInfo           

            return () => {
                this.Invoke(p1, p2);
            };
        }


        protected virtual void Invoke(uint p1, string p2)
        {

        }
    }
    public sealed class ReplyRaceInfo : ReplyRaceInfoRT
    {
        public ReplyRaceInfo(){
            
        }

        /// <summary>
        /// The reply's raceId selects the race. Rank, previous rank and jackpot from the JSON are
        /// stored under that race before ReplyRaceInfo is dispatched.
        /// </summary>
        protected override void Invoke(uint raceId, string jsonRaceInfo)
        {
            RaceInfo raceInfo = JsonConvert.DeserializeObject<RaceInfo>(jsonRaceInfo);
            
            SingletonBase<PlayerData>.Instance.Race.SetRank(raceId, raceInfo.rank);
            SingletonBase<PlayerData>.Instance.Race.SetPrevRank(raceId, raceInfo.prev_rank);
            SingletonBase<PlayerData>.Instance.Race.SetJackpot(raceId, raceInfo.jackpot);
            SingletonBase<PlayerData>.Instance.Race.Event.Dispatch(Game.Project.Player.RaceEventType.ReplyRaceInfo);
        }
    }
   // ==============================================

    public class ReplyRaceListRT : ClientRpcRTBase
    {
        public override System.Action build(rpc.Rpc r)
        {
            string p1 = RpcUtil.pop_string(r, 0);   //raceList           

            return () => {
                this.Invoke(p1);
            };
        }


        protected virtual void Invoke(string p1)
        {

        }
    }
    public sealed class ReplyRaceList : ReplyRaceListRT
    {
        public ReplyRaceList(){
            
        }
        
        /// <summary>
        /// Builds a fresh RaceData dictionary and hands it to SetRaceData in a single call, then
        /// raises ReplyRaceList.
        /// </summary>
        protected override void Invoke(string p1)
        {
            Dictionary<uint, Race> dict = JsonConvert.DeserializeObject<Dictionary<uint, Race>>(p1);
            Race race;
            RaceData raceData;
            Dictionary<uint, RaceData> raceList = new Dictionary<uint, RaceData>();
            foreach (var i in dict)
            {
                race = i.Value;
                
                raceData = new RaceData(race.id, race.race_type, race.start_time, race.end_time);
                // Entries are keyed by race.id from each value, not by the outer JSON key. If two
                // entries share an id, only the one enumerated last remains.
                raceList[race.id] = raceData;
            }
            SingletonBase<PlayerData>.Instance.Race.SetRaceData(raceList);
            SingletonBase<PlayerData>.Instance.Race.Event.Dispatch(Game.Project.Player.RaceEventType.ReplyRaceList);
        }
    }
    // ==============================================

    public class ReplyRaceRankAndScoreRT : ClientRpcRTBase
    {
        /// <summary>
        /// The five uint values are read with indices 0 to 4, in the same order as Invoke's
        /// parameters.
        /// </summary>
        public override System.Action build(rpc.Rpc r)
        {
            uint p1 = RpcUtil.pop_uint32(r, 0);   //rank
            uint p2 = RpcUtil.pop_uint32(r, 1);   //score
            uint p3 = RpcUtil.pop_uint32(r, 2);   //roundScore
            uint p4 = RpcUtil.pop_uint32(r, 3);   //totalRoundScore
            uint p5 = RpcUtil.pop_uint32(r, 4);   //vipExtraScore           

            return () => {
                this.Invoke(p1, p2, p3, p4, p5);
            };
        }


        protected virtual void Invoke(uint p1, uint p2, uint p3, uint p4, uint p5)
        {

        }
    }
    public sealed class ReplyRaceRankAndScore : ReplyRaceRankAndScoreRT
    {
        public ReplyRaceRankAndScore () {
                
        }
        protected override void Invoke (uint rank, uint score, uint roundScore, uint totalRoundScore, uint vipExtraScore)
        {
            // GetPlatformGameData is called again for each field. All six writes go to the
            // RankSettlement of the MjData it returns, and both open flags are set to true last.
            SingletonBase<PlayerData>.Instance.GetPlatformGameData<Game.Project.Player.MjData>().GameInfoData.RankSettlement.Rank = rank;
            SingletonBase<PlayerData>.Instance.GetPlatformGameData<Game.Project.Player.MjData>().GameInfoData.RankSettlement.Score = score;
            SingletonBase<PlayerData>.Instance.GetPlatformGameData<Game.Project.Player.MjData>().GameInfoData.RankSettlement.RoundGainScore = roundScore;
            SingletonBase<PlayerData>.Instance.GetPlatformGameData<Game.Project.Player.MjData>().GameInfoData.RankSettlement.TotalRoundGainScore = totalRoundScore;
            SingletonBase<PlayerData>.Instance.GetPlatformGameData<Game.Project.Player.MjData>().GameInfoData.RankSettlement.OpenRoundInfo = true;
            SingletonBase<PlayerData>.Instance.GetPlatformGameData<Game.Project.Player.MjData>().GameInfoData.RankSettlement.OpenTotalInfo = true;
        }

    }
    // ==============================================

    public class ReplyRefreshStoreRT : ClientRpcRTBase
    {
        /// <summary>
        /// String and uint pops count their indices separately. The data string is index 0 among
        /// strings, while the three uints take indices 0 to 2.
        /// </summary>
        public override System.Action build(rpc.Rpc r)
        {
            string p1 = RpcUtil.pop_string(r, 0);   //data
            uint p2 = RpcUtil.pop_uint32(r, 0);   //storeRefreshCount
            uint p3 = RpcUtil.pop_uint32(r, 1);   //storeResetTime
            uint p4 = RpcUtil.pop_uint32(r, 2);   //refreshCountResetTime           

            return () => {
                this.Invoke(p1, p2, p3, p4);
            };
        }


        protected virtual void Invoke(string p1, uint p2, uint p3, uint p4)
        {

        }
    }
    public sealed class ReplyRefreshStore : ReplyRefreshStoreRT
    {
        public ReplyRefreshStore(){
            
        }
        
        protected override void Invoke(string p1, uint p2, uint p3, uint p4)
        {
            // p1 must be a JSON object whose keys are integer text, because ToObject converts each
            // key to int. A non-numeric key makes that conversion fail.
            var jsonObj = Newtonsoft.Json.Linq.JObject.Parse(p1);
            Dictionary<int, Newtonsoft.Json.Linq.JToken> dataList = ((Newtonsoft.Json.Linq.JToken)jsonObj).ToObject<Dictionary<int, Newtonsoft.Json.Linq.JToken>>();
            
            // GOLD is selected and ClearAllStoreData runs before the loop, so every AddStoreData
            // call below happens after both.
            SingletonBase<PlayerData>.Instance.StoreManager.SetCurrentStoreList(Game.Project.Player.StoreType.GOLD);
            SingletonBase<PlayerData>.Instance.StoreManager.ClearAllStoreData();
            
            foreach(var pair in dataList) 
            {
                // Each of these fields must be present and convertible. A missing or null token
                // makes its explicit cast fail, which stops the remaining rows from being added.
                int itemNumber = (int)pair.Value["item_number"];
                int vip = (int)pair.Value["vip"];
                int storeId = (int)pair.Value["store_id"];
                int sellNumber = (int)pair.Value["sell_number"];
                int sellType = (int)pair.Value["sell_type"];
                int itemId = (int)pair.Value["item_id"];
                int discount = (int)pair.Value["discount"]; //折扣
                bool isBuy = (bool)pair.Value["buy"]; //是否已購買
                int sort = (int)pair.Value["sort"];

                // The integer key is turned back into text for the StoreData id. The fields are
                // passed in the constructor's own order, which differs from the order they were
                // read above.
                Game.Project.Player.StoreData data = new Game.Project.Player.StoreData(pair.Key.ToString(), storeId, itemNumber, sellNumber, discount, sellType, vip, sort, isBuy, itemId);
                SingletonBase<PlayerData>.Instance.StoreManager.AddStoreData(data);
            }
            
            // The uint values are cast to int unchecked, so a value above int.MaxValue wraps
            // negative; for example, 4294967295 becomes -1.
            SingletonBase<PlayerData>.Instance.StoreManager.StoreRefreshCount = (int)p2;
            SingletonBase<PlayerData>.Instance.StoreManager.StoreResetTime = (int)p3;
            SingletonBase<PlayerData>.Instance.StoreManager.RefreshCountResetTime = (int)p4;
            
            // Discount status is computed only after every row has been added, so it reflects the
            // whole new list before the refresh event fires.
            SingletonBase<PlayerData>.Instance.Info.StoreDiscountStatue = SingletonBase<PlayerData>.Instance.StoreManager.CheckStoreDiscount();
            SingletonBase<PlayerData>.Instance.StoreManager.Event.Dispatch(Game.Project.Player.StoreEventType.ReplyRefreshStore, new Game.Project.Player.StoreEvent());
        }
    }
    // ==============================================

    public class ReplyRoleChangeRT : ClientRpcRTBase
    {
        public override System.Action build(rpc.Rpc r)
        {
            string p1 = RpcUtil.pop_string(r, 0);   //data           

            return () => {
                this.Invoke(p1);
            };
        }


        protected virtual void Invoke(string p1)
        {

        }
    }
    public sealed class ReplyRoleChange : ReplyRoleChangeRT
    {
        public ReplyRoleChange(){
            
        }
        
        /// <summary>
        /// The reply is a JSON object with numeric-text keys: "1" is the result code, "11" the
        /// character number, "12" the cloth number and "20" the role data. Role state changes only
        /// when the code is 0.
        /// </summary>
        protected override void Invoke(string p1)
        {
            Dictionary<string, object> data = JsonConvert.DeserializeObject<Dictionary<string, object>>(p1);
            // "11" and "12" are converted before the code is checked, so both keys must be present
            // even in a failure reply.
            int charNo = System.Convert.ToInt32(data["11"]);
            // Only the last two decimal digits are kept: 1203 gives cloth 3, and 99 stays 99.
            int clothNo = System.Convert.ToInt32(data["12"]) % 100;
            int code = System.Convert.ToInt32(data["1"]);
            if(code == 0)
            {
                // The "20" value is turned back into JSON text and parsed again as a dictionary.
                // Its entry for the character, keyed by the number as text (for example "5" for
                // character 5), is what ModifyRoleList receives.
                Dictionary<string, object> setRoleData = JsonConvert.DeserializeObject<Dictionary<string, object>>(data["20"].ToString());
                
                Game.Project.Manager.RoleDataManager.ModifyRoleList(charNo, setRoleData[charNo.ToString()]);
                Game.Project.Manager.RoleDataManager.ChangeClothUseState(charNo,clothNo);
                SingletonBase<PlayerData>.Instance.Role.CharNo = charNo;
                SingletonBase<PlayerData>.Instance.Role.ClothNo = clothNo;
            }
            else
            {

            }
            
        }
    }
    // ==============================================
    public class ReplyRoleClothesChangeRT : ClientRpcRTBase
    {
        public override System.Action build(rpc.Rpc r)
        {
            string p1 = RpcUtil.pop_string(r, 0);   //data           

            return () => {
                this.Invoke(p1);
            };
        }


        protected virtual void Invoke(string p1)
        {

        }
    }
    
    public sealed class ReplyRoleClothesChange : ReplyRoleClothesChangeRT
    {
        public ReplyRoleClothesChange(){
            
        }
        
        protected override void Invoke(string p1)
        {
            // Every value in this JSON object must be an integer to fit the dictionary type. "3"
            // holds the cloth number and "1" the result code.
            Dictionary<string, int> data = JsonConvert.DeserializeObject<Dictionary<string, int>>(p1);
            
            // As in ReplyRoleChange, only the last two digits are kept, so 1203 gives 3.
            int clothNo = data["3"] % 100;
            int code = System.Convert.ToInt32(data["1"]);
            
            if(code == 0)
            {
                // Applied only on success, for the current character, so a refused change keeps the
                // worn cloth.
                Game.Project.Manager.RoleDataManager.ChangeClothUseState(SingletonBase<PlayerData>.Instance.Role.CharNo, clothNo);
                SingletonBase<PlayerData>.Instance.Role.ClothNo = clothNo;
                SingletonBase<PlayerData>.Instance.Role.Event.Dispatch(Game.Project.Player.RoleEventType.CLOTHES_CHANGE, new Game.Project.Player.RoleEvent());
            }
            else
            {
                
            }
        }
    }
    // ==============================================
    public class ReplyRoleExchangeClothesRT : ClientRpcRTBase
    {
        public override System.Action build(rpc.Rpc r)
        {
            string p1 = RpcUtil.pop_string(r, 0);   //data           

            return () => {
                this.Invoke(p1);
            };
        }


        protected virtual void Invoke(string p1)
        {

        }
    }
    public sealed class ReplyRoleExchangeClothes : ReplyRoleExchangeClothesRT
    {
        public ReplyRoleExchangeClothes(){
            
        }
        
        /// <summary>
        /// Walks the reply's keys. A "1" key shows its value in an error box and ends the walk,
        /// while a "20" key holds per-character stamp data to store.
        /// </summary>
        protected override void Invoke(string p1)
        {
            Dictionary<string, object> data = JsonConvert.DeserializeObject<Dictionary<string, object>>(p1);
            Dictionary<string, object>.KeyCollection keyCol = data.Keys;
            foreach(string key in keyCol)
            {           
                if(key == "1")
                {
                    string errorMsg = string.Format("Exchange Clothes Error : {0}", data[key].ToString());
                    SingletonBase<Game.Core.Scene.SceneGlobal>.Instance.PopupWndMgr.MsgBox.Show(errorMsg);
                    // The break stops at "1". A "20" key enumerated after it is not applied, while
                    // one enumerated before it already was. The CLOTHES_EXCHANGE event fires in
                    // every case.
                    break;
                }
                if(key == "20")
                {
                    Dictionary<string, object> setRoleStampData = JsonConvert.DeserializeObject<Dictionary<string, object>>(data[key].ToString());
                    Dictionary<string, object>.KeyCollection stampKeyCol = setRoleStampData.Keys;
                    foreach(string clothKey in stampKeyCol)
                    {
                        // Each key inside "20" is a character number as text and must parse as an
                        // int. Its value needs both a "rolestamp_count" and an "exchange_count"
                        // entry.
                        int charNo = System.Convert.ToInt32(clothKey);
                        Dictionary<string, object> clothStampData = JsonConvert.DeserializeObject<Dictionary<string, object>>(setRoleStampData[clothKey].ToString());
                        int clothStampCount = System.Convert.ToInt32(clothStampData["rolestamp_count"]);
                        int clothExchangeCount = System.Convert.ToInt32(clothStampData["exchange_count"]);
                        
                        Game.Project.Player.RoleStampData stamp = new Game.Project.Player.RoleStampData(clothStampCount, clothExchangeCount);
						
                        // An existing entry is replaced and a new character is added, leaving one
                        // stamp per character listed in the reply.
                        if(SingletonBase<PlayerData>.Instance.Role.IsStampExist(charNo) ) 
                        {
                            SingletonBase<PlayerData>.Instance.Role.RoleStampDic[charNo] = stamp;
                        } 
                        else 
                        {
							
                            SingletonBase<PlayerData>.Instance.Role.RoleStampDic.Add(charNo, stamp);
                        }
                    }
                }
            }
            
            SingletonBase<PlayerData>.Instance.Role.Event.Dispatch(Game.Project.Player.RoleEventType.CLOTHES_EXCHANGE);
        }
    }
    // ==============================================
    public class ReplyRoleStampRT : ClientRpcRTBase
    {
        public override System.Action build(rpc.Rpc r)
        {
            string p1 = RpcUtil.pop_string(r, 0);   //data           

            return () => {
                this.Invoke(p1);
            };
        }


        protected virtual void Invoke(string p1)
        {

        }
    }
    public sealed class ReplyRoleStamp : ReplyRoleStampRT
    {
        public ReplyRoleStamp(){
            
        }
        
        /// <summary>
        /// Performs the same stamp update as the "20" branch of ReplyRoleExchangeClothes. Here the
        /// JSON is deserialized into typed nested dictionaries, so every innermost value must be an
        /// integer and a missing "20" key throws.
        /// </summary>
        protected override void Invoke(string p1)
        {
            Dictionary<string, System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, int>>> data = JsonConvert.DeserializeObject<Dictionary<string, System.Collections.Generic.Dictionary<string, System.Collections.Generic.Dictionary<string, int>>>>(p1);
            var clothKeyList = data["20"];
            foreach(var item in clothKeyList)
            {

                int charNo = System.Convert.ToInt32(item.Key);
                var content = item.Value;
                int clothStampCount = content["rolestamp_count"];
                int clothExchangeCount = content["exchange_count"];

                Game.Project.Player.RoleStampData stamp = new Game.Project.Player.RoleStampData(clothStampCount, clothExchangeCount);
						
                if(SingletonBase<PlayerData>.Instance.Role.IsStampExist(charNo) ) 
                {
                    SingletonBase<PlayerData>.Instance.Role.RoleStampDic[charNo] = stamp;
                } 
                else 
                {
							
                    SingletonBase<PlayerData>.Instance.Role.RoleStampDic.Add(charNo, stamp);
                }
            }
            // Stamps for every listed character are stored before ROLE_STAMP_LIST fires.
            // Characters absent from the reply keep their earlier stamps.
            SingletonBase<PlayerData>.Instance.Role.Event.Dispatch(Game.Project.Player.RoleEventType.ROLE_STAMP_LIST, new Game.Project.Player.RoleEvent());
        }
    }
    // ==============================================

    public class ReplyShowVipCertificateRT : ClientRpcRTBase
    {
        public override System.Action build(rpc.Rpc r)
        {
            int p1 = RpcUtil.pop_sint32(r, 0);   //rank
            int p2 = RpcUtil.pop_sint32(r, 1);   //firstLoginThisMonth           

            return () => {
                this.Invoke(p1, p2);
            };
        }


        protected virtual void Invoke(int p1, int p2)
        {

        }
    }
    public sealed class ReplyShowVipCertificate : ReplyShowVipCertificateRT
    {
        public ReplyShowVipCertificate(){
            
        }
        
        /// <summary>
        /// Any positive rank shows the certificate, while 0 or a negative rank hides it. The raw
        /// rank, negatives included, goes to Info.VipRank. Only the value 1 counts as a first login
        /// this month.
        /// </summary>
        protected override void Invoke(int rank, int firstLoginThisMonth)
        {
            SingletonBase<PlayerData>.Instance.Vip.ShowVipCertificate = rank > 0 ? true : false;
            SingletonBase<PlayerData>.Instance.Vip.FirstLoginThisMonth = firstLoginThisMonth == 1 ? true : false;
            SingletonBase<PlayerData>.Instance.Info.VipRank = rank;

        }
    }
    // ==============================================

    public class ReplyStoreItemListRT : ClientRpcRTBase
    {
        /// <summary>
        /// Strings and uints are numbered separately: the two strings take string indices 0 and 1,
        /// and the three uints take uint indices 0 to 2.
        /// </summary>
        public override System.Action build(rpc.Rpc r)
        {
            string p1 = RpcUtil.pop_string(r, 0);   // data 商品列表           
            string p2 = RpcUtil.pop_string(r, 1);   // 商店類型（1：金幣商城、2：鑽石商城、3：碎片商店）
            uint p3 = RpcUtil.pop_uint32(r, 0);   // 刷新次數（重整倒數：刷新商城成功時發generClock）
            uint p4 = RpcUtil.pop_uint32(r, 1);   // 商店刷新倒數時間（單位為秒）
            uint p5 = RpcUtil.pop_uint32(r, 2);   // 商品刷新倒數時間（單位為秒）

            return () => {
                this.Invoke(p1, p2, p3, p4, p5);
            };
        }


        /// <summary>
        /// The base Invoke does nothing, so this reply has no effect unless a subclass overrides
        /// it.
        /// </summary>
        protected virtual void Invoke(string p1, string p2, uint p3, uint p4, uint p5)
        {

        }
    }
    // ==============================================
}
