namespace SolbeNix
{
    using System;
    using System.Collections.Generic;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;
    using Game.Core.Common;
    using Game.Project;
    using Game.Project.Mj;
    using Game.Project.Player;
    using TitanUtil;

    /// <summary>
    /// Mahjong messages go to MjData: table and round state into GameInfoData, then an MjEvent with
    /// the message's values (MjEventType ids); messages the C# side has no handler for are logged.
    /// </summary>
    static class MjRpc
    {
        public static MjData Data
        {
            get { return SingletonBase<PlayerData>.Instance.GetPlatformGameData<MjData>(); }
        }

        public static void Raise(int eventType, params object[] args)
        {
            Data.Event.Dispatch(eventType, new MjEvent(args) { EventType = eventType });
        }

        /// <summary>
        /// A list given by seat wind (1..4) in the order of the player's view (self, right, front, left).
        /// </summary>
        public static List<double> BySeat(JToken bySeat)
        {
            List<double> values = bySeat.ToObject<List<double>>();
            var result = new List<double> { 0, 0, 0, 0 };
            for (uint wind = 1; wind <= 4; wind++)
                result[(int)GameInfoData.SwitchPosition(wind) - 1] = values[(int)wind - 1];
            return result;
        }

        public static void Log(string name, params object[] args)
        {
            TitanUtil.Log.Debug("{0}: {1}", name, string.Join(", ", Array.ConvertAll(args, a => Convert.ToString(a))));
        }
    }

