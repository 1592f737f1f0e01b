/*
 * Runs the mail sub-scene. Preloading loads the message center panel and the message detail panel
 * under the centre anchor in one aggregator, then waits until both report ready. Once preloaded,
 * each enable calls LockAll under "LobbyToMessageCenter", subscribes to the message-list reply and
 * requests the list; the reply handler unlocks, then shows the message center panel with the title
 * bar. Disabling unsubscribes and hides the center panel and the title bar.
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
    public class SubSceneMail : SceneBase 
        {
        public Transform _anchorCenter;        
        
        /// <summary>
        /// Serialized, so a reference can come from the scene, but LoadAsset overwrites it with the
        /// panel fetched from PanelManager.
        /// </summary>
        [SerializeField]
        private PanelMessageCenter _panelMailCenter;
        
        [SerializeField]
        private PanelMessageDetail _panelMailDetail;
        
    	public SubSceneMail()     
            {
    		   
    	}
    	
    	protected override void OnPreAwakeDo() {	
            this.SceneName = "mail";
        }
    	
        protected override void OnSceneAwake() {            
            
        }        
        
        protected override void OnSceneStart() {
                      
        }
                
        protected override void OnSceneUpdate() {
                                     
        }    
        
        protected override void OnSceneEnabled() {
            // Both conditions must hold, preloading finished and Progress at 1; otherwise no
            // listener is added and no request is sent.
            if(this.IsPreloading || this.Progress < 1) return;
            
            // The listener goes in before the request, so the reply cannot come back unhandled.
            PlayerData.Instance.Message.Event.AddListener((UInt32)MessageEventType.ReplyMessageList, this.OnReplyMessageList);
            // Released under the same key in OnReplyMessageList. No counter gates the unlock here,
            // so every reply received while subscribed unlocks and shows the panel.
            LockManager.Instance.LockAll("LobbyToMessageCenter");
            RpcSender.GetMessageList();
        }
                
        protected override void OnSceneDisabled() {        
            // Unsubscribing comes before the preload check, so it happens on every disable.
            PlayerData.Instance.Message.Event.RemoveListener((UInt32)MessageEventType.ReplyMessageList, this.OnReplyMessageList);
            
            if (this.IsPreloading) { return; }
            
            if (this._panelMailCenter != null) { 
                
                this._panelMailCenter.SetActive(false);
                SceneGlobal.Instance.PanelTitle.Hide();
            }            
        }    
        
        protected override void OnSceneDestroy() {                                   
        }	

        protected override void OnSceneSwitched()
        {            
        }
        
        #region override pre-load
        protected override void OnScenePreload() {
            this.SceneName = "mail";
            this.StartCoroutine(this.LoadAsset());
        }
        
        IEnumerator LoadAsset() {
            if (this._anchorCenter == null) {
                this._anchorCenter = transform.FindChild("../ui_root/Camera/Anchor_Center");
            }
            
            Progress =1;
            CoroutineAggregator aggregator = new CoroutineAggregator();
            aggregator.AddCoroutine(PanelManager.Instance.LoadPanel("panel_message_center", this._anchorCenter), 0);
            // Both loads are queued in the same aggregator and driven by the single enumerator
            // loop below.
            aggregator.AddCoroutine(PanelManager.Instance.LoadPanel("Panel_message_detail", this._anchorCenter), 0);
            
            IEnumerator enumerator = aggregator.ExecuteAll();
            while (enumerator.MoveNext()) yield return null;
            
            this._panelMailCenter = PanelManager.Instance.GetPanel<PanelMessageCenter>("panel_message_center");
            this._panelMailDetail = PanelManager.Instance.GetPanel<PanelMessageDetail>("Panel_message_detail");
            while (this._panelMailCenter.IsReady == false || this._panelMailDetail.IsReady == false) yield return null;
            
            // Deactivated before IsPreloading clears, so a disable raised by it still returns
            // early after removing the listener.
            this.SetActive(false);                   
            this.IsPreloading = false;
        }
        #endregion pre-load

        #region project                        
        private void OnReplyMessageList(MessageEvent e)
        {            
            LockManager.Instance.UnlockAll("LobbyToMessageCenter");
            if (this._panelMailCenter != null)
            {
                this._panelMailCenter.SetActive(true);                
                SceneGlobal.Instance.PanelTitle.Show();
            }
            else
            {
                // With no center panel there is nothing to show, so the sub-scene closes itself if
                // it is still the current one.
                if(SceneManager.Instance.CurScene.CurSubScene != null && SceneManager.Instance.CurScene.CurSubScene.SceneName == this.SceneName) SceneManager.Instance.CurScene.CloseCurSubScene();
            }
        }        
        #endregion project
    }
}
