/*
 * Fills a race information panel from a RaceData: the rule text, the jackpot and bonus amounts,
 * the player's rank drawn as digit sprites with a rise, fair or decline marker, the button states,
 * and a label that counts down once per second. SetRaceInfo is the entry point; it first decides
 * whether to stop or restart the countdown, then runs SetScoreCalculate, SetAmount, SetRaceRank
 * and SetBtnState in that order. The countdown shares the _countdown field and is driven by
 * Unity's InvokeRepeating on the method name "Countdown". OnEnable clears the dynamic labels, and
 * Start sets the static texts and wires both buttons to BtnOnClick. The countdown, its label and
 * the click handler read the current race through PlayerData's RaceId rather than the RaceData
 * passed to SetRaceInfo.
 */
using System;
using System.Collections.Generic;
using Game.Common;
using Game.Core.Common;
using Game.Core.Scene;
using Game.Core.Util;
using Game.Form.Table;
using Game.Project;
using Game.Project.Data;
using Game.Project.Mj;
using Game.Project.Player;
using UnityEngine;

namespace Game.Gui.Component
{
    /// <summary>
    /// Every serialized field is assigned in the inspector and dereferenced without null checks.
    /// </summary>
    public class UiRaceInfo : MonoBehaviour
    {
        [SerializeField]
        private UIButton _viewRewardBtn;

        [SerializeField]
        private UILabel _viewRewardText;

        [SerializeField]
        private UIButton _playBtn;

        [SerializeField]
        private UILabel _playText;

        [SerializeField]
        private UILabel _title;

        [SerializeField]
        private UILabel _scoreCalculate;

        [SerializeField]
        private UILabel _scoreCalculateInfo;

        [SerializeField]
        private UILabel _jackpotTitle;

        [SerializeField]
        private UILabel _money;

        [SerializeField]
        private UILabel _bonusTitle;

        [SerializeField]
        private UILabel _bonusMoney;

        [SerializeField]
        private UILabel _timerText;

        /// <summary>
        /// Placeholder shown instead of the rank digits when there is no data, the race has not
        /// started, or the rank is 0.
        /// </summary>
        [SerializeField]
        private GameObject _oriRank;

        [SerializeField]
        private GameObject _rank;

        /// <summary>
        /// _number0 always holds the last (ones) digit, and each longer name holds the next digit
        /// to the left, as the SetNum methods fill them from the end of the string.
        /// </summary>
        [SerializeField]
        private UISprite _number0;

        [SerializeField]
        private UISprite _number00;

        [SerializeField]
        private UISprite _number000;

        [SerializeField]
        private UISprite _number0000;

        [SerializeField]
        private UISprite _number00000;

        /// <summary>
        /// Its sprite is switched among "rise", "fair" and "decline" by SetRankChange.
        /// </summary>
        [SerializeField]
        private UISprite _rankChange;

        /// <summary>
        /// Overlay that SetBtnState shows while the race has not started and hides once it has; the
        /// null-data path leaves it unchanged.
        /// </summary>
        [SerializeField]
        private UISprite _notStartRace;

        /// <summary>
        /// BtnOnClick calls this without a null check whenever the view-reward button is clicked
        /// while a current race exists, so SetBtnCb must be called before then.
        /// </summary>
        private Action _btnCb;

        /// <summary>
        /// Seconds left, lowered by one on each Countdown tick and reset to 0 by StopCountdown.
        /// </summary>
        private int _countdown;

		// Use this for initialization
		private void Start()
        {
            // Unity runs OnEnable before Start, so the SetInitInfo call inside SetInfo repeats
            // clearing that has already happened; the new part is the static localized titles.
            SetInfo();
            // Both buttons share one handler, which tells them apart by comparing the clicked
            // GameObject; onClick is assigned rather than added, so repeated wiring replaces the
            // handler instead of stacking it.
            NGUITools.AddMissingComponent<UJUIEventListener>(_viewRewardBtn.gameObject).onClick = BtnOnClick;
            NGUITools.AddMissingComponent<UJUIEventListener>(_playBtn.gameObject).onClick = BtnOnClick;
        }

