using UnityEngine;
using System;
using Game.Core.Util;
using Game.Core.Scene;
using Game.Core.Common;
using Game.Context;
using Game.Form.Table;
using Game.Core.Plugs;
using Game.Project.UI;
using Game.Project.ProjEnum;
using Game.Core.Message;
using Game.Core.Net;
using Game.Project;
using Game.Project.GUI.Event;
using Game.Core.Net.Packet;
using Game.Project.PacketHandle;
using T_GAME;
using Game.Project.Lobby;
using Game.Context.UnityEvents;
using Game.Project.Player.Backpack.SubModule.Item;
using Game.RpcImplement;
using Game.Project.Player;
using Game.Core.Gui.Element;
using Game.Core.Gui.Panel;
using Game.Core.Bet;
using Game.Project.Creator;

namespace Game.Scene
{
    /// <summary>
    /// Board sub-scene that only toggles the shared platform message board popup.
    /// </summary>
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
            	
            // This runs even during preload, because there is no IsPreloading guard.
            SceneGlobal.Instance.PopupWndMgr.PlatformMessageBoard.Show();
        }
        
        protected override void OnSceneDisabled() {                           	
            SceneGlobal.Instance.PopupWndMgr.PlatformMessageBoard.Hide();
        }    
        
        protected override void OnSceneDestroy() {                                   
        }
        
        #region override pre-load
        protected override void OnScenePreload() {
            // Nothing needs loading, so preloading completes in a single synchronous step.
            this.SetActive(false);
            Progress =1;                  
            this.IsPreloading = false;
        }
        #endregion pre-load
    }
}
