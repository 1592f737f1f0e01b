/*
 * Drives the in-game mahjong table screen: it turns game state held in MjData and events from the
 * game server into animations, sounds and menus across the tile, board, info and settlement
 * controls. Turning the panel on registers one handler per server event type on MjData's event
 * hub, and turning it off removes them again. A fresh round starts with StartGame, which fills in
 * the board and runs the opening sequence of coroutines one after another. A reconnect uses
 * ReconstructGame, which draws the current table straight from the stored tile data. The player's
 * menu choices go back to the server through RpcSender. The round and game settlement views are
 * built from the GameInfoData snapshot when the matching events arrive.
 */
using TitanUtil;
using Game.Core;
using Game.Core.Asset;
using Game.Core.Common;
using Game.Core.Gui.Panel;
using Game.Core.Scene;
using Game.Core.Util;
using Game.Gui.Component;
using Game.RpcImplement;
using Game.Project;
using Game.Project.Data;
using Game.Project.Mj;
using Game.Project.Player;
using Game.Scene;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using com.telveza.mars;

namespace Game.Gui.Panel
{
	/// <summary>
	/// One instance owns the whole table view. Handlers run in response to MjData events, so most
	/// methods read the shared _mjData state instead of taking arguments. The four UI controls are
	/// assigned in the inspector and are used without null checks, except the certificate view.
	/// </summary>
	public class PanelPlay : PanelBase {
        [SerializeField]
		private UiMjTileControl _uiMjTileControl = null;

        [SerializeField]
        private UiMjBoardControl _uiMjBoardControl = null;

        [SerializeField]
        private UiMjInfoControl _uiMjInfoControl = null;

        [SerializeField]
        private UiMjSettlementControl _uiMjSettlementControl = null;

        [SerializeField]
        private UiLobbyCertificate _uiLobbyCertificate = null;

        [SerializeField]
        private UiChatMessage _uiChatMessage = null;

        /// <summary>
        /// Scene reference, set both on start and when the parent is assigned. Used for background
        /// music and voice playback in the opening sequence, on ready hands and at game start.
        /// </summary>
        ScenePlay sPlay;

        /// <summary>
        /// Armed by StartGame and cleared by the first SHOW_CURRENT_TURN handled in WhoseTurn.
        /// While it is set, that first turn event also fires the dealer's opening draw. MjOpen
        /// reads it at the end of the opening animation to choose between showing and clearing the
        /// prepare-to-play indicator.
        /// </summary>
        private bool isFirstTakeTile = false;
        /// <summary>
        /// Set in WhoseTurn on the first turn only when the user is the dealer. It is consumed by
        /// the next DO_DISCARD timer in ShowTimer, which then uses a fixed 9 in place of the
        /// configured timer.
        /// </summary>
        private bool needFirstTakeTileTimeout = false;
        /// <summary>
        /// Set in ShowActionChoice when the user is in ready hands, has a win option and it is
        /// their turn; the last hand tile is then already shown as drawn. ShowDiscard clears it and
        /// uses the plain Discard animation instead of DiscardAtListen for that one discard.
        /// </summary>
        private bool isGetReadyHandTile = false;

        /// <summary>
        /// Shared game model, fetched once on awake. All handlers read from and write to it: player
        /// info, tile lists, directive, timers, remaining tile count and settlement data.
        /// </summary>
        private MjData _mjData;

        /// <summary>
        /// Threshold for the share prompt in RoundChangePoint. Any scoring row whose second entry
        /// is at or above this value raises the share flag to 2.
        /// </summary>
        [SerializeField]
        int shareTai = 4;

        /// <summary>
        /// Public ready-hand marker. StartGame clears it, and ReconstructGame sets it to true if
        /// any seat's tile data is in ready hands after a reconnect.
        /// </summary>
        public bool isReadyHand = false;

        /// <summary>
        /// Runs before start, so _mjData is already available when OnSetActive or an event handler
        /// first runs.
        /// </summary>
        protected override void OnPanelAwake () {
            _mjData = PlayerData.Instance.GetPlatformGameData<MjData>();
        }

		/// <summary>
		/// The `as` cast leaves sPlay null if the current scene is not a ScenePlay; OnParentSetted
		/// can overwrite it from the panel's parent.
		/// </summary>
		protected override void OnPanelStart () {
            sPlay = SceneManager.Instance.CurScene as ScenePlay;
        }

        protected override void OnPanelEnable () {
		}

		protected override void OnPanelDisable () {
		}

		protected override void OnPanelUpdate () {
		}

		protected override void OnPanelDestroy () {
		}

        /// <summary>
        /// Takes the scene from the parent the panel is attached to. Calls that use sPlay depend on
        /// one of these two assignments having produced a ScenePlay.
        /// </summary>
        protected override void OnParentSetted () {
            sPlay = SceneParent as ScenePlay;
        }

        /// <summary>
        /// Activation and deactivation mirror each other: listeners, certificate and chat are
        /// switched on or off together. The board's board-character atlas is released before the
        /// asset manager's shared in-game atlas. InitUI runs only on activation, so a hidden panel
        /// keeps its last drawn state until it is shown again.
        /// </summary>
        protected override void OnSetActive (bool active) {
            Log.Debug("SetActive:{0}", active);

            if (active) {
                RpcListener(true);
                SetCertificate(true);

                _uiChatMessage.Show();

                InitUI();
            } else {
                RpcListener(false);
                SetCertificate(false);
                _uiChatMessage.Hide();
                _uiMjBoardControl.ReleaseMMAtlas();
                // 可能會有問題
                AssetsManager.Instance.ReleaseInGameMMAtlas();
            }
        }

        /// <summary>
        /// Clears the previous round's winner and the no-action-timeout flag. ShowTimer returns
        /// early while NoActionTimeout is true, so leaving it set would suppress every countdown in
        /// the new round.
        /// </summary>
        private void InitGameInfo() {
            _mjData.GameInfoData.ResultWinner = 0;
            _mjData.GameInfoData.NoActionTimeout = false;
        }

        /// <summary>
        /// Resets the three in-table controls. The settlement control is not touched here;
        /// GameOverAndFinalResult and the settlement buttons reset it themselves.
        /// </summary>
        public void InitUI() {
            _uiMjTileControl.Reset();
            _uiMjBoardControl.Reset();
            _uiMjInfoControl.Reset();
        }

        /// <summary>
        /// The certificate view is optional: a missing reference logs a warning and leaves the rest
        /// of activation to continue.
        /// </summary>
        private void SetCertificate(bool enabled) {
            if (null == _uiLobbyCertificate) {
                Log.Warn("_uiLobbyCertificate is null.");
                return;
            }
            if (enabled)
                _uiLobbyCertificate.Show();
            else
                _uiLobbyCertificate.Hide();
        }

        /// <summary>
        /// Binds the AI, cancel-AI and emotion buttons to their click handlers. Tapping a board
        /// character opens the player-info control with a UI sound. Emotions are reset at the end
        /// so none from a previous round stay on screen.
        /// </summary>
        private void SetAllBtnCb() {
            _uiMjBoardControl.SetAiBtn(true, AiBtnOnClick);
            _uiMjBoardControl.SetAiCancelBtn(true, AiCancelBtnOnClick);
            _uiMjBoardControl.SetEmotionBtn(true, EmotionBtnOnClick);

            // onclick mm sprite cb
            _uiMjBoardControl.SetOnClickMMSpriteCb ( () => {
                _uiMjInfoControl.Show ();
                SingletonBase<SceneGlobal>.Instance.PlaySound ( "sys_ui" );            
            } );


            _uiMjBoardControl.ResetEmotion();
        }

        /// <summary>
        /// For each wind from EAST to NORTH, SwitchPosition maps the wind to a screen-relative
        /// position id. That id is cast to the board's Pos enum and used to place that player's
        /// character in the idle pose with their role and clothes.
        /// </summary>
        private void SetMMs() {
            System.Action<uint> MMAction = wind => {
                MjPlayerInfo playerInfo = GameInfoData.GetMjPlayerInfo(wind);
                uint typeId = GameInfoData.SwitchPosition(wind);
                UiMjBoardControl.Pos boardPos = (UiMjBoardControl.Pos)typeId;
                _uiMjBoardControl.SetMMIdle(boardPos, playerInfo.RoleId, playerInfo.ClothesId);
            };
            for (uint wind = (uint)GameInfo.Wind.EAST; wind <= (uint)GameInfo.Wind.NORTH; wind++) {
                MMAction(wind);
            }
        }

        /// <summary>
        /// Same wind-to-screen mapping as SetMMs, but it writes each player's title onto their
        /// board slot.
        /// </summary>
        private void SetTitles() {
            System.Action<uint> titleAction = wind => {
                MjPlayerInfo playerInfo = GameInfoData.GetMjPlayerInfo(wind);
                uint typeId = GameInfoData.SwitchPosition(wind);
                UiMjBoardControl.Pos boardPos = (UiMjBoardControl.Pos)typeId;
                _uiMjBoardControl.SetTitle(boardPos, playerInfo.Title);
            };
            for (uint wind = (uint)GameInfo.Wind.EAST; wind <= (uint)GameInfo.Wind.NORTH; wind++) {
                titleAction(wind);
            }
        }

        /// <summary>
        /// Starts one voice-loading coroutine per seat and does not wait for them. The opening
        /// sequence can therefore begin before all voices finish loading.
        /// </summary>
        private void SetAllMMVoice() {
            System.Action<uint> MMAtcion = wind => {
                MjPlayerInfo playerInfo = GameInfoData.GetMjPlayerInfo(wind);
                uint typeId = GameInfoData.SwitchPosition(wind);
                UiMjBoardControl.Pos boardPos = (UiMjBoardControl.Pos)typeId;
                StartCoroutine(_uiMjBoardControl.LoadMMVoice(boardPos, playerInfo.RoleId));
            };
            for (uint wind = (uint)GameInfo.Wind.EAST; wind <= (uint)GameInfo.Wind.NORTH; wind++) {
                MMAtcion(wind);
            }
        }

