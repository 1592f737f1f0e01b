/*
 * Holds Lua runtime paths and a switch: source folders under the Unity data path, a resource
 * folder under persistent data with the fixed Android subfolder, and the socket flag, which starts
 * from its false default.
 */
using UnityEngine;

public static class LuaConst {
	public const string osDir = "Android";
	public static string luaDir = Application.dataPath + "/LuaFramework/Lua";
	public static string toluaDir = Application.dataPath + "/LuaFramework/ToLua/Lua";
	public static string luaResDir = string.Format("{0}/{1}/Lua", Application.persistentDataPath, osDir);
	
	//---------------是否打开lua里的通讯开关---------------
	public static bool openLuaSocket_default = false;
	
	public static bool openLuaSocket = openLuaSocket_default;
}
