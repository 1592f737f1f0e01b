/*
 * Decodes derby reply messages from the server and writes them into the DerbyData kept by the
 * PlayerData singleton. Invoke parses the JSON once into a key-to-token dictionary and routes it
 * by command id to a reply handler, and most handlers stop on a nonzero code. The first-data reply
 * fills timestamps, bet limits, odds, bets and jackpot, then race number, ticket count and server
 * time, and sets BetData.dataReady last. The final-result reply clears and refills IngameData and
 * then sets isReady, after which odds and bet replies are ignored until the first-data reply
 * clears that flag in scene "derbybet". Award replies go untouched as raw JSON to a Lua method.
 */
using System;
using Game.Core.Common;
using Game.Core.Scene;
using Game.Project;
using Game.Project.Player;
using SolbeNix;
using TitanUtil;
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using rpc;
using Game.Common;
using System.Collections.Generic;
using Game.Core.Util;
using Game.Form.Table;
using Game.Project.Derby;
using Game.Scene;
using Game.Project.Data;

namespace SolbeNix
{
    /// <summary>
    /// Keeps no fields of its own; every handler reads and writes the DerbyData instance returned
    /// by PlayerData, so the order in which replies arrive decides what that shared state holds.
    /// </summary>
    public sealed class DerbyClientCmd : DerbyClientCmdRT
    {
        /// <summary>
        /// The payload is parsed before routing, so a root that is not a JSON object makes the
        /// deserializer throw before any handler runs. Command ids with no case are dropped
        /// silently, and the award case is given the original string rather than the parsed
        /// dictionary.
        /// </summary>
        protected override void Invoke(int cmd, int code, string json)
        {
            Log.Debug("cmd:{0}, code:{1}, json:{2}", cmd, code, json);
            Dictionary<string, JToken> jObject = JsonConvert.DeserializeObject<Dictionary<string, JToken>>(json);
            switch (cmd)
            {
                case 2:
                        OnReplyFirstDerbyData(code, jObject);
                        break;
                case 3:
                        OnReplyOdds(code, jObject);
                        break;
                case 5:
                        OnReplyBet(code, jObject);
                        break;
                case 6:
                        OnReplyFinalResult(code, jObject);
                        break;
                case 8:
                        OnReplyHorseDataAndHistory(code, jObject);
                        break;
                case 10:
                        OnReplyAward(code, json);
                        break;
                case 11:
                        OnReplyJpMoney(code, jObject);
                        break;
                default:
                        break;
            }
        }