        /// <summary>
        /// Fills the board with the round's bet, tai, wind round, remaining tiles and the user's
        /// own wind, money and gain. The dealer badge with DealerSerial is shown only when the user
        /// is the dealer; otherwise it is hidden and given 0. If the user is under AI control, the
        /// timer and both choice menus are cleared so no manual prompt remains. The inner loop then
        /// fills the info control for every seat and marks the dealer by comparing each wind with
        /// DealerWind.
        /// </summary>
        private void SetAllInfo() {
            bool has_dealer_sign = (_mjData.GameInfoData.DealerWind == _mjData.GameInfoData.UserWind);

            _uiMjBoardControl.SetBet(_mjData.GameInfoData.Bet);
            _uiMjBoardControl.SetTai(_mjData.GameInfoData.Tai);
            _uiMjBoardControl.SetRound(_mjData.GameInfoData.WindRound, _mjData.GameInfoData.DealerWind);
            _uiMjBoardControl.SetRemainTile(_mjData.GameInfoData.TotalTiles);
            _uiMjBoardControl.SetWind(_mjData.GameInfoData.UserWind);
            _uiMjBoardControl.SetDealer(has_dealer_sign, has_dealer_sign ? _mjData.GameInfoData.DealerSerial : 0);
            _uiMjBoardControl.SetMoney(GameInfoData.GetMjPlayerInfo(_mjData.GameInfoData.UserWind).NowPoint);
            _uiMjBoardControl.SetTotalGainPoint(GameInfoData.GetMjPlayerInfo(_mjData.GameInfoData.UserWind).TotalGainPoint);
            _uiMjBoardControl.SetDealerInfos((UiMjBoardControl.Pos)_mjData.GameInfoData.DealerPos, _mjData.GameInfoData.DealerSerial);
            bool isAi = GameInfoData.GetMjPlayerInfo(_mjData.GameInfoData.UserWind).PinchHit;
            _uiMjBoardControl.SetAiState(isAi);
            if (isAi) {
                _uiMjBoardControl.ResetTimer();
                _uiMjBoardControl.ResetActionChoiceMenu();
                _uiMjBoardControl.ResetActionTileChoiceMenu();
            }

            // set player info
            System.Action<uint> infoAction = wind => {
                uint typeId = GameInfoData.SwitchPosition(wind);
                UiMjInfoControl.Pos infoPos = (UiMjInfoControl.Pos)typeId;

                MjPlayerInfo playerInfo = GameInfoData.GetMjPlayerInfo(wind);
                _uiMjInfoControl.SetNickname(infoPos, playerInfo.Nickname);
                _uiMjInfoControl.SetLevel(infoPos, playerInfo.Level);
                _uiMjInfoControl.SetTitle(infoPos, string.Format("{0}/{1}", playerInfo.Title, playerInfo.Authenticate));
                _uiMjInfoControl.SetMoney(infoPos, playerInfo.NowPoint);
                _uiMjInfoControl.SetTotalGainPoint(infoPos, playerInfo.TotalGainPoint);
                _uiMjInfoControl.SetIcon(infoPos, playerInfo.RoleId);
                _uiMjInfoControl.SetDealer(infoPos, wind == _mjData.GameInfoData.DealerWind);
                _uiMjInfoControl.SetWind (infoPos, wind);
                _uiMjInfoControl.SetBattleRecord(infoPos,playerInfo.WinRoundTotal,playerInfo.WinPercent);
            };
            for (uint wind = (uint)GameInfo.Wind.EAST; wind <= (uint)GameInfo.Wind.NORTH; wind++) {
                infoAction(wind);
            }
        }

        /// <summary>
        /// Fresh-round entry point. UI and state are reset and filled before the opening coroutine
        /// starts. isFirstTakeTile must be true before MjOpen begins, because WhoseTurn and the end
        /// of MjOpen both read it. Once MjOpen is started, this method continues without waiting:
        /// it clears isReadyHand and starts the normal background music while the animation is
        /// still running.
        /// </summary>
        public void StartGame() {
            InitUI();
            InitGameInfo();
            SetAllBtnCb();
            SetAllInfo();
            SetMMs();
            SetTitles();
            SetAllMMVoice();

            _uiMjBoardControl.SetTimerPlaySound(true);

            isFirstTakeTile = true;
            StartCoroutine(MjOpen());
            isReadyHand = false;
            sPlay.PlayBgm ("game_normal1");
        }

        /// <summary>
        /// Queues the nine opening steps with indices 0 to 8 in the order listed, then advances the
        /// aggregator's enumerator once per frame until it is done. At the end, only when the user
        /// is the dealer, the prepare-to-play indicator is shown if no turn event has arrived yet.
        /// If WhoseTurn already cleared isFirstTakeTile during the animation, the indicator is
        /// reset instead.
        /// </summary>
        IEnumerator MjOpen() {
            CoroutineAggregator aggregator = new CoroutineAggregator();
            // 擲骰子轉圈
            aggregator.AddCoroutine(ShowCatchWindIndicate(), 0);
            // 擲骰子
            aggregator.AddCoroutine(ThrowDices(), 1);
            // 移動位置到骰子點
            aggregator.AddCoroutine(CatchWindPosition(), 2);
            // 定位骰子點
            aggregator.AddCoroutine(ShowWindIndicate(), 3);
            // 輪流配牌
            aggregator.AddCoroutine(DealAllHandTiles(), 4);
            // 排序
            aggregator.AddCoroutine(SortHandTiles(), 5);
            // 轉圈補花
            aggregator.AddCoroutine(ShowFillFlowerIndicate(), 6);
            // 補花
            aggregator.AddCoroutine(FillHandTiles(), 7);
            // 排序
            aggregator.AddCoroutine(SortHandTiles(), 8);

            IEnumerator ie = aggregator.ExecuteAll();
            while (ie.MoveNext()) { yield return null; }

            // for start dealer
            if (_mjData.GameInfoData.DealerWind == _mjData.GameInfoData.UserWind) {
                if (isFirstTakeTile) {
                    _uiMjBoardControl.ShowPreparePlayIndicate();
                } else {
                    _uiMjBoardControl.ResetPreparePlayIndicate();
                }

            }

        }

        /// <summary>
        /// The first three opening steps are skipped when BoardManager reports the dice already
        /// thrown. Each step finishes either at once or when the board control calls its completion
        /// callback.
        /// </summary>
        IEnumerator ShowCatchWindIndicate() {
            bool done = false;
            if (!BoardManager.Instance.IsDiceEnd) {
                _uiMjBoardControl.ShowCatchWindIndicate(() => { done = true; });
            } else {
                done = true;
            }

            while (!done) { yield return null; }
        }

        /// <summary>
        /// Plays the roll sound and animates the three dice values from DiceNumList; the list needs
        /// at least three entries. The completion callback sets IsDiceEnd, so the wind-catch steps
        /// of a later replay of the sequence are skipped.
        /// </summary>
        IEnumerator ThrowDices() {
            bool done = false;
            if (!BoardManager.Instance.IsDiceEnd) {
                SingletonBase<SceneGlobal>.Instance.PlaySound("game_dice_roll");

                _uiMjBoardControl.ThrowDices(_mjData.GameInfoData.DiceNumList[0],
                                                             _mjData.GameInfoData.DiceNumList[1],
                                                             _mjData.GameInfoData.DiceNumList[2],
                                                             () => { BoardManager.Instance.IsDiceEnd = true; done = true; }
                                                        );
            } else {
                done = true;
            }

            while (!done) { yield return null; }
        }

        /// <summary>
        /// Passes the position ids of the user, right, front and left players so the board can
        /// animate seats moving to their dice positions.
        /// </summary>
        IEnumerator CatchWindPosition() {
            bool done = false;
            if (!BoardManager.Instance.IsDiceEnd) {
                _uiMjBoardControl.CatchWindPosition (
                                                              (uint)_mjData.GameInfoData.PlayerInfo.PosId, 
                                                              (uint)_mjData.GameInfoData.RightPlayerInfo.PosId,
                                                              (uint)_mjData.GameInfoData.FrontPlayerInfo.PosId,
                                                              (uint)_mjData.GameInfoData.LeftPlayerInfo.PosId,
                                                              () => { done = true; }
                                                         );
            } else {
                done = true;
            }

            while (!done) { yield return null; }
        }

        /// <summary>
        /// Runs even when the dice are already done. It plays the round announcement voice picked
        /// by GetWindIndicateSound and waits for the wind indicator animation.
        /// </summary>
        IEnumerator ShowWindIndicate() {
            bool done = false;
            string soundName = GetWindIndicateSound(_mjData.GameInfoData.WindRound, _mjData.GameInfoData.DealerWind);
            sPlay.PlayVoice(soundName);

            _uiMjBoardControl.ShowWindIndicate(_mjData.GameInfoData.WindRound, _mjData.GameInfoData.DealerWind, () => { done = true; });

            while (!done) { yield return null; }
        }

        /// <summary>
        /// Collects, for each wind, the screen position and the hand list, then hands both
        /// dictionaries to the tile control's deal coroutine. The callback subtracts each dealt
        /// batch from TotalTiles and refreshes the counter; for example, TotalTiles 144 and a batch
        /// of 4 gives 140 on screen. The step ends when the tile control signals done.
        /// </summary>
        IEnumerator DealAllHandTiles() {
            bool done = false;
            System.Action<uint> UpdateRemainTilesAction = (dealNum) => {
                _mjData.GameInfoData.TotalTiles -= dealNum;
                _uiMjBoardControl.SetRemainTile(_mjData.GameInfoData.TotalTiles);
            };

            Dictionary<uint, UiMjTileControl.Pos> allpos = new Dictionary<uint, UiMjTileControl.Pos>();
            Dictionary<uint, List<uint>> allHandTiles = new Dictionary<uint, List<uint>>();
            for (uint wind = (uint)GameInfo.Wind.EAST; wind <= (uint)GameInfo.Wind.NORTH; wind++) {
                TilesStruct tilesStruct = _mjData.TilesData.GetTiles(wind);
                UiMjTileControl.Pos tilePos = (UiMjTileControl.Pos)tilesStruct.playerTypeId;
                allpos.Add(wind, tilePos);
                allHandTiles.Add(wind, tilesStruct.handList);
            }

            StartCoroutine(_uiMjTileControl.DealAllTiles ( allpos, allHandTiles, UpdateRemainTilesAction, () => { done = true; } ) );

            while (!done) { yield return null; }
        }

        /// <summary>
        /// Takes 16-tile snapshots of every hand before and after AllHandTilesSort(16), so the tile
        /// control can animate each tile from its old slot to its new one. GetRange(0, 16) throws
        /// if any hand list holds fewer than 16 tiles, so the deal must have filled all four hands
        /// first. The opening sequence runs this twice: once after dealing and once after flower
        /// replacement.
        /// </summary>
        IEnumerator SortHandTiles() {
            bool done = false;

            // for 動作
            List<uint> mainBeforeSort = _mjData.TilesData.PlayerTiles.handList.GetRange(0, 16);
            List<uint> rightBeforeSort= _mjData.TilesData.RightPlayerTiles.handList.GetRange(0, 16);
            List<uint> oppositeBeforeSort= _mjData.TilesData.FrontPlayerTiles.handList.GetRange(0, 16);
            List<uint> leftBeforeSort= _mjData.TilesData.LeftPlayerTiles.handList.GetRange(0, 16);

            _mjData.TilesData.AllHandTilesSort(16);
            
            List<uint> mainAfterSort = _mjData.TilesData.PlayerTiles.handList.GetRange(0, 16);
            List<uint> rightAfterSort = _mjData.TilesData.RightPlayerTiles.handList.GetRange(0, 16);
            List<uint> oppositeAfterSort = _mjData.TilesData.FrontPlayerTiles.handList.GetRange(0, 16);
            List<uint> leftAfterSort = _mjData.TilesData.LeftPlayerTiles.handList.GetRange(0, 16);
            
            StartCoroutine(_uiMjTileControl.SortAllTiles ( 
                mainBeforeSort, rightBeforeSort, oppositeBeforeSort, leftBeforeSort,
                mainAfterSort, rightAfterSort, oppositeAfterSort, leftAfterSort,
                () => { done = true; } ) );

            while (!done) { yield return null; }
        }

        /// <summary>
        /// Plays the flower voice and waits for the flower-replacement indicator before the actual
        /// replacement step runs.
        /// </summary>
        IEnumerator ShowFillFlowerIndicate() {
            bool done = false;
            sPlay.PlayVoice("game_flower");
            _uiMjBoardControl.ShowFillFlowerIndicate(() => { done = true; });

            while (!done) { yield return null; }
        }
        
