/*
 * Drives a personal-info statistics panel with one tab button per game category. Clicking a tab
 * stores the chosen category in StatisticsUI, restyles every cached tab button so the chosen one
 * is yellow and wider, and shows only that category's scroll view. InitBtns fills the button
 * scroll view with one entry per StatisticsUIType value, maps each entry index back to the enum,
 * and caches each button and its background sprite in dictionaries keyed by category. UpdateBtnBgs
 * walks those dictionaries, so InitBtns has to run before any tab click can restyle anything.
 * Shown and hidden are expressed through localScale, with one meaning shown and zero meaning
 * hidden.
 */
using System;
using System.Collections.Generic;
using Game.Core.Common;
using Game.Core.Scene;
using Game.Project;
using UnityEngine;

namespace Game.Gui.Component
{
    public class GridItemPersonalInfoStatistics : MonoBehaviour
    {
        /// <summary>
        /// The declaration order matters because InitBtns casts each scroll entry index straight to
        /// this enum, so entry 0 is Mj, 1 is Slot1, 2 is Slot2 and 3 is Derby. Adding a value also
        /// adds a button, and that button then needs a Logo entry, because the Logo lookup throws
        /// on a missing key.
        /// </summary>
        public enum StatisticsUIType
        {
            Mj,
            Slot1,
            Slot2,
            Derby
        }

        public enum MjStatisticsUI
        {
            RoundTotal,
            WinRoundTotal,
            DrawRoundTotal,
            LoseRoundTotal,
            MaxWinGold,
            MaxWinPoint,
            SelfPickCount,
            SelfPickPercent,
            DuckCount,
            DuckPercent,
            WinCount,
            WinPercent
        }

        public enum MjCardStatisticsUI
        {
            ConcealedHand,
            EarthlyHand,
            ThreeConcealedPongs,
            HumanWin,
            HeavenlyHand,
            AllPongs,
            BigThreeDragons,
            SevneBonusVSBonus,
            AllPickups,
            SmallThreeDragons,
            ExtraTileWin,
            EarthlyWin,
            FourConcealedPongs,
            PureSame,
            SmallFourWinds,
            EightBonus,
            RobKong,
            MixOneSuit,
            LastDrawnTile,
            HeavenlyWin,
            FiveConcealedPongs,
            PureHonors,
            BigFourWinds
        }

        public enum Slot1StatisticsUI
        {
            Spin,
            BestGold,
            Jp1,
            Jp1BestGold,
            Jp2,
            Jp2BestGold,
            Bonus1,
            Bonus2,
            FreeSpin
        }

        public enum Slot2StatisticsUI
        {
            Spin,
            BestGold,
            Jp1,
            Jp1BestGold,
            Jp2,
            Jp2BestGold,
            Red7,
            Bar3,
            Bar2,
            Bar1,
            AnyBar,
            WaterMelon,
            Grape,
            Mango,
            Orange,
            Cherry,
            Fruit
        }

        public enum DerbyStatisticsUI
        {
            Round,
            Win,
            BestGold,
            Jp,
            Star,
            GodHorse,
            DoubleOdds,
            DoubleLine            
        }

        [SerializeField] private UIPlayTween _moveInOut;

        [SerializeField] private UjScrollView _btnScrollView;

        [SerializeField] private UIScrollBar _statisticsScrollBar;

        [SerializeField] private UjScrollView _mjStatisticsScrollView;

        [SerializeField] private List<UILabel> _mjStatisticsTitles;

        [SerializeField] private List<UILabel> _mjStatisticsValues;

        [SerializeField] private List<UILabel> _mjCardTypeTitles;

        [SerializeField] private List<UILabel> _mjCardTypeValues;

        [SerializeField] private UjScrollView _slot1StatisticsScrollView;

        [SerializeField] private List<UILabel> _slot1StatisticsTitles;

        [SerializeField] private List<UILabel> _slot1StatisticsValues;

        [SerializeField] private UjScrollView _slot2StatisticsScrollView;

        [SerializeField] private List<UILabel> _slot2StatisticsTitles;

        [SerializeField] private List<UILabel> _slot2StatisticsValues;
        
        [SerializeField] private UjScrollView _derbyStatisticsScrollView;

        [SerializeField] private List<UILabel> _derbyStatisticsTitles;

