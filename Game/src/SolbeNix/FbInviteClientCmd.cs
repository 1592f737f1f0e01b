/*
 * Applies server replies for the friend activity feature to the shared
 * PlayerData.Instance.PlayerFriend state. Invoke routes each reply by its command number to a
 * handler. The handler parses the JSON payload, writes the result into PlayerFriend and dispatches
 * a numbered event on PlayerFriend.Event for listeners. A code of 0 means success. Three handlers
 * (mission data, reward data, reward) log a failure code and dispatch their event with that code
 * as the argument. The others act on success only, or ignore the code. Reward data turns mission
 * ids into steps through the stored missions, so it relies on mission data having arrived first.
 */
namespace SolbeNix
{
    using Game.Core.Common;
    using Game.Project;
    using Game.Project.Player;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using System;
    using System.Collections.Generic;
    using TitanUtil;

    public sealed class FbInviteClientCmd : FbInviteClientCmdRT
    {
        protected override void Invoke(uint cmd, uint ucode, string json)
        {
            // In the default unchecked context this cast wraps, so a ucode above int.MaxValue
            // becomes negative (4294967295 becomes -1). Handlers still treat any non-zero value as
            // failure.
            int num = (int)ucode;
            Log.Debug(cmd.ToString() + ", " + num + ", " + json, new object[0]);
            // A command not listed here falls through to the warning after the switch.
            switch (cmd)
            {
                case 2:
                    this.OnSendFbUidReply(num, json);
                    return;

                case 4:
                    this.OnGetRewardReply(num, json);
                    return;

                case 6:
                    this.OnAddInviterListReply(num, json);
                    return;

                case 8:
                    this.OnSetInvitedFlagReply(num, json);
                    return;

                case 10:
                    this.OnGetMissionDataReply(num, json);
                    return;

                case 12:
                    this.OnGetRewardDataReply(num, json);
                    return;

                // Command 14 is accepted but does nothing: no handler runs and no warning is
                // logged.
                case 14:
                    return;

                case 15:
                    this.OnGetRemindFlagReply(num, json);
                    return;
            }
            UnityEngine.Debug.LogWarning("Not Define Cmd(" + cmd + ").");
        }

        /// <summary>
        /// Both code and payload are ignored, so listeners get event 3 with no arguments whether or
        /// not the server reported success.
        /// </summary>
        private void OnAddInviterListReply(int code, string json)
        {
            SingletonBase<PlayerData>.Instance.PlayerFriend.Event.Dispatch(3, new FriendEvent());
        }

        private void OnGetMissionDataReply(int code, string json)
        {
            // On failure the event carries the code as its only argument. That sets it apart from
            // the argument-less success dispatch at the end.
            if (code != 0)
            {
                UnityEngine.Debug.LogError(code);
                SingletonBase<PlayerData>.Instance.PlayerFriend.Event.Dispatch(5, new FriendEvent(new object[] { code }));
            }
            else
            {
                // A payload that is not a JSON object makes DeserializeObject throw here, before
                // any stored state changes.
                Dictionary<string, JToken> dictionary = JsonConvert.DeserializeObject<Dictionary<string, JToken>>(json);
                // Missing timestamps default to 0 and still overwrite the stored activity window.
                long num = dictionary.ContainsKey("start_timestamp") ? ((long) dictionary["start_timestamp"]) : 0L;
                long num2 = dictionary.ContainsKey("end_timestamp") ? ((long) dictionary["end_timestamp"]) : 0L;
                SingletonBase<PlayerData>.Instance.PlayerFriend.FriendActivityStartTime = num;
                SingletonBase<PlayerData>.Instance.PlayerFriend.FriendActivityEndTime = num2;
                // The nested array is written back to JSON text and parsed again into one
                // dictionary per mission. A missing key gives an empty list.
                List<Dictionary<string, JToken>> list = dictionary.ContainsKey("mission_data") ? JsonConvert.DeserializeObject<List<Dictionary<string, JToken>>>(dictionary["mission_data"].ToString()) : new List<Dictionary<string, JToken>>();
                // Only an empty mission list clears the stored missions. A non-empty list goes
                // item by item to SetMissionData with no clear beforehand.
                if (list.Count == 0)
                {
                    SingletonBase<PlayerData>.Instance.PlayerFriend.ClearMissionData();
                }
                for (int i = 0; i < list.Count; i++)
                {
                    // Each missing field falls back to 0 or an empty string, so a mission without
                    // an id is stored with id 0.
                    int num4 = list[i].ContainsKey("step") ? ((int) list[i]["step"]) : 0;
                    uint num5 = list[i].ContainsKey("item_id") ? ((uint) list[i]["item_id"]) : 0;
                    int num6 = list[i].ContainsKey("id") ? ((int) list[i]["id"]) : 0;
                    uint num7 = list[i].ContainsKey("item_amount") ? ((uint) list[i]["item_amount"]) : 0;
                    string str = list[i].ContainsKey("name") ? ((string) list[i]["name"]) : string.Empty;
                    string str2 = list[i].ContainsKey("description") ? ((string) list[i]["description"]) : string.Empty;
                    FriendActivityMissionData item = new FriendActivityMissionData {
                        id = num6,
                        describe = str2,
                        rewardid = num5,
                        rewardnum = num7,
                        step = num4,
                        title = str
                    };
                    SingletonBase<PlayerData>.Instance.PlayerFriend.SetMissionData(item);
                }
                // The success event has no arguments and is sent only after every mission has been
                // passed to SetMissionData.
                SingletonBase<PlayerData>.Instance.PlayerFriend.Event.Dispatch(5, new FriendEvent());
            }
        }

