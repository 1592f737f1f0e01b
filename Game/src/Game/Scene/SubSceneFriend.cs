/*
 * Runs the friend sub-scene. Preloading loads the friend panel under the centre anchor in a
 * coroutine, waits until the panel reports ready, then deactivates the sub-scene and clears the
 * preloading flag. After that, each enable shows the friend panel and the shared title bar and
 * points the title bar's left button at closing this sub-scene; each disable hides both again.
 * Holding Escape during update also closes the current sub-scene, on every frame the key is down.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Game.Core.Util;
using Game.Core.Scene;
using Game.Core.Common;
using Game.Form.Table;
using Game.Project;
using Game.RpcImplement;
using Game.Project.Player;
using Game.Core.Gui.Panel;
using Game.Gui.Panel;
using Game.Project.Manager;

namespace Game.Scene
{
    public class SubSceneFriend : SceneBase 
        {
        /// <summary>
        /// Public so it can be set in the inspector; when it is left null, LoadAsset looks it up by
        /// relative path before loading the panel under it.
        /// </summary>
        public Transform _anchorCenter;
        private PanelFriend _panelFriend;
        public SubSceneFriend()            
        {
        }
        protected override void OnSceneAwake() {            
            this.SceneName = "friend";
        }
        protected override void OnSceneStart() {
                      
        }
        protected override void OnSceneUpdate() {
            if(Input.GetKey(KeyCode.Escape))
            {
                SceneManager.Instance.CurScene.CloseCurSubScene();
            }
        }
        protected override void OnSceneEnabled() {

                     
            // The panel reference is only filled once LoadAsset has finished, so an enable before
            // that shows nothing.
            if (this._panelFriend != null)
            {
                 
                _panelFriend.Show();                
                SceneGlobal.Instance.PanelTitle.Show();
                // The callback is replaced on every enable. It compares names so that a press
                // after another sub-scene has become current does not close that other one.
                SceneGlobal.Instance.PanelTitle.leftBtnCb = () =>
                {
                    if (SceneManager.Instance.CurScene.CurSubScene.SceneName.Equals(SceneName))
                    {
                        SceneManager.Instance.CurScene.CloseCurSubScene();
                    }
                };
            }                      
        }
        protected override void OnSceneDisabled() { 
            // During preload the disable is skipped, so the shared title bar is not hidden by a
            // sub-scene that has never been shown.
            if (this.IsPreloading) { return; }
            
            if (this._panelFriend != null) { 
                _panelFriend.Hide();
                SceneGlobal.Instance.PanelTitle.Hide();
            }
        }
        protected override void OnSceneDestroy() {
        }

        #region override pre-load
        protected override void OnScenePreload() {
            this.SceneName = "friend";            
            this.StartCoroutine(this.LoadAsset());
        }

        IEnumerator LoadAsset() {            
            if (this._anchorCenter == null) {
                this._anchorCenter = this.transform.FindChild("../ui_root/Camera/Anchor_Center");
            }
            // Progress reaches 1 before the panel has loaded, so anything waiting only on Progress
            // treats this sub-scene as loaded from the coroutine's first step.
            Progress =1;
            var panelFriendLoadRequest = SingletonBase<PanelManager>.Instance.LoadPanel("panel_friend", this._anchorCenter);
            while(!panelFriendLoadRequest.IsDone)
            {
                yield return null;
            }
            this._panelFriend = SingletonBase<PanelManager>.Instance.GetPanel<PanelFriend>("panel_friend");
            // A finished load request is not enough; the panel's own readiness is also polled,
            // once per frame.
            while (!_panelFriend.IsReady)
            {
                yield return null;
            }
            // IsPreloading is cleared after the deactivation, so any OnSceneDisabled call it
            // causes still takes the early return.
            this.SetActive(false);                               
            this.IsPreloading = false;
        }
        
        #endregion pre-load
    }
}
