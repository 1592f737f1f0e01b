/*
 * Runs a profile screen with tabs for personal info, game statistics and titles, plus the enter
 * and leave animations around it. Every tab change goes through the WndType property: it hides the
 * old tab's grid item, shows the new one and restyles the tab buttons, and does nothing when the
 * value is unchanged. Entering sets the global window type, opens the personal tab, takes over the
 * title bar buttons and plays the forward tween. The left title button plays the leaving tween and
 * closes the current sub-scene once it ends. Each tween locks all input until it finishes.
 * Statistics pages are built from reusable title and value dictionaries keyed by per-section
 * enums, and each title and value pair is pushed into the statistics grid item.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TitanUtil;
using Game.Common;
using Game.Core.Common;
using Game.Core.Gui.Panel;
using Game.Core.Util;
using Game.Gui.Component;
using Game.Project;
using Game.Project.Manager;
using Game.Project.Mj;
using Game.Project.Player;
using Game.Form.Table;

namespace Game.Gui.Panel
{

    /// <summary>
    /// Holds the current tab and references to three grid items, one per visible tab. It fills each
    /// grid item from the PlayerData singleton whenever that tab is shown. Data is re-read on every
    /// show, so the screen reflects the player state at the moment of the switch.
    /// </summary>
    public class PanelProfile : PanelBase
    {

        /// <summary>
        /// Tab identifiers used by WndType, ShowWnd and HideWnd. A new member needs matching cases
        /// in both switches, or it falls through to the warning in the default branch.
        /// </summary>
        public enum ProfileWndType
        {
            /// <summary>
            /// Zero, so it is also the starting value of _wndType before any tab has been chosen.
            /// </summary>
            NONE = 0,
            STATISTISTICS = 1,
            PERSONAL = 2,
            ACHIEVEMENT = 3,
            NAME = 4,
            TITLE = 5,
        }

        /// <summary>
        /// Tween player for both directions: group 0 is used when entering and group 1 when leaving
        /// (see PlayTweener).
        /// </summary>
        [SerializeField] private UIPlayTween _playTween;
        [SerializeField] private UIButton _personalBtn;
        [SerializeField] private UIButton _statisticsBtn;
        [SerializeField] private UIButton _achievementBtn;
        [SerializeField] private UIButton _nameBtn;
        [SerializeField] private UIButton _titleBtn;
        /// <summary>
        /// Marker shown while the player has unseen titles; SetTitleInfo turns it on and opening
        /// the title tab turns it off.
        /// </summary>
        [SerializeField] private UISprite _titleRemind;

        /// <summary>
        /// One grid item per tab. HideWnd and ShowWnd toggle them, and the Show* methods fill them
        /// with data.
        /// </summary>
        [SerializeField] private GridItemPersonalInfo _gridItemPersonalInfo;
        [SerializeField] private GridItemPersonalInfoStatistics _gridItemPersonalInfoStatistics;
        [SerializeField] private GridItemPersonalInfoTitle _gridItemPersonalInfoTitle;

        /// <summary>
        /// Set after the first statistics display, so the default sub-page picked from the scene
        /// name is applied only once per panel instance.
        /// </summary>
        private bool _showStatisticsOnce = false;
        /// <summary>
        /// Backing field for WndType; code that switches tabs should go through the property so
        /// hiding, showing and button styling stay in step.
        /// </summary>
        private ProfileWndType _wndType;
        private ProfileWndType WndType
        {
            get { return _wndType; }
            // Order matters: HideWnd must see the old value before it is replaced, and ShowBtn
            // must run after the new value is stored. Example, PERSONAL to TITLE: the personal
            // grid hides, the title grid shows, the title tab gets "BTN_Paging2" and the others
            // "BTN_Paging1".
            set
            {
                // Setting the same tab again is a no-op, so nothing is hidden or shown and the
                // data on that tab is not refreshed.
                if (value != _wndType)
                {
                    HideWnd(_wndType);
                    _wndType = value;
                    ShowWnd(_wndType);
                    ShowBtn();
                }
            }
        }

        protected override void OnPanelAwake()
        {

        }
        protected override void OnPanelStart()
        {

        }
        protected override void OnPanelEnable()
        {
            
        }
        protected override void OnPanelDisable()
        {
            
        }
        protected override void OnPanelUpdate()
        {
        }
        protected override void OnPanelDestroy()
        {
        }

        protected override void OnSetActive(bool active)
        {
        }

        /// <summary>
        /// The InfoEvent argument is optional and not read, so these refreshers work both as event
        /// handlers and as direct calls. Each one rewrites a single field from current PlayerData.
        /// </summary>
        private void RefreshGold(InfoEvent evt = null)
        {
            _gridItemPersonalInfo.SetBaseInfo(GridItemPersonalInfo.InfoUI.Money, SingletonBase<PlayerData>.Instance.Info.GetMoneyString());
        }
        private void RefreshBonus(InfoEvent evt = null)
        {
            // "F0" formats with zero decimals, so a fractional bonus such as 12.6 shows as "13".
            _gridItemPersonalInfo.SetBaseInfo(GridItemPersonalInfo.InfoUI.Bonus, SingletonBase<PlayerData>.Instance.Info.Bonus.ToString("F0"));
        }
        /// <summary>
        /// Writes the nickname and credit together through SetCredit, separately from the
        /// SetBaseInfo fields. ShowPersonalWnd calls RequestCredit, so this is the path for putting
        /// a credit value on screen.
        /// </summary>
        private void RefreshCredit(InfoEvent evt = null)
        {
            _gridItemPersonalInfo.SetCredit(SingletonBase<PlayerData>.Instance.Info.Nickname, SingletonBase<PlayerData>.Instance.Info.Credit);
        }

        /// <summary>
        /// Both title refreshers only forward to the title grid item; the panel keeps no title
        /// state of its own.
        /// </summary>
        private void RefreshTitle(InfoEvent evt = null)
        {
            _gridItemPersonalInfoTitle.RefreshTitle();
        }
        private void TitleExpired(InfoEvent evt = null)
        {
            _gridItemPersonalInfoTitle.TitleExpired();
        }

        /// <summary>
        /// Raises the UpdateTitle flag on the shared title info, then shows the new-title marker
        /// exactly when PlayerNewTitles has at least one entry. With an empty list, the marker is
        /// hidden.
        /// </summary>
        private void SetTitleInfo()
        {
            SingletonBase<PlayerData>.Instance.TitleInfo.UpdateTitle = true;

            bool newTitle = SingletonBase<PlayerData>.Instance.TitleInfo.PlayerNewTitles.Count > 0;
            _titleRemind.gameObject.SetActive(newTitle);
        }

        /// <summary>
        /// Plays one direction of the panel tween with all input locked, and unlocks when the tween
        /// reports it has finished. An optional finishCb runs on the same finish event.
        /// </summary>
        private void PlayTweener(bool isForward, EventDelegate.Callback finishCb = null)
        {
            // The third argument makes the callback one-shot in NGUI, so it is removed after one
            // finish and does not pile up or run again on later tweens.
            if (finishCb != null)
            {
                EventDelegate.Add(_playTween.onFinished, new EventDelegate(finishCb), true);
            }

            // The lock key differs by direction, "ProfileTween(in)" or "ProfileTween(out)". The
            // closure below captures this same string, so the unlock always matches the lock taken
            // here.
            string lockKeyString = "ProfileTween" + (isForward ? "(in)" : "(out)");
            SingletonBase<LockManager>.Instance.LockAll(lockKeyString);
            EventDelegate.Callback cb = delegate()
            {
                SingletonBase<LockManager>.Instance.UnlockAll(lockKeyString);
            };

            // Registered after finishCb, so on finish the caller's callback sits ahead of the
            // unlock in the onFinished list. Both are one-shot.
            EventDelegate.Add(_playTween.onFinished, cb, true);
            // Direction is chosen by group, not by playing backwards: group 0 for entering, group
            // 1 for leaving, and both are played with Play(true).
            _playTween.tweenGroup = isForward ? 0 : 1;
            _playTween.Play(true);
        }
        /// <summary>
        /// Entry sequence. The global window type is set first, then the personal tab is built
        /// before the tween starts, so its content is already in place as the panel animates in.
        /// </summary>
        private void PlayEnteringTweenAndStart()
        {
            SingletonBase<WndTypeManager>.Instance.NowWndType = WndTypeManager.WndType.Profile;
            // If WndType is already PERSONAL from an earlier visit, the setter returns early and
            // the personal data is not reloaded.
            WndType = ProfileWndType.PERSONAL;
            // Overwrites the shared title bar callbacks, so this must run on every entry to point
            // the title buttons back at this panel.
            SetTitleLink();
            PlayTweener(true);
        }
        /// <summary>
        /// The sub-scene is closed only from the tween's finish callback. The panel stays on screen
        /// and input stays locked under "ProfileTween(out)" until the animation ends.
        /// </summary>
        private void PlayLeavingTweenAndSwitchToLobby()
        {
            PlayTweener(false, delegate()
            {
                SingletonBase<Core.Scene.SceneManager>.Instance.CurScene.CloseCurSubScene();
            });
        }

        /// <summary>
        /// Wires the five tab buttons to their click handlers. AddMissingComponent reuses an
        /// existing listener, and onClick is assigned rather than added to, so calling this again
        /// replaces the handlers instead of stacking them.
        /// </summary>
        private void InitPanel()
        {
            NGUITools.AddMissingComponent<UJUIEventListener>(_personalBtn.gameObject).onClick = PersonalBtnOnClick;
            NGUITools.AddMissingComponent<UJUIEventListener>(_statisticsBtn.gameObject).onClick = StatisticsBtnOnClick;
            NGUITools.AddMissingComponent<UJUIEventListener>(_achievementBtn.gameObject).onClick = AchievementBtnOnClick;
            NGUITools.AddMissingComponent<UJUIEventListener>(_nameBtn.gameObject).onClick = NameBtnOnClick;
            NGUITools.AddMissingComponent<UJUIEventListener>(_titleBtn.gameObject).onClick = TitleBtnOnClick;
        }

        /// <summary>
        /// Restyles the tabs after every change. Only the personal, statistics and title tabs get a
        /// selected or normal sprite.
        /// </summary>
        private void ShowBtn()
        {
            _personalBtn.normalSprite = WndType == ProfileWndType.PERSONAL ? "BTN_Paging2" : "BTN_Paging1";
            _statisticsBtn.normalSprite = WndType == ProfileWndType.STATISTISTICS ? "BTN_Paging2" : "BTN_Paging1";
            _titleBtn.normalSprite = WndType == ProfileWndType.TITLE ? "BTN_Paging2" : "BTN_Paging1";

            // The achievement and name buttons are hidden again on every tab change, whatever the
            // current tab is.
            _achievementBtn.gameObject.SetActive(false);
            _nameBtn.gameObject.SetActive(false);
        }
        /// <summary>
        /// Maps a tab to its show routine. ACHIEVEMENT, NAME and NONE show nothing. Any value
        /// outside the enum, such as a cast integer, only logs a warning.
        /// </summary>
        private void ShowWnd(ProfileWndType wndType)
        {
            switch (wndType)
            {
                case ProfileWndType.PERSONAL:
                    ShowPersonalWnd();
                    break;

                case ProfileWndType.STATISTISTICS:
                    ShowStatisticsWnd();
                    break;

                // Switching to this tab or to NAME hides the previous grid item and shows nothing
                // in its place.
                case ProfileWndType.ACHIEVEMENT:
                    // 成就
                    break;

                case ProfileWndType.NAME:
                    // 改名
                    break;

                case ProfileWndType.TITLE:
                    ShowTitleWnd();
                    break;

                case ProfileWndType.NONE:
                    break;

                // Reached only for integers cast to the enum that match none of its named values.
                default:
                    Log.Warn("Profile Wnd Type is not correct.");
                    break;
            }
        }
        /// <summary>
        /// Mirror of ShowWnd for leaving a tab: each case hides the grid item that ShowWnd
        /// displayed for that tab.
        /// </summary>
        private void HideWnd(ProfileWndType wndType)
        {
            switch (wndType)
            {
                case ProfileWndType.PERSONAL:
                    _gridItemPersonalInfo.Hide();
                    break;

                case ProfileWndType.STATISTISTICS:
                    _gridItemPersonalInfoStatistics.Hide();
                    break;

                case ProfileWndType.ACHIEVEMENT:
                    break;

                case ProfileWndType.NAME:
                    break;

                case ProfileWndType.TITLE:
                    _gridItemPersonalInfoTitle.Hide();
                    break;

                // NONE is the old value on the very first switch, so the personal and statistics
                // grids are hidden before the first real tab is shown.
                case ProfileWndType.NONE:
                    _gridItemPersonalInfo.Hide();
                    _gridItemPersonalInfoStatistics.Hide();
                    break;

                default:
                    Log.Warn("Profile Wnd Type is not correct.");
                    break;
            }
        }
        /// <summary>
        /// Rebuilds the personal tab from PlayerData on every show. It wires its two buttons,
        /// writes the base fields through personal_info, sets the experience bar and portrait, and
        /// asks for credit before making the grid visible.
        /// </summary>
        private void ShowPersonalWnd()
        {
            // The check button inside the personal grid reuses the title tab handler, so pressing
            // it switches to the title tab. Reassigning onClick each time keeps a single handler.
            NGUITools.AddMissingComponent<UJUIEventListener>(_gridItemPersonalInfo.DanCheckBtn.gameObject).onClick = TitleBtnOnClick;
            NGUITools.AddMissingComponent<UJUIEventListener>(_gridItemPersonalInfo.DepositBtn.gameObject).onClick = DepositBtnOnClick;

            // Cleared first because Dictionary.Add throws on a key that is already present.
            // Without this, a second visit to the tab would fail.
            personal_info.Clear();
            personal_info.Add(GridItemPersonalInfo.InfoUI.Nickname, SingletonBase<PlayerData>.Instance.Info.Nickname);
            personal_info.Add(GridItemPersonalInfo.InfoUI.Account, SingletonBase<PlayerData>.Instance.Account.Acc);
            personal_info.Add(GridItemPersonalInfo.InfoUI.Passward, SingletonBase<PlayerData>.Instance.Account.Pwd);
            personal_info.Add(GridItemPersonalInfo.InfoUI.Level, SingletonBase<PlayerData>.Instance.Info.Level.ToString());
            personal_info.Add(GridItemPersonalInfo.InfoUI.Money, SingletonBase<PlayerData>.Instance.Info.GetMoneyString());
            personal_info.Add(GridItemPersonalInfo.InfoUI.Bonus, SingletonBase<PlayerData>.Instance.Info.Bonus.ToString("F0"));

            // Both this loop and RefreshGold or RefreshBonus write through SetBaseInfo with the
            // same keys and formatting, so the money and bonus text match on either path.
            foreach (GridItemPersonalInfo.InfoUI infoUI in personal_info.Keys)
            {
                string value = personal_info[infoUI];
                _gridItemPersonalInfo.SetBaseInfo(infoUI, value);
            }

            // The bar gets the current experience and the threshold for the next level. Any
            // scaling between the two happens inside SetExpSilder.
            _gridItemPersonalInfo.SetExpSilder(SingletonBase<PlayerData>.Instance.Info.Experience, SingletonBase<PlayerData>.Instance.Info.NextExperience);
            GameFunc.SetMMHalfAtlas(_gridItemPersonalInfo.RoleSprite, SingletonBase<PlayerData>.Instance.Role.CharNo, SingletonBase<PlayerData>.Instance.Role.ClothNo);
            // Issued every time the personal tab is shown, before the grid is displayed.
            SingletonBase<PlayerData>.Instance.Info.RequestCredit();
            _gridItemPersonalInfo.Show();
        }
        /// <summary>
        /// All four statistics sections are refilled on each visit, whichever sub-page is visible,
        /// so switching sub-pages inside the grid item needs no further data from here.
        /// </summary>
        private void ShowStatisticsWnd()
        {
            SetMjStatistics();
            SetSlot1Statistics();
            SetSlot2Statistics();
            SetDerbyStatistics();

            // The scene-based default sub-page is applied only on the first visit. Later visits
            // leave StatisticsUI as it was.
            if (!_showStatisticsOnce)
            {
                SetDefaultStatisticsUI();
                _showStatisticsOnce = true;
            }
            _gridItemPersonalInfoStatistics.Show();
        }
        private void ShowAchievementWnd()
        {

        }
        private void ShowNameWnd()
        {

        }
        /// <summary>
        /// Opening the title tab clears the new-title marker before showing the title grid.
        /// </summary>
        private void ShowTitleWnd()
        {
            _titleRemind.gameObject.SetActive(false);
            _gridItemPersonalInfoTitle.Show();
        }
        private void ShowPortraitWnd()
        {

        }

        /// <summary>
        /// The click sound plays before the check, so clicking the already active tab still gives
        /// audio feedback. The return then skips the property assignment.
        /// </summary>
        private void PersonalBtnOnClick(GameObject e)
        {
            SingletonBase<Core.Scene.SceneGlobal>.Instance.PlaySound("game_click");
            if (WndType == ProfileWndType.PERSONAL)
                return;

            WndType = ProfileWndType.PERSONAL;
        }
        private void StatisticsBtnOnClick(GameObject e)
        {
            SingletonBase<Core.Scene.SceneGlobal>.Instance.PlaySound("game_click");
            if (WndType == ProfileWndType.STATISTISTICS)
                return;

            WndType = ProfileWndType.STATISTISTICS;
        }
        private void AchievementBtnOnClick(GameObject e)
        {
            SingletonBase<Core.Scene.SceneGlobal>.Instance.PlaySound("game_click");
            if (WndType == ProfileWndType.ACHIEVEMENT)
                return;

            WndType = ProfileWndType.ACHIEVEMENT;
        }
        private void NameBtnOnClick(GameObject e)
        {
            SingletonBase<Core.Scene.SceneGlobal>.Instance.PlaySound("game_click");
            if (WndType == ProfileWndType.NAME)
                return;

            WndType = ProfileWndType.NAME;
        }
        private void TitleBtnOnClick(GameObject e)
        {
            SingletonBase<Core.Scene.SceneGlobal>.Instance.PlaySound("game_click");
            if (WndType == ProfileWndType.TITLE)
                return;

            WndType = ProfileWndType.TITLE;
        }
        
        /// <summary>
        /// Logs a trace point first, then hands the deposit request to DepositManager. This handler
        /// is wired from ShowPersonalWnd, not from InitPanel.
        /// </summary>
        private void DepositBtnOnClick(GameObject e)
        {
            SingletonBase<Core.Scene.SceneGlobal>.Instance.PlaySound("game_click");

            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_PROFILE_SHOW_DEPOSIT, null);
            SingletonBase<DepositManager>.Instance.RequestDeposit();
        }
        private void ExchangeBonusBtnOnClick(GameObject e)
        {
            SingletonBase<Core.Scene.SceneGlobal>.Instance.PlaySound("game_click");
        }
        private void MemberHelpBtnOnClick(GameObject e)
        {
            SingletonBase<Core.Scene.SceneGlobal>.Instance.PlaySound("game_click");
        }
        private void RankHelpBtnOnClick(GameObject e)
        {
            SingletonBase<Core.Scene.SceneGlobal>.Instance.PlaySound("game_click");
        }

        /// <summary>
        /// Replaces whatever handlers another panel left on the shared title bar. The left button
        /// leaves this screen through the leaving tween.
        /// </summary>
        private void SetTitleLink()
        {
            SingletonBase<Core.Scene.SceneGlobal>.Instance.PanelTitle.leftBtnCb = TitleLeftBtnAction;
            SingletonBase<Core.Scene.SceneGlobal>.Instance.PanelTitle.rightBtnCb = TitleRightBtnAction;
        }

        /// <summary>
        /// Handler for the title bar's left button while this panel owns it.
        /// </summary>
        private void TitleLeftBtnAction()
        {
            PlayLeavingTweenAndSwitchToLobby();
        }

        private void TitleRightBtnAction()
        {

        }

        /// <summary>
        /// Chooses the statistics sub-page that matches the scene the player came from. For
        /// example, "slot2play" selects Slot2, "derbybet" selects Derby, and any name not listed
        /// falls to Mj.
        /// </summary>
        private void SetDefaultStatisticsUI()
        {
            GridItemPersonalInfoStatistics.StatisticsUIType type;
            string sceneName = SingletonBase<Core.Scene.SceneManager>.Instance.CurScene.SceneName;
            // Matching is exact and case-sensitive on SceneName, so a scene with a different
            // spelling or case gets the Mj page.
            switch (sceneName)
            {
                case "slot1lobby":
                case "slot1play":
                    type = GridItemPersonalInfoStatistics.StatisticsUIType.Slot1;
                    break;
                case "slot2lobby":
                case "slot2play":
                    type = GridItemPersonalInfoStatistics.StatisticsUIType.Slot2;
                    break;
                case "derbybet":
                case "derbyplay":
                    type = GridItemPersonalInfoStatistics.StatisticsUIType.Derby;
                    break;
                default:
                    type = GridItemPersonalInfoStatistics.StatisticsUIType.Mj;
                    break;
            }

            _gridItemPersonalInfoStatistics.StatisticsUI = type;
        }
        /// <summary>
        /// Fills the Mj general statistics and the per-hand-type counts. Each section uses a title
        /// dictionary and a value dictionary with the same keys, then sends each pair to the grid
        /// item.
        /// </summary>
        private void SetMjStatistics()
        {
            MjStatisticsData info = SingletonBase<PlayerData>.Instance.Statistics.MjStatistics;

            // All four dictionaries are cleared before refilling, because Add would throw on the
            // keys left over from the previous visit.
            mj_titles.Clear();
            mj_statistics_values.Clear();
            mj_card_titles.Clear();
            mj_card_statistics_values.Clear();

            mj_titles.Add(GridItemPersonalInfoStatistics.MjStatisticsUI.RoundTotal            , DefString.GetString(1301));
            mj_titles.Add(GridItemPersonalInfoStatistics.MjStatisticsUI.WinRoundTotal         , DefString.GetString(1302));
            mj_titles.Add(GridItemPersonalInfoStatistics.MjStatisticsUI.DrawRoundTotal        , DefString.GetString(1303));
            mj_titles.Add(GridItemPersonalInfoStatistics.MjStatisticsUI.LoseRoundTotal        , DefString.GetString(1304));
            mj_titles.Add(GridItemPersonalInfoStatistics.MjStatisticsUI.MaxWinGold            , DefString.GetString(1305));
            mj_titles.Add(GridItemPersonalInfoStatistics.MjStatisticsUI.MaxWinPoint           , DefString.GetString(1306));
            mj_titles.Add(GridItemPersonalInfoStatistics.MjStatisticsUI.SelfPickCount         , DefString.GetString(1307));
            mj_titles.Add(GridItemPersonalInfoStatistics.MjStatisticsUI.SelfPickPercent       , DefString.GetString(1308));
            mj_titles.Add(GridItemPersonalInfoStatistics.MjStatisticsUI.DuckCount             , DefString.GetString(1309));
            mj_titles.Add(GridItemPersonalInfoStatistics.MjStatisticsUI.DuckPercent           , DefString.GetString(1310));
            mj_titles.Add(GridItemPersonalInfoStatistics.MjStatisticsUI.WinCount              , DefString.GetString(1311));
            mj_titles.Add(GridItemPersonalInfoStatistics.MjStatisticsUI.WinPercent            , DefString.GetString(1312));
            
            mj_statistics_values.Add(GridItemPersonalInfoStatistics.MjStatisticsUI.RoundTotal            , info.RoundTotal.ToString());
            mj_statistics_values.Add(GridItemPersonalInfoStatistics.MjStatisticsUI.WinRoundTotal         , info.WinRoundTotal.ToString());
            mj_statistics_values.Add(GridItemPersonalInfoStatistics.MjStatisticsUI.DrawRoundTotal        , info.DrawRoundTotal.ToString());
            mj_statistics_values.Add(GridItemPersonalInfoStatistics.MjStatisticsUI.LoseRoundTotal        , info.LoseRoundTotal.ToString());
            // These two values come from the player's Info, not from MjStatisticsData, unlike the
            // other entries in this section.
            mj_statistics_values.Add(GridItemPersonalInfoStatistics.MjStatisticsUI.MaxWinGold            , SingletonBase<PlayerData>.Instance.Info.MaxWinGold.ToString());
            mj_statistics_values.Add(GridItemPersonalInfoStatistics.MjStatisticsUI.MaxWinPoint           , SingletonBase<PlayerData>.Instance.Info.MaxWinPoint.ToString());
            mj_statistics_values.Add(GridItemPersonalInfoStatistics.MjStatisticsUI.SelfPickCount         , info.SelfPickCount.ToString());
            mj_statistics_values.Add(GridItemPersonalInfoStatistics.MjStatisticsUI.SelfPickPercent       , info.SelfPickPercent.ToString());
            mj_statistics_values.Add(GridItemPersonalInfoStatistics.MjStatisticsUI.DuckCount             , info.DuckCount.ToString());
            mj_statistics_values.Add(GridItemPersonalInfoStatistics.MjStatisticsUI.DuckPercent           , info.DuckPercent.ToString());
            mj_statistics_values.Add(GridItemPersonalInfoStatistics.MjStatisticsUI.WinCount              , info.WinCount.ToString());
            mj_statistics_values.Add(GridItemPersonalInfoStatistics.MjStatisticsUI.WinPercent            , info.WinPercent.ToString());

            // Iterates the title keys and looks up the value by the same key, so the two
            // dictionaries must hold identical key sets. A key in the titles without a value would
            // throw KeyNotFoundException.
            foreach (GridItemPersonalInfoStatistics.MjStatisticsUI statisticsUI in mj_titles.Keys)
            {
                string title = mj_titles[statisticsUI];
                string value = mj_statistics_values[statisticsUI];
                _gridItemPersonalInfoStatistics.SetMjStatistics(statisticsUI, title, value);
            }

            // Hand-type titles come from GetCardTypePointString with a numeric argument per entry.
            // When adding a row, keep each argument paired with its enum member and add a matching
            // value line below.
            Func<uint, string> temp = GameInfoData.GetCardTypePointString;
            mj_card_titles.Add(GridItemPersonalInfoStatistics.MjCardStatisticsUI.ConcealedHand         , temp(2));  
            mj_card_titles.Add(GridItemPersonalInfoStatistics.MjCardStatisticsUI.EarthlyHand           , temp(35)); 
            mj_card_titles.Add(GridItemPersonalInfoStatistics.MjCardStatisticsUI.ThreeConcealedPongs   , temp(31)); 
            mj_card_titles.Add(GridItemPersonalInfoStatistics.MjCardStatisticsUI.HumanWin              , temp(46)); 
            mj_card_titles.Add(GridItemPersonalInfoStatistics.MjCardStatisticsUI.HeavenlyHand          , temp(44)); 
            mj_card_titles.Add(GridItemPersonalInfoStatistics.MjCardStatisticsUI.AllPongs              , temp(32)); 
            mj_card_titles.Add(GridItemPersonalInfoStatistics.MjCardStatisticsUI.BigThreeDragons       , temp(38)); 
            mj_card_titles.Add(GridItemPersonalInfoStatistics.MjCardStatisticsUI.SevneBonusVSBonus     , temp(43)); 
            mj_card_titles.Add(GridItemPersonalInfoStatistics.MjCardStatisticsUI.AllPickups            , temp(29)); 
            mj_card_titles.Add(GridItemPersonalInfoStatistics.MjCardStatisticsUI.SmallThreeDragons     , temp(33)); 
            mj_card_titles.Add(GridItemPersonalInfoStatistics.MjCardStatisticsUI.ExtraTileWin          , temp(17)); 
            mj_card_titles.Add(GridItemPersonalInfoStatistics.MjCardStatisticsUI.EarthlyWin            , temp(47)); 
            mj_card_titles.Add(GridItemPersonalInfoStatistics.MjCardStatisticsUI.FourConcealedPongs    , temp(36)); 
            mj_card_titles.Add(GridItemPersonalInfoStatistics.MjCardStatisticsUI.PureSame              , temp(39)); 
            mj_card_titles.Add(GridItemPersonalInfoStatistics.MjCardStatisticsUI.SmallFourWinds        , temp(41)); 
            mj_card_titles.Add(GridItemPersonalInfoStatistics.MjCardStatisticsUI.EightBonus            , temp(42)); 
            mj_card_titles.Add(GridItemPersonalInfoStatistics.MjCardStatisticsUI.RobKong               , temp(14)); 
            mj_card_titles.Add(GridItemPersonalInfoStatistics.MjCardStatisticsUI.MixOneSuit            , temp(34)); 
            mj_card_titles.Add(GridItemPersonalInfoStatistics.MjCardStatisticsUI.LastDrawnTile         , temp(16)); 
            mj_card_titles.Add(GridItemPersonalInfoStatistics.MjCardStatisticsUI.HeavenlyWin           , temp(48)); 
            mj_card_titles.Add(GridItemPersonalInfoStatistics.MjCardStatisticsUI.FiveConcealedPongs    , temp(37)); 
            mj_card_titles.Add(GridItemPersonalInfoStatistics.MjCardStatisticsUI.PureHonors            , temp(40)); 
            mj_card_titles.Add(GridItemPersonalInfoStatistics.MjCardStatisticsUI.BigFourWinds          , temp(45));

            mj_card_statistics_values.Add(GridItemPersonalInfoStatistics.MjCardStatisticsUI.ConcealedHand         , info.ConcealedHandCount.ToString());         
            mj_card_statistics_values.Add(GridItemPersonalInfoStatistics.MjCardStatisticsUI.EarthlyHand           , info.EarthlyHandCount.ToString());           
            mj_card_statistics_values.Add(GridItemPersonalInfoStatistics.MjCardStatisticsUI.ThreeConcealedPongs   , info.ThreeConcealedPongsCount.ToString());   
            mj_card_statistics_values.Add(GridItemPersonalInfoStatistics.MjCardStatisticsUI.HumanWin              , info.HumanWinCount.ToString());              
            mj_card_statistics_values.Add(GridItemPersonalInfoStatistics.MjCardStatisticsUI.HeavenlyHand          , info.HeavenlyHandCount.ToString());          
            mj_card_statistics_values.Add(GridItemPersonalInfoStatistics.MjCardStatisticsUI.AllPongs              , info.AllPongsCount.ToString());              
            mj_card_statistics_values.Add(GridItemPersonalInfoStatistics.MjCardStatisticsUI.BigThreeDragons       , info.BigThreeDragonsCount.ToString());       
            mj_card_statistics_values.Add(GridItemPersonalInfoStatistics.MjCardStatisticsUI.SevneBonusVSBonus     , info.SevneBonusVSBonusCount.ToString());     
            mj_card_statistics_values.Add(GridItemPersonalInfoStatistics.MjCardStatisticsUI.AllPickups            , info.AllPickupsCount.ToString());            
            mj_card_statistics_values.Add(GridItemPersonalInfoStatistics.MjCardStatisticsUI.SmallThreeDragons     , info.SmallThreeDragonsCount.ToString());     
            mj_card_statistics_values.Add(GridItemPersonalInfoStatistics.MjCardStatisticsUI.ExtraTileWin          , info.ExtraTileWinCount.ToString());          
            mj_card_statistics_values.Add(GridItemPersonalInfoStatistics.MjCardStatisticsUI.EarthlyWin            , info.EarthlyWinCount.ToString());            
            mj_card_statistics_values.Add(GridItemPersonalInfoStatistics.MjCardStatisticsUI.FourConcealedPongs    , info.FourConcealedPongsCount.ToString());    
            mj_card_statistics_values.Add(GridItemPersonalInfoStatistics.MjCardStatisticsUI.PureSame              , info.PureSameCount.ToString());              
            mj_card_statistics_values.Add(GridItemPersonalInfoStatistics.MjCardStatisticsUI.SmallFourWinds        , info.SmallFourWindsCount.ToString());        
            mj_card_statistics_values.Add(GridItemPersonalInfoStatistics.MjCardStatisticsUI.EightBonus            , info.EightBonusCount.ToString());            
            mj_card_statistics_values.Add(GridItemPersonalInfoStatistics.MjCardStatisticsUI.RobKong               , info.RobKongCount.ToString());               
            mj_card_statistics_values.Add(GridItemPersonalInfoStatistics.MjCardStatisticsUI.MixOneSuit            , info.MixOneSuitCount.ToString());            
            mj_card_statistics_values.Add(GridItemPersonalInfoStatistics.MjCardStatisticsUI.LastDrawnTile         , info.LastDrawnTileCount.ToString());         
            mj_card_statistics_values.Add(GridItemPersonalInfoStatistics.MjCardStatisticsUI.HeavenlyWin           , info.HeavenlyWinCount.ToString());           
            mj_card_statistics_values.Add(GridItemPersonalInfoStatistics.MjCardStatisticsUI.FiveConcealedPongs    , info.FiveConcealedPongsCount.ToString());    
            mj_card_statistics_values.Add(GridItemPersonalInfoStatistics.MjCardStatisticsUI.PureHonors            , info.PureHonorsCount.ToString());            
            mj_card_statistics_values.Add(GridItemPersonalInfoStatistics.MjCardStatisticsUI.BigFourWinds          , info.BigFourWindsCount.ToString());

            foreach (GridItemPersonalInfoStatistics.MjCardStatisticsUI cardUI in mj_card_titles.Keys)
            {
                string title = mj_card_titles[cardUI];
                string value = mj_card_statistics_values[cardUI];
                _gridItemPersonalInfoStatistics.SetCardTypeRecord(cardUI, title, value);
            }
        }
        /// <summary>
        /// Same pattern for the first slot section: clear, add nine titles from DefString, add the
        /// nine matching values from Slot1StatisticsData, then push each pair.
        /// </summary>
        private void SetSlot1Statistics()
        {
            Slot1StatisticsData info = SingletonBase<PlayerData>.Instance.Statistics.Slot1Statistics;

            slot1_titles.Clear();
            slot1_statistics_values.Clear();

            slot1_titles.Add(GridItemPersonalInfoStatistics.Slot1StatisticsUI.Spin             , DefString.GetString(1331));
            slot1_titles.Add(GridItemPersonalInfoStatistics.Slot1StatisticsUI.BestGold         , DefString.GetString(1332));
            slot1_titles.Add(GridItemPersonalInfoStatistics.Slot1StatisticsUI.Jp1              , DefString.GetString(1333));
            slot1_titles.Add(GridItemPersonalInfoStatistics.Slot1StatisticsUI.Jp1BestGold      , DefString.GetString(1334));
            slot1_titles.Add(GridItemPersonalInfoStatistics.Slot1StatisticsUI.Jp2              , DefString.GetString(1335));
            slot1_titles.Add(GridItemPersonalInfoStatistics.Slot1StatisticsUI.Jp2BestGold      , DefString.GetString(1336));
            slot1_titles.Add(GridItemPersonalInfoStatistics.Slot1StatisticsUI.Bonus1           , DefString.GetString(1337));
            slot1_titles.Add(GridItemPersonalInfoStatistics.Slot1StatisticsUI.Bonus2           , DefString.GetString(1338));
            slot1_titles.Add(GridItemPersonalInfoStatistics.Slot1StatisticsUI.FreeSpin         , DefString.GetString(1339));

            slot1_statistics_values.Add(GridItemPersonalInfoStatistics.Slot1StatisticsUI.Spin         , info.Spin.ToString());
            slot1_statistics_values.Add(GridItemPersonalInfoStatistics.Slot1StatisticsUI.BestGold     , info.BestGold.ToString());
            slot1_statistics_values.Add(GridItemPersonalInfoStatistics.Slot1StatisticsUI.Jp1          , info.Jp1.ToString());
            slot1_statistics_values.Add(GridItemPersonalInfoStatistics.Slot1StatisticsUI.Jp1BestGold  , info.Jp1BestGold.ToString());
            slot1_statistics_values.Add(GridItemPersonalInfoStatistics.Slot1StatisticsUI.Jp2          , info.Jp2.ToString());
            slot1_statistics_values.Add(GridItemPersonalInfoStatistics.Slot1StatisticsUI.Jp2BestGold  , info.Jp2BestGold.ToString());
            slot1_statistics_values.Add(GridItemPersonalInfoStatistics.Slot1StatisticsUI.Bonus1       , info.Bonus1.ToString());
            slot1_statistics_values.Add(GridItemPersonalInfoStatistics.Slot1StatisticsUI.Bonus2       , info.Bonus2.ToString());
            slot1_statistics_values.Add(GridItemPersonalInfoStatistics.Slot1StatisticsUI.FreeSpin     , info.FreeSpin.ToString());

            // Values are looked up by the title keys, so every Slot1StatisticsUI title needs a
            // value entry.
            foreach (GridItemPersonalInfoStatistics.Slot1StatisticsUI slot1UI in slot1_titles.Keys)
            {
                string title = slot1_titles[slot1UI];
                string value = slot1_statistics_values[slot1UI];
                _gridItemPersonalInfoStatistics.SetSlot1Statistics(slot1UI, title, value);
            }
        }
        /// <summary>
        /// Same pattern for the second slot section, with seventeen title and value pairs taken
        /// from Slot2StatisticsData.
        /// </summary>
        private void SetSlot2Statistics()
        {
            Slot2StatisticsData info = SingletonBase<PlayerData>.Instance.Statistics.Slot2Statistics;

            slot2_titles.Clear();
            slot2_statistics_values.Clear();

            slot2_titles.Add(GridItemPersonalInfoStatistics.Slot2StatisticsUI.Spin             , DefString.GetString(1351));
            slot2_titles.Add(GridItemPersonalInfoStatistics.Slot2StatisticsUI.BestGold         , DefString.GetString(1352));
            slot2_titles.Add(GridItemPersonalInfoStatistics.Slot2StatisticsUI.Jp1              , DefString.GetString(1353));
            slot2_titles.Add(GridItemPersonalInfoStatistics.Slot2StatisticsUI.Jp1BestGold      , DefString.GetString(1354));
            slot2_titles.Add(GridItemPersonalInfoStatistics.Slot2StatisticsUI.Jp2              , DefString.GetString(1355));
            slot2_titles.Add(GridItemPersonalInfoStatistics.Slot2StatisticsUI.Jp2BestGold      , DefString.GetString(1356));
            slot2_titles.Add(GridItemPersonalInfoStatistics.Slot2StatisticsUI.Red7             , DefString.GetString(1357));
            slot2_titles.Add(GridItemPersonalInfoStatistics.Slot2StatisticsUI.Bar3             , DefString.GetString(1358));
            slot2_titles.Add(GridItemPersonalInfoStatistics.Slot2StatisticsUI.Bar2             , DefString.GetString(1359));
            slot2_titles.Add(GridItemPersonalInfoStatistics.Slot2StatisticsUI.Bar1             , DefString.GetString(1360));
            slot2_titles.Add(GridItemPersonalInfoStatistics.Slot2StatisticsUI.AnyBar           , DefString.GetString(1361));
            slot2_titles.Add(GridItemPersonalInfoStatistics.Slot2StatisticsUI.WaterMelon       , DefString.GetString(1362));
            slot2_titles.Add(GridItemPersonalInfoStatistics.Slot2StatisticsUI.Grape            , DefString.GetString(1363));
            slot2_titles.Add(GridItemPersonalInfoStatistics.Slot2StatisticsUI.Mango            , DefString.GetString(1364));
            slot2_titles.Add(GridItemPersonalInfoStatistics.Slot2StatisticsUI.Orange           , DefString.GetString(1365));
            slot2_titles.Add(GridItemPersonalInfoStatistics.Slot2StatisticsUI.Cherry           , DefString.GetString(1366));
            slot2_titles.Add(GridItemPersonalInfoStatistics.Slot2StatisticsUI.Fruit            , DefString.GetString(1367));

            slot2_statistics_values.Add(GridItemPersonalInfoStatistics.Slot2StatisticsUI.Spin         , info.Spin.ToString());
            slot2_statistics_values.Add(GridItemPersonalInfoStatistics.Slot2StatisticsUI.BestGold     , info.BestGold.ToString());
            slot2_statistics_values.Add(GridItemPersonalInfoStatistics.Slot2StatisticsUI.Jp1          , info.Jp1.ToString());
            slot2_statistics_values.Add(GridItemPersonalInfoStatistics.Slot2StatisticsUI.Jp1BestGold  , info.Jp1BestGold.ToString());
            slot2_statistics_values.Add(GridItemPersonalInfoStatistics.Slot2StatisticsUI.Jp2          , info.Jp2.ToString());
            slot2_statistics_values.Add(GridItemPersonalInfoStatistics.Slot2StatisticsUI.Jp2BestGold  , info.Jp2BestGold.ToString());
            slot2_statistics_values.Add(GridItemPersonalInfoStatistics.Slot2StatisticsUI.Red7         , info.Red7.ToString());
            slot2_statistics_values.Add(GridItemPersonalInfoStatistics.Slot2StatisticsUI.Bar3         , info.Bar3.ToString());
            slot2_statistics_values.Add(GridItemPersonalInfoStatistics.Slot2StatisticsUI.Bar2         , info.Bar2.ToString());
            slot2_statistics_values.Add(GridItemPersonalInfoStatistics.Slot2StatisticsUI.Bar1         , info.Bar1.ToString());
            slot2_statistics_values.Add(GridItemPersonalInfoStatistics.Slot2StatisticsUI.AnyBar       , info.AnyBar.ToString());
            slot2_statistics_values.Add(GridItemPersonalInfoStatistics.Slot2StatisticsUI.WaterMelon   , info.WaterMelon.ToString());
            slot2_statistics_values.Add(GridItemPersonalInfoStatistics.Slot2StatisticsUI.Grape        , info.Grape.ToString());
            slot2_statistics_values.Add(GridItemPersonalInfoStatistics.Slot2StatisticsUI.Mango        , info.Mango.ToString());
            slot2_statistics_values.Add(GridItemPersonalInfoStatistics.Slot2StatisticsUI.Orange       , info.Orange.ToString());
            slot2_statistics_values.Add(GridItemPersonalInfoStatistics.Slot2StatisticsUI.Cherry       , info.Cherry.ToString());
            slot2_statistics_values.Add(GridItemPersonalInfoStatistics.Slot2StatisticsUI.Fruit        , info.Fruit.ToString());

            foreach (GridItemPersonalInfoStatistics.Slot2StatisticsUI slot2UI in slot2_titles.Keys)
            {
                string title = slot2_titles[slot2UI];
                string value = slot2_statistics_values[slot2UI];
                _gridItemPersonalInfoStatistics.SetSlot2Statistics(slot2UI, title, value);
            }
        }
        /// <summary>
        /// Same pattern for the derby section, with eight pairs from DerbyStatisticsData.
        /// </summary>
        private void SetDerbyStatistics()
        {
            DerbyStatisticsData info = SingletonBase<PlayerData>.Instance.Statistics.DerbyStatistics;

            derby_titles.Clear();
            derby_statistics_values.Clear();

            derby_titles.Add(GridItemPersonalInfoStatistics.DerbyStatisticsUI.Round             , DefString.GetString(1313));
            derby_titles.Add(GridItemPersonalInfoStatistics.DerbyStatisticsUI.Win               , DefString.GetString(1314));
            // Uses the same DefString id as the Mj MaxWinGold title, so both rows show the same
            // label text.
            derby_titles.Add(GridItemPersonalInfoStatistics.DerbyStatisticsUI.BestGold          , DefString.GetString(1305));
            derby_titles.Add(GridItemPersonalInfoStatistics.DerbyStatisticsUI.Jp                , DefString.GetString(1315));
            derby_titles.Add(GridItemPersonalInfoStatistics.DerbyStatisticsUI.Star              , DefString.GetString(1316));
            derby_titles.Add(GridItemPersonalInfoStatistics.DerbyStatisticsUI.GodHorse          , DefString.GetString(1317));
            derby_titles.Add(GridItemPersonalInfoStatistics.DerbyStatisticsUI.DoubleOdds        , DefString.GetString(1318));
            derby_titles.Add(GridItemPersonalInfoStatistics.DerbyStatisticsUI.DoubleLine        , DefString.GetString(1319));

            derby_statistics_values.Add(GridItemPersonalInfoStatistics.DerbyStatisticsUI.Round          , info.Round.ToString());
            derby_statistics_values.Add(GridItemPersonalInfoStatistics.DerbyStatisticsUI.Win            , info.Win.ToString());
            derby_statistics_values.Add(GridItemPersonalInfoStatistics.DerbyStatisticsUI.BestGold       , info.BestGold.ToString());
            derby_statistics_values.Add(GridItemPersonalInfoStatistics.DerbyStatisticsUI.Jp             , info.Jp.ToString());
            derby_statistics_values.Add(GridItemPersonalInfoStatistics.DerbyStatisticsUI.Star           , info.Star.ToString());
            derby_statistics_values.Add(GridItemPersonalInfoStatistics.DerbyStatisticsUI.GodHorse       , info.GodHorse.ToString());
            derby_statistics_values.Add(GridItemPersonalInfoStatistics.DerbyStatisticsUI.DoubleOdds     , info.DoubleOdds.ToString());
            derby_statistics_values.Add(GridItemPersonalInfoStatistics.DerbyStatisticsUI.DoubleLine     , info.DoubleLine.ToString());

            // Every DerbyStatisticsUI key added to the titles must also be added to the values.
            foreach (GridItemPersonalInfoStatistics.DerbyStatisticsUI derbyUI in derby_titles.Keys)
            {
                string title = derby_titles[derbyUI];
                string value = derby_statistics_values[derbyUI];
                _gridItemPersonalInfoStatistics.SetDerbyStatistics(derbyUI, title, value);
            }
        }

        /// <summary>
        /// Working dictionaries shared across calls. Each fill method clears its own pair before
        /// adding, so data from one visit never leaks into the next. Each one uses an enum-specific
        /// comparer defined below.
        /// </summary>
        private Dictionary<GridItemPersonalInfo.InfoUI, string> personal_info = new Dictionary<GridItemPersonalInfo.InfoUI, string>(new PersonalInfoUIEnumCompare());
        private Dictionary<GridItemPersonalInfoStatistics.MjStatisticsUI, string> mj_titles = new Dictionary<GridItemPersonalInfoStatistics.MjStatisticsUI, string>(new MjStatisticsUIEnumCompare());
        private Dictionary<GridItemPersonalInfoStatistics.MjStatisticsUI, string> mj_statistics_values = new Dictionary<GridItemPersonalInfoStatistics.MjStatisticsUI, string>(new MjStatisticsUIEnumCompare());
        private Dictionary<GridItemPersonalInfoStatistics.MjCardStatisticsUI, string> mj_card_titles = new Dictionary<GridItemPersonalInfoStatistics.MjCardStatisticsUI, string>(new MjCardStatisticsUIEnumCompare());
        private Dictionary<GridItemPersonalInfoStatistics.MjCardStatisticsUI, string> mj_card_statistics_values = new Dictionary<GridItemPersonalInfoStatistics.MjCardStatisticsUI, string>(new MjCardStatisticsUIEnumCompare());
        private Dictionary<GridItemPersonalInfoStatistics.Slot1StatisticsUI, string> slot1_titles = new Dictionary<GridItemPersonalInfoStatistics.Slot1StatisticsUI, string>(new Slot1StatisticsUIEnumCompare());
        private Dictionary<GridItemPersonalInfoStatistics.Slot1StatisticsUI, string> slot1_statistics_values = new Dictionary<GridItemPersonalInfoStatistics.Slot1StatisticsUI, string>(new Slot1StatisticsUIEnumCompare());
        private Dictionary<GridItemPersonalInfoStatistics.Slot2StatisticsUI, string> slot2_titles = new Dictionary<GridItemPersonalInfoStatistics.Slot2StatisticsUI, string>(new Slot2StatisticsUIEnumCompare());
        private Dictionary<GridItemPersonalInfoStatistics.Slot2StatisticsUI, string> slot2_statistics_values = new Dictionary<GridItemPersonalInfoStatistics.Slot2StatisticsUI, string>(new Slot2StatisticsUIEnumCompare());
        private Dictionary<GridItemPersonalInfoStatistics.DerbyStatisticsUI, string> derby_titles = new Dictionary<GridItemPersonalInfoStatistics.DerbyStatisticsUI, string>(new DerbyStatisticsUIEnumCompare());
        private Dictionary<GridItemPersonalInfoStatistics.DerbyStatisticsUI, string> derby_statistics_values = new Dictionary<GridItemPersonalInfoStatistics.DerbyStatisticsUI, string>(new DerbyStatisticsUIEnumCompare());

        #region EnumComparer
        /// <summary>
        /// Key comparers for the enum-keyed dictionaries. Equality is plain == on the enum, and the
        /// hash is its underlying integer, so each distinct value gets its own hash.
        /// </summary>
        private class PersonalInfoUIEnumCompare : IEqualityComparer<GridItemPersonalInfo.InfoUI>
        {
            public bool Equals(GridItemPersonalInfo.InfoUI a, GridItemPersonalInfo.InfoUI b)
            {
                return a == b;
            }

            public int GetHashCode(GridItemPersonalInfo.InfoUI a)
            {
                // Casting to int gives each enum member its numeric value as the hash, which is
                // stable for the life of the program.
                return (int)a;
            }
        }
        private class MjCardStatisticsUIEnumCompare : IEqualityComparer<GridItemPersonalInfoStatistics.MjCardStatisticsUI>
        {
            public bool Equals(GridItemPersonalInfoStatistics.MjCardStatisticsUI a, GridItemPersonalInfoStatistics.MjCardStatisticsUI b)
            {
                return a == b;
            }

            public int GetHashCode(GridItemPersonalInfoStatistics.MjCardStatisticsUI a)
            {
                return (int)a;
            }
        }
        private class MjStatisticsUIEnumCompare : IEqualityComparer<GridItemPersonalInfoStatistics.MjStatisticsUI>
        {
            public bool Equals(GridItemPersonalInfoStatistics.MjStatisticsUI a, GridItemPersonalInfoStatistics.MjStatisticsUI b)
            {
                return a == b;
            }

            public int GetHashCode(GridItemPersonalInfoStatistics.MjStatisticsUI a)
            {
                return (int)a;
            }
        }
        private class Slot1StatisticsUIEnumCompare : IEqualityComparer<GridItemPersonalInfoStatistics.Slot1StatisticsUI>
        {
            public bool Equals(GridItemPersonalInfoStatistics.Slot1StatisticsUI a, GridItemPersonalInfoStatistics.Slot1StatisticsUI b)
            {
                return a == b;
            }

            public int GetHashCode(GridItemPersonalInfoStatistics.Slot1StatisticsUI a)
            {
                return (int)a;
            }
        }
        private class Slot2StatisticsUIEnumCompare : IEqualityComparer<GridItemPersonalInfoStatistics.Slot2StatisticsUI>
        {
            public bool Equals(GridItemPersonalInfoStatistics.Slot2StatisticsUI a, GridItemPersonalInfoStatistics.Slot2StatisticsUI b)
            {
                return a == b;
            }

            public int GetHashCode(GridItemPersonalInfoStatistics.Slot2StatisticsUI a)
            {
                return (int)a;
            }
        }
        private class DerbyStatisticsUIEnumCompare : IEqualityComparer<GridItemPersonalInfoStatistics.DerbyStatisticsUI>
        {
            public bool Equals(GridItemPersonalInfoStatistics.DerbyStatisticsUI a, GridItemPersonalInfoStatistics.DerbyStatisticsUI b)
            {
                return a == b;
            }

            public int GetHashCode(GridItemPersonalInfoStatistics.DerbyStatisticsUI a)
            {
                return (int)a;
            }
        }
        #endregion
    }
}
