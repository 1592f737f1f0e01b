/*
 * Hosts Lua-driven game content and tracks when it and its sub-scenes have finished loading. Awake
 * registers the scene's camera with the lock manager, names it and marks progress complete. Each
 * update re-checks readiness until loading is done; AddSubSceneAndPreload resets that state after
 * starting a sub-scene's preload. Sub-scene enable and disable, once loaded, and SetPanelActive
 * are forwarded to the Lua theme script named by a Lua query.
 */
using SolbeNix;
using UnityEngine;
using Game.Core.Scene;
using Game.Project;
using Game.Core.Common;
using Game.Utility;
using Game.Gui.Panel;
using Game.Core.Gui.Panel;
using Game.Project.Manager;

public class LuaCommScene : SceneBase
{
    [SerializeField]
    private Transform _centerAnchor;

    /// <summary>
    /// False until CheckReady sees full progress and no current sub-scene; cleared again whenever a
    /// sub-scene preload starts.
    /// </summary>
    private bool _loadingDone = false;
    
    protected override void OnSceneAwake()
    {
        SingletonBase<LockManager>.Instance.AddCameraByScene(this);

        SceneName = "LuaGamePlay";

        Progress = 1;
    }

    protected override void OnSceneStart()
    {

    }

    protected override void OnSceneUpdate()
    {
        if (!IsPreloadFinish())
        {
            CheckReady();
        }
    }

    protected override void OnSceneEnabled()
    {

    }

    protected override void OnSceneDisabled()
    {
    
    }

    protected override void OnSceneDestroy()
    {
        
    }

    protected override void OnSubSceneEnabled(string subSceneName)
    {
        // Events that arrive while this sub-scene is still preloading, or before overall loading
        // is done, are dropped rather than forwarded to Lua.
        if (!IsPreloadFinish(subSceneName))
        {
            return;
        }

        object[] ary_obj = HLUA.CallMethod("ZENROTOR/Functions.lua", "ZenrotorFunctions", "get_cur_scene_name", false, true);
        string scene_name = GlobalFunc.AryObjtoT<string>(ary_obj, 0, string.Empty);
        if (!string.IsNullOrEmpty(scene_name))
        {
            // The theme script is found by the returned name: name abc loads abc.lua from the
            // theme folder and calls OnSubThemeShow on table abc with the sub-scene name. An empty
            // name skips the call.
            HLUA.CallMethod(
                string.Format("ZENROTOR/theme/{0}.lua", scene_name),
                scene_name,
                "OnSubThemeShow",
                subSceneName
                );
        }
    }

    protected override void OnSubSceneDisabled(string subSceneName)
    {
        if (!IsPreloadFinish(subSceneName))
        {
            return;
        }

        object[] ary_obj = HLUA.CallMethod("ZENROTOR/Functions.lua", "ZenrotorFunctions", "get_cur_scene_name", false, true);
        string scene_name = GlobalFunc.AryObjtoT<string>(ary_obj, 0, string.Empty);
        if (!string.IsNullOrEmpty(scene_name))
        {
            HLUA.CallMethod(
                string.Format("ZENROTOR/theme/{0}.lua", scene_name),
                scene_name,
                "OnSubThemeHide",
                subSceneName
                );
        }
    }

    public void AddSubSceneAndPreload(string sceneName)
    {
        SceneBase scene = AddNewSubScene(sceneName);
        scene.Preload();
        _loadingDone = false;
    }

    public bool IsPreloadFinish(string subSceneName = "")
    {
        // GetSubScene's result is tested through UnityEngine.Object's bool conversion, so an
        // unknown or destroyed sub-scene counts as not preloading. With the default empty name,
        // only the overall flag is returned.
        if (subSceneName != string.Empty && GetSubScene(subSceneName) && GetSubScene(subSceneName).IsPreloading )
        {
            return false;
        }
        return _loadingDone;
    }

    public void SetPanelActive(bool active)
    {
        object[] ary_obj = HLUA.CallMethod("ZENROTOR/Functions.lua", "ZenrotorFunctions", "get_cur_scene_name");
        string scene_name = GlobalFunc.AryObjtoT<string>(ary_obj, 0, string.Empty);
        if (scene_name != null)
        {
            if (active)
            {
                HLUA.CallMethod(
                    string.Format("ZENROTOR/theme/{0}.lua", scene_name),
                    scene_name,
                    "Show"
                    );
            }
            else
            {
                HLUA.CallMethod(
                    string.Format("ZENROTOR/theme/{0}.lua", scene_name),
                    scene_name,
                    "Hide");
            }
        }
    }

    private void CheckReady()
    {
        // Ready only when Progress is exactly 1 and no sub-scene is current.
        _loadingDone = Progress == 1 && CurSubScene == null;
    }
}
