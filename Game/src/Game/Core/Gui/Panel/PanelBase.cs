/*
 * Base MonoBehaviour for UI panels: each Unity message is wrapped in a try/catch that logs
 * exceptions and forwards to a virtual OnPanel* hook for subclasses. Awake starts CheckIsReady,
 * which preloads the atlases in NeedLoadAtlas and then waits for active child atlas and font
 * controls. Until it finishes, IsReady is false when GameRuntime.LoadFromAbd is set, and actions
 * passed to CheckReadyAndDoNext wait in a queue that Update drains one per frame. OnEnable and
 * OnDisable play optional clips and keep the panel in PanelManager's per-layer active list.
 * OnDestroy removes the panel from that list and from the manager's registry by GameObject name.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using TitanUtil;

using Game.Core.Async;
using Game.Core.Audio;
using Game.Core.Common;
using Game.Core.Extension;
using Game.Core.Scene;
using Game.Core.Util;
using Game.Core.Gui.Component;

namespace Game.Core.Gui.Panel
{

    public class PanelBase : MonoBehaviour
    {
        /// 是否對應的面板已經在先前初始化過，避免重複使用PanelManager的靜態實例
        private static PanelManager _panelManager = null;

        /// <summary>
        /// 當啟用的音效
        /// </summary>
        [SerializeField]
        private AudioClip _enableAudioClip = null;
        /// <summary>
        /// 當關閉的音效
        /// </summary>
        [SerializeField]
        private AudioClip _disableAudioClip = null;
        /// <summary>
        /// 是否啟用向上對齊
        /// </summary>
        [SerializeField]
        private bool _enableMoveToTop = false;

        /// <summary>
        /// 是否需要等待非同步搜尋Ctrl讀取 
        /// </summary>
        /// <value><c>true</c> if this instance is ready; otherwise, <c>false</c>.</value>
        private bool _isReady=false;

        /// <summary>
        /// Atlas names preloaded from GuiPathDefine.ATLASROOT before the panel counts as ready.
        /// CheckIsReady reads its Length, so it must not be null; an empty array skips the preload
        /// wait.
        /// </summary>
        public string[] NeedLoadAtlas;

        /// <summary>
        /// Counts atlas preloads that have answered, failed ones included, so one failed load
        /// does not keep it below NeedLoadAtlas.Length.
        /// </summary>
        private int preloadcount=0;

        /// <summary>
        /// 在IsReady==false時，所有接收到的訊息先暫放在Queue中，直到IsReady==true時再執行從Queue最前面一直按順序執行到後面
        /// </summary>
        private Queue<Action> nextQueue=new Queue<Action>();

        public bool IsActive
        {
            get { return gameObject.activeInHierarchy; }
        }

        /// <summary>
        /// When GameRuntime.LoadFromAbd is false this is always true, so queued actions and
        /// OnPanelUpdate run from the first Update whatever _isReady holds.
        /// </summary>
        public bool IsReady
        {
            get
            {
                if (!GameRuntime.LoadFromAbd)
                {
                    return true;
                }
                return _isReady;
            }
        }

        /// <summary>
        /// Gets or sets the scene parent.
        /// </summary>
        /// <value>The scene parent.</value>
        protected SceneBase SceneParent { get; private set; }

        /// <summary>
        /// Gets or sets the panel parent.
        /// </summary>
        /// <value>The panel parent.</value>
        protected PanelBase PanelParent { get; private set; }

        /// <summary>
        /// Sets the parent.
        /// </summary>
        /// <param name="parent">Parent.</param>
        public virtual void SetParent(MonoBehaviour parent)
        {
            // The SceneBase check runs first and returns on success, so each call sets only one of
            // SceneParent and PanelParent, and the other keeps any earlier value. OnParentSetted
            // runs only when one of them was set.
            bool settingOk = false;

            SceneBase sceneBaseParent = parent as SceneBase;
            if (sceneBaseParent != null)
            {
                this.SceneParent = sceneBaseParent;
                settingOk = true;
            }

            if (settingOk == true)
            {
                this.OnParentSetted();
                return;
            }

            PanelBase panelBaseParent = parent as PanelBase;
            if (panelBaseParent != null)
            {
                this.PanelParent = panelBaseParent;
                settingOk = true;
            }

            if (settingOk == true)
            {
                this.OnParentSetted();
                return;
            }

            // Any other parent type leaves both properties unchanged and only logs this warning.
            Log.Warn("This parent type({0}) is not SceneBase and not PanelBase.", parent.GetType());
        }


        /// <summary>
        /// Sets the active.
        /// </summary>
        /// <param name="active">If set to <c>true</c> active.</param>
        public void SetActive(bool active)
        {
            // The comparison is with activeInHierarchy, so under an inactive parent
            // SetActive(false) is skipped and the panel's own active flag stays on. OnSetActive
            // runs even when nothing changed.
            if (active != this.gameObject.activeInHierarchy)
            {
                this.gameObject.SetActive(active);
            }

            this.OnSetActive(active);
        }

        /// <summary>
        /// Raises the panel awake event.
        /// </summary>
        protected virtual void OnPanelAwake()
        {
        }

        /// <summary>
        /// Raises the panel start event.
        /// </summary>
        protected virtual void OnPanelStart()
        {
        }

        /// <summary>
        /// Raises the panel enable event.
        /// </summary>
        protected virtual void OnPanelEnable()
        {
        }

        /// <summary>
        /// Raises the panel disable event.
        /// </summary>
        protected virtual void OnPanelDisable()
        {
        }

        /// <summary>
        /// Raises the panel update event.
        /// </summary>
        protected virtual void OnPanelUpdate()
        {
        }

        /// <summary>
        /// Raises the panel destroy event.
        /// </summary>
        protected virtual void OnPanelDestroy()
        {
        }

        /// <summary>
        /// Raises the parent setted event.
        /// </summary>
        protected virtual void OnParentSetted()
        {
        }

        /// <summary>
        /// Raises when user set active.
        /// </summary>
        /// <param name="active">If set to <c>true</c> active.</param>
        protected virtual void OnSetActive(bool active)
        {
        }


        #region MonoBehavior

        /// <summary>
        /// Awaken this instance.
        /// </summary>
        private void Awake()
        {
            #region UnhandledExceptionHandling

            // Every lifecycle method here uses this pattern: an exception from this code or a
            // subclass hook is logged under DebugTracer.KEY_ERROR with its message and stack trace
            // instead of reaching Unity.
            try{
                #endregion

                #region CodeArea


                SingletonBase<GameRuntime>.Touch();

                //先把_isReady設成false，等CheckIsReady完成後才會設回true
                _isReady=false;
                // StartCoroutine runs CheckIsReady up to its first yield at once, so the preloads
                // are requested here. With no atlases and no unset controls, _isReady is already
                // true before OnPanelAwake runs. Unity stops the coroutine if this GameObject is
                // deactivated before it ends, and Awake does not run again, so _isReady then stays
                // false.
                StartCoroutine(CheckIsReady());

                this.OnPanelAwake();


                #endregion

                #region UnhandledExceptionHandling

                }
                catch(Exception ex)
                {
                    string strDebug = string.Format("{0}\nstack= {1}", ex.Message, ex.StackTrace);
                    DebugTracer.Error(DebugTracer.KEY_ERROR, strDebug);
                }

            #endregion
        }

        /// <summary>
        /// Start this instance.
        /// </summary>
        private void Start()
        {
            #region UnhandledExceptionHandling

            try{
                #endregion

                #region CodeArea

                this.OnPanelStart();

                #endregion

                #region UnhandledExceptionHandling

            }
            catch(Exception ex)
            {
                string strDebug = string.Format("{0}\nstack= {1}", ex.Message, ex.StackTrace);
                DebugTracer.Error(DebugTracer.KEY_ERROR, strDebug);
            }

            #endregion
        }

        /// <summary>
        /// Update this instance.
        /// </summary>
        private void Update()
        {
            #region UnhandledExceptionHandling

            try{
                #endregion

                #region CodeArea

                if (!IsReady)
                {
                    //如果UI頁面還沒完成初始化，直接返回
                    return;
                }

                //如果還有上個UI message還沒執行，就一個一個往下做
                while (nextQueue.Count > 0)
                {
                    // The return inside the loop runs exactly one queued action per frame and
                    // skips OnPanelUpdate on that frame. With three actions queued, they run on
                    // the first three ready frames and OnPanelUpdate first runs on the fourth. An
                    // action that throws has already been dequeued, so the catch logs it and the
                    // next frame moves on.
                    nextQueue.Dequeue()();
                    return;
                }

                this.OnPanelUpdate();

                #endregion

                #region UnhandledExceptionHandling
            }
            catch(Exception ex)
            {
                string strDebug = string.Format("{0}\nstack= {1}", ex.Message, ex.StackTrace);
                DebugTracer.Error(DebugTracer.KEY_ERROR, strDebug);
            }

            #endregion
        }

        /// <summary>
        /// Enable this instance.
        /// </summary>
        private void OnEnable()
        {
            #region UnhandledExceptionHandling

            try{
                #endregion

                #region CodeArea

                if (this._enableAudioClip != null)
                {
                    this.PlaySound(this._enableAudioClip);
                }

                // The manager is looked up only in Production mode and is kept in the static field
                // shared by all panels. In other modes the panel is registered only if an earlier
                // lookup already cached a manager.
                if (PanelBase._panelManager == null && GameRuntime.Mode == GameRuntimeMode.Production)
                {
                    PanelBase._panelManager = GameObject.FindObjectOfType<PanelManager>();
                }

                if (PanelBase._panelManager != null)
                {
                    #region 設定到TopPanelQueue中，做向上對齊

                    // Per PanelManager, this does nothing until the manager's Start has run.
                    // Otherwise the panel is moved to the end of its layer's list, and
                    // _enableMoveToTop only decides whether its depth is raised above the previous
                    // last panel.
                    PanelBase._panelManager.AddTopPanelWhenActive(this, this._enableMoveToTop);

                    #endregion
                }

                this.OnPanelEnable();

                #endregion

                #region UnhandledExceptionHandling
            }
            catch(Exception ex)
            {
                string strDebug = string.Format("{0}\nstack= {1}", ex.Message, ex.StackTrace);
                DebugTracer.Error(DebugTracer.KEY_ERROR, strDebug);
            }

            #endregion
        }

        /// <summary>
        /// Disable this instance.
        /// </summary>
        private void OnDisable()
        {
            #region UnhandledExceptionHandling
            
            try{
                #endregion

                #region CodeArea

                // During shutdown nothing below runs: no clip, no manager call and no
                // OnPanelDisable.
                if (GameRuntime.IsShuttingDown)
                {
                    return;
                }

                if (this._disableAudioClip != null)
                {
                    this.PlaySound(this._disableAudioClip);
                }

                if (PanelBase._panelManager == null && GameRuntime.Mode == GameRuntimeMode.Production)
                {
                    PanelBase._panelManager = GameObject.FindObjectOfType<PanelManager>();
                }

                if (PanelBase._panelManager != null)
                {
                    #region 把自己從TopPanelQueue中刪掉

                    // Besides leaving the layer list, this drops the panel's name from the list
                    // set by SetDontClosePanelWhenSwitch, so that marking does not survive a
                    // disable.
                    PanelBase._panelManager.RemoveTopPanelWhenInactive(this);

                    #endregion
                }

                this.OnPanelDisable();

                #endregion
                
                #region UnhandledExceptionHandling
            }
            catch(Exception ex)
            {
                string strDebug = string.Format("{0}\nstack= {1}", ex.Message, ex.StackTrace);
                DebugTracer.Error(DebugTracer.KEY_ERROR, strDebug);
            }

            #endregion
        }

        /// <summary>
        /// On destroy.
        /// </summary>
        private void OnDestroy()
        {
            #region UnhandledExceptionHandling
            
            try{
                #endregion

                #region CodeArea

                // Unlike OnEnable and OnDisable, this goes through
                // SingletonBase<PanelManager>.Instance rather than the cached static field.
                // OnPanelDestroy is skipped during shutdown.
                if (!GameRuntime.IsShuttingDown)
                {
                    #region 把自己從TopPanelQueue中刪掉

                    SingletonBase<PanelManager>.Instance.RemoveTopPanelWhenInactive(this);
                    // The registry is keyed here by the GameObject name, so a panel registered
                    // under any other name stays in it.
                    SingletonBase<PanelManager>.Instance.RemovePanel(this.name);

                    #endregion

                    this.OnPanelDestroy();
                }

                #endregion

                #region UnhandledExceptionHandling
            }
            catch(Exception ex)
            {
                string strDebug = string.Format("{0}\nstack= {1}", ex.Message, ex.StackTrace);
                DebugTracer.Error(DebugTracer.KEY_ERROR, strDebug);
            }

            #endregion
        }

        #endregion 

        #region Helpers

        /// <summary>
        /// Plaies the sound.
        /// </summary>
        /// <param name="audio">Audio.</param>
        private void PlaySound(AudioClip audio)
        {
            //算出最後播出來的聲音要多大
            float curVolue = ClientPrefs.VolumeSfx * 1.0f;

            // Volume is ClientPrefs.VolumeSfx unchanged. With no audio listener, the clip is
            // skipped without a message.
            if (AudioCtrl.GetListener() != null)
            {
                // The AudioSource lives on the listener's GameObject, and PlayOneShot lets clips
                // overlap instead of cutting each other off.
                AudioSource asCom = GameObjectExtension.GetAddComponent<AudioSource>(AudioCtrl.GetListener());
                asCom.PlayOneShot(audio, curVolue);
            }
        }

        /// <summary>
        /// 如果自己還沒完成初始化，要先把訊息先放在Queue中，等自己Update確認IsReady==true時再做
        /// </summary>
        /// <param name="next"></param>
        public void CheckReadyAndDoNext(Action next)
        {
            // This always enqueues, even when IsReady is already true. The action therefore runs
            // in a later Update rather than now, and only while the GameObject is active, since
            // Update does not run otherwise.
            nextQueue.Enqueue(next);
        }

        private IEnumerator CheckIsReady()
        {
            // Awake sets _isReady to false just before starting this coroutine, so on that path
            // the body always runs.
            if (!_isReady)
            {
                //等所有圖集預載完成才算是初始化完成
                preloadcount=0;
                // Each atlas callback increments the count, on failure too.
                for(int i=0;i<NeedLoadAtlas.Length;i++)
                {
                    // One request is made per entry, each with its own callback. The callback
                    // ignores success, so readiness does not depend on whether the atlas actually
                    // loaded.
                    AssignAtlasCtrl.PreloadAtlas(new AssignAtlasData
                    {
                        atlasName=NeedLoadAtlas[i],
                        path=GuiPathDefine.ATLASROOT,
                        cb=(bool success, object[] args) =>
                        {
                            preloadcount++;
                        }
                    });
                }

                // Waits until every atlas preload has answered, whether it succeeded or failed.
                while(preloadcount!=NeedLoadAtlas.Length)
                {
                    // If any preload never calls back, this loop keeps yielding and the panel
                    // never becomes ready.
                    yield return null;
                }

                // Only controls active at this moment are collected, after the preloads. They are
                // awaited one after another, so the total wait roughly matches the slowest
                // control.
                AssignAtlasCtrl[] AtlasCtrls = this.GetComponentsInChildren<AssignAtlasCtrl>(false);
                for (int i = 0; i < AtlasCtrls.Length; i++)
                {
                    List<Transform> needDisableList = new List<Transform>();
                    if (!AtlasCtrls[i].Setted)
                    {
                        //如果迴圈的時候Panel已經被close了，就不要再wait
                        while (!AtlasCtrls[i].Setted && AtlasCtrls[i].gameObject.activeInHierarchy)
                        {
                            yield return null;
                        }
                    }

                    for (int j = 0; j < needDisableList.Count; j++)
                    {
                        needDisableList[j].gameObject.SetActive(false);
                    }
                }

                // Font controls are collected only after every atlas control has finished or gone
                // inactive, so a font control that became inactive in the meantime is not awaited.
                AssignFontCtrl[] FontCtrls = this.GetComponentsInChildren<AssignFontCtrl>(false);
                for (int i = 0; i < FontCtrls.Length; i++)
                {
                    List<Transform> needDisableList = new List<Transform>();
                    if (!FontCtrls[i].Setted)
                    {
                        //如果迴圈的時候Panel已經被close了，就不要再wait
                        while (!FontCtrls[i].Setted && FontCtrls[i].gameObject.activeInHierarchy)
                        {
                            yield return null;
                        }
                    }

                    for (int j = 0; j < needDisableList.Count; j++)
                    {
                        needDisableList[j].gameObject.SetActive(false);
                    }
                }

            }

            // Also reached after an early stop because a control went inactive, so ready means
            // every atlas preload answered, not that every control was assigned.
            _isReady = true;
            yield break;
        }

        #endregion
    }
}