        // for 補花
        IEnumerator FillHandTiles() {
            // Snapshots the first 16 tiles of each hand before and after AllHandTilesFillFlower,
            // together with each seat's firstFlower groups, and passes them all to the flower
            // animation. When the animation ends, the remaining count drops by the total flowers
            // across the four seats. For example, flower lists of 2, 0, 1 and 1 subtract 4. Each
            // seat's flowers are then laid out before the step completes.
            bool done = false;

            // before
            List<uint> mainHandWithFlower = _mjData.TilesData.PlayerTiles.handList.GetRange(0, 16);
            List<uint> rightHandWithFlower= _mjData.TilesData.RightPlayerTiles.handList.GetRange(0, 16);
            List<uint> oppositeHandWithFlower= _mjData.TilesData.FrontPlayerTiles.handList.GetRange(0, 16);
            List<uint> leftHandWithFlower= _mjData.TilesData.LeftPlayerTiles.handList.GetRange(0, 16);
            
            _mjData.TilesData.AllHandTilesFillFlower();

            // after
            List<uint> mainHandWithoutFlower = _mjData.TilesData.PlayerTiles.handList.GetRange(0, 16);
            List<uint> rightHandWithoutFlower = _mjData.TilesData.RightPlayerTiles.handList.GetRange(0, 16);
            List<uint> oppositeHandWithoutFlower = _mjData.TilesData.FrontPlayerTiles.handList.GetRange(0, 16);
            List<uint> leftHandWithoutFlower = _mjData.TilesData.LeftPlayerTiles.handList.GetRange(0, 16);

            List<List<uint>> mainFirstFlower = _mjData.TilesData.PlayerTiles.firstFlower;
            List<List<uint>> rightFirstFlower = _mjData.TilesData.RightPlayerTiles.firstFlower;
            List<List<uint>> oppositeFirstFlower = _mjData.TilesData.FrontPlayerTiles.firstFlower;
            List<List<uint>> leftFirstFlower = _mjData.TilesData.LeftPlayerTiles.firstFlower;

            StartCoroutine(_uiMjTileControl.FillAllTilesFlower ( 
                mainHandWithFlower, rightHandWithFlower, oppositeHandWithFlower, leftHandWithFlower,
                mainHandWithoutFlower, rightHandWithoutFlower, oppositeHandWithoutFlower, leftHandWithoutFlower,
                mainFirstFlower, rightFirstFlower, oppositeFirstFlower, leftFirstFlower,
                () => { 
                    UpdateRemainTiles (Convert.ToUInt32 (_mjData.TilesData.PlayerTiles.flowerList.Count + _mjData.TilesData.RightPlayerTiles.flowerList.Count + _mjData.TilesData.FrontPlayerTiles.flowerList.Count + _mjData.TilesData.LeftPlayerTiles.flowerList.Count) );
                    _uiMjTileControl.ShowFlowerTiles(UiMjTileControl.Pos.MAIN, _mjData.TilesData.PlayerTiles.flowerList);
                    _uiMjTileControl.ShowFlowerTiles(UiMjTileControl.Pos.RIGHT, _mjData.TilesData.RightPlayerTiles.flowerList);
                    _uiMjTileControl.ShowFlowerTiles(UiMjTileControl.Pos.OPPOSITE, _mjData.TilesData.FrontPlayerTiles.flowerList);
                    _uiMjTileControl.ShowFlowerTiles(UiMjTileControl.Pos.LEFT, _mjData.TilesData.LeftPlayerTiles.flowerList);
                    done = true; 
                }  
            ) );

            while (!done) { yield return null; }
        }
        
        // ================================================================================
        // 東、南、西、北
        private string GetWindIndicateSound(uint roundWind, uint dealerWind) {
            // Maps the round wind and dealer wind to an announcement voice name. Only the EAST
            // round wind is matched, with one name for each dealer wind. Any other combination
            // leaves the initial empty string, and that value is passed on to PlayVoice unchanged.
            string indicateSound = string.Empty;
            if (roundWind == (uint)GameInfo.Wind.EAST) {
                if (dealerWind == (uint)GameInfo.Wind.EAST) {
                    indicateSound = "game_east_wind_east_round";
                }
                if (dealerWind == (uint)GameInfo.Wind.SOUTH) {
                    indicateSound = "game_east_wind_south_round";
                }
                if (dealerWind == (uint)GameInfo.Wind.WEST) {
                    indicateSound = "game_east_wind_west_round";
                }
                if (dealerWind == (uint)GameInfo.Wind.NORTH) {
                    indicateSound = "game_east_wind_north_round";
                }
            }
            return indicateSound;
        }

