/*
 * Opens the store sub-scene. Preload loads the panel_store panel and waits for it to be ready,
 * with Progress reported as 1 from the start. An enable that comes after preload and the main
 * scene have finished subscribes ReplyLoadStore to the store manager's event, locks the UI under
 * the LobbyToStore key and sends the store load request. The reply handler unlocks, then either
 * shows the store panel and title bar or, with no panel, closes this sub-scene. Disabling
 * unsubscribes and hides the panel and title bar.
 */
using UnityEngine;
using System.Collections;
using Game.Core.Scene;
using Game.Core.Gui.Panel;
using Game.Core.Common;
using Game.Utility;
using Game.Project;
using Game.Project.Player;
using Debug = UnityEngine.Debug;
using Game.Project.Manager;

namespace Game.Scene
{
    /// <summary>
    /// 导航面板——store
    /// </summary>
    public class SubSceneStore : SceneBase
    {
        public Transform _anchorCenter;
        [SerializeField]
        private Gui.Panel.PanelStore _panelStore;

        //收到陈列柜应答数目
        private int _replyStoreRpcCount = 0;

        #region SceneBase

        #region life cycle

        protected override void OnPreAwakeDo()
        {
            SceneName = "store";
        }

        protected override void OnSceneAwake()
        {
        }

        protected override void OnSceneStart()
        {
        }

        protected override void OnSceneUpdate()
        {
        }

        protected override void OnSceneEnabled()
        {
            // The method returns before subscribing or locking, so an early enable sends no
            // request.
            if (IsPreloading || SingletonBase<SceneManager>.Instance.CurScene.Progress < 1)
            {
                //等待预加载完
                return;
            }

            //数据
            PlayerData.Instance.StoreManager.Event.AddListener(1, ReplyLoadStore);
            // The lock is released only in ReplyLoadStore, under the same key.
            LockManager.Instance.LockAll("LobbyToStore");
            // The count is set before the request goes out, so a reply that arrives immediately
            // still finds it at 1.
            _replyStoreRpcCount = 1;
            RpcImplement.RpcSender.LoadStore();
        }

        protected override void OnSceneDisabled()
        {
            if (IsPreloading)
            {
                return;
            }

            //数据
            PlayerData.Instance.StoreManager.Event.RemoveListener(1, ReplyLoadStore);

            //UI
            if (_panelStore != null)
            {
                _panelStore.SetActive(false);
                // The shared title bar is hidden too, which pairs with the Show call in
                // ReplyLoadStore.
                SceneGlobal.Instance.PanelTitle.Hide(true);
            }
        }

        protected override void OnSceneDestroy()
        {
        }

        protected override void OnSceneSwitched()
        {
        }

        #endregion

        #region preload

        protected override void OnScenePreload()
        {
            SceneName = "store";
            StartCoroutine(LoadAsset());
        }

        /// <summary>
        /// 加载资源
        /// </summary>
        /// <returns></returns>
        private IEnumerator LoadAsset()
        {
            if (null == _anchorCenter)
            {
                _anchorCenter = transform.FindChild("../ui_root/Camera/Anchor_Center");
            }
            // Progress is reported as complete before loading begins, and the loading loop below
            // never updates it.
            Progress = 1;

            CoroutineAggregator aggregator = new CoroutineAggregator();

            //UI
            aggregator.AddCoroutine(PanelManager.Instance.LoadPanel("panel_store", _anchorCenter), (int)eRequestPriority.MEDIUM);
            IEnumerator enumerator = aggregator.ExecuteAll();
            while (enumerator.MoveNext())
            {
                yield return null;
            }

            //陈列柜
            _panelStore = PanelManager.Instance.GetPanel<Gui.Panel.PanelStore>("panel_store");
            while (false == _panelStore.IsReady)
            {
                yield return null;
            }

            SetActive(false);
            IsPreloading = false;
        }

        #endregion

        #endregion

        #region function

        private void ReplyLoadStore(object e)
        {
            _replyStoreRpcCount--;
            // Only the reply that brings the count to exactly zero acts. Extra replies drive it
            // negative and are ignored until the next enable resets it to 1.
            if (_replyStoreRpcCount == 0)
            {
                LockManager.Instance.UnlockAll("LobbyToStore");
                //UI
                if (_panelStore != null)
                {
                    _panelStore.SetActive(true);
                    SceneGlobal.Instance.PanelTitle.Show();
                }
                else
                {
                    // The sub-scene is closed only if it is still the current one, judged by name,
                    // so a late reply does not close a different sub-scene.
                    if (SceneManager.Instance.CurScene.CurSubScene != null && SceneManager.Instance.CurScene.CurSubScene.SceneName == SceneName)
                    {
                        SceneManager.Instance.CurScene.CloseCurSubScene();	//不显示
                    }
                }
            }
        }

        #endregion
    }
}