        [SerializeField] private List<UILabel> _derbyStatisticsValues;

        private Dictionary<StatisticsUIType, UIButton> _btns;

        private Dictionary<StatisticsUIType, UISprite> _btnBgs;

        private bool _isTweening;

        /// <summary>
        /// Holds the currently selected category. The click handlers set it, and UpdateBtnBgs and
        /// UpdateStatisticsView compare each category against it.
        /// </summary>
        public StatisticsUIType StatisticsUI { get; set; }

        /// <summary>
        /// Reads as visible only when the scale equals Vector3.one, where Unity's Vector3 equality
        /// allows a tiny tolerance. A zero scale, or a partial scale during a tween, reads as
        /// hidden.
        /// </summary>
        public bool IsVisible
        {
            get { return (gameObject.transform.localScale == Vector3.one); }
        }

        private void Start()
        {
        }

        /// <summary>
        /// Holds the logo sprite name for each tab, looked up by category when InitBtns fills each
        /// button.
        /// </summary>
        private Dictionary<StatisticsUIType, string> Logo = new Dictionary<StatisticsUIType, string>(new StatisticsUIEnumComparer())
        {
            {StatisticsUIType.Mj, "logo_mj"},
            {StatisticsUIType.Slot1, "logo_slot1"},
            {StatisticsUIType.Slot2, "logo_slot2"},
            {StatisticsUIType.Derby, "logo_derby"}
        };

        /// <summary>
        /// Rebuilds both caches from scratch and then populates the button list. Each entry gets
        /// its logo, its click action and its background sprite, and is recorded under the category
        /// that matches its index.
        /// </summary>
        private void InitBtns()
        {
            _btns = new Dictionary<StatisticsUIType, UIButton>(new StatisticsUIEnumComparer());
            _btnBgs = new Dictionary<StatisticsUIType, UISprite>(new StatisticsUIEnumComparer());

            // Maps each category to its click handler. Each handler switches StatisticsUI and then
            // refreshes the buttons and the views.
            var OnBtnClickEvents = new Dictionary<StatisticsUIType, Action>(new StatisticsUIEnumComparer())
            {
                {StatisticsUIType.Mj, OnClickMjBtn},
                {StatisticsUIType.Slot1, OnClickSlot1Btn},
                {StatisticsUIType.Slot2, OnClickSlot2Btn},
                {StatisticsUIType.Derby, OnClickDerbyBtn}
            };

            _btnScrollView.Reposition(null);
            // Requests one entry per enum name, which is four for the current categories. The
            // callback receives each created button together with its index.
            _btnScrollView.SetContent<UIButton>(Enum.GetNames(typeof(StatisticsUIType)).Length,
                (UIButton obj, int index) =>
                {
                    var ui = (StatisticsUIType) index;
                    // Each button prefab is expected to hold the logo sprite at child 0 and the
                    // background sprite at child 1, and the code depends on that child order.
                    var sprite = obj.transform.GetChild(0).GetComponent<UISprite>();
                    sprite.spriteName = Logo[ui];

                    var clickEvent = OnBtnClickEvents.ContainsKey(ui) ? OnBtnClickEvents[ui] : null;
                    // The lambda captures this entry's own handler, so each button invokes the
                    // action for its own category.
                    EventDelegate.Set(obj.onClick, () => clickEvent());

                    // Overwriting instead of always adding lets the callback run again for a
                    // category that is already cached without throwing a duplicate-key exception.
                    if (_btns.ContainsKey(ui))
                    {
                        _btns[ui] = obj;
                    }
                    else
                    {
                        _btns.Add(ui, obj);
                    }


                    var bg = obj.transform.GetChild(1).GetComponent<UISprite>();

                    if (_btnBgs.ContainsKey(ui))
                    {
                        _btnBgs[ui] = bg;
                    }
                    else
                    {
                        _btnBgs.Add(ui, bg);
                    }
                }, false);
        }

