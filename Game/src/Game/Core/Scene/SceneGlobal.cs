/*
 * Keeps one shared set of system UI panels (message box, loading bar, popups and others), loads
 * most of them at runtime through PanelManager, and gives other code a single place to reach,
 * close and check them. LoadFirstAsset must run first: it loads the popup prefab, clones the
 * message box from it and drives the loading bar. LoadAsset then loads the remaining panels,
 * writes them into the serialized fields, validates them in CheckGameObject and closes everything
 * except the loading bar. Every step reports through the Event dispatcher, which exists only after
 * OnSceneAwake. The class also handles the Escape key, forwards sound calls to the current scene,
 * handles server errors and parses local debug commands.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Game.Core.Event;
using Game.Core.Common;
using Game.Core.Form;
using Game.Core.Gui.Panel;
using Game.Core.Gui;
using Game.Core.Gui.Interface;
using Game.Core.Extension;
using Game.Core.Asset;
using Game.Core.Scene;
using Game.Core.Util;
using Game.Gui.Panel;
using Game.Project.Global;
using Game.Project.Manager;
using Game.Project.Data; 
using Game.Form.Table;
using Game.Common;
using Game.Form;
using Game.Utility; 

namespace Game.Core.Scene
{
	/// <summary>
	/// Scene object reached through SingletonBase; its panel fields are filled partly in the
	/// inspector and partly by the load coroutines below.
	/// </summary>
	public class SceneGlobal : SceneBase
	{
        public SceneGlobal()
        {
        }

        /// <summary>
        /// All access goes through SingletonBase&lt;SceneGlobal&gt;, so callers share one instance
        /// even though the constructor is public.
        /// </summary>
        public static SceneGlobal Instance
        {
            get { return SingletonBase<SceneGlobal>.Instance; }
        }

        /// <summary>
        /// Forwards to SingletonBase&lt;SceneGlobal&gt;.Touch; what that does to the instance is
        /// decided there.
        /// </summary>
        public static void Touch()
        {
            SingletonBase<SceneGlobal>.Touch();
        }

        /// <summary>
        /// Hides the base member with new so listeners get SceneGlobalEvent payloads. It is
        /// assigned only in OnSceneAwake, so any Dispatch before that point dereferences null.
        /// </summary>
        public new EventDispatcher<SceneGlobalEvent> Event
        {
            get;
            private set;
        }

        /// <summary>
        /// Hands back _panelLoading through DoShowTransitionsPanel whether or not it flew in. It is
        /// null if LoadPanels has not assigned it yet.
        /// </summary>
        public ILoadingBehavior ShowTransitionsPanel()
        {
            ILoadingBehavior panel = null;
            DoShowTransitionsPanel(ref panel);
            return panel;
        }
        public ILoadingBehavior ShowTransitionsPanelByIndex(int idx)
        {
            ILoadingBehavior panel = null;
            return panel;
        }

        /// <summary>
        /// Public entry for the prelogin reset done in OnPreloginDo.
        /// </summary>
        public void OnPreloginToDoSomething()
        {
            OnPreloginDo();
        }

        [SerializeField]
        private List<ILoadingBehavior> _transitionsPanel;
        [SerializeField]
        private PanelTransitions _panelTransitions = null;
        /// <summary>
        /// LoadFirstPanel replaces this reference with a clone of the message box found in the
        /// loaded popup prefab, so an inspector value here is overwritten.
        /// </summary>
        [SerializeField]
        private PanelMessageBox _panelMsgBox = null;
        /// <summary>
        /// This and most panel fields below are reassigned by LoadPanels from PanelManager after
        /// loading. Any inspector value only lasts until then.
        /// </summary>
        [SerializeField]
        private PanelNetworkLoadingPopup _panelNetworkLoadingPopup = null;
        [SerializeField]
        private PanelMessageScroll _panelMsgScroll = null;
        [SerializeField]
        private PanelCoinPopup _panelCoinPopup = null;
        [SerializeField]
        private PanelAmountPick _panelAmountPick = null;
        [SerializeField]
        private PanelItemTipInfo _panelItemTipInfo = null;
        [SerializeField]
        private PanelTitle _panelTitle = null;
        [SerializeField]
        private PanelDeposit _panelDeposit = null;
        [SerializeField]
        private PanelPhoneIdentify _panelPhoneIdentify = null;
        /// <summary>
        /// Parent transform for particles placed by SetParticleInFxPoint; its layer is copied onto
        /// each particle object.
        /// </summary>
        [SerializeField]
        private Transform _fxPoint = null;
        [SerializeField]
        private PanelLoading _panelLoading = null;
        [SerializeField]
        private PanelGetOneItem _panelGetOneItem = null;
        [SerializeField]
        private PanelMenu _panelMenu = null;
        /// <summary>
        /// Never reassigned by the loaders, so it must be set in the inspector. LoadFirstAsset uses
        /// it before any panel has been loaded.
        /// </summary>
        [SerializeField]
        private PanelLoadingBar _panelLoadingBar = null;
        [SerializeField]
        private PanelLockInfo _panelLockInfo = null;
        [SerializeField]
        private PanelGetItem _panelGetItem = null;
        [SerializeField]
        private PanelWebView _panelWebView = null;
        [SerializeField]
        private Game.Gui.Component.UiFillScreen _uiFillScreen = null;
        [SerializeField]
        private Texture2D _slashImage = null;
        [SerializeField]
        private PanelGoldBank _panelGoldBank = null;
        [SerializeField]
        private PanelVipList _panelVipList = null;
        [SerializeField]
        private PanelTitleBar _panelTitleBar = null;
        [SerializeField]
        private PanelPlatformMessageBoard _panelPlatformMessageBoard = null;
        [SerializeField]
        private PanelMdPopup _panelMdPopup = null;
        [SerializeField]
        private PanelFirstDeposit _panelFirstDeposit = null;
        [SerializeField]
        private PanelCreditHistory _panelCreditHistory = null;
        [SerializeField]
        private PanelGetTitle _panelGetTitle = null;
        [SerializeField]
        private PanelJoinBoard _panelJoinBoard = null;

        public static float DepositCheckCD = 10f;

        public static float DepositCheckTimer = 0f;

        public static System.Diagnostics.Stopwatch stopwatch = new System.Diagnostics.Stopwatch();

        /// <summary>
        /// Cache for GetAnchor, filled on first call with all child anchors, inactive ones
        /// included. It is never refreshed, so anchors added later are not found.
        /// </summary>
        private UIAnchor[] _anchors = null;

        /// <summary>
        /// Created on first read of PopupWndMgr.
        /// </summary>
        private PopupManager _popupWndMgr = null;

        public bool ShowLogo { get; set; }

        /// <summary>
        /// Creates the PopupManager lazily with this scene as its owner, so the first caller pays
        /// the construction cost.
        /// </summary>
        public PopupManager PopupWndMgr
        {
            get
            {
                if(_popupWndMgr == null)
                {
                    _popupWndMgr = new PopupManager(this);
                }
                return _popupWndMgr;
            }
        }
        /// <summary>
        /// These accessors return the fields as they stand. Before LoadFirstAsset and LoadAsset
        /// finish, most of them may still be null.
        /// </summary>
        public PanelTransitions PanelTransitions
        {
            get { return _panelTransitions; }
        }
        public PanelMessageBox PanelMsgBox
        {
            get { return _panelMsgBox; }
        }
        public PanelNetworkLoadingPopup PanelNetworkLoadingPopup
        {
            get { return _panelNetworkLoadingPopup; }
        }
        public PanelMessageScroll PanelMsgScroll
        {
            get { return _panelMsgScroll; }
        }
        public PanelCoinPopup PanelCoinPopup
        {
            get { return _panelCoinPopup; }
        }
        public PanelAmountPick PanelAmountPick
        {
            get { return _panelAmountPick; }
        }
        public PanelItemTipInfo PanelItemTipInfo
        {
            get { return _panelItemTipInfo; }
        }
        public PanelTitle PanelTitle
        {
            get { return _panelTitle; }
        }
        public PanelDeposit PanelDeposit
        {
            get { return _panelDeposit; }
        }

        public PanelPhoneIdentify PanelPhoneIdentify
        {
            get { return _panelPhoneIdentify; }
        }

        public PanelLoading Loading
        {
            get { return _panelLoading; }
        }
        public PanelGetOneItem PanelGetOneItem
        {
            get { return _panelGetOneItem; }
        }
        public PanelMenu PanelMenu
        {
            get { return _panelMenu; }
        }
        public PanelLoadingBar PanelLoadingBar
        {
            get { return _panelLoadingBar; }
        }
        public PanelLockInfo PanelLockInfo
        {
            get { return _panelLockInfo; }
        }
        /// <summary>
        /// Not cached: each read looks up the "Panel_special_popup" key in PanelManager. LoadPanels
        /// loads that key without activating it.
        /// </summary>
        public PanelSpecialPopup PanelSpecialPopup
        {
            get
            {
                return SingletonBase<PanelManager>.Instance.GetPanel<PanelSpecialPopup>("Panel_special_popup");
            }
        }
        public PanelGetItem PanelGetItem
        {
            get { return _panelGetItem; }
        }

        public PanelWebView PanelWebView
        {
            get { return _panelWebView; }
        }

        public Game.Gui.Component.UiFillScreen UiFillScreen
        {
            get { return _uiFillScreen; }
        }

        public PanelGoldBank PanelGoldBank
        {
            get { return _panelGoldBank; }
        }

        public PanelCreditHistory PanelCreditHistory
        {
            get { return _panelCreditHistory; }
        }

        public PanelVipList PanelVipList
        {
            get { return _panelVipList; }
        }

        public PanelTitleBar PanelTitleBar
        {
            get { return _panelTitleBar; }
        }

        public PanelPlatformMessageBoard PanelPlatformMessageBoard
        {
            get { return _panelPlatformMessageBoard; }
        }

        public PanelMdPopup PanelMdPopup
        {
            get { return _panelMdPopup; }
        }

        public PanelFirstDeposit PanelFirstDeposit
        {
            get { return _panelFirstDeposit; }
        }

        public PanelGetTitle PanelGetTitle
        {
            get { return _panelGetTitle; }
        }

        public PanelJoinBoard PanelJoinBoard
        {
            get { return _panelJoinBoard; }
        }

        public void ConnectingWordActive(bool active)
        {
        }

        /// <summary>
        /// Same as the two-argument overload with frontUI false, so the render queue is left
        /// unchanged.
        /// </summary>
        public void SetParticleInFxPoint(GameObject go)
        {
            SetParticleInFxPoint(go, false);
        }
        /// <summary>
        /// With frontUI the particle's render queue is raised by 10000 through a SetRenderQueue
        /// component that is added if missing. A second call adds another 10000 on top. When
        /// _fxPoint is null only that queue change happens. Otherwise the root must carry a
        /// ParticleSystem, which is stopped, reparented under _fxPoint, reset and played again.
        /// </summary>
        public void SetParticleInFxPoint(GameObject go, bool frontUI)
        {
            if(frontUI)
            {
                SetRenderQueue setRenderQueue = go.GetAddComponent<SetRenderQueue>();
                setRenderQueue.renderQueue += 10000;
            }

            if(_fxPoint != null)
            {
                go.GetComponent<ParticleSystem>().Stop();
                go.layer = _fxPoint.gameObject.layer;
                // Assigning parent keeps the world position; only scale and rotation are reset
                // locally after it.
                go.transform.parent = _fxPoint; 
                go.transform.localScale = Vector3.one;
                go.transform.localEulerAngles = Vector3.zero;
                go.SetActive(true);
                go.GetComponent<ParticleSystem>().Play();
            }
        }
        /// <summary>
        /// Toggles the whole _fxPoint object, which also shows or hides every particle parented
        /// there.
        /// </summary>
        public void SetTouchParticleActive(bool active)
        {
            _fxPoint.gameObject.SetActive(active);
        }

        #region Event

        /// <summary>
        /// Passing null to both calls means no panel or sub-scene is spared.
        /// </summary>
        void CloseAllSystemPanel()
        {
            CloseAllSystemPanelExceptSpecificPanel(null);
            CloseAllSubSceneExceptSpecificSubScene(null);
        }

        /// <summary>
        /// Returns the first anchor whose side matches, in child order, or null if none does.
        /// LoadFirstPanel and LoadPanels read .transform on the result directly, so a Center anchor
        /// must exist.
        /// </summary>
        public UIAnchor GetAnchor(UIAnchor.Side side)
        {
            if(_anchors == null)
            {
                _anchors = gameObject.GetComponentsInChildren<UIAnchor>(true);
            }

            for(int i = 0; i < _anchors.Length; ++i)
            {
                UIAnchor anchor = _anchors[i];
                if(anchor.side == side)
                {
                    return anchor;
                }
            }

            return null;
        }

        /// <summary>
        /// ORs IsActive over every listed panel except the one passed in. For example, with only
        /// the message box open, passing _panelMsgBox returns false. Each field is read without a
        /// null check, so this belongs after CheckGameObject has passed.
        /// </summary>
        public bool IsOtherSystemPanelActive(PanelBase panel)
        {
            bool active = false;
            if(panel != _panelTransitions) { active |= _panelTransitions.IsActive; }
            if(panel != _panelMsgBox) { active |= _panelMsgBox.IsActive; }
            if(panel != _panelNetworkLoadingPopup) { active |= _panelNetworkLoadingPopup.IsActive; }
            if(panel != _panelCoinPopup) { active |= _panelCoinPopup.IsActive; }
            if(panel != _panelAmountPick) { active |= _panelAmountPick.IsActive; }
            if(panel != _panelItemTipInfo) { active |= _panelItemTipInfo.IsActive; }
            if(panel != _panelTitle) { active |= _panelTitle.IsActive; }
            if(panel != _panelDeposit) { active |= _panelDeposit.IsActive; }
            if(panel != _panelPhoneIdentify) { active |= _panelPhoneIdentify.IsActive; }
            if(panel != _panelLoading) { active |= _panelLoading.IsActive; }
            if(panel != _panelGetOneItem) { active |= _panelGetOneItem.IsActive; }
            if(panel != _panelMenu) { active |= _panelMenu.IsActive; }
            if(panel != _panelLoadingBar) { active |= _panelLoadingBar.IsActive; }
            if(panel != _panelGetItem) { active |= _panelGetItem.IsActive; }
            if (panel != _panelWebView) { active |= _panelWebView.IsActive; }
            if(panel != _panelMsgScroll) { active |= _panelMsgScroll.IsActive; }
            if(panel != _panelGoldBank) { active |= _panelGoldBank.IsActive; }
            if(panel != _panelVipList) { active |= _panelVipList.IsActive; }
            if(panel != _panelTitleBar) { active |= _panelTitleBar.IsActive; }
            if(panel != _panelPlatformMessageBoard) { active |= _panelPlatformMessageBoard.IsActive; }
            if(panel != _panelMdPopup) { active |= _panelMdPopup.IsActive; }
            if(panel != _panelFirstDeposit) { active |= _panelFirstDeposit.IsActive; }
            if (panel != _panelCreditHistory) { active |= _panelCreditHistory.IsActive; }
            if(panel != _panelGetTitle) { active |= _panelGetTitle.IsActive; }

            return active;
        }
        /// <summary>
        /// Only _panelLoading is checked, so the result is false whenever the argument is
        /// _panelLoading itself or the loading panel is inactive.
        /// </summary>
        bool IsOtherTransitionsPanelActive(ILoadingBehavior panel)
            {
            bool active = false;
            if(panel != _panelLoading) { active |= _panelLoading.IsActive; }
            return active;
        }

           /// <summary>
           /// Registered on _panelTransitions for CHANGE_HINT in CheckGameObject.
           /// </summary>
           void ChangePanelTransitionsHint(PanelTransitionsEvent evt)
        {
            if(_panelLoading.IsActive == false)
            {
                return;
            }
        }
        #endregion

        #region Coroutines
        /// <summary>
        /// Outside play mode it ends at once. In play mode it yields once per frame until
        /// DesignTableManager reports Ready.
        /// </summary>
        IEnumerator WaitDesign()
           {
            if(Application.isPlaying == false)
            {
                yield break;
              }

            while(SingletonBase<DesignTableManager>.Instance.Ready == false)
            {
                yield return null;
            }
        }
        #endregion

        // transition panel control.
        void DoShowErrorAndReturnInit()
        {
            TitanUtil.Log.Warn("[!!!] use LoginManager.Instance.ShowMsgBoxToSwitchToPrelogin() instead.");
        }
        void DoSetColliderEnable(bool enable)
           {
            TitanUtil.Log.Warn("[1] already no use!!! please remove it!! : " + enable);
        }
        /// <summary>
        /// The ref parameter is set to _panelLoading before any check, so the caller receives it
        /// even when nothing is shown. DoFlyIn runs only while the panel is inactive, so repeated
        /// calls do not restart the animation.
        /// </summary>
        void DoShowTransitionsPanel(ref ILoadingBehavior panel)
        {
            panel = _panelLoading;
            if(IsOtherTransitionsPanelActive(panel) == true)
            {
                return;
            }

            if(_panelLoading != null && _panelLoading.IsActive == false)
            {
                _panelLoading.DoFlyIn();
            }
        }

        #region New

        /// <summary>
        /// Order matters: panels other than the loading bar close first, sub-scene listeners are
        /// told to close, sub-scenes are destroyed, and only then does BeReady go out, so listeners
        /// see a cleared UI.
        /// </summary>
        void OnPreloginDo()
        {
            CloseAllSystemPanelExceptSpecificPanel(PanelLoadingBar);
            CloseAllSubSceneExceptSpecificSubScene(null);
            DestroyAllSubScene();

            Event.Dispatch(SceneGlobalEvent.BeReady);
        }

        /// <summary>
        /// Checks the panels one by one and stops at the first missing one. It logs it, deactivates
        /// this scene and returns without dispatching CheckObjectCompleted, so anything waiting on
        /// that event never hears it.
        /// </summary>
        void CheckGameObject()
        {
            if(_panelTransitions == null)
            {
                TitanUtil.Log.Warn("Don't have transitions panel.");
                this.SetActive(false);
                return;
            }
            // Attached as soon as the transitions panel is known to exist, before the remaining
            // panels are checked.
            _panelTransitions.Event.AddListener(PanelTransitionsEventType.CHANGE_HINT, ChangePanelTransitionsHint);

            if(_panelMsgBox == null)
            {
                TitanUtil.Log.Warn("Don't have sys msg panel.");
                this.SetActive(false);
                return;
            }

            if(_panelNetworkLoadingPopup == null)
            {
                TitanUtil.Log.Warn("Don't have networkLoadingPopup  panel.");
                this.SetActive(false);
                return;
            }

            if(_panelCoinPopup == null)
            {
                TitanUtil.Log.Warn("Don't have coinPopup panel.");
                this.SetActive(false);
                return;
            }

            if(_panelAmountPick == null)
            {
                TitanUtil.Log.Warn("Don't have amount pick panel.");
                this.SetActive(false);
                return;
            }

            if(_panelItemTipInfo == null)
            {
                TitanUtil.Log.Warn("Don't have goods info panel.");
                this.SetActive(false);
                return;
            }

            if(_panelTitle == null)
            {
                TitanUtil.Log.Warn("Don't have title panel.");
                this.SetActive(false);
                return;
            }

            if(_panelDeposit == null)
            {
                TitanUtil.Log.Warn("Don't have deposit panel.");
                this.SetActive(false);
                return;
            }

            if(_panelPhoneIdentify == null)
            {
                TitanUtil.Log.Warn("Don't have phone identify.");
                this.SetActive(false);
                return;
            }

            if(_panelLoading == null)
            {
                TitanUtil.Log.Warn("Don't have loading panel.");
                this.SetActive(false);
                return;
            }
            if(_panelGetOneItem == null)
            {
                TitanUtil.Log.Warn("Don't have getOneItem panel.");
                this.SetActive(false);
                return;
            }

            if(_panelMenu == null)
            {
                TitanUtil.Log.Warn("Don't have manu panel.");
                this.SetActive(false);
                return;
            }

            if(_panelLoadingBar == null)
            {
                TitanUtil.Log.Warn("Don't have loading bar panel.");
                this.SetActive(false);
                return;
            }

            if(_panelGetItem == null)
            {
                TitanUtil.Log.Warn("Don't have getItem panel.");
                this.SetActive(false);
                return;
            }

            if(_panelWebView == null)
            {
                TitanUtil.Log.Warn("Don't have webView panel.");
                this.SetActive(false);
                return;
            }

            if(_panelMsgScroll == null)
            {
                TitanUtil.Log.Warn("Don't have msg scroll panel.");
                this.SetActive(false);
                return;
            }

            if(_panelGoldBank == null)
            {
                TitanUtil.Log.Warn("Don't have gold bank panel.");
                this.SetActive(false);
                return;
            }

            if(_panelVipList == null)
            {
                TitanUtil.Log.Warn("Don't have vip list panel.");
                this.SetActive(false);
                return;
            }

            if(_panelTitleBar == null)
            {
                TitanUtil.Log.Warn("Don't have title bar panel.");
                this.SetActive(false);
                return;
            }

            if(_panelPlatformMessageBoard == null)
            {
                TitanUtil.Log.Warn("Don't have platform message board panel.");
                this.SetActive(false);
                return;
            }

            if(_panelMdPopup == null)
            {
                TitanUtil.Log.Warn("Don't have md popup panel.");
                this.SetActive(false);
                return;
            }

            if(_panelFirstDeposit == null)
            {
                TitanUtil.Log.Warn("Don't have first deposit panel.");
                this.SetActive(false);
                return;
            }

            if(_panelCreditHistory == null)
            {
                TitanUtil.Log.Warn("Don't have credit history panel.");
                this.SetActive(false);
                return;
            }

            if(_panelGetTitle == null)
            {
                TitanUtil.Log.Warn("Don't have getTitle panel.");
                this.SetActive(false);
                return;
            }

            if(_panelJoinBoard == null)
            {
                TitanUtil.Log.Warn("Don't have JoinBoard panel.");
                this.SetActive(false);
                return;
            }

            // Reached only when every panel checked above is non-null.
            Event.Dispatch(SceneGlobalEvent.CheckObjectCompleted);
        }

        /// <summary>
        /// Each panel is turned off only if it is non-null, active and not exPanel, so this is safe
        /// to call before loading finishes. A null exPanel closes all of them. The event then
        /// carries exPanel so listeners can close their own windows with the same exception.
        /// </summary>
        void CloseAllSystemPanelExceptSpecificPanel(PanelBase exPanel)
        {
            if(_panelTransitions != null && _panelTransitions.IsActive && exPanel != _panelTransitions) { _panelTransitions.SetActive(false); }
            if(_panelMsgBox != null && _panelMsgBox.IsActive && exPanel != _panelMsgBox) { _panelMsgBox.SetActive(false); }
            if(_panelNetworkLoadingPopup != null && _panelNetworkLoadingPopup.IsActive && exPanel != _panelNetworkLoadingPopup) { _panelNetworkLoadingPopup.SetActive(false); }
            if(_panelCoinPopup != null && _panelCoinPopup.IsActive && exPanel != _panelCoinPopup) { _panelCoinPopup.SetActive(false); }
            if(_panelAmountPick != null && _panelAmountPick.IsActive && exPanel != _panelAmountPick) { _panelAmountPick.SetActive(false); }
            if(_panelItemTipInfo != null && _panelItemTipInfo.IsActive && exPanel != _panelItemTipInfo) { _panelItemTipInfo.SetActive(false); }
            if(_panelTitle != null && _panelTitle.IsActive && exPanel != _panelTitle) { _panelTitle.SetActive(false); }
            if(_panelDeposit != null && _panelDeposit.IsActive && exPanel != _panelDeposit) { _panelDeposit.SetActive(false); }
            if(_panelPhoneIdentify != null && _panelPhoneIdentify.IsActive && exPanel != _panelPhoneIdentify) { _panelPhoneIdentify.SetActive(false); }

            if(_panelLoading != null && _panelLoading.IsActive && exPanel != _panelLoading) { _panelLoading.SetActive(false); }
            if(_panelGetOneItem != null && _panelGetOneItem.IsActive && exPanel != _panelGetOneItem) { _panelGetOneItem.SetActive(false); }
            if(_panelMenu != null && _panelMenu.IsActive && exPanel != _panelMenu) { _panelMenu.SetActive(false); }
            if(_panelLoadingBar != null && _panelLoadingBar.IsActive && exPanel != _panelLoadingBar) { _panelLoadingBar.SetActive(false); }
            if(_panelGetItem != null && _panelGetItem.IsActive && exPanel != _panelGetItem) { _panelGetItem.SetActive(false); }
            if (_panelWebView != null && _panelWebView.IsActive && exPanel != _panelWebView) { _panelWebView.SetActive(false); }
            if(_panelMsgScroll != null && _panelMsgScroll.IsActive && exPanel != _panelMsgScroll) { _panelMsgScroll.SetActive(false); }
            if(_panelGoldBank != null && _panelGoldBank.IsActive && exPanel != _panelGoldBank) { _panelGoldBank.SetActive(false); }
            if(_panelVipList != null && _panelVipList.IsActive && exPanel != _panelVipList) { _panelVipList.SetActive(false); }
            if(_panelTitleBar != null && _panelTitleBar.IsActive && exPanel != _panelTitleBar) { _panelTitleBar.SetActive(false); }
            if(_panelPlatformMessageBoard != null && _panelPlatformMessageBoard.IsActive && exPanel != _panelPlatformMessageBoard) { _panelPlatformMessageBoard.SetActive(false); }
            if(_panelMdPopup != null && _panelMdPopup.IsActive && exPanel != _panelMdPopup) { _panelMdPopup.SetActive(false); }
            if(_panelFirstDeposit != null && _panelFirstDeposit.IsActive && exPanel != _panelFirstDeposit) { _panelFirstDeposit.SetActive(false); } 
            if(_panelCreditHistory != null && _panelCreditHistory.IsActive && exPanel != _panelCreditHistory) { _panelCreditHistory.SetActive(false); } 
            if(_panelGetTitle != null && _panelGetTitle.IsActive && exPanel != _panelGetTitle) { _panelGetTitle.SetActive(false); }
            if(_panelJoinBoard != null && _panelJoinBoard.IsActive && exPanel != _panelJoinBoard) { _panelJoinBoard.SetActive(false); }

            Event.Dispatch(SceneGlobalEvent.CloseOtherSystemPanel, new SceneGlobalEvent(exPanel));
        }

         /// <summary>
         /// Closes nothing itself; sub-scenes that listen for CloseOtherSubScene decide whether
         /// they match the carried argument.
         /// </summary>
         void CloseAllSubSceneExceptSpecificSubScene(SceneBase subScene)
         {
             Event.Dispatch(SceneGlobalEvent.CloseOtherSubScene, new SceneGlobalEvent(subScene));
         }
         #endregion

         /// <summary>
         /// Any SceneType other than None becomes Main; None stays None.
         /// </summary>
         protected override void OnPreAwakeDo()
         {
              if(SceneType != SceneType.None)
              {
                   SceneType = SceneType.Main;
              }
         }

         /// <summary>
         /// The dispatcher is created before OnSceneAwakeDo and before anything can dispatch
         /// through it.
         /// </summary>
         protected override void OnSceneAwake()
         {
             Event = new EventDispatcher<SceneGlobalEvent>();
             OnSceneAwakeDo();
         }
         protected override void OnSceneStart()
         {
         }
         /// <summary>
         /// Polled every frame; OnBackClickDo tests the same key again, which is still true within
         /// this frame.
         /// </summary>
         protected override void OnSceneUpdate()
         {
             if(Input.GetKeyDown(KeyCode.Escape))
             {
                 OnBackClickDo();
             }
         }
         protected override void OnSceneEnabled() { }
         protected override void OnSceneDisabled() { }
         /// <summary>
         /// Returns early while the game runtime is shutting down; no other teardown follows.
         /// </summary>
         protected override void OnSceneDestroy()
         {
             if(GameRuntime.IsShuttingDown) return;
         }
         protected override void OnSceneSwitched()
         { }

            /// <summary>
            /// Passes the finished sub-scene's name on to listeners inside the event payload.
            /// </summary>
            protected override void OnSubSceneIsDone(string subSceneName)
              {
             Event.Dispatch(SceneGlobalEvent.SubSceneDone, new SceneGlobalEvent(subSceneName));
              }

        /// <summary>
        /// Hands this scene to LockManager as its global camera holder.
        /// </summary>
        void OnSceneAwakeDo()
        {
            SingletonBase<LockManager>.Instance.SetGlobalCamera(this);
        }
        /// <summary>
        /// Ignored until IsReady. While a system message box is showing, Escape does nothing.
        /// Otherwise a quit prompt appears only when the current scene is "platformlobby" and
        /// ready; every other scene gets no response.
        /// </summary>
        void OnBackClickDo()
        {
            if(Input.GetKeyDown(KeyCode.Escape) == true)
            {
                if(IsReady == false)
                {
                    return;
                }

                if(PopupWndMgr.MsgBox.SysMsgIsInShowing())
                {
                }
                else//--遊戲大廳由此做退出app
                {
                    if(SingletonBase<SceneManager>.Instance.CurScene.SceneName == "platformlobby" && SingletonBase<SceneManager>.Instance.CurScene.IsReady)
                    {
                        // Confirm calls Application.Quit; cancel has no action, so it only
                        // dismisses the box.
                        PopupBtnData confirm = new PopupBtnData(DefString.Confirm, () => { UnityEngine.Application.Quit(); });
                        PopupBtnData cancel = new PopupBtnData(DefString.Cancel);

                        // The same id 1416 is passed as the log id and used for the text lookup.
                        PopupWndMgr.MsgBox.ShowWithLogId(1416, DefString.GetString(1416), new List<PopupBtnData>() { confirm, cancel }, null);
                    }
                }
            }
        }

        /// <summary>
        /// Calls the two-argument SwitchSubScene with false as the second argument.
        /// </summary>
        internal void SwitchSubScene(string subSceneName)
        {
            SwitchSubScene(subSceneName, false);
        }

        /// <summary>
        /// Unity calls this on pause and resume. Both are logged, but only a pause adds the trace
        /// point.
        /// </summary>
        private void OnApplicationPause(bool paused)
        {
            TitanUtil.Log.Debug("[Global] OnApplicationPause: " + paused);

            if(paused)
            {
                //-杀应用至桌面
                SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.ON_APPLICATION_PAUSE);
            }
        }

        /// <summary>
        /// Sets the loading bar's UIPanel depth to one below the message box's, so the box draws on
        /// top. For example, a box depth of 50 gives the bar 49. The message box depth itself is
        /// left unchanged.
        /// </summary>
        public void SetMsgBoxDepthUpperThanLoading() //正规作法应该是把MsgBox物件本身改层级
        {
            if(_panelMsgBox == null)
            {
                return;
            }
            var tmpMsgBoxPanel = _panelMsgBox.GetComponent<UIPanel>();
            int depth = tmpMsgBoxPanel.depth ;
            
            var loadingBarPanel = _panelLoadingBar.GetComponent<UIPanel>();
            loadingBarPanel.depth = (depth - 1);
           
        }

        /// <summary>
        /// Non-looping form of PlaySound(string, bool).
        /// </summary>
        public void PlaySound(string soundName)
        {
            PlaySound(soundName,false);
        }
        /// <summary>
        /// Uses SendMessage so any component on the current scene with a matching method handles
        /// it, and DontRequireReceiver avoids an error when none does. Skipping the call when the
        /// current scene is this one stops SendMessage from re-entering this PlaySound.
        /// </summary>
        public void PlaySound(string soundName, bool loop)
        {
            if(SingletonBase<SceneManager>.Instance.CurScene != null && SingletonBase<SceneManager>.Instance.CurScene != this)
            {
                if (loop == false)
                {
                    SingletonBase<SceneManager>.Instance.CurScene.SendMessage("PlaySound", soundName, SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    SingletonBase<SceneManager>.Instance.CurScene.SendMessage("PlayLoopSound", soundName, SendMessageOptions.DontRequireReceiver);
                }
            }
        }

        /// <summary>
        /// Forwards StopSound to the current scene whenever one exists, without the self check
        /// PlaySound uses.
        /// </summary>
        public void StopSound()
        {
            if(SingletonBase<SceneManager>.Instance.CurScene != null)
            {
                SingletonBase<SceneManager>.Instance.CurScene.SendMessage("StopSound", SendMessageOptions.DontRequireReceiver);
            }
        }

        /// <summary>
        /// 伺服器回傳指定訊息時的錯誤處理
        /// </summary>
        public void ErrorHandle(uint errorNo, string errorMsg)
        {
            // Casts without overflow checks, so codes above int.MaxValue arrive negative; for
            // example 4294967295 becomes -1.
            ErrorHandle((int)errorNo, errorMsg);
        }

        /// <summary>
        /// Logs and traces the code, then wraps "no=.. msg=.." in system string 90019. For example,
        /// errorNo 5 with msg "x" gives content "no=5 msg=x". In offline mode the text is only
        /// logged; otherwise LoginManager shows it in a box that leads back to prelogin.
        /// </summary>
        public void ErrorHandle(int errorNo, string errorMsg)
        {
            TitanUtil.Log.Warn("ErrorHandle() : errorNo=" + errorNo + ", msg=" + errorMsg);

            string content = string.Format("no={0} msg={1}", errorNo, errorMsg);
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.SCENEGLOBAL_ERROR_HANDLE, content);

            string msg = string.Format(DefString.GetSystemString(90019), content);
            if(LoginManager.Instance.IsOffLineMode == true)
            {
                TitanUtil.Log.Warn("msg:({0})", msg);
            }
            else
            {
                LoginManager.Instance.ShowMsgBoxToSwitchToPrelogin(msg);
            }
        }

        public void LoadFirstAsset(System.Action cb)
        {
            // Reset before the coroutine starts, so the bar shows an empty download text at zero
            // progress from the first frame.
            PanelLoadingBar.ShowLoading();
            PanelLoadingBar.SetDownloadText(string.Empty);
            PanelLoadingBar.UpdateProgressBar(0);

            StartCoroutine(LoadFirstPanel(cb));
        }

        /// <summary>
        /// The aggregator is stepped by hand so the loading bar can receive its progress every
        /// frame. The message box is then cloned out of the loaded popup, other panels are closed,
        /// and the bar is set to full. The callback runs only after the bar reports RunDone.
        /// </summary>
        IEnumerator LoadFirstPanel(System.Action cb)
        {
            var anchorCenter = GetAnchor(UIAnchor.Side.Center).transform;

            CoroutineAggregator aggregator = new CoroutineAggregator();
            aggregator.AddCoroutine(SingletonBase<PanelManager>.Instance.LoadPanel("Panel_popup", anchorCenter), 1);

            IEnumerator enumerator = aggregator.ExecuteAll();
            while(enumerator.MoveNext())
            {
                PanelLoadingBar.UpdateProgressBar(aggregator.Progress);
                yield return null;
            }

            _panelMsgBox = ClonePanel<PanelMessageBox>(SingletonBase<PanelManager>.Instance.GetPanel<PanelMessageBox>("Panel_popup"));
            // Runs after the clone so the fresh message box copy is closed as well; only the
            // loading bar stays visible.
            CloseAllSystemPanelExceptSpecificPanel(PanelLoadingBar);

            PanelLoadingBar.UpdateProgressBar(1);
            // Yields once per frame until the bar reports that it has finished its run to full.
            while(!PanelLoadingBar.RunDone())
            {
                yield return null;
            }

            if(cb != null)
            {
                cb();
            }
        }

        public void LoadAsset(System.Action cb)
        {
            // Trace point recorded before loading starts; cb runs at the end of LoadPanels.
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.SCENE_GLOBAL_LOAD_ASSET);

            StartCoroutine(LoadPanels(cb));
        }

        /// <summary>
        /// Queues each panel load with weight 1; LoadPanel entries are loaded without being
        /// activated. When RunLua is true the title bar is loaded through Lua outside the
        /// aggregator, so its load is not part of the progress value and it is fetched later by
        /// polling.
        /// </summary>
        IEnumerator LoadPanels(System.Action cb)
        {
            var anchorCenter = GetAnchor(UIAnchor.Side.Center).transform;

            CoroutineAggregator aggregator = new CoroutineAggregator();
            aggregator.AddCoroutine(SingletonBase<PanelManager>.Instance.LoadPanelAndActive("Panel_itemTip", anchorCenter), 1);
            aggregator.AddCoroutine(SingletonBase<PanelManager>.Instance.LoadPanel("Panel_coin_popup", anchorCenter), 1);
            aggregator.AddCoroutine(SingletonBase<PanelManager>.Instance.LoadPanelAndActive("panel_Title", anchorCenter), 1);
            aggregator.AddCoroutine(SingletonBase<PanelManager>.Instance.LoadPanelAndActive("panel_amount_pick", anchorCenter), 1);
            aggregator.AddCoroutine(SingletonBase<PanelManager>.Instance.LoadPanelAndActive("panel_deposit", anchorCenter), 1);
            aggregator.AddCoroutine(SingletonBase<PanelManager>.Instance.LoadPanelAndActive("panel_phone_identify", anchorCenter), 1);
            aggregator.AddCoroutine(SingletonBase<PanelManager>.Instance.LoadPanelAndActive("Panel_loading", anchorCenter), 1);
            aggregator.AddCoroutine(SingletonBase<PanelManager>.Instance.LoadPanelAndActive("panel_getoneitem", anchorCenter), 1);
            aggregator.AddCoroutine(SingletonBase<PanelManager>.Instance.LoadPanelAndActive("panel_menu", anchorCenter), 1);
            aggregator.AddCoroutine(SingletonBase<PanelManager>.Instance.LoadPanel("Panel_special_popup", anchorCenter), 1);
            aggregator.AddCoroutine(SingletonBase<PanelManager>.Instance.LoadPanelAndActive("Panel_getItem", anchorCenter), 1);
            aggregator.AddCoroutine(SingletonBase<PanelManager>.Instance.LoadPanelAndActive("Panel_message_scroll", anchorCenter), 1);
            aggregator.AddCoroutine(SingletonBase<PanelManager>.Instance.LoadPanelAndActive("panel_webView", anchorCenter), 1);
            aggregator.AddCoroutine(SingletonBase<PanelManager>.Instance.LoadPanel("Panel_network_loading_popup", anchorCenter), 1);
            aggregator.AddCoroutine(SingletonBase<PanelManager>.Instance.LoadPanelAndActive("panel_gold_bank", anchorCenter), 1);
            aggregator.AddCoroutine(SingletonBase<PanelManager>.Instance.LoadPanelAndActive("panel_vip_list", anchorCenter), 1);
            aggregator.AddCoroutine(SingletonBase<PanelManager>.Instance.LoadPanelAndActive("panel_platform_messageboard", anchorCenter), 1);
            aggregator.AddCoroutine(SingletonBase<PanelManager>.Instance.LoadPanel("Panel_md_popup", anchorCenter), 1);
            aggregator.AddCoroutine(SingletonBase<PanelManager>.Instance.LoadPanelAndActive("panel_first_deposit", anchorCenter), 1);
            aggregator.AddCoroutine(SingletonBase<PanelManager>.Instance.LoadPanelAndActive("panel_credit_history", anchorCenter), 1);
            if(ZENROTOR.RunLua == false)
            {
                aggregator.AddCoroutine(SingletonBase<PanelManager>.Instance.LoadPanelAndActive("panel_title_bar", anchorCenter), 1);
            }
            else//lua
            {
                ProjLuaCalls.LuaLoadPanelAndTable("panel_title_bar", anchorCenter.gameObject, "ZENROTOR/panel/PanelTitleBar", "PanelTitleBar");
            }
            aggregator.AddCoroutine(SingletonBase<PanelManager>.Instance.LoadPanelAndActive("panel_gettitle", anchorCenter), 1);
            aggregator.AddCoroutine(SingletonBase<PanelManager>.Instance.LoadPanelAndActive("Panel_join", anchorCenter), 1);

            // Stepping the aggregator here lets the loading bar show the combined progress after
            // each frame.
            IEnumerator enumerator = aggregator.ExecuteAll();
            while(enumerator.MoveNext())
            {
                PanelLoadingBar.UpdateProgressBar(aggregator.Progress);
                yield return null;
            }

            // Fields are read back from PanelManager by the same keys used above, replacing any
            // inspector values.
            _panelAmountPick = SingletonBase<PanelManager>.Instance.GetPanel<PanelAmountPick>("panel_amount_pick");
            _panelCoinPopup = SingletonBase<PanelManager>.Instance.GetPanel<PanelCoinPopup>("Panel_coin_popup");
            _panelDeposit = SingletonBase<PanelManager>.Instance.GetPanel<PanelDeposit>("panel_deposit");
            _panelPhoneIdentify = SingletonBase<PanelManager>.Instance.GetPanel<PanelPhoneIdentify>("panel_phone_identify");
            _panelGetItem = SingletonBase<PanelManager>.Instance.GetPanel<PanelGetItem>("Panel_getItem");
            _panelGetOneItem = SingletonBase<PanelManager>.Instance.GetPanel<PanelGetOneItem>("panel_getoneitem");
            _panelItemTipInfo = SingletonBase<PanelManager>.Instance.GetPanel<PanelItemTipInfo>("Panel_itemTip");
            _panelLoading = SingletonBase<PanelManager>.Instance.GetPanel<PanelLoading>("Panel_loading");
            _panelMenu = SingletonBase<PanelManager>.Instance.GetPanel<PanelMenu>("panel_menu");
            _panelMsgScroll = SingletonBase<PanelManager>.Instance.GetPanel<PanelMessageScroll>("Panel_message_scroll");
            _panelNetworkLoadingPopup = SingletonBase<PanelManager>.Instance.GetPanel<PanelNetworkLoadingPopup>("Panel_network_loading_popup");
            _panelTitle = SingletonBase<PanelManager>.Instance.GetPanel<PanelTitle>("panel_Title");
            _panelWebView = SingletonBase<PanelManager>.Instance.GetPanel<PanelWebView>("panel_webView");
            _panelGoldBank = SingletonBase<PanelManager>.Instance.GetPanel<PanelGoldBank>("panel_gold_bank");
            _panelVipList = SingletonBase<PanelManager>.Instance.GetPanel<PanelVipList>("panel_vip_list");
            _panelPlatformMessageBoard = SingletonBase<PanelManager>.Instance.GetPanel<PanelPlatformMessageBoard>("panel_platform_messageboard");
            _panelMdPopup = SingletonBase<PanelManager>.Instance.GetPanel<PanelMdPopup>("Panel_md_popup");
            _panelFirstDeposit = SingletonBase<PanelManager>.Instance.GetPanel<PanelFirstDeposit>("panel_first_deposit");
            _panelCreditHistory = SingletonBase<PanelManager>.Instance.GetPanel<PanelCreditHistory>("panel_credit_history");
            if(ZENROTOR.RunLua == false)
            {
                _panelTitleBar = SingletonBase<PanelManager>.Instance.GetPanel<PanelTitleBar>("panel_title_bar");
            }
            else//Lua
            {
                // Polls once per frame with no limit until the Lua side exposes the component; the
                // callback runs only after it is found.
                while(_panelTitleBar == null)
                {
                    _panelTitleBar = ProjLuaCalls.LuaGetPanelComp<PanelTitleBar>("panel_title_bar");
                    yield return null;
                }
                bool ready = false;
                // Calls the Lua IsReady method each frame and reads its first return value as a
                // bool until it is true.
                while(ready == false)
                {
                    var luaBehaviour = _panelTitleBar.GetComponent<HLuaBehaviour>();
                    object[] oAry = luaBehaviour.CallMethod("IsReady");
                    ready = oAry.AryObjtoT<bool>(0);
                    yield return null;
                }
            }
            _panelGetTitle = SingletonBase<PanelManager>.Instance.GetPanel<PanelGetTitle>("panel_gettitle");
            _panelJoinBoard = SingletonBase<PanelManager>.Instance.GetPanel<PanelJoinBoard>("Panel_join");

            // Validation runs before closing. If a panel is missing, the scene is deactivated, but
            // the null-safe close below and the callback still run.
            CheckGameObject();
            CloseAllSystemPanelExceptSpecificPanel(PanelLoadingBar);

            if(cb != null)
            {
                cb();
            }
        }

        /// <summary>
        /// LoadVersion runs first; its callback then starts the holder download. The flag is
        /// cleared in the download callback on both success and failure, so the wait loop ends
        /// either way, with failures logged.
        /// </summary>
        IEnumerator LoadAssetsBundleAtSceneInit()
        {
             bool downloadingHolder = true;
              System.Action next = () =>
              {
                  SingletonBase<AssetsAgent>.Instance.DownLoadAssetBundleHolder((isSuccess, assetException) =>
                 {
                      // when load is success, loading remote bundle will be executed in async way.
                      // since no need to waiting for remote bundle downlaod, set downloadingHolder flag here.
                      downloadingHolder = false;

                      if(!isSuccess)
                          DebugTracer.Error(DebugTracer.KEY_ERROR, "{0}", assetException);
                  });
              };
              SingletonBase<LoginManager>.Instance.LoadVersion(next);

              // wait for holder loading done.
              while(downloadingHolder)
              {
                  yield return null;
              }
         }

        /// <summary>
        /// The copy is placed under the same parent with unit scale. Its name is reset because
        /// Instantiate appends a suffix, which keeps the clone findable by the original name. It
        /// returns the T component on the copy's root, or null if the root has none.
        /// </summary>
        T ClonePanel<T>(PanelBase panel) where T : PanelBase
        {
            var go = (GameObject)GameObject.Instantiate(panel.gameObject);
            go.transform.parent = panel.transform.parent;
            go.transform.localScale = Vector3.one;
            go.name = panel.name;
            var t = go.GetComponent<T>();
              
            return t;
        }

        /// <summary>
        /// Forwards the tick to TracePointer; this class keeps no timing of its own.
        /// </summary>
        public void OnTickForTracePointer()
        {
            SingletonBase<TracePointer>.Instance.OnTick();
        }
        /// <summary>
        /// Handles local debug commands. Exact-match keywords toggle a flag and report its new
        /// state. "slot3" followed by four values sends two pairs to the Lua slot component; for
        /// example, "slot3 1 2 3 4" sends speed 1,2 and parameters 3,4. Fewer than four values
        /// throws IndexOutOfRangeException, and any other input returns an empty string.
        /// </summary>
        public static string LocalCmd(string inputCmd)
        {
            if(inputCmd.Equals("showdebug"))
            {
                TitanUtil.Log.ShowDebug = !TitanUtil.Log.ShowDebug;
                // Mirrors the new debug flag into the Lua logger so both sides log alike.
                HLUA.CallMethod("ZENROTOR/core/logger.lua", "", "LogDebugShowEnabled", false, TitanUtil.Log.ShowDebug);
                return string.Format("showdebug enabled:{0}", TitanUtil.Log.ShowDebug);
            }
            else if(inputCmd.Equals("locklist"))
            {
                return SingletonBase<LockManager>.Instance.GetLockInfo();
            }
            else if(inputCmd.Equals("lockhistory"))
            {
                SingletonBase<LockManager>.Instance.LogHistoryEnable = !SingletonBase<LockManager>.Instance.LogHistoryEnable;
                return string.Format("lockhistory enabled:{0}", SingletonBase<LockManager>.Instance.LogHistoryEnable);
            }
            else if(inputCmd.Equals("abpopup"))
            {
                SingletonBase<LoginManager>.Instance.TestABPopup = !SingletonBase<LoginManager>.Instance.TestABPopup;
                return string.Format("abpopup enabled:{0}", SingletonBase<LoginManager>.Instance.TestABPopup);
            }

            // Split with no arguments breaks on whitespace and keeps empty entries, so "slot3  1"
            // (two spaces) yields "slot3", "" and "1".
            string[] param = inputCmd.Split();
            if(param[0].Equals("slot3"))
            {
                TitanUtil.Log.Debug("slot3");
                HLUA.CallMethod("ZENROTOR/panel/ui_component/UiSlotColumnDisk.lua", "UiSlotColumnDisk", "change_scroll_speed", param[1], param[2]);
                HLUA.CallMethod("ZENROTOR/panel/ui_component/UiSlotColumnDisk.lua", "UiSlotColumnDisk", "change_scroll_parm", param[3], param[4]);
                return "change slot3 scroll speed";
            }
            return string.Empty;
        }
   }
}
