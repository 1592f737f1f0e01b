/*
 * Rebuilds the local mahjong table state from a reconnect snapshot, a JSON object whose property
 * names are decimal command codes. Parse walks the properties in document order and sends each
 * code to one handler, which looks up its own key again and writes into the shared PlayerData
 * singleton's MjData (tile lists per seat and GameInfoData). Seats are handled as winds 1 to 4,
 * taken from list positions 0 to 3. The sea-card code must come before the melded-sea code in the
 * JSON. Parse itself keeps the remaining-wall count and last discarder and applies them once every
 * property has been handled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Game.Core.Common;
using Game.Project.Player;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Game.Project.Mj
{
    public class Reconstructs
    {
        /// <summary>
        /// Each value is the decimal property name used in the snapshot JSON, for example MELD_CARD
        /// is read from key "2".
        /// </summary>
        private enum ReconstructCmd
        {
            MY_HAND_CARD        = 1,    // 手牌                   {牌, ....}
            MELD_CARD           = 2,    // 副露牌                 {[4位置][刻子][牌, ....]}
            BONUS_CARD          = 3,    // 版花牌                 {[4位置][牌, ....]}
            SEA_CARD            = 4,    // 牌池牌                 {[4位置][牌, ....]}
            SEA_CARD_BE_MELD    = 5,    // 牌池上被副露的牌          {[4位置][牌, ....]}
            HAND_CARD_NUM       = 6,    // 手牌數量                {[3, 2,1]}
            WIN_RESULT          = 11,    // 把終局結果石放在這,重連時會重播{[winner, chucker]}
            SP_STAGE            = 12,    // 特殊階段:只能有 一個 存在        {[1, pauseSec, reset], [2, sec], [3, sec]} 
            READY_HAND          = 21,   // 立直玩家的位置            { [1,1,1,1] }
	        MY_REMAIN_PAUSE     = 22,   // 可以留牌poss (Ture : 可以 Flase : 看不見)
            TABLE_ROUND         = 52,   // 第幾圈 {[roundWind, quantity, rest]}
            WHOS_TURN           = 53,   // 現在輪到誰
            REMAIN_CARD         = 54,   // 牌牆還剩幾張
            LAST_DISCARDER      = 55,   // 是誰打了最後一張牌
            RACE_INFO           = 56,   // 從那來 {[nowRank, nowScore, gainScore, gainScoreTotal]}
        }
        
        /// <summary>
        /// Turns the command into its numeric key string and converts that property to T, or
        /// returns defaultValue when the key is absent; for example REMAIN_CARD reads "54" and
        /// yields 0 from ProcessRemainCard if missing.
        /// </summary>
        private static T GetDataFromJobject<T> (JObject obj, ReconstructCmd cmd, T defaultValue)
        {
            string key = ((uint)cmd).ToString();
            return obj[key] != null ? obj[key].ToObject<T>() : defaultValue;
        }
        
        public static void Parse(string json)
        {
            JObject jsonObj = JObject.Parse(json);
            uint   lastDiscarder = 0;  // 誰打了最後一張牌
            // Stays at 128 unless key 54 is present, and is written to TotalTiles after the loop
            // either way.
            uint   remainCardCount = 128;   // 牌牆還剩幾張


            // Handlers run in the JSON's property order, so ProcessSeaCardBeMeld only finds the
            // entries it marks if key "4" appeared earlier and filled seabedDark.
            foreach (JProperty item in jsonObj.Properties())
            {
                // A property name that is not an unsigned number makes Convert throw and stops the
                // whole parse; numeric codes with no case fall to default and are ignored.
                ReconstructCmd cmd = (ReconstructCmd)Convert.ToUInt32(item.Name);
                switch (cmd)
                {
                    case ReconstructCmd.MY_HAND_CARD:
                        // Every handler gets the whole object and reads only its own key from it.
                        ProcessMyHandCard(jsonObj);
                        break;
                    case ReconstructCmd.MELD_CARD:
                        ProcessMeldCard(jsonObj);
                        break;
                    case ReconstructCmd.BONUS_CARD:
                        ProcessBonusCard(jsonObj);
                        break;
                    case ReconstructCmd.SEA_CARD:
                        ProcessSeaCard(jsonObj);
                        break;
                    case ReconstructCmd.SEA_CARD_BE_MELD:
                        ProcessSeaCardBeMeld(jsonObj);
                        break;
                    case ReconstructCmd.HAND_CARD_NUM:
                        ProcessHandCardNum(jsonObj);
                        break;
                    case ReconstructCmd.READY_HAND:
                        ProcessReadyhand(jsonObj);
                        break;
                    case ReconstructCmd.TABLE_ROUND:
                        ProcessTableRound(jsonObj);
                        break;
                    case ReconstructCmd.WHOS_TURN:
                        ProcessWhosTurn(jsonObj);
                        break;
                    case ReconstructCmd.REMAIN_CARD:
                        remainCardCount = ProcessRemainCard(jsonObj);
                        break;
                    case ReconstructCmd.LAST_DISCARDER:
                        lastDiscarder = ProcessLastDiscarder(jsonObj);
                        break;
                    case ReconstructCmd.WIN_RESULT:
                        ProcessWinResult(jsonObj);
                        break;
                    case ReconstructCmd.SP_STAGE:
                        ProcessSPStage(jsonObj);
                        break;
                    case ReconstructCmd.MY_REMAIN_PAUSE:
                        ProcessMyRemainPause(jsonObj);
                        break;
                    case ReconstructCmd.RACE_INFO:
                        ProcessRaceInfo(jsonObj);
                        break;
                    default:
                        break;
                }
            }

            // Zero means no last discarder was reported; otherwise the marker points at the newest
            // entry in that seat's sea, the index being seabedDark.Count - 1.
            if (lastDiscarder != 0)
            {
                TilesStruct me            = PlayerData.Instance.GetPlatformGameData<MjData>().TilesData.GetTiles(lastDiscarder);
                // seabedDark grows alongside seabed in ProcessSeaCard, so its last index is the
                // last discarded tile; with 6 sea tiles the stored pair is {lastDiscarder, 5}.
                uint        tileIndex     = (uint)(me.seabedDark.Count - 1);
                var         gameInfoData = PlayerData.Instance.GetPlatformGameData<MjData>().GameInfoData;
                gameInfoData.PrevSeaTileIndex = new List<uint>() { lastDiscarder, tileIndex };
            }

            PlayerData.Instance.GetPlatformGameData<MjData>().GameInfoData.TotalTiles = remainCardCount;

           
        }
        
        // 處理方法
        private static void ProcessMyHandCard (JObject obj)
        {
            // The received list replaces the local player's hand as a whole.
            List<uint> cardList = GetDataFromJobject<List<uint>>(obj, ReconstructCmd.MY_HAND_CARD, null);

            PlayerData.Instance.GetPlatformGameData<MjData>().TilesData.PlayerTiles.handList = cardList;

        }

        // 明牌       //打->碰->牌別人開->牌池有牌被碰的區分 // 手牌打->碰變明牌->手牌補上16張 ->手牌打->碰變明牌->手牌補上16張    手牌 0 暗牌 13 => 25+6 = 31     
        private static void ProcessMeldCard (JObject obj)
        {
            // Shape is [seat][meld][type, tiles], with four seats expected at the top level.
            List<List<List<JToken>>> meldCards = GetDataFromJobject<List<List<List<JToken>>>>(obj, ReconstructCmd.MELD_CARD, null);


            for (int i = 0; i < 4; ++i)
            {
                if (meldCards[i].Count == 0)
                    continue;

                uint wind = (uint)i + 1;

                for (int j = 0; j < meldCards[i].Count; ++j)
                {
                    // Each meld must be exactly a type plus a tile list; any other shape is logged
                    // and skipped while the remaining melds still load.
                    if (meldCards[i][j].Count != 2)
                    {
                        TitanUtil.Log.Warn("elements count not equal 2");
                        continue;
                    }

                    uint meldType = meldCards[i][j][0].ToObject<uint>();
                    List<uint> meldTileArray = meldCards[i][j][1].ToObject<List<uint>>();
                 
                    // Type 1 records the second tile as taken from the sea, type 4 records none,
                    // and every other type records the first tile; for example [2, [17,17,17]]
                    // adds 17 to TileNotInSea.
                    if (meldType == 1)
                    {
                        PlayerData.Instance.GetPlatformGameData<MjData>().TilesData.TileNotInSea.Add(meldTileArray[1]); //記錄一張牌不在牌池不顯示
                    }
                    else
                    {
                        if(meldType != 4)
                            PlayerData.Instance.GetPlatformGameData<MjData>().TilesData.TileNotInSea.Add(meldTileArray[0]); //記錄一張牌不在牌池不顯示
                    }

                    // Builds the open meld for this wind from the type and tiles.
                    PlayerData.Instance.GetPlatformGameData<MjData>().TilesData.ReconstructOpenTile(wind, meldType, meldTileArray);
                }
            }
        }

        // 版窗副露
        //  "3": [[], [], [17], []],                 // 版花牌
        //  "4": [[30], [4], [], []],                // 牌池牌 
        //  "5": [[], [], [34], []],                 //牌池有牌被碰       影響圖形 (牌池顯示暗牌)
        private static void ProcessBonusCard (JObject obj)
        {
            // One list per seat; each seat's flowerList is replaced, not appended to.
            List<List<uint>> leftEachBonusCards = GetDataFromJobject<List<List<uint>>>(obj, ReconstructCmd.BONUS_CARD, null);

            for (int i = 0; i < 4; ++i)
            {
                TilesStruct eachPlayerTiles = PlayerData.Instance.GetPlatformGameData<MjData>().TilesData.GetTiles((uint)i + 1);

                eachPlayerTiles.flowerList = leftEachBonusCards[i];
            }
        }

        // 牌池牌
        private static void ProcessSeaCard(JObject obj)
        {
            // Expects four per-seat lists of discarded tiles in discard order.
            List<List<uint>> allPlayerSeaCards = GetDataFromJobject<List<List<uint>>>(obj, ReconstructCmd.SEA_CARD, null);

            for (int i = 0; i < 4; ++i)
            {
                List<uint>     eachSeaCards = allPlayerSeaCards[i];
                TilesStruct eachPlayerTiles = Core.Common.SingletonBase<PlayerData>.Instance.GetPlatformGameData<MjData>().TilesData.GetTiles(((uint)i + 1));
                
                for (int j = 0; j < eachSeaCards.Count; ++j)
                {
                    // seabed and seabedDark are filled in pairs so they stay the same length and
                    // share indexes; tiles are added after whatever the lists already held.
                    eachPlayerTiles.seabed.Add(eachSeaCards[j]);
                    eachPlayerTiles.seabedDark.Add(false);
                }
            }

        }

        // 被碰的牌池
        private static void ProcessSeaCardBeMeld(JObject obj)
        {
            // Values are 1-based positions in that seat's sea rather than tile values.
            List<List<uint>> allPlayerMeldSeaCards = GetDataFromJobject<List<List<uint>>>(obj, ReconstructCmd.SEA_CARD_BE_MELD, null);

            for (int i = 0; i < 4; ++i)
            {
                List<uint>     eachSeaCards = allPlayerMeldSeaCards[i];
                TilesStruct eachPlayerTiles = Core.Common.SingletonBase<PlayerData>.Instance.GetPlatformGameData<MjData>().TilesData.GetTiles(((uint)i + 1));

                for (int j = 0; j < eachSeaCards.Count; ++j)
                {
                    // Converts to a 0-based index: [[],[],[3],[]] marks seabedDark[2] of wind 3 as
                    // true.
                    int index = (int)eachSeaCards[j] - 1;
                    eachPlayerTiles.seabedDark[index] = true;
                }
            }
        }

        // 各玩家暗牌數
        private static void ProcessHandCardNum(JObject obj)
        {
            List<uint> playerTileNum = GetDataFromJobject<List<uint>>(obj, ReconstructCmd.HAND_CARD_NUM, null);

            for (int i = 0; i < 4; ++i)
            {
                uint wind = (uint)i + 1;

                // The local seat is skipped because its real hand comes from MY_HAND_CARD; only
                // the other seats receive counts.
                if (wind != PlayerData.Instance.GetPlatformGameData<MjData>().GameInfoData.UserWind)
                {
                    TilesStruct me    = Core.Common.SingletonBase<PlayerData>.Instance.GetPlatformGameData<MjData>().TilesData.GetTiles(wind);
                    uint        count = playerTileNum[i];
                    // Fills the hand with count copies of 99, so a count of 13 gives 13 entries;
                    // the tile values of other seats are never in the snapshot.
                    me.handList = System.Linq.Enumerable.Repeat<uint>(99, (int)count).ToList();
                }
            }
        }

        // 終局結果
        private static void ProcessWinResult(JObject obj)
        {
            List<uint> resultArray = GetDataFromJobject<List<uint>>(obj, ReconstructCmd.WIN_RESULT, null);
            
            // Position 0 is the winner and position 1 the chucker, both run through
            // SwitchPosition; any further entries end the loop.
            for (int i = 0; i < resultArray.Count; ++i)
            {
                if (i > 1)
                    return;

                uint chuckerOrWinner = resultArray[i];
                uint playerIndex     = GameInfoData.SwitchPosition(chuckerOrWinner);
                
                if (i == 0)
                {
                    PlayerData.Instance.GetPlatformGameData<MjData>().GameInfoData.ResultWinner = playerIndex;
                    continue;
                }
                
                PlayerData.Instance.GetPlatformGameData<MjData>().GameInfoData.ResultChucker = playerIndex;
            }
        }

        // 特殊階段
        private static void ProcessSPStage(JObject obj)
        {
            List<uint> spStageInfo = GetDataFromJobject<List<uint>>(obj, ReconstructCmd.SP_STAGE, null);

            // The first value picks the stage: 1 sets PauseSec, 2 the round result timer, 3 the
            // total result timer.
            if (spStageInfo[0] == 1)
            {
                PlayerData.Instance.GetPlatformGameData<MjData>().GameInfoData.PauseSec = spStageInfo[1];
                if (spStageInfo[2] != 0)
                {
                }
            }
            else if (spStageInfo[0] == 2)
            {
                // Seconds are capped at 8, so [2, 15] gives 8 and [2, 5] gives 5.
                PlayerData.Instance.GetPlatformGameData<MjData>().GameInfoData.RoundResultSec = spStageInfo[1] > 8 ? 8 : spStageInfo[1];
            }
            else if (spStageInfo[0] == 3)
            {
                PlayerData.Instance.GetPlatformGameData<MjData>().GameInfoData.TotalResultSec = spStageInfo[1] > 8 ? 8 : spStageInfo[1];
            }
        }

        // 立直玩家位置
        private static void ProcessReadyhand (JObject obj)
        {
            // Four flags in wind order, one per seat, each copied into that seat's isReadyHands.
            List<bool> isRiverArray = GetDataFromJobject<List<bool>>(obj, ReconstructCmd.READY_HAND, null);

            uint userWind = 0;
            bool isRiver = false;
            TilesStruct mjRowPlayerInfo = null;

            for (int i = 0; i < 4; ++i)
            {
                isRiver    = isRiverArray[i];
                userWind            = (uint)i + 1;
                mjRowPlayerInfo = PlayerData.Instance.GetPlatformGameData<MjData>().TilesData.GetTiles(userWind);
                mjRowPlayerInfo.isReadyHands = isRiver;
            }
        }
        
        // 當三家離線, 該玩家回合後面出牌需要弄Pos
        private static void ProcessMyRemainPause (JObject obj)
        {
            bool status = GetDataFromJobject<bool>(obj, ReconstructCmd.MY_REMAIN_PAUSE, false);

            if (status == false)
            {
            }
        }
        
        /// ****** CGTO_MessageTableInfo ******
        
        // 設定第幾圈
        private static void ProcessTableRound(JObject obj)
        {
            List<uint> tableRound = GetDataFromJobject<List<uint>>(obj, ReconstructCmd.TABLE_ROUND, null);

            // The three values are passed on in order as round wind, quantity and rest.
            PlayerData.Instance.GetPlatformGameData<MjData>().GameInfoData.SetGameInfo(tableRound[0], tableRound[1], tableRound[2]);

        }
        
        // 由誰放搶牌鈕
        private static void ProcessWhosTurn(JObject obj)
        {
            // Reads 0 when the key is absent and passes it on unchanged.
            uint whosTurn = GetDataFromJobject<uint>(obj, ReconstructCmd.WHOS_TURN, 0);
            
            PlayerData.Instance.GetPlatformGameData<MjData>().GameInfoData.SetWhosTurn(whosTurn);
        }

        // 設定牌牆剩餘牌張數
        private static uint ProcessRemainCard(JObject obj)
        {
            uint remainCardCount = GetDataFromJobject<uint>(obj, ReconstructCmd.REMAIN_CARD, 0);
   
            return remainCardCount;
        }

        // 設定是誰打的牌
        private static uint ProcessLastDiscarder(JObject obj)
        {
            // The raw wind is kept as PreDiscardWind, while Parse receives the SwitchPosition
            // result and uses it to pick the seat for the last-sea-tile marker.
            uint lastDiscarder = GetDataFromJobject<uint>(obj, ReconstructCmd.LAST_DISCARDER, 0);

            PlayerData.Instance.GetPlatformGameData<MjData>().TilesData.PreDiscardWind = lastDiscarder;
            uint playerIndex = GameInfoData.SwitchPosition(lastDiscarder);

            return  playerIndex;
        }

        // Race
        private static void ProcessRaceInfo(JObject obj)
        {
            // Four values in order: current rank, current score, round gain and total gain; both
            // result panels are then flagged open.
            List<uint> raceInfos = GetDataFromJobject<List<uint>>(obj, ReconstructCmd.RACE_INFO, null);
            PlayerData.Instance.GetPlatformGameData<MjData>().GameInfoData.RankSettlement.Rank = raceInfos[0];
            PlayerData.Instance.GetPlatformGameData<MjData>().GameInfoData.RankSettlement.Score = raceInfos[1];
            PlayerData.Instance.GetPlatformGameData<MjData>().GameInfoData.RankSettlement.RoundGainScore = raceInfos[2];
            PlayerData.Instance.GetPlatformGameData<MjData>().GameInfoData.RankSettlement.TotalRoundGainScore = raceInfos[3];
            PlayerData.Instance.GetPlatformGameData<MjData>().GameInfoData.RankSettlement.OpenRoundInfo = true;
            PlayerData.Instance.GetPlatformGameData<MjData>().GameInfoData.RankSettlement.OpenTotalInfo = true;
        }

 }
}
