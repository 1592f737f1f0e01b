/*
 * Runs a modal reward table for the current race. Show locks system and regular UI under the key
 * RaceRewardInfo, activates the panel, refills the list and plays the opening tween. Hide releases
 * the same locks and deactivates the panel once the closing tween ends. Each tween also holds a
 * LockAll lock whose key ends in (in) or (out), released by a one-shot onFinished callback. Rows
 * come from the RaceData of PlayerData.Race.RaceId, each keyed by the rank index idx + 1.
 */
using System;
using Game.Common;
using Game.Core.Common;
using Game.Core.Extension;
using Game.Core.Scene;
using Game.Project;
using Game.Project.Data;
using Game.Project.Manager;
using UnityEngine;

namespace Game.Gui.Component
{
    public class UiRaceRewardInfo : MonoBehaviour
    {
        [SerializeField]
        private UIPlayTween _uiPlayTween;

        [Tooltip("ScrollView")]
        [SerializeField]
        private UICustomScrollView _scrollView;

        [Tooltip("Grid")]
        [SerializeField]
        private UICustomGrid _grid;

        [Tooltip("關閉頁面按鈕")]
        [SerializeField]
        private UIButton _closeBtn;

        [Tooltip("\"名次\"")]
        [SerializeField]
        private UILabel _rankText;

        [Tooltip("\"獎勵\"")]
        [SerializeField]
        private UILabel _rewardText;

        private UICustomScrollViewItem[] _uiCustomScrollViewItem;

        private void Start()
        {
            // Clicks reach BtnOnClick through a UJUIEventListener added to the close button if it
            // is missing.
            _closeBtn.gameObject.AddMissingComponent<UJUIEventListener>().onClick = BtnOnClick;
            _rankText.text = DefString.GetString(DefString.Define.RACE_RANK);
            _rewardText.text = DefString.GetString(DefString.Define.RACE_REWARD);
        }

        /// <summary>
        /// 開啟獎勵說明
        /// </summary>
        public void Show()
        {
            SingletonBase<LockManager>.Instance.LockSystemUI("RaceRewardInfo");
            // Unlocks in Hide use the same key and the same false flag.
            SingletonBase<LockManager>.Instance.LockUI("RaceRewardInfo", false);
            gameObject.SetActive(true);
            InitScrollView();
            ShowRewardInfo();
            PlayTweener(true);
        }

        /// <summary>
        /// 關閉獎勵說明
        /// </summary>
        public void Hide()
        {
            SingletonBase<LockManager>.Instance.UnlockSystemUI("RaceRewardInfo");
            SingletonBase<LockManager>.Instance.UnlockUI("RaceRewardInfo", false);
            // Deactivation waits for the closing tween, so the panel stays visible while it
            // animates out.
            PlayTweener(false, () => gameObject.SetActive(false));
        }

