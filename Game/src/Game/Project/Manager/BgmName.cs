/*
 * Holds background music names as string constants. Values don't follow the constant names;
 * GamePlay, for example, holds game_normal1.
 */
namespace Game.Project.Manager
{
    public static class BgmName
    {
        public const string GamePlay        = "game_normal1";
        public const string GameReadyHand   = "game_readyhand";
        public const string Slot1Fever      = "slot1_FeverMusic";
        public const string Slot1Lobby      = "slot1_LobbyMusic";
        public const string Slot1Machine    = "slot1_MachineMusic";
        public const string Slot2Lobby      = "slot2_LobbyMusic";
        public const string Slot2Machine    = "slot2_MachineMusic";
        public const string DerbyGambleMusic= "derby_GambleMusic";
        /// <summary>
        /// This constant holds derby_tenSecondMusic, and DerbyCheerSound_01 holds derby_cheers, so
        /// search by value rather than by constant name.
        /// </summary>
        public const string DerbyGambleCountdownMusic= "derby_tenSecondMusic";
        public const string DerbyIngameMusic7s= "derby_start7s";
        public const string DerbyIngameMusic22s= "derby_start22s";
        public const string DerbyCheerSound_01 = "derby_cheers";
    }
}
