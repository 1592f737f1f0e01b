/*
 * Shows the player's races in a pooled scroll list and runs the panel's enter and leave
 * animations. InitPanel runs on awake: it finds every pre-built scroll item, attaches a
 * GridItemRace and a click listener to each, and hides them all. Every enable after the first
 * plays the entering tween. Before the tween starts, the pool is filled from PlayerData through
 * ShowRaceList and SetRaceItem, and the title bar's buttons are bound. A race click or the title's
 * left button plays the leaving tween, whose finish callback either switches to the race sub scene
 * or closes the current sub scene. Both tweens lock all input under a per-direction key until
 * onFinished fires.
 */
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
using Game.Project.Manager;
using System;
using System.Collections.Generic;
using TitanUtil;
using UnityEngine;

namespace Game.Gui.Panel
{
    public class PanelRaceList : PanelBase
    {
        [SerializeField]
        private UIPlayTween _playTween;
        [SerializeField]
        private UICustomScrollView _scrollView;
        [SerializeField]
        private UICustomGrid _grid;

        /// <summary>
        /// Yellow (full red and green). It becomes the bottom gradient of the status text for races
        /// that have not started.
        /// </summary>
        Color startColor = new Color(1, 1f, 0f, 1);
        /// <summary>
        /// Pure red, used as that same gradient for races that have started.
        /// </summary>
        Color endColor= new Color(1, 0, 0, 1);

        /// <summary>
        /// Pool of scroll items found under _grid in InitPanel; list rows are bound to these items
        /// by index.
        /// </summary>
        private UICustomScrollViewItem[] _uiCustomScrollViewItem;
        /// <summary>
        /// Races last loaded by ShowRaceList. OnDragChangeItem and RaceItemOnClick index into it,
        /// so it must be loaded before either of them runs.
        /// </summary>
        private List<RaceData> _raceList;

        /// <summary>
        /// True when the next enable should play the entering tween. Each enable that plays the
        /// tween clears it, and disable sets it again.
        /// </summary>
        private bool _enteringTweenReady;

        public PanelRaceList()
        {
        }

        protected override void OnPanelAwake()
        {
            InitPanel();

            _enteringTweenReady = false;
        }
        protected override void OnPanelStart()
        {
        }

        protected override void OnPanelEnable()
        {
            // Awake leaves the flag false, so the first enable only arms it. Every later enable
            // finds it true, because the disable before it either left it true or set it.
            if (!_enteringTweenReady)
            {
                // force not to play the entering tween when creating first time,
                // because other panel are using PlayEnteringTweenAndStart() for entering tween
                _enteringTweenReady = true;
                return;
            }
            _enteringTweenReady = false;

            PlayEnteringTweenAndStart();
        }