        private void OnGetRemindFlagReply(int code, string json)
        {
            // On failure the code is logged and no event is dispatched, so listeners waiting for
            // event 8 hear nothing.
            if (code != 0)
            {
                UnityEngine.Debug.LogError(code);
            }
            else
            {
                Dictionary<string, JToken> dictionary = JsonConvert.DeserializeObject<Dictionary<string, JToken>>(json);
                // A missing "open" key reads as false.
                bool flag = dictionary.ContainsKey("open") && ((bool) dictionary["open"]);
                SingletonBase<PlayerData>.Instance.PlayerFriend.SetFriendBtnRemindFlag(flag);
                // This dispatch passes no FriendEvent object, unlike the other dispatches in this
                // class.
                SingletonBase<PlayerData>.Instance.PlayerFriend.Event.Dispatch(8);
            }
        }

        private void OnGetRewardDataReply(int code, string json)
        {
            if (code != 0)
            {
                UnityEngine.Debug.LogError(code);
                SingletonBase<PlayerData>.Instance.PlayerFriend.Event.Dispatch(6, new FriendEvent(new object[] { code }));
            }
            else
            {
                Dictionary<string, JToken> dictionary = JsonConvert.DeserializeObject<Dictionary<string, JToken>>(json);
                int num = dictionary.ContainsKey("max") ? ((int) dictionary["max"]) : 0;
                long num2 = dictionary.ContainsKey("end_timestamp") ? ((long) dictionary["end_timestamp"]) : 0L;
                long num3 = dictionary.ContainsKey("start_timestamp") ? ((long) dictionary["start_timestamp"]) : 0L;
                List<Dictionary<string, JToken>> list = dictionary.ContainsKey("player_data") ? JsonConvert.DeserializeObject<List<Dictionary<string, JToken>>>(dictionary["player_data"].ToString()) : new List<Dictionary<string, JToken>>();
                // reward_data maps a player_uid to a map from mission id (as text) to a bool, for
                // example {"u1": {"3": true}}.
                Dictionary<string, Dictionary<string, bool>> dictionary2 = dictionary.ContainsKey("reward_data") ? JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, bool>>>(dictionary["reward_data"].ToString()) : new Dictionary<string, Dictionary<string, bool>>();
                // max and the activity window are stored before the player list is processed.
                // Missing values default to 0.
                SingletonBase<PlayerData>.Instance.PlayerFriend.MaxFriendActivityNum = num;
                SingletonBase<PlayerData>.Instance.PlayerFriend.FriendActivityStartTime = num3;
                SingletonBase<PlayerData>.Instance.PlayerFriend.FriendActivityEndTime = num2;
                // As with missions, only an empty player list clears the stored activity data.
                // Otherwise entries are added or replaced by accID.
                if (list.Count == 0)
                {
                    SingletonBase<PlayerData>.Instance.PlayerFriend.ClearFriendActivityData();
                }
                for (int i = 0; i < list.Count; i++)
                {
                    // Each entry starts from a fresh FriendActivityData, so nothing carries over
                    // from an earlier entry stored under the same accID.
                    FriendActivityData item = new FriendActivityData();
                    item.nickname = list[i].ContainsKey("name") ? ((string) list[i]["name"]) : string.Empty;
                    item.roleId = list[i].ContainsKey("role_id") ? ((int) list[i]["role_id"]) : 0;
                    item.accID = list[i].ContainsKey("acc_id") ? ((string) list[i]["acc_id"]) : string.Empty;
                    item.fb_uid = list[i].ContainsKey("fb_id") ? ((string) list[i]["fb_id"]) : string.Empty;
                    item.level = list[i].ContainsKey("level") ? ((int) list[i]["level"]) : 0;
                    item.money = list[i].ContainsKey("gold") ? ((long) list[i]["gold"]) : 0L;
                    item.title = list[i].ContainsKey("title") ? ((int) list[i]["title"]) : 0;
                    item.last_login_time = list[i].ContainsKey("last_online_time") ? ((long) list[i]["last_online_time"]) : 0L;
                    // player_uid links this player entry to its block in reward_data. An empty uid
                    // skips the reward lookup entirely.
                    string key = list[i].ContainsKey("player_uid") ? ((string) list[i]["player_uid"]) : string.Empty;
                    item.player_uid = key;
                    if (!key.Equals(string.Empty) && dictionary2.ContainsKey(key))
                    {
                        Dictionary<string, bool>.KeyCollection.Enumerator enumerator = dictionary2[key].Keys.GetEnumerator();
                        while (enumerator.MoveNext())
                        {
                            string current = enumerator.Current;
                            // Each mission id key must be numeric text. Convert.ToInt32 throws
                            // FormatException otherwise, which aborts the rest of the reply and
                            // skips the event.
                            FriendActivityRewardData data2 = new FriendActivityRewardData(Convert.ToInt32(current), dictionary2[key][current]);
                            // Rewards are keyed by mission step, not mission id. If mission 3 is
                            // stored at step 2, {"3": true} lands under key 2. Ids with no stored
                            // mission are skipped.
                            if (SingletonBase<PlayerData>.Instance.PlayerFriend.GetMissionDataById(data2.id) != null)
                            {
                                item.missionGettingDataDic[SingletonBase<PlayerData>.Instance.PlayerFriend.GetMissionDataById(data2.id).step] = data2;
                            }
                        }
                    }
                    // Entries without acc_id are dropped, and a repeated acc_id overwrites the
                    // earlier entry.
                    if (!item.accID.Equals(string.Empty))
                    {
                        SingletonBase<PlayerData>.Instance.PlayerFriend.GetFriendActivityDataDic[item.accID] = item;
                    }
                }
                SingletonBase<PlayerData>.Instance.PlayerFriend.Event.Dispatch(6, new FriendEvent());
            }
        }

