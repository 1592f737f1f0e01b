/*
 * Runs the player profile sub-scene through a Lua theme. Enabling, once preloaded and once the
 * current scene's Progress has reached 1, shows "ThemePlayerProfile", and disabling hides it.
 * Preloading loads nothing and finishes in the coroutine's first step. A profile-reply handler
 * with a pending-reply counter unlocks "LobbyToProfile" and shows the profile panel when the count
 * reaches zero; disabling removes that handler from both profile reply events.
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
    public class SubScenePlayerInfo : SceneBase 
    {
        public Transform _anchorCenter;        
        
        [SerializeField]
        private PanelProfile _panelPlayerInfo;	    
        private HLuaBehaviour _panelPlayerinfo;
    	
        private int _replyProfileRpcCount;
        
    	public SubScenePlayerInfo()     
            {        		   
    	}
    	
    	protected override void OnPreAwakeDo() {	
            this.SceneName = "playerinfo";
        }
    	
        protected override void OnSceneAwake() {                        
        }        
        
        protected override void OnSceneStart() {                       
        }
                
        protected override void OnSceneUpdate() {
                                     
        }    
        
        protected override void OnSceneEnabled() {
            // Checks the Progress of the current scene from SceneManager, not this sub-scene's
            // own, so the theme waits for that scene to finish loading.
            if (IsPreloading || SceneManager.Instance.CurScene.Progress < 1)
            {
                return;
            }

            ProjLuaCalls.LuaShowTheme("ThemePlayerProfile");            
        }
                
        protected override void OnSceneDisabled() {
            // Both reply codes route to the same handler, so both are removed; this runs before
            // the preload check, so it happens on every disable.
            PlayerData.Instance.Info.Event.RemoveListener((UInt32)InfoEvent.EventCode.ReplyProfileInfo, this.OnReplyProfileInfo);
            PlayerData.Instance.Info.Event.RemoveListener((UInt32)InfoEvent.EventCode.ReplyProfileInfo2, this.OnReplyProfileInfo);
            
            if (this.IsPreloading) { return; }            

            // The theme is hidden only after preload, matching the enable side, which never shows
            // it during preload.
            ProjLuaCalls.LuaHideTheme("ThemePlayerProfile");            
        }    
        
        protected override void OnSceneDestroy() {                                   
        }	

        protected override void OnSceneSwitched()
        {            
        }

        protected override void OnScenePreload()
        {
            this.SceneName = "playerinfo";
            this.StartCoroutine(this.LoadAsset());
        }
        
        IEnumerator LoadAsset() {            
            // All state is settled before the coroutine ends at the yield break, so preload
            // completes within the StartCoroutine call itself.
            Progress =1;
            this.SetActive(false);                   
            this.IsPreloading = false;
            yield break;
        }      

        private void OnReplyProfileInfo(InfoEvent evt)
        {
            // Counts down pending profile replies. Only the reply that brings the count exactly to
            // zero unlocks and shows the panel; for example, a count of 2 needs two replies.
            --this._replyProfileRpcCount;
            if (this._replyProfileRpcCount != 0) return;
            
            LockManager.Instance.UnlockAll("LobbyToProfile");
            if (this._panelPlayerInfo != null)
            {
                this._panelPlayerInfo.SetActive(true);                
                SceneGlobal.Instance.PanelTitle.Show();
            }
            else
            {
                // With no panel to show, the sub-scene closes itself, but only while it is still
                // the current sub-scene.
                if(SceneManager.Instance.CurScene.CurSubScene != null && SceneManager.Instance.CurScene.CurSubScene.SceneName == this.SceneName) SceneManager.Instance.CurScene.CloseCurSubScene();
            }
        }
    }
}
