/*
 * Lists the player's incoming gold bank transfers and accepts every pending one in sequence. Show
 * takes a global lock and loads the list from the bank data; the rows are built only after the
 * entrance tween finishes. Accept-all sends one update request per entry still in Created status,
 * under a loading screen and a system UI lock. Each request waits for the previous
 * ReplyUpdateTransfer reply. The listener and lock are released on the first failed reply or after
 * the last success, which also closes the popup and shows a success message.
 */
using Game.Common;
using Game.Core.Common;
using Game.Core.Scene;
using Game.Project;
using Game.Project.Data;
using Game.Project.Definition;
using Game.Project.Player.Bank;
using Game.Project.Manager;
using Game.RpcImplement;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Gui.Component
{
    public class UiGoldBankPopupNotice : MonoBehaviour
    {
        #region Property
        [SerializeField] private UILabel _titleLabel;                                           //轉帳明細 文字
        [SerializeField] private UILabel _allGetLabel;                                          //全部收下 文字
        [SerializeField] private UIButton _allGetBtn;                                           //全部收下按鈕
        [SerializeField] private UjScrollView _scrollView;                                      //列表
        [SerializeField] private UIButton _closeBtn;                                            //關閉按鈕
        [SerializeField] private UIPlayTween _uiPlayTween;
        #endregion

        #region Private property
        /// <summary>
        /// Replaced by the bank data's list on each Show; the rows and the accept-all sequence both
        /// index into it.
        /// </summary>
        private List<TransferInfoData> _transferInfoList = new List<TransferInfoData>();
        /// <summary>
        /// Position in the accept-all sequence; each server reply moves it on to the next pending entry.
        /// </summary>
        private int _transferInfoListIndex = 0;
        #endregion

        #region Class function
        private void Awake()
        {
            NGUITools.AddMissingComponent<UIEventListener>(_closeBtn.gameObject).onClick = OnCloseBtnClick;
            NGUITools.AddMissingComponent<UIEventListener>(_allGetBtn.gameObject).onClick = OnAllGetBtnClick;
        }

        public void Show(EventDelegate.Callback finishCb = null)
        {
            SceneGlobal.Instance.PanelGoldBank.ShowPopupMask();
            LockManager.Instance.LockGlobal("GoldBankPopupNotice");

            _transferInfoList = PlayerData.Instance.Bank.GetTransferList();

            _titleLabel.text = DefString.GetString(3131);                                       //轉帳明細
            _allGetLabel.text = DefString.GetString(3132);                                      //全部收下

            PlayTweener(true, finishCb);
        }

        public void Hide(EventDelegate.Callback finishCb = null)
        {
            SceneGlobal.Instance.PanelGoldBank.HidePopupMask();
            LockManager.Instance.UnlockGlobal("GoldBankPopupNotice");

            // Kept active during the out tween; the tween callback then sets it inactive.
            PlayTweener(false, finishCb);
        }

        /// <summary>
        /// Called from the entrance tween's finish callback, after the object is active, so the
        /// scroll view lays out a visible grid.
        /// </summary>
        private void ShowTransferInfoList()
        {
            //重設列表
            _scrollView.Reposition();
            //更新列表
            _scrollView.SetContent<GridItemGoldBankTransferInfo>(_transferInfoList.Count, SetTransferInfoItem);
            //重設滑動範圍
            _scrollView.backgroundWidget.ResizeCollider();
        }

        /// <summary>
        /// Fills row idx from the same list index. AddMissingComponent reuses the row's listener,
        /// so a row filled again gets its onClick replaced rather than stacked.
        /// </summary>
        private void SetTransferInfoItem(GridItemGoldBankTransferInfo gridItem, int idx)
        {
            gridItem.Idx = idx;

            NGUITools.AddMissingComponent<UIEventListener>(gridItem.AcceptBtn.gameObject).onClick = gridItem.OnAcceptBtnClick;
            NGUITools.AddMissingComponent<UIEventListener>(gridItem.DenyBtn.gameObject).onClick = gridItem.OnDeclinedBtnClick;

            TransferInfoData info = _transferInfoList[idx];
            gridItem.SetInfo(info);
        }

        /// <summary>
        /// Counts entries still in Created status; for example, statuses Created, Accepted, Created
        /// give 2.
        /// </summary>
        private int GetCountOfTransferWaitToAccept()
        {
            int count = _transferInfoList.Count;
            int countOfWait = 0;
            for (int i = 0; i < count; i++)
            {
                TransferInfoData info = _transferInfoList[i];
                if (info.ClientTransferStatus == BankDefine.TransferStatus.Created)
                {
                    countOfWait++;
                }
            }

            return countOfWait;
        }

        /// <summary>
        /// Returns the first Created entry at or after start, or Count when none is left; callers
        /// treat Count as the end of the sequence. For example, statuses Accepted, Created, Created
        /// give 1 from start 0 and 3 from start 3.
        /// </summary>
        private int GetNextTransferWaitIndex(int start)
        {
            int count = _transferInfoList.Count;
            for (int i = start; i < count; i++)
            {
                if (_transferInfoList[i].ClientTransferStatus == BankDefine.TransferStatus.Created)
                {
                    return i;
                }
            }

            return count;
        }
        #endregion

        #region CallBack function
        private void OnCloseBtnClick(GameObject obj)
        {
            SceneGlobal.Instance.PlaySound("game_click");

            Hide();
        }

        private void OnAllGetBtnClick(GameObject obj)
        {
            SceneGlobal.Instance.PlaySound("game_click");

            // Nothing is sent when no entry is pending, which also guarantees that the index
            // search below lands on a valid entry.
            if (GetCountOfTransferWaitToAccept() > 0)
            {
                SceneGlobal.Instance.Loading.Show(1f, true);

                LockManager.Instance.LockSystemUI("GoldBankPopupNotice");

                // The listener is added before the first request so its reply cannot be missed;
                // every exit path of the reply handler removes it.
                PlayerData.Instance.Bank.Event.AddListener(BankEventType.ReplyUpdateTransfer, ReplyBatchUpdateTransfer);

                _transferInfoListIndex = GetNextTransferWaitIndex(0);
                // Requests are sent one at a time starting at the first pending entry, and each later
                // one only after a reply.
                TransferInfoData info = _transferInfoList[_transferInfoListIndex];
                RpcSender.BankUpdateTransfer(info.Uid, (int)BankDefine.TransferStatus.Accepted);
            }
        }

        private void ReplyBatchUpdateTransfer(Game.Project.Player.Bank.BankEvent e)
        {
            // The first event parameter is the result code. Any nonzero value aborts the rest of
            // the sequence, leaving the popup open with the loading screen and lock released.
            int result = (int)e.paramsList[0];
            if (result != 0)
            {
                SceneGlobal.Instance.Loading.Hide();

                PlayerData.Instance.Bank.Event.RemoveListener(BankEventType.ReplyUpdateTransfer, ReplyBatchUpdateTransfer);
                LockManager.Instance.UnlockSystemUI("GoldBankPopupNotice");
                return;
            }

            // Searching from one past the entry just answered means the next step does not depend
            // on that entry's status changing in the local list.
            _transferInfoListIndex = GetNextTransferWaitIndex(_transferInfoListIndex + 1);

            // Example: with 3 pending entries, replies to the first two send the next request, and
            // the reply to the last finishes and shows the success message.
            if (_transferInfoListIndex < _transferInfoList.Count)
            {
                TransferInfoData info = _transferInfoList[_transferInfoListIndex];
                RpcSender.BankUpdateTransfer(info.Uid, (int)BankDefine.TransferStatus.Accepted);
            }
            else
            {
                SceneGlobal.Instance.Loading.Hide();

                LockManager.Instance.UnlockSystemUI("GoldBankPopupNotice");
                PlayerData.Instance.Bank.Event.RemoveListener(BankEventType.ReplyUpdateTransfer, ReplyBatchUpdateTransfer);

                EventDelegate.Callback finishCb = () =>
                {
                    string popupMessage = DefString.GetString(3152);
                    SceneGlobal.Instance.PopupWndMgr.MsgBox.ShowWithLogId(3152, popupMessage);
                };

                // The success message is queued to appear after the exit tween.
                Hide(finishCb);
            }
        }

        private void PlayTweener(bool isForward, EventDelegate.Callback finishCb = null)
        {
            // The in and out tweens lock under different keys, so each unlock matches its own
            // lock.
            string lockKey = "GoldBankPopupNotice" + (isForward ? "(in)" : "(out)");
            LockManager.Instance.LockAll(lockKey);

            EventDelegate.Callback tweenFinishCb = () =>
            {
                gameObject.SetActive(isForward);

                LockManager.Instance.UnlockAll(lockKey);

                // Rows are rebuilt only on entrance; on exit the object is just deactivated.
                if (isForward)
                {
                    ShowTransferInfoList();
                }
            };

            // Both callbacks are one-shot, so each Show or Hide queues its own. The state callback
            // is added first and runs before finishCb.
            EventDelegate.Add(_uiPlayTween.onFinished, tweenFinishCb, true);
            if (finishCb != null)
            {
                EventDelegate.Add(_uiPlayTween.onFinished, new EventDelegate(finishCb), true);
            }
            _uiPlayTween.tweenGroup = isForward ? 0 : 1;
            _uiPlayTween.Play(true);
        }
        #endregion
    }
}
