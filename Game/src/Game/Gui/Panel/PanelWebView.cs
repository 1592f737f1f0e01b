/*
 * Shows a web page in a UniWebView inside an NGUI panel that has open and close tweens. Show takes
 * three locks under "WebView", activates the panel and plays tween group 0. It then replaces the
 * UniWebView component on _webView with a new one and loads the url; the page becomes visible only
 * when loading reports success. Hide releases the locks, hides and destroys the web view, and
 * plays tween group 1, deactivating the panel when that ends. The panel button and the plugin's
 * close request run the stored button callback before hiding, while a "close" message from the
 * page only hides. FinishedCallback fires once, on the next disable.
 */
using TitanUtil;
using UnityEngine;
using System;
using Game.Core.Extension;
using Game.Core.Gui.Interface;
using Game.Core.Common;
using Game.Core.Scene;
using Game.Project.Manager;
using Game.Form.Table;
using Game.Form.Row;
using Game.Project;

namespace Game.Gui.Panel
{
    public class PanelWebView : Game.Core.Gui.Panel.PanelBase
    {
        [SerializeField]
        private UIPlayTween _uiPlayTween;

        [SerializeField]
        private GameObject _webView;

        [SerializeField]
        private UIButton _btn;

        public bool IsDone
        {
            get
            {
                // This is also true while a parent object is inactive, not only this one.
                return !gameObject.activeInHierarchy;
            }
        }

        public Action FinishedCallback { get; set; }

        #region Function
        protected override void OnPanelAwake()
        {
            InitPanel();
        }

        protected override void OnPanelStart()
        {
        }

        protected override void OnPanelUpdate()
        {
        }

        protected override void OnPanelEnable()
        {
        }

        protected override void OnPanelDisable()
        {
            // Cleared after the call, so each assigned callback runs at most once.
            if (FinishedCallback != null)
            {
                FinishedCallback();
                FinishedCallback = null;
            }
        }

        protected override void OnPanelDestroy()
        {
        }
        #endregion

        #region Unity Callback
        // Note: 這支 panel 載入時沒找到相關只好暫時這樣防錯
        // Scenario: 按回到大廳，webview 正在載入完成時按回到遊戲
        private void OnApplicationPause(bool paused)
        {
            Log.Debug("[WebView] OnApplicationPause: {0}", paused);

            // The web view is hidden on pause and shown again on resume, even if loading has not
            // finished. The null checks cover the time before Show and the time after Hide's
            // completion callback has run.
            if (paused)
            {
                if (_uniWebView != null)
                {
                    _uniWebView.Hide();
                }
            }
            else
            {
                if (_uniWebView != null)
                {
                    _uniWebView.Show();
                }
            }
        }
        #endregion

        #region Public Function
        private System.Action _btnCb;

        public void Show(string url, System.Action btnCb)
        {
            // The locks are taken before the IsActive check, so a Show on an open panel still
            // takes them. Hide likewise releases them before its own check.
            SingletonBase<LockManager>.Instance.LockSystemUI("WebView");
            SingletonBase<LockManager>.Instance.LockUI("WebView", false);
            SingletonBase<LockManager>.Instance.LockUIDepth1("WebView");

            if (IsActive)
            {
                return;
            }

            if (!IsActive)
            {
                SetActive(true);
            }

            // Replaced on each Show. The button and the plugin's close request call it.
            _btnCb = btnCb;
            PlayTweener(true);

            // CreateNewWebView first destroys any UniWebView left on _webView, so handlers stay on
            // a single instance.
            _uniWebView = CreateNewWebView();
            _uniWebView.Load(url);
        }

        private UniWebView _uniWebView;

        public void Hide()
        {
            SingletonBase<LockManager>.Instance.UnlockSystemUI("WebView");
            SingletonBase<LockManager>.Instance.UnlockUI("WebView", false);
            SingletonBase<LockManager>.Instance.UnlockUIDepth1("WebView");

            if (!IsActive)
            {
                return;
            }

            if (_uniWebView != null)
            {
                // Do this or will receive [OutOfMemory] error @ plugin
                _uniWebView.Hide(false, UniWebViewTransitionEdge.None, 0.4f, () =>
                {
                    Destroy(_uniWebView);
                    _uniWebView = null;
                });
            }

            // The panel deactivates only after the out tween ends.
            PlayTweener(false, () => SetActive(false));
        }

        #endregion

        #region Event
        private void OnLoadComplete(UniWebView webView, bool success, string errorMessage)
        {
            // On failure, the warning is the only effect; the panel stays open with no page shown.
            if (success)
            {
                webView.Show();
            }
            else
            {
                Log.Warn("Something wrong in webview loading: " + errorMessage);
            }
        }

        private void OnReceivedMessage(UniWebView webView, UniWebViewMessage message)
        {
            // A page message whose path is exactly "close" hides the panel without running the
            // button callback.
            if (string.Equals(message.path, "close"))
            {
                Hide();
            }
        }

        private bool OnWebViewShouldClose(UniWebView webView)
        {
            if (_btnCb != null)
            {
                _btnCb();
            }

            Hide();

            // Returning false keeps the plugin from closing the view itself; Hide does the hiding
            // and destroying instead.
            return false;
        }

        private void ClickButton(GameObject go)
        {
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");

            // The sound and Hide run for any sender, but the callback runs only for _btn.
            if (go == _btn.gameObject)
            {
                if (_btnCb != null)
                {
                    _btnCb();
                }
            }

            Hide();
        }
        #endregion

