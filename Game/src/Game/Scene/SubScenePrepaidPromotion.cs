/*
 * Manages the prepaid promotion sub-scene. It preloads a single panel and shows it on enable and
 * hides it on disable, without touching the title bar. OnScenePreload starts LoadAsset, which
 * resolves the anchor, loads the panel and waits for IsReady. LoadAsset then deactivates the scene
 * before it clears IsPreloading, and that order is what lets the disable handler skip hiding
 * during preload. The enable and disable handlers do nothing while the panel field is still null.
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
    /// <summary>
    /// Prepaid promotion sub-scene. Its panel asset is named panel_event_deposit.
    /// </summary>
    public class SubScenePrepaidPromotion : SceneBase 
        {
        /// <summary>
        /// Parent for the promotion panel. If the inspector leaves it empty, LoadAsset finds it
        /// beside ui_root.
        /// </summary>
        public Transform _anchorCenter;        
        
        [SerializeField]
        private PanelPrepaidPromotion _panelPrepaidPromotion;
        
        public SubScenePrepaidPromotion()     
            {        		   
    	}
    	
    	/// <summary>
    	/// Name is set before Awake. OnScenePreload assigns the same string, and the two must
    	/// match.
    	/// </summary>
    	protected override void OnPreAwakeDo() {	
            this.SceneName = "prepaidPromotion";
        }
    	
        protected override void OnSceneAwake() {            
            
        }        
        
        protected override void OnSceneStart() {
                      
        }
                
        protected override void OnSceneUpdate() {
                                     
        }    
        
        protected override void OnSceneEnabled() {                      
                   
            // Null until preloading is done, so an early enable does nothing.
            if (this._panelPrepaidPromotion != null)
            {
                this._panelPrepaidPromotion.Show();
            }
        }
                
        protected override void OnSceneDisabled() { 
            // Keeps the SetActive(false) at the end of preload from hiding the panel.
            if (this.IsPreloading) { return; }
            
            // The panel is hidden, not destroyed, so reopening needs no new load.
            if (this._panelPrepaidPromotion != null) { 
                
                this._panelPrepaidPromotion.Hide();
            }
        }    
        
        protected override void OnSceneDestroy() {                                   
        }	

        protected override void OnSceneSwitched()
        {            
        }
        
        #region override pre-load
        protected override void OnScenePreload() {
            this.SceneName = "prepaidPromotion";
            this.StartCoroutine(this.LoadAsset());
        }

        IEnumerator LoadAsset() {
            if (this._anchorCenter == null) {
                this._anchorCenter = transform.FindChild("../ui_root/Camera/Anchor_Center");
            }
            
            // Set to 1 before loading starts, so this sub-scene reports itself as loaded while its
            // panel is still on the way.
            Progress =1;
            CoroutineAggregator aggregator = new CoroutineAggregator();
            // This asset name differs from the class name and must match the GetPanel call below.
            aggregator.AddCoroutine(PanelManager.Instance.LoadPanel("panel_event_deposit", this._anchorCenter), 0);
            
            IEnumerator enumerator = aggregator.ExecuteAll();
            while (enumerator.MoveNext()) yield return null;
            
            // Uses the same asset name passed to LoadPanel, not a name derived from the class.
            this._panelPrepaidPromotion = PanelManager.Instance.GetPanel<PanelPrepaidPromotion>("panel_event_deposit");
            while (this._panelPrepaidPromotion.IsReady == false) yield return null;
            
            // IsPreloading is still true during this deactivation, so OnSceneDisabled returns
            // early. Clearing it afterwards lets later disables hide the panel.
            this.SetActive(false);                   
            this.IsPreloading = false;
        }
        #endregion pre-load
    }    
    
}
