/*
 * Manages the race sub-scene. Its panel is loaded during preload, and it is toggled together with
 * the shared title bar when the sub-scene is enabled or disabled. OnScenePreload names the scene
 * and starts LoadAsset, which resolves the anchor, loads panel_race and waits for IsReady.
 * LoadAsset then deactivates the scene and clears IsPreloading, in that order. Unlike the friend
 * sub-scene, no back-button callback is set on the title bar.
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
    /// Race sub-scene. It shows its panel together with the shared title bar.
    /// </summary>
    public class SubSceneRace : SceneBase 
        {
        /// <summary>
        /// Parent for the race panel. It is filled in by a relative lookup when not set in the
        /// inspector.
        /// </summary>
        public Transform _anchorCenter;        
        
        [SerializeField]
        private PanelRace _panelRace;
      
    	public SubSceneRace()     
            {
    		   
    	}
    	
    	/// <summary>
    	/// Runs before Awake, so the name is ready early. OnScenePreload sets the same string
    	/// again.
    	/// </summary>
    	protected override void OnPreAwakeDo() {	
            this.SceneName = "race";
        }
    	
        protected override void OnSceneAwake() {            
            
        }
        
        protected override void OnSceneStart() {
                      
        }
                
        protected override void OnSceneUpdate() {
                                     
        }    
        
        protected override void OnSceneEnabled() {                      
                   
            // Null until LoadAsset finishes, so an early enable shows neither the panel nor the
            // title bar.
            if (this._panelRace != null)
            {
                // The panel and title bar are toggled together, and disable reverses both.
                this._panelRace.SetActive(true);
                SceneGlobal.Instance.PanelTitle.Show();
            }
        }
                
        protected override void OnSceneDisabled() { 
            // Preload ends by disabling this scene, and this return keeps that from hiding the
            // shared title bar.
            if (this.IsPreloading) { return; }
            
            // The title bar is hidden only when the panel exists, which mirrors the condition on
            // the enable path.
            if (this._panelRace != null) { 
                
                this._panelRace.SetActive(false);                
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
            this.SceneName = "race";
            this.StartCoroutine(this.LoadAsset());
        }

        IEnumerator LoadAsset() {
            if (this._anchorCenter == null) {
                // Found through the parent, so the scene object must sit beside ui_root.
                this._anchorCenter = transform.FindChild("../ui_root/Camera/Anchor_Center");
            }
            
            // Progress is forced to 1 before loading, not tracked.
            Progress =1;
            CoroutineAggregator aggregator = new CoroutineAggregator();
            aggregator.AddCoroutine(PanelManager.Instance.LoadPanel("panel_race", this._anchorCenter), 0);
            
            IEnumerator enumerator = aggregator.ExecuteAll();
            while (enumerator.MoveNext()) yield return null;
            
            // Looked up with the same name that was given to LoadPanel above.
            this._panelRace = PanelManager.Instance.GetPanel<PanelRace>("panel_race");            
            while (this._panelRace.IsReady == false) yield return null;            
                                   
            // IsPreloading is still true here, so the disable handler skips hiding the panel and
            // title bar. It is cleared only afterwards.
            this.SetActive(false);                   
            this.IsPreloading = false;
        }
        #endregion pre-load
    }
}
