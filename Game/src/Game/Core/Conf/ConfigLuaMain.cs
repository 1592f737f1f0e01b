/*
 * A Unity asset holding editor Lua switches as public serialized fields, with no logic of its own.
 * Each value is whatever the asset stores, or false, the enum's zero value or null until set.
 * Unity saves these fields by name, so renaming one drops the value kept in existing assets.
 */
namespace Game.Core.Conf
{
    /// <summary>
    /// Editor Lua settings: debug logs, editor script and debugger switches, nationality, platform
    /// and the script cipher code.
    /// </summary>
    public sealed class ConfigLuaMain : UnityEngine.ScriptableObject
    {
        public bool ShowDeveLogDataAbout;
        public bool ShowDeveLogDownload;
        public bool ShowDeveLogLua_Core;
        public bool ShowDeveLogLua_Err;
        public bool ShowDeveLogLua_Func;
        public bool ShowDeveLogLua_Game;
        public bool ShowDeveLogLua_Log;
        public bool ShowDeveLogLua_State;
        public bool ShowDeveLogLua_Table;
        public bool ShowDeveLogLua_Warn;
        public bool IsDevelopmentMode;
        public bool UseLocalLuaBind;
        public bool UseEditorLua;
        public bool ShowGuiDbgLog;
        public bool ShowInstanceMsg;
        public bool OpenLuaBindEditor;
        public bool UseHttpsUrl;
        public bool UseZeroBraneDebugger;
        public string ZeroBraneDebuggerPath;
        public global::ElvoLix.BuildNationality National;
        public UnityEngine.RuntimePlatform Platform;
        public string StrLuaCipherCode;
    }
}
