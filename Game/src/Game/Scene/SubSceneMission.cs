/*
 * Manages the mission sub-scene. Its panel is loaded once during preload, shown on enable and
 * hidden on disable. Unlike the sibling panel sub-scenes, LoadAsset copies the aggregator's
 * progress into Progress on every frame, so progress reflects the actual load. The steps run in
 * order: resolve the anchor, load panel_mission, wait for IsReady, deactivate the scene, then
 * clear IsPreloading. The shared title bar is never touched.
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
using Game.Core.Gui.Panel;
using Game.Project.Player;
using Game.Gui.Panel;
using Game.Core.Gui;
using Game.Project.Manager;

namespace Game.Scene
{
    /// <summary>
    /// Mission sub-scene. It shows its preloaded panel and reports real load progress.
    /// </summary>
    public class SubSceneMission : SceneBase 
        {
        /// <summary>
        /// Parent for the mission panel. If it is unset, LoadAsset looks it up beside ui_root.
        /// </summary>
        public Transform _anchorCenter;        
        [SerializeField]
        private PanelMission _panelMission;
        
        
    	public SubSceneMission()     
            {
    		   
    	}
    	
    	/// <summary>
    	/// Sets the name before Awake. OnScenePreload repeats the same string, so the two must stay
    	/// equal.
    	/// </summary>
    	protected override void OnPreAwakeDo() {	
            this.SceneName = "mission";
        }
    	
        protected override void OnSceneAwake() {            
            
        }        
        
        protected override void OnSceneStart() {
                      
        }                
        
        protected override void OnSceneUpdate() {
                                     
        }    
        
        protected override void OnSceneEnabled() {                                   
            // There is no IsPreloading check here. Until LoadAsset assigns the panel it is null,
            // and enabling shows nothing.
            if (this._panelMission != null)
            {               
                this._panelMission.Show();
            }
        }
                
        protected override void OnSceneDisabled() { 
            // LoadAsset's closing SetActive(false) arrives here while IsPreloading is still true,
            // so the panel is not hidden during preload.
            if (this.IsPreloading) { return; }
            
            if (this._panelMission != null) { 
                
                this._panelMission.Hide();
            }
        }    
        
        protected override void OnSceneDestroy() {                                   
        }	
        
        protected override void OnSceneSwitched()
        {            
        }
        
        #region override pre-load
        protected override void OnScenePreload() {
            this.SceneName = "mission";
            this.StartCoroutine(this.LoadAsset());
        }

        IEnumerator LoadAsset() {                    
            // Resolved relative to the parent, so the scene object must sit beside ui_root. A
            // value set in the inspector skips this lookup.
            if (this._anchorCenter == null) {
                this._anchorCenter = transform.FindChild("../ui_root/Camera/Anchor_Center");
            }
              
            CoroutineAggregator aggregator = new CoroutineAggregator();
            // A weight of 0 is passed; Progress comes from the aggregator, not from a fixed 1.
            aggregator.AddCoroutine(PanelManager.Instance.LoadPanel("panel_mission", this._anchorCenter), 0);            
            IEnumerator enumerator = aggregator.ExecuteAll();
            while (enumerator.MoveNext())
            {
                // Progress is updated each frame, so it stays below 1 until loading has finished.
                Progress = aggregator.Progress;
                yield return null;
            }
            // Looked up by the same name that was passed to LoadPanel above.
            this._panelMission = PanelManager.Instance.GetPanel<PanelMission>("panel_mission");
            while (this._panelMission.IsReady == false) yield return null;

            // Final progress is read after the panel is ready, so it tracks the aggregator's end
            // state.
            Progress = aggregator.Progress;
            // Deactivated before IsPreloading is cleared, so the disable handler returns early and
            // leaves the panel as it is.
            this.SetActive(false);                   
            this.IsPreloading = false;
        }        
        #endregion pre-load        
    }
}
