/*
 * Collects the mahjong table's fixed numbers: timing constants and the enums for actions, result
 * prompts, scoring hand types, coins, events, seats, tile areas, round outcomes and table sign-up.
 * Several enums give a second name to an existing value, so one number can carry two member names,
 * and EventType and OtherAction take their numbers from other types rather than from literals.
 */
using UnityEngine;

namespace Game.Project.Mj
{
	/// <summary>
	/// The enums are nested, so callers reach them as MjDefine.ActionType and so on.
	/// </summary>
	public static class MjDefine {
        /// <summary>
        /// 暫時砌不好的牌使
        /// 用預設都一樣的牌堆
        /// </summary>
        public const uint NO_CONTENT_TILE_NUM = 99;
        /// <summary>
        /// Both result displays use 8; these are uint while the timeouts below are int, and C#
        /// widens a uint and an int mixed in one expression to long.
        /// </summary>
        public const uint SHOW_ROUND_RESULT_SEC = 8;
        public const uint SHOW_TOTAL_RESULT_SEC = 8;
        public const uint PAUSE_SEC = 30;
        public const int EXTRA_ACTION_TIMEOUT = 1;
        public const int FIRST_ACTION_TIMEOUT = 9;

        /// <summary>
        /// Values run 1 to 9 with no zero member, so default(ActionType) is 0 and matches no name.
        /// </summary>
        public enum ActionType : int {
            CHOW = 1,
            PONG = 2,
            EXPOSED_KONG = 3,
            CONCEALED_KONG = 4,
            READY_HANDS = 5,
            WIN = 6,
            ADD_KONG = 7,
            DISCARD = 8,
            PASS = 9,
            /// <summary>
            /// KONG repeats 3, so ToString on that value may give either name and a switch can list
            /// only one of the two as a case label.
            /// </summary>
            KONG = EXPOSED_KONG,
        }

        /// <summary>
        /// Values fall in three bands: results 1 and 2, pause on and off 21 and 22,
        /// acknowledgements 101 and 102; any other int still casts to AskPlayType without error.
        /// </summary>
        public enum AskPlayType : int {
            ASKPLAY_ROUND_RESULT = 1,
            ASKPLAY_GAME_RESULT = 2,
            ASKPLAY_PAUSE_ON = 21,
            ASKPLAY_PAUSE_OFF = 22,
            ASKPLAY_PAUSE_OK = 101,
            ASKPLAY_LISTEN_OK = 102,
        }

        public enum BoardCheckType : int {
            IN_BOARD = 1,
            OUT_BOARD = 2,
            IN_BOARD_AGAIN = 3,
        }

        /// <summary>
        /// Numbers are not contiguous: 22 and 28 are absent and 50 to 80 are unused, so a value
        /// cannot serve as a dense array index.
        /// </summary>
        public enum CardTypePoint : int {
            Dealer = 1,
            ConcealedHand = 2,
            East = 3,
            South = 4,
            West = 5,
            North = 6,
            RedDragon = 7,
            GreenDragon = 8,
            WhiteDragon = 9,
            Bonus = 10,
            Selfpick = 11,
            OneCard = 12,
            ReadyHands = 13,
            RobKong = 14,
            LastDiscardedTile = 15,
            LastDrawnTile = 16,
            ExtraTileWin = 17,
            BonusKong = 18,
            AllSelfPikups = 19,
            OneShot = 20,
            ShowedKong = 21,
            EastEast = 23,
            SouthSouth = 24,
            WestWest = 25,
            NorthNorth = 26,
            ConcealedKong = 27,
            AllPickups = 29,
            AllChows = 30,
            ThreeConcealedPongs = 31,
            AllPongs = 32,
            SmallThreeDragons = 33,
            MixOneSuit = 34,
            EarthlyHand = 35,
            FourConcealedPongs = 36,
            FiveConcealedPongs = 37,
            BigThreeDragons = 38,
            PureSame = 39,
            PureHonors = 40,
            SmallFourWinds = 41,
            EightBonus = 42,
            SevneBonusVSBonus = 43,
            HeavenlyHand = 44,
            BigFourWinds = 45,
            HumanWin = 46,
            EarthlyWin = 47,
            HeavenlyWin = 48,
            ConcealedHandSelfpick = 49,
            /// <summary>
            /// The dealer streak values follow 80 + n, e.g. DealerSerial3 is 83; Skill1 to Skill7
            /// continue at 91 to 97.
            /// </summary>
            DealerSerial1 = 81,
            DealerSerial2 = 82,
            DealerSerial3 = 83,
            DealerSerial4 = 84,
            DealerSerial5 = 85,
            DealerSerial6 = 86,
            DealerSerial7 = 87,
            DealerSerial8 = 88,
            DealerSerial9 = 89,
            DealerSerial10 = 90,
            Skill1 = 91,
            Skill2 = 92,
            Skill3 = 93,
            Skill4 = 94,
            Skill5 = 95,
            Skill6 = 96,
            Skill7 = 97,
        }

