/*
 * Integer codes for leaderboard categories, grouped by game in one unbroken run: mahjong 1–3,
 * first slot machine 4–6, second slot machine 7–9, derby 10–12.
 */
namespace Game.Project.Player.Ranking
{
    //✅排行榜類型
    public static class RankingType
    {
        public const int MJ_WIN = 1; // ✅ 麻將累計勝利次數
        public const int MJ_SELF_PICK = 2; // ✅ 麻將累計自摸次數
        public const int MJ_GOLD = 3; // ✅ 麻將幸運金
        public const int SLOT1_GOLD = 4; // ✅ 老虎機1賺金額
        public const int SLOT1_BET = 5; // ✅ 老虎機1總下注
        public const int SLOT1_BONUS = 6; // ✅ 老虎機1總Free Game累計次數
        public const int SLOT2_GOLD = 7; // ✅ 老虎機2賺金額
        public const int SLOT2_BET = 8; // ✅ 老虎機2總下注
        public const int SLOT2_FRUIT = 9; // ✅ 老虎機2總小玩法累計次數
        /// <summary>
        /// Derby codes continue straight on from the second slot machine's 9.
        /// </summary>
        public const int DERBY_WIN = 10;
        public const int DERBY_GOLD = 11;
        public const int DERBY_SPECIAL = 12;
    }
}