        #region Private
        private void InitPanel()
        {
            // Registered once, in OnPanelAwake, rather than on each Show.
            _btn.gameObject.GetAddComponent<UIEventListener>().onClick = ClickButton;
        }

        private UniWebView CreateNewWebView()
        {
            UniWebView webview = null;
            webview = _webView.GetComponent<UniWebView>();

            if (webview != null)
            {
                // Destroy is deferred to the end of the frame, so the old component still exists
                // briefly while the new one is added. Only the new one gets the handlers.
                Destroy(webview);
            }

            webview = _webView.AddComponent<UniWebView>();
            webview.OnLoadComplete += OnLoadComplete;

            // Create a delegate to handle the message.
            // You may define as many message handler delegation functions as you need.
            webview.OnReceivedMessage += OnReceivedMessage;
            webview.OnWebViewShouldClose += OnWebViewShouldClose;
            // The insets are derived from the screen size and the UIRoot sizes in
            // GetCorrectionWebViewEdge.
            webview.insets = GetCorrectionWebViewEdge();
            webview.ShowToolBar(true);
            return webview;
        }

        private UniWebViewEdgeInsets GetCorrectionWebViewEdge()
        {
            // NOTE:需特別設定，根據UIRoot與UIPanel大小，重新調整webview的上下左右空間
            // (1) UIRoot「manualHeight」比Screen.height還大 (ex: Screen.height / 3 = 224)
            // (2) UIPanel「active height」比UIRoot「manualHeight」還大 (ex: aH(288) / mH(255))
            // 換言之，Screen.height / 3 < active height / manual height → 多了 (active height / manual height)/3 的值
            // 25% = 0.25

            int UIRootManualHeight = 1280;
            int UIRootManualWidth = 720;
            // Stays 0 when no UIRoot is found, so the default sizes add no extra height.
            int UIRootActiveHeight = 0;

            // 獲取「UIRoot」（此檢查應逐步捨棄，寫同一個對象拿的Manual一直到Screen去減但背了NGUI的Size去調變化過而已.）
            UIRoot root = SingletonBase<SceneManager>.Instance.CurScene.GetComponentInChildren<UIRoot>();

            if (root != null)
            {
                // 獲取「UIRoot」MF&MW&AH值
                UIRootManualHeight = root.manualHeight;
                UIRootManualWidth = root.manualWidth;
                // This is a quarter of the amount by which the active height exceeds the manual
                // height, added as-is to the top and bottom. For example, an active height of 1440
                // and a manual height of 1280 give 40.
                UIRootActiveHeight = (root.activeHeight - root.manualHeight) / 4;
            }
            else
            {
                Log.Warn("Find UIRoot fail, so set default value[height({0}),width({1})]", UIRootManualHeight, UIRootManualWidth);
            }

            // Multiplying before dividing keeps integer precision. With a 1080x1920 screen, a
            // 720x1280 manual size and no extra height, the results are top 113*1920/1280 = 169,
            // left 126*1080/720 = 189, bottom 135 and right 234.
            int sizeCorrectionTop = 113 * UniWebViewHelper.screenHeight / UIRootManualHeight + UIRootActiveHeight;
            int sizeCorrectionLeft = 126 * UniWebViewHelper.screenWidth / UIRootManualWidth;
            int sizeCorrectionBottom = 90 * UniWebViewHelper.screenHeight / UIRootManualHeight + UIRootActiveHeight;
            int sizeCorrectionRight = 156 * UniWebViewHelper.screenWidth / UIRootManualWidth;

            Log.Debug("root[h({0}),w({1}),activeh({2})], screen[h({3}),w({4})], webview[top({5}),left({6}),bottom({7}),right({8})]",
                    UIRootManualHeight, UIRootManualWidth, root != null ? root.activeHeight : 0,
                    UniWebViewHelper.screenHeight, UniWebViewHelper.screenWidth,
                    sizeCorrectionTop, sizeCorrectionLeft, sizeCorrectionBottom, sizeCorrectionRight
                );

            return new UniWebViewEdgeInsets(sizeCorrectionTop, sizeCorrectionLeft, sizeCorrectionBottom, sizeCorrectionRight);
        }

        /// <summary>
        /// 播放UITweener
        /// </summary>
        private void PlayTweener(bool isForward, EventDelegate.Callback finishCb = null)
        {
            // Direction-specific keys, such as "WebView(out)", let an in lock and an out lock
            // coexist.
            string lockKeyString = "WebView" + (isForward ? "(in)" : "(out)");

            SingletonBase<LockManager>.Instance.LockAll(lockKeyString);

            EventDelegate.Callback unlockCb = () => SingletonBase<LockManager>.Instance.UnlockAll(lockKeyString);
            // Added one-shot and before finishCb, so each tween releases its own lock when it
            // finishes.
            EventDelegate.Add(_uiPlayTween.onFinished, unlockCb, true);

            if (finishCb != null)
            {
                EventDelegate.Add(_uiPlayTween.onFinished, new EventDelegate(finishCb), true);
            }

            // Show plays group 0 and Hide plays group 1, both forward.
            _uiPlayTween.tweenGroup = isForward ? 0 : 1;
            _uiPlayTween.Play(true);

        }
        #endregion
    }
}
