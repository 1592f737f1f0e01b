/*
 * A static facade through which Lua reaches C#. It offers fixed build flags, object-loading
 * helpers over HLUA and AssetsManager, and read-only shortcuts to the singleton managers. An asset
 * load started by Lua goes through LuaLoadAsset, and LuaLoadAssetComplete hands the result back to
 * the Lua callback that travelled with the request.
 */
using UnityEngine;
using TitanUtil;
using Game.Common;
using Game.Core.Asset;
using Game.Core.Util;
using Game.Core.Scene;
using Game.Core.Gui.Panel;
using Game.Core.Async;
using Game.Core.Form;
using Game.Core.Conf;
using Game.Project.Manager;
using Game.Conf.Setup;
using Game.Project.Player;
using Game.Project.Mj;
using Game.Core.Common;
using LuaInterface;
using System;
using Game.Project;
using Game.Project.Definition;
using Game.Conf;
using Game.Gui.Panel;
using Game.Scene;

public static class ZENROTOR
{
	private static bool mbIsUseLua = HLUA.IsLuaEnable;
	
	public static bool IsAssetBundleSplit {
        get { return true; } //成都麻将都会更新所有的bundle资源，所以强制开启AB_Split, 新的打包方式不研究AB_Split了
    }
    /// <summary>
    /// AB_Split and PLATFORM_LOBBY only return IsAssetBundleSplit and IsUsePlatformLobby, so
    /// changing either of those changes both names.
    /// </summary>
    public static bool AB_Split {
		 get { return IsAssetBundleSplit; }
	}

    public static bool IsUsePlatformLobby {
        get { return true; }
    }
    public static bool PLATFORM_LOBBY {
        get { return IsUsePlatformLobby; }
    }
	
	/// <summary>
	/// Returns false even when running inside the Unity editor.
	/// </summary>
	public static bool UNITY_EDITOR {
        get { return false; }
    }

	public static GameObject GetGameObject ( string strObjName )
	{
		return HLUA.GetObject<GameObject>( strObjName );
	}
	
	public static GameObject GetGameObject(string strObjName, GameObject oParent,
	                                       UnityEngine.Object oAliveBase = null, string strResourcesPath = null,
	                                       string strEditorPath = null)
	{
		return HLUA.GetObject<GameObject>( strObjName, oParent, oAliveBase, strResourcesPath, strEditorPath );
	}
	
	public static GameObject GetZenrotorProjObj(string strObjName, GameObject oParent, string strEditorPath = null)
	{
		const string C_ProjClientDir = "Assets/Game/";
		
		// Prefixes the editor path with Assets/Game/. Null or empty becomes "Assets/Game/",
		// "Prefabs/" becomes "Assets/Game/Prefabs/", and a path that already contains that folder,
		// even in the middle, is kept as is.
		if( string.IsNullOrEmpty( strEditorPath ) )
			strEditorPath = C_ProjClientDir;
		else if( !strEditorPath.Contains( C_ProjClientDir ) )
			strEditorPath = C_ProjClientDir + strEditorPath;
		
		return HLUA.GetObject<GameObject>( strObjName, oParent, null, null, strEditorPath );
	}
	
	public static void LuaLoadGameObj(string strObjName, string strUrlSubDirName,
		GameObject oParent, string strResourcesPath, string strEditorPath, LuaFunction fLuaFun, params object[] args)
	{
        HLUA.LoadObj_Lua<GameObject>(strObjName, strUrlSubDirName, oParent, strResourcesPath, strEditorPath, fLuaFun, args);
	}
	
    public static void LuaLoadAsset(string path, string fileName, string typeStr, string fileExtension, LuaInterface.LuaFunction cb)
    {
        try
        {
            // Type.GetType returns null for an unknown name, so a load can still go ahead on the
            // file extension alone; the error is logged only when neither a type nor an extension
            // is given.
            Type objType = Type.GetType(typeStr);
            if (objType != null || fileExtension != string.Empty)
            {
                AssetUri uri = new AssetUri(path, fileName, objType, fileExtension);
                // The Lua callback travels as the extra argument and comes back as args[0] in
                // LuaLoadAssetComplete.
                SingletonBase<AssetsManager>.Instance.GetObject(uri, new AssetsManager.CbGetObjectOrGetFile(LuaLoadAssetComplete), cb);
            }
            else
            {
                Log.Error("type error: {0} isn't exists", typeStr);
            }
        }
        catch (Exception e)
        {
            // Exceptions are logged and swallowed, and the Lua callback is then never called.
            Log.Error("{0}", e);
        }
    }

