/*
 * Shows the platform message board popup from the shared popup window manager while this sub-scene
 * is enabled and hides it when disabled. It has nothing to load, so its preload finishes at once.
 */
using UnityEngine;
using System;
using Game.Core.Util;
using Game.Core.Scene;
using Game.Core.Common;
using Game.Form.Table;
using Game.Project;
using Game.RpcImplement;
using Game.Project.Player;
using Game.Core.Gui.Panel;

namespace Game.Scene
{
    public class SubSceneMessageBoard : SceneBase 
        {        	
    	public SubSceneMessageBoard()     
            {        		   
    	}
    	
        protected override void OnSceneAwake() {            
            this.SceneName = "messageBoard";
        }
        
        protected override void OnSceneStart() {
                      
        } 

        protected override void OnSceneUpdate() {
                                             
        }
        
        protected override void OnSceneEnabled() {
            	
            // The popup belongs to SceneGlobal's popup manager, so this sub-scene only toggles its
            // visibility and holds no reference.
            SceneGlobal.Instance.PopupWndMgr.PlatformMessageBoard.Show();
        }
        
        protected override void OnSceneDisabled() {                           	
            SceneGlobal.Instance.PopupWndMgr.PlatformMessageBoard.Hide();
        }    
        
        protected override void OnSceneDestroy() {                                   
        }
        
        #region override pre-load
        protected override void OnScenePreload() {
            // Preload completes synchronously: the sub-scene is deactivated, Progress set to 1 and
            // the preloading flag cleared, with no coroutine, since nothing is loaded.
            this.SetActive(false);
            Progress =1;                  
            this.IsPreloading = false;
        }
        #endregion pre-load
    }
}