        private void OnEnable()
        {
            SetInitInfo();
        }

        private void OnDisable()
        {
            // Cancels the repeating tick while hidden; it starts again only when SetRaceInfo is
            // called with a race that has not yet ended.
            StopCountdown();
        }

        /// <summary>
        /// With null data the timer stops and every section shows its empty or placeholder state;
        /// with an ended race the timer shows string 1037, which SetScoreCalculate does not
        /// overwrite for non-null data.
        /// </summary>
        public void SetRaceInfo(RaceData data)
        {
            // check is end
            if (data == null)
            {
                StopCountdown();
            }
            else if (GameTime.instance.GetAdjustTime() >= (long)data.EndTime)
            {
                StopCountdown();
                _timerText.text = DefString.GetString(1037);
            }
            else
            {
                InitCalculateCountdown();
            }
            SetScoreCalculate(data);
            SetAmount(data);
            SetRaceRank(data);
            SetBtnState(data);
        }

        public void SetBtnCb(Action btncb)
        {
            _btnCb = btncb;
        }

        #region private method

        private void SetInfo()
        {
            _title.text = DefString.GetString(1010);
            _scoreCalculate.text = DefString.GetString(1011);
            _jackpotTitle.text = DefString.GetString(1012);
            _viewRewardText.text = DefString.GetString(1013);
            _playText.text = DefString.GetString(1014);
            _bonusTitle.text = DefString.GetString(1015);
            SetInitInfo();
        }

        /// <summary>
        /// Clears only the dynamic text and hides the rank elements; button states and the
        /// not-started overlay are left unchanged.
        /// </summary>
        private void SetInitInfo()
        {
            _scoreCalculateInfo.text = string.Empty;
            _timerText.text = string.Empty;
            _money.text = string.Empty;
            _bonusMoney.text = string.Empty;
            _oriRank.SetActive(false);
            _rank.SetActive(false);
            _rankChange.gameObject.SetActive(false);
        }

        private void SetScoreCalculate(RaceData data)
        {
            // Clearing the timer text here blanks the countdown label as well as the rule text
            // when there is no race.
            if (data == null)
            {
                _scoreCalculateInfo.text = string.Empty;
                _timerText.text = string.Empty;
                return;
            }

            _scoreCalculateInfo.text = data.RaceSimpleRule;
        }