        /// <summary>
        /// Restyles every cached button. The selected one gets the yellow sprite and a background
        /// 296 wide (270 + 26), and every other button gets the purple sprite at 270.
        /// </summary>
        private void UpdateBtnBgs()
        {
            int addValue = 0;
            foreach (var pair in _btns)
            {
                var ui = pair.Key;
                var btn = pair.Value;

                var bgName = (ui == StatisticsUI) ? "btn_yellow" : "btn_purple_2";
                addValue = (ui == StatisticsUI) ? 26 : 0;
                _btnBgs[ui].width = 270 + addValue;

                // The same sprite is set for all four button states, so hovering, pressing or
                // disabling a button does not switch it to a different sprite.
                btn.normalSprite = bgName;
                btn.hoverSprite = bgName;
                btn.pressedSprite = bgName;
                btn.disabledSprite = bgName;
            }
        }

        /// <summary>
        /// Shows the selected category's scroll view at scale one and resets its position, and
        /// zeroes the scale of every other view. The shared scroll bar is shown only if a view was
        /// actually displayed.
        /// </summary>
        private void UpdateStatisticsView()
        {
            Dictionary<StatisticsUIType, UjScrollView> uis = new Dictionary<StatisticsUIType, UjScrollView>(new StatisticsUIEnumComparer())
            {
                {StatisticsUIType.Mj, _mjStatisticsScrollView},
                {StatisticsUIType.Slot1, _slot1StatisticsScrollView},
                {StatisticsUIType.Slot2, _slot2StatisticsScrollView},
                {StatisticsUIType.Derby, _derbyStatisticsScrollView}
            };

            var hasContainer = false;
            foreach (var pair in uis)
            {
                var ui = pair.Key;
                var scrollView = pair.Value;
                // An unassigned view is skipped. If the selected view is the unassigned one,
                // hasContainer stays false and the scroll bar is hidden as well.
                if(scrollView == null) continue;

                if (ui == StatisticsUI)
                {
                    scrollView.gameObject.transform.localScale = Vector3.one;
                    scrollView.ResetPosition();
                    hasContainer = true;
                }
                else
                {
                    scrollView.gameObject.transform.localScale = Vector3.zero;
                }       
            }
            _statisticsScrollBar.gameObject.transform.localScale = (hasContainer) ? Vector3.one : Vector3.zero;
        }

        public void Show()
        {
        }

        public void Hide()
        {
        }

        /// <summary>
        /// Equality and hashing use the enum's integer value, so for example Slot2 hashes to 2.
        /// Every category dictionary in this class is built with this comparer.
        /// </summary>
        private class StatisticsUIEnumComparer : IEqualityComparer<StatisticsUIType>
        {
            public StatisticsUIEnumComparer()
            {
            }

            public bool Equals(StatisticsUIType x, StatisticsUIType y)
            {
                return x == y;
            }

            public int GetHashCode(StatisticsUIType x)
            {
                return (int)x;
            }
        }

        /// <summary>
        /// Every click handler plays the click sound, switches the selection, and then refreshes
        /// the buttons before the views. The four handlers differ only in the category they set.
        /// </summary>
        private void OnClickMjBtn()
        {
            SceneGlobal.Instance.PlaySound("game_click");
            StatisticsUI = StatisticsUIType.Mj;
            UpdateBtnBgs();
            UpdateStatisticsView();
        }

        private void OnClickSlot1Btn()
        {
            SceneGlobal.Instance.PlaySound("game_click");
            StatisticsUI = StatisticsUIType.Slot1;
            UpdateBtnBgs();
            UpdateStatisticsView();
        }

        private void OnClickSlot2Btn()
        {
            SceneGlobal.Instance.PlaySound("game_click");
            StatisticsUI = StatisticsUIType.Slot2;
            UpdateBtnBgs();
            UpdateStatisticsView();
        }

        private void OnClickDerbyBtn()
        {
            SceneGlobal.Instance.PlaySound("game_click");
            StatisticsUI = StatisticsUIType.Derby;
            UpdateBtnBgs();
            UpdateStatisticsView();
        }

        public void SetMjStatistics(MjStatisticsUI mjStatisticsUI, string title, string value)
        {
            
        }

        public void SetCardTypeRecord(MjCardStatisticsUI mjCardStatisticsUI, string title, string value)
        {
            
        }

        public void SetSlot1Statistics(Slot1StatisticsUI slot1StatisticsUI, string title, string value)
        {
            
        }

        public void SetSlot2Statistics(Slot2StatisticsUI slot2StatisticsUI, string title, string value)
        {
            
        }

        public void SetDerbyStatistics(DerbyStatisticsUI derbyYStatisticsUI, string title, string value)
        {
            
        }
    }
}