        /// <summary>
        /// 初始化滑動清單
        /// </summary>
        private void InitScrollView()
        {
            // Items are recaptured on every Show, including inactive ones.
            _uiCustomScrollViewItem = _grid.GetComponentsInChildren<UICustomScrollViewItem>(true);
            _grid.onDragChangeItem = OnDragChangeRewardInfo;

            foreach (var item in _uiCustomScrollViewItem)
            {
                item.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 顯示獎勵內容
        /// </summary>
        private void ShowRewardInfo()
        {
            var no = 0;
            foreach (var item in _uiCustomScrollViewItem)
            {
                // Only the first DefScrollView.SHOW_LIST_NUM_11 items receive data; the drag
                // callback uses the same limit.
                if (no >= DefScrollView.SHOW_LIST_NUM_11)
                {
                    item.gameObject.SetActive(false);
                    no++;
                }
                else
                {
                    SetRewardInfo(item, no);
                    item.gameObject.SetActive(true);
                    no++;
                }
            }

            _grid.Reposition();
            _scrollView.ResetPosition();

            if (_uiCustomScrollViewItem.Length > 0)
            {
                // Bounds and drag amount are set only when the grid has at least one item.
                _scrollView.SetBoundsMinMax(_grid, 1000f, 130f, DefScrollView.SHOW_LIST_NUM_11);
                _scrollView.SetDragAmount(0, 0, true);
            }
        }

        /// <summary>
        /// 設定說明內容
        /// </summary>
        /// <param name="uiCustomScrollViewItem">清單物件</param>
        /// <param name="idx">訊息Index</param>
        private void SetRewardInfo(UICustomScrollViewItem uiCustomScrollViewItem, int idx)
        {
            var gridRaceRankRewardItem = uiCustomScrollViewItem.gameObject.GetAddComponent<GridItemRaceRewardInfo>();
            var raceData = SingletonBase<PlayerData>.Instance.Race.GetRaceData(SingletonBase<PlayerData>.Instance.Race.RaceId);
            var rewardInfoNumberStr = raceData.GetRewardInfoNumber(idx + 1);
            
            // 第四名以後以文字顯示
            if (gridRaceRankRewardItem.NumberLargeThree(idx + 1))
            {
                gridRaceRankRewardItem.Icon.gameObject.SetActive(false);
                gridRaceRankRewardItem.Number.gameObject.SetActive(true);
                // The number string is read as "from,to". "4,10" shows 4-10, while "51," leaves an
                // empty second part that is shorter than the first, so it shows >51.
                var numberList = rewardInfoNumberStr.Split(new char[] {','});

                if (numberList[1].Length < numberList[0].Length)
                {
                    gridRaceRankRewardItem.Number.text = string.Format(">{0}", numberList[0]);
                }
                else
                {
                    gridRaceRankRewardItem.Number.text = string.Format("{0}-{1}", numberList[0], numberList[1]);
                }
            }
            else
            {
                // Ranks drawn as icons use the sprite places_ plus the rank, so idx 1 gives
                // places_2.
                gridRaceRankRewardItem.Icon.spriteName = string.Format("places_{0}", idx + 1);
                gridRaceRankRewardItem.Icon.gameObject.SetActive(true);
                gridRaceRankRewardItem.Number.gameObject.SetActive(false);
            }

            gridRaceRankRewardItem.Info.text = raceData.GetRewardInfo(idx + 1);
        }

        /// <summary>
        /// 拉動改變訊息
        /// </summary>
        /// <param name="idx">訊息Index</param>
        /// <param name="uiCustomScrollViewItem">清單物件</param>
        /// <returns>拉動結果</returns>
        private bool OnDragChangeRewardInfo(int idx, UICustomScrollViewItem uiCustomScrollViewItem)
        {
            if (idx < 0 || idx >= DefScrollView.SHOW_LIST_NUM_11)
            {
                return false;
            }

            SetRewardInfo(uiCustomScrollViewItem, idx);
            return true;
        }

        /// <summary>
        /// 關閉獎勵說明頁面按鈕
        /// </summary>
        /// <param name="obj">點擊的物件</param>
        private void BtnOnClick(GameObject obj)
        {
            // The click sound plays for any click routed here; only the close button hides the
            // panel.
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");
            if (obj == _closeBtn.gameObject)
            {
                Hide();
            }
        }
        
        private void PlayTweener(bool isForward, EventDelegate.Callback finishCb = null)
        {
            // The key names the direction, so RaceRewardInfo(in) and RaceRewardInfo(out) are
            // separate locks, each released by its own callback.
            string lockKeyString = "RaceRewardInfo" + (isForward ? "(in)" : "(out)");
            SingletonBase<LockManager>.Instance.LockAll(lockKeyString);
            EventDelegate.Callback cb = () =>
            {
                SingletonBase<LockManager>.Instance.UnlockAll(lockKeyString);
            };
            // The third argument registers the callback as one-shot, so it fires once when the
            // tween finishes and is then removed.
            EventDelegate.Add(_uiPlayTween.onFinished, cb, true);
            
            if (finishCb != null)
            {
                EventDelegate.Add(_uiPlayTween.onFinished, new EventDelegate(finishCb), true);
            }

            if (isForward)
            {
                // The page title hides while the panel opens and returns while it closes.
                SingletonBase<SceneGlobal>.Instance.PanelTitle.Hide(true);
            }
            else
            {
                SingletonBase<SceneGlobal>.Instance.PanelTitle.Show();
            }
            // Group 0 plays when opening and group 1 when closing.
            _uiPlayTween.tweenGroup = isForward ? 0 : 1;
            _uiPlayTween.Play(true);
        }
    }
}
