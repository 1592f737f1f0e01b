/*
 * Runs the ranking sub-scene in one of two modes chosen by ZENROTOR.RunLua. In Lua mode, enabling
 * shows "ThemeRanking" with the current ranking object and game as integers, then resets the
 * ranking object to the top page; disabling hides the theme, and preload finishes at once.
 * Otherwise, preloading loads the ranking panel with Progress following the aggregator. Enabling
 * then logs a trace point, subscribes to the top-ranking reply and sends a ranking server command,
 * and the reply shows the panel and unsubscribes itself.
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
    public class SubSceneRanking : SceneBase 
        {
        public Transform _anchorCenter;        
        [SerializeField]
        private PanelRanking _panelRanking;	    
        [SerializeField]
        private HLuaBehaviour _luaPanelRanking;
    	
        
    	public SubSceneRanking()     
            {        		   
    	}
    	
    	protected override void OnPreAwakeDo() {	
            this.SceneName = "ranking";
        }
    	
    	protected override void OnSceneAwake() {   
            
        }        
        
        protected override void OnSceneStart() {     
                      
        }
                
        protected override void OnSceneUpdate() {                                     
        }    
        
        protected override void OnSceneEnabled() {                        
            // Uses the current scene's Progress, so nothing runs until that scene has finished
            // loading.
            if (IsPreloading || SceneManager.Instance.CurScene.Progress < 1)
            {
                return;
            }           
                      
            if (ZENROTOR.RunLua)
            {                
                // Both values are read before the reset on the next line, so the theme receives
                // the ranking object as it stood when the sub-scene opened.
                ProjLuaCalls.LuaShowTheme("ThemeRanking", new object[] { Convert.ToInt32(PlayerRanking.NowRankingObj), Convert.ToInt32(PlayerRanking.Game) });                
                // Resetting after use means the next open starts at the top page unless something
                // sets the ranking object again first.
                PlayerRanking.NowRankingObj = PanelRanking.RankingObj.RankTopPage;                
                return;
            }

            TracePointer.Instance.AddLog(TracePointDesignTable.PANEL_TITLEBAR_RANKING_BTN, null);
            // Subscribed before the request, so the reply finds its handler in place.
            PlayerData.Instance.PlayerRanking.Event.AddListener((UInt32)RankingEvent.EventCode.ReplyGetRankingTop, this.OnReplyGetRankingTop);
            RpcSender.RankingServerCmd(1, string.Empty);
        }
                
        protected override void OnSceneDisabled() { 
            // Removed before the preload and mode checks. In panel mode the reply handler may
            // already have removed it, in which case this removal comes second.
            PlayerData.Instance.PlayerRanking.Event.RemoveListener((UInt32)RankingEvent.EventCode.ReplyGetRankingTop, this.OnReplyGetRankingTop);
            if (this.IsPreloading) { return; }
            
            // In Lua mode no panel was ever loaded, so hiding the theme is the whole teardown.
            if (ZENROTOR.RunLua) { ProjLuaCalls.LuaHideTheme("ThemeRanking");return; }
            
            if (this._panelRanking != null) { 
                this._panelRanking.SetActive(false);                           
            }
        }    
        
        protected override void OnSceneDestroy() {                                   
        }	

        protected override void OnSceneSwitched()
        {            
        }

        #region override pre-load
        protected override void OnScenePreload() {
            this.SceneName = "ranking";
            this.StartCoroutine(this.LoadAsset());
        }
        
        IEnumerator LoadAsset() {
            if (ZENROTOR.RunLua)
            {
                // Lua mode loads no panel, so preload is settled before the coroutine ends.
                Progress=1;
                this.SetActive(false);
                this.IsPreloading = false;
                yield break;    
            }                    
                          
            CoroutineAggregator aggregator = new CoroutineAggregator();
            aggregator.AddCoroutine(PanelManager.Instance.LoadPanel("panel_ranking", this._anchorCenter), 0);
            
            IEnumerator enumerator = aggregator.ExecuteAll();
            while (enumerator.MoveNext())
            {
                // Progress follows the aggregator each frame instead of jumping to 1 up front, so
                // code waiting on Progress waits for the panel load.
                Progress = aggregator.Progress;
                yield return null;
            }
            this._panelRanking = PanelManager.Instance.GetPanel<PanelRanking>("panel_ranking");
            while (this._panelRanking.IsReady == false) yield return null;            
            
            // Read once more after the ready wait, so the aggregator's final value is the one
            // stored.
            Progress = aggregator.Progress;                                                  
            this.SetActive(false);                   
            this.IsPreloading = false;
                        
        }
        #endregion pre-load

        #region project
        private void OnReplyGetRankingTop(RankingEvent evt)
        {
            // Replies that arrive while inactive or preloading are ignored, and the listener stays
            // in place for a later reply.
            if (this.IsActive == false || this.IsPreloading == true) return;            

            // One-shot: once a reply is accepted, the listener removes itself, so further replies
            // do not reshow the panel until the next enable subscribes again.
            PlayerData.Instance.PlayerRanking.Event.RemoveListener((UInt32)RankingEvent.EventCode.ReplyGetRankingTop, this.OnReplyGetRankingTop);
            
            if(this._panelRanking != null)
                this._panelRanking.SetActive(true);
        }                
        #endregion project
    }        
}
