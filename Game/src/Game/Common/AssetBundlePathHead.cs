/*
 * Numbers the two mobile platforms that a bundle path can start from.
 */
namespace Game.Common
{
    /// <summary>
    /// 平台定义。
    /// </summary>
    public enum AssetBundlePathHead
    {
        /// <summary>
        /// Numbering starts at 1, so 0 matches no member.
        /// </summary>
        Android = 1,
        Ios = 2
    }

   

}