        /// <summary>
        /// Clearing BetData and isReady in scene "derbybet" happens before the error check, so even
        /// a failed reply resets the bets and reopens odds and bet updates there.
        /// </summary>
        private void OnReplyFirstDerbyData(int error, Dictionary<string, JToken> jsonDic)
        {
            if (SingletonBase<SceneManager>.Instance.CurScene.SceneName == "derbybet")
            {
                SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.Clear();
                SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.isReady = false;
            }
            if (error != 0)
                return;
            // A missing "is_normal" key counts as false and takes the branch with the popup.
            bool isNormal = jsonDic.ContainsKey("is_normal") && (bool)jsonDic["is_normal"];
            if (!isNormal)
            {
                // The popup and the int.MaxValue timestamps are applied only while dataReady is
                // false; setting it true below makes later abnormal replies return here with no
                // effect.
                if (SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.dataReady)
                    return;
                // All four time-state keys get int.MaxValue instead of a server time.
                Dictionary<int, int> timestamp = new Dictionary<int, int>();
                timestamp.Add(DerbyData.TimesStateBet, int.MaxValue);
                timestamp.Add(DerbyData.TimeStateCountdown, int.MaxValue);
                timestamp.Add(DerbyData.TimeStateIngameStart, int.MaxValue);
                timestamp.Add(DerbyData.TimeStateNextGame, int.MaxValue);
                SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().SetTimeStamp(timestamp);
                SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.dataReady = true;
                // The popup has a single Confirm button that requests a switch to the lobby.
                // Because this branch returns, race number, ticket count and server time are not
                // updated.
                var queryData = new QueryData();
                queryData.SetBtn(new List<PopupBtnData>
                {
                    new PopupBtnData(DefString.Confirm, () => { SceneDerbyBet.RequestSwitchToLobby(); })
                });
                queryData.SetContent(DefString.GetString(3660));
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.Show(queryData);
                return;
            }
            else
            {
                // Each section is printed back to a string and parsed again as its own dictionary.
                // A missing key gives an empty dictionary, so the setter still runs: SetOdds then
                // stores an empty odds table, while SetBets keeps the old bets.
                Dictionary<string, JToken> status = jsonDic.ContainsKey("status") ? JsonConvert.DeserializeObject<Dictionary<string, JToken>>(jsonDic["status"].ToString()) : new Dictionary<string, JToken>();
                SetTimeStateData(status);

                Dictionary<string, JToken> betValueInfo = jsonDic.ContainsKey("bet_value_info") ? JsonConvert.DeserializeObject<Dictionary<string, JToken>>(jsonDic["bet_value_info"].ToString()) : new Dictionary<string, JToken>();
                SetBetValueInfo(betValueInfo);

                Dictionary<string, JToken> odds = jsonDic.ContainsKey("odds") ? JsonConvert.DeserializeObject<Dictionary<string, JToken>>(jsonDic["odds"].ToString()) : new Dictionary<string, JToken>();
                SetOdds(odds);

                Dictionary<string, JToken> betData = jsonDic.ContainsKey("bet_data") ? JsonConvert.DeserializeObject<Dictionary<string, JToken>>(jsonDic["bet_data"].ToString()) : new Dictionary<string, JToken>();
                SetBets(betData);

                // Reads the jackpot from the top-level "jp" key of this same reply, passing code 0
                // so the handler does not skip it.
                OnReplyJpMoney(0, jsonDic);
            }
            
            // A missing "derby_id" falls back to a fixed numeric string. SetRaceNumber parses it
            // with Convert.ToInt32, so a value that is not an integer throws FormatException.
            string raceNumberStr = jsonDic.ContainsKey("derby_id") ? jsonDic["derby_id"].ToString() : "19800101";
            SetRaceNumber(raceNumberStr);
            
            // A missing count falls back to 99999999. SetHasTicketBetCount also dispatches event
            // 9.
            int count = jsonDic.ContainsKey("has_ticket_bet_count") ? (int)jsonDic["has_ticket_bet_count"] : 99999999;
            SetHasTicketBetCount(count);

            // A missing or zero "now" leaves GameTime.serverTime at its current value.
            int serverTime = jsonDic.ContainsKey("now") ? (int)jsonDic["now"] : 0;
            if(serverTime != 0)
            {
                GameTime.instance.serverTime = serverTime;
            }
            // Set last, after every field above has been written.
            SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.dataReady = true;
        }

        /// <summary>
        /// The whole reply dictionary is the odds table. It is applied only when code is 0 and
        /// isReady is false, so once a final result has stored its own odds and set isReady, later
        /// odds replies cannot replace them.
        /// </summary>
        private void OnReplyOdds(int error, Dictionary<string, JToken> jsonDic)
        {
            if (error == 0)
            {
                if (!SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.isReady)
                {
                    SetOdds(jsonDic);
                }
            }
        }

