/*
 * Debug harness for the mahjong play screen, attached to a scene object whose Inspector references
 * point at the play panel and its tile, board, info and settlement controls. Pressing A turns it
 * on, but only when panelPlay is set. It then pushes the game settings, each seat's player fields
 * and each seat's tiles into the shared MjData, and from then on draws two IMGUI windows on every
 * OnGUI pass. The first window edits those values as raw strings and sends them with Set buttons,
 * which catch and log conversion errors. The second window has buttons that call the controls
 * directly with fixed sample tiles and scores, and per-seat step counters spread multi-click
 * discard sequences over several passes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Game.Core.Util;
using System;
using Game.Project.Mj;
using Game.Project.Data;
using Game.Gui.Panel;
using System.Linq;
using Game.Project;

namespace Game.Gui.Component
{
    /// <summary>
    /// Keeps every edited value in fields so the text, toggles and selections survive between OnGUI
    /// passes. Nothing is sent to game data or controls until a button is pressed, or until StartUp
    /// is first set to true.
    /// </summary>
    public class UiMjTest : MonoBehaviour
    {
        #region component
        /// <summary>
        /// Required play panel: StartUp refuses to turn on and OnGUI draws nothing while it is
        /// null. Its InitUI is used as the reset step before most visual demos.
        /// </summary>
        public PanelPlay panelPlay;
        /// <summary>
        /// Tile control driven by the process window: hand display, take, discard, flower and meld
        /// demos. Unlike panelPlay it is not null-checked, so it must be assigned before those
        /// buttons are used.
        /// </summary>
        public UiMjTileControl uiMjTileControl;
        /// <summary>
        /// Board control used for the timer, AI buttons, action choice menus and the
        /// fill-one-flower indicator. Like the other controls it must be assigned before its
        /// buttons are pressed.
        /// </summary>
        public UiMjBoardControl uiMjBoardControl;
        public UiMjInfoControl uiMjInfoControl;
        /// <summary>
        /// Settlement control that receives the sample round and total settlement data. The
        /// callbacks built in ShowRoundSettlement and ShowTotalSettlement hide or reset it again.
        /// </summary>
        public UiMjSettlementControl uiMjSettlementControl;

        #endregion

        #region 
        /// <summary>
        /// Index into _windStrings, 0 to 3. SetGameInfo sends it plus one, so the first wind
        /// becomes round 1.
        /// </summary>
        private int _windRoundChoice;
        /// <summary>
        /// Index into _seatStrings, 0 to 3. SetGameInfo sends it plus one as the dealer, so Main
        /// becomes 1.
        /// </summary>
        private int _dealerChoice;
        /// <summary>
        /// Not stored in MjData. SetGameInfo copies it onto BoardManager.Instance.IsDiceEnd.
        /// </summary>
        private bool _isDiceEnd;
        /// <summary>
        /// Each dice choice is a SelectionGrid index 0 to 5 over _diceStrings, so the face value
        /// sent is the index plus one.
        /// </summary>
        private int _diceChoice1;
        private int _diceChoice2;
        private int _diceChoice3;
        /// <summary>
        /// Wind index 0 to 3 for the local player, sent to SetTableInfo as 1 to 4.
        /// </summary>
        private int _playerWindChoice;
        /// <summary>
        /// Active tab of the settings window, matching _windowStrings: 0 draws game settings, 1
        /// draws player settings.
        /// </summary>
        private int _selectWindow;
        /// <summary>
        /// Seat index 0 to 3 being edited. It indexes every per-seat array below and the per-seat
        /// scroll positions.
        /// </summary>
        private int _selectInfo;
        /// <summary>
        /// Seat chosen for the waiting-action demo, indexed like _waitingActionStrings: 0 means
        /// none, 1 to 3 pick Right, Opposite or Left. It is compared with its previous value so the
        /// demo runs only when the choice changes.
        /// </summary>
        private int _waitingActionChoice;
        /// <summary>
        /// Seat index whose flower-fill event is faked. Plus one, it becomes the player id of the
        /// TilesStruct that is sent.
        /// </summary>
        private int _fillOneFlowerChoice;
        /// <summary>
        /// Index into _activeStrings: 1 opens touch on the main seat's hand, 0 closes it, applied
        /// only when the value changes.
        /// </summary>
        private int _touchActiveChoice;
        /// <summary>
        /// Backing field for StartUp. It stays false when the panel check fails.
        /// </summary>
        private bool _startUp;
        /// <summary>
        /// Each discard step counter cycles 0 to 4 for its own seat and is shown on its button. One
        /// click performs one step and advances the counter, and step 4 wraps back to 0.
        /// </summary>
        private int _mainDiscardStep;
        private int _rightDiscardStep;
        private int _oppositeDiscardStep;
        private int _leftDiscardStep;
        /// <summary>
        /// Flags for which action buttons the choice menu shows. The three count fields below shape
        /// the chow and kong sub-menus.
        /// </summary>
        private bool _isChow;
        private bool _isPong;
        private bool _isKong;
        private bool _isReadyHands;
        private bool _isWin;
        private bool _isPass;
        /// <summary>
        /// Seat index 0 to 3 for the meld buttons in ShowAction. Plus one, it is cast to
        /// UiMjTileControl.Pos.
        /// </summary>
        private int _whoShowAction;

        /// <summary>
        /// Platform game data fetched from the PlayerData singleton when this component is
        /// constructed. Every Set method writes into it, and its Event dispatcher carries the faked
        /// start-info and flower events.
        /// </summary>
        private Game.Project.Player.MjData _data = Game.Core.Common.SingletonBase<Game.Project.PlayerData>.Instance.GetPlatformGameData<Game.Project.Player.MjData>();

        /// <summary>
        /// Edited as text and parsed with Convert.ToUInt32 only inside SetGameInfo. A non-numeric
        /// or negative value throws there and is logged by that method's catch.
        /// </summary>
        private string _dealerSerial = "0";
        private string _tableRuleId = "1";
        /// <summary>
        /// The per-seat player fields are indexed by seat in _seatStrings order: Main, Right,
        /// Opposite, Left. They stay strings until SetPlayInfo converts them with Convert.ToInt32.
        /// _totalDiffPoint feeds TotalGainPoint.
        /// </summary>
        private string[] _nickname = new string[] { "Test1", "Test2", "Test3", "Test4" };
        private string[] _totalDiffPoint = new string[] { "10", "20", "30", "40" };
        private string[] _nowPoint = new string[] { "10", "20", "30", "40" };
        private string[] _lv = new string[] { "10", "20", "30", "40" };
        private string[] _roleId = new string[] { "10", "10", "10", "10" };
        private string[] _clothesId = new string[] { "1", "1", "1", "1" };

        /// <summary>
        /// Comma-separated tile ids per seat, split and parsed by SetPlayerTiles. Spaces around a
        /// number are accepted by Convert.ToUInt32. An empty entry, as in "11,,12" or a trailing
        /// comma, throws and leaves that seat's tiles unchanged. An empty string means no tiles.
        /// </summary>
        private string[] _handTiles = new string[] 
        { 
            "11,12,13,14,15,16,17,18,19,21,22,23,24,25,26,27", 
            "11,12,13,14,15,16,17,18,19,21,22,23,24,25,26,27", 
            "11,12,13,14,15,16,17,18,19,21,22,23,24,25,26,27",
            "11,12,13,14,15,16,17,18,19,21,22,23,24,25,26,27" 
        };
        /// <summary>
        /// Flower tiles per seat, in the same comma-separated format and with the same parsing
        /// rules as _handTiles.
        /// </summary>
        private string[] _flowerTiles = new string[]
        {
            "51,52,53,54,55,56,57,58", 
            "51,52,53,54,55,56,57,58",
            "51,52,53,54,55,56,57,58",
            "51,52,53,54,55,56,57,58"
        };

        /// <summary>
        /// Rects for window ids 0 and 1, in that order. OnGUI writes the rect returned by
        /// GUILayout.Window back here so each window keeps its laid-out size between passes.
        /// </summary>
        private UnityEngine.Rect[] _windowRect = new UnityEngine.Rect[] { new UnityEngine.Rect(0, 0, 400, 200), new UnityEngine.Rect(0, 350, 400, 150) };
        private UnityEngine.Vector2 _gameInfoScrollPos = UnityEngine.Vector2.zero;
        /// <summary>
        /// Scroll positions are kept per seat, so switching the seat tab restores where that seat's
        /// fields were scrolled to.
        /// </summary>
        private UnityEngine.Vector2[] _playerInfoScrollPos = new UnityEngine.Vector2[] { UnityEngine.Vector2.zero, UnityEngine.Vector2.zero, UnityEngine.Vector2.zero, UnityEngine.Vector2.zero };
        private UnityEngine.Vector2[] _playerTilesScrollPos = new UnityEngine.Vector2[] { UnityEngine.Vector2.zero, UnityEngine.Vector2.zero, UnityEngine.Vector2.zero, UnityEngine.Vector2.zero };
        
        /// <summary>
        /// Tab labels for _selectWindow. Their order must match the case numbers in
        /// SettingInfoWindow.
        /// </summary>
        private string[] _windowStrings = new string[] { "GameInfo", "PlayerInfo"};
        /// <summary>
        /// Label order gives each index its face value: index 0 is face 1.
        /// </summary>
        private string[] _diceStrings = new string[] { "1", "2", "3", "4", "5", "6" };
        private string[] _windStrings = new string[] { "東", "南", "西", "北" };
        /// <summary>
        /// Seat order shared by all per-seat arrays, the seat loops in FirstSetting and every seat
        /// SelectionGrid. Changing it changes which seat each index means.
        /// </summary>
        private string[] _seatStrings = new string[] { "Main", "Right", "Opposite", "Left" };
        /// <summary>
        /// Entry 0 stands for no demo. The other three line up with the branches in
        /// ShowWaitingActionProcess.
        /// </summary>
        private string[] _waitingActionStrings = new string[] { "None","Right", "Opposite", "Left" };
        private string[] _activeStrings = new string[] { "Off", "On" };

        /// <summary>
        /// Counts typed as text and parsed only inside the action menu callback. The chow count
        /// picks how many of three sample lists are sent, and the three kong counts size the
        /// generated kong lists.
        /// </summary>
        private string _chowTileCount = "0";
        private string _exposedKongTileCount = "0";
        private string _canceledKongTileCount = "0";
        private string _addKongTileCount = "0";

        /// <summary>
        /// Tile ids for the meld buttons in ShowAction. Each is parsed only when its button is
        /// pressed, so the field must hold a number by then.
        /// </summary>
        private string _chowTile1 = string.Empty;
        private string _chowTile2 = string.Empty;
        private string _chowTile3 = string.Empty;
        private string _pongTile = string.Empty;
        private string _exposedTile = string.Empty;
        private string _concealedTile = string.Empty;
        private string _addTile = string.Empty;

        static Action ads;
        static Action adt;

        #endregion

        #region property

        /// <summary>
        /// Turning this on has side effects: it checks panelPlay and, if the panel is present, runs
        /// FirstSetting to seed all data. Turning it off only clears the flag.
        /// </summary>
        public bool StartUp
        {
            get
            {
                return _startUp;
            }
            set
            {
                _startUp = value;
                // If the panel is missing, the flag is put back to false and a warning is logged,
                // so a later press of A can try again. Setting true again when already true reruns
                // FirstSetting.
                if (_startUp)
                {
                    if (!IsPanelPlayExist())
                    {
                        _startUp = false;
                        TitanUtil.Log.Warn("Can't use Mj Test that PanelPlay is null.");
                        return;
                    }
                    FirstSetting();
                }
            }
        }

        #endregion

        #region private method
        /// <summary>
        /// Sends the game settings, then player info for every seat, then tiles for every seat.
        /// Each Set call catches its own conversion errors, so a bad value in one seat is logged
        /// without stopping the rest. The loops run over _seatStrings.Length, which must stay equal
        /// to the lengths of the per-seat arrays.
        /// </summary>
        private void FirstSetting()
        {
            SetGameInfo();
            for (int i = 0; i < _seatStrings.Length; i++)
            {
                SetPlayInfo(i);
            }
            for (int i = 0; i < _seatStrings.Length; i++)
            {
                SetPlayerTiles(i);
            }
        }
        #endregion

        /// <summary>
        /// A is checked only while StartUp is false, so once the harness is on, further presses do
        /// nothing.
        /// </summary>
        void Update()
        {
            if (UnityEngine.Input.GetKeyDown(KeyCode.A) && !StartUp)
            {
                StartUp = true;
            }
        }

        /// <summary>
        /// The panel is checked again on every pass, because a reference assigned at start-up can
        /// later become null or, as Unity's == null reports, destroyed.
        /// </summary>
        private void OnGUI()
        {
            if (!StartUp || !IsPanelPlayExist())
                return;

            // The ids 0 and 1 given here come back as the argument of ShowWindow, which uses them
            // to pick the content to draw.
            _windowRect[0] = UnityEngine.GUILayout.Window(0, _windowRect[0], ShowWindow, "SettingInfo");
            _windowRect[1] = UnityEngine.GUILayout.Window(1, _windowRect[1], ShowWindow, "ShowProcess");
        }

        /// <summary>
        /// Window content dispatcher. Any id other than 0 or 1 draws an empty window.
        /// </summary>
        private void ShowWindow(int id)
        {
            switch (id)
            {
                case 0:
                    SettingInfoWindow();
                    break;
                case 1:
                    ProcessWindow();
                    break;
                default:
                    break;
            }
        }

        #region UiMjWindow

        private void SettingInfoWindow()
        {
            // Toolbar returns the clicked tab, or the passed value when nothing is clicked, so
            // _selectWindow keeps the tab across passes.
            _selectWindow = UnityEngine.GUILayout.Toolbar(_selectWindow, _windowStrings, UnityEngine.GUILayout.Width(300));
            switch (_selectWindow)
            {
                case 0:
                    SettingGameInfoWnd();
                    break;
                case 1:
                    SettingPlayerInfoWnd();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Draws the game settings inside a scroll view. The labels show each chosen index plus
        /// one, the value SetGameInfo will send. Changes are only kept in fields until SetGameInfo
        /// or StartGame is pressed.
        /// </summary>
        private void SettingGameInfoWnd()
        {
            UnityEngine.GUILayout.BeginVertical();
            _gameInfoScrollPos = UnityEngine.GUILayout.BeginScrollView(_gameInfoScrollPos, UnityEngine.GUILayout.Height(250));

            UnityEngine.GUILayout.Label("WindRound: " + (_windRoundChoice + 1).ToString(), UnityEngine.GUILayout.Width(150));
            _windRoundChoice = UnityEngine.GUILayout.SelectionGrid(_windRoundChoice, _windStrings, 4, UnityEngine.GUILayout.Width(150));

            UnityEngine.GUILayout.Label("Dealer: " + (_dealerChoice + 1).ToString(), UnityEngine.GUILayout.Width(150));
            _dealerChoice = UnityEngine.GUILayout.SelectionGrid(_dealerChoice, _seatStrings, 4, UnityEngine.GUILayout.Width(300));

            UnityEngine.GUILayout.Label("DealerSerial: " + _dealerSerial, UnityEngine.GUILayout.Width(150));
            _dealerSerial = UnityEngine.GUILayout.TextField(_dealerSerial, UnityEngine.GUILayout.Width(150));

            UnityEngine.GUILayout.Label("Dice1: " + (_diceChoice1 + 1).ToString(), UnityEngine.GUILayout.Width(150));
            _diceChoice1 = UnityEngine.GUILayout.SelectionGrid(_diceChoice1, _diceStrings, 6, UnityEngine.GUILayout.Width(150));

            UnityEngine.GUILayout.Label("Dice2: " + (_diceChoice2 + 1).ToString(), UnityEngine.GUILayout.Width(150));
            _diceChoice2 = UnityEngine.GUILayout.SelectionGrid(_diceChoice2, _diceStrings, 6, UnityEngine.GUILayout.Width(150));

            UnityEngine.GUILayout.Label("Dice3: " + (_diceChoice3 + 1).ToString(), UnityEngine.GUILayout.Width(150));
            _diceChoice3 = UnityEngine.GUILayout.SelectionGrid(_diceChoice3, _diceStrings, 6, UnityEngine.GUILayout.Width(150));

            UnityEngine.GUILayout.Label("PlayerWind: " + (_playerWindChoice + 1).ToString(), UnityEngine.GUILayout.Width(150));
            _playerWindChoice = UnityEngine.GUILayout.SelectionGrid(_playerWindChoice, _windStrings, 4, UnityEngine.GUILayout.Width(150));

            UnityEngine.GUILayout.Label("TableRuleId: " + _tableRuleId, UnityEngine.GUILayout.Width(150));
            _tableRuleId = UnityEngine.GUILayout.TextField(_tableRuleId, UnityEngine.GUILayout.Width(150));

            _isDiceEnd = UnityEngine.GUILayout.Toggle(_isDiceEnd, "DiceEnd", UnityEngine.GUILayout.Width(150));

            UnityEngine.GUILayout.EndScrollView();

            // Placed after EndScrollView so the button stays visible below the scrolled fields.
            if (UnityEngine.GUILayout.Button("SetGameInfo"))
            {
                SetGameInfo();
            }
            UnityEngine.GUILayout.EndVertical();
        }

        /// <summary>
        /// Converts the edited game settings and writes them into MjData in two calls, then copies
        /// the dice-end flag to the board. Example: dice choices 0, 2 and 5 give the list {1, 3,
        /// 6}, and player wind choice 1 is sent as 2. If _tableRuleId fails to parse, nothing is
        /// written. If only _dealerSerial fails, the table info is already stored but the game info
        /// and IsDiceEnd are not.
        /// </summary>
        private void SetGameInfo()
        {
            try
            {
                // Each index is cast to uint before the one is added, so dice values are always 1
                // to 6 for the grid's indices 0 to 5.
                List<uint> diceList = new List<uint>() { (uint)_diceChoice1 + 1, (uint)_diceChoice2 + 1, (uint)_diceChoice3 + 1 };
                uint playerWind = Convert.ToUInt32(_playerWindChoice + 1);
                uint tableRuleId = Convert.ToUInt32(_tableRuleId);
                _data.GameInfoData.SetTableInfo(tableRuleId, playerWind, 0, diceList);

                uint windRound = Convert.ToUInt32(_windRoundChoice + 1);
                uint dealer = Convert.ToUInt32(_dealerChoice + 1);
                uint dealerSerial = Convert.ToUInt32(_dealerSerial);
                _data.GameInfoData.SetGameInfo(windRound, dealer, dealerSerial);
                BoardManager.Instance.IsDiceEnd = _isDiceEnd;
            }
            catch
            {
                // Catches any exception from the conversions or the data calls and only logs it.
                DebugTracer.Error(DebugTracer.KEY_ERROR, "Wrong value. Please check!");
            }

        }

        /// <summary>
        /// Draws the player fields and tile fields for the seat on the selected tab, with a
        /// separate Set button for each group. Edits are kept per seat in the arrays, so changing
        /// tabs does not lose unsent values.
        /// </summary>
        private void SettingPlayerInfoWnd()
        {
            UnityEngine.GUILayout.BeginVertical();

            _selectInfo = UnityEngine.GUILayout.Toolbar(_selectInfo, _seatStrings, UnityEngine.GUILayout.Width(300));

            _playerInfoScrollPos[_selectInfo] = UnityEngine.GUILayout.BeginScrollView(_playerInfoScrollPos[_selectInfo], UnityEngine.GUILayout.Height(100));

            UnityEngine.GUILayout.Label("Nickname: ", UnityEngine.GUILayout.Width(150));
            _nickname[_selectInfo] = UnityEngine.GUILayout.TextField(_nickname[_selectInfo], UnityEngine.GUILayout.Width(150));
            UnityEngine.GUILayout.Label("NowPoint: ", UnityEngine.GUILayout.Width(150));
            _nowPoint[_selectInfo] = UnityEngine.GUILayout.TextField(_nowPoint[_selectInfo], UnityEngine.GUILayout.Width(150));
            UnityEngine.GUILayout.Label("DiffPoint: ", UnityEngine.GUILayout.Width(150));
            _totalDiffPoint[_selectInfo] = UnityEngine.GUILayout.TextField(_totalDiffPoint[_selectInfo], UnityEngine.GUILayout.Width(150));
            UnityEngine.GUILayout.Label("LV: ", UnityEngine.GUILayout.Width(150));
            _lv[_selectInfo] = UnityEngine.GUILayout.TextField(_lv[_selectInfo], UnityEngine.GUILayout.Width(150));
            UnityEngine.GUILayout.Label("RoleId: ", UnityEngine.GUILayout.Width(150));
            _roleId[_selectInfo] = UnityEngine.GUILayout.TextField(_roleId[_selectInfo], UnityEngine.GUILayout.Width(150));
            UnityEngine.GUILayout.Label("ClotherId: ", UnityEngine.GUILayout.Width(150));
            _clothesId[_selectInfo] = UnityEngine.GUILayout.TextField(_clothesId[_selectInfo], UnityEngine.GUILayout.Width(150));

            UnityEngine.GUILayout.EndScrollView();

            // Sends only the selected seat's player info, not all four seats.
            if (UnityEngine.GUILayout.Button("SetPlayerInfo - " + _seatStrings[_selectInfo]))
            {
                SetPlayInfo(_selectInfo);
            }

            _playerTilesScrollPos[_selectInfo] = UnityEngine.GUILayout.BeginScrollView(_playerTilesScrollPos[_selectInfo], UnityEngine.GUILayout.Height(100));
            UnityEngine.GUILayout.Label("HandTiles: ", UnityEngine.GUILayout.Width(150));
            _handTiles[_selectInfo] = UnityEngine.GUILayout.TextField(_handTiles[_selectInfo], UnityEngine.GUILayout.Width(300));

            UnityEngine.GUILayout.Label("FlowerTiles: ", UnityEngine.GUILayout.Width(150));
            _flowerTiles[_selectInfo] = UnityEngine.GUILayout.TextField(_flowerTiles[_selectInfo], UnityEngine.GUILayout.Width(300));
            UnityEngine.GUILayout.EndScrollView();
            // Sends only the selected seat's hand and flower tiles.
            if (UnityEngine.GUILayout.Button("SetPlayerTiles - " + _seatStrings[_selectInfo]))
            {
                SetPlayerTiles(_selectInfo);
            }
            UnityEngine.GUILayout.EndVertical();
        }

        /// <summary>
        /// Builds an MjPlayerInfo from one seat's strings and stores it under the position returned
        /// by GameInfoData.SwitchPosition for seat index plus one. It then dispatches
        /// Start_Show_Info for that position. Every conversion happens inside the object
        /// initializer, so one bad field aborts before anything is stored or dispatched.
        /// </summary>
        private void SetPlayInfo(int selectInfo)
        {
            try
            {
                MjPlayerInfo playerInfo = new MjPlayerInfo
                {
                    PosId = GameInfoData.SwitchPosition(selectInfo + 1),
 
                    Nickname = _nickname[selectInfo],
                    TotalGainPoint = Convert.ToInt32(_totalDiffPoint[selectInfo]),
                    Level = Convert.ToInt32(_lv[selectInfo]),
                    NowPoint = Convert.ToInt32(_nowPoint[selectInfo]),
                    RoleId = Convert.ToInt32(_roleId[selectInfo]),
                    ClothesId = Convert.ToInt32(_clothesId[selectInfo])
                };
                _data.GameInfoData.SetMjPlayerInfo(playerInfo.PosId, playerInfo);
                _data.Event.Dispatch(MjEventID.Start_Show_Info, new MjEvent(playerInfo.PosId));
            }
            catch
            {
                DebugTracer.Error(DebugTracer.KEY_ERROR, "Wrong value. Please check!");
            }
        }

        /// <summary>
        /// Parses one seat's hand and flower strings into uint lists and assigns both onto the
        /// TilesStruct that TilesData returns for player id seat index plus one. Example:
        /// "11,12,13" becomes {11, 12, 13}. A null or empty string gives an empty list. No event is
        /// dispatched here; the lists are only stored.
        /// </summary>
        private void SetPlayerTiles(int selectInfo)
        {
            try
            {
                List<uint> handList = new List<uint>();
                List<uint> flowerList = new List<uint>();
                string[] stringList;
                uint data;
                if (!string.IsNullOrEmpty(_handTiles[selectInfo]))
                {
                    stringList = _handTiles[selectInfo].Split(',');
                    for (int i = 0; i < stringList.Length; i++)
                    {
                        data = Convert.ToUInt32(stringList[i]);
                        handList.Add(data);
                    }
                }
                else
                {
                    handList = new List<uint>();
                }

                if (!string.IsNullOrEmpty(_flowerTiles[selectInfo]))
                {
                    stringList = _flowerTiles[selectInfo].Split(',');
                    for (int i = 0; i < stringList.Length; i++)
                    {
                        data = Convert.ToUInt32(stringList[i]);
                        flowerList.Add(data);
                    }
                }
                else
                {
                    flowerList = new List<uint>();
                }

                // Both lists are assigned only after both strings have parsed, so a failure in
                // either leaves the seat's stored tiles as they were.
                TilesStruct tiles = _data.TilesData.GetTilesByPlayerId((uint)selectInfo + 1);
                tiles.handList = handList;
                tiles.flowerList = flowerList;
            }
            catch
            {
                DebugTracer.Error(DebugTracer.KEY_ERROR, "Wrong value. Please check!");
            }
        }

        #endregion

        #region UiMjWindow

        /// <summary>
        /// Draws every demo section on each pass, in this order, which is also their top-to-bottom
        /// layout. Each button acts only on the pass in which it is clicked.
        /// </summary>
        private void ProcessWindow()
        {
            Init();
            StartGameProcess();
            ShowTimerProcess();
            ShowAiProcess();
            ShowInfoProcess();
            ShowWaitingActionProcess();
            ShowDiscardProcess();
            ShowFillOneFlowerProcess();
            SetTouchActiveProcess();
            ShowActionMenuProcess();
            ShowRoundSettlement();
            ShowTotalSettlement();
            ShowTakeTileAtListen();
            ShowAction();
        }

        private void Init()
        {
            UnityEngine.GUILayout.BeginVertical();
            if (UnityEngine.GUILayout.Button("Init"))
            {
                // Resets the play panel's UI. Most demos below call the same reset before they
                // draw.
                panelPlay.InitUI();
            }
            UnityEngine.GUILayout.EndVertical();
        }

        /// <summary>
        /// Sends the current game settings and then starts the game on the panel. Player info and
        /// tiles are not resent here, so they come from FirstSetting or earlier Set button presses.
        /// </summary>
        private void StartGameProcess()
        {
            UnityEngine.GUILayout.BeginVertical();
            if (UnityEngine.GUILayout.Button("StartGame"))
            {
                try
                {
                    // SetGameInfo logs its own errors and does not rethrow them, so the catch
                    // below mainly handles failures from StartGame.
                    SetGameInfo();
                    panelPlay.StartGame();
                }
                catch
                {
                    DebugTracer.Error(DebugTracer.KEY_ERROR, "Please set gameInfo and playerInfo first.");
                }
            }
            UnityEngine.GUILayout.EndVertical();
        }

        private void ShowTimerProcess()
        {
            UnityEngine.GUILayout.BeginVertical();
            if (UnityEngine.GUILayout.Button("ShowTimer"))
            {
                // Starts the board timer with a value of 5. The callback only logs when the timer
                // reports it is done.
                uiMjBoardControl.ShowTimer(5, () => { TitanUtil.Log.Debug("TimerDone"); });
            }
            UnityEngine.GUILayout.EndVertical();
        }

        /// <summary>
        /// One button registers click callbacks on the AI and AI-cancel buttons so that those
        /// buttons switch AI state themselves. The AI-On and AI-Off buttons set the state directly.
        /// </summary>
        private void ShowAiProcess()
        {
            UnityEngine.GUILayout.BeginVertical();
            UnityEngine.GUILayout.BeginHorizontal();

            if (UnityEngine.GUILayout.Button("SetAiBtnCb"))
            {
                uiMjBoardControl.SetAiBtn(true, (go) => { uiMjBoardControl.SetAiState(true); });
                uiMjBoardControl.SetAiCancelBtn(true, (go) => { uiMjBoardControl.SetAiState(false); });
            }

            if (UnityEngine.GUILayout.Button("AI-On"))
            {
                uiMjBoardControl.SetAiState(true);
            }

            if (UnityEngine.GUILayout.Button("AI-Off"))
            {
                uiMjBoardControl.SetAiState(false);
            }

            UnityEngine.GUILayout.EndHorizontal();
            UnityEngine.GUILayout.EndVertical();
        }

        private void ShowInfoProcess()
        {
            UnityEngine.GUILayout.BeginVertical();
            UnityEngine.GUILayout.BeginHorizontal();

            if (UnityEngine.GUILayout.Button("ShowInfo"))
            {
                // Show and Hide act only on the info control, with no data sent.
                uiMjInfoControl.Show();
            }

            if (UnityEngine.GUILayout.Button("HideInfo"))
            {
                uiMjInfoControl.Hide();
            }

            UnityEngine.GUILayout.EndHorizontal();
            UnityEngine.GUILayout.EndVertical();
        }

        /// <summary>
        /// Reacts only when the selection changes, using the value captured before SelectionGrid
        /// runs. On a change it resets the UI and, for seats 1 to 3, draws sixteen standing tiles
        /// of value 99 and opens the waiting-action display for that seat. Choosing None (0) only
        /// resets.
        /// </summary>
        private void ShowWaitingActionProcess()
        {
            UnityEngine.GUILayout.BeginVertical();
            UnityEngine.GUILayout.BeginHorizontal();
            int choice = _waitingActionChoice;
            UnityEngine.GUILayout.Label("ShowWaitingAction: ", UnityEngine.GUILayout.Width(150));
            _waitingActionChoice = UnityEngine.GUILayout.SelectionGrid(_waitingActionChoice, _waitingActionStrings, 4, UnityEngine.GUILayout.Width(300));

            if (choice != _waitingActionChoice)
            {
                panelPlay.InitUI();

                if (_waitingActionChoice == 1)
                {
                    // Enumerable.Repeat builds the sixteen identical values used as the
                    // placeholder hand.
                    uiMjTileControl.ShowHandStandTiles(UiMjTileControl.Pos.RIGHT, Enumerable.ToList<uint>(Enumerable.Repeat<uint>(99, 16)), false);
                    uiMjTileControl.OpenHandTilesWaitingAction(UiMjTileControl.Pos.RIGHT);
                }
                else if (_waitingActionChoice == 2)
                {
                    uiMjTileControl.ShowHandStandTiles(UiMjTileControl.Pos.OPPOSITE, Enumerable.ToList<uint>(Enumerable.Repeat<uint>(99, 16)), false);
                    uiMjTileControl.OpenHandTilesWaitingAction(UiMjTileControl.Pos.OPPOSITE);
                }
                else if (_waitingActionChoice == 3)
                {
                    uiMjTileControl.ShowHandStandTiles(UiMjTileControl.Pos.LEFT, Enumerable.ToList<uint>(Enumerable.Repeat<uint>(99, 16)), false);
                    uiMjTileControl.OpenHandTilesWaitingAction(UiMjTileControl.Pos.LEFT);
                }
            }
            UnityEngine.GUILayout.EndHorizontal();
            UnityEngine.GUILayout.EndVertical();
        }

        /// <summary>
        /// Runs four independent five-click sequences, one per seat, and each button shows its
        /// seat's current step. Clicks on one seat go 0 reset UI, 1 show sixteen tiles, 2 take tile
        /// 11, 3 discard 11, 4 move {11} to the sea, then back to 0. Step 0 resets the whole panel,
        /// so it also clears what other seats drew, while their counters keep their values.
        /// </summary>
        private void ShowDiscardProcess()
        {
            UnityEngine.GUILayout.BeginVertical();
            UnityEngine.GUILayout.BeginHorizontal();

            UnityEngine.GUILayout.Label("ShowDiscardProcess: ", UnityEngine.GUILayout.Width(150));
            // Main seat sequence. The later seat buttons repeat it with their own counter and Pos.
            if (UnityEngine.GUILayout.Button("Main process:" + _mainDiscardStep))
            {
                if (_mainDiscardStep == 0)
                {
                    panelPlay.InitUI();
                    _mainDiscardStep = 1;
                }
                else if (_mainDiscardStep == 1)
                {
                    uiMjTileControl.ShowHandStandTiles(UiMjTileControl.Pos.MAIN, Enumerable.ToList<uint>(Enumerable.Repeat<uint>(99, 16)), false);
                    _mainDiscardStep = 2;
                }
                else if (_mainDiscardStep == 2)
                {
                    uiMjTileControl.TakeTile(UiMjTileControl.Pos.MAIN, 11);
                    _mainDiscardStep = 3;
                }
                else if (_mainDiscardStep == 3)
                {
                    uiMjTileControl.Discard(UiMjTileControl.Pos.MAIN, 11);
                    _mainDiscardStep = 4;
                }
                else if (_mainDiscardStep == 4)
                {
                    // The tile list and the touch-flag list are parallel, one flag per tile, so
                    // they must keep the same length.
                    List<uint> mainDiscardTiles = new List<uint>() { 11 };
                    List<bool> mainIsTouchTile = new List<bool> { false };
                    uiMjTileControl.DiscardToSea(UiMjTileControl.Pos.MAIN, mainDiscardTiles, mainIsTouchTile);
                    _mainDiscardStep = 0;
                }
            }
            // Right seat sequence, tracked by _rightDiscardStep.
            if (UnityEngine.GUILayout.Button("Right process:" + _rightDiscardStep))
            {
                if (_rightDiscardStep == 0)
                {
                    panelPlay.InitUI();
                    _rightDiscardStep = 1;
                }
                else if (_rightDiscardStep == 1)
                {
                    uiMjTileControl.ShowHandStandTiles(UiMjTileControl.Pos.RIGHT, Enumerable.ToList<uint>(Enumerable.Repeat<uint>(99, 16)), false);
                    _rightDiscardStep = 2;
                }
                else if (_rightDiscardStep == 2)
                {
                    uiMjTileControl.TakeTile(UiMjTileControl.Pos.RIGHT, 11);
                    _rightDiscardStep = 3;
                }
                else if (_rightDiscardStep == 3)
                {
                    uiMjTileControl.Discard(UiMjTileControl.Pos.RIGHT, 11);
                    _rightDiscardStep = 4;
                }
                else if (_rightDiscardStep == 4)
                {
                    List<uint> rightDiscardTiles = new List<uint>() { 11 };
                    List<bool> rightIsTouchTile = new List<bool> { false };
                    uiMjTileControl.DiscardToSea(UiMjTileControl.Pos.RIGHT, rightDiscardTiles, rightIsTouchTile);
                    _rightDiscardStep = 0;
                }
            }
            
            // Opposite seat sequence, tracked by _oppositeDiscardStep.
            if (UnityEngine.GUILayout.Button("Opposite process:" + _oppositeDiscardStep))
            {
                if (_oppositeDiscardStep == 0)
                {
                    panelPlay.InitUI();
                    _oppositeDiscardStep = 1;
                }
                else if (_oppositeDiscardStep == 1)
                {
                    uiMjTileControl.ShowHandStandTiles(UiMjTileControl.Pos.OPPOSITE, Enumerable.ToList<uint>(Enumerable.Repeat<uint>(99, 16)), false);
                    _oppositeDiscardStep = 2;
                }
                else if (_oppositeDiscardStep == 2)
                {
                    uiMjTileControl.TakeTile(UiMjTileControl.Pos.OPPOSITE, 11);
                    _oppositeDiscardStep = 3;
                }
                else if (_oppositeDiscardStep == 3)
                {
                    uiMjTileControl.Discard(UiMjTileControl.Pos.OPPOSITE, 11);
                    _oppositeDiscardStep = 4;
                }
                else if (_oppositeDiscardStep == 4)
                {
                    List<uint> oppositeDiscardTiles = new List<uint>() { 11 };
                    List<bool> oppositeIsTouchTile = new List<bool> { false };
                    uiMjTileControl.DiscardToSea(UiMjTileControl.Pos.OPPOSITE, oppositeDiscardTiles, oppositeIsTouchTile);
                    _oppositeDiscardStep = 0;
                }
            }
            // Left seat sequence, tracked by _leftDiscardStep.
            if (UnityEngine.GUILayout.Button("Left process:" + _leftDiscardStep))
            {
                if (_leftDiscardStep == 0)
                {
                    panelPlay.InitUI();
                    _leftDiscardStep = 1;
                }
                else if (_leftDiscardStep == 1)
                {
                    uiMjTileControl.ShowHandStandTiles(UiMjTileControl.Pos.LEFT, Enumerable.ToList<uint>(Enumerable.Repeat<uint>(99, 16)), false);
                    _leftDiscardStep = 2;
                }
                else if (_leftDiscardStep == 2)
                {
                    uiMjTileControl.TakeTile(UiMjTileControl.Pos.LEFT, 11);
                    _leftDiscardStep = 3;
                }
                else if (_leftDiscardStep == 3)
                {
                    uiMjTileControl.Discard(UiMjTileControl.Pos.LEFT, 11);
                    _leftDiscardStep = 4;
                }
                else if (_leftDiscardStep == 4)
                {
                    List<uint> leftDiscardTiles = new List<uint>() { 11 };
                    List<bool> leftIsTouchTile = new List<bool> { false };
                    uiMjTileControl.DiscardToSea(UiMjTileControl.Pos.LEFT, leftDiscardTiles, leftIsTouchTile);
                    _leftDiscardStep = 0;
                }
            }
            UnityEngine.GUILayout.EndHorizontal();
            UnityEngine.GUILayout.EndVertical();
        }

        /// <summary>
        /// Fakes receipt of a single flower tile for the chosen seat. It resets the UI, then builds
        /// a TilesStruct for player id seat index plus one whose flower list holds tile 51. It
        /// dispatches RECV_FILL_ONE_FLOWER with that struct and the same tile number, so listeners
        /// react as they would to that event.
        /// </summary>
        private void ShowFillOneFlowerProcess()
        {
            UnityEngine.GUILayout.BeginVertical();
            UnityEngine.GUILayout.BeginHorizontal();
            UnityEngine.GUILayout.Label("ShowFillOneFlower: ", UnityEngine.GUILayout.Width(150));
            _fillOneFlowerChoice = UnityEngine.GUILayout.SelectionGrid(_fillOneFlowerChoice, _seatStrings, 4, UnityEngine.GUILayout.Width(300));
            if (UnityEngine.GUILayout.Button("Play:" + _seatStrings[_fillOneFlowerChoice]))
            {
                panelPlay.InitUI();
                uint tileNum = 51;
                TilesStruct newData = new TilesStruct((uint)_fillOneFlowerChoice + 1)
                {
                    flowerList = new List<uint>() { tileNum }
                };
                _data.Event.Dispatch(MjEventID.RECV_FILL_ONE_FLOWER, new MjEvent(newData,tileNum));
            }
            UnityEngine.GUILayout.EndHorizontal();
            UnityEngine.GUILayout.EndVertical();
        }

        /// <summary>
        /// Same change detection as the waiting-action grid. Only the main seat's hand touch is
        /// opened or closed, and nothing is sent when the selection is unchanged.
        /// </summary>
        void SetTouchActiveProcess()
        {
            UnityEngine.GUILayout.BeginVertical();
            UnityEngine.GUILayout.BeginHorizontal();
            int choice = _touchActiveChoice;
            UnityEngine.GUILayout.Label("SetTouchActive: ", UnityEngine.GUILayout.Width(150));
            _touchActiveChoice = UnityEngine.GUILayout.SelectionGrid(_touchActiveChoice, _activeStrings, 2, UnityEngine.GUILayout.Width(300));
            if (choice != _touchActiveChoice)
            {
                if (_touchActiveChoice == 1)
                {
                    uiMjTileControl.OpenHandTilesTouch(UiMjTileControl.Pos.MAIN);
                }
                else
                {
                    uiMjTileControl.CloseHandTilesTouch(UiMjTileControl.Pos.MAIN);
                }
            }
            UnityEngine.GUILayout.EndHorizontal();
            UnityEngine.GUILayout.EndVertical();
        }

        /// <summary>
        /// Shows the action choice menu with the toggled buttons and handles the player's pick in a
        /// callback. The count fields are read when a choice is made, not when Show is pressed, so
        /// editing them while the menu is open changes the result.
        /// </summary>
        private void ShowActionMenuProcess()
        {
            UnityEngine.GUILayout.BeginVertical();
            UnityEngine.GUILayout.BeginHorizontal();

            UnityEngine.GUILayout.Label("ActionMenuProcess: ", UnityEngine.GUILayout.Width(150));
            _isChow = UnityEngine.GUILayout.Toggle(_isChow, "Chow", UnityEngine.GUILayout.Width(50));
            _chowTileCount = UnityEngine.GUILayout.TextField(_chowTileCount, UnityEngine.GUILayout.Width(50));
            _isPong = UnityEngine.GUILayout.Toggle(_isPong, "Pong", UnityEngine.GUILayout.Width(50));
            _isKong = UnityEngine.GUILayout.Toggle(_isKong, "Kong", UnityEngine.GUILayout.Width(50));
            _exposedKongTileCount = UnityEngine.GUILayout.TextField(_exposedKongTileCount, UnityEngine.GUILayout.Width(50));
            _canceledKongTileCount = UnityEngine.GUILayout.TextField(_canceledKongTileCount, UnityEngine.GUILayout.Width(50));
            _addKongTileCount = UnityEngine.GUILayout.TextField(_addKongTileCount, UnityEngine.GUILayout.Width(50));
            _isReadyHands = UnityEngine.GUILayout.Toggle(_isReadyHands, "ReadyHands", UnityEngine.GUILayout.Width(50));
            _isWin = UnityEngine.GUILayout.Toggle(_isWin, "Win", UnityEngine.GUILayout.Width(50));
            _isPass = UnityEngine.GUILayout.Toggle(_isPass, "Pass", UnityEngine.GUILayout.Width(50));

            if (UnityEngine.GUILayout.Button("Show"))
            {
                uiMjBoardControl.ShowActionChoiceMenu(_isChow, _isPong, _isKong, _isReadyHands, _isWin, _isPass, (actionChoice) =>
                {
                    // A negative choice is ignored without resetting the menu. Any other choice is
                    // logged, then the menu is reset before the branch runs.
                    if (actionChoice < 0)
                        return;
                    TitanUtil.Log.Debug("actionChoice:{0}", actionChoice);
                    uiMjBoardControl.ResetActionChoiceMenu();

                    switch (actionChoice)
                    {
                        case (int)MJ_ACTION_CHOICE_TYPE.PASS:
                            TitanUtil.Log.Debug("Pass");
                            break;
                        case (int)MJ_ACTION_CHOICE_TYPE.CHOW:
                            TitanUtil.Log.Debug("Chow");
                            int chowTileCount = Convert.ToInt32(_chowTileCount);
                            // The chow sub-menu opens only for a count of 2 or more. With 2, the
                            // first two sample lists (four 11s, four 12s) are sent and the third
                            // is null. With 3 or more, all three are sent.
                            if (chowTileCount > 1)
                            {
                                uiMjBoardControl.ShowChowActionTileChoiceMenu(
                                                                  chowTileCount ==  0 ? null : new List<uint>() { 11, 11, 11, 11 },
                                                                  chowTileCount <= 1 ? null : new List<uint>() { 12, 12, 12, 12 },
                                                                  chowTileCount <= 2 ? null : new List<uint>() { 13, 13, 13, 13 }, (tileChoice, typeId) =>
                                                                  {
                                                                      // The sub-menu callback rejects negative tile or
                                                                      // type values with an error log, and otherwise logs
                                                                      // and resets the tile choice menu.
                                                                      if (tileChoice < 0 || typeId < 0)
                                                                      {
                                                                          DebugTracer.Error(DebugTracer.KEY_ERROR, "tileChoice:{0} or typeId:{1} is not correct", tileChoice, typeId);
                                                                          return;
                                                                      }

                                                                      TitanUtil.Log.Debug("chow tile Choice:{0}, typeId:{1}", tileChoice, typeId);
                                                                      uiMjBoardControl.ResetActionTileChoiceMenu();
                                                                  });
                            }
                            break;
                        case (int)MJ_ACTION_CHOICE_TYPE.PONG:
                            TitanUtil.Log.Debug("Pong");
                            break;
                        case (int)MJ_ACTION_CHOICE_TYPE.KONG:
                            TitanUtil.Log.Debug("Kong");
                            int exposedKongCount = Convert.ToInt32(_exposedKongTileCount);
                            int canceledKongCount = Convert.ToInt32(_canceledKongTileCount);
                            int addKongCount = Convert.ToInt32(_addKongTileCount);
                            // The kong sub-menu opens only when the three counts add up to more
                            // than one. With a single candidate nothing more is shown.
                            if (exposedKongCount + canceledKongCount + addKongCount > 1)
                            {
                                List<uint> exposedKongList = new List<uint>();
                                List<uint> canceledKongList = new List<uint>();
                                List<uint> addkongList = new List<uint>();

                                // Generated tile numbers are 10 plus position for exposed, 20 plus
                                // position for canceled and 30 plus position for add. Example:
                                // counts 2, 1, 1 give {11, 12}, {21} and {31}.
                                for (int i = 0; i < exposedKongCount; i++)
                                {
                                    uint kongTile = (uint)(10 + (i + 1));
                                    exposedKongList.Add(kongTile);
                                }

                                for (int i = 0; i < canceledKongCount; i++)
                                {
                                    uint kongTile = (uint)(20 + (i + 1));
                                    canceledKongList.Add(kongTile);
                                }

                                for (int i = 0; i < addKongCount; i++)
                                {
                                    uint kongTile = (uint)(30 + (i + 1));
                                    addkongList.Add(kongTile);
                                }
                                // The callback's tileChoice is handled as one flat index over the
                                // exposed, canceled and add lists in that order. Each branch
                                // subtracts the sizes of the lists before it to get the index into
                                // its own list.
                                uiMjBoardControl.ShowKongActionTileChoiceMenu(exposedKongList, canceledKongList, addkongList, (tileChoice, typeId) =>
                                {
                                    if (tileChoice < 0 || typeId < 0)
                                    {
                                        DebugTracer.Error(DebugTracer.KEY_ERROR, "tileChoice:{0} or typeId:{1} is not correct", tileChoice, typeId);
                                        return;
                                    }

                                    TitanUtil.Log.Debug("kong tile Choice:{0},typeId:{1}", tileChoice, typeId);
                                    if (typeId == (int)MJ_KONG_TYPE.Exposed)
                                    {
                                        int dataIndex = tileChoice;
                                        uint dataNum = exposedKongList[dataIndex];
                                        TitanUtil.Log.Debug("exposed Kong Tile choice[choiceIndex{0},tileNum:{1},dataIndex:{2}", tileChoice, dataNum, dataIndex);
                                    }
                                    else if (typeId == (int)MJ_KONG_TYPE.Canceled)
                                    {
                                        // Example with counts 2, 1, 1: a canceled pick with
                                        // tileChoice 2 maps to index 2 - 2 = 0, which is tile 21.
                                        int dataIndex = tileChoice - exposedKongCount;
                                        uint dataNum = canceledKongList[dataIndex];
                                        TitanUtil.Log.Debug("canceled Kong Tile choice[choiceIndex{0},tileNum:{1},dataIndex:{2}", tileChoice, dataNum, dataIndex);
                                    }
                                    else if (typeId == (int)MJ_KONG_TYPE.Add)
                                    {
                                        // Example with counts 2, 1, 1: an add pick with tileChoice
                                        // 3 maps to index 3 - (2 + 1) = 0, which is tile 31.
                                        int dataIndex = tileChoice - (exposedKongCount + canceledKongCount);
                                        uint dataNum = addkongList[dataIndex];
                                        TitanUtil.Log.Debug("add Kong Tile choice[choiceIndex{0},tileNum:{1}, dataIndex:{2}", tileChoice, dataNum, dataIndex);
                                    }
                                    uiMjBoardControl.ResetActionTileChoiceMenu();
                                });
                            }
                            break;
                        case (int)MJ_ACTION_CHOICE_TYPE.READY_HANDS:
                            TitanUtil.Log.Debug("ReadyHands");
                            break;
                        case (int)MJ_ACTION_CHOICE_TYPE.WIN:
                            TitanUtil.Log.Debug("Win");
                            break;
                        default:
                            DebugTracer.Error(DebugTracer.KEY_ERROR, "Action choice menu error:{0}", actionChoice);
                            break;
                    }
                });
            }
            UnityEngine.GUILayout.EndHorizontal();
            UnityEngine.GUILayout.EndVertical();
        }

        /// <summary>
        /// Opens a round settlement filled with sample data and three callbacks. Next round hides
        /// the screen, show tiles opens the tile view with its own sample data, and close hides the
        /// screen and resets its tiles. Which screen opens is chosen by
        /// RankSettlement.OpenRoundInfo in MjData.
        /// </summary>
        private void ShowRoundSettlement()
        {
            UnityEngine.GUILayout.BeginVertical();
            UnityEngine.GUILayout.BeginHorizontal();

            UnityEngine.GUILayout.Label("ShowRoundSettlement: ", UnityEngine.GUILayout.Width(150));
            if (UnityEngine.GUILayout.Button("Show"))
            {
                // The first two seats get large negative and positive scores and the other two get
                // zero, so both extremes appear on one screen.
                List<double> currScore = new List<double>() { -999999999,999999999,0,0};
                List<double> gainScore = new List<double>() { -999999999,999999999,0,0};
                ArrayList owData = new ArrayList() { 2, 1, 2 };
                List<string> nameList = _nickname.ToList();
                List<int> roleIdList = new List<int>() { 1, 1, 1, 1 };
                // The four nulls give one item entry per seat with no item details.
                List<List< ItemDetail >> itemList = new List<List< ItemDetail >>( ){null,null,null,null};

                List<List<uint>> showTiles = new List< List<uint> >();

                // Twelve two-tile groups, every one {1, 1} except the last, which is {2, 1}.
                List<List<uint>> willBeHideTiles = new List< List<uint> >();
                willBeHideTiles.Add(new List<uint>() { 1,1});
                willBeHideTiles.Add(new List<uint>() { 1,1});
                willBeHideTiles.Add(new List<uint>() { 1,1});
                willBeHideTiles.Add(new List<uint>() { 1,1});
                willBeHideTiles.Add(new List<uint>() { 1,1});
                willBeHideTiles.Add(new List<uint>() { 1,1});
                willBeHideTiles.Add(new List<uint>() { 1,1}); 
                willBeHideTiles.Add(new List<uint>() { 1,1}); 
                willBeHideTiles.Add(new List<uint>() { 1,1}); 
                willBeHideTiles.Add(new List<uint>() { 1,1}); 
                willBeHideTiles.Add(new List<uint>() { 1,1}); 
                willBeHideTiles.Add(new List<uint>() { 2,1}); 
                // handTiles refers to the same list object, not a copy, so the loop adds those
                // same twelve group lists to showTiles.
                List<List<uint>> handTiles = willBeHideTiles; 
                List<List<uint>> emptyTiles = new List< List<uint> >();

                List<uint> openTile = null;
                List<uint> noTile = null;
                foreach (List<uint> list in handTiles)
                {
                    openTile = list;
                    showTiles.Add(openTile);
                }
                
                // emptyTiles is never filled, so this loop adds nothing and showTiles ends with
                // exactly the twelve groups.
                foreach (List<uint> list in emptyTiles)
                {
                    noTile = list;
                    showTiles.Add(noTile);
                }

                Action nextRoundFunc = () =>
                {
                    TitanUtil.Log.Debug("NextRoundBtnOnClick");
                    uiMjSettlementControl.HideRoundSettlement();
                };

                Action showRoundTilesFunc = () =>
                {
                    TitanUtil.Log.Debug("ShowTilesBtnOnClick");
                    UiMjSettlementControl.ShowTileDatas datas = new UiMjSettlementControl.ShowTileDatas();
                    // Hand sizes per seat are 2, 5, 16 and 16 copies of tile 11, and flower counts
                    // below are 8, 7, 6 and 5 copies of 51.
                    datas.handTiles = new List<List<uint>>() {
                        Enumerable.ToList(Enumerable.Repeat<uint>(11,2)),
                        Enumerable.ToList(Enumerable.Repeat<uint>(11,5)),
                        Enumerable.ToList(Enumerable.Repeat<uint>(11,16)),
                        Enumerable.ToList(Enumerable.Repeat<uint>(11,16))
                    };

                    datas.flowerTiles = new List<List<uint>>() {
                        Enumerable.ToList(Enumerable.Repeat<uint>(51,8)),
                        Enumerable.ToList(Enumerable.Repeat<uint>(51,7)),
                        Enumerable.ToList(Enumerable.Repeat<uint>(51,6)),
                        Enumerable.ToList(Enumerable.Repeat<uint>(51,5)),
                    };

                    // openTiles, openTypes and openPos are parallel per seat. The first seat has
                    // 14 entries in each and the second has 12, while the last two seats have
                    // none. Any edit has to keep the three lengths equal per seat.
                    datas.openTiles = new List<List<uint>>() {
                       new List<uint>(){12 , 12 , 12 , 13 , 13 , 13 , 13 , 14 , 15 ,
16 , 17 , 17 , 17, 17,},
                       new List<uint>(){17 , 17 , 17 , 17 , 18 , 18 , 18 , 18 , 19 , 19 , 19 , 19 }
                        ,
                        new List<uint>(){},
                        new List<uint>(){}
                    };

                    datas.openTypes = new List<List<uint>>() {
                        new List<uint>() { 1, 1, 1, 1, 1, 1, 4, 1, 1, 1, 2, 2, 2, 3 },
                        new List<uint>() { 1, 1, 1, 4, 1, 1, 1, 4, 1, 1, 1, 4 },
                        new List<uint>() {},
                        new List<uint>() {}
                    };

                    datas.openPos = new List<List<uint>>() {
                        new List<uint>() {0,0,0,1,1, 1, 1,  2, 2, 2,3,3,3, 3},
                        new List<uint>() {0,0,0,0,1,1,1,1,2,2,2,2},
                    new List<uint>() {},
                    new List<uint>() {}
                    };

                    uiMjSettlementControl.ShowRoundSettlementTiles(datas, () => { uiMjSettlementControl.ResetRoundSettlementTiles(); });
                };

                Action closeBtnFunc = () =>
                {
                    uiMjSettlementControl.HideRoundSettlement();
                    uiMjSettlementControl.ResetRoundSettlementTiles();
                };

                // The ten is passed as the settlement's auto-next value, and the next-round
                // callback is passed alongside it.
                int autoNextSec = 10;
                // When OpenRoundInfo is set, the rank variant is shown and also gets
                // RoundGainScore, Score and Rank from the rank settlement data. Otherwise the
                // normal variant is shown without them.
                bool isTotalSettlement = _data.GameInfoData.RankSettlement.OpenRoundInfo;
                if (isTotalSettlement)
                {
                    uint gainScoreTitle = _data.GameInfoData.RankSettlement.RoundGainScore;
                    uint scoreNow = _data.GameInfoData.RankSettlement.Score;
                    uint rankNow = _data.GameInfoData.RankSettlement.Rank;
                    uiMjSettlementControl.ShowRoundRankSettlement(nameList, roleIdList, currScore, gainScore, itemList, showTiles, gainScoreTitle, scoreNow, rankNow, owData, nextRoundFunc, showRoundTilesFunc, autoNextSec, closeBtnFunc);
                }
                else
                {
                    uiMjSettlementControl.ShowRoundNormalSettlement(nameList, roleIdList, currScore, gainScore, itemList, showTiles, owData, nextRoundFunc, showRoundTilesFunc, autoNextSec, closeBtnFunc);
                }
            }

            UnityEngine.GUILayout.EndHorizontal();
            UnityEngine.GUILayout.EndVertical();
        }

        /// <summary>
        /// Opens a total settlement with fixed sample values for every seat: scores of -1, one
        /// riichi and one chow each, rank 4 and zero extra gain. RankSettlement.OpenTotalInfo picks
        /// the rank or the normal variant. The leave and close callbacks hide the total settlement,
        /// and the again callback only logs a warning.
        /// </summary>
        private void ShowTotalSettlement()
        {
            UnityEngine.GUILayout.BeginVertical();
            UnityEngine.GUILayout.BeginHorizontal();

            UnityEngine.GUILayout.Label("ShowTotalSettlement: ", UnityEngine.GUILayout.Width(150));
            if (UnityEngine.GUILayout.Button("Show"))
            {
                var current = new List<double>() { -1,-1,-1,-1 };
                var gainScore = new List<double>() { -1,-1,-1,-1 };
                var nameList = _nickname.ToList();
                var riichiTimes = new List<int>() { 1,1,1,1 };
                var chowTimes = new List<int>() { 1,1,1,1 };
                var rankList = new List<int>() { 4,4,4,4 };
                var altGainScore = new List<int>() { 0,0,0,0 };

                var btnState = true;

                Action leaveBtnFunc = () =>
                {
                    TitanUtil.Log.Debug("leaveBtnOnClick");
                    uiMjSettlementControl.HideTotalSettlement();
                };
                var isRecompense = false;
                Action againBtnFunc = () =>
                {
                    TitanUtil.Log.Warn("againBtnOnClick");
                };
                var autoFinishSec = 8;
                Action closeBtnFunc = () =>
                {
                    uiMjSettlementControl.HideTotalSettlement();
                };
                bool isTotalSettlement = _data.GameInfoData.RankSettlement.OpenTotalInfo;
                // The rank variant additionally gets TotalRoundGainScore, Score and Rank, plus
                // btnState, ahead of the callbacks.
                if (isTotalSettlement)
                {
                    uint gainScoreTitle = _data.GameInfoData.RankSettlement.TotalRoundGainScore;
                    uint scoreNow = _data.GameInfoData.RankSettlement.Score;
                    uint rankTitle = _data.GameInfoData.RankSettlement.Rank;
                    uiMjSettlementControl.ShowTotalRankSettlement(nameList, current, gainScore, riichiTimes, chowTimes, altGainScore, rankList, gainScoreTitle, scoreNow, rankTitle, btnState, leaveBtnFunc, isRecompense, againBtnFunc, autoFinishSec, closeBtnFunc);
                }
                else
                {
                    uiMjSettlementControl.ShowTotalNormalSettlement(nameList, current, gainScore, riichiTimes, chowTimes, altGainScore, rankList, isRecompense, leaveBtnFunc, isRecompense, againBtnFunc, autoFinishSec, closeBtnFunc);
                }

            }

            UnityEngine.GUILayout.EndHorizontal();
            UnityEngine.GUILayout.EndVertical();
        }

        /// <summary>
        /// Demos the listening-state tile flow on the main seat only: take tile 11, discard tile 11
        /// with false, and a flower take of 51 with list {51}. The flower call's callback shows the
        /// fill-one-flower indicator on the main seat once the tile control invokes it.
        /// </summary>
        private void ShowTakeTileAtListen()
        {
            UnityEngine.GUILayout.BeginVertical();
            UnityEngine.GUILayout.BeginHorizontal();
            UnityEngine.GUILayout.Label("TakeTileAtListen: ", UnityEngine.GUILayout.Width(150));
            if (UnityEngine.GUILayout.Button("TakeTile"))
            {
                uiMjTileControl.TakeTileAtListen(UiMjTileControl.Pos.MAIN, 11);
            }
            if (UnityEngine.GUILayout.Button("DiscardTile"))
            {
                uiMjTileControl.DiscardAtListen(UiMjTileControl.Pos.MAIN, 11, false);
            }
            UnityEngine.GUILayout.Label("TakeFlowerTileAtListen: ", UnityEngine.GUILayout.Width(150));
            if (UnityEngine.GUILayout.Button("TakeTileAndDiscard"))
            {
                uiMjTileControl.TakeFlowerTileAtListen(UiMjTileControl.Pos.MAIN, 51, new List<uint>() { 51 }, () => { uiMjBoardControl.ShowFillOneFlowerIndicate(UiMjBoardControl.Pos.MAIN); });
            }
            UnityEngine.GUILayout.EndHorizontal();
            UnityEngine.GUILayout.EndVertical();
        }

        /// <summary>
        /// Draws the meld buttons for the seat chosen in the grid. Example: Right is index 1, which
        /// is cast to (Pos)2. Each text field is drawn after its button, so a press uses the value
        /// already typed on earlier passes, and the field must hold a number by then.
        /// </summary>
        private void ShowAction()
        {
            UnityEngine.GUILayout.BeginVertical();
            UnityEngine.GUILayout.BeginHorizontal();
            UnityEngine.GUILayout.Label("ShowAction: ", UnityEngine.GUILayout.Width(150));
            _whoShowAction = UnityEngine.GUILayout.SelectionGrid(_whoShowAction, _seatStrings, 4, UnityEngine.GUILayout.Width(300));
            UnityEngine.GUILayout.Space(50);
            if (UnityEngine.GUILayout.Button("Chow"))
            {
                // The three chow fields are parsed in order and passed as the three tiles of the
                // chow.
                uiMjTileControl.Chow((UiMjTileControl.Pos)(_whoShowAction + 1), Convert.ToUInt32(_chowTile1), Convert.ToUInt32(_chowTile2), Convert.ToUInt32(_chowTile3));
            }
            _chowTile1 = UnityEngine.GUILayout.TextField(_chowTile1, UnityEngine.GUILayout.Width(50));
            _chowTile2 = UnityEngine.GUILayout.TextField(_chowTile2, UnityEngine.GUILayout.Width(50));
            _chowTile3 = UnityEngine.GUILayout.TextField(_chowTile3, UnityEngine.GUILayout.Width(50));
            if (UnityEngine.GUILayout.Button("Pong"))
            {
                uiMjTileControl.Pong((UiMjTileControl.Pos)(_whoShowAction + 1), Convert.ToUInt32(_pongTile));
            }
            _pongTile = UnityEngine.GUILayout.TextField(_pongTile, UnityEngine.GUILayout.Width(50));
            if (UnityEngine.GUILayout.Button("ExposedKong"))
            {
                uiMjTileControl.ExposedKong((UiMjTileControl.Pos)(_whoShowAction + 1), Convert.ToUInt32(_exposedTile));
            }
            _exposedTile = UnityEngine.GUILayout.TextField(_exposedTile, UnityEngine.GUILayout.Width(50));
            if (UnityEngine.GUILayout.Button("ConcealedKong"))
            {
                uiMjTileControl.ConcealedKong((UiMjTileControl.Pos)(_whoShowAction + 1), Convert.ToUInt32(_concealedTile));
            }
            _concealedTile = UnityEngine.GUILayout.TextField(_concealedTile, UnityEngine.GUILayout.Width(50));
            if (UnityEngine.GUILayout.Button("AddKong"))
            {
                uiMjTileControl.AddKong((UiMjTileControl.Pos)(_whoShowAction + 1), Convert.ToUInt32(_addTile));
            }
            _addTile = UnityEngine.GUILayout.TextField(_addTile, UnityEngine.GUILayout.Width(50));
            UnityEngine.GUILayout.EndHorizontal();
            UnityEngine.GUILayout.EndVertical();
        }

        #endregion

        /// <summary>
        /// Unity's overloaded == also reports a destroyed component as null, so this returns false
        /// for a panel that has been destroyed as well as for one never assigned.
        /// </summary>
        private bool IsPanelPlayExist()
        {
            return panelPlay != null;
        }
    }
}
