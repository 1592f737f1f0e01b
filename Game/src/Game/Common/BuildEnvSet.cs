/*
 * Numbers the build environments, starting at 1.
 */
namespace Game.Common
{
    /// <summary>
    /// BUILD环境。
    /// </summary>
    public enum BuildEnvSet
    {

        /// <summary>
        /// 0 matches no member.
        /// </summary>
        Inner = 1,

        ReleaseTest = 2,

        ReleaseTest1 = 3,

        ReleaseTest2 = 4,

        /// <summary>
        /// ReleaseBeta has the highest value, 5.
        /// </summary>
        ReleaseBeta = 5,

        
    }
}