        public enum CoinType : int {
            /// <summary>
            /// FREE is 0, so an unset CoinType field holds FREE.
            /// </summary>
            FREE = 0,
            GOLD = 1,
            SILVER = 2,
            GOGOCOIN = 3,
            FUNCOIN = 4,
            ULOVE = 5,
            NTD = 6,
            LOTTERY_TICKET = 7,
            POPULAR = 8,
        }

        /// <summary>
        /// The mahjong events by the names the table panels use; the numbers are those of
        /// MjEventType, on which the server handlers dispatch.
        /// </summary>
        public enum EventType : int {
            /// <summary>
            /// A change to a number in MjEventType renumbers the matching member here with it.
            /// </summary>
            SHOW_PLAYER_INFO = MjEventType.MJ_UpdatePlayerInfo,
            MJ_DealAllTilesRpc = MjEventType.MJ_DealAllTiles,
            SHOW_CURRENT_TURN = MjEventType.MJ_WhosTurn,
            DO_ACTION = MjEventType.MJ_Action,
            SHOW_TAKE_TILE = MjEventType.MJ_DealOne,
            SHOW_TAKE_FLOWER = MjEventType.MJ_GetFlowerTile,
            SHOW_DISCARD = MjEventType.MJ_ShowActionDiscard,
            SHOW_CHOW = MjEventType.MJ_ShowActionChow,
            SHOW_PONG = MjEventType.MJ_ShowActionPong,
            SHOW_EXPOSED_KONG = MjEventType.MJ_ShowActionExposedKong,
            SHOW_CONCEALED_KONG = MjEventType.MJ_ShowActionConcealedKong,
            SHOW_ADD_KONG = MjEventType.MJ_ShowActionAddKong,
            SHOW_READY_HANDS = MjEventType.MJ_ShowActionReadyHands,
            SHOW_WIN = MjEventType.MJ_ShowActionWin,
            DO_DISCARD = MjEventType.MJ_DoDiscard,
            ASK_PLAY_ACK = MjEventType.MJ_AskPlayAck,
            ROUND_OVER = MjEventType.MJ_RoundOver,
            SHOW_BIG_CARD = MjEventType.MJ_ShowBigCardEffect,
            ROUND_CHANGE_POINT = MjEventType.MJ_RoundChangePoint,
            GAME_OVER_AND_FINAL_RESULT = MjEventType.MJ_GameOverAndFinalResult,
            MJ_RetransmittalRpc = MjEventType.MJ_Reconstruct,
            SHOW_CHANGE_CARD = MjEventType.MJ_ShowChangeCard,
            REPLY_CHANGE_CARD = MjEventType.MJ_ReplyChangeCard,
        }

        /// <summary>
        /// Pause to Crash take 1 to 4, and PinchHitOn to WithoutSkill take 11 to 14.
        /// </summary>
        public enum OtherActionType : int {
            Pause = 1,
            Leave = 2,
            Continue = 3,
            Crash = 4,
            PinchHitOn = 11,
            PinchHitOff = 12,
            ChangCard = 13,
            WithoutSkill = 14,
        }

        /// <summary>
        /// Seats are numbered from the local player going round: right 2, front 3, left 4.
        /// </summary>
        /// <summary>
        /// OtherActionType under the names the table panel sends: AI play is the pinch hitter.
        /// </summary>
        public enum OtherAction : int {
            /// <summary>
            /// The numbers match OtherActionType one to one, e.g. AI is 11 like PinchHitOn; Pause,
            /// Leave and Crash have no name here.
            /// </summary>
            PLAY_AGAIN = OtherActionType.Continue,
            AI = OtherActionType.PinchHitOn,
            CANCEL_AI = OtherActionType.PinchHitOff,
            ACCEPT_CHANGE_CARD = OtherActionType.ChangCard,
            REJECT_CHANGE_CARD = OtherActionType.WithoutSkill,
        }