    /// <summary>
    /// All contestants of the tournament: string[0] = JSON.
    /// </summary>
    public class MJ_AllTournamentContestantsRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            string p1 = RpcUtil.pop_string(r, 0);
            return () => this.Invoke(p1);
        }

        protected virtual void Invoke(string p1)
        {
        }
    }

    public sealed class MJ_AllTournamentContestants : MJ_AllTournamentContestantsRT
    {
        protected override void Invoke(string p1)
        {
            MjRpc.Log("MJ_AllTournamentContestants", p1);
        }
    }

    /// <summary>
    /// The table asks whether the player starts: uint32[0] = seconds to answer (MJ_AskPlayNak declines).
    /// </summary>
    public class MJ_AskPlayAckRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            uint p1 = RpcUtil.pop_uint32(r, 0);
            return () => this.Invoke(p1);
        }

        protected virtual void Invoke(uint p1)
        {
        }
    }

    public sealed class MJ_AskPlayAck : MJ_AskPlayAckRT
    {
        protected override void Invoke(uint p1)
        {
            MjRpc.Raise(MjEventType.MJ_AskPlayAck, p1);
        }
    }

    /// <summary>
    /// Revive offer: uint32[0] = cost, [1] = seconds to answer.
    /// </summary>
    public class MJ_AskReviveRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            uint p1 = RpcUtil.pop_uint32(r, 0);
            uint p2 = RpcUtil.pop_uint32(r, 1);
            return () => this.Invoke(p1, p2);
        }

        protected virtual void Invoke(uint p1, uint p2)
        {
        }
    }

    public sealed class MJ_AskRevive : MJ_AskReviveRT
    {
        protected override void Invoke(uint p1, uint p2)
        {
            MjRpc.Log("MJ_AskRevive", p1, p2);
        }
    }

    /// <summary>
    /// Sign-up answer: uint32[0] = result (0 entered), [1] = game id, [2] = event id, [3] = amount, [4] = time.
    /// </summary>
    public class MJ_ConfirmSignUpRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            uint p1 = RpcUtil.pop_uint32(r, 0);
            uint p2 = RpcUtil.pop_uint32(r, 1);
            uint p3 = RpcUtil.pop_uint32(r, 2);
            uint p4 = RpcUtil.pop_uint32(r, 3);
            uint p5 = RpcUtil.pop_uint32(r, 4);
            return () => this.Invoke(p1, p2, p3, p4, p5);
        }

        protected virtual void Invoke(uint p1, uint p2, uint p3, uint p4, uint p5)
        {
        }
    }

    public sealed class MJ_ConfirmSignUp : MJ_ConfirmSignUpRT
    {
        protected override void Invoke(uint p1, uint p2, uint p3, uint p4, uint p5)
        {
            MjRpc.Raise(MjEventType.SIGN_UP, p1, p2, p3, p4, p5);
        }
    }

    /// <summary>
    /// Contestants created for a tournament: string[0] = JSON.
    /// </summary>
    public class MJ_CreateContestantsDataRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            string p1 = RpcUtil.pop_string(r, 0);
            return () => this.Invoke(p1);
        }

        protected virtual void Invoke(string p1)
        {
        }
    }

    public sealed class MJ_CreateContestantsData : MJ_CreateContestantsDataRT
    {
        protected override void Invoke(string p1)
        {
            MjRpc.Log("MJ_CreateContestantsData", p1);
        }
    }

    /// <summary>
    /// One tile drawn by the seat whose turn it is: uint32[0] = the tile (99 when hidden).
    /// </summary>
    public class MJ_DealOneRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            uint p1 = RpcUtil.pop_uint32(r, 0);
            return () => this.Invoke(p1);
        }

        protected virtual void Invoke(uint p1)
        {
        }
    }

    public sealed class MJ_DealOne : MJ_DealOneRT
    {
        protected override void Invoke(uint p1)
        {
            // the seat whose turn it is drew it: a flower shows, another tile joins the hand
            TilesStruct tiles = MjRpc.Data.TilesData.Draw(MjRpc.Data.GameInfoData.WhosTurn, p1);
            if (TilesData.IsFlower(p1))
                MjRpc.Raise(MjEventType.MJ_GetFlowerTile, tiles, p1);
            else
                MjRpc.Raise(MjEventType.MJ_DealOne, tiles);
        }
    }

    /// <summary>
    /// Final result of the game: string[0] = JSON of the seats' totals (by wind, 1..4).
    /// </summary>
    public class MJ_GameOverAndFinalResultRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            string p1 = RpcUtil.pop_string(r, 0);
            return () => this.Invoke(p1);
        }

        protected virtual void Invoke(string p1)
        {
        }
    }

    public sealed class MJ_GameOverAndFinalResult : MJ_GameOverAndFinalResultRT
    {
        protected override void Invoke(string p1)
        {
            // {"point": [by seat], "money": [by seat], "again": can sign up again}
            JObject o = JObject.Parse(p1);
            GameInfoData info = MjRpc.Data.GameInfoData;
            info.TotalGainPoint = MjRpc.BySeat(o["point"]);
            info.TotalGainMoney = MjRpc.BySeat(o["money"]);
            info.SignUpAgain.ShowBtn = o["again"] != null && (bool)o["again"];
            MjRpc.Raise(MjEventType.MJ_GameOverAndFinalResult);
        }
    }

    /// <summary>
    /// Bonus won: uint32[0] = amount, string[0] = JSON.
    /// </summary>
    public class MJ_GetBonusRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            uint p1 = RpcUtil.pop_uint32(r, 0);
            string p2 = RpcUtil.pop_string(r, 0);
            return () => this.Invoke(p1, p2);
        }

        protected virtual void Invoke(uint p1, string p2)
        {
        }
    }

    public sealed class MJ_GetBonus : MJ_GetBonusRT
    {
        protected override void Invoke(uint p1, string p2)
        {
            MjRpc.Log("MJ_GetBonus", p1, p2);
        }
    }

    /// <summary>
    /// Bonus points won: uint32[0] = points.
    /// </summary>
    public class MJ_GetBonusPointRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            uint p1 = RpcUtil.pop_uint32(r, 0);
            return () => this.Invoke(p1);
        }

        protected virtual void Invoke(uint p1)
        {
        }
    }

    public sealed class MJ_GetBonusPoint : MJ_GetBonusPointRT
    {
        protected override void Invoke(uint p1)
        {
            MjRpc.Log("MJ_GetBonusPoint", p1);
        }
    }

    /// <summary>
    /// Prize taken before the end: uint32[0] = amount, string[0] = JSON.
    /// </summary>
    public class MJ_GetPrizeInAdvanceRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            uint p1 = RpcUtil.pop_uint32(r, 0);
            string p2 = RpcUtil.pop_string(r, 0);
            return () => this.Invoke(p1, p2);
        }

        protected virtual void Invoke(uint p1, string p2)
        {
        }
    }

    public sealed class MJ_GetPrizeInAdvance : MJ_GetPrizeInAdvanceRT
    {
        protected override void Invoke(uint p1, string p2)
        {
            MjRpc.Log("MJ_GetPrizeInAdvance", p1, p2);
        }
    }

    /// <summary>
    /// Invitation to a table: uint32[0] = game id, string[0] = inviter JSON.
    /// </summary>
    public class MJ_InviteRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            uint p1 = RpcUtil.pop_uint32(r, 0);
            string p2 = RpcUtil.pop_string(r, 0);
            return () => this.Invoke(p1, p2);
        }

        protected virtual void Invoke(uint p1, string p2)
        {
        }
    }

    public sealed class MJ_Invite : MJ_InviteRT
    {
        protected override void Invoke(uint p1, string p2)
        {
            MjRpc.Log("MJ_Invite", p1, p2);
        }
    }

    /// <summary>
    /// Promotion decision: string[0] = JSON.
    /// </summary>
    public class MJ_JudgePromotionRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            string p1 = RpcUtil.pop_string(r, 0);
            return () => this.Invoke(p1);
        }

        protected virtual void Invoke(string p1)
        {
        }
    }

    public sealed class MJ_JudgePromotion : MJ_JudgePromotionRT
    {
        protected override void Invoke(string p1)
        {
            MjRpc.Log("MJ_JudgePromotion", p1);
        }
    }

    /// <summary>
    /// Rules of the table: string[0] = JSON.
    /// </summary>
    public class MJ_NotifyRuleRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            string p1 = RpcUtil.pop_string(r, 0);
            return () => this.Invoke(p1);
        }

        protected virtual void Invoke(string p1)
        {
        }
    }

    public sealed class MJ_NotifyRule : MJ_NotifyRuleRT
    {
        protected override void Invoke(string p1)
        {
            MjRpc.Log("MJ_NotifyRule", p1);
        }
    }

    /// <summary>
    /// The whole table again after a reconnect: string[0] = JSON.
    /// </summary>
    public class MJ_ReconstructRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            string p1 = RpcUtil.pop_string(r, 0);
            return () => this.Invoke(p1);
        }

        protected virtual void Invoke(string p1)
        {
        }
    }

    public sealed class MJ_Reconstruct : MJ_ReconstructRT
    {
        protected override void Invoke(string p1)
        {
            // the board is started as for a sign-up, then rebuilt from the snapshot
            SingletonBase<BoardManager>.Instance.StartUp();
            MjRpc.Data.TilesData.Init();
            Reconstructs.Parse(p1);
            MjRpc.Raise(MjEventType.MJ_Reconstruct, p1);
        }
    }

    /// <summary>
    /// Answer to a tournament request: uint32[0] = result, string[0] = JSON.
    /// </summary>
    public class MJ_ReplyTournamentRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            uint p1 = RpcUtil.pop_uint32(r, 0);
            string p2 = RpcUtil.pop_string(r, 0);
            return () => this.Invoke(p1, p2);
        }

        protected virtual void Invoke(uint p1, string p2)
        {
        }
    }

    public sealed class MJ_ReplyTournament : MJ_ReplyTournamentRT
    {
        protected override void Invoke(uint p1, string p2)
        {
            MjRpc.Log("MJ_ReplyTournament", p1, p2);
        }
    }

    /// <summary>
    /// Revive answer: uint32[0] = result.
    /// </summary>
    public class MJ_ReviveResultRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            uint p1 = RpcUtil.pop_uint32(r, 0);
            return () => this.Invoke(p1);
        }

        protected virtual void Invoke(uint p1)
        {
        }
    }

    public sealed class MJ_ReviveResult : MJ_ReviveResultRT
    {
        protected override void Invoke(uint p1)
        {
            MjRpc.Log("MJ_ReviveResult", p1);
        }
    }

    /// <summary>
    /// Points moved in the round: string[0] = JSON.
    /// </summary>
    public class MJ_RoundChangePointRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            string p1 = RpcUtil.pop_string(r, 0);
            return () => this.Invoke(p1);
        }

        protected virtual void Invoke(string p1)
        {
        }
    }

    public sealed class MJ_RoundChangePoint : MJ_RoundChangePointRT
    {
        protected override void Invoke(string p1)
        {
            // {"point": [by seat], "money": [by seat], "basic": [[card type, tai], ...], "dealer": [...]}
            JObject o = JObject.Parse(p1);
            GameInfoData info = MjRpc.Data.GameInfoData;
            info.RoundGainPoint = MjRpc.BySeat(o["point"]);
            info.RoundGainMoney = MjRpc.BySeat(o["money"]);
            info.RoundScoreBasic = o["basic"].ToObject<List<List<uint>>>();
            info.RoundScoreDealer = o["dealer"].ToObject<List<List<uint>>>();
            MjRpc.Raise(MjEventType.MJ_RoundChangePoint);
        }
    }

    /// <summary>
    /// End of the round: string[0] = JSON.
    /// </summary>
    public class MJ_RoundOverRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            string p1 = RpcUtil.pop_string(r, 0);
            return () => this.Invoke(p1);
        }

        protected virtual void Invoke(string p1)
        {
        }
    }

    public sealed class MJ_RoundOver : MJ_RoundOverRT
    {
        protected override void Invoke(string p1)
        {
            // {"type": MjDefine.RoundOverType, "winner": seat, "chucker": seat, "hands": [by seat]}
            JObject o = JObject.Parse(p1);
            GameInfoData info = MjRpc.Data.GameInfoData;
            info.RoundOverType = (uint)o["type"];
            info.ResultWinner = (uint)o["winner"] == 0 ? 0 : GameInfoData.SwitchPosition((uint)o["winner"]);
            info.ResultChucker = (uint)o["chucker"] == 0 ? 0 : GameInfoData.SwitchPosition((uint)o["chucker"]);
            List<List<uint>> hands = o["hands"].ToObject<List<List<uint>>>();
            for (uint wind = 1; wind <= 4; wind++)
                MjRpc.Data.TilesData.GetTiles(wind).handList = hands[(int)wind - 1];
            MjRpc.Raise(MjEventType.MJ_RoundOver);
        }
    }

    /// <summary>
    /// Scores of the round: string[0] = JSON.
    /// </summary>
    public class MJ_RoundScoreRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            string p1 = RpcUtil.pop_string(r, 0);
            return () => this.Invoke(p1);
        }

        protected virtual void Invoke(string p1)
        {
        }
    }

    public sealed class MJ_RoundScore : MJ_RoundScoreRT
    {
        protected override void Invoke(string p1)
        {
            MjRpc.Log("MJ_RoundScore", p1);
        }
    }

    /// <summary>
    /// Tournament information: string[0] = JSON.
    /// </summary>
    public class MJ_ShowTournamentInfoRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            string p1 = RpcUtil.pop_string(r, 0);
            return () => this.Invoke(p1);
        }

        protected virtual void Invoke(string p1)
        {
        }
    }

    public sealed class MJ_ShowTournamentInfo : MJ_ShowTournamentInfoRT
    {
        protected override void Invoke(string p1)
        {
            MjRpc.Log("MJ_ShowTournamentInfo", p1);
        }
    }

    /// <summary>
    /// Where the player stands: uint32[0] = MjDefine.BoardCheckType (1 at a table, 2 not, 3 back at a table).
    /// </summary>
    public class MJ_TableCheckageRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            uint p1 = RpcUtil.pop_uint32(r, 0);
            return () => this.Invoke(p1);
        }

        protected virtual void Invoke(uint p1)
        {
        }
    }

    public sealed class MJ_TableCheckage : MJ_TableCheckageRT
    {
        protected override void Invoke(uint p1)
        {
            MjRpc.Raise(MjEventType.MJ_TABLE_CHECKAGE_RPC, p1);
        }
    }

    /// <summary>
    /// The table's tournament state: string[0] = JSON.
    /// </summary>
    public class MJ_TableTournamentInfoRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            string p1 = RpcUtil.pop_string(r, 0);
            return () => this.Invoke(p1);
        }

        protected virtual void Invoke(string p1)
        {
        }
    }

    public sealed class MJ_TableTournamentInfo : MJ_TableTournamentInfoRT
    {
        protected override void Invoke(string p1)
        {
            MjRpc.Log("MJ_TableTournamentInfo", p1);
        }
    }

    /// <summary>
    /// Contestants' scores: string[0] = JSON.
    /// </summary>
    public class MJ_UpdateContestantsScoreRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            string p1 = RpcUtil.pop_string(r, 0);
            return () => this.Invoke(p1);
        }

        protected virtual void Invoke(string p1)
        {
        }
    }

    public sealed class MJ_UpdateContestantsScore : MJ_UpdateContestantsScoreRT
    {
        protected override void Invoke(string p1)
        {
            MjRpc.Log("MJ_UpdateContestantsScore", p1);
        }
    }

    /// <summary>
    /// A call to act: string[0] = the actions open to the player (JSON, see TilesData.SetDirective).
    /// </summary>
    public sealed class MJ_Action : MJ_ActionRT
    {
        protected override void Invoke(string p1)
        {
            // the directive's actions; a call to discard only is the discard, else the menu of them
            List<string> actions = MjRpc.Data.TilesData.SetDirective(JObject.Parse(p1));
            if (actions.Count == 1 && actions[0] == ((int)MjDefine.ActionType.DISCARD).ToString())
                MjRpc.Raise(MjEventType.MJ_DoDiscard);
            else
                MjRpc.Raise(MjEventType.MJ_Action, actions);
        }
    }

    /// <summary>
    /// The table: uint32[0] = rule id, [1] = the player's wind, double[0] = point multiple,
    /// uint32[2] = dice.
    /// </summary>
    public class MJ_TableInfoRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            uint p1 = RpcUtil.pop_uint32(r, 0);
            uint p2 = RpcUtil.pop_uint32(r, 1);
            double p3 = RpcUtil.pop_double(r, 0);
            List<uint> p4 = RpcUtil.pop_uint32_array(r, 2);
            return () => this.Invoke(p1, p2, p3, p4);
        }

        protected virtual void Invoke(uint p1, uint p2, double p3, List<uint> p4)
        {
        }
    }

    public sealed class MJ_TableInfo : MJ_TableInfoRT
    {
        protected override void Invoke(uint p1, uint p2, double p3, List<uint> p4)
        {
            MjRpc.Data.GameInfoData.SetTableInfo(p1, p2, p3, p4);
            MjRpc.Raise(MjEventType.MJ_TableInfo);
        }
    }

    /// <summary>
    /// A new round: uint32[0] = wind round, [1] = dealer seat, [2] = dealer serial.
    /// </summary>
    public class MJ_NewGameRoundRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            uint p1 = RpcUtil.pop_uint32(r, 0);
            uint p2 = RpcUtil.pop_uint32(r, 1);
            uint p3 = RpcUtil.pop_uint32(r, 2);
            return () => this.Invoke(p1, p2, p3);
        }

        protected virtual void Invoke(uint p1, uint p2, uint p3)
        {
        }
    }

    public sealed class MJ_NewGameRound : MJ_NewGameRoundRT
    {
        protected override void Invoke(uint p1, uint p2, uint p3)
        {
            MjRpc.Data.GameInfoData.SetGameInfo(p1, p2, p3);
            MjRpc.Raise(MjEventType.MJ_NewGameRound);
        }
    }

    /// <summary>
    /// The deal: uint32[0] = the player's hand, [1] = flowers replaced in it, string[0] = the
    /// others' flowers {"seat": [[flower, replacement], ...]}.
    /// </summary>
    public class MJ_DealAllTilesRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            List<uint> p1 = RpcUtil.pop_uint32_array(r, 0);
            List<uint> p2 = RpcUtil.pop_uint32_array(r, 1);
            string p3 = RpcUtil.pop_string(r, 0);
            return () => this.Invoke(p1, p2, p3);
        }

        protected virtual void Invoke(List<uint> p1, List<uint> p2, string p3)
        {
        }
    }

    public sealed class MJ_DealAllTiles : MJ_DealAllTilesRT
    {
        protected override void Invoke(List<uint> p1, List<uint> p2, string p3)
        {
            var others = string.IsNullOrEmpty(p3) || p3 == "[]"
                ? new Dictionary<string, List<List<uint>>>()
                : JsonConvert.DeserializeObject<Dictionary<string, List<List<uint>>>>(p3);
            MjRpc.Data.GameInfoData.DealAllTiles(p1, p2, others);
            MjRpc.Raise(MjEventType.MJ_DealAllTiles);
        }
    }

    /// <summary>
    /// A player's action: uint32[0] = seat, [1] = MjDefine.ActionType, [2] = tiles (a discard, pong
    /// or kong: the tile; a chow: its three; a win: the winning tile and the seat that dealt it in,
    /// 0 on a self-draw).
    /// </summary>
    public class MJ_ShowActionRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            uint p1 = RpcUtil.pop_uint32(r, 0);
            uint p2 = RpcUtil.pop_uint32(r, 1);
            List<uint> p3 = RpcUtil.pop_uint32_array(r, 2);
            return () => this.Invoke(p1, p2, p3);
        }

        protected virtual void Invoke(uint p1, uint p2, List<uint> p3)
        {
        }
    }

    public sealed class MJ_ShowAction : MJ_ShowActionRT
    {
        protected override void Invoke(uint p1, uint p2, List<uint> p3)
        {
            TilesData data = MjRpc.Data.TilesData;
            switch ((MjDefine.ActionType)p2)
            {
                case MjDefine.ActionType.DISCARD:
                    MjRpc.Raise(MjEventType.MJ_ShowActionDiscard, data.Discard(p1, p3[0]), p3[0]);
                    break;
                case MjDefine.ActionType.CHOW:
                    {
                        TilesStruct tiles = data.Meld(p1, p2, p3);
                        uint claimed = data.TileNotInSea[data.TileNotInSea.Count - 1];
                        MjRpc.Raise(MjEventType.MJ_ShowActionChow, tiles, claimed, new List<uint> { claimed });
                    }
                    break;
                case MjDefine.ActionType.PONG:
                    MjRpc.Raise(MjEventType.MJ_ShowActionPong, data.Meld(p1, p2, p3), p3[0], new List<uint> { p3[0] });
                    break;
                case MjDefine.ActionType.EXPOSED_KONG:
                    MjRpc.Raise(MjEventType.MJ_ShowActionExposedKong, data.Meld(p1, p2, p3), p3[0]);
                    break;
                case MjDefine.ActionType.CONCEALED_KONG:
                    MjRpc.Raise(MjEventType.MJ_ShowActionConcealedKong, data.Meld(p1, p2, p3), p3[0]);
                    break;
                case MjDefine.ActionType.ADD_KONG:
                    MjRpc.Raise(MjEventType.MJ_ShowActionAddKong, data.Meld(p1, p2, p3), p3[0]);
                    break;
                case MjDefine.ActionType.READY_HANDS:
                    {
                        TilesStruct tiles = data.GetTiles(p1);
                        tiles.isReadyHands = true;
                        MjRpc.Raise(MjEventType.MJ_ShowActionReadyHands, tiles);
                    }
                    break;
                case MjDefine.ActionType.WIN:
                    {
                        GameInfoData info = MjRpc.Data.GameInfoData;
                        info.ResultWinner = GameInfoData.SwitchPosition(p1);
                        bool onDiscard = p3.Count > 1 && p3[1] != 0;
                        if (onDiscard)
                            info.ResultChucker = GameInfoData.SwitchPosition(p3[1]);
                        MjRpc.Raise(MjEventType.MJ_ShowActionWin, onDiscard);
                    }
                    break;
                default:
                    TitanUtil.Log.Warn("MJ_ShowAction: unknown action {0}", p2);
                    break;
            }
        }
    }

    /// <summary>
    /// Tiles offered for the change: uint32[0] = tiles.
    /// </summary>
    public class MJ_ShowChangeCardRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            List<uint> p1 = RpcUtil.pop_uint32_array(r, 0);
            return () => this.Invoke(p1);
        }

        protected virtual void Invoke(List<uint> p1)
        {
        }
    }

    public sealed class MJ_ShowChangeCard : MJ_ShowChangeCardRT
    {
        protected override void Invoke(List<uint> p1)
        {
            MjRpc.Raise(MjEventType.MJ_ShowChangeCard, p1);
        }
    }

    /// <summary>
    /// Change answer: uint32[0] = result, [1] = tiles received.
    /// </summary>
    public class MJ_ReplyChangeCardRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            uint p1 = RpcUtil.pop_uint32(r, 0);
            List<uint> p2 = RpcUtil.pop_uint32_array(r, 1);
            return () => this.Invoke(p1, p2);
        }

        protected virtual void Invoke(uint p1, List<uint> p2)
        {
        }
    }

    public sealed class MJ_ReplyChangeCard : MJ_ReplyChangeCardRT
    {
        protected override void Invoke(uint p1, List<uint> p2)
        {
            MjRpc.Raise(MjEventType.MJ_ReplyChangeCard, p1, p2);
        }
    }
}
