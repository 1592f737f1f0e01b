/*
 * Loads one panel during preload, then shows it when the sub-scene is enabled and hides it when
 * disabled. OnScenePreload sets the name and starts LoadAsset. LoadAsset resolves the anchor,
 * loads panel_lucky_deposit under it and waits until the panel is ready. It then deactivates the
 * scene and only after that clears IsPreloading. The panel field is the only state the handlers
 * share, and each handler acts only once it is set.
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

namespace Game.Scene
{
    /// <summary>
    /// Lucky-deposit sub-scene. It shows its preloaded panel when enabled and does not touch the
    /// title bar.
    /// </summary>
    public class SubSceneLuckyDeposit : SceneBase 
    {
        /// <summary>
        /// Parent for the loaded panel. If the inspector leaves it unset, LoadAsset fills it in
        /// through a path relative to the parent.
        /// </summary>
        public Transform _anchorCenter;        
        
        [SerializeField]
        private PanelLuckyDeposit _panelLuckyDeposit;
        
        public SubSceneLuckyDeposit()     
            {        		   
    	}
    	
    	/// <summary>
    	/// Runs before Awake, so the name is ready during Awake. OnScenePreload assigns the same
    	/// string, so the two must stay equal.
    	/// </summary>
    	protected override void OnPreAwakeDo() {	
            this.SceneName = "luckyDeposit";
        }
    	
        protected override void OnSceneAwake() {            
            
        }        
        
        protected override void OnSceneStart() {
                      
        }
                
        protected override void OnSceneUpdate() {
                                     
        }    
        
        protected override void OnSceneEnabled() {                      
                   
            // The panel stays null until LoadAsset has finished, so an early enable shows nothing.
            if (this._panelLuckyDeposit != null)
            {
                this._panelLuckyDeposit.Show();
            }
        }
                
        protected override void OnSceneDisabled() { 
            // The SetActive(false) made during preload must not hide the panel.
            if (this.IsPreloading) { return; }
            
            if (this._panelLuckyDeposit != null) { 
                
                this._panelLuckyDeposit.Hide();
            }
        }    
        
        protected override void OnSceneDestroy() {                                   
        }	

        protected override void OnSceneSwitched()
        {            
        }
        
        #region override pre-load
        protected override void OnScenePreload() {
            this.SceneName = "luckyDeposit";
            this.StartCoroutine(this.LoadAsset());
        }
        
        IEnumerator LoadAsset() {
            if (this._anchorCenter == null) {
                this._anchorCenter = transform.FindChild("../ui_root/Camera/Anchor_Center");
            }
            
            // Set before loading begins, so progress reads as complete while the panel is still on
            // its way.
            Progress =1;
            CoroutineAggregator aggregator = new CoroutineAggregator();
            // The weight of 0 changes nothing, because Progress is already 1. The asset name must
            // match the GetPanel lookup below.
            aggregator.AddCoroutine(PanelManager.Instance.LoadPanel("panel_lucky_deposit", this._anchorCenter), 0);
            
            IEnumerator enumerator = aggregator.ExecuteAll();
            while (enumerator.MoveNext()) yield return null;
            
            // Fetched only after the aggregator has run to completion, so the load request has
            // finished by now.
            this._panelLuckyDeposit = PanelManager.Instance.GetPanel<PanelLuckyDeposit>("panel_lucky_deposit");
            while (this._panelLuckyDeposit.IsReady == false) yield return null;
            
            // Deactivating while IsPreloading is still true makes OnSceneDisabled return early.
            // Swapping these two lines would hide the panel during preload.
            this.SetActive(false);                   
            this.IsPreloading = false;
        }           
        #endregion pre-load
    }
}