        protected override void OnPanelDisable()
        {
            if (_enteringTweenReady)
            {
                return;
            }
            // set entering tween ready whenever deactivate this panel
            _enteringTweenReady = true;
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
        /// Locks all input under a key that names the direction, e.g. "TableListTween(out)" when
        /// isForward is false. Group 0 is played for entering and group 1 for leaving.
        /// </summary>
        private void PlayTweener(bool isForward, EventDelegate.Callback finishCb = null)
        {
            string lockKeyString = "TableListTween" + (isForward ? "(in)" : "(out)");
            SingletonBase<LockManager>.Instance.LockAll(lockKeyString);

            EventDelegate.Callback unlockCb = () =>
            {
                SingletonBase<LockManager>.Instance.UnlockAll(lockKeyString);
            };
            // The true argument makes the callback one-shot, so repeated plays do not stack
            // unlocks; the unlock is added to onFinished ahead of finishCb.
            EventDelegate.Add(_playTween.onFinished, unlockCb, true);
            if (finishCb != null)
            {
                EventDelegate.Add(_playTween.onFinished, new EventDelegate(finishCb), true);
            }

            _playTween.tweenGroup = isForward ? 0 : 1;
            _playTween.Play(true);
        }

        /// <summary>
        /// Activates the panel and fills the list before tweening, so the rows are already
        /// populated while they animate in.
        /// </summary>
        private void PlayEnteringTweenAndStart()
        {
            SetActive(true);
            ShowRaceList();
            SetTitleLink();

            PlayTweener(true);
        }


        /// <summary>
        /// Closing the sub scene waits until the leaving tween has finished.
        /// </summary>
        private void PlayLeavingTweenAndSwitchToLobby()
        {
            PlayTweener(false, () =>
            {
                SingletonBase<SceneManager>.Instance.CurScene.CloseCurSubScene();
            });
        }

        /// <summary>
        /// 數據資料初使化.
        /// </summary>
        private void InitPanel()
        {
            // Passing true includes inactive children, so items hidden by an earlier call are
            // still found.
            _uiCustomScrollViewItem = _grid.GetComponentsInChildren<UICustomScrollViewItem>(true);
            _grid.onDragChangeItem = OnDragChangeItem;

            GridItemRace gridItemRace = null;

            foreach (var item in _uiCustomScrollViewItem)
            {
                // Each item gets its click listener only here; rows that are rebound later only
                // change their content.
                gridItemRace = item.gameObject.GetAddComponent<GridItemRace>();
                NGUITools.AddMissingComponent<UIEventListener>(gridItemRace.Btn.gameObject).onClick = RaceItemOnClick;
                item.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Binds races to pool items in order. With 3 races and 5 items, items 0 to 2 are filled
        /// and shown and items 3 and 4 are hidden. With 7 races and 5 items, all five items are
        /// filled and the index keeps counting past the pool, so the hide loop does not run and
        /// races 5 and 6 are not bound here.
        /// </summary>
        private void ShowRaceList()
        {
            _raceList = SingletonBase<PlayerData>.Instance.Race.GetRaceData();
            if (!_scrollView.gameObject.activeSelf)
            {
                _scrollView.gameObject.SetActive(true);
            }
            UICustomScrollViewItem uiCustomScrollViewItemTmp = null;
            int uiCustomScrollViewItemIdx = 0;

            for (int raceListIdx = 0; raceListIdx < _raceList.Count; raceListIdx++)
            {
                RaceData raceData = _raceList[raceListIdx];
                if (uiCustomScrollViewItemIdx >= _uiCustomScrollViewItem.Length)
                {
                    ++uiCustomScrollViewItemIdx;
                    continue;
                }
                uiCustomScrollViewItemTmp = _uiCustomScrollViewItem[uiCustomScrollViewItemIdx];
                SetRaceItem(uiCustomScrollViewItemTmp, raceData);
                uiCustomScrollViewItemTmp.gameObject.SetActive(true);
                ++uiCustomScrollViewItemIdx;
            }
            for (; uiCustomScrollViewItemIdx < _uiCustomScrollViewItem.Length; uiCustomScrollViewItemIdx++)
            {
                _uiCustomScrollViewItem[uiCustomScrollViewItemIdx].gameObject.SetActive(false);
            }
            // Re-lays out the grid and scrolls back to the start after the set of shown items has
            // changed.
            _grid.Reposition();
            _scrollView.ResetPosition();

        }

        /// <summary>
        /// Fills one row from a race. Both branches set the same widgets, so a widget set in only
        /// one branch would keep whatever an earlier race left in it when the item is reused.
        /// </summary>
        private void SetRaceItem(UICustomScrollViewItem uiCustomScrollViewItem, RaceData data)
        {
            GridItemRace gridItemRace = uiCustomScrollViewItem.gameObject.GetAddComponent<GridItemRace>();

            gridItemRace.BtnText.text = DefString.GetString(1001);
            gridItemRace.Reward.spriteName = data.BoardRewardIcon;
            gridItemRace.RewardText.text = data.BoardReward;
            gridItemRace.RoundText.text = data.BoardSimpleRule;

            // Started races run a live countdown, move the status text to x 100, and show the
            // start icon and start particle.
            if (data.IsStartRace())
            {
                gridItemRace.InitCalculateCountdown(data);
                gridItemRace.TimeSEText.transform.localPosition = new Vector3(100f, gridItemRace.TimeSEText.transform.localPosition.y, gridItemRace.TimeSEText.transform.localPosition.z);
                gridItemRace.TimeSEText.text = DefString.GetString(1003);
                gridItemRace.TimeSEText.gradientBottom = endColor;
                gridItemRace.Icon.spriteName = data.BoardRaceIconStart;
                gridItemRace.NotStart.gameObject.SetActive(false);

                gridItemRace.StartRaceParticle.SetActive(true);
                gridItemRace.EndRaceParticle.SetActive(false);
            }
            else
            {
                gridItemRace.StopCountdown();
                // Not-started races show their start time; e.g. March 5 at 09:07 formats as "03/05
                // 09:07", with two spaces before the clock.
                DateTime time = GameTime.instance.UnixTimeStampToDateTime(data.StartTime);
                gridItemRace.TimeText.text = string.Format("{0:D2}/{1:D2}  {2:D2}:{3:D2}", time.Month, time.Day, time.Hour, time.Minute);
                gridItemRace.TimeSEText.transform.localPosition = new Vector3(128f, gridItemRace.TimeSEText.transform.localPosition.y, gridItemRace.TimeSEText.transform.localPosition.z);
                gridItemRace.TimeSEText.text = DefString.GetString(1002);
                gridItemRace.TimeSEText.gradientBottom = startColor;
                gridItemRace.Icon.spriteName = data.BoardRaceIconEnd;
                gridItemRace.NotStart.gameObject.SetActive(true);

                gridItemRace.StartRaceParticle.SetActive(false);
                gridItemRace.EndRaceParticle.SetActive(true);
            }


        }

        /// <summary>
        /// Grid callback that rebinds a recycled item to race idx. It returns false and leaves the
        /// item untouched when idx is outside _raceList, which includes every idx while the list is
        /// empty.
        /// </summary>
        private bool OnDragChangeItem(int idx, UICustomScrollViewItem uiCustomScrollViewItem)
        {
            if (idx < 0 || idx >= _raceList.Count)
            {
                return false;
            }

            SetRaceItem(uiCustomScrollViewItem, _raceList[idx]);
            return true;
        }

        private void RaceItemOnClick(GameObject go)
        {
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");

            // The click comes from the row's button, so its parent scroll item is looked up to get
            // the row index.
            UICustomScrollViewItem rootItem = go.transform.GetComponentInParent<UICustomScrollViewItem>();

            if (rootItem == null)
            {
                Log.Warn("Item can not get UICustomScrollViewItem component.");
                return;
            }
            int idx = rootItem.Index;

            // RaceId is set and the race sub scene is requested only after the leaving tween
            // finishes. idx is captured and read against _raceList at that point.
            PlayTweener(false, () =>
            {
                SingletonBase<PlayerData>.Instance.Race.RaceId = _raceList[idx].Id;
                SingletonBase<SceneManager>.Instance.CurScene.CheckQueueAndSwitchSubScene("race", false);

            });

            // The trace log is written immediately, not after the tween.
            SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_RACE_LIST_BTN, _raceList[idx].Id.ToString());
        }

        private void SetTitleLink()
        {
            // Set on each entry, so the shared title's left button leads back through this panel's
            // leaving tween.
            SingletonBase<SceneGlobal>.Instance.PanelTitle.leftBtnCb = TitleLeftBtnAction;
            SingletonBase<SceneGlobal>.Instance.PanelTitle.rightBtnCb = TitleRightBtnAction;
        }

        private void TitleLeftBtnAction()
        {
            PlayLeavingTweenAndSwitchToLobby();
        }

        private void TitleRightBtnAction()
        {
        }
    }
}