        /// <summary>
        /// Seats run 1 to 4; MAIN, RIGHT, OPPOSITE and LEFT repeat those numbers as a second set of
        /// names.
        /// </summary>
        public enum PlayerTypeId : int {
            PLAYER = 1,
            RIGHT_PLAYER = 2,
            FRONT_PLAYER = 3,
            LEFT_PLAYER = 4,
            MAIN = PLAYER,
            RIGHT = RIGHT_PLAYER,
            OPPOSITE = FRONT_PLAYER,
            LEFT = LEFT_PLAYER,
        }

        public enum ReconstructSPStageType : int {
            PAUSE = 1,
            WAIT_PLAY_ACK = 2,
            WAIT_FINAL_ACK = 3,
        }

        public enum RoundOverType : int {
            SELF_DRAW_WIN = 1,
            WIN = 2,
            DRAW = 3,
            /// <summary>
            /// FISH_MOON repeats the 3 of DRAW.
            /// </summary>
            FISH_MOON = DRAW,
        }

        /// <summary>
        /// Starts at 0, so an unset SignUpType is TYPE_ENTER_SIGN_UP.
        /// </summary>
        public enum SignUpType : int {
            TYPE_ENTER_SIGN_UP = 0,
            TYPE_QUIT_SIGN_UP = 1,
            INVITE_REPLY_ACCEPT = 2,
            INVITE_REPLY_REFUSE = 3,
        }

        public enum TablesRuleType : int {
            NORMAL = 0,
            GG = 1,
        }

        /// <summary>
        /// Zero is TABLES_STATUS_SIGN_UP, the value an unset field holds.
        /// </summary>
        public enum TablesSignUpStatus : int {
            TABLES_STATUS_SIGN_UP = 0,
            TABLES_STATUS_HAS_SIGNED_UP = 1,
        }

        public enum TablesType : int {
            NORMAL = 0,
            PROMOTION = 1,
            ELIMINATE = 2,
            GUILD = 3,
            NORMAL_TIME = 4,
        }

        public enum TileOpenType : int {
            NORMAL = 1,
            CONCEALED_KONG = 2,
            CONCEALED_KONG4 = 3,
            KONG4 = 4,
        }

        /// <summary>
        /// Five areas per seat, seat-major in PlayerTypeId order: value = (seat − 1) × 5 + area,
        /// where UP is 1, DOWN_OPEN 2, DOWN_CLOSE 3, FLOWER 4 and SEA 5; e.g. front seat 3 with
        /// FLOWER gives 2 × 5 + 4 = 14.
        /// </summary>
        public enum TileType : int {
            PLAYER_UP = 1,
            PLAYER_DOWN_OPEN = 2,
            PLAYER_DOWN_CLOSE = 3,
            PLAYER_FLOWER = 4,
            PLAYER_SEA = 5,
            RIGHT_PLAYER_UP = 6,
            RIGHT_PLAYER_DOWN_OPEN = 7,
            RIGHT_PLAYER_DOWN_CLOSE = 8,
            RIGHT_PLAYER_FLOWER = 9,
            RIGHT_PLAYER_SEA = 10,
            FRONT_PLAYER_UP = 11,
            FRONT_PLAYER_DOWN_OPEN = 12,
            FRONT_PLAYER_DOWN_CLOSE = 13,
            FRONT_PLAYER_FLOWER = 14,
            FRONT_PLAYER_SEA = 15,
            LEFT_PLAYER_UP = 16,
            LEFT_PLAYER_DOWN_OPEN = 17,
            LEFT_PLAYER_DOWN_CLOSE = 18,
            LEFT_PLAYER_FLOWER = 19,
            LEFT_PLAYER_SEA = 20,
        }

        public enum WinType : int {
            /// <summary>
            /// DEFAULT is 0, the value of an unset WinType.
            /// </summary>
            DEFAULT = 0,
            SELF_DRAW = 1,
            ANY = 2,
        }
    }
}