        /// <summary>
        /// The rank is shown only when the adjusted time has reached StartTime and the player's
        /// rank is nonzero, a rank of 0 being treated as no rank; otherwise the placeholder is
        /// shown.
        /// </summary>
        private void SetRaceRank(RaceData data)
        {
            if (data == null)
            {
                _oriRank.SetActive(true);
                _rank.SetActive(false);
                _rankChange.gameObject.SetActive(false);
                return;
            }

            uint rank = SingletonBase<PlayerData>.Instance.Race.GetRank(data.Id);
            if (GameTime.instance.GetAdjustTime() < (long)data.StartTime || rank == 0)
            {
                _oriRank.SetActive(true);
                _rank.SetActive(false);
                _rankChange.gameObject.SetActive(false);
            }
            else
            {
                SetRaceRank(rank);
                SetRankChange(data);

                _oriRank.SetActive(false);
                _rank.SetActive(true);
                _rankChange.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Picks a layout by digit count; a rank with six or more digits matches no case, so
        /// InitNumber leaves every digit hidden and the default positions in place.
        /// </summary>
        private void SetRaceRank(uint rank)
        {
            InitNumber();
            string rankStr = rank.ToString();
            switch (rankStr.Length)
            {
                case 1:
                    SetNum0(rankStr);
                    break;
                case 2:
                    SetNum00(rankStr);
                    break;
                case 3:
                    SetNum000(rankStr);
                    break;
                case 4:
                    SetNum0000(rankStr);
                    break;
                case 5:
                    SetNum00000(rankStr);
                    break;
            }
        }

        private void InitNumber()
        {
            _number0.gameObject.SetActive(false);
            _number00.gameObject.SetActive(false);
            _number000.gameObject.SetActive(false);
            _number0000.gameObject.SetActive(false);
            _number00000.gameObject.SetActive(false);
            // These defaults match the five-digit layout.
            _rank.transform.localPosition = new Vector3(5, 0, 0);
            _rankChange.transform.localPosition = new Vector3(230, 0, 0);
        }

        /// <summary>
        /// Each extra digit moves the rank node 40 units right (-155, -115, -75, -35, 5) so the
        /// number stays centered, while the change marker moves to 90, 130, 165, then 230.
        /// </summary>
        private void SetNum0(string numberStr)
        {
            _number0.spriteName = NumberName(numberStr);
            _number0.gameObject.SetActive(true);
            _number00.gameObject.SetActive(false);
            _number000.gameObject.SetActive(false);
            _number0000.gameObject.SetActive(false);
            _number00000.gameObject.SetActive(false);
            _rank.transform.localPosition = new Vector3(-155, 0, 0);
            _rankChange.transform.localPosition = new Vector3(90, 0, 0);
        }

        /// <summary>
        /// For rank 42, "42" gives charArray[0] = '4' and charArray[1] = '2', so _number0 gets
        /// "countclock_num2" and _number00 gets "countclock_num4".
        /// </summary>
        private void SetNum00(string numberStr)
        {
            char[] charArray = numberStr.ToCharArray();
            _number0.spriteName = NumberName(charArray[1].ToString());
            _number00.spriteName = NumberName(charArray[0].ToString());
            _number0.gameObject.SetActive(true);
            _number00.gameObject.SetActive(true);
            _number000.gameObject.SetActive(false);
            _number0000.gameObject.SetActive(false);
            _number00000.gameObject.SetActive(false);
            _rank.transform.localPosition = new Vector3(-115, 0, 0);
            _rankChange.transform.localPosition = new Vector3(130, 0, 0);
        }

        private void SetNum000(string numberStr)
        {
            char[] charArray = numberStr.ToCharArray();
            _number0.spriteName = NumberName(charArray[2].ToString());
            _number00.spriteName = NumberName(charArray[1].ToString());
            _number000.spriteName = NumberName(charArray[0].ToString());
            _number0.gameObject.SetActive(true);
            _number00.gameObject.SetActive(true);
            _number000.gameObject.SetActive(true);
            _number0000.gameObject.SetActive(false);
            _number00000.gameObject.SetActive(false);
            _rank.transform.localPosition = new Vector3(-75, 0, 0);
            _rankChange.transform.localPosition = new Vector3(165, 0, 0);
        }

        private void SetNum0000(string numberStr)
        {
            char[] charArray = numberStr.ToCharArray();
            _number0.spriteName = NumberName(charArray[3].ToString());
            _number00.spriteName = NumberName(charArray[2].ToString());
            _number000.spriteName = NumberName(charArray[1].ToString());
            _number0000.spriteName = NumberName(charArray[0].ToString());
            _number0.gameObject.SetActive(true);
            _number00.gameObject.SetActive(true);
            _number000.gameObject.SetActive(true);
            _number0000.gameObject.SetActive(true);
            _number00000.gameObject.SetActive(false);
            _rank.transform.localPosition = new Vector3(-35, 0, 0);
            _rankChange.transform.localPosition = new Vector3(230, 0, 0);
        }

        private void SetNum00000(string numberStr)
        {
            char[] charArray = numberStr.ToCharArray();
            _number0.spriteName = NumberName(charArray[4].ToString());
            _number00.spriteName = NumberName(charArray[3].ToString());
            _number000.spriteName = NumberName(charArray[2].ToString());
            _number0000.spriteName = NumberName(charArray[1].ToString());
            _number00000.spriteName = NumberName(charArray[0].ToString());
            _number0.gameObject.SetActive(true);
            _number00.gameObject.SetActive(true);
            _number000.gameObject.SetActive(true);
            _number0000.gameObject.SetActive(true);
            _number00000.gameObject.SetActive(true);
            _rank.transform.localPosition = new Vector3(5, 0, 0);
            _rankChange.transform.localPosition = new Vector3(230, 0, 0);
        }

        private string NumberName(string nameStr)
        {
            // The sprite name is the fixed prefix followed by the digit text, e.g. "7" becomes
            // "countclock_num7".
            string spriteName = string.Format("countclock_num{0}", nameStr);
            return spriteName;
        }

        /// <summary>
        /// With no data only the bonus is hidden, the jackpot reads "$ 0", and the jackpot label is
        /// moved to y = -40.
        /// </summary>
        private void SetAmount(RaceData data)
        {
            if (data == null)
            {
                _bonusTitle.gameObject.SetActive(false);
                _bonusMoney.gameObject.SetActive(false);
                _money.text = string.Format("$ {0}", 0);
                _money.transform.localPosition = new Vector3(_money.transform.localPosition.x, -40, _money.transform.localPosition.z);
                return;
            }

            // The player's jackpot is shown only once the race has started and the jackpot is
            // nonzero; otherwise "$ 0" is shown.
            if (data.IsStartRace() && SingletonBase<PlayerData>.Instance.Race.GetJackpot(data.Id) != 0)
            {
                // Shows the larger of BaseAmount and the jackpot; with BaseAmount 5000 and a
                // jackpot of 12000 the label reads "$ 12,000", with the group separator taken from
                // the current culture by "N0".
                int amount = data.BaseAmount > (long)SingletonBase<PlayerData>.Instance.Race.GetJackpot(data.Id) ? data.BaseAmount : (int)SingletonBase<PlayerData>.Instance.Race.GetJackpot(data.Id);
                _money.text = string.Format("$ {0}", amount.ToString("N0"));
            }
            else
                _money.text = string.Format("$ {0}", 0);

            // Only the y position changes: -40 places the jackpot alone, and -13 moves it up to
            // make room for the bonus row below.
            if (data.ExtraAmount == 0)
            {
                _bonusTitle.gameObject.SetActive(false);
                _bonusMoney.gameObject.SetActive(false);
                _money.transform.localPosition = new Vector3(_money.transform.localPosition.x, -40, _money.transform.localPosition.z);
            }
            else
            {
                _bonusTitle.gameObject.SetActive(true);
                _bonusMoney.gameObject.SetActive(true);
                _bonusMoney.text = string.Format("$ {0}", data.ExtraAmount.ToString("N0"));
                _money.transform.localPosition = new Vector3(_money.transform.localPosition.x, -13, _money.transform.localPosition.z);
            }
        }

        /// <summary>
        /// Lower rank numbers are better, so a drop in the number counts as a rise; for rank 3 with
        /// a previous rank of 5 the marker is "rise".
        /// </summary>
        private void SetRankChange(RaceData data)
        {
            uint rank = SingletonBase<PlayerData>.Instance.Race.GetRank(data.Id);
            uint preRank = SingletonBase<PlayerData>.Instance.Race.GetPreRank(data.Id);

            // A previous rank of 0 means no earlier rank and is also shown as a rise.
            if (preRank == 0)
            {
                _rankChange.spriteName = "rise";
                _rankChange.width = 68;
                _rankChange.height = 80;
            }
            else if (rank < preRank)
            {
                _rankChange.spriteName = "rise";
                _rankChange.width = 68;
                _rankChange.height = 80;
            }
            else if (rank == preRank)
            {
                // The flat "fair" sprite uses an 82 by 24 size, while the arrow sprites share 68
                // by 80.
                _rankChange.spriteName = "fair";
                _rankChange.width = 82;
                _rankChange.height = 24;
            }
            else if (rank > preRank)
            {
                _rankChange.spriteName = "decline";
                _rankChange.width = 68;
                _rankChange.height = 80;
            }
        }

        /// <summary>
        /// With null data both buttons are disabled; otherwise only the play button is updated,
        /// enabled just while the race has started.
        /// </summary>
        private void SetBtnState(RaceData data)
        {
            if (data == null)
            {
                _viewRewardBtn.enabled = false;
                _viewRewardBtn.SetState(UIButtonColor.State.Disabled, true);
                _playBtn.enabled = false;
                _playBtn.SetState(UIButtonColor.State.Disabled, true);
                return;
            }

            UIButtonColor.State state = data.IsStartRace() ?
                 UIButtonColor.State.Normal : UIButtonColor.State.Disabled;
            _playBtn.enabled = data.IsStartRace();
            _playBtn.SetState(state, true);

            if (data.IsStartRace())
            {
                _notStartRace.gameObject.SetActive(false);
            }
            else
            {
                _notStartRace.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Plays the click sound and logs a trace entry with the current race type, or an empty
        /// string when there is no current race, before acting on the click.
        /// </summary>
        private void BtnOnClick(GameObject obj)
        {
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");
            RaceData raceData = SingletonBase<PlayerData>.Instance.Race.GetRaceData(SingletonBase<PlayerData>.Instance.Race.RaceId);
            if (obj == _viewRewardBtn.gameObject)
            {
                SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_RACE_REWARD_INFO_BTN, raceData != null ? raceData.RaceType.ToString() : string.Empty);
                if (raceData != null)
                    _btnCb();
            }
            else if (obj == _playBtn.gameObject)
            {
                SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_RACE_PLAY_BTN, raceData != null ? raceData.RaceType.ToString() : string.Empty);
                // Play does nothing unless the current race exists and has started; a mahjong race
                // opens the "tableList" sub-scene, a celebrity race signs up for its table, and
                // any other type does nothing.
                if (raceData != null && raceData.IsStartRace())
                {
                    if (raceData.RaceType == (int)Race.RaceType.mahjong)
                    {
                        SingletonBase<SceneManager>.Instance.CurScene.CheckQueueAndSwitchSubScene("tableList", false);
                    }
                    else if (raceData.RaceType == (int)Race.RaceType.celebrity)
                    {
                        SignUpForPicking(raceData.GetRaceTableId());
                    }
                }
            }
        }

        /// <summary>
        /// Looks up the table by index, checks the player's money in the table's coin type against
        /// its sign-up limits, and acts on one of four result codes.
        /// </summary>
        private void SignUpForPicking(int idx)
        {
            TableInfo tableInfo = SingletonBase<PlayerData>.Instance.GetPlatformGameData<MjData>().TableListsData.GetTableInfo((uint)idx);
            uint tableId = tableInfo.id;
            // tableId is unsigned, so this rejects only 0.
            if (tableId <= 0)
            {
                DebugTracer.Error(DebugTracer.KEY_ERROR, "tableId is not correct.");
                return;
            }

            float myProperty = (float)GameFunc.GetMoney((uint)tableInfo.signUpLimitInfo.coin_type);
            int checkLimit = tableInfo.CheckSighUpProperLimit(myProperty);
            if (checkLimit == (int)PLimitCheckType.CHECK_FAIL)
            {
                DebugTracer.Error(DebugTracer.KEY_ERROR, "Check Sigh up limit fail.");
            }
            else if (checkLimit == (int)PLimitCheckType.CAN_SIGN_UP)
            {
                // The join board is shown with the id stored just before it, so the stored value
                // and the board always agree.
                SingletonBase<PlayerData>.Instance.SignUpInfo.LatestSignUpTableId = tableId;
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.JoinBoard.Show(SingletonBase<PlayerData>.Instance.SignUpInfo.LatestSignUpTableId);
            }
            else if (checkLimit == (int)PLimitCheckType.NOT_ENOUGH_PROPERTY)
            {
                float lowerLimit = tableInfo.signUpLimitInfo.lower_property;
                // For a lower limit of 1000 and 250 owned, needProperty is 750, which is formatted
                // into string 1102; the first button logs the table id and opens a deposit, and
                // Cancel passes no action.
                float needProperty = lowerLimit - myProperty;
                string btnMsgStr = string.Format(DefString.GetString(1102), needProperty);
                List<PopupBtnData> btnList = new List<PopupBtnData>();
                btnList.Add(new PopupBtnData(DefString.GetString(1103), () =>
                {
                    SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_TABLELIST_SHOW_DEPOSIT, tableId.ToString());
                    SingletonBase<DepositManager>.Instance.RequestDeposit();
                }));

                btnList.Add(new PopupBtnData(DefString.Cancel, null));
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(1102, btnMsgStr, btnList);
            }
            else if (checkLimit == (int)PLimitCheckType.EXCEEDED_PROPER_LIMIT)
            {
                // The upper limit is formatted into string 1104 and the message box has no button
                // list.
                int upperLimit = tableInfo.signUpLimitInfo.upper_property;
                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(1104, string.Format(DefString.GetString(1104), upperLimit));
            }
        }
        #endregion

        #region
        /// <summary>
        /// Cancelling first keeps InvokeRepeating from stacking, since two active schedules would
        /// tick twice per second.
        /// </summary>
        private void InitCalculateCountdown()
        {
            StopCountdown();
            _countdown = CalculateCountdown();
            // A nonpositive remaining time leaves the countdown stopped, so the label is not
            // updated by it.
            if (_countdown <= 0)
            {
                StopCountdown();
                CalculateCountdown();
                return;
            }
            StartCountdown();
        }

        /// <summary>
        /// Reads the current race through PlayerData's RaceId and converts its SetTime() result to
        /// whole seconds; the current race must exist, or data is null here.
        /// </summary>
        private int CalculateCountdown()
        {
            RaceData data = SingletonBase<PlayerData>.Instance.Race.GetRaceData(SingletonBase<PlayerData>.Instance.Race.RaceId);
            return Convert.ToInt32(data.SetTime());
        }


        /// <summary>
        /// The decrement comes before display, and the first tick fires at once, so a start value
        /// of 10 shows 9 immediately; after 0 is shown, the next tick reaches -1 and stops, leaving
        /// the 0 text on screen.
        /// </summary>
        private void Countdown()
        {
            _countdown -= 1;
            if (_countdown < 0)
            {
                StopCountdown();
                CalculateCountdown();
                return;
            }
            SetLabel(GameTime.instance.SecConvertToTimeString(_countdown, (int)SecondsToTime.FORMAT_TYPE_4));
        }

        private void StopCountdown()
        {
            // CancelInvoke and InvokeRepeating refer to the method by name, so renaming Countdown
            // silently breaks both.
            CancelInvoke("Countdown");
            _countdown = 0;
        }

        private void StartCountdown()
        {
            // No delay, then every second.
            InvokeRepeating("Countdown", 0, 1);
        }

        /// <summary>
        /// The prefix is string 1017 when the adjusted time is in [StartTime, EndTime), and string
        /// 1016 before the start or at or after the end.
        /// </summary>
        public void SetLabel(string value)
        {
            RaceData data = SingletonBase<PlayerData>.Instance.Race.GetRaceData(SingletonBase<PlayerData>.Instance.Race.RaceId);
            string str = string.Empty;
            if (GameTime.instance.GetAdjustTime() >= data.StartTime && GameTime.instance.GetAdjustTime() < data.EndTime)
            {
                str = DefString.GetString(1017);
            }
            else
            {
                str = DefString.GetString(1016);
            }
            _timerText.text = string.Format("{0} {1}", str, value);
        }
        #endregion
    }
}