        private void OnGetRewardReply(int code, string json)
        {
            if (code != 0)
            {
                UnityEngine.Debug.LogError(code);
                SingletonBase<PlayerData>.Instance.PlayerFriend.Event.Dispatch(2, new FriendEvent(new object[] { code }));
            }
            else
            {
                Dictionary<string, JToken> dictionary = JsonConvert.DeserializeObject<Dictionary<string, JToken>>(json);
                // Missing item fields default to 0.
                uint num = dictionary.ContainsKey("item_id") ? ((uint) dictionary["item_id"]) : 0;
                uint num2 = dictionary.ContainsKey("item_amount") ? ((uint) dictionary["item_amount"]) : 0;
                // On success the arguments are code (always 0 here), item id and amount, in that
                // order. The failure branch sends only the code, so listeners can tell the two
                // apart by argument count or by code.
                SingletonBase<PlayerData>.Instance.PlayerFriend.Event.Dispatch(2, new FriendEvent(new object[] { code, num, num2 }));
            }
        }

        /// <summary>
        /// The result code is ignored and event 1 is dispatched with no arguments.
        /// </summary>
        private void OnSendFbUidReply(int code, string json)
        {
            SingletonBase<PlayerData>.Instance.PlayerFriend.Event.Dispatch(1, new FriendEvent());
        }

        /// <summary>
        /// The result code is ignored and event 4 is dispatched with no arguments.
        /// </summary>
        private void OnSetInvitedFlagReply(int code, string json)
        {
            SingletonBase<PlayerData>.Instance.PlayerFriend.Event.Dispatch(4, new FriendEvent());
        }
    }
}
