/*
 * Shows the shared gold bank panel from SceneGlobal while this sub-scene is enabled and hides it
 * again when disabled. It loads no panel of its own and keeps no state.
 */
using UnityEngine;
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
    public class SubSceneGoldBank : SceneBase 
        {
        
    	public SubSceneGoldBank()     
            {
    		   
    		   
    	}
    	
        protected override void OnSceneAwake() {            
            // The name is the only setup here, since the panel it toggles is owned by SceneGlobal
            // and not loaded by this class.
            this.SceneName = "goldbank";
        }
        
        protected override void OnSceneStart() {
                      
        } 
        
        protected override void OnSceneEnabled() {    
        	
            SceneGlobal.Instance.PanelGoldBank.Show();
        }
        
        protected override void OnSceneDisabled() {               
        	
            SceneGlobal.Instance.PanelGoldBank.Hide();
        }    
        
        protected override void OnSceneUpdate() {
                                             
        }
        
        protected override void OnSceneDestroy() {                                   
        }	
    }
}