        /// <summary>
        /// Code 0 stores bets behind the same isReady gate as odds. Codes 6 and 5 show different
        /// popups, and any other nonzero code is ignored.
        /// </summary>
        private void OnReplyBet(int error, Dictionary<string, JToken> jsonDic)
        {
            if (error == 0)
            {
                if (!SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.isReady)
                {
                    SetBets(jsonDic);
                }
            }
            else if (error == 6)
            {
                // The auto-bet count is zeroed before the popup, whichever button the player
                // picks.
                SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.AutoBetCount = 0;
                List<PopupBtnData> btnList = new List<PopupBtnData>
                {
                    new PopupBtnData(DefString.GetString(308), () =>
                    {
                        TracePointer.Instance.AddLog(TracePointDesignTable.PANEL_SLOT1PLAY_SHOW_DEPOSIT_WHEN_NOT_ENOUGH_MONEY);
                        DepositManager.Instance.RequestDeposit();
                    }),
                    new PopupBtnData(DefString.Cancel)
                };
                QueryData queryData = new QueryData();
                queryData.SetBtn(btnList);
                queryData.SetContent(DefString.GetString(3064));
                // The log id passed here is the same number as the string id used for the message
                // text.
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(3064, queryData);
            }
            else if(error == 5)
            {
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.Show(DefString.GetString(3657));
            }
        }

        /// <summary>
        /// Every field is parsed before IngameData is cleared, so a parse exception leaves the
        /// previous in-game data in place. The setters then run, and isReady is set last.
        /// </summary>
        private void OnReplyFinalResult(int error, Dictionary<string,JToken> jsonDic)
        {
            if (error != 0)
                return;
            // A ticket_num token that prints as "{}" is treated as no tickets, because
            // deserializing an object into List<int> would throw.
            List<int> ticketNum = jsonDic.ContainsKey("ticket_num") && jsonDic["ticket_num"].ToString() != "{}" ? JsonConvert.DeserializeObject<List<int>>(jsonDic["ticket_num"].ToString()) : new List<int>();
            List<int> finalRank = jsonDic.ContainsKey("final_rank") ? JsonConvert.DeserializeObject<List<int>>(jsonDic["final_rank"].ToString()) : new List<int>();
            int racingMode = jsonDic.ContainsKey("racing_mode") ? (int)jsonDic["racing_mode"] : 0;
            int jpType = jsonDic.ContainsKey("jp_type") ? (int)jsonDic["jp_type"] : 0;
            long jpmoney = jsonDic.ContainsKey("jp_money") ? (long)jsonDic["jp_money"] : 0;
            long starmoney = jsonDic.ContainsKey("star_money") ? (long)jsonDic["star_money"] : 0;
            long finalwin = jsonDic.ContainsKey("final_win") ? (long)jsonDic["final_win"] : 0;
            Dictionary<string, JToken> odds = jsonDic.ContainsKey("odds") ? JsonConvert.DeserializeObject<Dictionary<string, JToken>>(jsonDic["odds"].ToString()) : new Dictionary<string, JToken>();
            List<int> endData = jsonDic.ContainsKey("end_data") ? JsonConvert.DeserializeObject<List<int>>(jsonDic["end_data"].ToString()) : new List<int>();
            List<List<int>> processData = jsonDic.ContainsKey("process_data") ? JsonConvert.DeserializeObject<List<List<int>>>(jsonDic["process_data"].ToString()) : new List<List<int>>();

            SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.Clear();

            SetTicketNumber(ticketNum);
            SetFinalRank(finalRank);
            SetRacingMode((DerbyRacingType)racingMode);
            // A nonzero jp_money wins, otherwise star_money is used. For example, jp_money 0 and
            // star_money 500 store sp_money 500.
            SetJp((DerbyJpType)jpType, jpmoney != 0 ? jpmoney : starmoney);
            SetOdds(odds);
            SetFinalWin(finalwin);
            SetRacingStory(endData,processData);

            // Asks the current scene to run "PlaySound" with "derby_final". DontRequireReceiver
            // means nothing is reported when no receiver handles it.
            SceneManager.Instance.CurScene.SendMessage("PlaySound", "derby_final",SendMessageOptions.DontRequireReceiver);

            // From here on, OnReplyOdds and OnReplyBet ignore their replies until the first-data
            // reply clears this flag.
            SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.isReady = true;
        }