    public static void LuaLoadAssetComplete(AssetData assetData, AssetException assetException, params object[] args)
    {
        LuaInterface.LuaFunction cb = args[0] as LuaInterface.LuaFunction;
        // The callback gets (true, asset) on success and (false) on an exception; if both
        // assetData and assetException are null, it is not called at all.
        if (assetData != null)
        {
            cb.Call(new object[] { true, assetData.Asset });
        }
        else if (assetException != null)
        {
            Log.Error("{0}", assetException);
            cb.Call(new object[] { false });
        }
    }

    public static string LuaGetCurLuaSubThemeInCsScene()
    {
        return SubSceneLua.GetLuaThemeName();
    }
	
	// alias for Lua Access CS
	public static GameTime GameTime { get { return GameTime.instance; } }
    /// <summary>
    /// Each shortcut reads Instance on every access and caches nothing, so it returns whatever
    /// instance exists at that moment.
    /// </summary>
    public static AssetsManager AssetMgr { get { return AssetsManager.Instance; } }
    public static AssetsAgent AssetAgent { get { return AssetsAgent.Instance; } }
    public static GameRuntime Runtime { get { return GameRuntime.Instance; } }
    public static SceneManager SceneMgr { get { return SceneManager.Instance; } }
    public static LockManager LockMgr { get { return LockManager.Instance; } }
    public static LoginManager LoginMgr { get { return LoginManager.Instance; } }
    public static ConfigManager ConfigMgr { get { return ConfigManager.Instance; } }
    public static ConfigSetupAgent ConfSetup { get { return ConfigSetupAgent.Instance; } }
    public static TracePointer TracPtr { get { return TracePointer.Instance; } }
    public static PanelManager PanelMgr { get { return PanelManager.Instance; } }
    public static AsyncOpManager AsyncOpMgr { get { return AsyncOpManager.Instance; } }
    public static BillingManager BillingMgr { get { return BillingManager.Instance; } }
    public static DesignTableManager DesignTabMgr { get { return DesignTableManager.Instance; } }
    public static ABDownloadManager ABDnlMgr { get { return ABDownloadManager.Instance; } }
    public static PlayerData PlayerData { get { return PlayerData.Instance; } }
    public static MarqueeManager MarqueeMgr { get { return MarqueeManager.Instance; } }
    public static DepositManager DepositMgr { get { return DepositManager.Instance; } }
    public static ChatManager ChatMgr { get { return ChatManager.Instance; } }
    public static CertificateManager CertificateMgr { get { return CertificateManager.Instance; } }
    /// <summary>
    /// Throws InvalidCastException if the registered IPlatfomGameData instance is not an MjData.
    /// </summary>
    public static MjData MjData { get { return (MjData)SingletonBase<IPlatfomGameData>.Instance; } }
    public static BoardManager BoardMgr { get { return BoardManager.Instance; } }
    public static SceneGlobal GlobalSceneInst { get { return SceneGlobal.Instance; } }
	/// <summary>
	/// Both go through SceneGlobal.Instance, so they throw if that instance is null.
	/// </summary>
	public static PanelLoadingBar LoadingBar { get { return GlobalSceneInst.PanelLoadingBar; } }
    public static PanelLoading Transition { get { return GlobalSceneInst.Loading; } }
    public static LuckyDeposit LuckyDeposit { get { return LuckyDeposit.Instance; } }
    public static DefineValue DefineValue { get { return DefineValue.Instance; } }

    public static SceneGameGlobalBase GameGlobal(string type_string)
    {
        // With throwOnError set to true, an unknown type name throws rather than returning null; a
        // name without an assembly qualifier is searched only in the calling assembly and the core
        // library.
        var type = System.Type.GetType(type_string, true);
        if (null == type)
            return null;
        // The component is looked up on the GameObject of SceneGameGlobalBase.Instance. A missing
        // component gives null, and a found one that isn't a SceneGameGlobalBase throws
        // InvalidCastException.
        return (SceneGameGlobalBase)SceneGameGlobalBase.Instance.GetComponent(type);
    }

    //需要使用代码状态来保证LUA代码和CS代码的兼容关系
    public static bool RunLua
    {
        get
        {
            return true;
        }
        set
        {
            mbIsUseLua = value;
        }
    }
}
