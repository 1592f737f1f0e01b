/*
 * Bundles the platform values that a slot machine or game-library title needs into one value type:
 * status, marquee, JP pool, the minimum money to play and the item-use flag. The constructor
 * copies each argument into its field without any checks.
 */
namespace Game.Project.Player.GamePlatform
{
    /// <summary>
    /// 自動機成或遊戲庫的電子遊戲需要的參數
    /// </summary>
    public struct PlatformInfo
    {
        public uint status;
        /// <summary>
        /// 跑馬燈
        /// </summary>
        public uint racing; 
        /// <summary>
        /// jp獎池
        /// </summary>
        public uint jp; 
        /// <summary>
        /// 可進行遊戲的最少金額
        /// </summary>
        public long moneyLimit; 
        /// <summary>
        /// 道具使用
        /// </summary>
        public uint isItemLimit; 

        public PlatformInfo(uint _status, uint _racing, uint _jp, long _moneyLimit, uint _isItemLimit)
        {
            status = _status;
            racing = _racing;
            jp = _jp;
            moneyLimit = _moneyLimit;
            isItemLimit = _isItemLimit;
        }
    }
}
