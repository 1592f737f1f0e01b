/*
 * Starts at 33, so the members after it take 34 through 37.
 */
namespace Game.Core.Scene
{
    public enum SceneRpcCmd
    {
        SceneEntryEnterCmd = 33,
        GamePlatformEnterReq,
        GamePlatformEnterRply,
        GamePlatformSwitchingReq,
        GamePlatformSwitchingRply
    }
}
