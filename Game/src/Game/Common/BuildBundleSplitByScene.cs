/*
 * Lists the scenes that a bundle build can be split by.
 */
namespace Game.Common
{

    /// <summary>
    /// 场景定义。
    /// </summary>
    public enum BuildBundleSplitByScene
    {
        /// <summary>
        /// all sits first with value 0; each later scene counts up by one.
        /// </summary>
        all,
        platformlobby,
        lobby,
        slot1lobby,
        slot2lobby,
        derbybet,
        themeslot3lobby,
        themescratchcard,
    }

}
