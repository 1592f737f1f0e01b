/*
 * Manages a two-level scene tree. A Main scene collects the Sub scene components beneath it in
 * Awake, indexes them by name and by type in Start, and tracks which one is current. Each Sub
 * scene finds its nearest Main ancestor and reports enable, disable, done and switched events back
 * to it. A switch request may be rerouted to the lua sub-scene, or queued while the target is
 * still preloading or while a current sub-scene is open; Update dequeues one entry per frame while
 * curSubScene is null. The name and type dictionaries store positions in _subScenes, so every
 * removal must shift them through ShiftSubSceneIdx.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using Game.Core.Common;
using Game.Core.Gui.Interface;
using System.Linq;
using Game.Scene;
using Game.Utility;
using Game.Core.Extension;
using Game.Core.Util;
using TitanUtil;

namespace Game.Core.Scene
{
    /// <summary>
    /// Subclasses supply the six abstract On* hooks and may override the virtual ones; the Unity
    /// lifecycle methods below wrap each hook in try/catch and log exceptions through DebugTracer
    /// instead of rethrowing them.
    /// </summary>
    abstract public class SceneBase : MonoBehaviour
    {
//         		-----------------------子场景关系成员数据成员------------------------------
        [SerializeField]
        SceneType _type = SceneType.Sub;
        /// <summary>
        /// Sub-scene currently shown by a Main scene; SubSceneDisabled clears it whenever that
        /// sub-scene is deactivated by any path, which is what lets Update start the next queued
        /// switch.
        /// </summary>
        protected SceneBase curSubScene = null;
        
//         		 -----------------------父场景关系成员数据成员------------------------------
        List<SceneBase> _subScenes = null;
        /// <summary>
        /// Main ancestor of a Sub scene; a value set in the inspector is kept, otherwise
        /// FindAndSetParent fills it in Awake, and a Main scene forces it back to null.
        /// </summary>
        [SerializeField]
        private SceneBase _sceneParent = null;

//         		 -----------------------查找场景列表可能用到----------------------
        Dictionary<string, int> _name2SubSceneIdx = null;
        /// <summary>
        /// Like _name2SubSceneIdx, holds positions in _subScenes; Start keeps only the first index
        /// when two sub-scenes share a name or a type, and both maps exist only on Main scenes.
        /// </summary>
        Dictionary<Type, int> _type2SubSceneIdx = null;
        /// <summary>
        /// Names as originally requested, before any lua rerouting, waiting for a preload to finish
        /// or for the current sub-scene to close; created only for Main scenes.
        /// </summary>
        Queue<string> _subSceneShowQueue = null;
//         		 -------------------------需要同时继承的只读属性和数据成员--------------------------- 
        

        float _progress = 0f;
        /// <summary>
        /// Awake resets this before the hooks run, so a Sub scene must set SceneName in
        /// OnPreAwakeDo or OnSceneAwake, while a Main scene always gets the active Unity scene
        /// name.
        /// </summary>
        string _sceneName = string.Empty;

//        		 调度状管理
        bool _subSceneSwitching = false;
        bool _done = false;
        bool _ready = false;		// 必需在start中自动触发设到true
		bool _isPreloading = false;


        /// <summary>
        /// Recorded by SetArgsFromLastScene and read by SwitchToLastMainScene.
        /// </summary>
        private string _lastSceneName = string.Empty;

        /// <summary>
        /// Name that SwitchSubScene looks up in place of the requested one when the lua theme
        /// lookup returns a non-empty theme name.
        /// </summary>
        public static readonly string LuaCommandSubSceneName = "lua";
        

        #region Super Class Property
        public string SceneName
        {
            get
            {
                return _sceneName;
            }
            protected set
            {
                _sceneName = value;
            }
        }

        /// <summary>
        /// Reads true when explicitly set, or when Start has finished but the object is inactive in
        /// the hierarchy, so a hidden ready scene counts as done.
        /// </summary>
        public bool IsDone
        {
            get
            {
                return (_ready && this.gameObject.activeInHierarchy == false) || _done;
            }
            protected set
            {
                // Only real changes are processed, so setting true twice in a row notifies the
                // parent once.
                if (_done != value)
                {
                    // Setting true on an inactive object is ignored and leaves _done unchanged.
                    if (value
                        && !IsActive)
                    {
                        return;
                    }
                    _done = value;
                    // Each false-to-true change on a Sub scene is reported to the Main parent
                    // through SubSceneIsDone, which forwards it to OnSubSceneIsDone.
                    if (_done && SceneType == SceneType.Sub)
                    {
                        this.Parent.SubSceneIsDone(this.SceneName);
                    }
                }
            }
        }

        /// <summary>
        /// Starts false and changes only through the IsPreloading setter; SwitchSubScene queues
        /// requests for a sub-scene while this is false, so a sub-scene must set IsPreloading back
        /// to false before it can be shown.
        /// </summary>
        public bool IsPreloadDone { get; private set; }

        public bool IsReady
        {
            get
            {
                return _ready;
            }
            protected set
            {
                _ready = value;
            }
        }
        public bool IsPreloading
        {
            get
            {
                return _isPreloading;
            }
            protected set
            {
                _isPreloading = value;
                // Kept as the inverse of IsPreloading on every assignment.
                IsPreloadDone = !_isPreloading;
            }
        }

        public bool IsUnloaded { get; protected set; }

        /// <summary>
        /// Reading on a Sub scene always gives false; on a Main scene SwitchSubScene sets it and
        /// SubSceneSwitched clears it.
        /// </summary>
        public bool IsSubSwitching
        {
            get
            {
                if (_type == SceneType.Sub)
                {
                    return false;
                }
                return _subSceneSwitching;
            }
            set
            {
                _subSceneSwitching = value;
            }
        }
        public bool IsActive
        {
            get
            {
                return gameObject.activeInHierarchy;
            }
        }
        public SceneType SceneType
        {
            get
            {
                return _type;
            }
            protected set
            {
                _type = value;
            }
        }
        /// <summary>
        /// A Main scene averages its own progress with every Sub scene that is preloading or
        /// active; a Sub scene returns only its own value.
        /// </summary>
        public float Progress
        {
            get
            {
                if (SceneType == SceneType.Main)
                {
                    int totalCount = 0;
                    float progress = _progress;
                    for (int i = 0; i < _subScenes.Count; ++i)
                    {
                        SceneBase scene = _subScenes[i];
                        if (scene.SceneType == SceneType.Sub
                            && (scene.IsPreloading || scene.IsActive))
                        {
                            progress += scene.Progress;
                            ++totalCount;
                        }
                    }
                    // The +1 counts the Main scene's own share; e.g. own 0.5 with two active subs
                    // at 1.0 and 0.0 gives (0.5 + 1.0 + 0.0) / 3 = 0.5, and with no counted subs
                    // it is just the own value.
                    return Mathf.Clamp(progress / (totalCount + 1), 0f, 1f);
                }
                else
                {
                    return _progress;
                }
            }
            set
            {
                // Values outside the range are clamped, e.g. 1.3 is stored as 1 and -0.2 as 0.
                _progress = Mathf.Clamp(value, 0f, 1f);
            }
        }

        protected SceneBase Parent
        {
            get
            {
                return _sceneParent;
            }
        }
        /// <summary>
        /// 查看场景是否有当前子场景，只有主场景包含此方法
        /// </summary>
        public SceneBase CurSubScene
        {
            get
            {
                if(this.SceneType == SceneType.Main)
                {
                    return curSubScene;
                }
                Log.Warn("Scene({0}) isn't a main scene", SceneName);
                return null;
            }
        }
        #endregion

        #region Super Class Function

        /// <summary>
        /// When the object is already active and active is requested, OnEnable is called directly
        /// so the enable steps (IsDone reset, parent notification, OnSceneEnabled) run again
        /// without toggling the GameObject.
        /// </summary>
        public void SetActive(bool active)
        {
            // 在一些场合，有些子场景需要以休眠方式进行预加载，好比ui界面下的shader，这里可以利用这一点
            if (active != gameObject.activeInHierarchy)
            {
                gameObject.SetActive(active);
            }
            else if (active && gameObject.activeInHierarchy)
            {
                OnEnable();
            }
        }
		/// <summary>
		/// A Main scene unloads unused assets once the switch is complete; a Sub scene forwards to
		/// its parent, which clears IsSubSwitching and calls OnSubSceneSwitched.
		/// </summary>
		public void SceneSwitched()
		{
			OnSceneSwitched ();
            if ( _type == SceneType.Main )
            {
                Game.Core.Common.SingletonBase<Game.Core.Asset.AssetsManager>.Instance.UnloadUnusedAssets(false);
            }
			else
			{
				Parent.SubSceneSwitched(SceneName);
			}
        }

        /// <summary>
        /// Resolves the type through Type.GetType and returns null if that fails; an existing
        /// component of the type anywhere below this object, inactive ones included, is returned as
        /// is without being registered again.
        /// </summary>
        public SceneBase AddNewSubScene(string scene)
        {
            System.Type tsp_type = System.Type.GetType(scene);
            if (tsp_type == null)
            {
                return null;
            }

            var tsp_preScene = GetComponentInChildren(tsp_type, true);
            if (tsp_preScene != null)
            {
                return tsp_preScene as SceneBase;
            }

            var tsp_subSceneObj = new GameObject("new scene");
            // The child is parented before the component is added, because AddComponent on the new
            // (active) GameObject runs the component's Awake at once, and its FindAndSetParent
            // needs this transform as an ancestor.
            tsp_subSceneObj.transform.parent = this.transform;

            // 根据不同的类型，添加不同类型的子场景
            var tsp_subScene = tsp_subSceneObj.GetComponent(tsp_type) as SceneBase;
            if (tsp_subScene == null)
            {
                tsp_subScene = tsp_subSceneObj.AddComponent(tsp_type) as SceneBase;
            }
            tsp_subScene.SceneType = SceneType.Sub;
            // SceneName is read after AddComponent, so it is whatever the new component's Awake
            // hooks assigned.
            tsp_subSceneObj.name = string.Format("SubScene{0}", tsp_subScene.SceneName);
            tsp_subScene.gameObject.layer = this.gameObject.layer;

            _subScenes.Add(tsp_subScene);
            // Right after Add this is the last index, Count - 1.
            int tsp_newSceneIdx = _subScenes.IndexOf(tsp_subScene);
            // Dictionary.Add throws if the name or the type is already registered, so a second
            // sub-scene with the same name or type cannot be added through here.
            _name2SubSceneIdx.Add(tsp_subScene.SceneName, tsp_newSceneIdx);
            _type2SubSceneIdx.Add(tsp_subScene.GetType(), tsp_newSceneIdx);

            return tsp_subScene;
        }

        public T AddNewSubScene<T>() where T : SceneBase
        {
            // Unlike the string overload, the existing-instance check goes through the type
            // dictionary, so only sub-scenes already registered by type are found and reused.
            var tsp_preScene = this.GetSubScene<T>();
            if (tsp_preScene != null)
            {
                return tsp_preScene;
            }

            var tsp_subSceneObj = new GameObject("new scene");
            tsp_subSceneObj.transform.parent = this.transform;

            var tsp_subScene = tsp_subSceneObj.GetAddComponent<T>();
            tsp_subScene.SceneType = SceneType.Sub;
            tsp_subSceneObj.name = string.Format("SubScene{0}", tsp_subScene.SceneName);
            tsp_subScene.gameObject.layer = this.gameObject.layer;

            _subScenes.Add(tsp_subScene);
            int tsp_newSceneIdx = _subScenes.IndexOf(tsp_subScene);
            _name2SubSceneIdx.Add(tsp_subScene.SceneName, tsp_newSceneIdx);
            _type2SubSceneIdx.Add(tsp_subScene.GetType(), tsp_newSceneIdx);

            return tsp_subScene;
        }

//         根据名称和类型进行子场景查找，子场景的类型可以一样的
        public SceneBase GetSubScene(string sceneName)
        {
            if (_type != SceneType.Main)
            {
                return null;
            }
            if (_name2SubSceneIdx == null
                || !_name2SubSceneIdx.ContainsKey(sceneName))
            {
                return null;
            }
            int subsceneIdx = _name2SubSceneIdx[sceneName];
            return GetSubScene(subsceneIdx);
        }

        /// <summary>
        /// Keys are each component's exact runtime type, so asking for a base type does not find a
        /// registered subclass.
        /// </summary>
        public T GetSubScene<T>() where T : SceneBase
        {
            if (_type != SceneType.Main)
            {
                return null;
            }
            System.Type type = typeof(T);
            if (_type2SubSceneIdx == null
                || !_type2SubSceneIdx.ContainsKey(type))
            {
                return null;
            }
            int subsceneIdx = _type2SubSceneIdx[type];
            return GetSubScene(subsceneIdx) as T;
        }

        public SceneBase GetSubScene(int idx)
        {
            if (_type != SceneType.Main)
            {
                return null;
            }
            // Any index at or past Count returns null.
            if (_subScenes.Count > idx)
            {
                return _subScenes[idx];
            }
            return null;
        }
		/// <summary>
		/// Marks the scene as preloading, which also makes IsPreloadDone false, before running the
		/// subclass hook.
		/// </summary>
		public void Preload()
		{
			IsPreloading = true;
            OnScenePreload();
        }

        /// <summary>
        /// IsUnloaded is set after the hook and cleared again the next time the scene is enabled.
        /// </summary>
        public void Unload()
        {
            OnSceneUnload();
            IsUnloaded = true;
        }

        public void SubSceneEnabled(string subSceneName)
        {
            if (this.SceneType != SceneType.Main)
            {
                return;
            }
            OnSubSceneEnabled(subSceneName);
        }

        /// <summary>
        /// Clearing curSubScene here is what frees the switch queue in Update after the current
        /// sub-scene is hidden.
        /// </summary>
        public void SubSceneDisabled(string subSceneName)
        {
            if (this.SceneType != SceneType.Main)
            {
                return;
            }
            SceneBase subScene = GetSubScene(subSceneName);
			if (curSubScene == subScene)
            {
                curSubScene = null;
            }
            OnSubSceneDisabled(subSceneName);
        }

        public void SubSceneSwitched(string subSceneName)
        {
            if (this.SceneType != SceneType.Main)
            {
                return;
            }
            // Ends the switch begun in SwitchSubScene; called through a sub-scene's SceneSwitched
            // once the switch has finished.
            IsSubSwitching = false;
            OnSubSceneSwitched(subSceneName);
        }

        public void SubSceneIsDone(string subSceneName)
        {
            if (this.SceneType != SceneType.Main)
            {
                return;
            }
            // 回调具体的场景，由各个具体的场景来处理子场景的加载完成之后做相关的处理
            OnSubSceneIsDone(subSceneName);
        }

        /// <summary>
        /// Ignored on Sub scenes; the stored name becomes the target of SwitchToLastMainScene.
        /// </summary>
        public void SetArgsFromLastScene(string lastSceneName, object[] args)
        {
            if (this.SceneType != SceneType.Main)
            {
                return;
            }
            _lastSceneName = lastSceneName;
            OnSceneTakeArgsFromLastScene(args);
        }
        #endregion
        #region Virtual Class Function
        abstract protected void OnSceneAwake();
        abstract protected void OnSceneStart();
        abstract protected void OnSceneUpdate();
        abstract protected void OnSceneEnabled();
        abstract protected void OnSceneDisabled();
        abstract protected void OnSceneDestroy();

        /// <summary>
        /// Runs in Awake after state is reset but before SceneType is read, so a subclass can still
        /// change SceneType here; a SceneName set here survives only on a Sub scene.
        /// </summary>
        virtual protected void OnPreAwakeDo()
        {
        }

        virtual protected void OnSceneUnload()
        {
        }
        virtual protected void OnScenePreload()
        {
        }

        virtual protected void OnSceneSwitched()
        {
        }

        virtual protected void OnSceneTakeArgsFromLastScene(object[] args)
        {
        }

        virtual protected void OnSubSceneEnabled(string subSceneName)
        {
        }
        virtual protected void OnSubSceneDisabled(string subSceneName)
        {
        }
        virtual protected void OnSubSceneIsDone(string subSceneName)
        {
        }
        virtual protected void OnSubSceneSwitched(string subSceneName)
        {
        }
        //不提供继承类使用
        virtual protected IEnumerator DoSwitchSubScene(string subSceneName, ILoadingBehavior loadingBehavior)
        {
            // Waits frame by frame while the loading panel flies in, so the sub-scene change
            // happens behind it.
            loadingBehavior.DoFlyIn();
            while (loadingBehavior.WaitFlyedIn())
            {
                yield return null;
            }
            SceneBase subScene = GetSubScene(subSceneName);

            // The current sub-scene is changed before the new one is activated, so the previous
            // one is hidden first.
            ChangeCurSubScene(subSceneName);
            subScene.SetActive(true);
            // The bar follows the sub-scene's Progress only while SceneManager reports no loading
            // in progress.
            while (!loadingBehavior.RunDone())
            {
                if (!Core.Common.SingletonBase<SceneManager>.Instance.isLoading)
                {
                    loadingBehavior.UpdateProgressBar(subScene.Progress);
                }
                yield return null;
            }

            loadingBehavior.DoFlyOut();
            while (loadingBehavior.WaitFlyedOut())
            {
                yield return null;
            }
			// Signalled only after the fly-out ends, which is when the parent clears
			// IsSubSwitching.
			subScene.SceneSwitched ();
        }
        #endregion

        #region 子场景,但只在主场景中实现
        public void CheckQueueAndSwitchSubScene(string subSceneName, bool waitPrevious)
        {
            if (this.SceneType != SceneType.Main)
            {
                Log.Warn("This scene({0}) type is not main.", SceneName);
                return;
            }
            // With waitPrevious and a sub-scene open, the name is queued, and Update switches to
            // it once the current one is closed or disabled; otherwise it switches at once without
            // a loading panel.
            if (waitPrevious && curSubScene != null)
            {
                _subSceneShowQueue.Enqueue(subSceneName);
            }
            else
            {
                SwitchSubScene(subSceneName, false);
            }
        }
		public void CloseCurSubScene()
		{
			if (this.SceneType != SceneType.Main)
			{
				Log.Warn("This scene({0}) type is not main.", SceneName);
				return;
			}
			if(CurSubScene != null)
			{
				CloseSubScene(CurSubScene);
			}
		}
		public void SwitchToLastMainScene(bool bShowLoading, params object[] args)
		{
			if (this.SceneType != SceneType.Main)
			{
				Log.Warn("This scene({0}) type is not main.", SceneName);
				return;
			}
			Log.Debug("SceneName({0}), _lastSceneName({1})" ,SceneName,_lastSceneName);
			// Does nothing when the recorded last scene is this same scene.
			if (SceneName != _lastSceneName)
			{
				Core.Common.SingletonBase<SceneManager>.Instance.SwitchScene(_lastSceneName, bShowLoading, args);
			}
		}
		//不提供继承类使用
		protected void SwitchSubScene(string subSceneName, bool showLoading)
        {
            if (this.SceneType != SceneType.Main)
            {
                Log.Warn("This scene({0}) type is not main.", SceneName);
                return;
            }
            
            // The original name is kept so a queued request repeats the lua lookup when Update
            // retries it.
            string requestedSubSceneName = subSceneName;
            bool bIsLuaTheme = false;
            string lua_theme_name = string.Empty;
            if (ZENROTOR.RunLua)
            {
                 object[] returns = HLUA.CallMethod("ZENROTOR/consts/CsSceneOwnLuaThemeDefine.lua", "CsSceneOwnLuaThemeDefine", 
                                                   "contain", new object[] { SceneName, subSceneName });
                lua_theme_name = GlobalFunc.AryObjtoT<string>(returns, 0, string.Empty);
                // A non-empty theme name reroutes the request to the sub-scene registered as
                // LuaCommandSubSceneName, and the theme is later passed to SubSceneLua.
                if (lua_theme_name != string.Empty)
                {
                    subSceneName = LuaCommandSubSceneName;
                    bIsLuaTheme = true;
                }
            }
            
            SceneBase subScene = GetSubScene(subSceneName);
            // 如果子场景不存在，则返回
            if (subScene == null)
            {
                return;
            }
            // 如果子场景没有预加载完成，则把该请求放入队列中
            if (!subScene.IsPreloadDone)
            {
                Log.Debug("{0} is preloading", subScene.SceneName);
                // Update retries this entry each frame while no sub-scene is current; if the
                // target is still preloading, the retry queues it again, so it cycles until the
                // preload finishes.
                _subSceneShowQueue.Enqueue(requestedSubSceneName);
                return;
            }
			// Stays true until the target's SceneSwitched reaches SubSceneSwitched.
			IsSubSwitching = true;
            if (subScene == null)
            {
                Log.Warn("This main scene({0}) doesn't has sub scene({1}).", SceneName, subSceneName);
                return;
            }
            // 如果需要显示loading界面，这个接口会播动画
            if (showLoading)
            {
                // The theme name is set before the loading switch starts, since the coroutine
                // activates the lua sub-scene some frames later.
                if(bIsLuaTheme)
                {
                    SubSceneLua.SetLuaThemeName(lua_theme_name);
                }
                SwitchSubSceneAndShowLoading(subSceneName, Core.Common.SingletonBase<SceneGlobal>.Instance.ShowTransitionsPanel());
            }
            // 否则直接切换
            else
            {
                // Direct path: hide the previous sub-scene, set the theme, activate, then signal
                // the switch in the same call.
                ChangeCurSubScene(subSceneName);
                if(bIsLuaTheme)
                {
                    SubSceneLua.SetLuaThemeName(lua_theme_name);
                }
                subScene.SetActive(true);
				subScene.SceneSwitched ();
            }
        }
        //不提供继承类使用
        protected void SwitchSubSceneAndShowLoading(string subSceneName, ILoadingBehavior loadingBehavior, bool gloablEffect = true)
        {
            // Without a loading behavior the switch falls back to the direct path.
            if (loadingBehavior == null)
            {
                SwitchSubScene(subSceneName, false);
                return;
            }
            // While SceneManager is loading and has a panel, that panel replaces the given one, so
            // one panel covers the whole transition.
            if (gloablEffect
                && Core.Common.SingletonBase<SceneManager>.Instance.isLoading
                && Core.Common.SingletonBase<SceneManager>.Instance.CurLoadingPanel != null)
            {
                loadingBehavior = Core.Common.SingletonBase<SceneManager>.Instance.CurLoadingPanel;
            }
            StartCoroutine(DoSwitchSubScene(subSceneName, loadingBehavior));
        }
        //不提供继承类使用
        protected void CloseSubScene(string subSceneName)
        {
            SceneBase subScene = GetSubScene(subSceneName);
            // 如果子场景不存在，则返回
            if (subScene == null)
            {
                return;
            }

            if (subScene.IsActive)
            {
                if (curSubScene == subScene)
                {
                    curSubScene.SetActive(false);
                    curSubScene = null;
                }
                else
                {
                    subScene.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Only the current sub-scene is closed; passing any other sub-scene does nothing.
        /// </summary>
        protected void CloseSubScene(SceneBase subScene)
        {
            if (subScene == null)
            {
                return;
            }
            if (curSubScene == subScene)
            {
                curSubScene.SetActive(false);
                // Turning it off already cleared curSubScene (SubSceneDisabled), and what that
                // showed may have opened the next sub-scene, which stays current.
                if (curSubScene == subScene)
                {
                    curSubScene = null;
                }
            }
        }

        /// <summary>
        /// For the scene named LuaGamePlay, the lua side is told to close its sub-scene first; an
        /// unknown name leaves curSubScene null.
        /// </summary>
        protected void ChangeCurSubScene(string subSceneName)
        {
            SceneBase subScene = GetSubScene(subSceneName);
            if (SceneName == "LuaGamePlay")
            {
                HLUA.CallMethod("ZENROTOR/Functions.lua", "ZenrotorFunctions", "close_sub_scene", true);
            }
            
            if (curSubScene != null && curSubScene != subScene)
            {
                // Deactivating the previous sub-scene runs its OnDisable, which already sets
                // curSubScene to null through SubSceneDisabled, so the comparison below still
                // succeeds and assigns the new one.
                curSubScene.SetActive(false);
            }
            if (curSubScene != subScene)
            {
                curSubScene = subScene;
            }
        }

        protected void DestroyAllSubScene()
        {
            if (_type != SceneType.Main)
            {
                return;
            }
            // Walks backwards because each DestroySubScene call removes its entry from _subScenes.
            for (int i = _subScenes.Count - 1; i >= 0; --i)
            {
                DestroySubScene(_subScenes[i]);
            }
        }

        /// <summary>
        /// The entry is looked up before the maps and the list are changed, because its index
        /// decides which remaining indexes are shifted.
        /// </summary>
        protected void DestroySubScene(string sceneName)
        {
            if (_type != SceneType.Main)
            {
                return;
            }
            if (!_name2SubSceneIdx.ContainsKey(sceneName))
            {
                return;
            }
            int subsceneIdx = _name2SubSceneIdx[sceneName];
            SceneBase subScene = GetSubScene(subsceneIdx);
            _name2SubSceneIdx.Remove(sceneName);
            _type2SubSceneIdx.Remove(subScene.GetType());
            _subScenes.Remove(subScene);
            ShiftSubSceneIdx(subsceneIdx);
            // Object.Destroy on a component removes only the component; the sub-scene's GameObject
            // stays.
            UnityEngine.Object.Destroy(subScene);
        }
        
        protected void DestroySubScene(SceneBase scene)
        {
            if (_type != SceneType.Main)
            {
                return;
            }
            // Only sub-scenes registered by type are removed; others return without changes.
            if (!_type2SubSceneIdx.ContainsKey(scene.GetType()))
            {
                return;
            }
            _name2SubSceneIdx.Remove(scene.SceneName);
            _type2SubSceneIdx.Remove(scene.GetType());
            // The index must be taken before Remove, since afterwards IndexOf returns -1 and
            // ShiftSubSceneIdx would skip the shift.
            int removedIdx = _subScenes.IndexOf(scene);
            _subScenes.Remove(scene);
            ShiftSubSceneIdx(removedIdx);
            UnityEngine.Object.Destroy(scene);
        }

        /// <summary>
        /// Decrements every stored index above the removed one; e.g. removing index 1 from [A, B,
        /// C] turns C's index from 2 to 1 and leaves A at 0.
        /// </summary>
        private void ShiftSubSceneIdx(int removedIdx)
        {
            if (removedIdx < 0)
            {
                return;
            }
            // Iterates over a copied key list so the dictionary can be written inside the loop.
            foreach (var key in _name2SubSceneIdx.Keys.ToList())
            {
                if (_name2SubSceneIdx[key] > removedIdx)
                {
                    _name2SubSceneIdx[key] = _name2SubSceneIdx[key] - 1;
                }
            }
            foreach (var key in _type2SubSceneIdx.Keys.ToList())
            {
                if (_type2SubSceneIdx[key] > removedIdx)
                {
                    _type2SubSceneIdx[key] = _type2SubSceneIdx[key] - 1;
                }
            }
        }
        #endregion

        void Awake()
        {
            try
            {
                // Touched before anything else in Awake, ahead of any scene setup.
                Core.Common.SingletonBase<GameRuntime>.Touch();
                _progress = 0;
                _sceneName = string.Empty;
                _subScenes = new List<SceneBase>();
                _subSceneSwitching = false;
                OnPreAwakeDo();
                // 主场景注册，构建子场景列表，子场景预加载
                if (SceneType == SceneType.Main)
                {
                    //声明主场景名字,这里和预加载的主场景名字做严格匹配,暂时无法解决名称不一致问题
                    _sceneName = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

                    // 注册主场景
                    Core.Common.SingletonBase<SceneManager>.Instance.RegisterCurScene(this);
                    if (_sceneParent != null)
                    {
                        _sceneParent = null;
                    }

                    // 子场景构建
                    SceneBase sceneComp;
                    // Passing true includes inactive children, so sub-scenes that start hidden are
                    // still listed; the name and type indexes are built later, in Start.
                    SceneBase[] childScenes = this.gameObject.GetComponentsInChildren<SceneBase>(true);
                    for (int i = 0; i < childScenes.Length; ++i)
                    {
                        sceneComp = childScenes[i];
                        if (sceneComp.SceneType != SceneType.Main
                            && !_subScenes.Contains(sceneComp))
                        {
                            _subScenes.Add(sceneComp);
                        }
                    }

                    _name2SubSceneIdx = new Dictionary<string, int>();
                    _type2SubSceneIdx = new Dictionary<Type, int>();
                    _subSceneShowQueue = new Queue<string>();
                    // The lua sub-scene is registered immediately through AddNewSubScene and
                    // starts preloading; Start's ContainsKey checks then skip its existing
                    // entries.
                    if (ZENROTOR.RunLua)
                    {
                        SubSceneLua tsp_luaTheme = (SubSceneLua)AddNewSubScene("Game.Scene.SubSceneLua");
                        tsp_luaTheme.Preload();
                    }

                    OnSceneAwake();
                }
                // 子场景注册，添加到主场景子场景列表
                else
                {
                    // 主场景指向
                    if (_sceneParent == null)
                    {
                        FindAndSetParent();
                    }
                    OnSceneAwake();

                    // Checked after OnSceneAwake, the last hook that can set the name before the
                    // parent indexes it.
                    if (_sceneName.Equals(string.Empty))
                    {
                        DebugTracer.Error(DebugTracer.KEY_ERROR, "This sub scene need name.");
                    }
                }
            }
            catch (System.Exception e)
            {
                string STACKTRACE = string.Format("{0}\nstack= {1}", e.Message, e.StackTrace);
                DebugTracer.Error(DebugTracer.KEY_ERROR, STACKTRACE);
            }
        }

        void OnDestroy()
        {
            try
            {
                // During shutdown the maps are not cleared and OnSceneDestroy is not called.
                if (!GameRuntime.IsShuttingDown)
                {
                    if(_name2SubSceneIdx != null)
                    {
                        _name2SubSceneIdx.Clear();
                    }
                    
                    if(_type2SubSceneIdx != null)
                    {
                        _type2SubSceneIdx.Clear();
                    }
                    OnSceneDestroy();
                }
            }
            catch (System.Exception e)
            {
                string STACKTRACE = string.Format("{0}\nstack= {1}", e.Message, e.StackTrace); 
                DebugTracer.Error(DebugTracer.KEY_ERROR, STACKTRACE);
            }
        }

        void Start()
        {
            try
            {
                SceneBase script;
                // On a Sub scene _subScenes is empty, so the null dictionaries are never touched;
                // on a Main scene each entry's position becomes its index.
                for (int i = 0; i < _subScenes.Count; ++i)
                {
                    script = _subScenes[i];
                    if (!_name2SubSceneIdx.ContainsKey(script.SceneName))
                    {
                        _name2SubSceneIdx.Add(script.SceneName, i);
                    }
                    // 只判断类型，子场景的类型可能有相同的，该功能慎用
                    System.Type type = script.GetType();
                    if (!_type2SubSceneIdx.ContainsKey(type))
                    {
                        _type2SubSceneIdx.Add(type, i);
                    }
                }
                OnSceneStart();
                // Set only after OnSceneStart returns; if it throws, the catch logs the error and
                // IsReady stays false.
                IsReady = true;
            }
            catch (System.Exception e)
            {
                string STACKTRACE = string.Format("{0}\nstack= {1}", e.Message, e.StackTrace);
                DebugTracer.Error(DebugTracer.KEY_ERROR, STACKTRACE);
            }
        }

        void Update()
        {
            try
            {
                OnSceneUpdate();
                // The queue exists only on Main scenes, and at most one entry is taken per frame,
                // only while no sub-scene is current.
                if (_subSceneShowQueue != null
                    && _subSceneShowQueue.Count != 0)
                {
                    if (curSubScene == null)
                    {
                        SwitchSubScene(_subSceneShowQueue.Dequeue(), false);
                    }
                }
            }
            catch (System.Exception e)
            {
                string STACKTRACE = string.Format("{0}\nstack= {1}", e.Message, e.StackTrace);
                DebugTracer.Error(DebugTracer.KEY_ERROR, STACKTRACE);
            }
        }

        void OnEnable()
        {
            try
            {
                // Re-enabling resets the done and unloaded flags before the parent is notified.
                IsDone = false;
                IsUnloaded = false;
                if (SceneType == SceneType.Sub)
                {
                    Parent.SubSceneEnabled(SceneName);
                }
                OnSceneEnabled();
            }
            catch (System.Exception e)
            {
                string STACKTRACE = string.Format("{0}\nstack= {1}", e.Message, e.StackTrace);
                DebugTracer.Error(DebugTracer.KEY_ERROR, STACKTRACE);
            }
        }
        void OnDisable()
        {
            try
            {
                // The parent is notified even during shutdown, but the subclass hook is skipped
                // then.
                if (SceneType == SceneType.Sub)
                {
                    Parent.SubSceneDisabled(SceneName);
                }
                if (!GameRuntime.IsShuttingDown)
                {
                    OnSceneDisabled();
                }
            }
            catch (System.Exception e)
            {
                string STACKTRACE = string.Format("{0}\nstack= {1}", e.Message, e.StackTrace);
                DebugTracer.Error(DebugTracer.KEY_ERROR, STACKTRACE);
            }
        }

        /// <summary>
        /// 查找并设置主场景
        /// </summary>
        void FindAndSetParent()
        {
            SceneBase parent = this.GetComponent<SceneBase>();
            if (parent == null || parent.SceneType != SceneType.Main)
            {

                // 从父组件开始查找，找到最近的主场景
                Transform pObject = this.transform.parent;
                parent = null;
                while (pObject != null && parent == null)
                {
                    // Only the first SceneBase on each ancestor is checked, so a Main component
                    // that is not first on its object is not found.
                    parent = pObject.gameObject.GetComponent<SceneBase>();
                    if (parent != null && parent.SceneType != SceneType.Main)
                    {
                        parent = null;
                    }
                    pObject = pObject.parent;
                }
            }
            // 如果没有父场景，直接返回
            if (parent == null || parent.SceneType != SceneType.Main)
            {
                return;
            }
            // 设置主场景
            _sceneParent = parent;
        }
    }
}
