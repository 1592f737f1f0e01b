/*
 * Runs the item sub-scene. Preloading loads the item panel under the centre anchor through a
 * coroutine aggregator, then waits until the panel is ready. Once preloaded, each enable calls
 * LockAll under "LobbyToItem", subscribes to the backpack's item-list reply and sends the request;
 * the reply handler unlocks and shows the item panel and title bar. Disable unsubscribes and hides
 * them. A counter of pending replies ties the request to its handler, so the unlock happens only
 * when that count reaches zero.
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
using Game.Project.Player.Backpack;
using Game.RpcImplement;
using Game.Project.Player;
using Game.Core.Gui.Panel;
using Game.Gui.Panel;
using Game.Project.Manager;

namespace Game.Scene
{
    public class SubSceneItem : SceneBase 
        {
        public Transform _anchorCenter;        
        
        [SerializeField]
        private PanelItem _panelItem;
        
        /// <summary>
        /// Pending item-list replies. It is set to 1 before each request and decremented per reply,
        /// so the first reply takes it 1 -&gt; 0 and acts; a second reply would take it to -1 and
        /// be ignored until the next enable resets it.
        /// </summary>
        private int _replyItemRpcCount;
        
    	public SubSceneItem()     
            {
    		   
    	}
    	
    	protected override void OnPreAwakeDo() {	
            this.SceneName = "item";
        }
    	
        protected override void OnSceneAwake() {            
            
        }        
        
        protected override void OnSceneStart() {
                      
        }
                
        protected override void OnSceneUpdate() {
                                     
        }    
        
        protected override void OnSceneEnabled() {
            // Nothing is subscribed or requested until preloading has finished, because the reply
            // handler needs the panel reference that LoadAsset stores.
            if(this.IsPreloading || this.Progress < 1) return;
                       
            var backpackModule = PlayerData.Instance.Backpack;            
            // Subscribing before the request goes out keeps the reply from arriving with no
            // handler in place.
            backpackModule.Event.AddListener((UInt32)BackpackEventType.ReplyItemList, this.ReplyItemList);            
            // Released under the same key in ReplyItemList once the awaited reply comes in.
            LockManager.Instance.LockAll("LobbyToItem");
            this._replyItemRpcCount = 1;
            RpcSender.ItemCompositeList();
        }
                
        protected override void OnSceneDisabled() { 
            // Removed ahead of the preload check, so even a disable during preload leaves no
            // listener behind.
            PlayerData.Instance.Backpack.Event.RemoveListener((UInt32)BackpackEventType.ReplyItemList, this.ReplyItemList);
            if (this.IsPreloading) { return; }
            
            if (this._panelItem != null) { 
                
                this._panelItem.SetActive(false);                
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
            this.SceneName = "item";
            this.StartCoroutine(this.LoadAsset());
        }

        IEnumerator LoadAsset() {
            if (this._anchorCenter == null) {
                this._anchorCenter = transform.FindChild("../ui_root/Camera/Anchor_Center");
            }
            
            Progress =1;
            CoroutineAggregator aggregator = new CoroutineAggregator();
            aggregator.AddCoroutine(PanelManager.Instance.LoadPanel("panel_item", this._anchorCenter), 0);
            
            // Stepping the aggregator's enumerator by hand and yielding null after each step
            // spreads the load across frames.
            IEnumerator enumerator = aggregator.ExecuteAll();
            while (enumerator.MoveNext()) yield return null;
            
            this._panelItem = PanelManager.Instance.GetPanel<PanelItem>("panel_item");
            while (this._panelItem.IsReady == false) yield return null;
            
            // Deactivated before IsPreloading clears, so a disable raised by this still returns
            // early after unsubscribing.
            this.SetActive(false);                   
            this.IsPreloading = false;
        }
        #endregion pre-load

        #region project
        private void ReplyItemList(BackpackEvent e)
        {
            --this._replyItemRpcCount;
            if (this._replyItemRpcCount != 0) return;
            
            LockManager.Instance.UnlockAll("LobbyToItem");
            if (this._panelItem != null)
            {
                this._panelItem.SetActive(true);                
                SceneGlobal.Instance.PanelTitle.Show();
            }
            else
            {
                // Without a panel there is nothing to show, so the sub-scene closes itself, but
                // only while it is still the current sub-scene.
                if(SceneManager.Instance.CurScene.CurSubScene != null && SceneManager.Instance.CurScene.CurSubScene.SceneName == this.SceneName) SceneManager.Instance.CurScene.CloseCurSubScene();
            }
        }        
        #endregion project
    }
}