        /// <summary>
        /// Replaces both the horse table and the history tables, then dispatches event 7 once,
        /// after both are written.
        /// </summary>
        private void OnReplyHorseDataAndHistory(int error, Dictionary<string,JToken> jsonDic)
        {
            if (error != 0)
                return;
            Dictionary<string, JToken> horseData = jsonDic.ContainsKey("horse_data") ? JsonConvert.DeserializeObject<Dictionary<string, JToken>>(jsonDic["horse_data"].ToString()) : new Dictionary<string, JToken>();
            Dictionary<string, JToken> historyData = jsonDic.ContainsKey("history") ? JsonConvert.DeserializeObject<Dictionary<string, JToken>>(jsonDic["history"].ToString()) : new Dictionary<string, JToken>();
            SetHorseData(horseData);
            SetHistoryData(historyData);
            SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().Event.Dispatch(7, new DerbyDataEvent());
        }

        /// <summary>
        /// Sets SceneDerbyBet.IsLogout only when code is 0.
        /// </summary>
        private void OnReplySignOut(int error)
        {
            if (error == 0)
                SceneDerbyBet.IsLogout = true;
        }

        /// <summary>
        /// A reply without "jp" stores 0, overwriting the previous jackpot. OnReplyFirstDerbyData
        /// also calls this with its top-level dictionary.
        /// </summary>
        private void OnReplyJpMoney(int error, Dictionary<string, JToken> jsonDic)
        {
            if(error == 0)
            {
                long jpMoney = jsonDic.ContainsKey("jp") ? (long)jsonDic["jp"] : 0;
                SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.jpMoney = jpMoney;

                Log.Debug("{0}, {1}, {2}",jsonDic.ContainsKey("jp"), jpMoney, SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.jpMoney);
            }
        }

        /// <summary>
        /// Nothing is parsed on the C# side. On code 0 the raw JSON string goes to
        /// set_derby_award_record_data on the PlayerDerby Lua table.
        /// </summary>
        private void OnReplyAward(int code, string json_string)
        {
            if (code == 0)
            {
                HLUA.CallMethod("ZENROTOR/player/derby/PlayerDerby.lua", "PlayerDerby", "set_derby_award_record_data", json_string);
            }
        }

        /// <summary>
        /// Each key is compared with the decimal string of the four DerbyData time-state constants.
        /// A key matching none of them is skipped, and a state missing from the reply is left out
        /// of the dictionary, while the abnormal path in OnReplyFirstDerbyData sets all four.
        /// </summary>
        private void SetTimeStateData(Dictionary<string,JToken> stateTime)
        {
            List<string> keys = new List<string>(stateTime.Keys);
            Dictionary<int, int> timestamp = new Dictionary<int, int>();
            for (int i = 0; i < keys.Count; i++)
            {
                string key = keys[i];
                if (keys[i] == DerbyData.TimesStateBet.ToString())
                {
                    timestamp.Add(DerbyData.TimesStateBet, (int)stateTime[key]);
                }
                else if (keys[i] == DerbyData.TimeStateCountdown.ToString())
                {
                    timestamp.Add(DerbyData.TimeStateCountdown, (int)stateTime[key]);
                }
                else if (keys[i] == DerbyData.TimeStateIngameStart.ToString())
                {
                    timestamp.Add(DerbyData.TimeStateIngameStart, (int)stateTime[key]);
                }
                else if (keys[i] == DerbyData.TimeStateNextGame.ToString())
                {
                    timestamp.Add(DerbyData.TimeStateNextGame, (int)stateTime[key]);
                }
            }
            SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().SetTimeStamp(timestamp);
        }