        /// <summary>
        /// Reconnect entry point. It repeats StartGame's setup but skips the opening animation and
        /// draws each seat's current tiles and ready-hand marker directly from the stored data.
        /// isFirstTakeTile is not set here, so a turn event after a reconnect does not fire a
        /// synthetic opening draw.
        /// </summary>
        public void ReconstructGame(bool isReconnectInTable = false) {
            InitUI();
            InitGameInfo();
            SetAllBtnCb();
            SetAllInfo();
            SetMMs();
            SetTitles();
            SetAllMMVoice();

            _uiMjBoardControl.SetTimerPlaySound(true);

            for (uint wind = (uint)GameInfo.Wind.EAST; wind <= (uint)GameInfo.Wind.NORTH; wind++) {
                ReconstructTile(wind);
                ReconstructReadyHand(wind, isReconnectInTable);
            }

            // isReadyHand becomes true if any of the four seats is in ready hands, not only the
            // user; the loop stops at the first match. It is not cleared here.
            for (uint wind = (uint)GameInfo.Wind.EAST; wind <= (uint)GameInfo.Wind.NORTH; wind++) {
                TilesStruct tempTile = _mjData.TilesData.GetTiles(wind);
                if (tempTile.isReadyHands) {
                    isReadyHand = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Redraws one seat's hand, melds, discards and flowers from its tile data. A discard
        /// prompt is needed only when it is this seat's turn, the seat has melds, and hand plus
        /// melds total at least 17. For example, 14 in hand plus 3 open gives 17, so the prompt is
        /// shown on that seat's turn; 13 plus 3 gives 16, so it is not.
        /// </summary>
        private void ReconstructTile(uint wind) {
            TilesStruct tileStruct = _mjData.TilesData.GetTiles(wind);
            UiMjTileControl.Pos pos = (UiMjTileControl.Pos)tileStruct.playerTypeId;

            bool isMyTurn = (_mjData.GameInfoData.WhosTurn == tileStruct.playerTypeId);
            bool hasOpenTiles = tileStruct.open.Count != 0;
            bool isHandTilesNoAction = (tileStruct.handList.Count + tileStruct.open.Count < 17);
            bool isNeedDiscard = (isMyTurn && hasOpenTiles && (!isHandTilesNoAction));

            _uiMjTileControl.ShowHandTilesAtReconnect(pos, tileStruct.handList, isNeedDiscard);
            _uiMjTileControl.ShowOpenTilesAtReconnect(pos, tileStruct.open, tileStruct.openStatus);
            _uiMjTileControl.ShowSeaTilesAtReconnect(pos, tileStruct.seabed, tileStruct.seabedDark);
            _uiMjTileControl.ShowFlowerTilesAtReconnect(pos, tileStruct.flowerList);
        }

        /// <summary>
        /// Shows the ready-hands marker only for seats whose data says so. The reconnect flag is
        /// passed through so the board can draw it without its normal entrance.
        /// </summary>
        private void ReconstructReadyHand(uint wind, bool isReconnectInTable = false) {
            TilesStruct tileStruct = _mjData.TilesData.GetTiles(wind);
            if (tileStruct.isReadyHands) {
                UiMjBoardControl.Pos pos = (UiMjBoardControl.Pos)tileStruct.playerTypeId;
                _uiMjBoardControl.ShowReadyHands(pos, isReconnectInTable);
            }
        }

        // ========================================
        // UI onClick callbacks.
        private void AiBtnOnClick(GameObject e) {
            // Asks the server to switch the user to AI play. The board only changes when
            // SHOW_PLAYER_INFO reports the new PinchHit state through UpdatePlayerInfo.
            SingletonBase<SceneGlobal>.Instance.PlaySound ( "game_click" );
            RpcSender.MJ_OtherAction((uint)MjDefine.OtherAction.AI);
        }

        /// <summary>
        /// Asks the server to cancel AI play; as with enabling, the UI waits for the player-info
        /// event to reflect the change.
        /// </summary>
        private void AiCancelBtnOnClick(GameObject e) {
            SingletonBase<SceneGlobal>.Instance.PlaySound ( "game_click" );
            RpcSender.MJ_OtherAction((uint)MjDefine.OtherAction.CANCEL_AI);
        }

        private void EmotionBtnOnClick(GameObject e) {
            SingletonBase<SceneGlobal>.Instance.PlaySound ( "game_click" );
            Log.Warn("TO DO!");
        }

        /// <summary>
        /// Shared by flower, draw and opening-flower paths to keep the model's TotalTiles and the
        /// on-screen counter in step. Each drawn or flower tile passes 1.
        /// </summary>
        private void UpdateRemainTiles(uint dealNum) {
            _mjData.GameInfoData.TotalTiles -= dealNum;
            _uiMjBoardControl.SetRemainTile(_mjData.GameInfoData.TotalTiles);
        }

        /// <summary>
        /// Builds one delegate that either adds or removes a handler, then applies it to every
        /// event type, so registration and removal cannot drift apart. Adding checks HasListener
        /// first, so showing the panel again does not register a handler twice. Removal is
        /// unconditional. It works because a new delegate for the same method on the same panel
        /// compares equal in C#.
        /// </summary>
        public void RpcListener(bool enabled) {
            System.Action<int, System.Action<MjEvent>> RpcSetdAction;
            if (enabled) {
                RpcSetdAction = (mjEventTypeId, mjEventAction) => {
                    if (!_mjData.Event.HasListener(mjEventTypeId, mjEventAction)) {
                        _mjData.Event.AddListener(mjEventTypeId, mjEventAction);
                    }
                };
            } else {
                RpcSetdAction = (mjEventTypeId, mjEventAction) => {
                    _mjData.Event.RemoveListener(mjEventTypeId, mjEventAction);
                };
            }
            // add callback, 需按照server Event發生順序
            RpcSetdAction((int)MjDefine.EventType.SHOW_PLAYER_INFO, UpdatePlayerInfo);
            RpcSetdAction((int)MjDefine.EventType.SHOW_CURRENT_TURN, WhoseTurn);
            RpcSetdAction((int)MjDefine.EventType.DO_ACTION, ShowActionChoice);

            RpcSetdAction((int)MjDefine.EventType.DO_DISCARD, DoDiscard);
            RpcSetdAction((int)MjDefine.EventType.SHOW_TAKE_TILE, TakeTile);
            RpcSetdAction((int)MjDefine.EventType.SHOW_TAKE_FLOWER, TakeFlowerTile);
            RpcSetdAction((int)MjDefine.EventType.SHOW_DISCARD, ShowDiscard);
            RpcSetdAction((int)MjDefine.EventType.SHOW_CHOW, ShowChow);
            RpcSetdAction((int)MjDefine.EventType.SHOW_PONG, ShowPong);
            RpcSetdAction((int)MjDefine.EventType.SHOW_EXPOSED_KONG, ShowExposedKong);
            RpcSetdAction((int)MjDefine.EventType.SHOW_CONCEALED_KONG, ShowConcealedKong);
            RpcSetdAction((int)MjDefine.EventType.SHOW_ADD_KONG, ShowAddKong);
            RpcSetdAction((int)MjDefine.EventType.SHOW_READY_HANDS, ShowReadyHands);
            RpcSetdAction((int)MjDefine.EventType.SHOW_WIN, ShowWin);

            RpcSetdAction((int)MjDefine.EventType.ASK_PLAY_ACK, AskPlayAck);
            RpcSetdAction((int)MjDefine.EventType.ROUND_OVER, RoundOver);
            RpcSetdAction((int)MjDefine.EventType.SHOW_BIG_CARD, ShowBigCard);
            RpcSetdAction((int)MjDefine.EventType.ROUND_CHANGE_POINT, RoundChangePoint);
            RpcSetdAction((int)MjDefine.EventType.GAME_OVER_AND_FINAL_RESULT, GameOverAndFinalResult);
            RpcSetdAction((int)MjDefine.EventType.SHOW_CHANGE_CARD, ShowChangeCard);
            RpcSetdAction((int)MjDefine.EventType.REPLY_CHANGE_CARD, ReplyChangeCard);
            // DO_ACTION and DO_DISCARD each get a second handler, ShowTimer, besides their menu or
            // discard handler. The countdown is therefore driven from the same events.
            RpcSetdAction((int)MjDefine.EventType.DO_ACTION, ShowTimer);
            RpcSetdAction((int)MjDefine.EventType.DO_DISCARD, ShowTimer);

        }

        /// <summary>
        /// Returns without showing a countdown when the user is under AI control or NoActionTimeout
        /// is set. A discard prompt uses the configured timer, except right after the dealer's
        /// first draw, which uses a fixed 9. An action prompt gets one more than the configured
        /// timer, so a Timer of 10 shows 11. Any other event logs a warning and still calls
        /// ShowTimer with 0. When time runs out, hand touch and both choice menus are closed
        /// locally; no reply is sent from here.
        /// </summary>
        private void ShowTimer(MjEvent e) {
            // is AI playing
            if (_mjData.GameInfoData.PlayerInfo.PinchHit)
                return;
            // is timer setted
            if (_mjData.GameInfoData.NoActionTimeout) {
                Log.Debug("Timer has been closed.");
                return;
            }
            int timer = 0;
            switch (e.EventType) {
                case (int)MjDefine.EventType.DO_DISCARD:
                    // extend first take tile
                    if (needFirstTakeTileTimeout) {
                        needFirstTakeTileTimeout = false;
                        timer = 9;
                    } else {
                    timer = _mjData.GameInfoData.Timer;
                    }
                    break;
                case (int)MjDefine.EventType.DO_ACTION:
                    timer = _mjData.GameInfoData.Timer + 1;
                    break;
                default:
                    Log.Warn("The Event(id:{0}) does not need timer.", e.EventType);
                    break;
            }
            _uiMjBoardControl.ShowTimer(timer, () => {
                // time up
                _uiMjTileControl.CloseHandTilesTouch(UiMjTileControl.Pos.MAIN);
                _uiMjBoardControl.ResetActionChoiceMenu();
                _uiMjBoardControl.ResetActionTileChoiceMenu();
            });
        }

        /// <summary>
        /// paramsList[0] must hold the wind as a boxed uint, because the unboxing cast throws
        /// otherwise. For the user's own seat, it also updates the board's money, gain and AI
        /// state, and clears the timer and menus once AI has taken over. The info control is
        /// updated for every seat, including the user's.
        /// </summary>
        private void UpdatePlayerInfo(MjEvent e) {
            // e.paramsList[0] means wind
            uint wind = (uint)e.paramsList[0];
            MjPlayerInfo playerInfo = GameInfoData.GetMjPlayerInfo(wind);
            uint typeId = GameInfoData.SwitchPosition(wind);

            UiMjBoardControl.Pos boardPos = (UiMjBoardControl.Pos)typeId;
            if (boardPos == UiMjBoardControl.Pos.MAIN) {
                _uiMjBoardControl.SetWind(_mjData.GameInfoData.UserWind);
                _uiMjBoardControl.SetMoney(playerInfo.NowPoint);
                _uiMjBoardControl.SetTotalGainPoint(playerInfo.TotalGainPoint);
                _uiMjBoardControl.SetAiState(playerInfo.PinchHit);
                if (playerInfo.PinchHit) {
                    _uiMjBoardControl.ResetTimer();
                    _uiMjBoardControl.ResetActionChoiceMenu();
                    _uiMjBoardControl.ResetActionTileChoiceMenu();
                }
            }
            UiMjInfoControl.Pos infoPos = (UiMjInfoControl.Pos)typeId;
            _uiMjInfoControl.SetNickname(infoPos, playerInfo.Nickname);
            _uiMjInfoControl.SetMoney(infoPos, playerInfo.NowPoint);
            _uiMjInfoControl.SetTotalGainPoint(infoPos, playerInfo.TotalGainPoint);
            _uiMjInfoControl.SetIcon(infoPos, playerInfo.RoleId);
            _uiMjInfoControl.SetBattleRecord(infoPos,playerInfo.WinRoundTotal,playerInfo.WinPercent);
        }

        /// <summary>
        /// On the first turn of a round it clears the opening flags and dispatches a synthetic
        /// SHOW_TAKE_TILE for the dealer's tiles, so the dealer's extra tile is drawn through
        /// TakeTile. It then moves the turn indicator and opens the waiting state for the seat in
        /// WhosTurn.
        /// </summary>
        private void WhoseTurn(MjEvent e) {
            if (isFirstTakeTile) {
                isFirstTakeTile = false;

                needFirstTakeTileTimeout = _mjData.GameInfoData.DealerWind == _mjData.GameInfoData.UserWind;

                _uiMjBoardControl.ResetPreparePlayIndicate();

                TilesStruct tempTilesStruct = _mjData.TilesData.GetTiles(_mjData.GameInfoData.DealerWind);

                _mjData.Event.Dispatch((int)MjDefine.EventType.SHOW_TAKE_TILE, new MjEvent(tempTilesStruct, true));
            }

            uint typeId = _mjData.GameInfoData.WhosTurn;
            
            UiMjBoardControl.Pos boardPos = (UiMjBoardControl.Pos)typeId;
            _uiMjBoardControl.ChangeIndicateTo(boardPos);

            UiMjTileControl.Pos tilePos = (UiMjTileControl.Pos)typeId;
            _uiMjTileControl.OpenHandTilesWaitingAction(tilePos);

            // When a previous discarder exists and the turn has moved to another seat, that seat's
            // discard is animated into its sea. For example, if the right player discarded and the
            // front player now has the turn, the tile settles into the right player's sea. If the
            // same seat keeps the turn, the sea is left alone.
            if ((_mjData.TilesData.PreDiscardWind != 0) && (typeId != GameInfoData.SwitchPosition(_mjData.TilesData.PreDiscardWind))) {
                TilesStruct preTilesStruct = _mjData.TilesData.GetTiles(_mjData.TilesData.PreDiscardWind);
                UiMjTileControl.Pos preTilePos = (UiMjTileControl.Pos)preTilesStruct.playerTypeId;
                _uiMjTileControl.DiscardToSea(preTilePos, preTilesStruct.seabed, preTilesStruct.seabedDark);
            }
        }

        /// <summary>
        /// Reads the allowed actions as strings of the ActionType numbers and shows one menu entry
        /// per allowed action. Any of KONG, ADD_KONG or CONCEALED_KONG enables the single kong
        /// entry. The callback ignores negative choices, hides the menu and dispatches by menu
        /// index.
        /// </summary>
        private void ShowActionChoice(MjEvent e) {
            // menu choice: pass=0 chow=1 pong=2 kong=3 ready hands=4 win=5
            List<string> actionParam = (List<string>)e.paramsList[0];
            bool hasChow = actionParam.Contains(((int)MjDefine.ActionType.CHOW).ToString());
            bool hasPong = actionParam.Contains(((int)MjDefine.ActionType.PONG).ToString());
            bool hasKong = (actionParam.Contains(((int)MjDefine.ActionType.KONG).ToString())) || (actionParam.Contains(((int)MjDefine.ActionType.ADD_KONG).ToString())) || (actionParam.Contains(((int)MjDefine.ActionType.CONCEALED_KONG).ToString()));
            bool hasReadyHands = actionParam.Contains(((int)MjDefine.ActionType.READY_HANDS).ToString());
            bool hasWin = actionParam.Contains(((int)MjDefine.ActionType.WIN).ToString());
            bool hasPass = actionParam.Contains(((int)MjDefine.ActionType.PASS).ToString());

            System.Action<int> actionChoiceCb = actionChoice => {
                if (actionChoice < 0) {
                    return;
                }

                _uiMjBoardControl.HideActionChoiceMenu();

                switch (actionChoice) {
                    case 0: // pass
                        PassChoice();
                        break;
                    case 1: // chow
                        ChowChoice();
                        break;
                    case 2: // pong
                        PongChoice();
                        break;
                    case 3: // kong
                        KongChoice();
                        break;
                    case 4: // ready hands
                        ReadyHandsChoice();
                        break;
                    case 5: // win
                        WinChoice();
                        break;
                    default:
                        DebugTracer.Error(DebugTracer.KEY_ERROR, "Action choice menu error:{0}", actionChoice);
                        break;
                }
            };

            // The directive's suggested action selects the highlighted default; the three kong
            // variants all map to index 3. An unknown action gives -1, meaning no default.
            int actionTypeNum = _mjData.TilesData.Directive.ActionTypeNum();
            int defaultChoice = -1;
            switch (actionTypeNum) {
                case (int)Directive.Number.CHOW:
                    defaultChoice = 1;
                    break;
                case (int)Directive.Number.PONG:
                    defaultChoice = 2;
                    break;
                case (int)Directive.Number.KONG:
                case (int)Directive.Number.EXPOSED_KONG:
                case (int)Directive.Number.ADD_KONG:
                    defaultChoice = 3;
                    break;
                case (int)Directive.Number.READY_HANDS:
                    defaultChoice = 4;
                    break;
                case (int)Directive.Number.WIN:
                    defaultChoice = 5;
                    break;
                case (int)Directive.Number.PASS:
                    defaultChoice = 0;
                    break;
                default:
                    defaultChoice = -1;
                    break;
            }
            _uiMjBoardControl.ShowActionChoiceMenu(hasChow, hasPong, hasKong, hasReadyHands, hasWin, hasPass, actionChoiceCb, defaultChoice);

            // When the user is already in ready hands and a win is offered on their own turn, the
            // drawn tile, which is the last in the hand, is shown face up at once.
            // isGetReadyHandTile records this so ShowDiscard uses the normal discard animation if
            // the user declines and discards it.
            if (hasWin) {
                TilesStruct tempTile = _mjData.TilesData.GetTiles(_mjData.GameInfoData.UserWind);
                if ((tempTile.isReadyHands) && (_mjData.GameInfoData.WhosTurn == tempTile.playerTypeId)) {
                    isGetReadyHandTile = true;
                    uint tile = tempTile.handList[tempTile.handList.Count - 1];
                    _uiMjTileControl.DiscardAtListen(UiMjTileControl.Pos.MAIN, tile, true);
                }
            }
        }

        /// <summary>
        /// Stops the countdown before replying, so the time-up callback cannot close the hand after
        /// the choice is sent.
        /// </summary>
        private void PassChoice() {
            _uiMjBoardControl.ResetTimer();
            RpcSender.MJ_ReplyAction((uint)MjDefine.ActionType.PASS, null);
        }

        /// <summary>
        /// Needs DoChowList to be non-empty, and each entry to hold at least three tiles. With one
        /// option it replies straight away with that option's first and third tiles. With more, it
        /// shows a menu of the first three options and waits for the tile-choice callback.
        /// </summary>
        private void ChowChoice() {
            bool hasMultipleChowChoices = (1 < _mjData.TilesData.DoChowList.Count);
            if (hasMultipleChowChoices) {
                // ActionTileChoiceCb
                System.Action<int, int> ChowActionTileChoiceCb = ((tileChoice, typeId) => {
                    // A negative tile choice or type id from the menu is logged as an error, and
                    // no reply is sent.
                    if (tileChoice < 0 || typeId < 0) {
                        DebugTracer.Error(DebugTracer.KEY_ERROR, "tileChoice:{0} or typeId:{1} is not correct", tileChoice, typeId);
                        return;
                    }

                    List<uint> tileList;
                    tileList = new List<uint> {
                        _mjData.TilesData.DoChowList [tileChoice] [0],
                        _mjData.TilesData.DoChowList [tileChoice] [2]
                    };
                    RpcSender.MJ_ReplyAction((uint)MjDefine.ActionType.CHOW, tileList);

                    _uiMjBoardControl.ResetTimer();
                    _uiMjBoardControl.HideChowActionTileChoiceMenu();
                });

                // find default chow choice
                int defaultChoice = -1;
                {
                    // prepare
                    Directive directive = _mjData.TilesData.Directive;
                    // The default chow is the first DoChowList entry whose first and third tiles
                    // match the directive's first suggested chow. For example, a suggestion of
                    // 3-4-5 with options 2-3-4 and 3-4-5 selects index 1. With no match, it stays
                    // -1.
                    int multiChow = _mjData.TilesData.DoChowList.Count;
                    // find
                    if (directive.Exist(MjDefine.ActionType.CHOW)) {
                        uint start_tileId = directive.Chow[0][0];
                        uint end_tileId = directive.Chow[0][2];
                        for (int i = 0; i < multiChow; i++) {
                            if (start_tileId == _mjData.TilesData.DoChowList[i][0]
                                && (end_tileId == _mjData.TilesData.DoChowList[i][2])) {
                                defaultChoice = i;
                                break;
                            }
                        }
                    }
                }

                _uiMjBoardControl.ShowChowActionTileChoiceMenu ( 
                    ( 1 <= _mjData.TilesData.DoChowList.Count ) ? _mjData.TilesData.DoChowList [0] : null,
                    ( 2 <= _mjData.TilesData.DoChowList.Count ) ? _mjData.TilesData.DoChowList [1] : null,
                    ( 3 <= _mjData.TilesData.DoChowList.Count ) ? _mjData.TilesData.DoChowList [2] : null,
                    ChowActionTileChoiceCb, defaultChoice
                );

            } else {
                // Only one chow is possible, so no menu is shown: the first and third tiles of
                // that option are sent and the timer stops.
                List<uint> tileList;
                tileList = new List<uint> {
                    _mjData.TilesData.DoChowList [0] [0],
                    _mjData.TilesData.DoChowList [0] [2]
                };
                _uiMjBoardControl.ResetTimer();
                RpcSender.MJ_ReplyAction((uint)MjDefine.ActionType.CHOW, tileList);
            }
        }

        /// <summary>
        /// Replies with the first pongable tile; DoPongList must be non-empty.
        /// </summary>
        private void PongChoice() {
            _uiMjBoardControl.ResetTimer();

            List<uint> tileList;
            tileList = new List<uint> {
                _mjData.TilesData.DoPongList [0]
            };
            RpcSender.MJ_ReplyAction((uint)MjDefine.ActionType.PONG, tileList);
        }

        private void KongChoice() {
            // Options are counted across the exposed, concealed and add kong lists; more than one
            // in total opens the kong menu.
            bool hasMultipleKongChoices = (1 < _mjData.TilesData.DoExposedKongList.Count + _mjData.TilesData.DoCanceledKongList.Count + _mjData.TilesData.DoAddKongList.Count);
            if (hasMultipleKongChoices) {
                // ActionTileChoiceCb
                System.Action<int, int> KongActionTileChoiceCb = ((tileChoice, typeId) => {
                    if (tileChoice < 0 || typeId < 0) {
                        DebugTracer.Error(DebugTracer.KEY_ERROR, "tileChoice:{0} or typeId:{1} is not correct", tileChoice, typeId);
                        return;
                    }

                    // The menu reports a running index over the three lists in order: exposed,
                    // then concealed, then add. Each branch subtracts the sizes of the lists
                    // before it. For example, with 2 exposed, 1 concealed and 1 add, tileChoice 3
                    // with typeId 2 gives index 3 - (2 + 1) = 0 in DoAddKongList.
                    if (typeId == 0) {
                        int index = tileChoice;
                        uint tile = _mjData.TilesData.DoExposedKongList [index];
                        List<uint> tileList;
                        tileList = new List<uint> {
                            tile
                        };
                        RpcSender.MJ_ReplyAction((uint)MjDefine.ActionType.EXPOSED_KONG, tileList);
                    } else if (typeId == 1) {
                        int index = (tileChoice - _mjData.TilesData.DoExposedKongList.Count);
                        uint tile = _mjData.TilesData.DoCanceledKongList [index];
                        List<uint> tileList;
                        tileList = new List<uint> {
                            tile
                        };
                        RpcSender.MJ_ReplyAction((uint)MjDefine.ActionType.CONCEALED_KONG, tileList);
                    } else if (typeId == 2) {
                        int index = (tileChoice - (_mjData.TilesData.DoExposedKongList.Count + _mjData.TilesData.DoCanceledKongList.Count));
                        uint tile = _mjData.TilesData.DoAddKongList [index];
                        List<uint> tileList;
                        tileList = new List<uint> {
                            tile
                        };
                        RpcSender.MJ_ReplyAction((uint)MjDefine.ActionType.ADD_KONG, tileList);
                    }
                    _uiMjBoardControl.ResetTimer();
                    _uiMjBoardControl.HideKongActionTileChoiceMenu();
                });


                // find default kong choice
                int defaultChoice = -1;
                {
                    // prepare
                    Directive directive = _mjData.TilesData.Directive;
                    // find
                    int actionTypeNum = directive.ActionTypeNum();
                    // The default uses the same running index as the menu. KONG selects 0,
                    // EXPOSED_KONG selects DoExposedKongList.Count, and ADD_KONG selects the sum
                    // of the first two list sizes. For example, with 2 exposed and 1 concealed,
                    // ADD_KONG gives 3. Any other directive leaves -1.
                    switch (actionTypeNum) {
                        case (int)Directive.Number.KONG:
                            defaultChoice = 0;
                            break;
                        case (int)Directive.Number.EXPOSED_KONG:
                            defaultChoice = _mjData.TilesData.DoExposedKongList.Count;
                            break;
                        case (int)Directive.Number.ADD_KONG:
                            defaultChoice = _mjData.TilesData.DoExposedKongList.Count + _mjData.TilesData.DoCanceledKongList.Count;
                            break;
                        default:
                            defaultChoice = -1;
                            break;
                    }
                }

                _uiMjBoardControl.ShowKongActionTileChoiceMenu ( _mjData.TilesData.DoExposedKongList, _mjData.TilesData.DoCanceledKongList, _mjData.TilesData.DoAddKongList, KongActionTileChoiceCb, defaultChoice );

            } else {
                // With a single option, the first non-empty list decides the reply: exposed is
                // sent as KONG, then concealed, then add. If all three are empty, no reply is
                // sent, but the timer is still reset.
                List<uint> tileList = null;
                if (_mjData.TilesData.DoExposedKongList.Count != 0) {
                    tileList = new List<uint> {
                        _mjData.TilesData.DoExposedKongList [0]
                    };
                    RpcSender.MJ_ReplyAction((uint)MjDefine.ActionType.KONG, tileList);
                } else if (_mjData.TilesData.DoCanceledKongList.Count != 0) {
                    tileList = new List<uint> {
                        _mjData.TilesData.DoCanceledKongList [0]
                    };
                    RpcSender.MJ_ReplyAction((uint)MjDefine.ActionType.CONCEALED_KONG, tileList);
                } else if (_mjData.TilesData.DoAddKongList.Count != 0) {
                    tileList = new List<uint> {
                        _mjData.TilesData.DoAddKongList [0]
                    };
                    RpcSender.MJ_ReplyAction((uint)MjDefine.ActionType.ADD_KONG, tileList);
                }
                _uiMjBoardControl.ResetTimer();
            }
        }

        /// <summary>
        /// Marks the tiles that are keys in DoListenTipList on the user's hand before telling the
        /// server the user declares ready hands.
        /// </summary>
        private void ReadyHandsChoice() {
            _uiMjBoardControl.ResetTimer();
            _uiMjTileControl.ReadyHands(UiMjTileControl.Pos.MAIN, new List<uint>(_mjData.TilesData.DoListenTipList.Keys));
            RpcSender.MJ_ReplyAction((uint)MjDefine.ActionType.READY_HANDS, null);
        }

        private void WinChoice() {
            _uiMjBoardControl.ResetTimer();
            RpcSender.MJ_ReplyAction((uint)MjDefine.ActionType.WIN, null);
        }

        // ==================================================

        private void DoDiscard(MjEvent e) {
            // The touch callback receives the tapped tile's index in the hand, or a negative
            // value, which selects the last tile. It closes touch and the timer before sending the
            // single-tile DISCARD reply, so one tap produces one reply.
            System.Action<int> HandTouchCb = standTilePos => {
                _uiMjTileControl.CloseHandTilesTouch(UiMjTileControl.Pos.MAIN);
                _uiMjBoardControl.ResetTimer();
                List<uint> handTileList = _mjData.TilesData.PlayerTiles.handList;
                uint tile = (standTilePos < 0) ? handTileList[handTileList.Count - 1] : handTileList[standTilePos];
                List<uint> tileList = new List<uint> {
                    tile
                };
                RpcSender.MJ_ReplyAction((uint)MjDefine.ActionType.DISCARD, tileList);
            };

            // callTile is a hint tile passed to the hand, with -1 meaning none. In call mode it is
            // the first key of the directive's ReadyHandsForDiscard map if that map is non-empty;
            // otherwise it is the first suggested discard, if any.
            bool IsPlayCall = _mjData.TilesData.IsCallReadyHands;
            int callTile = -1;
            if (IsPlayCall) {
                Dictionary<uint, List<uint>> readyHandsForDiscard = _mjData.TilesData.Directive.ReadyHandsForDiscard;
                if (readyHandsForDiscard.Count != 0) {
                    List<uint> keyList = new List<uint>(readyHandsForDiscard.Keys);
                    callTile = (int)keyList[0];
                }
            } else if (_mjData.TilesData.Directive.Exist(MjDefine.ActionType.DISCARD)) {
                callTile = (int)_mjData.TilesData.Directive.Discard[0];
            }

            _uiMjTileControl.OpenHandTilesTouch(UiMjTileControl.Pos.MAIN, HandTouchCb, callTile);
        }

        /// <summary>
        /// The drawn tile is taken as the last entry of that seat's hand list. A seat in ready
        /// hands uses the listen variant of the draw animation. Each draw lowers the remaining
        /// count by one.
        /// </summary>
        private void TakeTile(MjEvent e) {
            SingletonBase<SceneGlobal>.Instance.PlaySound ( "game_tile_hit1" );
            TilesStruct playerTilesStruct = (TilesStruct)e.paramsList[0];
            uint tile = playerTilesStruct.handList[playerTilesStruct.handList.Count - 1];
            UiMjTileControl.Pos pos = (UiMjTileControl.Pos)playerTilesStruct.playerTypeId;

            if (playerTilesStruct.isReadyHands) {
                _uiMjTileControl.TakeTileAtListen(pos, tile);
            } else {
                _uiMjTileControl.TakeTile(pos, tile);
            }
            UpdateRemainTiles(1);
        }

        /// <summary>
        /// paramsList[1] is the flower tile. In ready hands the single-flower indicator waits for
        /// the draw animation to finish. Otherwise the indicator shows first and the animation runs
        /// at the same time. Either way, one tile comes off the remaining count.
        /// </summary>
        private void TakeFlowerTile(MjEvent e) {
            SingletonBase<SceneGlobal>.Instance.PlaySound ( "game_tile_hit1" );
            TilesStruct playerTilesStruct = (TilesStruct)e.paramsList[0];
            uint tile = (uint)e.paramsList[1];

            UiMjBoardControl.Pos boardPos = (UiMjBoardControl.Pos)playerTilesStruct.playerTypeId;
            UiMjTileControl.Pos tilePos = (UiMjTileControl.Pos)playerTilesStruct.playerTypeId;

            if (playerTilesStruct.isReadyHands) {
                _uiMjTileControl.TakeFlowerTileAtListen(tilePos, tile, playerTilesStruct.flowerList, () => { _uiMjBoardControl.ShowFillOneFlowerIndicate(boardPos); });
            } else {
                _uiMjBoardControl.ShowFillOneFlowerIndicate(boardPos);
                _uiMjTileControl.TakeFlowerTile(tilePos, tile, playerTilesStruct.flowerList);
            }

            UpdateRemainTiles(1);
        }

        /// <summary>
        /// Closes touch and waiting for the discarding seat before the animation. A seat in ready
        /// hands normally discards with the listen animation. When isGetReadyHandTile is set, the
        /// drawn tile is already face up, so the plain Discard is used and the flag is cleared. The
        /// standing hand is then redrawn and the discard voice plays for that player's role.
        /// </summary>
        private void ShowDiscard(MjEvent e) {
            SingletonBase<SceneGlobal>.Instance.PlaySound ( "game_tile_drop1" );
            TilesStruct playerTilesStruct = (TilesStruct)e.paramsList[0];
            uint tile = (uint)e.paramsList[1];
            UiMjTileControl.Pos pos = (UiMjTileControl.Pos)playerTilesStruct.playerTypeId;

            _uiMjTileControl.CloseHandTilesTouch(pos);
            _uiMjTileControl.CloseHandTilesWaitingAction(pos);

            if (playerTilesStruct.isReadyHands) {
                if (isGetReadyHandTile == true) {
                    isGetReadyHandTile = false;
                    _uiMjTileControl.Discard(pos, tile);
                } else {
                    _uiMjTileControl.DiscardAtListen(pos, tile);
                }
            } else {
                _uiMjTileControl.Discard(pos, tile);
            }

            _uiMjTileControl.ShowHandStandTiles(pos, playerTilesStruct.handList);
            MjPlayerInfo playerInfo = GameInfoData.GetMjPlayerInfoByTypeId(playerTilesStruct.playerTypeId);
            UiMjBoardControl.Pos boardPos = (UiMjBoardControl.Pos)playerTilesStruct.playerTypeId;
            _uiMjBoardControl.SetDiscardVoice(boardPos, playerInfo.RoleId, tile);
        }

        /// <summary>
        /// The new chow is taken as the last three entries of the seat's open list, so the model
        /// must already include it. paramsList[2] is passed to the standing-hand redraw. The
        /// chowing player's character looks pleased. The player at PreDiscardWind, whose tile was
        /// taken, looks angry and plays the be-chowed voice.
        /// </summary>
        private void ShowChow(MjEvent e) {
            TilesStruct playerTilesStruct = (TilesStruct)e.paramsList[0];
            List<uint> handTileList = (List<uint>)e.paramsList[2];
            UiMjTileControl.Pos pos = (UiMjTileControl.Pos)playerTilesStruct.playerTypeId;

            uint tile1 = playerTilesStruct.open[playerTilesStruct.open.Count - 3];
            uint tile2 = playerTilesStruct.open[playerTilesStruct.open.Count - 2];
            uint tile3 = playerTilesStruct.open[playerTilesStruct.open.Count - 1];
            _uiMjTileControl.Chow(pos, tile1, tile2, tile3);
            _uiMjTileControl.ShowHandStandTiles(pos, playerTilesStruct.handList, true, handTileList);

            // mm action
            MjPlayerInfo playerInfo = GameInfoData.GetMjPlayerInfoByTypeId(playerTilesStruct.playerTypeId);
            UiMjBoardControl.Pos boardPos = (UiMjBoardControl.Pos)playerTilesStruct.playerTypeId;

            _uiMjBoardControl.ShowMMEmotion(boardPos, UiMjBoardControl.MMEmotion.LittleHappy, UiMjBoardControl.MMEmotion.Idle, playerInfo.RoleId, playerInfo.ClothesId);

            _uiMjBoardControl.ShowChow(boardPos);
            _uiMjBoardControl.SetChowVoice(boardPos, playerInfo.RoleId);

            // 丟牌的mm要做的表情
            // 編號是以操作mm來看
            MjPlayerInfo prePlayerInfo = GameInfoData.GetMjPlayerInfo(_mjData.TilesData.PreDiscardWind);
            UiMjBoardControl.Pos preBoardPos = (UiMjBoardControl.Pos)GameInfoData.SwitchPosition(_mjData.TilesData.PreDiscardWind);
            _uiMjBoardControl.ShowMMEmotion(preBoardPos, UiMjBoardControl.MMEmotion.Angry, UiMjBoardControl.MMEmotion.Idle, prePlayerInfo.RoleId, prePlayerInfo.ClothesId);
            _uiMjBoardControl.SetBeChowVoice(preBoardPos, prePlayerInfo.RoleId);
        }

        /// <summary>
        /// Unlike ShowChow, this clears the timer, the action menu and the chow sub-menu for
        /// whoever receives the event. A pong by any seat therefore closes a prompt that is still
        /// open on this client. It then animates the pong and the reactions in the same way as
        /// ShowChow.
        /// </summary>
        private void ShowPong(MjEvent e) {
            _uiMjBoardControl.ResetTimer();
            _uiMjBoardControl.HideActionChoiceMenu();
            _uiMjBoardControl.HideChowActionTileChoiceMenu();

            TilesStruct playerTilesStruct = (TilesStruct)e.paramsList[0];
            uint tile = (uint)e.paramsList[1];
            List<uint> handTileList = (List<uint>)e.paramsList[2];
            UiMjTileControl.Pos pos = (UiMjTileControl.Pos)playerTilesStruct.playerTypeId;

            _uiMjTileControl.Pong(pos, tile);
            _uiMjTileControl.ShowHandStandTiles(pos, playerTilesStruct.handList, true, handTileList);

            // mm action
            MjPlayerInfo playerInfo = GameInfoData.GetMjPlayerInfoByTypeId(playerTilesStruct.playerTypeId);
            UiMjBoardControl.Pos boardPos = (UiMjBoardControl.Pos)playerTilesStruct.playerTypeId;

            _uiMjBoardControl.ShowMMEmotion(boardPos, UiMjBoardControl.MMEmotion.LittleHappy, UiMjBoardControl.MMEmotion.Idle, playerInfo.RoleId, playerInfo.ClothesId);

            _uiMjBoardControl.ShowPong(boardPos);
            _uiMjBoardControl.SetPongVoice(boardPos, playerInfo.RoleId);

            // 丟牌的mm要做的表情
            // 編號是以操作mm來看
            MjPlayerInfo prePlayerInfo = GameInfoData.GetMjPlayerInfo(_mjData.TilesData.PreDiscardWind);
            UiMjBoardControl.Pos preBoardPos = (UiMjBoardControl.Pos)GameInfoData.SwitchPosition(_mjData.TilesData.PreDiscardWind);
            _uiMjBoardControl.ShowMMEmotion(preBoardPos, UiMjBoardControl.MMEmotion.Angry, UiMjBoardControl.MMEmotion.Idle, prePlayerInfo.RoleId, prePlayerInfo.ClothesId);
            _uiMjBoardControl.SetBePongVoice(preBoardPos, prePlayerInfo.RoleId);
        }

        /// <summary>
        /// If the previous discarder's board position equals the kong player's, the kong came from
        /// their own tiles, and no angry reaction or be-kong voice is played.
        /// </summary>
        private void ShowExposedKong(MjEvent e) {
            TilesStruct playerTilesStruct = (TilesStruct)e.paramsList[0];
            uint tile = (uint)e.paramsList[1];
            UiMjTileControl.Pos pos = (UiMjTileControl.Pos)playerTilesStruct.playerTypeId;

            _uiMjTileControl.ExposedKong(pos, tile);
            _uiMjTileControl.ShowHandStandTiles(pos, playerTilesStruct.handList);

            // mm action
            MjPlayerInfo playerInfo = GameInfoData.GetMjPlayerInfoByTypeId(playerTilesStruct.playerTypeId);
            UiMjBoardControl.Pos boardPos = (UiMjBoardControl.Pos)playerTilesStruct.playerTypeId;

            _uiMjBoardControl.ShowMMEmotion(boardPos, UiMjBoardControl.MMEmotion.LittleHappy, UiMjBoardControl.MMEmotion.Idle, playerInfo.RoleId, playerInfo.ClothesId);

            _uiMjBoardControl.ShowKong(boardPos);
            _uiMjBoardControl.SetKongVoice(boardPos, playerInfo.RoleId);

            // 丟牌的mm要做的表情
            // 編號是以操作mm來看
            MjPlayerInfo prePlayerInfo = GameInfoData.GetMjPlayerInfo(_mjData.TilesData.PreDiscardWind);
            UiMjBoardControl.Pos preBoardPos = (UiMjBoardControl.Pos)GameInfoData.SwitchPosition(_mjData.TilesData.PreDiscardWind);
            // 不是自摸的話才有 被槓聲
            if (boardPos != preBoardPos) {
                _uiMjBoardControl.ShowMMEmotion(preBoardPos, UiMjBoardControl.MMEmotion.Angry, UiMjBoardControl.MMEmotion.Idle, prePlayerInfo.RoleId, prePlayerInfo.ClothesId);
                _uiMjBoardControl.SetBeKongVoice(preBoardPos, prePlayerInfo.RoleId);
            }
        }

        /// <summary>
        /// A concealed kong takes no discard, so only the acting player's happy reaction and
        /// concealed-kong voice are shown.
        /// </summary>
        private void ShowConcealedKong(MjEvent e) {
            TilesStruct playerTilesStruct = (TilesStruct)e.paramsList[0];
            uint tile = (uint)e.paramsList[1];
            UiMjTileControl.Pos pos = (UiMjTileControl.Pos)playerTilesStruct.playerTypeId;

            _uiMjTileControl.ConcealedKong(pos, tile);
            _uiMjTileControl.ShowHandStandTiles(pos, playerTilesStruct.handList);

            // mm action
            MjPlayerInfo playerInfo = GameInfoData.GetMjPlayerInfoByTypeId(playerTilesStruct.playerTypeId);
            UiMjBoardControl.Pos boardPos = (UiMjBoardControl.Pos)playerTilesStruct.playerTypeId;

            _uiMjBoardControl.ShowMMEmotion(boardPos, UiMjBoardControl.MMEmotion.LittleHappy, UiMjBoardControl.MMEmotion.Idle, playerInfo.RoleId, playerInfo.ClothesId);

            _uiMjBoardControl.ShowKong(boardPos);
            _uiMjBoardControl.SetConcealedKongVoice(boardPos, playerInfo.RoleId);
        }

        /// <summary>
        /// Same flow as a concealed kong, but it uses the add-kong animation and voice; no other
        /// player reacts.
        /// </summary>
        private void ShowAddKong(MjEvent e) {
            TilesStruct playerTilesStruct = (TilesStruct)e.paramsList[0];
            uint tile = (uint)e.paramsList[1];
            UiMjTileControl.Pos pos = (UiMjTileControl.Pos)playerTilesStruct.playerTypeId;
            _uiMjTileControl.AddKong(pos, tile);
            _uiMjTileControl.ShowHandStandTiles(pos, playerTilesStruct.handList);

            // mm action
            MjPlayerInfo playerInfo = GameInfoData.GetMjPlayerInfoByTypeId(playerTilesStruct.playerTypeId);
            UiMjBoardControl.Pos boardPos = (UiMjBoardControl.Pos)playerTilesStruct.playerTypeId;

            _uiMjBoardControl.ShowMMEmotion(boardPos, UiMjBoardControl.MMEmotion.LittleHappy, UiMjBoardControl.MMEmotion.Idle, playerInfo.RoleId, playerInfo.ClothesId);

            _uiMjBoardControl.ShowKong(boardPos);
            _uiMjBoardControl.SetAddKongVoice(boardPos, playerInfo.RoleId);
        }

        /// <summary>
        /// Marks the seat, plays the role's ready-hands voice and switches the background music to
        /// the ready-hand track, whichever seat declared.
        /// </summary>
        private void ShowReadyHands(MjEvent e) {
            TilesStruct playerTilesStruct = (TilesStruct)e.paramsList[0];
            UiMjBoardControl.Pos pos = (UiMjBoardControl.Pos)playerTilesStruct.playerTypeId;
            _uiMjBoardControl.ShowReadyHands(pos);

            MjPlayerInfo playerInfo = GameInfoData.GetMjPlayerInfoByTypeId(playerTilesStruct.playerTypeId);
            _uiMjBoardControl.SetReadyHandsVoice ( pos, playerInfo.RoleId );
            sPlay.PlayBgm ( "game_readyhand" );
        }

        /// <summary>
        /// Clears the countdown and menus first. paramsList[0] picks the presentation. When it is
        /// true, the winner at ResultWinner gets the win effect and the chucker at ResultChucker
        /// gets the thunder and an angry pose. When it is false, it is shown as a self-pick, and
        /// every seat value from EAST to NORTH other than ResultWinner gets the angry pose.
        /// </summary>
        private void ShowWin(MjEvent e) {
            _uiMjBoardControl.ResetTimer();
            _uiMjBoardControl.HideActionChoiceMenu();
            _uiMjBoardControl.HideChowActionTileChoiceMenu();

            bool isHuWin = (bool)e.paramsList[0];
            if (isHuWin) {
                UiMjBoardControl.Pos boardPos = (UiMjBoardControl.Pos)_mjData.GameInfoData.ResultWinner;
                MjPlayerInfo playerInfo = GameInfoData.GetMjPlayerInfoByTypeId(_mjData.GameInfoData.ResultWinner);
                _uiMjBoardControl.ShowWin(boardPos);
                _uiMjBoardControl.SetMMLargeHappy(boardPos, playerInfo.RoleId, playerInfo.ClothesId);
                _uiMjBoardControl.SetWinVoice(boardPos, playerInfo.RoleId);

                UiMjBoardControl.Pos chuckerBoardPos = (UiMjBoardControl.Pos)_mjData.GameInfoData.ResultChucker;
                MjPlayerInfo chuckerPlayerInfo = GameInfoData.GetMjPlayerInfoByTypeId(_mjData.GameInfoData.ResultChucker);
                _uiMjBoardControl.ShowChucker(chuckerBoardPos);
                _uiMjBoardControl.ShowChuckerThunder(chuckerBoardPos);
                _uiMjBoardControl.SetMMAngry(chuckerBoardPos, chuckerPlayerInfo.RoleId, chuckerPlayerInfo.ClothesId);
            } else {
                UiMjBoardControl.Pos boardPos = (UiMjBoardControl.Pos)_mjData.GameInfoData.ResultWinner;
                MjPlayerInfo playerInfo = GameInfoData.GetMjPlayerInfoByTypeId(_mjData.GameInfoData.ResultWinner);
                _uiMjBoardControl.ShowSelfPick(boardPos);
                _uiMjBoardControl.SetMMLargeHappy(boardPos, playerInfo.RoleId, playerInfo.ClothesId);
                _uiMjBoardControl.SetSelfDrawWinVoice(boardPos, playerInfo.RoleId);

                for (uint wind = (uint)GameInfo.Wind.EAST; wind <= (uint)GameInfo.Wind.NORTH; wind++) {
                    if (wind == _mjData.GameInfoData.ResultWinner) continue;

                    UiMjBoardControl.Pos chuckerBoardPos = (UiMjBoardControl.Pos)wind;
                    MjPlayerInfo chuckerPlayerInfo = GameInfoData.GetMjPlayerInfoByTypeId(wind);
                    _uiMjBoardControl.SetMMAngry(chuckerBoardPos, chuckerPlayerInfo.RoleId, chuckerPlayerInfo.ClothesId);
                }
            }
        }

        private void AskPlayAck(MjEvent e) {
        }

        /// <summary>
        /// A FISH_MOON round end also shows the draw indicator. All four seats, looked up by player
        /// type id, then show their final hands; the flag marks the one equal to ResultWinner.
        /// Flowers and seas are laid out, and touch and waiting are closed so no input remains on
        /// any seat.
        /// </summary>
        private void RoundOver(MjEvent e) {
            if (_mjData.GameInfoData.RoundOverType == (uint)MjDefine.RoundOverType.FISH_MOON) {
                _uiMjBoardControl.ShowDrawIndicate();
            }

            List<TilesStruct> tileList;
            TilesStruct badP = _mjData.TilesData.GetTilesByPlayerId((uint)MjDefine.PlayerTypeId.MAIN);
            TilesStruct badPR = _mjData.TilesData.GetTilesByPlayerId((uint)MjDefine.PlayerTypeId.RIGHT);
            TilesStruct badPO = _mjData.TilesData.GetTilesByPlayerId((uint)MjDefine.PlayerTypeId.OPPOSITE);
            TilesStruct badPL = _mjData.TilesData.GetTilesByPlayerId((uint)MjDefine.PlayerTypeId.LEFT);

            tileList = new List<TilesStruct> {
                badP,
                badPR,
                badPO,
                badPL
            };
            int tileListCount = tileList.Count;
            for (int tileListIndex = 0; tileListIndex < tileListCount; tileListIndex++) {
                TilesStruct playerTilesStruct = tileList[tileListIndex];
                UiMjTileControl.Pos pos = (UiMjTileControl.Pos)playerTilesStruct.playerTypeId;
                _uiMjTileControl.ShowHandTilesAtWin(pos, playerTilesStruct.handList, (playerTilesStruct.playerTypeId == _mjData.GameInfoData.ResultWinner));
                _uiMjTileControl.ShowFlowerTiles(pos, playerTilesStruct.flowerList);
                _uiMjTileControl.ShowSeaTiles(pos, playerTilesStruct.seabed, playerTilesStruct.seabedDark);
                _uiMjTileControl.CloseHandTilesTouch(pos);
                _uiMjTileControl.CloseHandTilesWaitingAction(pos);
            }
        }

        /// <summary>
        /// Only converts the card type to its enum and logs it; nothing is shown.
        /// </summary>
        private void ShowBigCard(MjEvent e) {
            uint cardType = (uint)e.paramsList[0];
            MjDefine.CardTypePoint cardTypePoint = (MjDefine.CardTypePoint)cardType;
            Log.Debug("ShowBigCardPerform!! CardTypePoint:{0}", cardTypePoint);
        }

        /// <summary>
        /// Builds the round settlement from GameInfoData. The header holds the round-over type,
        /// winner and chucker. Names and role ids follow the order user, right, front, left. Only
        /// the user's slot gets gain items. Scoring rows start with the basic rows. The result
        /// shows the rank view when rank round info is open, and the normal view otherwise.
        /// </summary>
        private void RoundChangePoint(MjEvent e) {
            List<double> roundGainPoint = _mjData.GameInfoData.RoundGainPoint;
            List<double> roundGainMoney = _mjData.GameInfoData.RoundGainMoney;

            // set overType(1 ), resuit winner(2), result chucker(3)
            ArrayList header = new ArrayList();
            header.Add(_mjData.GameInfoData.RoundOverType);
            header.Add(_mjData.GameInfoData.ResultWinner);
            header.Add(_mjData.GameInfoData.ResultChucker);

            // nickname(4), roleId(5)
            List<string> sTmpNikname = new List<string>() {
                _mjData.GameInfoData.PlayerInfo.Nickname,
                _mjData.GameInfoData.RightPlayerInfo.Nickname,
                _mjData.GameInfoData.FrontPlayerInfo.Nickname,
                _mjData.GameInfoData.LeftPlayerInfo.Nickname
            };
            List<int> sTmpRoleId = new List<int>() {
                _mjData.GameInfoData.PlayerInfo.RoleId,
                _mjData.GameInfoData.RightPlayerInfo.RoleId,
                _mjData.GameInfoData.FrontPlayerInfo.RoleId,
                _mjData.GameInfoData.LeftPlayerInfo.RoleId
            };

            // gain detail(6)
            // flow : prop id(19309001), amount(9000)
            List<List<ItemDetail>> roundGainDetail = new List<List<ItemDetail>> {
                _mjData.GameInfoData.RoundGainItem,
                null,
                null,
                null
            };

            // score(7)
            // basic 
            List<List<uint>> sTmpScoreIcon = new List<List<uint>>();
            List<List<uint>> roundScoreBasic = _mjData.GameInfoData.RoundScoreBasic;
            List<List<uint>> roundScoreDealer = _mjData.GameInfoData.RoundScoreDealer;
            for (int i = 0; i < roundScoreBasic.Count; i++) {
                List<uint> tempBasic = roundScoreBasic[i];
                sTmpScoreIcon.Add(tempBasic);
            }
            // flow has dealer 
            // check winner is dealer ?
            bool hasDealerScoreIcon = true;
            if (_mjData.GameInfoData.RoundOverType == Convert.ToUInt32(MjDefine.RoundOverType.SELF_DRAW_WIN)) {
                hasDealerScoreIcon = _mjData.GameInfoData.ResultWinner == _mjData.GameInfoData.DealerPos;

                if (!hasDealerScoreIcon) {
                    // check not winner is dealer
                    hasDealerScoreIcon = _mjData.GameInfoData.UserWind == _mjData.GameInfoData.DealerWind;
                }
            }
            
            if ( hasDealerScoreIcon ) {
                for (int i = 0; i < roundScoreDealer.Count; i++) {
                    List<uint> tempDealer = roundScoreDealer[i];
                    sTmpScoreIcon.Add(tempDealer);
                }
            }

            //Rank積分(10)
            int roundResultSec = (int) _mjData.GameInfoData.RoundResultSec;
            bool IsOpen = _mjData.GameInfoData.RankSettlement.OpenRoundInfo;
            if (IsOpen) {
                uint mRoundGainScore = _mjData.GameInfoData.RankSettlement.RoundGainScore;
                uint mScore = _mjData.GameInfoData.RankSettlement.Score;
                uint mRank = _mjData.GameInfoData.RankSettlement.Rank;
                _uiMjSettlementControl.ShowRoundRankSettlement(sTmpNikname, sTmpRoleId, 
                                                               roundGainPoint, 
                                                               roundGainMoney, 
                                                               roundGainDetail, sTmpScoreIcon, 
                                                               mRoundGainScore, mScore, mRank, 
                                                               header, OnClickNextRoundBtn, OnClickShowTilesBtn, 
                                                               roundResultSec, RoundSettlementTimeUpCb
                                 );
            } else {
                _uiMjSettlementControl.ShowRoundNormalSettlement(sTmpNikname, sTmpRoleId,
                                                                 roundGainPoint, 
                                                                 roundGainMoney, 
                                                                 roundGainDetail ,sTmpScoreIcon, 
                                                                 header, OnClickNextRoundBtn, 
                                                                 OnClickShowTilesBtn, 
                                                                 roundResultSec, RoundSettlementTimeUpCb
                                );            
            }

            // Share Tai
            Log.Debug("winner({0}), mine({1})",_mjData.GameInfoData.ResultWinner, _mjData.GameInfoData.UserWind);

            // The share flag is forced to 0 unless one of the two bind checks passes. When sharing
            // is possible and ResultWinner equals 1, a scoring row whose second entry reaches
            // shareTai sets the flag to 2. Each row must have at least two entries. Failing that,
            // a self-draw win sets 1, but only if the flag still reads 0.
            bool checkCanShare = false;
            if (FacebookFunction.IsBindSysFacebook() || FacebookFunction.IsBindFacebook())
            {
                checkCanShare = true;
            }

            if ( !checkCanShare )
            {
                PlayerData.Instance.Info.ShowFacebookShareFlag = 0;
            }
            else if ( _mjData.GameInfoData.ResultWinner == 1 )
            {
                for ( int i = 0; i < sTmpScoreIcon.Count; i++ )
                {
                    List<uint> tempScoreData = sTmpScoreIcon[i];
                    Log.Debug("scorings1({0})", tempScoreData[1]);
                    if (tempScoreData[1] >= shareTai)
                    {
                        PlayerData.Instance.Info.ShowFacebookShareFlag = 2;
                        break;
                    }
                }

                if (PlayerData.Instance.Info.ShowFacebookShareFlag == 0 && _mjData.GameInfoData.RoundOverType == Convert.ToUInt32(MjDefine.RoundOverType.SELF_DRAW_WIN))
                {
                    PlayerData.Instance.Info.ShowFacebookShareFlag = 1;
                }
            }

        }

        /// <summary>
        /// Builds tile data from the current model and shows the round's tiles; closing that view
        /// only resets the tile view, and the settlement stays open.
        /// </summary>
        private void OnClickShowTilesBtn() {
            SingletonBase<SceneGlobal>.Instance.PlaySound ( "game_click" );
            UiMjSettlementControl.ShowTileDatas showTileDatas = _uiMjSettlementControl.CreateShowTileDatas(_mjData);
            _uiMjSettlementControl.ShowRoundSettlementTiles(showTileDatas, () => {
                _uiMjSettlementControl.ResetRoundSettlementTiles();
            });
        }

        /// <summary>
        /// Hides and resets the round settlement, then asks the server for the next round.
        /// </summary>
        private void OnClickNextRoundBtn() {
            SingletonBase<SceneGlobal>.Instance.PlaySound ( "game_click" );
            _uiMjSettlementControl.HideRoundSettlement();
            _uiMjSettlementControl.ResetRoundSettlementTiles();
            RpcSender.MJ_OtherAction((uint)MjDefine.OtherAction.PLAY_AGAIN);
        }

        /// <summary>
        /// When the round settlement times out, it closes the same way as the next-round button but
        /// sends no request.
        /// </summary>
        private void RoundSettlementTimeUpCb() {
            _uiMjSettlementControl.HideRoundSettlement();
            _uiMjSettlementControl.ResetRoundSettlementTiles();
        }

        // ============================= 
        private void GameOverAndFinalResult(MjEvent e) {
            // The total settlement is shown once per game. The flag in GameInfoData makes any
            // repeated GAME_OVER_AND_FINAL_RESULT event only log and return, and nothing here
            // clears it.
            if ( !_mjData.GameInfoData.IsShowTotalSettlementOnce ) {
                _mjData.GameInfoData.IsShowTotalSettlementOnce = true;
            } else {
                Log.Debug ( "Total Settlement is show Once!" );
                return;
            }

            _uiMjSettlementControl.ResetRoundSettlement ();
            _uiMjSettlementControl.ResetRoundSettlementTiles ();

            // get totalGainPoint, totalGainMoney
            List<double> totalGainPoint = _mjData.GameInfoData.TotalGainPoint;
            List<double> totalGainMoney = _mjData.GameInfoData.TotalGainMoney;

            // nickname(4), roleId(5)
            List<string> sTmpNikname = new List<string>();
            List<int> sTmpRoleId = new List<int> ();
            // main char + clothes
            List<int> sTmpIconId = new List<int> ();
            // skin by total point: gain(0), even(1), loss(2)
            List<int> sTmpSkin = new List<int> ();
            // (7)
            // normal(0), bankrupt(1), leaveType 離桌(2)
            List<int> sTmpPlayerState = new List<int> ();

            // Per-seat lists are filled by player type id for every value from EAST to NORTH.
            // Their order therefore matches the order of the total gain lists that the settlement
            // view receives alongside them.
            for (uint wind = (uint)GameInfo.Wind.EAST; wind <= (uint)GameInfo.Wind.NORTH; wind++) {
                MjPlayerInfo playerInfo = GameInfoData.GetMjPlayerInfoByTypeId(wind);
                sTmpNikname.Add(playerInfo.Nickname);
                sTmpRoleId.Add(playerInfo.RoleId);
                sTmpIconId.Add(playerInfo.ClothesId);
                sTmpPlayerState.Add(playerInfo.PlayerState);
            }
            // The skin follows the sign of each total, so totals of 120, -40, 0 and -80 give skins
            // 0, 2, 1 and 2.
            for (int i = 0; i < totalGainPoint.Count; i++) {
                if ( totalGainPoint[i] > 0) {    
                    sTmpSkin.Add ( 0 );
                } else if ( totalGainPoint[i] < 0 ) {
                    sTmpSkin.Add ( 2 );
                } else {
                    sTmpSkin.Add ( 1 );
                }
            }


            bool isplayGesture = true;
            // The title button and the time-up path both set ShowBankruptcyGuide to 1 before
            // hiding the total settlement. The title button also asks to play again.
            System.Action OnClickTitleCb = () =>
            {
                SingletonBase<SceneGlobal>.Instance.PlaySound ( "game_click" );
                ClientPrefs.ShowBankruptcyGuide = 1;
                _uiMjSettlementControl.HideTotalSettlement();
                RpcSender.MJ_OtherAction((uint)MjDefine.OtherAction.PLAY_AGAIN);
            };
            bool showSignBtn = _mjData.GameInfoData.SignUpAgain.ShowBtn;
            // WantPlayAgain lets only the first tap through, so repeated taps send one PLAY_AGAIN.
            // InitUI clears the table while waiting for the new game.
            System.Action OnClickSignAgainCb = () =>
            {
                if ( BoardManager.Instance.WantPlayAgain ) return;
                BoardManager.Instance.WantPlayAgain = true;
                SingletonBase<SceneGlobal>.Instance.PlaySound ( "game_click" );
                _uiMjSettlementControl.HideTotalSettlement();
                // for 重開局wait
                InitUI();
                RpcSender.MJ_OtherAction((uint)MjDefine.OtherAction.PLAY_AGAIN);
            };
            int gameSettlementSec = (int) _mjData.GameInfoData.TotalResultSec;
            System.Action TimeUpCb = () =>
            {
                ClientPrefs.ShowBankruptcyGuide = 1;
                _uiMjSettlementControl.HideTotalSettlement();
            };

            // ========================================
            // add rank info
            bool IsOpen = _mjData.GameInfoData.RankSettlement.OpenTotalInfo;
            // Rank totals are shown only when the rank total info is open; both variants receive
            // the same buttons, timer and callbacks.
            if (IsOpen)
            {
                uint mTotalRoundGainScore = _mjData.GameInfoData.RankSettlement.TotalRoundGainScore;
                uint mScore = _mjData.GameInfoData.RankSettlement.Score;
                uint mRank = _mjData.GameInfoData.RankSettlement.Rank;
                _uiMjSettlementControl.ShowTotalRankSettlement(sTmpNikname, totalGainPoint, totalGainMoney, sTmpRoleId, sTmpIconId, sTmpSkin, sTmpPlayerState, 
                                                   mTotalRoundGainScore, mScore, mRank, isplayGesture, OnClickTitleCb, showSignBtn, OnClickSignAgainCb, 
                                                   gameSettlementSec, TimeUpCb
                );
            }
            else{
                _uiMjSettlementControl.ShowTotalNormalSettlement(sTmpNikname, totalGainPoint, totalGainMoney, sTmpRoleId, sTmpIconId, sTmpSkin, sTmpPlayerState, isplayGesture, OnClickTitleCb, showSignBtn, OnClickSignAgainCb, 
                                                           gameSettlementSec, TimeUpCb
                );
            }
            
            // totalGainPoint[0] | totalGainMoney[x]
            if ( totalGainPoint[0] > 0) {
                // Entry 0 is the first total in the list, and it alone picks the sound: above zero
                // plays the win sound, and zero or below plays the failure sound. The list must
                // not be empty.
                SingletonBase<SceneGlobal>.Instance.PlaySound ( "game_player_win" );       
            } else {
                SingletonBase<SceneGlobal>.Instance.PlaySound ( "game_result_failure" );       
            }
        }

        // ============================= 
        private void ShowChangeCard(MjEvent e) {
            // Starts a fixed 8 countdown whose expiry closes the change-card menu without a reply.
            // A choice stops the timer, closes the menu and sends accept for 0 or reject for 1;
            // anything else is logged as an error.
            _uiMjBoardControl.ShowTimer ( 8, () => {
                _uiMjBoardControl.ResetChangeCardMenu ();
            } );
            _uiMjBoardControl.ShowChangeCardMenu(
                choice => {
                    _uiMjBoardControl.ResetTimer ();
                    _uiMjBoardControl.ResetChangeCardMenu ();
                    switch (choice) {
                        case 0:
                            RpcSender.MJ_OtherAction((uint)MjDefine.OtherAction.ACCEPT_CHANGE_CARD);
                            break;
                        case 1:
                            RpcSender.MJ_OtherAction((uint)MjDefine.OtherAction.REJECT_CHANGE_CARD);
                            break;
                        default:
                            DebugTracer.Error(DebugTracer.KEY_ERROR, "Change card menu error:{0}", choice);
                            break;
                    }
                }
            );
        }

        // ============================= 
        private void ReplyChangeCard(MjEvent e) {
            // paramsList[0] holds tiles added and paramsList[1] tiles removed. Removals run first,
            // and each List.Remove takes out only the first matching tile. For example, removing
            // [5, 5] from [5, 5, 7] leaves [7]. Added tiles are appended at the end, and the
            // user's standing hand is redrawn from the changed list.
            List<uint> addtileList = (List<uint>)e.paramsList[0];
            List<uint> removeTileList = (List<uint>)e.paramsList[1];
            TilesStruct playerTilesStruct = _mjData.TilesData.PlayerTiles;
            for (int removeTileList_index = 0; removeTileList_index < removeTileList.Count; removeTileList_index++) {
                playerTilesStruct.handList.Remove(removeTileList[removeTileList_index]);
            }
            for (int addtileList_index = 0; addtileList_index < addtileList.Count; addtileList_index++) {
                playerTilesStruct.handList.Add(addtileList[addtileList_index]);
            }

            _uiMjTileControl.ShowHandStandTiles(UiMjTileControl.Pos.MAIN, playerTilesStruct.handList);
        }

	}
}
