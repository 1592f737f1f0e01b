/*
 * Shows the player's bank transfer history in a scroll view, or a no-data label when the list is
 * empty. Show and Hide both go through PlayTweener, which plays tween group 0 to enter or 1 to
 * leave, locks all input, and on finish sets the object active or inactive and unlocks. The list
 * is fetched again on every Show.
 */
using Game.Common;
using Game.Core.Common;
using Game.Project;
using Game.Project.Data;
using Game.Project.Manager;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Gui.Component
{
    // 銀行交易明細元件
    public class UiGoldBankHistory : MonoBehaviour
    {
        [SerializeField]
        private UILabel _directionsLabel;

        [SerializeField]
        private UILabel _noDataLabel;

        [SerializeField]
        private UIPlayTween _uiPlayTween;

        [SerializeField]
        private UjScrollView _scrollView;

        [SerializeField]
        private GameObject _scrollViewContainer;

        private List<TransferInfoData> _itemList = new List<TransferInfoData>();

        private void Awake()
        {
            // Starts inactive; the enter tween's finish callback sets the object active.
            gameObject.SetActive(false);
            _directionsLabel.text = DefString.GetString(3102);
            _noDataLabel.text = DefString.GetString(3122);
        }

        public void Show(EventDelegate.Callback finishCb = null)
        {
            PlayTweener(true, finishCb);
            _itemList = SingletonBase<PlayerData>.Instance.Bank.GetTransferHistoryList();
            if (_itemList.Count > 0)
            {
                _scrollViewContainer.SetActive(true);
                _noDataLabel.gameObject.SetActive(false);
                ShowHistoryList();
            }
            else
            {
                _scrollViewContainer.SetActive(false);
                _noDataLabel.gameObject.SetActive(true);
            }
        }

        public void Hide(EventDelegate.Callback finishCb = null)
        {
            PlayTweener(false, finishCb);
        }

        private void ShowHistoryList()
        {
            _scrollView.Reposition(null);
            // Requests one row per history entry; SetPayeeNameItem fills each row from _itemList
            // at that row's index.
            _scrollView.SetContent<GridItemGoldBankHistoryItem>(_itemList.Count, SetPayeeNameItem, false);
        }

        private void SetPayeeNameItem(GridItemGoldBankHistoryItem gridItem, int idx)
        {
            gridItem.Idx = idx;
            TransferInfoData info = _itemList[idx];
            gridItem.SetInfo(info);
        }

        private void PlayTweener(bool isForward, EventDelegate.Callback finishCb = null)
        {
            // The in and out keys differ, so a Show and a Hide that overlap lock under separate
            // keys, and each unlock uses the same string as its lock.
            string lockKeyString = "GoldBankHistory" + (isForward ? "(in)" : "(out)");
            SingletonBase<LockManager>.Instance.LockAll(lockKeyString);

            // If这个是直接將自已關起來，就不需要加上去，當Callback做
            EventDelegate.Callback EDCB = () =>
            {
                gameObject.SetActive(isForward);
                SingletonBase<LockManager>.Instance.UnlockAll(lockKeyString);
            };

            // The handler is added as one-shot, so it is dropped after it fires and repeated calls
            // do not stack handlers; the caller's finishCb is added after it.
            EventDelegate.Add(_uiPlayTween.onFinished, EDCB, true);
            if (finishCb != null)
            {
                EventDelegate.Add(_uiPlayTween.onFinished, new EventDelegate(finishCb), true);
            }

            _uiPlayTween.tweenGroup = isForward ? 0 : 1;
            _uiPlayTween.Play(true);
        }
    }
}