        /// <summary>
        /// Each value is cast to float and the keys stay strings. A new dictionary replaces
        /// BetKey2Odds outright, so odds for keys missing from the reply are dropped. A value that
        /// cannot convert to float throws.
        /// </summary>
        private void SetOdds(Dictionary<string,JToken> oddsJson)
        {
            List<string> keys = new List<string>(oddsJson.Keys);
            Dictionary<string, float> odds = new Dictionary<string, float>();
            for (int i = 0; i < keys.Count; i++)
            {
                string key = keys[i];
                float value = (float)oddsJson[key];
                odds.Add(key,value);
            }
            SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.BetKey2Odds = odds;
        }

        private void SetHasTicketBetCount(int count)
        {
            SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.hasTicketBetCount = count;
            SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().Event.Dispatch(9, new DerbyDataEvent());
        }

        /// <summary>
        /// Dispatches event 8 after the race number is stored.
        /// </summary>
        private void SetRaceNumber(string raceNumberStr)
        {
            int raceNumberInt = Convert.ToInt32(raceNumberStr);

            SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().horseInfoData.raceNumber = raceNumberInt;
            SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().Event.Dispatch(8, new DerbyDataEvent());
        }

        /// <summary>
        /// A missing "bet_value" gives 0, and a missing "bet_count" gives an empty list for
        /// AccessBetValueList.
        /// </summary>
        private void SetBetValueInfo(Dictionary<string, JToken> betValueInfo)
        {
            int betvalue = betValueInfo.ContainsKey("bet_value") ? (int)betValueInfo["bet_value"] : 0;
            List<int> betAreas = betValueInfo.ContainsKey("bet_count") ? JsonConvert.DeserializeObject<List<int>>(betValueInfo["bet_count"].ToString()) : new List<int>();

            SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.AccessBetValueList = betAreas;
            SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.betValue = betvalue;
        }
        private void SetTicketNumber(List<int> ticketNum)
        {
            SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.ticketNum = ticketNum;
        }
        private void SetFinalRank(List<int> finalRank)
        {
            SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.finalRankFromServer = finalRank;
        }
        private void SetRacingMode(DerbyRacingType racingMode)
        {
            SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.racingType = racingMode;
        }
        private void SetJp(DerbyJpType jpType,long jpMoney)
        {
            SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().SettleData.jpType = jpType;
            SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().SettleData.sp_money = jpMoney;
        }
        private void SetFinalWin(long money)
        {
            SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().SettleData.finalwin = money;
        }

        /// <summary>
        /// Each value is cast to int. An empty payload leaves the existing BetKey2PlayerBet in
        /// place instead of clearing it, and only a non-empty one replaces the table.
        /// </summary>
        private void SetBets(Dictionary<string, JToken> jsonDic)
        {
            Dictionary<string, int> betData = new Dictionary<string, int>();
            foreach (var key in jsonDic.Keys)
            {
                betData.Add(key, (int)jsonDic[key]);
            }
            if (betData.Count > 0)
            {
                SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.BetKey2PlayerBet = betData;
            }
        }

