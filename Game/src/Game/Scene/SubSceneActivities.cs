/*
 * Sub scene "activities". Preloading loads panel_activity under the center anchor and leaves the
 * sub scene inactive. Enabling then shows the panel together with the global title panel, and
 * disabling hides both. Progress is set to 1 before the panel load starts, so it does not track
 * that load.
 */
using System.Collections;
using UnityEngine;

namespace Game.Scene
{
    public class SubSceneActivities : Game.Core.Scene.SceneBase
    {
        public Transform _anchorCenter;

        [SerializeField]
        private Game.Gui.Panel.PanelActivity _panelActivity;

        /// <summary>
        /// SceneName is set here and again in OnScenePreload, so it is in place whichever of the
        /// two runs first.
        /// </summary>
        protected override void OnPreAwakeDo()
        {
            SceneName = "activities";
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
            // The title panel is shown only when the activity panel has loaded.
            if (_panelActivity != null)
            {
                _panelActivity.SetActive(true);

                Core.Common.SingletonBase<Core.Scene.SceneGlobal>.Instance.PanelTitle.Show();
            }
        }

        protected override void OnSceneDisabled()
        {
            // While preloading, disabling leaves the panel and the title alone.
            if (IsPreloading) return;

            if (_panelActivity != null)
            {
                _panelActivity.SetActive(false);

                Core.Common.SingletonBase<Core.Scene.SceneGlobal>.Instance.PanelTitle.Hide(true);
            }
        }

        protected override void OnSceneDestroy()
        {
        }

        protected override void OnSceneSwitched()
        {
        }

        protected override void OnScenePreload()
        {
            SceneName = "activities";

            StartCoroutine(LoadAsset());
        }

        private IEnumerator LoadAsset()
        {
            if (_anchorCenter == null)
            {
                // If no anchor was assigned, for example by SceneSlot2Play.AddSubScenes, it is
                // looked up by a path relative to this transform.
                _anchorCenter = transform.FindChild("../ui_root/Camera/Anchor_Center");
            }

            // Progress is marked complete before the panel load begins, so anything waiting on
            // Progress does not wait for this panel.
            Progress = 1;

            Core.Common.CoroutineAggregator aggregator = new Core.Common.CoroutineAggregator();
            aggregator.AddCoroutine(Core.Common.SingletonBase<Core.Gui.Panel.PanelManager>.Instance.LoadPanel("panel_activity", _anchorCenter));

            var enumerator = aggregator.ExecuteAll();
            while (enumerator.MoveNext())
            {
                yield return null;
            }

            // Fetched by the same name it was loaded with. The coroutine then waits until IsReady
            // is true.
            _panelActivity = Core.Common.SingletonBase<Core.Gui.Panel.PanelManager>.Instance.GetPanel<Gui.Panel.PanelActivity>("panel_activity");
            while (!_panelActivity.IsReady)
            {
                yield return null;
            }

            // SetActive(false) runs while IsPreloading is still true, so if it leads to
            // OnSceneDisabled, that method returns early. Only after this do enabling and
            // disabling show and hide the panel.
            SetActive(false);
            IsPreloading = false;
        }
    }
}
