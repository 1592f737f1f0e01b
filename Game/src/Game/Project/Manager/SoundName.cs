/*
 * Names sound keys as string constants, grouped by the prefix each value carries: game_, slot1_,
 * slot2_, sys_ and derby_. Being const, each value is copied into every assembly that references
 * it when that assembly is compiled, so a changed value reaches callers only after they are
 * rebuilt.
 */
using UnityEngine;

namespace Game.Project.Manager
{
	/// <summary>
	/// Static and holding only constants, the class has no state and cannot be instantiated; use
	/// each key exactly as written, since C# string equality by == is ordinal and case-sensitive.
	/// </summary>
	public static class SoundName {
        public const string GameDiceRoll = "game_dice_roll";
        public const string GameTileDrop1 = "game_tile_drop1";
        public const string GameTileHit1 = "game_tile_hit1";
        public const string GameTime = "game_time";
        public const string GameClick = "game_click";
        public const string GamePlayerWin = "game_player_win";
        public const string GameResultFailure = "game_result_failure";
        public const string GameFlower = "game_flower";
        /// <summary>
        /// One key per round wind, in the order East, South, West, North; all four share the
        /// game_east_wind_ prefix and differ only in the round word.
        /// </summary>
        public const string GameEastWindEastRound = "game_east_wind_east_round";
        public const string GameEastWindSouthRound = "game_east_wind_south_round";
        public const string GameEastWindWestRound = "game_east_wind_west_round";
        public const string GameEastWindNorthRound = "game_east_wind_north_round";
        public const string GameResultWin = "game_result_win";
        public const string GameResultPrize1 = "game_result_prize1";
        public const string GameResultPrize2 = "game_result_prize2";
        // slot1
        public const string Slot1Turn = "slot1_turn";
        public const string Slot1SlowlyTurn = "slot1_slowlyturn";
        public const string Slot1MoneyWin = "slot1_moneywin";
        public const string Slot1Line = "slot1_line";
        public const string Slot1CutSheet = "slot1_cutsheet";
        public const string Slot1Bonus = "slot1_bonus";
        public const string Slot1Billing = "slot1_billing";
        public const string Slot1BigWin = "slot1_bigwin";
        public const string Slot1BoxIn = "slot1_box_in";
        public const string Slot1CashRegister = "slot1_cash_register";
        public const string Slot1CashRep = "slot1_cash_rep";
        public const string Slot1DrumRoll = "slot1_drum_roll";
        public const string Slot1MoneyBigWin = "slot1_moneybigwin";
        public const string Slot1Shimmer = "slot1_shimmer";
        public const string Slot1Whoosh = "slot1_whoosh";
        public const string Slot1Slip = "slot1_slip";
        public const string Slot1MagicChime = "slot1_magic_chime";
        // slot 2 secterts of the stone
        public const string Slot2TurnStart = "slot2_turn_start";
        public const string Slot2TurnIng = "slot2_turn_ing";
        public const string Slot2TurnEnd = "slot2_turn_end";
        public const string Slot2Money = "slot2_money";
        public const string Slot2Allwin = "slot2_allwin";
        public const string Slot2Billing = "slot2_billing";
        public const string Slot2Joker = "slot2_joker";
        public const string Slot2WinFirework = "slot2_win_firework";
        //fx
        public const string SysWrong = "sys_wrong";
        public const string SysInfoBell = "sys_info_bell";
        public const string SysUi = "sys_ui";
        public const string SysGetReward = "sys_getreward";
        public const string SysGetChat = "sys_get_chat";
        // derby
        public const string DerbyStartSound_Broadcast_01 = "derby_start_1";
        public const string DerbyStartSound_Broadcast_02 = "derby_start_2";
        /// <summary>
        /// Two sets of six horse-number keys, numbers one to six: the plain constants and the
        /// _nomal_ ones, whose values differ only in the trailing digit, e.g. derby_one2 against
        /// derby_one1.
        /// </summary>
        public const string DerbyHorseNumberSound_01 = "derby_one2";
        public const string DerbyHorseNumberSound_02 = "derby_two2";
        public const string DerbyHorseNumberSound_03 = "derby_three3";
        public const string DerbyHorseNumberSound_04 = "derby_four2";
        public const string DerbyHorseNumberSound_05 = "derby_five2";
        public const string DerbyHorseNumberSound_06 = "derby_six2";
        public const string DerbyHorseNumberSound_nomal_01 = "derby_one1";
        public const string DerbyHorseNumberSound_nomal_02 = "derby_two1";
        public const string DerbyHorseNumberSound_nomal_03 = "derby_three1";
        public const string DerbyHorseNumberSound_nomal_04 = "derby_four1";
        public const string DerbyHorseNumberSound_nomal_05 = "derby_five1";
        public const string DerbyHorseNumberSound_nomal_06 = "derby_six1";
        /// <summary>
        /// For stages 1 to 5, DerbySoundN_0M maps to derby_processN_M, e.g. DerbySound3_02 is
        /// derby_process3_2; stage 6 keys carry a further level (6_1_1, 6_1_2) and then hyphenated
        /// values from 6-2 on.
        /// </summary>
        public const string DerbySound1_01 = "derby_process1_1";
        public const string DerbySound1_02 = "derby_process1_2";
        public const string DerbySound2_01 = "derby_process2_1";
        public const string DerbySound2_02 = "derby_process2_2";
        public const string DerbySound2_03 = "derby_process2_3";
        public const string DerbySound3_01 = "derby_process3_1";
        public const string DerbySound3_02 = "derby_process3_2";
        public const string DerbySound3_03 = "derby_process3_3";
        public const string DerbySound4_01 = "derby_process4_1";
        public const string DerbySound4_02 = "derby_process4_2";
        public const string DerbySound5_01 = "derby_process5_1";
        public const string DerbySound5_02 = "derby_process5_2";
        public const string DerbySound6_01 = "derby_process6_1_1";
        public const string DerbySound6_02 = "derby_process6_1_2";
        public const string DerbySound6_04 = "derby_process6-2";
        /// <summary>
        /// This and the next two take the next free values in the stage 1 and stage 6 series:
        /// derby_process1_3, then 6-3 and 6-4.
        /// </summary>
        public const string DerbySound1_GodHorse_01 = "derby_process1_3";
        public const string DerbySound6_GodAndDouble_01 = "derby_process6-3";
        public const string DerbySound6_GodAndDouble_02 = "derby_process6-4";
        /// <summary>
        /// derby_process7 follows the six stage series.
        /// </summary>
        public const string DerbySound_End_01 = "derby_process7";
        public const string DerbyReciprocalSound_01 = "derby_startFiveSec";
        public const string DerbyGunSound_01 = "derby_gun";
        public const string DerbyDoubleSound_01 = "derby_double";
        /// <summary>
        /// Several values around here are camelCase (derby_startFiveSec, derby_Shutter,
        /// derby_smallWin, derby_noWin) and keep that casing exactly.
        /// </summary>
        public const string DerbyShutterSound_01 = "derby_Shutter";
        public const string DerbySmallWin_01 = "derby_smallWin";
        public const string DerbyNoWin_01 = "derby_noWin";
        public const string DerbySprayMoneySound_01 = "derby_spray_money";
        public const string DerbyDoubleOddMod = "derby_start_3";
        /// <summary>
        /// These two continue the hyphenated stage 6 series with 6-5 and 6-6.
        /// </summary>
        public const string DerbyHighestOddWinner = "derby_process6-5";
        public const string DerbyLowestOddWinner = "derby_process6-6";
        public const string DerbyReady1 = "derby_ready1";
        public const string DerbyReady2 = "derby_ready2";
        public const string DerbyTenRepeat = "derby_tenRepeat";
        public const string DerbyFinal = "derby_final";
        public const string DerbyAddBet = "derby_addBet";
        public const string DerbyChangePage1 = "derby_changePage1";
        public const string DerbyChangePage2 = "derby_changePage2";
        public const string DerbyNormalButton = "derby_normalButton";
    }
}
