/*
 * Gives C# code typed entry points into the Lua scripts. Each method calls one function of one
 * table in one script file through HLUA.CallMethod. Where the Lua side returns something, element
 * 0 of the result array is converted with AryObjtoT. Panel and theme paths are built here, so
 * callers can pass short names.
 */
using System;
using UnityEngine;
using Game;
using Game.Utility;
using Game.Core.Asset;
using TitanUtil;
using LuaInterface;
// cs call lua api
public static class ProjLuaCalls
{
	#region simple lua call

	private const string C_LuaPanelManagerPathName = "ZENROTOR/managers/LuaPanelMgr.lua";
	private const string C_LuaZenrotorPanelFilePath     = "ZENROTOR/panel/";
	private const string C_LuaPanelMgrTableName    = "LuaPanelMgr";
	private const string C_LuaThemePath            = "ZENROTOR/theme/sub/{0}.lua";

	public static string S2CRpcLookup( int iIndex )
	{
		// Passes null ahead of the index as the first argument to s2c_lookup.
		object[] ret = HLUA.CallMethod("ZENROTOR/network/RpcHooker.lua", "RpcHooker", "s2c_lookup", null, iIndex);
		string strRpcPrototype = null;
		strRpcPrototype = ret.AryObjtoT<string>(0);
		return strRpcPrototype;
	}

	public static bool LuaSwitchScene(string strSceneName)
	{
		object[] ret = HLUA.CallMethod("ZENROTOR/managers/LuaSceneMgr.lua", "LuaSceneMgr", "CsCallSwitchScene", strSceneName);
		bool result = ret.AryObjtoT<bool>(0);
		return result;
	}

	public static GameObject LuaLoadPanelAndTable(string strPanelName, GameObject oParent,
		string strTableFilePathName, string strTableName)
	{
		// 支援不帶 C_LuaZenrotorPanelFilePath 的 載入 LuaPanel
		if (!strTableFilePathName.Contains(C_LuaZenrotorPanelFilePath))
			strTableFilePathName = C_LuaZenrotorPanelFilePath + strTableFilePathName;

		// Example: "Lobby/Main.lua" becomes "ZENROTOR/panel/Lobby/Main.lua". A path that already
		// contains the panel folder anywhere is left unchanged, and a null path throws at
		// Contains.
		object[] ret = HLUA.CallMethod(C_LuaPanelManagerPathName, C_LuaPanelMgrTableName, "LoadPanel",
			strPanelName, oParent, strTableFilePathName, strTableName);
		GameObject gmePanelObj = ret.AryObjtoT<GameObject>(0);
		return gmePanelObj;
	}

	public static GameObject LuaGetPanelObj(string strPanelObjName)
	{
		object[] ret = HLUA.CallMethod(C_LuaPanelManagerPathName, C_LuaPanelMgrTableName, "GetPanel", strPanelObjName);
		return ret.AryObjtoT<GameObject>(0);
	}

	public static void LuaShowTheme(string themeName, params object[] args)
	{
		// The theme name serves as both the file name and the table name, so "Foo" calls Foo.Show
		// in ZENROTOR/theme/sub/Foo.lua; LuaHideTheme builds the same path and calls Hide.
		HLUA.CallMethod(string.Format(C_LuaThemePath, themeName), themeName, "Show", args);
	}

	public static void LuaHideTheme(string themeName, params object[] args)
	{
		HLUA.CallMethod(string.Format(C_LuaThemePath, themeName), themeName, "Hide", args);
	}

	#endregion

	public static LuaInterface.LuaFunction AddLuaSubTheme( string themeName )
	{
		object[] ret = HLUA.CallMethod("ZENROTOR/Functions.lua", "ZenrotorFunctions", "scene_add_sub_theme", themeName);
		LuaInterface.LuaFunction luaSubThemeModule = ret.AryObjtoT<LuaInterface.LuaFunction>(0);
		return luaSubThemeModule;
	}

	public static void RemoveLuaSubTheme( string themeName )
	{
		// The returned array is not used.
		object[] ret = HLUA.CallMethod("ZENROTOR/Functions.lua", "ZenrotorFunctions", "scene_remove_sub_theme", themeName);
	}

	public static T LuaGetPanelComp<T>(string strPanelCompObjName) where T : Component
	{
		// 舊方法: 因為取的是 LuaTable, 無法取得 C# 定義的 Component,
		// 所以用這種很不好的方式, 由 LuaPanelMgr 的 LuaTable 裡面直接拿 obj
		GameObject oPanelObj = LuaGetPanelObj(strPanelCompObjName);
		// Null means LuaPanelMgr has no panel under that name; a panel that has no T component
		// also yields null through GetComponent.
		if (oPanelObj == null)
			return null;
		return oPanelObj.GetComponent<T>();
	}

	public static string LuaGetGameNameById( uint game_id )
	{
		object[] rtn = HLUA.CallMethod("ZENROTOR/Functions.lua", "ZenrotorFunctions", "get_game_name_by_id", game_id);
		return ((string)rtn.AryObjtoT<string>(0));
	}

	public static uint LuaGetGameIdByName( string game_name )
	{
		object[] rtn = HLUA.CallMethod("ZENROTOR/Functions.lua", "ZenrotorFunctions", "get_game_id_by_name", game_name);
		return ((uint)rtn.AryObjtoT<uint>(0));
	}

	public static void LoadAllLuaDesign()
	{
        HLUA.CallMethod("ZENROTOR/managers/LuaDesignMgr.lua", "LuaDesignMgr", "load_all_design");
	}

	public static bool IsLuaDesignReady()
	{
        var rtn = HLUA.CallMethod("ZENROTOR/managers/LuaDesignMgr.lua", "LuaDesignMgr", "is_ready");
        // Unlike the other wrappers, this passes false as a second argument to AryObjtoT.
        return rtn.AryObjtoT<bool>(0, false);
	}
}