        /// <summary>
        /// InitDiffDatas runs before any step is stored. Outer index i becomes step i+1 and inner
        /// index j becomes horse j+1. For example, processData [[3,5],[4,6]] stores step 1 {1:3,
        /// 2:5} and step 2 {1:4, 2:6}, and endData [7,8] becomes the final map {1:7, 2:8}.
        /// </summary>
        private void SetRacingStory(List<int> endData,List<List<int>> processData)
        {
            DerbyRacingData racingData = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.racingData;
            racingData.InitDiffDatas();
            for(int i=0;i< processData.Count;i++)
            {
                int index = i+1;
                Dictionary<int, int> diffzData = new Dictionary<int, int>();
                for (int j=0;j< processData[i].Count;j++)
                {
                    int horseNumber = j + 1;
                    diffzData.Add(horseNumber,processData[i][j]);
                }
                racingData.SetDiffZData(index,diffzData);
            }

            Dictionary<int, int> finalEndData = new Dictionary<int, int>();
            for (int i = 0; i < endData.Count; i++)
            {
                int horseNumber = i + 1;
                finalEndData.Add(horseNumber,endData[i]);
            }
            racingData.SetFinalDiffZData(finalEndData);
        }
        /// <summary>
        /// Clears the table first, then rebuilds it. Each outer key is converted to an integer
        /// horse number and each value is parsed as its own object.
        /// </summary>
        private void SetHorseData(Dictionary<string,JToken> horseData)
        {
            SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().horseInfoData.horseNumber2horseDesignData.Clear();
            List<string> idStrs = new List<string>(horseData.Keys);
            for (int i = 0; i < idStrs.Count; i++)
            {
                string idStr = idStrs[i];
                Dictionary<string, JToken> horseJo = JsonConvert.DeserializeObject<Dictionary<string, JToken>>(horseData[idStr].ToString());
                HorseDesignData hdd = new HorseDesignData();
                // Each missing attribute defaults to 0, and a missing "name_ch" defaults to an
                // empty string.
                hdd.curve = horseJo.ContainsKey("curve") ? (int)horseJo["curve"] : 0;
                hdd.sprint = horseJo.ContainsKey("sprint") ? (int)horseJo["sprint"] : 0;
                hdd.breakout = horseJo.ContainsKey("breakout") ? (int)horseJo["breakout"] : 0;
                hdd.startrun = horseJo.ContainsKey("start_run") ? (int)horseJo["start_run"] : 0;
                hdd.speed = horseJo.ContainsKey("speed") ? (int)horseJo["speed"] : 0;
                hdd.namech = horseJo.ContainsKey("name_ch") ? (string)horseJo["name_ch"] : string.Empty;
                SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().horseInfoData.horseNumber2horseDesignData.Add(Convert.ToInt32(idStr), hdd);
            }
        }
        /// <summary>
        /// All four tables are cleared first and then filled by "derby_id", not by the outer key.
        /// Because the indexer is used, a repeated derby_id keeps its last entry. Each entry must
        /// have derby_id, racing_mode, win_odds, quinella_odds and final_rank, or the lookup throws
        /// KeyNotFoundException.
        /// </summary>
        private void SetHistoryData(Dictionary<string,JToken> historyData)
        {
            SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().horseInfoData.raceNumber2FirstwinOdd.Clear();
            SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().horseInfoData.raceNumber2DoublewinOdd.Clear();
            SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().horseInfoData.raceNumber2RaceRecord.Clear();
            SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().horseInfoData.raceNumber2RacingMode.Clear();
            List<string> historyDataStr = new List<string>(historyData.Keys);
            for (int i = 0; i < historyDataStr.Count; i++)
            {
                string hisDataStr = historyDataStr[i];
                Dictionary<string, JToken> hisData = JsonConvert.DeserializeObject<Dictionary<string, JToken>>(historyData[hisDataStr].ToString());
                int raceNumber = Convert.ToInt32(hisData["derby_id"].ToString());
                int racingMode = (int)hisData["racing_mode"];
                float winOdd = Convert.ToSingle(hisData["win_odds"].ToString());
                float quinellaOdd = Convert.ToSingle(hisData["quinella_odds"].ToString());
                // final_rank is a comma-separated string, so "3,1,2" becomes the list [3,1,2].
                string[] rankStr = hisData["final_rank"].ToString().Split(',');
                List<int> ranks = new List<int>();
                for (int j = 0; j < rankStr.Length; j++)
                {
                    if (rankStr[j] != ",")
                        ranks.Add(Convert.ToInt32(rankStr[j]));
                }

                SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().horseInfoData.raceNumber2FirstwinOdd[raceNumber] = winOdd;
                SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().horseInfoData.raceNumber2DoublewinOdd[raceNumber] = quinellaOdd;
                SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().horseInfoData.raceNumber2RaceRecord[raceNumber] = ranks;
                SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().horseInfoData.raceNumber2RacingMode[raceNumber] = racingMode;
            }
        }
    }
}
