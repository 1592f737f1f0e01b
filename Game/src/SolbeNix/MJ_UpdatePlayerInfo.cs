/*
 * Applies a per-seat player-info update. The JSON payload is keyed by the numeric codes of
 * PlayerInfoDataKey and is merged onto the record already stored for that seat, so keys the
 * payload omits keep their earlier values. Invoke then overwrites identity fields with the local
 * player's own data when the seat matches the local user's wind. It stores the record back through
 * SetMjPlayerInfo and dispatches event 5 carrying the seat id. ParseJsonData reads GameInfoData
 * and Invoke writes it, so the stored record is both the input and the output of each update.
 */
namespace SolbeNix
{
    using Game.Core.Common;
    using Game.Project;
    using Game.Project.Mj;
    using Game.Project.Player;
    using Newtonsoft.Json.Linq;
    using System;
    using UnityEngine;

    public sealed class MJ_UpdatePlayerInfo : MJ_UpdatePlayerInfoRT
    {
        protected override void Invoke(uint p1, string p2)
        {
            uint posId = p1;
            string jsonData = p2;
            UnityEngine.Debug.Log(p2);
            MjPlayerInfo mjPlayerInfo = this.ParseJsonData(posId, jsonData);
            // When the seat is the local user's, the locally held account, nickname, level, role,
            // clothes, title and authentication replace what the payload sent.
            if (PlayerData.Instance.GetPlatformGameData<MjData>().GameInfoData.UserWind == mjPlayerInfo.PosId)
            {
                mjPlayerInfo.Account = PlayerData.Instance.Account.Acc;
                mjPlayerInfo.Nickname = PlayerData.Instance.Info.Nickname;
                mjPlayerInfo.Level = Convert.ToInt32(PlayerData.Instance.Info.Level);
                mjPlayerInfo.RoleId = PlayerData.Instance.Role.CharNo;
                mjPlayerInfo.ClothesId = PlayerData.Instance.Role.ClothNo;
                mjPlayerInfo.Title = PlayerData.Instance.TitleInfo.GetInUseTitleId();
                mjPlayerInfo.Authenticate = PlayerData.Instance.Info.Authenticate;
            }
            else
            {
                // Only the last two decimal digits are kept, e.g. 1203 becomes 3. The local seat's
                // ClothesId is never reduced this way.
                mjPlayerInfo.ClothesId = (mjPlayerInfo.ClothesId % 100); //对手衣服
            }
            PlayerData.Instance.GetPlatformGameData<MjData>().GameInfoData.SetMjPlayerInfo(posId, mjPlayerInfo);
            // Listeners for event 5 get only the seat id as their single argument and must read
            // the stored record themselves, so the record has to be saved first.
            PlayerData.Instance.GetPlatformGameData<MjData>().Event.Dispatch(5, new MjEvent(new object[] { posId }));
        }

        /// <summary>
        /// Looks up the enum value as a decimal string key, e.g. NOW_POINT (0x1f) is read from
        /// "31". An absent key returns defaultValue. A present value is converted to T by ToObject,
        /// which throws if the token cannot be converted.
        /// </summary>
        private T GetDataFromJson<T>(JObject mjPlayerInfo, PlayerInfoDataKey eKey, T defaultValue)
        {
            string key = ((int)eKey).ToString();
            return ((mjPlayerInfo[key] != null) ? mjPlayerInfo[key].ToObject<T>() : defaultValue);
        }

        public MjPlayerInfo ParseJsonData(uint posId, string jsonData)
        {
            JObject mjPlayerInfo = JObject.Parse(jsonData);
            MjPlayerInfo info = GameInfoData.GetMjPlayerInfo(posId) ?? new MjPlayerInfo();
            info.PosId = posId;
            info.Account = this.GetDataFromJson<string>(mjPlayerInfo, PlayerInfoDataKey.ACCOUNT, info.Account);
            info.Nickname = this.GetDataFromJson<string>(mjPlayerInfo, PlayerInfoDataKey.NICKNAME, info.Nickname);
            info.Level = this.GetDataFromJson<int>(mjPlayerInfo, PlayerInfoDataKey.LV, info.Level);
            info.VipRank = this.GetDataFromJson<int>(mjPlayerInfo, PlayerInfoDataKey.VIP_RANK, info.VipRank);
            info.PersonalRank = this.GetDataFromJson<int>(mjPlayerInfo, PlayerInfoDataKey.PERSONAL_RANK, info.PersonalRank);
            info.RoleId = this.GetDataFromJson<int>(mjPlayerInfo, PlayerInfoDataKey.CHARACTER, info.RoleId);
            info.ClothesId = this.GetDataFromJson<int>(mjPlayerInfo, PlayerInfoDataKey.CLOTHES, info.ClothesId);
            info.NowPoint = this.GetDataFromJson<double>(mjPlayerInfo, PlayerInfoDataKey.NOW_POINT, info.NowPoint);
            info.TotalGainPoint = this.GetDataFromJson<double>(mjPlayerInfo, PlayerInfoDataKey.DIFF_POINT, info.TotalGainPoint);
            info.PinchHit = this.GetDataFromJson<bool>(mjPlayerInfo, PlayerInfoDataKey.PINC_HIT, info.PinchHit);
            info.Cpu = this.GetDataFromJson<bool>(mjPlayerInfo, PlayerInfoDataKey.CPU, info.Cpu);
            info.Disconnected = this.GetDataFromJson<bool>(mjPlayerInfo, PlayerInfoDataKey.DISCONNECTED, info.Disconnected);
            info.LeaveForRace = this.GetDataFromJson<bool>(mjPlayerInfo, PlayerInfoDataKey.LEAVE_FOR_RACE, info.LeaveForRace);
            info.WinRoundTotal = this.GetDataFromJson<int>(mjPlayerInfo, PlayerInfoDataKey.WIN_RECORD, info.WinRoundTotal);
            info.LoseRoundTotal = this.GetDataFromJson<int>(mjPlayerInfo, PlayerInfoDataKey.LOSE_RECORD, info.LoseRoundTotal);
            info.DrawRoundTotal = this.GetDataFromJson<int>(mjPlayerInfo, PlayerInfoDataKey.DRAW_RECORD, info.DrawRoundTotal);
            info.Title = this.GetDataFromJson<int>(mjPlayerInfo, PlayerInfoDataKey.Title, info.Title);
            // Always 1 after parsing, whatever the payload holds. Invoke replaces it with the
            // local value only for the local seat.
            info.Authenticate = 1;
            return info;
        }

        /// <summary>
        /// Values are the JSON field names as integers. Numbers not listed here are never read from
        /// the payload.
        /// </summary>
        private enum PlayerInfoDataKey
        {
            ACCOUNT = 1,
            NICKNAME = 2,
            LV = 3,
            VIP_RANK = 4,
            PERSONAL_RANK = 5,
            WIN_RECORD = 7,
            LOSE_RECORD = 8,
            DRAW_RECORD = 9,
            Title = 10,
            CHARACTER = 11,
            CLOTHES = 12,
            NOW_POINT = 0x1f,
            DIFF_POINT = 0x20,
            PINC_HIT = 0x51,
            CPU = 0x52,
            DISCONNECTED = 0x53,
            LEAVE_FOR_RACE = 0x54
        }
    }
}
