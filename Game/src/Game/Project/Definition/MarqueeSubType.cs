/*
 * Two int subtypes: Normal is 0 and JpAnnounce is 1.
 */
namespace Game.Project.Definition
{
    /// <summary>
    /// 跑馬燈子種類
    /// </summary>
    public static class MarqueeSubType
    {
        public const int Normal = 0;
        public const int JpAnnounce = 1;
    }
}
