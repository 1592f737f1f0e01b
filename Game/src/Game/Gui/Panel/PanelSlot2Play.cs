/*
 * Runs the play screen of a 3×3 slot machine. It picks bet and line options from the player's
 * Slot2Data, sends spin requests through RpcSender, animates the reels through Lua calls, and
 * stages the reward before the next spin. A spin starts in OnSpinBtnClick, or in DoNextSpin during
 * auto or ticket play, and sends MachinePlay. OnRplySpin then starts the reel animation.
 * StopAllDiskScroll hands the result to Lua only after both the Lua spin-up callback and the
 * OnReplyResult reply have arrived, and OnAllDiskStopped leads to EndAllDiskScroll, which branches
 * on the reward case. Button-mode fields, the _waiting_rpc flag and the Show* dictionaries are
 * shared by every stage. Server events are subscribed by numeric id on activation, click handlers
 * are attached on enable, and the auto-spin count is held by a Lua panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using FormTable = Game.Form.Table;
using Game.Utility;
using Game.Common;
using Game.Core.Common;
using Game.Core.Extension;
using Game.Core.Gui.Panel;
using Game.Core.Scene;
using Game.Core.Util;
using Game.Form.Table;
using Game.Gui.Component;
using Game.Project;
using Game.Project.Data;
using Game.Project.Player;
using Game.RpcImplement;
using TitanUtil;
using UnityEngine;

namespace Game.Gui.Panel
{
    // 老虎機/玩法主畫面
    public class PanelSlot2Play : PanelBase
    {
        /// <summary>
        /// Spin-button modes. The SpinBtnMode setter stores GrayStop whenever Stop is assigned and
        /// stores Spin whenever None is assigned. After any write, the stored mode is therefore
        /// Spin, PressSpin or GrayStop. Several handlers treat any mode other than Spin as meaning
        /// that a spin is still in progress.
        /// </summary>
        public enum SpinBtnModeType
        {
            None = 0,
            Spin,                   // 開始旋轉
            PressSpin,              // 開始旋轉後
            Stop,                   // 停止盤面旋轉
            GrayStop                // 灰色的停止, 按了沒作用用
        }

        /// <summary>
        /// Auto-button modes. CancelAuto is the mode while an auto run is going, and OnRplySpin
        /// decrements the Lua-held count only in that mode. OnAutoBtnClick treats a click in
        /// PressAuto as a no-op.
        /// </summary>
        public enum AutoBtnModeType
        {
            None = 0,
            Auto,                   // 自動遊玩
            CancelAuto,             // 取消自動遊玩
            PressAuto,              // 按了自動遊玩時按鈕的狀態
        };

        /// <summary>
        /// Speed-button modes. CancelSpeed is passed to Lua as quick_spin in StartAllDiskScroll,
        /// and it adds 1 to the request parameter that GetPlaySecondParam builds.
        /// </summary>
        public enum SpeedBtnModeType
        {
            None = 0,
            Speed,                  // 轉速
            CancelSpeed,            // 取消轉速
        }

        /// <summary>
        /// Bet-button modes. OnBetBtnClick changes the bet only in Bet mode; PressBet is set while
        /// a spin is being requested or played, so the bet cannot change mid-spin.
        /// </summary>
        public enum BetBtnModeType
        {
            None = 0,
            Bet,                    // 投注
            PressBet,               // 按了投注選項按鈕過後按鈕的狀態
        }

        /// <summary>
        /// Line-button modes. These mirror BetBtnModeType: OnBetLineBtnClick cycles the line count
        /// only in BetLine mode.
        /// </summary>
        public enum BetLineBtnModeType
        {
            None = 0,
            BetLine,                // 投注線數
            PressBetLine,           // 按了投注線數選項過後按鈕的狀態
        }

        /// <summary>
        /// Per-reel stop modes, one for each entry of _stopBtns and kept in the same order.
        /// AllStopBtnStop is true only when every entry is PressStop.
        /// </summary>
        public enum StopBtnModeType
        {
            None = 0,
            Stop,                   // 停止轉動各盤面
            PressStop,              // 按了停止鈕
            GrayStop                // 變灰色的按鈕
        }

        /// <summary>
        /// Pay-table button modes. The mode is chosen from the boolean carried by server event id
        /// 27, and only the sprites change.
        /// </summary>
        public enum BetTableBtnModeType
        {
            None = 0,
            Open,                   // 打開賠率表
            Close,                  // 關閉賠率表
        }

        /// <summary>
        /// Award-info button modes. The mode is chosen from the boolean carried by server event id
        /// 28, and only the sprites change.
        /// </summary>
        public enum AwardInfoBtnModeType
        {
            None = 0,
            Open,                   // 打開彈窗資訊
            Close,                  // 關閉彈窗資訊
        }

        //----------------------

        // 參數相關
        [SerializeField]
        private UILabel _machineNum;            // 機台編號
        /// <summary>
        /// The _jp1 and _jp2 labels also take clicks: UIEventListenerEnabled attaches
        /// UJUIEventListener handlers to their game objects, and each click opens a message box.
        /// </summary>
        [SerializeField]
        private UILabel _jp1;                   // Jp1
        [SerializeField]
        private UILabel _jp2;                   // Jp2
        [SerializeField]
        private UILabel _bet;                   // 押注
        [SerializeField]
        private UILabel _betLine;               // 押線數
        [SerializeField]
        private UILabel _betMoney;              // 押住金額
        [SerializeField]
        private UILabel _winMoney;              // 贏錢
        /// <summary>
        /// Written through a TurnScrollValue component by SetOwnMoney, on activation and on every
        /// gold-change event.
        /// </summary>
        [SerializeField]
        private UILabel _ownMoney;              // 身上金額
        /// <summary>
        /// SetAutoPlayTimes writes "999" here for any negative count.
        /// </summary>
        [SerializeField]
        private UILabel _autoPlayTimes;         // 還有幾次自動遊玩次數
        /// <summary>
        /// The text is set by SetBetInfo, and _betInfoPlayTween shows or hides it.
        /// </summary>
        [SerializeField]
        private UILabel _betInfo;               // 打押資訊

        // 按鈕相關
        [SerializeField]
        private UIButton _spinBtn;              // 旋轉按鈕
        [SerializeField]
        private UIButton _autoBtn;              // 自動遊玩按鈕
        [SerializeField]
        private UIButton _speedBtn;             // 轉速按鈕
        [SerializeField]
        private UIButton _backBtn;              // 返回按鈕
        [SerializeField]
        private UIButton _paymentBtn;           // 儲值按鈕
        [SerializeField]
        private UIButton _betTableBtn;          // 賠率表按鈕
        [SerializeField]
        private UIButton _betBtn;               // 壓押按鈕
        [SerializeField]
        private UIButton _betLineBtn;           // 壓押線數按鈕
        [SerializeField]
        private UIButton _awardInfoBtn;         // 獎勵資訊按鈕
        /// <summary>
        /// The index of each button in this list is the index into StopBtnModes. OnBtnStopClick
        /// finds that index by comparing game objects, because all the buttons share one handler.
        /// </summary>
        [SerializeField]
        private List<UIButton> _stopBtns;        // 停止按鈕
        /// <summary>
        /// Entry i is shown when ShowLines[i] is 1. The same index is used as the key into
        /// LineDiskId and as the position in the server's Lines list.
        /// </summary>
        [SerializeField]
        private List<GameObject> _lines;         // 噢保線象
        /// <summary>
        /// Entry i is shown when ShowOutLines[i] is 1. NormalRewardCase sets that value when the
        /// server's Red7s list contains i + 1.
        /// </summary>
        [SerializeField]
        private List<GameObject> _outLines;      // 紅7外框

        // 替換original之表演相關
        [SerializeField]
        private UIPlayTween _autoPlayListPlayTween;  // 顯示自動遊玩列的動畫播放類別
        /// <summary>
        /// SetBetInfo plays tween group 0 to show the bet info and group 1 to hide it, or sets the
        /// Y scale directly when forced.
        /// </summary>
        [SerializeField]
        private UIPlayTween _betInfoPlayTween;       // 顯示打押資訊的動畫播放類別
        /// <summary>
        /// SetWinMoneyAni plays tween group 0 with the amount as text, and group 1 with empty text
        /// to clear it.
        /// </summary>
        [SerializeField]
        private UIPlayTween _winMoneyPlayTween;      // 顯示贏錢數字的動畫播放類別
        [SerializeField]
        private UiLobbyCertificate _certificate;     // 證照
        /// <summary>
        /// Turned on when a spin pays out and turned off at the start of each spin.
        /// </summary>
        [SerializeField]
        private Transform _winLight;                 // 播放轉盤贏的光圈動畫
        [SerializeField]
        private UISprite _mm;                        // 老虎機按下停輪後的光影
        /// <summary>
        /// Shown on activation and hidden on deactivation in OnSetActive.
        /// </summary>
        [SerializeField]
        private UiChatMessage _uiChatMessage;        // 公告

        // 設定檔 - 謹慎使用請先確認原本設定值再修改
        [SerializeField]
        private List<int> _autoPlayList;     // 自動遊玩列表
        [SerializeField]
        private float _allDiskScrollDuration = 5f;      // 轉回所有轉盤之時間
        /// <summary>
        /// Read through ShowAllDiskResultSecond. It is the pause before DoNextSpin after a small
        /// win or no win, and before the award effect in the fruit and special cases.
        /// </summary>
        [SerializeField]
        private float _showAllDiskResultDuration = 0.5f;  // 顯示轉完轉盤之停留時間
        [SerializeField]
        private float _jokerScrollDuration = 2f;        // 轉回Joker之時間
        [SerializeField]
        private float _showJokerResultDuration = 1f;    // 顯示Joker轉盤之停留時間
        /// <summary>
        /// Read through ShowBetInfoSecond. It is how long the next-bet hint stays up after its show
        /// tween finishes.
        /// </summary>
        [SerializeField]
        private float _showBetInfoDuration = 10f;        // 打押資訊顯示時間
        /// <summary>
        /// Read through WaitPostFbSecond, which returns this only while the auto count is non-zero.
        /// It becomes the award effect's auto-close wait.
        /// </summary>
        [SerializeField]
        private float _postFbDurationInAuto = 10f;       // 自動轉動中表演時間
        /// <summary>
        /// Read through ShowEvaluationSecond, which returns this only while the auto count is
        /// non-zero. It is the delay before CloseEvaluation runs.
        /// </summary>
        [SerializeField]
        private float _showEvaluationDurationInAuto = 10f;    // 自動轉動中顯示評價內容之停留時間
        /// <summary>
        /// When true, CanShowEvalution is false whatever the server check says, so award closes go
        /// straight to DoNextSpin.
        /// </summary>
        [SerializeField]
        private bool _closeEvaluation;             // 關閉評價頁
        /// <summary>
        /// Passed to Lua by SetDisks, and Lua fills _center_sprites from it.
        /// </summary>
        [SerializeField]
        private GameObject _disk;                  // 轉盤 - 內含3x3(轉盤主體)
        /// <summary>
        /// Passed to the Lua auto-spin script on init. The auto-spin count lives in that Lua panel,
        /// not in this class.
        /// </summary>
        [SerializeField]
        private GameObject _autoSpinPanel;         // 自動旋轉 (以UiSlot2AutoSpin.lua) - Lua物件

        /// <summary>
        /// SetPicBgs indexes entries 0 through 8, so this array needs at least nine elements.
        /// </summary>
        [SerializeField]
        private UISprite[] _sprites;               // 方陣圖示表演用的Sprite顏色改變

        /// <summary>
        /// A 1-based index into Slot2Data.BetType. A value of 0 means unset, and the CurrentBetId
        /// getter reads it as 1.
        /// </summary>
        private int _currentBetId;                 // 目前第幾個選項
        /// <summary>
        /// A 1-based index into Slot2Data.BetLineType, with the same 0-reads-as-1 rule.
        /// </summary>
        private int _currentBetLineId;             // 目前第幾個線數選項
        private int _currentAutoPlayTimes;         // 目前自動遊玩的次數

        /// <summary>
        /// Like the other mode fields below, this defaults to None, and its property maps None to
        /// the button's idle mode.
        /// </summary>
        private AutoBtnModeType _autoBtnMode;               // 目前自動遊玩鈕的狀態模式
        private SpinBtnModeType _spinBtnMode;               // 目前旋轉鈕的狀態模式
        private SpeedBtnModeType _speedBtnMode;             // 目前轉速鈕的狀態模式
        private BetBtnModeType _betBtnMode;                 // 目前押注鈕的狀態模式
        private BetLineBtnModeType _betLineBtnMode;         // 目前押線數鈕的狀態模式
        /// <summary>
        /// Null until first read; the StopBtnModes getter then creates three Stop entries.
        /// </summary>
        private List<StopBtnModeType> _stopBtnModes;        // 目前停止鈕的狀態模式

        private Dictionary<int, int> _showDisks;            // 表演階段要顯示的轉盤資訊

        /// <summary>
        /// Keys run from 0 to _lines.Count - 1, and SetBeginningShowLines writes a 0 for every key.
        /// A value of 1 makes that line visible.
        /// </summary>
        private Dictionary<int, int> _showLines;            // 表演階段要顯示的線象資訊
        /// <summary>
        /// Keys run from 0 to _outLines.Count - 1. A value of 1 makes that red 7 frame visible.
        /// </summary>
        private Dictionary<int, int> _showOutLines;         // 表演階段要顯示的紅7外框資訊
        /// <summary>
        /// Keys run from 0 to 8, one for each cell. A value of 1 tints the cell background and
        /// starts its scale pulse.
        /// </summary>
        private Dictionary<int, int> _showPicStates;        // 表演階段要顯示的盤面Pic資訊
        /// <summary>
        /// The keys are doubles because Lua supplies them. The dictionary is filled by the Lua init
        /// call and replaced by the one Lua passes to OnAllDiskStopped.
        /// </summary>
        private Dictionary<double, UISprite> _center_sprites;   // 表演階段圖示
        private long _showWinMoney;                         // 表演階段要顯示的贏錢

        /// <summary>
        /// Set when Lua reports that the spin-up has finished, and cleared by every disk-stop
        /// callback. It is one half of the gate in StopAllDiskScroll.
        /// </summary>
        private bool _all_scrollig;                 // 是否持續全部旋轉中
        /// <summary>
        /// Set by a successful OnReplyResult and cleared when a new spin starts. It is the other
        /// half of the gate in StopAllDiskScroll.
        /// </summary>
        private bool _result_getted;                // 是否取得結果了呢
        /// <summary>
        /// Set each time a MachinePlay request is sent, and cleared by OnReplyResult and by a
        /// failed OnRplySpin. While it is true, every send path only logs a warning.
        /// </summary>
        private bool _waiting_rpc;                  // 目前是否正在等狀態回應

        // 輪帶配置
        public System.Collections.Generic.Dictionary<int, int[]> LineDiskId = new Dictionary<int, int[]>()
        {
            {0, new int[] {0, 1, 2}},          // 第1條線
            {1, new int[] {3, 4, 5}},          // 第2條線
            {2, new int[] {6, 7, 8}},          // 第3條線
            {3, new int[] {0, 3, 6}},          // 第4條線
            {4, new int[] {1, 4, 7}},          // 第5條線
            {5, new int[] {2, 5, 8}},          // 第6條線
            {6, new int[] {0, 4, 8}},          // 第7條線
            {7, new int[] {2, 4, 6}}           // 第8條線
        };

        // 表演階段盤面出現圖示配置
        List<int> ShowPicIds = new List<int>()
        {
            1, 2, 3,
            4, 5, 6, 7, 8,
            9, 13, 14
        };

        //------------------------------

        /// <summary>
        /// 是否可以選擇的最大投注金額選項
        /// </summary>
        public int MaxBetId
        {
            // Returns the number of bet options, or 1 when BetType is empty. The loop has no early
            // exit, so with 5 options it ends at 5. The gold and line values it reads do not
            // affect the result.
            get
            {
                List<int> betType = PlayerData.Instance.GetPlatformGameData<Slot2Data>().BetType;
                List<int> betLineType = PlayerData.Instance.GetPlatformGameData<Slot2Data>().BetLineType;
                long gold = Convert.ToInt64(PlayerData.Instance.Info.Gold);
                int betLine = betLineType[this.CurrentBetLineId - 1];     // -1補正
                int maxBetId = 0;

                for (int i = 0; i < betType.Count; i++)
                {
                    maxBetId = i + 1;
                }
                // An empty BetType leaves 0 here, and the result becomes 1, keeping the 1-based
                // index valid for the CurrentBetId setter.
                maxBetId = maxBetId == 0 ? 1 : maxBetId;

                return maxBetId;
            }
        }

        /// <summary>
        /// 是否可以選擇的最大線數
        /// </summary>
        public int MaxBetLineId
        {
            // Returns how many leading line options the current gold covers at the current
            // single-line bet. With gold 200, bet 50 and lines [1, 3, 5, 8], the checks are 50,
            // 150 and then 250, which exceeds 200, so the result is 2.
            get
            {
                List<int> betLineType = PlayerData.Instance.GetPlatformGameData<Slot2Data>().BetLineType;
                List<int> betType = PlayerData.Instance.GetPlatformGameData<Slot2Data>().BetType;
                long gold = Convert.ToInt64(PlayerData.Instance.Info.Gold);
                int bet = betType[this.CurrentBetId - 1];                 // -1補正
                int maxBetLine = 0;

                for (int i = 0; i < betLineType.Count; i++)
                {
                    // The product is an int compared with the long gold. The loop stops at the
                    // first option the player cannot afford, so later cheaper options are never
                    // counted.
                    if (gold < bet * betLineType[i])
                    {
                        break;
                    }

                    maxBetLine = i + 1;
                }
                // If even the first option is unaffordable, the result is still 1, so callers
                // always get a usable 1-based id.
                maxBetLine = maxBetLine == 0 ? 1 : maxBetLine;

                return maxBetLine;
            }
        }

        /// <summary>
        /// 目前押注金額選項
        /// </summary>
        public int CurrentBetId
        {
            // The getter writes the 0-to-1 mapping back into the field, so an unset id reads as
            // the first option.
            get
            {
                _currentBetId = _currentBetId == 0 ? 1 : _currentBetId;
                return _currentBetId;
            }
            set
            {
                int optionCount = PlayerData.Instance.GetPlatformGameData<Slot2Data>().BetType.Count;
                // Values above the option count are capped at it: with 5 options, assigning 7
                // stores 5. With no options the cap is 0, and the next line turns that into 1.
                _currentBetId = value > optionCount ? optionCount : value;
                _currentBetId = _currentBetId == 0 ? 1 : _currentBetId;
            }
        }

        /// <summary>
        /// 目前選取的線數
        /// </summary>
        public int CurrentBetLineId
        {
            // Same rule as CurrentBetId: an unset id reads as 1, and the getter stores that 1
            // back.
            get
            {
                _currentBetLineId = _currentBetLineId == 0 ? 1 : _currentBetLineId;
                return _currentBetLineId;
            }
            set
            {
                int optionCount = PlayerData.Instance.GetPlatformGameData<Slot2Data>().BetLineType.Count;
                // Caps the assigned value at BetLineType.Count; a zero result becomes 1 on the
                // next line.
                _currentBetLineId = value > optionCount ? optionCount : value;
                _currentBetLineId = _currentBetLineId == 0 ? 1 : _currentBetLineId;
            }
        }

        /// <summary>
        /// 目前選取的單線押注金額
        /// </summary>
        public int CurrentBet
        {
            get
            {
                // Converts the 1-based CurrentBetId into a list index: id 3 reads BetType[2].
                List<int> playerBetType = PlayerData.Instance.GetPlatformGameData<Slot2Data>().BetType;
                int bet = playerBetType[this.CurrentBetId - 1];
                return bet;
            }
        }

        /// <summary>
        /// 目前選取的線數
        /// </summary>
        public int CurrentBetLine
        {
            get
            {
                // Converts the 1-based CurrentBetLineId into a list index, in the same way as
                // CurrentBet.
                List<int> playerBetLineType = PlayerData.Instance.GetPlatformGameData<Slot2Data>().BetLineType;
                int line = playerBetLineType[this.CurrentBetLineId - 1];
                return line;
            }
        }

        /// <summary>
        /// 目前選取的總押注金額(單線於 * 線數)
        /// </summary>
        public int CurrentBetMoney
        {
            get
            {
                // The single-line bet times the line count: a bet of 50 on 8 lines gives 400.
                long money = this.CurrentBet * CurrentBetLine;
                return (int)money;
            }
        }

        /// <summary>
        /// 目前自動遊玩的次數
        /// </summary>
        public int CurrentAutoPlayTimes
        {
            get
            {
                // There is no local copy: each read asks the Lua panel, and each write calls
                // refresh_auto_spin_count with the new count and zeros for the reward case and
                // rate.
                return (int)CallLuaAutoSpinPanelGetAutoSpinCount();
            }
            set
            {
                CallLuaAutoSpinPanelRefreshAutoSpinCount(value, 0, 0);
            }
        }

        /// <summary>
        /// 玩法設定值-押注金額
        /// </summary>
        public int NowBet { get; set; }

        /// <summary>
        /// 玩法設定值-已選取的線數
        /// </summary>
        public int NowBetLine { get; set; }

        /// <summary>
        /// 玩法設定值-已選取的總押注金額
        /// </summary>
        public int NowBetMoney
        {
            get
            {
                // NowBet and NowBetLine are the values sent with MachinePlay and shown in the
                // labels. The bet and line click handlers copy them from CurrentBet and
                // CurrentBetLine, as SetBeginningBetAndBetLine does at start.
                int money = this.NowBet * this.NowBetLine;
                return money;
            }
        }

        /// <summary>
        /// 目前自動遊玩鈕的狀態
        /// </summary>
        public AutoBtnModeType AutoBtnMode
        {
            get
            {
                // Reads the default None as Auto and stores it, so a fresh panel starts with the
                // Auto button.
                _autoBtnMode = _autoBtnMode == AutoBtnModeType.None ? AutoBtnModeType.Auto : _autoBtnMode;
                return _autoBtnMode;
            }
            set
            {
                _autoBtnMode = value;
                _autoBtnMode = _autoBtnMode == AutoBtnModeType.None ? AutoBtnModeType.Auto : _autoBtnMode;
            }
        }

        /// <summary>
        /// 目前旋轉按鈕的狀態
        /// </summary>
        public SpinBtnModeType SpinBtnMode
        {
            get
            {
                _spinBtnMode = _spinBtnMode == SpinBtnModeType.None ? SpinBtnModeType.Spin : _spinBtnMode;
                return _spinBtnMode;
            }
            set
            {
                // Assigning Stop stores GrayStop. After SetSpinButton(this.SpinBtnMode), the
                // button therefore shows the GrayStop sprites rather than the Stop ones.
                _spinBtnMode = value == SpinBtnModeType.Stop
                    ? SpinBtnModeType.GrayStop
                    : value;   // 停止鈕一定是反灰的，沒有開的狀態
                _spinBtnMode = _spinBtnMode == SpinBtnModeType.None ? SpinBtnModeType.Spin : _spinBtnMode;
            }
        }

        /// <summary>
        /// 目前轉速按鈕的狀態
        /// </summary>
        public SpeedBtnModeType SpeedBtnMode
        {
            get
            {
                // Reads None as Speed, the normal-speed mode, and stores it.
                _speedBtnMode = _speedBtnMode == SpeedBtnModeType.None ? SpeedBtnModeType.Speed : _speedBtnMode;
                return _speedBtnMode;
            }
            set
            {
                _speedBtnMode = value;
                _speedBtnMode = _speedBtnMode == SpeedBtnModeType.None ? SpeedBtnModeType.Speed : _speedBtnMode;
            }
        }

        /// <summary>
        /// 目前押注按鈕的狀態
        /// </summary>
        public BetBtnModeType BetBtnMode
        {
            get
            {
                // Reads None as Bet and stores it, so the bet button starts out selectable.
                _betBtnMode = _betBtnMode == BetBtnModeType.None ? BetBtnModeType.Bet : _betBtnMode;
                return _betBtnMode;
            }
            set
            {
                _betBtnMode = value;
                _betBtnMode = _betBtnMode == BetBtnModeType.None ? BetBtnModeType.Bet : _betBtnMode;
            }
        }

        /// <summary>
        /// 目前押線數按鈕的狀態
        /// </summary>
        public BetLineBtnModeType BetLineBtnMode
        {
            get
            {
                // Reads None as BetLine and stores it.
                _betLineBtnMode = _betLineBtnMode == BetLineBtnModeType.None ? BetLineBtnModeType.BetLine : _betLineBtnMode;
                return _betLineBtnMode;
            }
            set
            {
                _betLineBtnMode = value;
                _betLineBtnMode = _betLineBtnMode == BetLineBtnModeType.None ? BetLineBtnModeType.BetLine : _betLineBtnMode;
            }
        }

        /// <summary>
        /// 目前停止按鈕的狀態
        /// </summary>
        public List<StopBtnModeType> StopBtnModes
        {
            get
            {
                // Creates three Stop entries on first use. The loops that update the stop buttons
                // use this list's Count, not _stopBtns.Count.
                _stopBtnModes = _stopBtnModes ?? new List<StopBtnModeType>()
                                                 {
                                                     StopBtnModeType.Stop,
                                                     StopBtnModeType.Stop,
                                                     StopBtnModeType.Stop
                                                 };
                return _stopBtnModes;
            }
            set
            {
                _stopBtnModes = value;
                // Assigning null recreates the three-entry default list instead of storing null.
                _stopBtnModes = _stopBtnModes ?? new List<StopBtnModeType>()
                                                 {
                                                     StopBtnModeType.Stop,
                                                     StopBtnModeType.Stop,
                                                     StopBtnModeType.Stop
                                                 };
            }
        }

        /// <summary>
        /// 是否所有的停輪鈕都被按下去了
        /// </summary>
        public bool AllStopBtnStop
        {
            get
            {
                // True only when every reel's mode is PressStop. Because of TrueForAll, a list
                // assigned empty would also give true.
                bool stopAll = StopBtnModes.TrueForAll((stopBtnModeType) =>
                {
                    return stopBtnModeType == StopBtnModeType.PressStop;
                });
                return  stopAll;
            }
        }

        /// <summary>
        /// 顯示所有轉盤結果之停留時間
        /// </summary>
        public float ShowAllDiskResultSecond
        {
            get
            {
                return this._showAllDiskResultDuration;
            }
        }

        /// <summary>
        /// 轉回四個Joker轉盤之時間
        /// </summary>
        public float JokerScrollSecond
        {
            get
            {
                return this._jokerScrollDuration;
            }
        }

        /// <summary>
        /// 顯示Joker轉盤結果之停留時間
        /// </summary>
        public float ShowJokerResultSecond
        {
            get
            {
                return this._showJokerResultDuration;
            }
        }

        /// <summary>
        /// 顯示押注資訊時間
        /// </summary>
        public float ShowBetInfoSecond
        {
            get
            {
                return this._showBetInfoDuration;
            }
        }

        /// <summary>
        /// 表演階段要顯示的轉盤資訊
        /// </summary>
        public Dictionary<int, int> ShowDisks
        {
            // Creates an empty dictionary on first read, so callers never receive null. ShowLines,
            // ShowOutLines and ShowPicStates follow the same pattern.
            get
            {
                _showDisks = _showDisks == null ? new Dictionary<int, int>() : _showDisks;
                return _showDisks;
            }
            set { _showDisks = value; }
        }

        /// <summary>
        /// 表演階段要顯示的線象資訊
        /// </summary>
        public Dictionary<int, int> ShowLines
        {
            get
            {
                _showLines = _showLines == null ? new Dictionary<int, int>() : _showLines;
                return _showLines;
            }
            set { _showLines = value; }
        }

        /// <summary>
        /// 表演階段要顯示的紅7外框資訊
        /// </summary>
        public Dictionary<int, int> ShowOutLines
        {
            get
            {
                _showOutLines = _showOutLines == null ? new Dictionary<int, int>() : _showOutLines;
                return _showOutLines;
            }
            set { _showOutLines = value; }
        }

        /// <summary>
        /// 表演階段要顯示的盤面Pic資訊
        /// </summary>
        public Dictionary<int, int> ShowPicStates
        {
            get
            {
                _showPicStates = _showPicStates == null ? new Dictionary<int, int>() : _showPicStates;
                return _showPicStates;
            }
            set { _showPicStates = value; }
        }

        /// <summary>
        /// 表演階段要顯示的贏錢
        /// </summary>
        public long ShowWinMoney
        {
            get
            {
                return _showWinMoney;
            }
            set
            {
                _showWinMoney = value;
            }
        }

        /// <summary>
        /// 判斷是否可以顯示評價
        /// </summary>
        public bool CanShowEvalution
        {
            get
            {
                // Evaluation is shown only when the player data's Evaluation.CheckShow() is true
                // and the _closeEvaluation flag is off.
                return PlayerData.Instance.Evaluation.CheckShow() && !_closeEvaluation;
            }
        }

        /// <summary>
        /// 在自動玩狀態中等待發fb的時間
        /// </summary>
        public float WaitPostFbSecond
        {
            get
            {
                // Returns 0 outside auto play, so the award effect panels are set to auto-close
                // only during an auto run. With the auto count at 5, this returns
                // _postFbDurationInAuto.
                return this.CurrentAutoPlayTimes != 0 ? _postFbDurationInAuto : 0f;
            }
        }

        /// <summary>
        /// 在自動玩狀態中等待傳評價的時間
        /// </summary>
        public float ShowEvaluationSecond
        {
            get
            {
                // Returns 0 outside auto play, in which case OnNotifyEvaluationState schedules no
                // automatic CloseEvaluation.
                return this.CurrentAutoPlayTimes != 0 ? _showEvaluationDurationInAuto : 0f;
            }
        }

        /// <summary>
        /// 是否正在顯示評價
        /// </summary>
        public bool IsShowEvaluation { get; set; }

        /// <summary>
        /// 抽到的抵用券在第幾個押注選項
        /// </summary>
        public int TicketBatId
        {
            get
            {
                // Finds the 1-based position of the ticket's bet value in BetType: with BetType
                // [10, 20, 50] and a ticket bet of 50, the result is 3.
                int bet = 0;
                Slot2Data.TicketData ticket = PlayerData.Instance.GetPlatformGameData<Slot2Data>().Ticket;
                if (ticket != null)
                {
                    List<int> betTypes = PlayerData.Instance.GetPlatformGameData<Slot2Data>().BetType;
                    for (int i = 0; i < betTypes.Count; ++i)
                    {
                        if (betTypes[i] == ticket.Bet)  // 一樣就是了，不用特別-1或是+1
                        {
                            bet = i + 1;
                            break;
                        }
                    }
                    // A ticket bet not found in the list falls back to option 1.
                    bet = bet == 0 ? 1 : bet;
                }
                else
                {
                    // Without a ticket, the result is 1 and a warning is logged.
                    Log.Warn("Ticket is not exist, but want to get ticket bet id.");
                    bet = 1;
                }

                return bet;
            }
        }

        /// <summary>
        /// 抽到的抵用券在第幾個線數選項
        /// </summary>
        public int TicketBatLineId
        {
            get
            {
                // Finds the 1-based position of the ticket's line count in BetLineType, with the
                // same fallback to 1 when no entry matches or there is no ticket.
                int bet = 0;
                Slot2Data.TicketData ticket = PlayerData.Instance.GetPlatformGameData<Slot2Data>().Ticket;
                if (ticket != null)
                {
                    List<int> betLines = PlayerData.Instance.GetPlatformGameData<Slot2Data>().BetLineType;
                    for (int i = 0; i < betLines.Count; ++i)
                    {
                        if (betLines[i] == ticket.BetLine)  // 一樣就是了，不用特別-1或是+1
                        {
                            bet = i + 1;
                            break;
                        }
                    }
                    bet = bet == 0 ? 1 : bet;
                }
                else
                {
                    Log.Warn("Ticket is not exist, but want to get ticket bet line id.");
                    bet = 1;
                }

                return bet;
            }
        }

        //------------------------------

		protected override void OnPanelAwake()
        {
        }

		protected override void OnPanelStart()
        {
        }

        protected override void OnPanelEnable()
        {
            // The click handlers are attached unless the panel is inactive but already ready.
            if (!IsActive && IsReady)
                return;

            UIEventListenerEnabled(true);
        }

        protected override void OnPanelDisable()
        {
            // The click handlers are detached unless the panel is still active and ready.
            if (IsActive && IsReady)
                return;

            UIEventListenerEnabled(false);
        }

        protected override void OnPanelUpdate()
        {
        }

        protected override void OnPanelDestroy()
        {
        }

        protected override void OnSetActive(bool active)
        {
            // On activation, the server listeners are added first, then game data is built before
            // the UI reads it. StartPlayMode runs last because in ticket mode it starts a spin
            // straight away.
            if (active)
            {
                ServerRpcListenerEnabled(true);

                SetCertificateEnabled(true);

                // InitGameData must run before InitUI, because InitUI reads CurrentBet, ShowLines
                // and the other Show* dictionaries that this call prepares.
                InitGameData();
                InitUI();
                // This runs after InitUI, so the button sprites and the Lua panels exist before a
                // ticket spin is triggered.
                StartPlayMode();

                //顯示公告
                _uiChatMessage.Show();
            }
            else
            {
                // Deactivation removes the same server and gold listeners, so events no longer
                // reach a hidden panel.
                ServerRpcListenerEnabled(false);

                SetCertificateEnabled(false);

                //關閉公告
                _uiChatMessage.Hide();
            }
        }

        //------------------------------

        /// <summary>
        /// 開始玩法模式
        /// </summary>
        private void StartPlayMode()
        {
            // In ticket mode, the ticket message is shown, the bet and line buttons are locked,
            // and a spin is started as if the spin button had been clicked. In normal mode,
            // nothing happens until the player clicks.
            if (PlayerData.Instance.GetPlatformGameData<Slot2Data>().PlayMode == Slot2Data.PlayModeType.UseTicket)
            {
                CheckShowTicketInfo();          // 使用抵用券

                // 更新按鈕狀態
                BetBtnMode = BetBtnModeType.PressBet;
                SetBetButton(BetBtnMode);

                // 更新按鈕狀態
                BetLineBtnMode = BetLineBtnModeType.PressBetLine;
                SetBetLineButton(BetLineBtnMode);

                // This works only while SpinBtnMode reads Spin, which is the case on a fresh panel
                // because the None default reads as Spin.
                OnSpinBtnClick();
            }
            else
            {
                // 一般的開頭，等玩家按下spin再開始轉即可
            }
        }

        /// <summary>
        /// 一開始之遊戲資料設置
        /// </summary>
        private void InitGameData()
        {
            // SetPlayMode must come first, because SetBeginningBetAndBetLine branches on the play
            // mode it sets. The three Show* resets give SetLines, SetOutLines and SetPicBgs a key
            // for every index.
            SetPlayMode();
            SetBeginningBetAndBetLine();
            SetBeginningShowLines();
            SetBeginningShowOutLines();
            SetBeginningShowPicStates();
        }

        /// <summary>
        /// 設定玩法模式
        /// </summary>
        private void SetPlayMode()
        {
            // Starts from Normal on every call. The mode becomes UseTicket only when a ticket
            // exists and still has spins left.
            PlayerData.Instance.GetPlatformGameData<Slot2Data>().PlayMode = Slot2Data.PlayModeType.Normal;

            Slot2Data.TicketData ticket = PlayerData.Instance.GetPlatformGameData<Slot2Data>().Ticket;
            if (ticket != null && ticket.SpinTimes > 0)
            {
                PlayerData.Instance.GetPlatformGameData<Slot2Data>().PlayMode = Slot2Data.PlayModeType.UseTicket;
                return;
            }
        }

        /// <summary>
        /// 設定一開始第一次落拉桿時的投注金額與線數
        /// </summary>
        private void SetBeginningBetAndBetLine()
        {
            // Ticket mode uses the ticket's bet and line positions, and normal mode uses the
            // largest selectable options.
            if (PlayerData.Instance.GetPlatformGameData<Slot2Data>().PlayMode == Slot2Data.PlayModeType.UseTicket)
            {
                // 使用抵用券
                this.CurrentBetId = this.TicketBatId;
                this.CurrentBetLineId = this.TicketBatLineId;
            }
            else
            {
                // 一般情況
                this.CurrentBetId = this.MaxBetId;
                // This runs after CurrentBetId has been assigned, because MaxBetLineId reads
                // CurrentBet to decide how many lines the gold covers.
                this.CurrentBetLineId = this.MaxBetLineId;
            }

            // 一開始先選擇最大值
            this.NowBet = this.CurrentBet;
            this.NowBetLine = this.CurrentBetLine;
        }

        /// <summary>
        /// 設定一開始時要顯示之線象
        /// </summary>
        private void SetBeginningShowLines()
        {
            // Overwrites existing keys with 0 and adds missing ones, so each index of _lines has
            // an entry. SetLines indexes the dictionary directly and would throw on a missing key.
            for (int i = 0; i < _lines.Count; i++)
            {
                if (this.ShowLines.ContainsKey(i) == true)
                {
                    this.ShowLines[i] = 0;
                }
                else
                {
                    this.ShowLines.Add(i, 0);
                }
            }
        }

        /// <summary>
        /// 設定一開始時要顯示之紅7外型邊框
        /// </summary>
        private void SetBeginningShowOutLines()
        {
            // Same reset as SetBeginningShowLines, sized by _outLines.
            for (int i = 0; i < _outLines.Count; i++)
            {
                if (this.ShowOutLines.ContainsKey(i) == true)
                {
                    this.ShowOutLines[i] = 0;
                }
                else
                {
                    this.ShowOutLines.Add(i, 0);
                }
            }
        }

        /// <summary>
        /// 設定一開始時要顯示之Pic圖
        /// </summary>
        private void SetBeginningShowPicStates()
        {
            // Nine cells are reset to 0, matching the fixed loops in SetPicBgs and SetPicAni.
            for (int i = 0; i < 9; i++)
            {
                if (this.ShowPicStates.ContainsKey(i) == true)
                {
                    this.ShowPicStates[i] = 0;
                }
                else
                {
                    this.ShowPicStates.Add(i, 0);
                }
            }
        }

        /// <summary>
        /// 初始化画面
        /// </summary>
        private void InitUI()
        {
            // 轉盤設置
            SetDisks();     // 轉盤先設置一次，之後會複寫

            // 自動旋轉介面設定
            CallLuaAutoSpinPanelInit(_autoSpinPanel);

            // Right after SetBeginningBetAndBetLine, the Current* values equal the Now* values, so
            // either set could fill these labels.
            SetBet(this.CurrentBet);
            SetBetLine(this.CurrentBetLine);
            SetBetMoney(this.CurrentBetMoney);
            SetOwnMoney(Convert.ToDouble(PlayerData.Instance.Info.Gold));
            SetMachineNum(PlayerData.Instance.GetPlatformGameData<Slot2Data>().PlayingMachineID);
            SetJp1Money(Convert.ToDouble(PlayerData.Instance.GetPlatformGameData<Slot2Data>().Jp1Money));
            SetJp2Money(Convert.ToDouble(PlayerData.Instance.GetPlatformGameData<Slot2Data>().Jp2Money));
            SetWinMoney(this.ShowWinMoney);
            SetWinMoneyAni(false, this.ShowWinMoney);
            // Reads the count from the Lua panel, which CallLuaAutoSpinPanelInit has just set up.
            SetAutoPlayTimes(this.CurrentAutoPlayTimes);
            SetLines(this.ShowLines);
            SetOutLines(this.ShowOutLines);
            SetPicBgs(this.ShowPicStates);
            // Indexes _center_sprites with keys 0 through 8, which the Lua init in SetDisks must
            // have filled.
            SetPicAni(this.ShowPicStates);
            SetWinLight(false);
            // The forced hide sets the bet-info scale directly, without playing a tween or setting
            // a finish callback.
            SetBetInfo(false, string.Empty, null, true);
        }

        //------------------------------

        /// <summary>
        /// 設置轉盤
        /// </summary>
        private void SetDisks()
        {
            // 呼叫lua產生轉盤設定Sprites列表
            _center_sprites = new Dictionary<double, UISprite>();
            // A fresh dictionary is handed to Lua to fill, replacing any set of sprites left over
            // from an earlier activation.
            CallLuaDiskInit(_disk, _center_sprites);
        }

        //------------------------------

        /// <summary>
        /// 設定證照開關
        /// </summary>
        private void SetCertificateEnabled(bool enabled)
        {
            if (_certificate == null)
            {
                Log.Warn("_certificate is null.");
                return;
            }

            if (enabled)
            {
                _certificate.Show();
            }
            else
            {
                _certificate.Hide();
            }
        }

        /// <summary>
        /// 設定機台號碼
        /// </summary>
        private void SetMachineNum(int machineNum)
        {
            if (_machineNum == null)
            {
                Log.Warn("_machineNum is null");
                return;
            }

            _machineNum.text = machineNum.ToString();
        }

        /// <summary>
        /// 設置擁有的金額
        /// </summary>
        private void SetOwnMoney(double money)
        {
            if (_ownMoney == null)
            {
                Log.Warn("_ownMoneyLabel is null.");
                return;
            }

            double ownMoney = Convert.ToDouble(money);
            // Fetches a TurnScrollValue through GetAddComponent and scrolls the label to the new
            // amount. The Jp labels use the same call with 2 instead of 1 as the second argument.
            TurnScrollValue view = _ownMoney.gameObject.GetAddComponent<TurnScrollValue>();
            view.PlayScrollValue(ownMoney, 1d, true);
        }

        /// <summary>
        /// 設置jp1
        /// </summary>
        private void SetJp1Money(double money)
        {
            if (_jp1 == null)
            {
                Log.Warn("_jp1MoneyLabel is null.");
                return;
            }

            // Scrolls the Jp1 label to the new amount, called on activation and on server event id
            // 11.
            TurnScrollValue view = _jp1.gameObject.GetAddComponent<TurnScrollValue>();
            view.PlayScrollValue(money, 2d, true);
        }

        /// <summary>
        /// 設置jp2
        /// </summary>
        private void SetJp2Money(double money)
        {
            if (_jp2 == null)
            {
                Log.Warn("_jp2MoneyLabel is null.");
                return;
            }

            // Scrolls the Jp2 label to the new amount, called on activation and on server event id
            // 12.
            TurnScrollValue view = _jp2.gameObject.GetAddComponent<TurnScrollValue>();
            view.PlayScrollValue(money, 2d, true);
        }

        /// <summary>
        /// 設置押線數鈕的啟用與否
        /// </summary>
        private void SetBetLineButton(bool enabled)
        {
            if (_betLineBtn == null)
            {
                Log.Warn("_betLineBtn is null.");
                return;
            }

            // This overload takes a bool and toggles isEnabled. The overload that takes a
            // BetLineBtnModeType only swaps sprites.
            _betLineBtn.isEnabled = enabled;
        }

        /// <summary>
        /// 設定押注金額
        /// </summary>
        private void SetBetMoney(long betMoney)
        {
            if (_betMoney == null)
            {
                Log.Warn("_betMoney is null.");
                return;
            }

            // Shows the total bet, which callers pass as CurrentBetMoney or NowBetMoney.
            _betMoney.text = betMoney.ToString();
        }

        /// <summary>
        /// 設置押注
        /// </summary>
        private void SetBet(long bet)
        {
            if (_bet == null)
            {
                Log.Warn("_bet is null.");
                return;
            }

            _bet.text = bet.ToString();
        }

        /// <summary>
        /// 設置押注線數
        /// </summary>
        private void SetBetLine(int betLine)
        {
            if (_betLine == null)
            {
                Log.Warn("_betLine is null.");
                return;
            }

            _betLine.text = betLine.ToString();
        }

        /// <summary>
        /// 設置贏的金額
        /// </summary>
        private void SetWinMoney(long money)
        {
            if (_winMoney == null)
            {
                Log.Warn("_winMoneyLabel is null.");
                return;
            }

            _winMoney.text = money.ToString();
        }

        /// <summary>
        /// 設置贏錢之數字表演開關
        /// </summary>
        private void SetWinMoneyAni(bool enabled, long money)
        {
            if (_winMoneyPlayTween == null)
            {
                Log.Warn("_winMoneyPlayTween is null.");
                return;
            }

            // The tween label gets the amount only when enabled. Group 0 then plays the show
            // animation, and group 1 clears the label and plays the hide.
            _winMoneyPlayTween.GetComponent<UILabel>().text = enabled ? money.ToString() : string.Empty;
            _winMoneyPlayTween.tweenGroup = enabled ? 0 : 1;
            _winMoneyPlayTween.Play(true);

            if (enabled)
            {
                // The money sound plays only with the show animation, not when the label is
                // cleared.
                SceneGlobal.Instance.PlaySound("slot2_money");
            }
        }

        /// <summary>
        /// 設置線條顯示
        /// </summary>
        private void SetLines(Dictionary<int, int> showLines)
        {
            // The list must be non-empty. After that, every index must exist in showLines, or the
            // lookup below throws.
            if (_lines == null || _lines.Count == 0)
            {
                Log.Warn("_lines is null.");
                return;
            }

            for (int i = 0; i < _lines.Count; i++)
            {
                // Only a value of exactly 1 shows the line; 0 or any other value hides it.
                _lines[i].SetActive(showLines[i] == 1);
            }
        }

        /// <summary>
        /// 設置紅7外框
        /// </summary>
        private void SetOutLines(Dictionary<int, int> showOutLines)
        {
            if (_outLines == null || _outLines.Count == 0)
            {
                Log.Warn("_outLines is null.");
                return;
            }

            for (int i = 0; i < _outLines.Count; i++)
            {
                // The same rule as SetLines: only 1 shows the frame.
                _outLines[i].SetActive(showOutLines[i] == 1);
            }
        }

        /// <summary>
        /// 設置方陣中要被點亮底圖的圖示
        /// </summary>
        private void SetPicBgs(Dictionary<int, int> showPicStates)
        {
            // Tints each of the nine cell backgrounds: value 1 gives the warm color, and anything
            // else gives white.
            for (int i = 0; i < 9; i++)
            {
                UISprite picBg = _sprites[i];
                Color colorBg = new Color(1f, 0.98f, 0.88f);   // 開啟情況下色調有黃色的感覺

                if (picBg == null)
                {
                    Log.Warn("_picBg is null.");
                    // Returning here also skips the cells after the missing sprite, so those keep
                    // their previous color.
                    return;
                }

                bool picMasked = showPicStates[i] == 1;
                picBg.color = picMasked ? colorBg : Color.white;
            }
        }

        /// <summary>
        /// 設定方陣中要被點亮底圖的放大縮小效果
        /// </summary>
        private void SetPicAni(Dictionary<int, int> showPicStates)
        {
            // For each of the nine cells, the sprite from _center_sprites is reset to scale 1. A
            // pulsing TweenScale then starts when the cell's state is 1 and is disabled otherwise.
            // The int index converts to the double key, so the keys 0 through 8 must exist.
            for (int i = 0; i < 9; i++)
            {
                // 取出與UISprite對應的物件
                GameObject tweenScaleTarget = _center_sprites[i].gameObject;

                // 初始化見定物件的大小為1倍
                tweenScaleTarget.transform.localScale = Vector3.one;

                // 是否要設置表演
                bool enabled = showPicStates[i] == 1;

                if (enabled)
                {
                    // 要表演的話則添加並設置元件之內容
                    TweenScale tweenScale = NGUITools.AddMissingComponent<TweenScale>(tweenScaleTarget);
                    tweenScale.from = Vector3.one;       // 縮放的原始大小
                    tweenScale.to = Vector3.one * 1.1f;  // 縮放的目標大小
                    tweenScale.duration = 0.5f;         // 動畫時間
                    // tweenGroup receives the numeric value of the PingPong style, so a
                    // UIPlayTween that filters by that group number would also drive this tween.
                    tweenScale.tweenGroup = (int)UITweener.Style.PingPong;
                    tweenScale.style = UITweener.Style.PingPong;
                    // The curve starts with slope 2 and ends flat, so each half-cycle of the 1 to
                    // 1.1 scale pulse eases out.
                    tweenScale.animationCurve = new AnimationCurve( new Keyframe(0f, 0f, 2f, 2f), new Keyframe(1f, 1f, 0f, 0f) );
                    tweenScale.enabled = true;
                    tweenScale.Play(true);     // 是否沿著預設方向繼續播放動畫
                }
                else
                {
                    // 不要的話移除元件，恢復原狀
                    TweenScale tweenScale = NGUITools.AddMissingComponent<TweenScale>(tweenScaleTarget);
                    // The component stays attached but is disabled, and the scale is reset
                    // afterwards so a pulse stopped midway does not leave the cell enlarged.
                    tweenScale.enabled = false;

                    tweenScaleTarget.transform.localScale = Vector3.one;
                }
            }
        }

        /// <summary>
        /// 設置贏錢背景光圈跑馬燈
        /// </summary>
        private void SetWinLight(bool enabled)
        {
            if (_winLight == null)
            {
                Log.Warn("_winLight is null.");
                return;
            }

            _winLight.gameObject.SetActive(enabled);
        }

        /// <summary>
        /// 設定打押資訊顯示與否
        /// </summary>
        private void SetBetInfo(bool enabled, string info, Action finishCb = null, bool force = false)
        {
            // Both the label and the tween must exist. Forced calls snap the scale at once and
            // never run finishCb; other calls play the show or hide tween and run finishCb when it
            // finishes.
            if (_betInfo == null)
            {
                Log.Warn("_betInfo is null.");
                return;
            }

            if (_betInfoPlayTween == null)
            {
                Log.Warn("_betInfoPlayTween is null.");
                return;
            }

            // The text changes before any animation, so a hide call with empty text clears the
            // label before it shrinks.
            _betInfo.text = info;

            if (force)
            {
                if (enabled)
                {
                    _betInfoPlayTween.transform.localScale = Vector3.one;
                }
                else
                {
                    // A Y scale of 0 collapses the info vertically, which is the forced hidden
                    // state.
                    _betInfoPlayTween.transform.localScale = new Vector3(1, 0, 1);
                }
            }
            else
            {
                // Wraps finishCb so that a null callback is tolerated when the tween finishes.
                EventDelegate.Callback endCb = () =>
                {
                    if (finishCb != null)
                    {
                        finishCb();
                    }
                };

                _betInfoPlayTween.tweenGroup = enabled ? 0 : 1;
                // EventDelegate.Set replaces any earlier finish callback, so only the most recent
                // caller's finishCb will run.
                EventDelegate.Set(_betInfoPlayTween.onFinished, endCb);
                _betInfoPlayTween.Play(true);
            }
        }

        //------------------------------

        /// <summary>
        /// 設置自動遊玩場數
        /// </summary>
        private void SetAutoPlayTimes(int times)
        {
            if (_autoPlayTimes == null)
            {
                Log.Warn("_autoPlayTimes is null.");
                return;
            }

            // -1 shows as "999", and any other negative count does too; 5 shows as "5".
            string playTimes = times < 0
                ? "999"
                : times.ToString();      // 無限遊玩次數，以999來替代-1
            _autoPlayTimes.text = playTimes;
        }

        /// <summary>
        /// 設定自動遊玩按鈕
        /// </summary>
        private void SetAutoButton(AutoBtnModeType mode)
        {
            // Each mode maps to a normal, pressed and disabled sprite name. The other sprite
            // setters below follow the same pattern. An unknown mode logs a warning and assigns
            // empty names.
            if (_autoBtn == null)
            {
                Log.Warn("_autoBtn is null.");
                return;
            }

            // These stay empty only on the default branch, and the empty names are then written to
            // the button.
            string normalSprite = string.Empty;
            string pressedSprite = string.Empty;
            string disabledSprite = string.Empty;

            // 設定各個按鈕狀態模式所對應要轉換的圖檔名稱
            switch (mode)
            {
                case AutoBtnModeType.Auto:
                {
                    normalSprite = "btn_006";
                    pressedSprite = "btn_007";
                    disabledSprite = "btn_006";
                    break;
                }
                case AutoBtnModeType.CancelAuto:
                {
                    normalSprite = "btn_003";
                    pressedSprite = "btn_004";
                    disabledSprite = "btn_003";
                    break;
                }
                case AutoBtnModeType.PressAuto:
                {
                    // All three states use the pressed sprite, so the button looks held down
                    // whatever the user does.
                    normalSprite = "btn_007";
                    pressedSprite = "btn_007";
                    disabledSprite = "btn_007";
                    break;
                }
                default:
                {
                    Log.Warn("No setting[mode({0})]", mode);
                    break;
                }
            }

            // 設定按鈕的圖檔
            _autoBtn.normalSprite = normalSprite;
            _autoBtn.pressedSprite = pressedSprite;
            _autoBtn.disabledSprite = disabledSprite;
        }

        /// <summary>
        /// 設定旋轉按鈕
        /// </summary>
        private void SetSpinButton(SpinBtnModeType mode)
        {
            // Callers in this class pass this.SpinBtnMode, so the sprite always follows the stored
            // mode.
            if (_spinBtn == null)
            {
                Log.Warn("_spinBtn is null.");
                return;
            }

            string normalSprite = string.Empty;
            string pressedSprite = string.Empty;
            string disabledSprite = string.Empty;

            // 設定各個按鈕狀態模式所對應要轉換的圖檔名稱
            switch (mode)
            {
                case SpinBtnModeType.Spin:
                {
                    normalSprite = "btn_016";
                    pressedSprite = "btn_015";
                    disabledSprite = "btn_016";
                    break;
                }
                case SpinBtnModeType.PressSpin:
                {
                    normalSprite = "btn_015";
                    pressedSprite = "btn_015";
                    disabledSprite = "btn_015";
                    break;
                }
                case SpinBtnModeType.Stop:
                {
                    normalSprite = "btn_013";
                    pressedSprite = "btn_012";
                    disabledSprite = "btn_013";
                    break;
                }
                case SpinBtnModeType.GrayStop:
                {
                    normalSprite = "btn_014";
                    pressedSprite = "btn_014";
                    disabledSprite = "btn_014";
                    break;
                }
                default:
                {
                    Log.Warn("No setting[mode({0})]", mode);
                    break;
                }
            }

            // 設定按鈕的圖檔
            _spinBtn.normalSprite = normalSprite;
            _spinBtn.pressedSprite = pressedSprite;
            _spinBtn.disabledSprite = disabledSprite;
        }

        /// <summary>
        /// 設定轉速按鈕
        /// </summary>
        private void SetSpeedButton(SpeedBtnModeType mode)
        {
            if (_speedBtn == null)
            {
                Log.Warn("_speedBtn is null.");
                return;
            }

            string normalSprite = string.Empty;
            string pressedSprite = string.Empty;
            string disabledSprite = string.Empty;

            // 設定各個按鈕狀態模式所對應要轉換的圖檔名稱
            switch (mode)
            {
                case SpeedBtnModeType.Speed:
                {
                    // Speed mode uses one pair of sprites and CancelSpeed another; OnSpeedBtnClick
                    // switches between them.
                    normalSprite = "btn_010";
                    pressedSprite = "btn_011";
                    disabledSprite = "btn_010";
                    break;
                }
                case SpeedBtnModeType.CancelSpeed:
                {
                    normalSprite = "btn_008";
                    pressedSprite = "btn_009";
                    disabledSprite = "btn_008";
                    break;
                }
                default:
                {
                    Log.Warn("No setting[mode({0})]", mode);
                    break;
                }
            }

            // 設定按鈕的圖檔
            _speedBtn.normalSprite = normalSprite;
            _speedBtn.pressedSprite = pressedSprite;
            _speedBtn.disabledSprite = disabledSprite;
        }

        /// <summary>
        /// 設定押注按鈕
        /// </summary>
        private void SetBetButton(BetBtnModeType mode)
        {
            if (_betBtn == null)
            {
                Log.Warn("_betBtn is null.");
                return;
            }

            string normalSprite = string.Empty;
            string pressedSprite = string.Empty;
            string disabledSprite = string.Empty;

            // 設定各個按鈕狀態模式所對應要轉換的圖檔名稱
            switch (mode)
            {
                case BetBtnModeType.Bet:
                {
                    // Bet mode shows the normal/pressed pair, and PressBet shows the pressed
                    // sprite in every state.
                    normalSprite = "btn_001";
                    pressedSprite = "btn_002";
                    disabledSprite = "btn_001";
                    break;
                }
                case BetBtnModeType.PressBet:
                {
                    normalSprite = "btn_002";
                    pressedSprite = "btn_002";
                    disabledSprite = "btn_002";
                    break;
                }
                default:
                {
                    Log.Warn("No setting[mode({0})]", mode);
                    break;
                }
            }

            // 設定按鈕的圖檔
            _betBtn.normalSprite = normalSprite;
            _betBtn.pressedSprite = pressedSprite;
            _betBtn.disabledSprite = disabledSprite;
        }

        /// <summary>
        /// 設定押線數按鈕
        /// </summary>
        private void SetBetLineButton(BetLineBtnModeType mode)
        {
            if (_betLineBtn == null)
            {
                // Unlike the other setters, a missing button returns without logging.
                return;
            }

            string normalSprite = string.Empty;
            string pressedSprite = string.Empty;
            string disabledSprite = string.Empty;

            // 設定各個按鈕狀態模式所對應要轉換的圖檔名稱
            switch (mode)
            {
                case BetLineBtnModeType.BetLine:
                {
                    normalSprite = "btn_030";
                    pressedSprite = "btn_031";
                    disabledSprite = "btn_030";
                    break;
                }
                case BetLineBtnModeType.PressBetLine:
                {
                    normalSprite = "btn_031";
                    pressedSprite = "btn_031";
                    disabledSprite = "btn_031";
                    break;
                }
                default:
                {
                    Log.Warn("No setting[mode({0})]", mode);
                    break;
                }
            }

            // 設定按鈕的圖檔
            _betLineBtn.normalSprite = normalSprite;
            _betLineBtn.pressedSprite = pressedSprite;
            _betLineBtn.disabledSprite = disabledSprite;
        }

        /// <summary>
        /// 設定停輪按鈕
        /// </summary>
        private void SetStopButton(int idx, StopBtnModeType mode)
        {
            // Rejects indexes past the end of _stopBtns and null entries. Negative indexes are not
            // checked here, and callers only pass non-negative loop indexes.
            if (idx >= _stopBtns.Count || _stopBtns[idx] == null)
            {
                Log.Warn("_stopBtn is null.[idx({0})]", idx);
                return;
            }

            string normalSprite = string.Empty;
            string pressedSprite = string.Empty;
            string disabledSprite = string.Empty;

            // Besides the sprites, the stop buttons also get tint colors, so GrayStop can gray the
            // normal state as well.
            Color normalColor = Color.white;        // 這兩個是因為stop鈕有顏色表演所需的設置
            Color disabledColor = Color.gray;

            // 設定各個按鈕模式所要轉換的圖檔名稱
            switch (mode)
            {
                case StopBtnModeType.Stop:
                {
                    normalSprite = "btn_027";
                    pressedSprite = "btn_026";
                    disabledSprite = "btn_027";

                    normalColor = Color.white;
                    disabledColor = Color.gray;
                    break;
                }
                case StopBtnModeType.PressStop:
                {
                    normalSprite = "btn_026";
                    pressedSprite = "btn_026";
                    disabledSprite = "btn_026";

                    normalColor = Color.white;
                    disabledColor = Color.gray;
                    break;
                }
                case StopBtnModeType.GrayStop:
                {
                    normalSprite = "btn_027";
                    pressedSprite = "btn_027";
                    disabledSprite = "btn_027";

                    // GrayStop tints even the normal state gray, so an idle reel button reads as
                    // unavailable.
                    normalColor = Color.gray;
                    disabledColor = Color.gray;
                    break;
                }
                default:
                {
                    Log.Warn("No setting[mode({0})]", mode);
                    break;
                }
            }

            // 設定按鈕的圖檔
            _stopBtns[idx].normalSprite = normalSprite;
            _stopBtns[idx].pressedSprite = pressedSprite;
            _stopBtns[idx].disabledSprite = disabledSprite;

            // Pressed and hover use the normal color, so the tint does not change on hover or
            // press.
            _stopBtns[idx].defaultColor = normalColor;
            _stopBtns[idx].pressed = normalColor;
            _stopBtns[idx].hover = normalColor;
            _stopBtns[idx].disabledColor = disabledColor;
        }

        /// <summary>
        /// 設置獎勵資訊按鈕
        /// </summary>
        private void SetAwardInfoButton(AwardInfoBtnModeType mode)
        {
            if (_awardInfoBtn == null)
            {
                Log.Warn("_awardInfoBtn is null.");
                return;
            }

            string normalSprite = string.Empty;
            string pressedSprite = string.Empty;
            string disabledSprite = string.Empty;

            // 設定各個按鈕狀態模式所對應要轉換的圖檔名稱
            switch (mode)
            {
                case AwardInfoBtnModeType.Open:
                {
                    // The Open and Close modes each use a single sprite for all three states.
                    normalSprite = "btn_018";
                    pressedSprite = "btn_018";
                    disabledSprite = "btn_018";
                    break;
                }
                case AwardInfoBtnModeType.Close:
                {
                    normalSprite = "btn_017";
                    pressedSprite = "btn_017";
                    disabledSprite = "btn_017";
                    break;
                }
                default:
                {
                    Log.Warn("No setting[mode({0})]", mode);
                    break;
                }
            }

            // 設定按鈕的圖檔
            _awardInfoBtn.normalSprite = normalSprite;
            _awardInfoBtn.pressedSprite = pressedSprite;
            _awardInfoBtn.disabledSprite = disabledSprite;
        }

        /// <summary>
        /// 設置賠率表按鈕
        /// </summary>
        private void SetBetTableButton(BetTableBtnModeType mode)
        {
            if (_betTableBtn == null)
            {
                Log.Warn("_betTableBtn is null.");
                return;
            }

            string normalSprite = string.Empty;
            string pressedSprite = string.Empty;
            string disabledSprite = string.Empty;

            // 設定各個按鈕狀態模式所對應要轉換的圖檔名稱
            switch (mode)
            {
                case BetTableBtnModeType.Open:
                {
                    // The Open and Close modes each use a single sprite for all three states, in
                    // the same way as the award-info button.
                    normalSprite = "btn_019";
                    pressedSprite = "btn_019";
                    disabledSprite = "btn_019";
                    break;
                }
                case BetTableBtnModeType.Close:
                {
                    normalSprite = "btn_020";
                    pressedSprite = "btn_020";
                    disabledSprite = "btn_020";
                    break;
                }
                default:
                {
                    Log.Warn("No setting[mode({0})]", mode);
                    break;
                }
            }

            // 設定按鈕的圖檔
            _betTableBtn.normalSprite = normalSprite;
            _betTableBtn.pressedSprite = pressedSprite;
            _betTableBtn.disabledSprite = disabledSprite;
        }

        #region 轉盤設定

        /// <summary>
        /// 呼叫lua畫盤函式 - 填充圖片正確大小&初始化
        /// </summary>
        private void CallLuaDiskInit(GameObject disk, Dictionary<double, UISprite> dic)
        {
            // The Lua init fills dic with the center sprites keyed by cell number; SetPicAni later
            // reads keys 0 through 8.
            HLUA.CallMethod("ZENROTOR/panel/ui_component/SlotDisk/Slot2Disk.lua", "Slot2Disk", "init", (object)disk, dic);
        }

        /// <summary>
        /// 呼叫lua開始執行繞圈 - 含3M啟動&繞圈機制)
        /// </summary>
        private void CallLuaDiskPlay(Action onAllDiskPlayed, Action<double> onAnyDiskPlayed, bool quick_spin)
        {
            // Lua calls onAnyDiskPlayed with each disk's order during spin-up and onAllDiskPlayed
            // once spin-up is done.
            HLUA.CallMethod("ZENROTOR/panel/ui_component/SlotDisk/Slot2Disk.lua", "Slot2Disk", "play",
                onAllDiskPlayed, onAnyDiskPlayed, quick_spin);
        }

        /// <summary>
        /// 呼叫lua停止轉盤 - 接收結果停止 & 3M停止
        /// </summary>
        private void CallLuaDiskStop(Action<Dictionary<double, UISprite>> onAllDiskStopped, Action<double> onAnyDiskStopped, int[] result, Dictionary<double, UISprite> center_sprite_dic)
        {
            // Lua stops the reels on the result array, calls onAnyDiskStopped for each disk, and
            // finally passes the center-sprite dictionary to onAllDiskStopped.
            HLUA.CallMethod("ZENROTOR/panel/ui_component/SlotDisk/Slot2Disk.lua", "Slot2Disk", "stop", onAllDiskStopped, onAnyDiskStopped, result, center_sprite_dic);
        }

        /// <summary>
        /// 呼叫lua執行四方表演 - 回彈&黑洞吸收
        /// </summary>
        private void CallLuaDiskJokerPerform(double order, int pic_id, Action onJokerFinish)
        {
            // Plays the joker animation at the given position and picture id, then calls
            // onJokerFinish, which is EndAllDiskScroll.
            HLUA.CallMethod("ZENROTOR/panel/ui_component/SlotDisk/Slot2Disk.lua", "Slot2Disk", "play_joker", order, pic_id, onJokerFinish);
        }

        /// <summary>
        /// 呼叫lua繞圈結束函式
        /// </summary>
        private void OnAllDiskPlayed()
        {
            // Marks the spin-up as done, then tries to stop. If the server result has not arrived
            // yet, StopAllDiskScroll does nothing, and OnReplyResult will call it again later.
            _all_scrollig = true;
            StopAllDiskScroll();
        }

        /// <summary>
        /// 呼叫lua停止繞圈函式
        /// </summary>
        private void OnAllDiskStopped(Dictionary<double, UISprite> dic)
        {
            // Takes the dictionary Lua returns, which is used from then on by SetPicAni in the
            // reward stage.
            this._center_sprites = dic;

            // 此時遊戲盤面上各個盤面都處於靜止狀態(3M進行中)
            //  - 此時表演階段應該去下3m16所伺服器回應的結果
            SpinBtnMode = SpinBtnModeType.GrayStop;
            // The spin button is grayed during the reward stage, so spin clicks only log until
            // DoNextSpin or an idle reset changes the mode.
            SetSpinButton(this.SpinBtnMode);

            Slot2Data.DiskData diskResult = PlayerData.Instance.GetPlatformGameData<Slot2Data>().DiskResult;
            // With a joker, EndAllDiskScroll runs only after Lua reports the joker animation
            // finished; without one, it runs at once.
            if (diskResult.HasJoker)
            {
                CallLuaDiskJokerPerform(diskResult.Joker.JokerPos, diskResult.Joker.JokerPicId, EndAllDiskScroll);
            }
            else
            {
                EndAllDiskScroll();
            }
        }

        /// <summary>
        /// 每個轉盤加速第一輪時的回呼
        /// </summary>
        private void OnAnyDiskPlayed(double order)
        {
            // The start sound is played only for the disk with order 1, not once per disk.
            if (order == 1)
            {
                // 發聲 - 只發一次
                SceneGlobal.Instance.PlaySound("slot2_turn_start", true);
            }
        }

        /// <summary>
        /// 每個轉盤停止時的回呼
        /// </summary>
        private void OnAnyDiskStopped(double order)
        {
            // Clearing the flag on the first disk stop means a later StopAllDiskScroll call fails
            // the gate and cannot restart the stop sequence.
            _all_scrollig = false;
            // The Lua order arrives as a double; the sound switch happens when order 7 reports.
            int index = Convert.ToInt32(order);
            if (index == 7)
            {
                SceneGlobal.Instance.StopSound();               // 先把開始的旋轉聲音停掉
                SceneGlobal.Instance.PlaySound("slot2_turn_ing");
            }
        }

        /// <summary>
        /// 開始轉動旋轉
        /// </summary>
        private void StartAllDiskScroll()
        {
            // Each spin stops the previous sound, clears the win amount, lines, frames, cell
            // highlights and win light, and then starts the reels.
            SceneGlobal.Instance.StopSound();               // 防止聲音繼續播

            // 準備表演階段要顯示的變數
            this.ShowWinMoney = 0;
            SetWinMoney(this.ShowWinMoney);
            SetBeginningShowLines();
            SetLines(this.ShowLines);
            SetBeginningShowOutLines();
            SetOutLines(this.ShowOutLines);
            SetBeginningShowPicStates();
            SetPicBgs(this.ShowPicStates);
            SetPicAni(this.ShowPicStates);
            SetWinLight(false);

            // 開始繞圈
            _result_getted = false;
            // _result_getted has just been cleared, so the stop gate waits for this spin's own
            // server result. quick_spin is true in CancelSpeed mode.
            CallLuaDiskPlay(OnAllDiskPlayed, OnAnyDiskPlayed, SpeedBtnMode == SpeedBtnModeType.CancelSpeed);
        }

        /// <summary>
        /// 結束旋轉
        /// </summary>
        private void StopAllDiskScroll()
        {
            // 清除記錄的盤面資訊
            _center_sprites.Clear();

            // 取得目前的盤面資訊
            Slot2Data.DiskData diskResult = PlayerData.Instance.GetPlatformGameData<Slot2Data>().DiskResult;
            // The stop happens only when both the Lua spin-up is done and the server result has
            // arrived, whichever comes second. _center_sprites is cleared on every call, even when
            // the gate stays closed.
            int[] results = diskResult.Pics.ToArray();

            // 兩邊都要處理好了才做動畫轉換
            if (_all_scrollig && _result_getted)
            {
                // Pass it into lua -- 進lua後會做普通轉盤的減速&黑洞結束演動效果
                CallLuaDiskStop(OnAllDiskStopped, OnAnyDiskStopped, results, _center_sprites);
            }
        }

        /// <summary>
        /// 轉輪結束轉動的表演階段
        /// </summary>
        private void EndAllDiskScroll()
        {
            Slot2Data.DiskData diskResult = PlayerData.Instance.GetPlatformGameData<Slot2Data>().DiskResult;
            // The integer from the server is cast to the enum. Unknown values only log, and the
            // flow then stops here without sending MachinePlayFinish or starting the next spin.
            Slot2Data.RewardCase rewardCase = (Slot2Data.RewardCase)diskResult.RewardCase;

            #region 處理是否需要播放畫面特效之邏輯
            // The ten known cases go to four handlers: normal play, fruit gain, fruit reward and
            // jackpot.
            switch (rewardCase)
            {
                case Slot2Data.RewardCase.Normal:
                {
                    NormalRewardCase();
                    break;
                }
                case Slot2Data.RewardCase.GetStrawberry:
                case Slot2Data.RewardCase.GetPeach:
                case Slot2Data.RewardCase.GetPineapple:
                {
                    GetFruitRewardCase();
                    break;
                }
                case Slot2Data.RewardCase.StrawberryReward:
                case Slot2Data.RewardCase.PeachReward:
                case Slot2Data.RewardCase.PineappleReward:
                {
                    FruitRewardRewardCase();
                    break;
                }
                case Slot2Data.RewardCase.Jp1:
                case Slot2Data.RewardCase.Jp2:
                {
                    JpRewardCase();
                    break;
                }
                default:
                {
                    Log.Warn("No process[RewardCase({0})]", rewardCase);
                    break;
                }
            }
            #endregion
        }

        /// <summary>
        /// 獎勵情況0, 無特獎情況(Normal情況)之共通Process
        /// </summary>
        private void NormalRewardCase()
        {
            // 取得目前的盤面資訊
            Slot2Data.DiskData diskResult = PlayerData.Instance.GetPlatformGameData<Slot2Data>().DiskResult;

            // 設置對應的贏線顯示起來
            List<int> lines = diskResult.Lines;
            // Each server Lines entry at position i becomes ShowLines[i], and the indexes holding
            // 1 are collected as the winning lines.
            List<int> lineIndice = new List<int>();     // Record Wining Lines Id
            for (int i = 0; i < ShowLines.Count; i++)
            {
                // A Lines list shorter than ShowLines leaves the remaining lines at 0.
                ShowLines[i] = lines.Count <= i ? 0 : lines[i];
                if (ShowLines[i] == 1)
                    lineIndice.Add(i);
            }
            SetLines(ShowLines);

            // 設置對應的圖示顯示起來
            List<int> diskIds = new List<int>();        // Record ShowPicId
            int[] diskIdTmp = null;
            int diskId = 0;
            for (int i = 0; i < lineIndice.Count; i++)
            {
                diskIdTmp = this.LineDiskId[lineIndice[i]];

                for (int j = 0; j < diskIdTmp.Length; j++)
                {
                    diskId = diskIdTmp[j];

                    if (!diskIds.Contains(diskId))
                        diskIds.Add(diskId);
                }
            }
            for (int i = 0; i < ShowPicStates.Count; i++)
            {
                // A cell is highlighted only when some winning line passes through it.
                ShowPicStates[i] = diskIds.Contains(i) ? 1 : 0;
            }
            SetPicBgs(ShowPicStates);
            SetPicAni(ShowPicStates);

            // 設置紅七外框的邊框顯示起來
            List<int> red7s = diskResult.Red7s;
            for (int i = 0; i < ShowOutLines.Count; i++)
            {
                // Red7s holds 1-based frame numbers: a list of [2] lights frame index 1.
                ShowOutLines[i] = red7s.Contains(i + 1) ? 1 : 0;
            }
            // After this, betRate is computed as the win divided by CurrentBet with integer
            // division, so 300 over 20 gives 15. It goes to Lua together with -1 and the reward
            // case.
            SetOutLines(ShowOutLines);

            // 計算贏幾個單線押注金額(參考來源-叫lua自動設定表演中自動旋轉UI上的贏的次數-先取得結果)
            int betRate = Convert.ToInt32(diskResult.Money / this.CurrentBet);

            // rewardCase繼續留下來向下兩個可以做表演的特殊動畫界面來傳遞參數
            CallLuaAutoSpinPanelRefreshAutoSpinCount(-1, diskResult.RewardCase, betRate);

            // 第一次自動玩完時(最後一次)時，將按鈕改回原來的狀態 - (因RewardCase是會壓對結果跟runtime更新之項目)
            if (CurrentAutoPlayTimes == 0)
            {
                // Restores the Auto button when the Lua count has reached 0, so an auto run that
                // ended on this spin shows as finished.
                AutoBtnMode = AutoBtnModeType.Auto;
                SetAutoButton(AutoBtnMode);
                SetAutoPlayTimes(CurrentAutoPlayTimes);
            }

            // 送出結果處理完畢之封包
            RpcSender.MachinePlayFinish();

            // Coroutine - 播放特殊表演 - Joker以外的狀態包含一般無任何狀態、中獎彩金跳獲得獎金等等
            Slot2Data.SpecialRewardCase specialRewardCase = (Slot2Data.SpecialRewardCase)diskResult.SpecialCase;
            // MachinePlayFinish has already been sent before this point. Special cases None and
            // Red7_2 to Red7_5 use the plain win flow, Fruit uses the fruit effect, and the named
            // symbols use the symbol effect. Each flow runs as a coroutine so it can wait.
            switch (specialRewardCase)
            {
                case Slot2Data.SpecialRewardCase.None:
                case Slot2Data.SpecialRewardCase.Red7_2:  // 以一般處理方式處理
                case Slot2Data.SpecialRewardCase.Red7_3:  // 以一般處理方式處理
                case Slot2Data.SpecialRewardCase.Red7_4:  // 以一般處理方式處理
                case Slot2Data.SpecialRewardCase.Red7_5:  // 以一般處理方式處理
                {
                    StartCoroutine(NoneSpecialCase());
                    break;
                }
                case Slot2Data.SpecialRewardCase.Fruit:   // 中水果的抽盤利特效
                {
                    StartCoroutine(FruitSpecialCase());
                    break;
                }
                case Slot2Data.SpecialRewardCase.AnyBar:
                case Slot2Data.SpecialRewardCase.Cherry:
                case Slot2Data.SpecialRewardCase.Orange:
                case Slot2Data.SpecialRewardCase.Mango:
                case Slot2Data.SpecialRewardCase.Grape:
                case Slot2Data.SpecialRewardCase.WaterMelon:
                case Slot2Data.SpecialRewardCase.Bar1:
                case Slot2Data.SpecialRewardCase.Bar2:
                case Slot2Data.SpecialRewardCase.Bar3:
                case Slot2Data.SpecialRewardCase.Red7:
                {
                    StartCoroutine(OtherSpecialCase());
                    break;
                }
                default:
                {
                    Log.Warn("No process[specialRewardCase({0})]", specialRewardCase);
                    break;
                }
            }
        }

        /// <summary>
        /// 獎勵情況0之狀況(NoneSpecialCase) - 贏錢表演流程 - Coroutine用
        /// </summary>
        IEnumerator NoneSpecialCase()
        {
            // 獎池為3倍吉祥圖案搭配吉祥圖案顯示時或者最後搭配的圖案有一個為紅七時，獎池為2倍押注金額
            //  - 選線顯示(一般贏得直線)無需多增加按鍵，於partR.lua製作顯示

            // 取得目前的盤面資訊
            Slot2Data.DiskData diskResult = PlayerData.Instance.GetPlatformGameData<Slot2Data>().DiskResult;

            // 計算錢 - 確認有贏錢
            ShowWinMoney = diskResult.Money;
            // With no win, the flow waits ShowAllDiskResultSecond and moves on. A win lights the
            // frame, plays a sound and waits half a second first.
            if (ShowWinMoney > 0)
            {
                SetWinLight(true);
                SceneGlobal.Instance.PlaySound("slot2_billing");

                // 現階段轉完所有轉盤後被限制的等待時間
                yield return new WaitForSeconds(0.5f);

                const int bigWinRate = 100;
                // Integer division happens before the float conversion: a win of 5000 on NowBet 50
                // gives 100, which is a big win, while 4999 gives 99, which is not. A NowBet of 0
                // would throw here.
                float ratio = ShowWinMoney / this.NowBet;

                // A win of at least 100 times NowBet opens the big-win effect panel; smaller wins
                // just animate the label.
                if (bigWinRate <= ratio)
                {
                    // 設定動畫2秒後需再自動關閉
                    Action endCb = () =>
                    {
                        // Runs when the effect animation ends. It sends MachineExtraPlayFinish and
                        // only then shows the win amount on the panel.
                        RpcSender.MachineExtraPlayFinish();

                        // 設置背景光闇動效
                        SetWinMoney(ShowWinMoney);
                        SetWinMoneyAni(true, ShowWinMoney);
                    };

                    Action closeCb = () =>
                    {
                        // Runs when the effect closes. It opens the evaluation sub-scene when
                        // allowed, and OnNotifyEvaluationState later calls DoNextSpin when the
                        // server hides it. Otherwise it calls DoNextSpin directly.
                        if (CanShowEvalution)
                        {
                            // 打點
                            TracePointer.Instance.AddLog(TracePointDesignTable.PANEL_SLOT2PLAY_SHOW_EVALUATION);

                            // 顯示評價
                            SceneManager.Instance.CurScene.CheckQueueAndSwitchSubScene("evaluation", false);
                        }
                        else
                        {
                            DoNextSpin();
                        }
                    };

                    // 呼叫自定義之類別與函式顯示大獎表演
                    PanelSlot2AwardEffect panelSlot2AwardEffect = PanelManager.Instance.GetPanel<PanelSlot2AwardEffect>("panel_slot2_award_effect");
                    // Reuses the shared effect panel by name and sets it to the common big-win
                    // animation with the amount.
                    panelSlot2AwardEffect.AwardEffectAnimation = PanelSlot2AwardEffect.AwardEffectAnimationType.Common;
                    panelSlot2AwardEffect.CommonAward = PanelSlot2AwardEffect.CommonAwardType.Big;
                    panelSlot2AwardEffect.WinMoney = ShowWinMoney;
                    // The share button's callback is set only when the effect panel allows
                    // posting.
                    if (panelSlot2AwardEffect.CanPostFb) panelSlot2AwardEffect.FbBtnCallBack = closeCb;
                    // The auto-close wait is set only during auto play, and it is dropped when Lua
                    // reports a special stop. AutoCloseCb is assigned in either case.
                    if (this.WaitPostFbSecond > 0)
                    {
                        if (!CallLuaAutoSpinPanelIsSpecialStop())
                        {
                            panelSlot2AwardEffect.AutoCloseEnabled = true;
                            panelSlot2AwardEffect.WaitAutoCloseTime = WaitPostFbSecond;
                        }

                        panelSlot2AwardEffect.AutoCloseCb = closeCb;
                    }
                    panelSlot2AwardEffect.CloseBtnCallBack = closeCb;
                    panelSlot2AwardEffect.EndCallBack = endCb;
                    panelSlot2AwardEffect.SetActive(true);
                }
                else
                {
                    // 設置背景光闇動效
                    SetWinMoney(ShowWinMoney);
                    SetWinMoneyAni(true, ShowWinMoney);
                    // For a small win, the label animation plays, and after the result pause the
                    // next spin is requested.
                    yield return new WaitForSeconds(ShowAllDiskResultSecond);
                    DoNextSpin();
                    yield break;
                }
            }
            else
            {
                // With no win, the flow waits only the result pause before DoNextSpin.
                yield return new WaitForSeconds(ShowAllDiskResultSecond);
                DoNextSpin();
            }
        }

        /// <summary>
        /// 獎勵情況0之狀況(FruitSpecialCase) - 贏錢表演流程 - Coroutine用
        /// </summary>
        IEnumerator FruitSpecialCase()
        {
            // 取得目前的盤面資訊
            Slot2Data.DiskData diskResult = PlayerData.Instance.GetPlatformGameData<Slot2Data>().DiskResult;

            // 計算錢 - 確認有贏錢
            ShowWinMoney = diskResult.Money;

            // 將線全開起來
            int idx = 0;
            // Fruit wins light every red 7 frame, whatever the Red7s list holds.
            while (idx < ShowOutLines.Count)
            {
                ShowOutLines[idx] = 1;
                ++idx;
            }
            SetOutLines(ShowOutLines);
            // Turns on the win light and plays the all-win sound before the result pause.
            SetWinLight(true);
            SceneGlobal.Instance.PlaySound("slot2_allwin");

            // 現階段轉完所有轉盤後被限制的等待時間
            yield return new WaitForSeconds(ShowAllDiskResultSecond);

            // 設定動畫2秒後需再自動關閉
            Action endCb = () =>
            {
                RpcSender.MachineExtraPlayFinish();

                // 設置背景光闇動效
                SetWinMoney(ShowWinMoney);
                SetWinMoneyAni(true, ShowWinMoney);
            };

            Action closeCb = () =>
            {
                if (CanShowEvalution)
                {
                    // 打點
                    TracePointer.Instance.AddLog(TracePointDesignTable.PANEL_SLOT2PLAY_SHOW_EVALUATION);

                    // 顯示評價
                    SceneManager.Instance.CurScene.CheckQueueAndSwitchSubScene("evaluation", false);
                }
                else
                {
                    DoNextSpin();
                }
            };

            // 呼叫自定義之類別與函式顯示大獎表演
            PanelSlot2AwardEffect panelSlot2AwardEffect = PanelManager.Instance.GetPanel<PanelSlot2AwardEffect>("panel_slot2_award_effect");
            // The effect panel is set up the same way as for a big win, but with the Fruit award
            // type. It opens without checking the win ratio.
            panelSlot2AwardEffect.AwardEffectAnimation = PanelSlot2AwardEffect.AwardEffectAnimationType.Common;
            panelSlot2AwardEffect.CommonAward = PanelSlot2AwardEffect.CommonAwardType.Fruit;
            panelSlot2AwardEffect.WinMoney = ShowWinMoney;
            if (panelSlot2AwardEffect.CanPostFb) panelSlot2AwardEffect.FbBtnCallBack = closeCb;
            // Auto-close is set only in auto play, and not when Lua reports a special stop.
            // AutoCloseCb is assigned in both cases.
            if (this.WaitPostFbSecond > 0)
            {
                // 在Lua判斷是否為特殊結束，若不是，則自動關閉(二擇一)
                if (!CallLuaAutoSpinPanelIsSpecialStop())
                {
                    panelSlot2AwardEffect.AutoCloseEnabled = true;
                    panelSlot2AwardEffect.WaitAutoCloseTime = WaitPostFbSecond;
                }
                // 如果是自動是關閉就做自動關閉
                panelSlot2AwardEffect.AutoCloseCb = closeCb;
            }

            panelSlot2AwardEffect.CloseBtnCallBack = closeCb;
            panelSlot2AwardEffect.EndCallBack = endCb;
            panelSlot2AwardEffect.SetActive(true);
        }

        /// <summary>
        /// 獎勵情況0之狀況(OtherSpecialCase) - 贏錢表演流程 - Coroutine用
        /// </summary>
        IEnumerator OtherSpecialCase()
        {
            // 取得目前的盤面資訊
            Slot2Data.DiskData diskResult = PlayerData.Instance.GetPlatformGameData<Slot2Data>().DiskResult;
            // Shows the award effect for one named symbol case. The special case is mapped to the
            // effect's award type after the result pause.
            Slot2Data.SpecialRewardCase specialRewardCase = (Slot2Data.SpecialRewardCase)diskResult.SpecialCase;

            // 計算錢 - 確認有贏錢
            ShowWinMoney = diskResult.Money;

            SetWinLight(true);
            SceneGlobal.Instance.PlaySound("slot2_allwin");

            // 現階段轉完所有轉盤後被限制的等待時間
            yield return new WaitForSeconds(ShowAllDiskResultSecond);

            // 將狀態轉換為表演用id
            PanelSlot2AwardEffect.CommonAwardType commonAward;

            // Each handled special case maps to the CommonAwardType of the same name; any other
            // case maps to None.
            switch (specialRewardCase)
            {
                case Slot2Data.SpecialRewardCase.AnyBar:
                    commonAward = PanelSlot2AwardEffect.CommonAwardType.AnyBar;
                    break;
                case Slot2Data.SpecialRewardCase.Cherry:
                    commonAward = PanelSlot2AwardEffect.CommonAwardType.Cherry;
                    break;
                case Slot2Data.SpecialRewardCase.Orange:
                    commonAward = PanelSlot2AwardEffect.CommonAwardType.Orange;
                    break;
                case Slot2Data.SpecialRewardCase.Mango:
                    commonAward = PanelSlot2AwardEffect.CommonAwardType.Mango;
                    break;
                case Slot2Data.SpecialRewardCase.Grape:
                    commonAward = PanelSlot2AwardEffect.CommonAwardType.Grape;
                    break;
                case Slot2Data.SpecialRewardCase.WaterMelon:
                    commonAward = PanelSlot2AwardEffect.CommonAwardType.WaterMelon;
                    break;
                case Slot2Data.SpecialRewardCase.Bar1:
                    commonAward = PanelSlot2AwardEffect.CommonAwardType.Bar1;
                    break;
                case Slot2Data.SpecialRewardCase.Bar2:
                    commonAward = PanelSlot2AwardEffect.CommonAwardType.Bar2;
                    break;
                case Slot2Data.SpecialRewardCase.Bar3:
                    commonAward = PanelSlot2AwardEffect.CommonAwardType.Bar3;
                    break;
                case Slot2Data.SpecialRewardCase.Red7:
                    commonAward = PanelSlot2AwardEffect.CommonAwardType.Red7;
                    break;
                default:
                {
                    commonAward = PanelSlot2AwardEffect.CommonAwardType.None;
                    break;
                }
            }

            // 設定動畫2秒後需再自動關閉
            Action endCb = () =>
            {
                RpcSender.MachineExtraPlayFinish();

                // 設置背景光闇動效
                SetWinMoney(ShowWinMoney);
                SetWinMoneyAni(true, ShowWinMoney);
            };

            Action closeCb = () =>
            {
                if (CanShowEvalution)
                {
                    // 打點
                    TracePointer.Instance.AddLog(TracePointDesignTable.PANEL_SLOT2PLAY_SHOW_EVALUATION);

                    // 顯示評價
                    SceneManager.Instance.CurScene.CheckQueueAndSwitchSubScene("evaluation", false);
                }
                else
                {
                    DoNextSpin();
                }
            };

            // 呼叫自定義之類別與函式顯示大獎表演
            if (commonAward != PanelSlot2AwardEffect.CommonAwardType.None)
            {
                // A known symbol opens the effect panel with the same callback and auto-close
                // rules as the fruit flow.
                PanelSlot2AwardEffect panelSlot2AwardEffect =
                    PanelManager.Instance.GetPanel<PanelSlot2AwardEffect>("panel_slot2_award_effect");
                panelSlot2AwardEffect.AwardEffectAnimation = PanelSlot2AwardEffect.AwardEffectAnimationType.Common;
                panelSlot2AwardEffect.CommonAward = commonAward;
                panelSlot2AwardEffect.WinMoney = ShowWinMoney;
                if (panelSlot2AwardEffect.CanPostFb) panelSlot2AwardEffect.FbBtnCallBack = closeCb;
                if (this.WaitPostFbSecond > 0)
                {
                    // 在Lua判斷是否為特殊結束，若不是，則自動關閉(二擇一)
                    if (!CallLuaAutoSpinPanelIsSpecialStop())
                    {
                        panelSlot2AwardEffect.AutoCloseEnabled = true;
                        panelSlot2AwardEffect.WaitAutoCloseTime = WaitPostFbSecond;
                    }
                    
                    // 如果是自動是關閉就做自動關閉
                    panelSlot2AwardEffect.AutoCloseCb = closeCb;
                }

                panelSlot2AwardEffect.CloseBtnCallBack = closeCb;
                panelSlot2AwardEffect.EndCallBack = endCb;
                panelSlot2AwardEffect.SetActive(true);
            }
            else
            {
                // 不該走到的Process
                Log.Warn("specialRewardCase({0}) go wrong process.", specialRewardCase);
                // Without a matching effect, both callbacks run at once, so MachineExtraPlayFinish
                // is still sent and the next spin or evaluation still follows.
                endCb();
                closeCb();
            }
        }

        /// <summary>
        /// 獎勵情況1, 獲得任一種水果狀態之共通Process
        /// </summary>
        private void GetFruitRewardCase()
        {
            // 取得伺服器的爆機狀態旗標和資訊
            Slot2Data.DiskData diskResult = PlayerData.Instance.GetPlatformGameData<Slot2Data>().DiskResult;

            // 設定選線資訊
            ShowWinMoney = diskResult.Money;

            // 計算贏幾個單線押注金額(參考來源-叫lua自動設定表演中自動旋轉UI上的贏的次數-先取得結果)
            int betRate = Convert.ToInt32(diskResult.Money / this.CurrentBet);

            // rewardCase繼續留下來向下兩個可以做表演的特殊動畫界面來傳遞參數
            CallLuaAutoSpinPanelRefreshAutoSpinCount(-1, diskResult.RewardCase, betRate);

            // 設置背景光闇動效
            SetWinMoney(ShowWinMoney);
            // This path does not redraw lines or cells. It passes -1 and the reward case to Lua
            // with betRate (win divided by CurrentBet), animates the win label, sends
            // MachinePlayFinish and moves on.
            SetWinMoneyAni(true, ShowWinMoney);

            // 送出結果處理完畢之封包
            RpcSender.MachinePlayFinish();

            // There is no result pause here, so DoNextSpin follows the finish request immediately.
            DoNextSpin();
        }

        /// <summary>
        /// 獎勵情況2, 獲得水果獎勵共通Process
        /// </summary>
        private void FruitRewardRewardCase()
        {
            // 取得伺服器的爆機狀態旗標和資訊
            Slot2Data.DiskData diskResult = PlayerData.Instance.GetPlatformGameData<Slot2Data>().DiskResult;

            // 設定選線資訊
            ShowWinMoney = diskResult.Money;

            // 計算贏幾個單線押注金額(參考來源-叫lua自動設定表演中自動旋轉UI上的贏的次數-先取得結果)
            int betRate = Convert.ToInt32(diskResult.Money / this.CurrentBet);

            // rewardCase繼續留下來向下兩個可以做表演的特殊動畫界面來傳遞參數
            CallLuaAutoSpinPanelRefreshAutoSpinCount(-1, diskResult.RewardCase, betRate);

            // 設置背景光闇動效
            SetWinMoney(ShowWinMoney);
            // The steps match the fruit-gain case: Lua refresh, win label, MachinePlayFinish and
            // an immediate DoNextSpin, with no line or cell highlighting.
            SetWinMoneyAni(true, ShowWinMoney);

            // 送出結果處理完畢之封包
            RpcSender.MachinePlayFinish();

            DoNextSpin();
        }

        /// <summary>
        /// 獎勵情況3之狀況(JP Case) - 贏錢表演流程
        /// </summary>
        private void JpRewardCase()
        {
            // 取得伺服器的爆機狀態旗標和資訊
            Slot2Data.DiskData diskResult = PlayerData.Instance.GetPlatformGameData<Slot2Data>().DiskResult;
            // Jackpots combine the normal line and cell highlighting with a dedicated effect
            // panel. The auto button is reset first when the Lua count has reached 0.
            Slot2Data.RewardCase rewardCase = (Slot2Data.RewardCase)diskResult.RewardCase;

            // 設定選線資訊
            ShowWinMoney = diskResult.Money;

            // 計算贏幾個單線押注金額(參考來源-叫lua自動設定表演中自動旋轉UI上的贏的次數-先取得結果)
            int betRate = Convert.ToInt32(diskResult.Money / this.CurrentBet);

            // rewardCase繼續留下來向下兩個可以做表演的特殊動畫界面來傳遞參數
            CallLuaAutoSpinPanelRefreshAutoSpinCount(-1, diskResult.RewardCase, betRate);

            // 第一次自動玩完時(最後一次)時，將按鈕改回原來的狀態 - (因RewardCase是會壓對結果跟runtime更新之項目)
            if (CurrentAutoPlayTimes == 0)
            {
                // The Auto button is reset here, before the effect plays, when the Lua count is 0.
                AutoBtnMode = AutoBtnModeType.Auto;
                SetAutoButton(AutoBtnMode);
                SetAutoPlayTimes(CurrentAutoPlayTimes);
            }

            // 顯示線條跟方框
            // 設置對應的贏線顯示起來
            List<int> lines = diskResult.Lines;
            List<int> lineIndice = new List<int>();     // Record Wining Lines Id
            for (int i = 0; i < ShowLines.Count; i++)
            {
                // Lines and cells are highlighted with the same rules as NormalRewardCase.
                ShowLines[i] = lines.Count <= i ? 0 : lines[i];
                if (ShowLines[i] == 1)
                    lineIndice.Add(i);
            }
            SetLines(ShowLines);

            // 設置對應的圖示顯示起來
            List<int> diskIds = new List<int>();        // Record ShowPicId
            int[] diskIdTmp = null;
            int diskId = 0;
            for (int i = 0; i < lineIndice.Count; i++)
            {
                // LineDiskId gives the three cells for each winning line, and duplicates are
                // merged.
                diskIdTmp = this.LineDiskId[lineIndice[i]];

                for (int j = 0; j < diskIdTmp.Length; j++)
                {
                    diskId = diskIdTmp[j];

                    if (!diskIds.Contains(diskId))
                        diskIds.Add(diskId);
                }
            }
            for (int i = 0; i < ShowPicStates.Count; i++)
            {
                // Only cells on a winning line are marked 1.
                ShowPicStates[i] = diskIds.Contains(i) ? 1 : 0;
            }
            SetPicBgs(ShowPicStates);
            SetPicAni(ShowPicStates);

            // 送出結果處理完畢之封包
            SetWinLight(true);              // 因為方格會有pong-pong動畫，所以不會隱藏掉方格
            // The finish request is sent before the effect panel opens. The matching extra-finish
            // request is sent later by endCb.
            RpcSender.MachinePlayFinish();  // Sender提早下來

            // 依照參數呼叫出獎池獲獎表演
            PanelSlot2AwardEffect.AwardEffectAnimationType awardEffectAnimationType;

            // Jp1 uses the Crown animation and Jp2 uses the Star animation; any other case falls
            // back to None and the direct callbacks.
            switch (rewardCase)
            {
                case Slot2Data.RewardCase.Jp1: // 中獎彩金
                    awardEffectAnimationType = PanelSlot2AwardEffect.AwardEffectAnimationType.Crown;
                    break;

                case Slot2Data.RewardCase.Jp2: // 中獎彩金
                    awardEffectAnimationType = PanelSlot2AwardEffect.AwardEffectAnimationType.Star;
                    break;

                default:
                    awardEffectAnimationType = PanelSlot2AwardEffect.AwardEffectAnimationType.None;
                    break;
            }

            // 設定動畫2秒後需再自動關閉
            Action endCb = () =>
            {
                RpcSender.MachineExtraPlayFinish();

                // 設置背景光闇動效
                SetWinMoney(ShowWinMoney);
                SetWinMoneyAni(true, ShowWinMoney);
            };

            Action closeCb = () =>
            {
                // Closing a jackpot first runs the auto-panel hide handler and then DoNextSpin.
                // This path never opens the evaluation sub-scene.
                OnLuaAutoSpinPanelHide();    // to avoid some error will cause panel err, so have to close and recover through auto panel
                DoNextSpin();
            };

            // 呼叫自定義之類別與函式顯示大獎表演
            if (awardEffectAnimationType != PanelSlot2AwardEffect.AwardEffectAnimationType.None)
            {
                PanelSlot2AwardEffect panelSlot2AwardEffect = PanelManager.Instance.GetPanel<PanelSlot2AwardEffect>("panel_slot2_award_effect");
                panelSlot2AwardEffect.AwardEffectAnimation = awardEffectAnimationType;
                panelSlot2AwardEffect.WinMoney = ShowWinMoney;
                if (panelSlot2AwardEffect.CanPostFb) panelSlot2AwardEffect.FbBtnCallBack = closeCb;
                // Unlike the other effects, the jackpot panel auto-closes during auto play without
                // asking Lua about a special stop.
                if (this.WaitPostFbSecond > 0)
                {
                    panelSlot2AwardEffect.AutoCloseEnabled = true;
                    panelSlot2AwardEffect.WaitAutoCloseTime = WaitPostFbSecond;
                    panelSlot2AwardEffect.AutoCloseCb = closeCb;
                }
                panelSlot2AwardEffect.CloseBtnCallBack = closeCb;
                panelSlot2AwardEffect.EndCallBack = endCb;
                panelSlot2AwardEffect.SetActive(true);
            }
            else
            {
                // 不該走到的Process
                Log.Warn("rewardCase({0}) go wrong process.", rewardCase);
                // Without a matching animation, both callbacks run immediately.
                endCb();
                closeCb();
            }
        }

        /// <summary>
        /// 進行下一次的旋轉(過場處理了)
        /// </summary>
        private void DoNextSpin()
        {
            // The next step depends on the play mode: a ticket run continues while spins remain,
            // and a normal run continues while the Lua auto count is non-zero.
            if (PlayerData.Instance.GetPlatformGameData<Slot2Data>().PlayMode == Slot2Data.PlayModeType.UseTicket)
            {
                DoNextSpinByUseTicketPlayMode();
            }
            else
            {
                DoNextSpinByNormalPlayMode();
            }
        }

        /// <summary>
        /// 使用抵用券之游玩處理
        /// </summary>
        private void DoNextSpinByUseTicketPlayMode()
        {
            // Without a ticket, only a warning is logged and the buttons keep their current modes.
            Slot2Data.TicketData ticket = PlayerData.Instance.GetPlatformGameData<Slot2Data>().Ticket;

            if (ticket != null)
            {
                // While the ticket has spins left, another request is sent directly, without the
                // two-second delay that OnSpinBtnClick adds.
                if (ticket.SpinTimes > 0)
                {
                    // If a request is still pending, this call only logs, so a second request is
                    // not stacked on top.
                    if (!_waiting_rpc) // notify finish last 0x10392 && 0x1036E
                    {
                        // 按鍵音效
                        SceneGlobal.Instance.PlaySound("game_click");

                        // 更新按鈕狀態
                        SpinBtnMode = SpinBtnModeType.GrayStop;
                        SetSpinButton(this.SpinBtnMode);

                        // 更新按鈕狀態
                        BetBtnMode = BetBtnModeType.PressBet;
                        SetBetButton(BetBtnMode);

                        // 更新按鈕狀態
                        BetLineBtnMode = BetLineBtnModeType.PressBetLine;
                        SetBetLineButton(BetLineBtnMode);

                        // 更新按鈕狀態
                        for (int i = 0; i < this.StopBtnModes.Count; i++)
                        {
                            StopBtnModes[i] = StopBtnModeType.GrayStop;
                            SetStopButton(i, StopBtnModes[i]);
                        }

                        // NowBet is sent as an unsigned value together with the packed
                        // line-and-speed parameter. The flag set next blocks further sends until a
                        // reply clears it.
                        RpcSender.MachinePlay((uint) NowBet, GetPlaySecondParam());
                        _waiting_rpc = true; // prevent continuously spam
                    }
                    else
                    {
                        Log.Warn("too fast to play.");
                    }
                }
                else
                {
                    // 更新按鈕狀態
                    SpinBtnMode = SpinBtnModeType.Spin;
                    // When no ticket spins remain, the controls return to idle: Spin, Bet and
                    // BetLine are selectable, and the reel buttons are gray.
                    SetSpinButton(this.SpinBtnMode);

                    // 更新按鈕狀態
                    BetBtnMode = BetBtnModeType.Bet;
                    SetBetButton(BetBtnMode);

                    // 更新按鈕狀態
                    BetLineBtnMode = BetLineBtnModeType.BetLine;
                    SetBetLineButton(BetLineBtnMode);

                    // 更新按鈕狀態
                    for (int i = 0; i < this.StopBtnModes.Count; i++)
                    {
                        StopBtnModes[i] = StopBtnModeType.GrayStop;
                        SetStopButton(i, StopBtnModes[i]);
                    }
                }
            }
            else
            {
                Log.Warn("No ticket to use, but do use ticket process.");
            }
        }

        /// <summary>
        /// 一般之進行下一次的旋轉(過場處理了)
        /// </summary>
        private void DoNextSpinByNormalPlayMode()
        {
            // A non-zero Lua count continues auto play. A negative count is also non-zero, so it
            // keeps spinning as well.
            if (CurrentAutoPlayTimes != 0)
            {
                if (!_waiting_rpc) // notify finish last 0x10392 && 0x1036E
                {
                    // 按鍵音效
                    SceneGlobal.Instance.PlaySound("game_click");

                    // 更新按鈕狀態
                    SpinBtnMode = SpinBtnModeType.GrayStop;
                    SetSpinButton(this.SpinBtnMode);

                    // 更新按鈕狀態
                    BetBtnMode = BetBtnModeType.PressBet;
                    SetBetButton(BetBtnMode);

                    // 更新按鈕狀態
                    BetLineBtnMode = BetLineBtnModeType.PressBetLine;
                    SetBetLineButton(BetLineBtnMode);

                    // 更新按鈕狀態
                    for (int i = 0; i < this.StopBtnModes.Count; i++)
                    {
                        StopBtnModes[i] = StopBtnModeType.GrayStop;
                        SetStopButton(i, StopBtnModes[i]);
                    }
                    // The request is sent directly here; OnRplySpin then decrements the count and
                    // starts the reels.
                    RpcSender.MachinePlay((uint) NowBet, GetPlaySecondParam());
                    _waiting_rpc = true; // prevent continuously spam
                }
                else
                {
                    Log.Warn("too fast to play.");
                }
            }
            else
            {
                // 更新按鈕狀態
                SpinBtnMode = SpinBtnModeType.Spin;
                // When auto play is over, all controls return to idle for a manual spin.
                SetSpinButton(this.SpinBtnMode);

                // 更新按鈕狀態
                BetBtnMode = BetBtnModeType.Bet;
                SetBetButton(BetBtnMode);

                // 更新按鈕狀態
                BetLineBtnMode = BetLineBtnModeType.BetLine;
                SetBetLineButton(BetLineBtnMode);

                // 更新按鈕狀態
                for (int i = 0; i < this.StopBtnModes.Count; i++)
                {
                    StopBtnModes[i] = StopBtnModeType.GrayStop;
                    SetStopButton(i, StopBtnModes[i]);
                }
            }
        }

        #endregion

        //------------------------------

        /// <summary>
        /// 聆聽伺服器封包的開關
        /// </summary>
        public void ServerRpcListenerEnabled(bool enabled)
        {
            // One lambda is built either to add or to remove, and it is then applied to every
            // event id. This keeps the subscribe and unsubscribe lists identical.
            Action<int, Action<Slot2Event>> listener;

            if( enabled )
            {
                listener = (mjEventTypeId, slot2EventAction) =>
                {
                    // The HasListener check means a second activation does not register the same
                    // handler twice.
                    if( PlayerData.Instance.GetPlatformGameData<Slot2Data>().Event.HasListener( mjEventTypeId, slot2EventAction ) == false )
                        PlayerData.Instance.GetPlatformGameData<Slot2Data>().Event.AddListener( mjEventTypeId, slot2EventAction );
                };
            }
            else
            {
                listener = (mjEventTypeId, slot2EventAction) =>
                {
                    // Removal matches the handler by delegate equality, which holds for method
                    // groups on the same method and instance.
                    PlayerData.Instance.GetPlatformGameData<Slot2Data>().Event.RemoveListener( mjEventTypeId, slot2EventAction );
                };
            }

            int mjEventTypeId_;

            // 更新Jp1資訊
            mjEventTypeId_ = 11;
            // Each numeric id is paired with its handler. The ids must match the ones the
            // Slot2Data event source raises.
            listener.Invoke(mjEventTypeId_, OnUpdateJp1Money);

            // 更新Jp2資訊
            mjEventTypeId_ = 12;
            listener.Invoke(mjEventTypeId_, OnUpdateJp2Money);

            // 更新下注的List
            mjEventTypeId_ = 24;
            listener.Invoke(mjEventTypeId_, OnUpdateBetType);

            // 聆聽發送16x3後的回應
            mjEventTypeId_ = 103;
            // Event id 103 carries the reply to a MachinePlay request, handled by OnRplySpin.
            listener.Invoke(mjEventTypeId_, OnRplySpin);

            // 聆聽要求3m16並獲取結果與相關旗標之回應
            mjEventTypeId_ = 104;
            // Event id 104 carries the spin result, handled by OnReplyResult.
            listener.Invoke(mjEventTypeId_, OnReplyResult);

            // 聆聽按遊玩結果的評價入口顯示/隱藏
            mjEventTypeId_ = 26;
            listener.Invoke(mjEventTypeId_, OnNotifyEvaluationState);

            // 聆聽特獎入口顯示/隱藏
            mjEventTypeId_ = 28;
            listener.Invoke(mjEventTypeId_, OnNotifyAwardInfoState);

            // 聆聽賠率表顯示/隱藏
            mjEventTypeId_ = 27;
            listener.Invoke(mjEventTypeId_, OnNotifyPayTableState);

            // 聆聽抵用券數量
            mjEventTypeId_ = 29;
            listener.Invoke(mjEventTypeId_, OnUpdateTicketSpinCount);

            // 機台重新連線
            mjEventTypeId_ = 30;
            // Event id 30 reloads the whole play scene.
            listener.Invoke(mjEventTypeId_, OnGameReconnect);

            // 聆聽UILabel Gold係數改變之事件
            Action<int, Action<InfoEvent>> listenerInfoPlayerData;

            if (enabled)
            {
                listenerInfoPlayerData = (mjEventTypeId, infoEventAction) =>
                {
                    if (PlayerData.Instance.Info.Event.HasListener(mjEventTypeId, infoEventAction) == false)
                        PlayerData.Instance.Info.Event.AddListener(mjEventTypeId, infoEventAction);
                };
            }
            else
            {
                listenerInfoPlayerData = (mjEventTypeId, infoEventAction) =>
                {
                    PlayerData.Instance.Info.Event.RemoveListener(mjEventTypeId, infoEventAction);
                };
            }

            // Gold changes arrive on the player Info event source under id 1 and are handled by
            // RefreshGold.
            listenerInfoPlayerData.Invoke(1, RefreshGold);
        }

        /// <summary>
        /// 刷新金幣
        /// </summary>
        private void RefreshGold(InfoEvent e=null)
        {
            // Updates the gold label and then calls RpcSender.MachineBetList.
            SetOwnMoney(Convert.ToDouble(PlayerData.Instance.Info.Gold));
            RpcSender.MachineBetList();
        }

        /// <summary>
        /// 更新Game slot2 Data Jp1數值
        /// </summary>
        private void OnUpdateJp1Money(Slot2Event e = null)
        {
            SetJp1Money(Convert.ToDouble(PlayerData.Instance.GetPlatformGameData<Slot2Data>().Jp1Money));
        }

        /// <summary>
        /// 更新Game slot2 Data Jp2數值
        /// </summary>
        private void OnUpdateJp2Money(Slot2Event e = null)
        {
            SetJp2Money(Convert.ToDouble(PlayerData.Instance.GetPlatformGameData<Slot2Data>().Jp2Money));
        }

        /// <summary>
        /// 收到下注List，將改變值給遊玩資料UI顯示
        /// </summary>
        private void OnUpdateBetType(Slot2Event e = null)
        {
            // In ticket mode, the ticket message is refreshed and the play mode and ticket bet are
            // re-derived. The labels then use the Current* values.
            if (PlayerData.Instance.GetPlatformGameData<Slot2Data>().PlayMode == Slot2Data.PlayModeType.UseTicket)
            {
                CheckShowTicketInfo();  // 使用抵用券

                // Re-running SetPlayMode can switch to Normal when the ticket has no spins left.
                // SetBeginningBetAndBetLine then picks the largest options instead of the
                // ticket's.
                SetPlayMode();
                SetBeginningBetAndBetLine();
                SetBet(this.CurrentBet);
                SetBetLine(this.CurrentBetLine);
                SetBetMoney(this.CurrentBetMoney);
            }
            else
            {
                // In normal mode, the selected ids are lowered to the new maximums, for example
                // from 5 to 3 when only three options remain. The labels keep showing the Now*
                // values, which this branch does not change.
                this.CurrentBetId = this.CurrentBetId > this.MaxBetId ? this.MaxBetId : this.CurrentBetId;
                this.CurrentBetLineId = this.CurrentBetLineId > this.MaxBetLineId
                                            ? this.MaxBetLineId
                                            : this.CurrentBetLineId;

                // 需要同步上述的參數同步給表演階段的Update (因為都是共用參數)
                SetBet(this.NowBet);
                SetBetLine(this.NowBetLine);
                SetBetMoney(this.NowBetMoney);
            }
        }

        /// <summary>
        /// 回應結果状态
        /// </summary>
        private void OnRplySpin(Slot2Event e)
        {
            // 參數
            int errId = (int)e.paramsList[0];
            // The first event parameter is the reply code, cast to an int and then to the error
            // enum.
            Slot2Data.ReplySpinError errNo = (Slot2Data.ReplySpinError) errId;

            // On success, the spin button shows its pressed state, the auto count is updated and
            // the reels start.
            if (errNo == Slot2Data.ReplySpinError.Success)
            {
                // 更新按鈕狀態
                SpinBtnMode = SpinBtnModeType.PressSpin;
                SetSpinButton(this.SpinBtnMode);

                // 更新計數次數
                if (AutoBtnMode == AutoBtnModeType.CancelAuto)
                {
                    // The count is decremented only while an auto run is active. A write goes back
                    // to Lua through the CurrentAutoPlayTimes setter.
                    CurrentAutoPlayTimes--;
                }
                SetAutoPlayTimes(CurrentAutoPlayTimes);

                // 最後一次要更新自動遊玩按鈕狀態
                if (CurrentAutoPlayTimes == 0)
                {
                    // When this spin used up the last auto count, the button goes back to Auto.
                    AutoBtnMode = AutoBtnModeType.Auto;
                    SetAutoButton(AutoBtnMode);
                }

                // 開始轉動旋轉輪盤顯示
                StartAllDiskScroll();
            }
            else
            {
                // The pending flag is cleared on any failure, so a later spin or a scheduled retry
                // can send again.
                _waiting_rpc = false;
                switch (errNo)
                {
                    case Slot2Data.ReplySpinError.BetFail:
                    {
                        // Not enough money shows a popup offering the deposit screen.
                        SpinButNoEnoughMoney();
                        break;
                    }

                    case Slot2Data.ReplySpinError.Fail:
                    case Slot2Data.ReplySpinError.PramError:
                    case Slot2Data.ReplySpinError.SpendMoneyFail:
                    {
                        Log.Warn("error : {0}", errNo);
                        break;
                    }

                    case Slot2Data.ReplySpinError.Frequently:
                    {
                        // 在自動玩時度量可行，則可繼續血拼
                        if (CurrentAutoPlayTimes != 0)
                        {
                            // Unity finds the method by this string, so renaming DoNextSpin would
                            // silently stop the one-second retry.
                            Invoke("DoNextSpin", 1.0f);
                        }
                        Log.Warn("error : {0}", errNo);
                        // Returning here skips the reset below, so an auto run survives a
                        // rate-limit reply.
                        return;

                    }

                    default:
                    {
                        Log.Error("No error process [errno({0})]", errId);
                        break;
                    }
                }

                // Every other failure ends auto play and returns all controls to idle.
                CurrentAutoPlayTimes = 0;
                SetAutoPlayTimes(0);

                // 更新按鈕狀態
                SpinBtnMode = SpinBtnModeType.Spin;
                SetSpinButton(this.SpinBtnMode);

                // 更新按鈕狀態
                BetBtnMode = BetBtnModeType.Bet;
                SetBetButton(BetBtnMode);

                // 更新按鈕狀態
                BetLineBtnMode = BetLineBtnModeType.BetLine;
                SetBetLineButton(BetLineBtnMode);
            }
        }

        /// <summary>
        /// 回應結果状态
        /// </summary>
        private void OnReplyResult(Slot2Event e)
        {
            // 更新計數
            _waiting_rpc = false;

            // 參數
            int errId = (int)e.paramsList[0];
            // The pending flag has been cleared before this point whatever the outcome. Success
            // opens the stop gate and tries to stop the reels; Fail shows an error popup.
            Slot2Data.ReplyResultError errNo = (Slot2Data.ReplyResultError) errId;

            if (errNo == Slot2Data.ReplyResultError.Success)
            {
                // 告知可中斷旋轉動作
                _result_getted = true;

                // 更新按鈕狀態
                SpinBtnMode = SpinBtnModeType.Stop;
                // This is assigned as Stop, but the setter stores GrayStop.
                SetSpinButton(this.SpinBtnMode);

                // 更新按鈕狀態
                for (int i = 0; i < this.StopBtnModes.Count; i++)
                {
                    // All reel stop buttons stay gray while the result animation runs.
                    StopBtnModes[i] = StopBtnModeType.GrayStop;
                    SetStopButton(i, StopBtnModes[i]);
                }

                // 中斷旋轉動作 - 後台對「跟時間」無法有效掌控，故無法掌控什麼時候該轉回樣子，故要等伺服器回應結果了才能展示
                StopAllDiskScroll();
            }
            else
            {
                switch (errNo)
                {
                    case Slot2Data.ReplyResultError.Fail:
                    {
                        Log.Warn("error : {0}", errNo);
                        // The error popup appears only for this reply code; other codes are only
                        // logged.
                        ShowError();       // 只會有重大錯誤才要顯示的內容
                        break;
                    }

                    default:
                    {
                        Log.Error("No error process [errno({0})]", errId);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 收到伺服器評價是否開啟
        /// </summary>
        private void OnNotifyEvaluationState(Slot2Event e = null)
        {
            // The handler reads the first parameter, so it needs a real event, even though e
            // defaults to null.
            bool enabled = (bool)e.paramsList[0];
            Log.Debug("Evolution state[{0}]", enabled);

            if (enabled)
            {
                // A repeated show event is ignored, so the close timer is not scheduled twice.
                if (this.IsShowEvaluation)
                {
                    Log.Debug("Evaluation is show, but get show again.");
                    return;
                }

                this.IsShowEvaluation = true;

                // 顯示評價後，表演結束需要把評價資訊隱藏
                if (ShowEvaluationSecond > 0)
                {
                    // During auto play, the evaluation closes itself after the configured delay.
                    // Unity calls CloseEvaluation by name.
                    Invoke("CloseEvaluation", ShowEvaluationSecond);
                }
            }
            else
            {
                if (!this.IsShowEvaluation)
                {
                    Log.Debug("Evaluation is hide, but get hid again.");
                    return;
                }

                // When the evaluation hides, any pending auto close is cancelled and the next spin
                // is requested. This is how a spin continues after closeCb opened the evaluation.
                this.IsShowEvaluation = false;

                // 取消關閉評價
                CancelInvoke("CloseEvaluation");

                // 顯示後這邊隱藏，做下一次的輪盤轉建
                DoNextSpin();
            }
        }

        /// <summary>
        /// 收到伺服器所通知之獎勵資訊入口, 顯示
        /// </summary>
        private void OnNotifyAwardInfoState(Slot2Event e = null)
        {
            // The first parameter is a bool that chooses the Open or Close sprites.
            bool enabled = (bool)e.paramsList[0];
            Log.Debug("AwardInfo state[{0}]", enabled);
            SetAwardInfoButton(enabled ? AwardInfoBtnModeType.Open : AwardInfoBtnModeType.Close);
        }

        /// <summary>
        /// 收到伺服器所通知之倍率表開啟開使狀態
        /// </summary>
        private void OnNotifyPayTableState(Slot2Event e = null)
        {
            // The first parameter is a bool that chooses the Open or Close sprites.
            bool enabled = (bool)e.paramsList[0];
            Log.Debug("PayTable state[{0}]", enabled);
            SetBetTableButton(enabled ? BetTableBtnModeType.Open : BetTableBtnModeType.Close);
        }

        /// <summary>
        /// (重連用) - 重整所有畫面
        /// </summary>
        private void OnGameReconnect(Slot2Event e)
        {
           Log.Debug("GameReconnect.");
           // Reloading the scene runs the panel's setup again rather than repairing the current
           // state.
           SceneManager.Instance.SwitchScene("slot2play");
        }

        /// <summary>
        /// 更新抵用券數量
        /// </summary>
        private void OnUpdateTicketSpinCount(Slot2Event e)
        {
            // This calls GetUseTicketMsg, which reads the ticket without a null check.
            CheckShowTicketInfo();  // 使用抵用券
        }

        #region UIEvent

        /// <summary>
        /// UIEvent聆聽開關
        /// </summary>
        public void UIEventListenerEnabled(bool enabled)
        {
            // Button clicks use NGUI EventDelegate lists, while the stop buttons and Jp labels use
            // UJUIEventListener onClick fields.
            if (enabled)
            {
                // EventDelegate.Set replaces the onClick list, so enabling twice leaves a single
                // handler.
                EventDelegate.Set(_spinBtn.onClick, OnSpinBtnClick);
                EventDelegate.Set(_betBtn.onClick, OnBetBtnClick);
                EventDelegate.Set(_betLineBtn.onClick, OnBetLineBtnClick);
                EventDelegate.Set(_autoBtn.onClick, OnAutoBtnClick);
                EventDelegate.Set(_speedBtn.onClick, OnSpeedBtnClick);
                EventDelegate.Set(_backBtn.onClick, OnBackBtnClick);
                EventDelegate.Set(_paymentBtn.onClick, OnPaymentBtnClick);
                EventDelegate.Set(_betTableBtn.onClick, OnBetTableBtnClick);
                EventDelegate.Set(_awardInfoBtn.onClick, OnBtnAwardInfoClick);
                for (int i = 0; i < _stopBtns.Count; i++)
                {
                    // Every stop button shares OnBtnStopClick, which receives the clicked game
                    // object and finds the index from it.
                    _stopBtns[i].gameObject.GetAddComponent<UJUIEventListener>().onClick = OnBtnStopClick;
                }
                _jp1.gameObject.GetAddComponent<UJUIEventListener>().onClick = OnBtnJp1Click;
                _jp2.gameObject.GetAddComponent<UJUIEventListener>().onClick = OnBtnJp2Click;
            }
            else
            {
                EventDelegate.Remove(_spinBtn.onClick, OnSpinBtnClick);
                EventDelegate.Remove(_betBtn.onClick, OnBetBtnClick);
                EventDelegate.Remove(_betLineBtn.onClick, OnBetLineBtnClick);
                EventDelegate.Remove(_autoBtn.onClick, OnAutoBtnClick);
                EventDelegate.Remove(_speedBtn.onClick, OnSpeedBtnClick);
                EventDelegate.Remove(_backBtn.onClick, OnBackBtnClick);
                EventDelegate.Remove(_paymentBtn.onClick, OnPaymentBtnClick);
                EventDelegate.Remove(_betTableBtn.onClick, OnBetTableBtnClick);
                EventDelegate.Remove(_awardInfoBtn.onClick, OnBtnAwardInfoClick);
                for (int i = 0; i < _stopBtns.Count; i++)
                {
                    // Clearing the field detaches the shared stop handler.
                    _stopBtns[i].gameObject.GetAddComponent<UJUIEventListener>().onClick = null;
                }
                _jp1.gameObject.GetAddComponent<UJUIEventListener>().onClick = null;
                _jp2.gameObject.GetAddComponent<UJUIEventListener>().onClick = null;
            }
        }

        /// <summary>
        /// 旋轉鈕的案件處理
        /// </summary>
        private void OnSpinBtnClick()
        {
            // The click's effect depends on the spin mode. Only the Spin mode starts anything; the
            // other modes just log.
            SceneGlobal.Instance.PlaySound("game_click");

            switch (this.SpinBtnMode)
            {
                case SpinBtnModeType.Spin:
                {
                    // 更新按鈕狀態
                    SpinBtnMode = SpinBtnModeType.PressSpin;
                    // All controls are locked at once, before the request is sent, so bet changes
                    // cannot slip in during the round trip.
                    SetSpinButton(this.SpinBtnMode);

                    // 更新按鈕狀態
                    BetBtnMode = BetBtnModeType.PressBet;
                    SetBetButton(BetBtnMode);

                    // 更新按鈕狀態
                    BetLineBtnMode = BetLineBtnModeType.PressBetLine;
                    SetBetLineButton(BetLineBtnMode);

                    // 更新按鈕狀態
                    for (int i = 0; i < this.StopBtnModes.Count; i++)
                    {
                        StopBtnModes[i] = StopBtnModeType.GrayStop;
                        SetStopButton(i, StopBtnModes[i]);
                    }

                    // 在抵用券的遊玩方式會需要延遲2s等演出第一次轉輪的螢幕搖動之效果結束
                    Action doSpin = () =>
                    {
                        // Rpc
                        if (!_waiting_rpc)
                        {
                            // Sends the current NowBet with the packed line-and-speed parameter,
                            // unless an earlier request is still pending.
                            RpcSender.MachinePlay((uint) NowBet, GetPlaySecondParam());
                            _waiting_rpc = true; // perevent continuously spam
                        }
                        else
                        {
                            Log.Warn("too fast to play.");
                        }
                    };

                    // 要用抵用券且有第一次第1次遞補的延遲否則直接呼叫
                    if (PlayerData.Instance.GetPlatformGameData<Slot2Data>().PlayMode == Slot2Data.PlayModeType.UseTicket)
                    {
                        // In ticket mode, the send is delayed two seconds by the WaitSecondToDo
                        // coroutine.
                        StartCoroutine(WaitSecondToDo(2f, doSpin));
                    }
                    else
                    {
                        doSpin();
                    }

                    break;
                }
                case SpinBtnModeType.PressSpin:
                {
                    // While waiting for the reply, further clicks only log.
                    Log.Debug("Please wait result reply....");
                    break;
                }
                case SpinBtnModeType.Stop:
                {
                    // 更新按鈕狀態
                    SpinBtnMode = SpinBtnModeType.GrayStop;
                    // This case is reachable only if the stored mode is Stop; it would change the
                    // mode to GrayStop.
                    SetSpinButton(this.SpinBtnMode);

                    break;
                }
                case SpinBtnModeType.GrayStop:
                {
                    // While the reels or reward run, clicks only log.
                    Log.Debug("Please wait disk process done....");
                    break;
                }
                default:
                {
                    Log.Warn("No setting[mode({0})]", this.SpinBtnMode);
                    break;
                }
            }
        }

        /// <summary>
        /// 點下加減鈕壓注籌碼的事件處理
        /// </summary>
        private void OnBetBtnClick()
        {
            // 打點
            TracePointer.Instance.AddLog(TracePointDesignTable.PANEL_SLOT2PLAY_BET_MONEY_BTN, this.BetBtnMode.ToString());
            // In Bet mode, the bet option cycles upward and wraps to 1 after MaxBetId: with five
            // options, 3 goes to 4 and 5 goes to 1. NowBet is updated so the next request uses the
            // new bet.
            SceneGlobal.Instance.PlaySound("game_click");

            switch (this.BetBtnMode)
            {
                case BetBtnModeType.Bet:
                {
                    // 執行邏輯
                    this.CurrentBetId = this.CurrentBetId == this.MaxBetId ? 1 : this.CurrentBetId + 1;

                    // 為了讓下次開轉的時候能壓更新過的帳號，故用Now參數記錄之
                    NowBet = CurrentBet;       // 依我們的輸入計算總押注金額

                    // 更新UI顯示用數字(不被影響到的數字，開了才改用Now版本的參數)
                    SetBet(this.NowBet);
                    // Shows NowBet times NowBetLine, for example 20 × 8 = 160.
                    SetBetMoney(this.NowBetMoney);
                    break;
                }
                case BetBtnModeType.PressBet:
                {
                    // Locked during a spin.
                    Log.Debug("Can't choose bet when playing...");
                    break;
                }
                default:
                    Log.Warn("No setting[mode({0})]", this.BetBtnMode);
                    break;
            }
        }

        /// <summary>
        /// 點下加減鈕壓線數的事件處理
        /// </summary>
        private void OnBetLineBtnClick()
        {
            // 打點
            TracePointer.Instance.AddLog(TracePointDesignTable.PANEL_SLOT2PLAY_BET_LINE_BTN,
                this.BetLineBtnMode.ToString());
            // Cycles the line option, wrapping to 1 only when the id equals MaxBetLineId.
            // Otherwise it advances, and the setter caps it at the option count. NowBetLine then
            // follows the new selection.
            SceneGlobal.Instance.PlaySound("game_click");

            switch (this.BetLineBtnMode)
            {
                case BetLineBtnModeType.BetLine:
                {
                    // 執行邏輯
                    this.CurrentBetLineId = this.CurrentBetLineId == this.MaxBetLineId
                                                ? 1
                                                : this.CurrentBetLineId + 1;

                    // 為了讓下次開轉的時候能壓更新過的帳號，故用Now參數記錄之
                    NowBetLine = CurrentBetLine;

                    // 更新UI顯示用數字(不被影響到的數字，開了才改用Now版本的參數)
                    SetBetLine(this.NowBetLine);
                    // The total label uses NowBetMoney, so it reflects both the bet and the line
                    // count now stored.
                    SetBetMoney(this.NowBetMoney);
                    break;
                }
                case BetLineBtnModeType.PressBetLine:
                {
                    Log.Debug("Can't choose bet line when playing...");
                    break;
                }
                default:
                    Log.Warn("No setting[mode({0})]", this.BetLineBtnMode);
                    break;
            }
        }

        /// <summary>
        /// 點下切換自動遊玩的事件處理
        /// </summary>
        private void OnAutoBtnClick()
        {
            // 打點
            TracePointer.Instance.AddLog(TracePointDesignTable.PANEL_SLOT2PLAY_AUTO_BTN,
                this.AutoBtnMode.ToString());
            // Both the Auto and the CancelAuto mode open the Lua auto-spin panel. When that panel
            // hides, OnLuaAutoSpinPanelHide decides whether auto play starts or stops.
            SceneGlobal.Instance.PlaySound("game_click");

            switch (this.AutoBtnMode)
            {
                case AutoBtnModeType.Auto:
                {
                    // 轉輪表演中不可進行以下項目之UI轉換
                    if (SpinBtnMode != SpinBtnModeType.Spin)
                    {
                        // Auto play cannot be started while a spin or its reward is in progress.
                        Log.Debug("Please wait disk process done....");
                        return;
                    }

                    if (PlayerData.Instance.GetPlatformGameData<Slot2Data>().PlayMode ==
                        Slot2Data.PlayModeType.UseTicket)
                    {
                        // Auto play cannot be started during a ticket run.
                        Log.Debug("Please wait use ticket process done....");
                        return;
                    }

                    // OnLuaAutoSpinPanelHide is passed as the hide callback, so choosing a count
                    // and closing the panel starts the run.
                    CallLuaAutoSpinPanelShow(OnLuaAutoSpinPanelHide);
                    break;
                }
                case AutoBtnModeType.CancelAuto:
                {
                    // Opening the panel during a run lets the count be changed or cleared; the
                    // hide callback then applies the result.
                    CallLuaAutoSpinPanelShow(OnLuaAutoSpinPanelHide);
                    break;
                }
                case AutoBtnModeType.PressAuto:
                {
                    break;
                }
                default:
                {
                    Log.Warn("No setting[mode({0})]", this.AutoBtnMode);
                    break;
                }
            }
        }

        /// <summary>
        /// 點下切換轉圈速度的事件處理
        /// </summary>
        private void OnSpeedBtnClick()
        {
            // 打點
            TracePointer.Instance.AddLog(TracePointDesignTable.PANEL_SLOT2PLAY_SPEED_BTN,
                this.SpeedBtnMode.ToString());
            // Toggles between normal speed and quick spin. The new mode takes effect at the next
            // StartAllDiskScroll and in the next request parameter.
            SceneGlobal.Instance.PlaySound("game_click");

            switch (this.SpeedBtnMode)
            {
                case SpeedBtnModeType.Speed:
                {
                    // 更新按鈕狀態
                    SpeedBtnMode = SpeedBtnModeType.CancelSpeed;
                    SetSpeedButton(this.SpeedBtnMode);

                    break;
                }
                case SpeedBtnModeType.CancelSpeed:
                {
                    // 更新按鈕狀態
                    SpeedBtnMode = SpeedBtnModeType.Speed;
                    SetSpeedButton(this.SpeedBtnMode);

                    break;
                }
                default:
                {
                    Log.Warn("No setting[mode({0})]", this.SpeedBtnMode);
                    break;
                }
            }
        }

        /// <summary>
        /// 點下返回大廳的離開按鈕的事件處理
        /// </summary>
        private void OnBackBtnClick()
        {
            // 打點
            TracePointer.Instance.AddLog(TracePointDesignTable.PANEL_SLOT2PLAY_BACK_BTN);
            // Leaving is allowed only when idle and outside a ticket run. The request is sent with
            // the machine id being played.
            SceneGlobal.Instance.PlaySound("game_click");

            // 轉輪表演中不可進行以下項目之UI轉換
            if (this.SpinBtnMode != SpinBtnModeType.Spin)
            {
                Log.Debug("Please wait disk process done....");
                return;
            }

            if (PlayerData.Instance.GetPlatformGameData<Slot2Data>().PlayMode == Slot2Data.PlayModeType.UseTicket)
            {
                Log.Debug("Please wait use ticket process done....");
                return;
            }

            int machineId = PlayerData.Instance.GetPlatformGameData<Slot2Data>().PlayingMachineID;
            // Only the request is sent here; the panel itself stays open.
            RpcSender.MachineSingleMachineData(machineId);
        }

        /// <summary>
        /// 點下顯示儲值界面的事件處理
        /// </summary>
        private void OnPaymentBtnClick()
        {
            // 打點
            TracePointer.Instance.AddLog(TracePointDesignTable.PANEL_SLOT2PLAY_PAYMENT_BTN);
            // Logs two trace points and opens the deposit flow.
            SceneGlobal.Instance.PlaySound("game_click");

            // 打點
            TracePointer.Instance.AddLog(TracePointDesignTable.PANEL_SLOT2PLAY_SHOW_DEPOSIT);

            // 顯示金流儲值畫面
            DepositManager.Instance.RequestDeposit();
        }

        /// <summary>
        /// 點下賠率表按鈕的事件處理
        /// </summary>
        private void OnBetTableBtnClick()
        {
            // 打點
            TracePointer.Instance.AddLog(TracePointDesignTable.PANEL_SLOT2PLAY_BET_TABLE_BTN);
            SceneGlobal.Instance.PlaySound("game_click");

            // The pay table opens only if the current scene has that sub-scene; otherwise a
            // warning names both.
            if (SceneManager.Instance.CurScene.GetSubScene("slot2paytable") != null)
            {
                SceneManager.Instance.CurScene.CheckQueueAndSwitchSubScene("slot2paytable", false);
            }
            else
            {
                Log.Warn("CurScene({0}) doesn't have subscene({1})", SceneManager.Instance.CurScene.SceneName,
                    "slot2paytable");
            }
        }

        /// <summary>
        /// 點下獎勵資訊按鈕
        /// </summary>
        private void OnBtnAwardInfoClick()
        {
            // 打點
            TracePointer.Instance.AddLog(TracePointDesignTable.PANEL_SLOT2PLAY_AWARDINFO_BTN);
            SceneGlobal.Instance.PlaySound("game_click");

            // Opens the award-record sub-scene without checking that it exists.
            SceneManager.Instance.CurScene.CheckQueueAndSwitchSubScene("slot2awardrecord", false);
        }

        /// <summary>
        /// 點下停輪按鈕
        /// </summary>
        private void OnBtnStopClick(GameObject go)
        {
            // 找出按鈕為第幾顆
            int idx = -1;
            // Finds which stop button sent the click by matching its game object; index -1 means
            // no match.
            for (int i = 0; i < _stopBtns.Count; i++)
            {
                if (_stopBtns[i].gameObject == go)
                {
                    idx = i;
                    break;
                }
            }

            // 沒找到
            if (idx < 0)
            {
                Log.Warn("btn is not exist.[idx({0})]", idx);
                return;
            }

            SceneGlobal.Instance.PlaySound("game_click");

            // 停輪僅能在等待停輪狀態，及SpinBtnModeType.Stop的情況可使用
            if (this.SpinBtnMode != SpinBtnModeType.Stop)
            {
                // Stop clicks are ignored unless the stored spin mode is Stop.
                Log.Debug("can not use stop btn when no spin.");
                return;
            }

            // For a reel in Stop mode the click passes with no action, while the pressed and gray
            // modes only log.
            switch (this.StopBtnModes[idx])
            {
                case StopBtnModeType.Stop:
                {
                    break;
                }
                case StopBtnModeType.PressStop:
                {
                    Log.Debug("stop btn is used, please wait....");
                    break;
                }
                case StopBtnModeType.GrayStop:
                {
                    Log.Debug("Please wait result reply....");
                    break;
                }
                default:
                {
                    Log.Warn("No setting[mode({0})]", this.StopBtnModes[idx]);
                    break;
                }
            }
        }

        /// <summary>
        /// 點下Jp1按鈕
        /// </summary>
        private void OnBtnJp1Click(GameObject go)
        {
            // 打點
            TracePointer.Instance.AddLog(TracePointDesignTable.PANEL_SLOT2PLAY_JP1_BTN);
            SceneGlobal.Instance.PlaySound("game_click");

            List<PopupBtnData> listBtn = new List<PopupBtnData>();
            // Shows a one-button message box whose text comes from DefString id 3501.
            listBtn.Add(new PopupBtnData(DefString.Confirm));

            QueryData query = new QueryData();
            query.SetBtn(listBtn);
            query.SetContent(DefString.GetString(3501));
            SceneGlobal.Instance.PopupWndMgr.MsgBox.Show(query);
        }

        /// <summary>
        /// 點下Jp2按鈕
        /// </summary>
        private void OnBtnJp2Click(GameObject go)
        {
            // 打點
            TracePointer.Instance.AddLog(TracePointDesignTable.PANEL_SLOT2PLAY_JP2_BTN);
            // The Jp2 label click works like the Jp1 one, with text id 3502.
            SceneGlobal.Instance.PlaySound("game_click");

            List<PopupBtnData> listBtn = new List<PopupBtnData>();
            listBtn.Add(new PopupBtnData(DefString.Confirm));

            QueryData query = new QueryData();
            query.SetBtn(listBtn);
            query.SetContent(DefString.GetString(3502));
            SceneGlobal.Instance.PopupWndMgr.MsgBox.Show(query);
        }

        #endregion

        /// <summary>
        /// 取得3m16的特殊參數值來控制2nd Spin之更換按鈕
        /// </summary>
        private uint GetPlaySecondParam()
        {
            // 轉速
            int speed = (this.SpeedBtnMode == SpeedBtnModeType.Speed) ? 0 : 1;

            // 線數做十倍
            int line = this.NowBetLine * 10;

            // 合併參數
            int param = line + speed;

            // Packs the line count into the tens and the speed flag into the units: 8 lines in
            // CancelSpeed mode give 81, and 5 lines at normal speed give 50.
            return Convert.ToUInt32(param);
        }

        /// <summary>
        /// 檢查是否要顯示下一個累積押注資訊
        /// </summary>
        private void CheckShowNextBetOpenInfo()
        {
            // Shows the next-bet hint when there is one, and when the show tween ends it restarts
            // the HideBetInfo timer. With no hint, the info is hidden at once.
            string str = GetNextBetOpenInfo();
            if (!string.IsNullOrEmpty(str))
            {
                SetBetInfo(true, str, () =>
                {
                    // Any pending hide is cancelled, so the ShowBetInfoSecond timer always counts
                    // from the latest show.
                    if (IsInvoking("HideBetInfo"))
                    {
                        CancelInvoke("HideBetInfo");
                    }
                    Invoke("HideBetInfo", ShowBetInfoSecond);
                });
            }
            else
            {
                SetBetInfo(false, string.Empty, null, true);
            }
        }

        /// <summary>
        /// 檢查是否顯示提示抵用券資訊
        /// </summary>
        private void CheckShowTicketInfo()
        {
            string str = GetUseTicketMsg();
            if (!string.IsNullOrEmpty(str))
            {
                // No finish callback is passed, so the ticket message stays up until another
                // SetBetInfo call replaces it.
                SetBetInfo(true, str);
            }
            else
            {
                SetBetInfo(false, string.Empty, null, true);
            }
        }

        /// <summary>
        /// 自動隱藏下注資訊
        /// </summary>
        private void HideBetInfo()
        {
            // Cancels any remaining scheduled call before playing the hide tween, so a manual and
            // a timed hide do not both fire.
            if (IsInvoking("HideBetInfo"))
            {
                CancelInvoke("HideBetInfo");
            }
            SetBetInfo(false, string.Empty);
        }

        /// <summary>
        /// 取得下一個累積押注資訊
        /// </summary>
        private string GetNextBetOpenInfo()
        {
            // 取得目前押注金額列表
            List<int> allBetTypeInt = PlayerData.Instance.GetPlatformGameData<Slot2Data>().AllBetType;
            // Looks NowBet up in AllBetType rather than BetType. A bet missing from that list, or
            // the last one in it, gives null.
            int idx = allBetTypeInt.IndexOf(NowBet);

            // 沒找到
            if (idx < 0)
            {
                return null;
            }

            int maxId = allBetTypeInt.Count - 1;
            // 已達到最大值
            if (idx == maxId)
            {
                return null;
            }

            // 計算下一個值與百分比
            int nextId = idx + 1;
            int nextBet = allBetTypeInt[nextId];
            // 5% of the next bet: a next bet of 200 gives 10, and 10 gives 0.5, which the "#.#"
            // format prints as ".5".
            float nextProgressive = nextBet * 500f / 10000f;
            // The next bet times the current line count: 200 on 8 lines gives 1600.
            long totalBet = nextBet * NowBetLine;
            // Format slot 0 receives the percentage text and slot 1 the total bet.
            string msg = string.Format(Game.Common.DefString.GetString(3505), nextProgressive.ToString("#.#"), totalBet);

            return msg;
        }

        /// <summary>
        /// 取得是否顯示抵用券相關訊息
        /// </summary>
        private string GetUseTicketMsg()
        {
            Slot2Data.TicketData ticket = PlayerData.Instance.GetPlatformGameData<Slot2Data>().Ticket;
            // Reads the ticket without a null check. More than one spin left uses one message with
            // the count, and exactly one spin uses another.
            if (ticket.SpinTimes > 1)
            {
                return string.Format(Game.Common.DefString.GetString(3070), ticket.ItemDetail.Name, ticket.SpinTimes);
            }
            else if (ticket.SpinTimes == 1)
            {
                return string.Format(Game.Common.DefString.GetString(3071), ticket.ItemDetail.Name);
            }

            // Zero spins give an empty string, and CheckShowTicketInfo then force-hides the info.
            return string.Empty;
        }

        /// <summary>
        /// 轉動按鈕時錢不夠顯示的彈窗
        /// </summary>
        private void SpinButNoEnoughMoney()
        {
            List<PopupBtnData> listBtn = new List<PopupBtnData>();
            // The first button opens the deposit flow and logs a trace point; the second button
            // only cancels.
            listBtn.Add(new PopupBtnData(DefString.GetString(308), () =>
            {
                // 打點
                TracePointer.Instance.AddLog(TracePointDesignTable.PANEL_SLOT2PLAY_SHOW_DEPOSIT_WHEN_NOT_ENOUGH_MONEY);

                // 顯示金流儲值畫面
                DepositManager.Instance.RequestDeposit();
            }));
            listBtn.Add(new PopupBtnData(DefString.Cancel));

            QueryData query = new QueryData();
            query.SetBtn(listBtn);
            query.SetContent(DefString.GetString(3064));
            // The popup is shown with log id 3064, the same id as its text.
            SceneGlobal.Instance.PopupWndMgr.MsgBox.ShowWithLogId(3064, query);
        }

        /// <summary>
        /// 伺服器回應錯誤訊息
        /// </summary>
        private void ShowError()
        {
            List<PopupBtnData> listBtn = new List<PopupBtnData>();
            listBtn.Add(new PopupBtnData(DefString.Confirm));

            QueryData query = new QueryData();
            query.SetBtn(listBtn);
            query.SetContent(DefString.GetString(3055));
            // The popup is shown with log id 3055, the same id as its text.
            SceneGlobal.Instance.PopupWndMgr.MsgBox.ShowWithLogId(3055, query);
        }

        /// <summary>
        /// 關閉評價
        /// </summary>
        private void CloseEvaluation()
        {
            // Closes whatever sub-scene is current in the parent scene.
            SceneParent.CloseCurSubScene();
        }

        /// <summary>
        /// 用來讓動畫慢一拍播放，進行表演上的過場
        /// </summary>
        IEnumerator WaitSecondToDo(float second, Action action)
        {
            // Waits the given number of seconds in scaled game time, then runs the action.
            yield return new WaitForSeconds(second);
            action();
        }

        #region 自動旋轉相關處理

        /// <summary>
        /// 自動旋轉次數面板lua
        /// </summary>
        private void CallLuaAutoSpinPanelInit(GameObject panel)
        {
            // Sets up the Lua auto-spin panel, which from then on holds the auto count.
            HLUA.CallMethod("ZENROTOR/panel/ui_component/UiSlot2AutoSpin.lua", "UiSlot2AutoSpin", "init", (object)panel);
        }

        /// <summary>
        /// 控制自動旋轉次數及遊玩結果更新面板
        /// </summary>
        private void CallLuaAutoSpinPanelRefreshAutoSpinCount(int count, int reward_case, int win_rate)
        {
            // Reward handlers pass -1 with the reward case and win rate, while the
            // CurrentAutoPlayTimes setter passes the new count with two zeros.
            HLUA.CallMethod("ZENROTOR/panel/ui_component/UiSlot2AutoSpin.lua", "UiSlot2AutoSpin",
                "refresh_auto_spin_count", count, reward_case, win_rate);
        }

        /// <summary>
        /// 控制自動旋轉次數面板顯示
        /// </summary>
        private void CallLuaAutoSpinPanelShow(Action on_hide)
        {
            // on_hide is called by Lua when the panel closes.
            HLUA.CallMethod("ZENROTOR/panel/ui_component/UiSlot2AutoSpin.lua", "UiSlot2AutoSpin", "show", on_hide);
        }

        /// <summary>
        /// 控制自動旋轉次數面板隱藏
        /// </summary>
        private void CallLuaAutoSpinPanelHide()
        {
            HLUA.CallMethod("ZENROTOR/panel/ui_component/UiSlot2AutoSpin.lua", "UiSlot2AutoSpin", "hide");
        }

        /// <summary>
        /// 取得自動旋轉次數面板要自動旋轉的次數
        /// </summary>
        private int CallLuaAutoSpinPanelGetAutoSpinCount()
        {
            object[] ret = HLUA.CallMethod("ZENROTOR/panel/ui_component/UiSlot2AutoSpin.lua", "UiSlot2AutoSpin", "get_auto_spin_count");
            // Lua numbers come back as doubles. Convert.ToInt32 rounds to the nearest integer,
            // with halves going to the even one, so 3.0 gives 3.
            double count = GlobalFunc.AryObjtoT<double>(ret, 0);      // Double to Int32 try below
            return Convert.ToInt32(count);
        }

        /// <summary>
        /// 檢查是否為特殊停止，若為特殊停止，則不能自動關閉(在獎勵表演中)
        /// </summary>
        /// <returns></returns>
        private bool CallLuaAutoSpinPanelIsSpecialStop()
        {
            object[] ret = HLUA.CallMethod("ZENROTOR/panel/ui_component/UiSlot2AutoSpin.lua", "UiSlot2AutoSpin", "is_special_stop");
            // Reads the first Lua return value as a bool. A true result keeps the award effects
            // from auto-closing.
            bool isSpecialStop = GlobalFunc.AryObjtoT<bool>(ret, 0);
            return isSpecialStop;
        }

        /// <summary>
        /// 自動旋轉次數面板隱藏後, 所需要進行的回呼
        /// </summary>
        private void OnLuaAutoSpinPanelHide()
        {
            // A count of 0 resets the button to Auto. A non-zero count starts a run only when one
            // is not already active, so reopening the panel mid-run does not send a second
            // request.
            if (CurrentAutoPlayTimes == 0)
            {
                AutoBtnMode = AutoBtnModeType.Auto;
                SetAutoButton(AutoBtnMode);
                SetAutoPlayTimes(CurrentAutoPlayTimes);
            }
            else
            {
                // 只有當次數只有剛從自動次數畫面被取消(同時也不是被自動視窗強制取消中)才做反應
                if (AutoBtnMode != AutoBtnModeType.CancelAuto)
                {
                    // Switching to CancelAuto before DoNextSpin is required, because OnRplySpin
                    // decrements the count only in CancelAuto mode.
                    AutoBtnMode = AutoBtnModeType.CancelAuto;
                    SetAutoButton(AutoBtnMode);
                    SetAutoPlayTimes(CurrentAutoPlayTimes);

                    // 如果還有次數，則繼續自動玩
                    DoNextSpin();
                }
            }
        }
        #endregion
    }
}
