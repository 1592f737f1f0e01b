/*
 * Manages the race list sub-scene. It preloads one panel and, when enabled, activates it together
 * with the shared title bar. Disabling reverses both once preload is over. OnScenePreload starts
 * LoadAsset, which resolves the anchor and loads panel_raceList. LoadAsset waits for the panel to
 * be ready, deactivates the scene and then clears IsPreloading. The title bar's left-button
 * callback is not set here, so it keeps whichever handler was last assigned elsewhere.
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
    /// Race list sub-scene, with panel and title bar handling matching the race sub-scene.
    /// </summary>
    public class SubSceneRaceList : SceneBase 
    {
        /// <summary>
        /// Parent for the race list panel. If the inspector leaves it unset, LoadAsset finds it
        /// beside ui_root.
        /// </summary>
        public Transform _anchorCenter;        
        
        [SerializeField]
        private PanelRaceList _panelRaceList;
      
    	public SubSceneRaceList()     
            {        		   
    	}
    	
    	/// <summary>
    	/// The name is set before Awake. OnScenePreload assigns the same string, and the two must
    	/// stay equal.
    	/// </summary>
    	protected override void OnPreAwakeDo() {	
            this.SceneName = "raceList";
        }
    	
        protected override void OnSceneAwake() {            
            
        }        
        
        protected override void OnSceneStart() {
                      
        }
                
        protected override void OnSceneUpdate() {
                                     
        }    
        
        protected override void OnSceneEnabled() {                      
                   
            // Null before preloading finishes; showing then does nothing, and the title bar is
            // left as it was.
            if (this._panelRaceList != null)
            {
                // The panel is activated directly with SetActive, not through Show, just as the
                // race sub-scene does.
                this._panelRaceList.SetActive(true);
                SceneGlobal.Instance.PanelTitle.Show();
            }
        }
                
        protected override void OnSceneDisabled() { 
            // Returning here stops the preload deactivation from hiding the title bar, which other
            // sub-scenes share.
            if (this.IsPreloading) { return; }
            
            if (this._panelRaceList != null) { 
                
                // Deactivated, not destroyed, so a later enable can reuse the panel without
                // loading it again.
                this._panelRaceList.SetActive(false);                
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
            this.SceneName = "raceList";
            this.StartCoroutine(this.LoadAsset());
        }

        IEnumerator LoadAsset() {
            if (this._anchorCenter == null) {
                // This path is relative to the parent, so moving the scene object away from
                // ui_root breaks the lookup.
                this._anchorCenter = transform.FindChild("../ui_root/Camera/Anchor_Center");
            }
            
            // Forced to 1 before loading, so progress does not track the panel load.
            Progress =1;
            CoroutineAggregator aggregator = new CoroutineAggregator();
            // The asset name is case-sensitive and must match the GetPanel name below.
            aggregator.AddCoroutine(PanelManager.Instance.LoadPanel("panel_raceList", this._anchorCenter), 0);
            
            IEnumerator enumerator = aggregator.ExecuteAll();
            while (enumerator.MoveNext()) yield return null;
            
            // Fetched only after the aggregator has finished, and by the same name used in
            // LoadPanel.
            this._panelRaceList = PanelManager.Instance.GetPanel<PanelRaceList>("panel_raceList");
            while (this._panelRaceList.IsReady == false) yield return null;
                                   
            // Deactivating while IsPreloading is still true keeps OnSceneDisabled from hiding the
            // shared title bar.
            this.SetActive(false);                   
            this.IsPreloading = false;
        }
        #endregion pre-load
    }
}
