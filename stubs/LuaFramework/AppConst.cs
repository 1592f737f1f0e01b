// Stand-in for LuaFramework (not LuaFramework): AppConst, the framework's switches.
namespace LuaFramework
{
    public static class AppConst
    {
        /// <summary>Scripts are plain files under LuaConst.luaDir, not in downloaded bundles.</summary>
        public const bool LuaBundleMode = false;
        public static bool UpdateMode = false;
    }
}
