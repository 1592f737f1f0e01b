/*
 * Tracks the state of a mahjong table as a set of flags on a singleton Unity component. StartUp
 * activates its GameObject, whose OnEnable registers two handlers on the MjData event hub: the
 * deal-all-tiles RPC marks the game started and its info complete, and the retransmittal RPC does
 * the same plus marking the dice finished and the game as a reconstruction. ShutDown deactivates
 * the object and then clears the flags and MjData's game-info and tile data.
 */
using Game.Core.Common;
using Game.Project.Player;

namespace Game.Project.Mj
{
    
    public class BoardManager : SingletonBase<BoardManager>
    {
        public enum Dealing
        {
            Not,
            InProgress,
            Done,
        }

		public BoardManager()
		{

		}

		// 遊戲啟動
		public bool StartUpGame {
			get;
			set;
		}

		// 重構遊戲中
		public bool IsReconstructGame {
			get;
			set;
		}

		// 牌局資料是否完成
		public bool IsGameInfoDataDone {
			get; 
			private set;
		}
		public bool IsDiceEnd {
			get;
			set;
		}

        // 重連座位
		public bool IsReconnectInTable{
			get;
			set;
		}

		// 要再局回顧
		public bool WantPlayAgain {
			get;
			set;
		}


        /// <summary>
        /// Looks MjData up through PlayerData on every access rather than caching it.
        /// </summary>
        private Game.Project.Player.MjData MjData {
            get { return SingletonBase<PlayerData>.Instance.GetPlatformGameData<Game.Project.Player.MjData>(); }
        }


        private void OnEnable()
        {
            // Registration checks HasListener first, so enabling again leaves at most one copy of
            // each handler.
            RpcReceiveListenerEnable(true);
        }

        private void OnDisable()
        {
            
        }

        public void StartUp()
        {
        	// Returns early when already active, so a second StartUp has no further effect.
        	if(this.gameObject.activeSelf == true)
        	{
        		return;
        	}

        	this.gameObject.SetActive(true);
        }
        public void ShutDown()
        {
        	// When already inactive ShutDown returns before ResetRecord, so flags and MjData are
        	// not reset.
        	if(this.gameObject.activeSelf == false)
        	{
        		return;
        	}

			this.gameObject.SetActive(false);

        	ResetRecord();
        }

        /// <summary>
        /// Resets the flags and reinitialises MjData's GameInfoData and TilesData;
        /// IsReconstructGame is not touched here and is set by whichever RPC arrives next.
        /// </summary>
        public void ResetRecord()
        {
            StartUpGame = false;
            IsGameInfoDataDone = false;
            IsDiceEnd = false;
            IsReconnectInTable = false;
            WantPlayAgain = false;
            SingletonBase<PlayerData>.Instance.GetPlatformGameData<MjData>().GameInfoData.Init();
            SingletonBase<PlayerData>.Instance.GetPlatformGameData<MjData>().TilesData.Init();
        }

		#region RpcReceiver


		private void RpcReceiveListenerEnable(bool enable)
		{
			if( enable )
			{
			    if (!SingletonBase<PlayerData>.Instance.GetPlatformGameData<MjData>().Event.HasListener((int)MjDefine.EventType.MJ_DealAllTilesRpc, MJ_DealAllTilesRpc))
                    SingletonBase<PlayerData>.Instance.GetPlatformGameData<MjData>().Event.AddListener((int)MjDefine.EventType.MJ_DealAllTilesRpc, MJ_DealAllTilesRpc);
                if (!SingletonBase<PlayerData>.Instance.GetPlatformGameData<MjData>().Event.HasListener((int)MjDefine.EventType.MJ_RetransmittalRpc, MJ_ReconstructRpc))
                    SingletonBase<PlayerData>.Instance.GetPlatformGameData<MjData>().Event.AddListener((int)MjDefine.EventType.MJ_RetransmittalRpc, MJ_ReconstructRpc);
			} else {
		    if (SingletonBase<PlayerData>.Instance.GetPlatformGameData<MjData>().Event.HasListener((int)MjDefine.EventType.MJ_DealAllTilesRpc, MJ_DealAllTilesRpc))
                    SingletonBase<PlayerData>.Instance.GetPlatformGameData<MjData>().Event.RemoveListener((int)MjDefine.EventType.MJ_DealAllTilesRpc, MJ_DealAllTilesRpc);
			if (SingletonBase<PlayerData>.Instance.GetPlatformGameData<MjData>().Event.HasListener((int)MjDefine.EventType.MJ_RetransmittalRpc, MJ_ReconstructRpc))
                    SingletonBase<PlayerData>.Instance.GetPlatformGameData<MjData>().Event.RemoveListener((int)MjDefine.EventType.MJ_RetransmittalRpc, MJ_ReconstructRpc);
			}
		}

        private void MJ_DealAllTilesRpc(MjEvent evt)
        {
            // A normal deal marks data complete and the game started, and clears IsReconstructGame
            // if a retransmittal had set it.
            IsGameInfoDataDone = true;
            StartUpGame = true;
            IsReconstructGame = false;
        }

        private void MJ_ReconstructRpc(MjEvent evt)
        {
            //receive big packet and reconstruct everything
            
            IsDiceEnd = true;
            // Sets IsDiceEnd as well, which the deal handler leaves alone, and flags the state as
            // reconstructed.
            IsGameInfoDataDone = true;
            StartUpGame = true;
            IsReconstructGame = true;
        }

		#endregion RpcReceiver

    }// end of class
}
