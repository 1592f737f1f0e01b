/*
 * Shows a popup with a searched player's name and credit, plus chat, bank and close buttons,
 * animated in and out by a UIPlayTween. Opening activates the panel, fills labels from
 * ChatManager's search results, stores the two callbacks, plays tween group 0 and takes a global
 * lock. Each button closes the popup through HideMessageBoardSearchFriend. That method plays group
 * 1 and, when the tween finishes, runs the button's callback, then deactivates the panel and
 * releases the global lock. Each tween also holds its own lock until it finishes.
 */
using Game.Common;
using Game.Core.Common;
using Game.Core.Extension;
using Game.Core.Scene;
using Game.Project.Data;
using Game.Project.Manager;
using UnityEngine;

namespace Game.Gui.Component
{
    public class UiMessageBoardSearchFriend : MonoBehaviour
    {
        #region Field
        [SerializeField]
        private UIPlayTween _uiPlayTween;

        [SerializeField]
        private UILabel _name;

        [SerializeField]
        private UISprite _vip;

        [SerializeField]
        private UILabel _credit;

        [SerializeField]
        private UISprite _creditIcon;

        [SerializeField]
        private UILabel _money;

        [SerializeField]
        private UIButton _chatBtn;
        [SerializeField]
        private UILabel _chatBtnName;

        [SerializeField]
        private UIButton _bankBtn;
        [SerializeField]
        private UILabel _bankBtnName;

        [SerializeField]
        private UIButton _closeBtn;

        /// <summary>
        /// Replaced by each show and run after the closing tween that the chat button starts.
        /// </summary>
        private System.Action _chatBtnCB;

        private System.Action _bankBtnCB;
        #endregion Field

        #region Function
        private void Awake()
        {
            _chatBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = ChatBtnOnClick;
            _bankBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = BankBtnOnClick;
            _closeBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = CloseBtnOnClick;
        }

        /// <summary>
        /// 顯示玩家訊息面板
        /// </summary>
        public void ShowMessageBoardSearchFriend(System.Action chatBtnCB, System.Action bankBtnCB)
        {
            if (!gameObject.activeSelf)
            {
                gameObject.SetActive(true);
            }
            Init();
            SetPlayerInfo();
            SetBtnCB(chatBtnCB,bankBtnCB);
            //面板動畫
            PlayTweener(true);
            //鎖定全域
            SingletonBase<LockManager>.Instance.LockGlobal("PlatformMessageBoardFriendPopup");
        }

        /// <summary>
        /// 隱藏玩家訊息面板
        /// </summary>
        public void HideMessageBoardSearchFriend(EventDelegate.Callback cb = null)
        {
            // Hiding an inactive panel does nothing, and the callback is not run.
            if (!gameObject.activeSelf)
            {
                return;
            }
            // The caller's callback runs before ClosePanel, so it executes while the global lock
            // from the show is still held.
            EventDelegate.Callback closeCallback = () =>
                {
                    if (cb != null)
                    {
                        cb();
                    }
                    ClosePanel();
                };
            PlayTweener(false, closeCallback);
        }

        private void Init()
        {
            _chatBtnName.text = DefString.GetString(3252);
            _bankBtnName.text = DefString.GetString(3255);
            _credit.text = DefString.GetString(3260);
            _vip.gameObject.SetActive(false);
            (base.gameObject.transform.Find("searchfriend/coin").GetComponent<UISprite>()).gameObject.SetActive(false);
            // The bank button follows the Transfer flag only when that key exists; otherwise it
            // keeps its current active state.
            if (GameRuntime.ContainServerEnable(ServerEnableKey.Transfer))
            {
                _bankBtn.gameObject.SetActive(GameRuntime.GetServerEnable(ServerEnableKey.Transfer));
            }
        }

        private void SetPlayerInfo()
        {
            _name.text = SingletonBase<ChatManager>.Instance.SearchPlayerName;
            Credit credit = SingletonBase<ChatManager>.Instance.SearchPlayerCredit;
            // Resetting the label first keeps values appended in earlier shows from piling up.
            _credit.text = DefString.GetString(3260);
            // A nonzero credit type shows that type's sprite. Type 0 clears the sprite and appends
            // the value in parentheses instead, so a value of 5 adds "(5)".
            if (credit.Type != 0)
            {
                string spriteName = CreditType.GetSpriteName(credit.Type);
                _creditIcon.spriteName = spriteName;
            }
            else
            {
                _credit.text += string.Format("({0})", SingletonBase<ChatManager>.Instance.SearchPlayerCredit.GetCredit());
                _creditIcon.spriteName = null;
            }
        }

        private void SetBtnCB(System.Action chatBtnCB, System.Action bankBtnCB)
        {
            _chatBtnCB = chatBtnCB;
            _bankBtnCB = bankBtnCB;
        }

        private void ClosePanel()
        {
            if(gameObject.activeSelf)
            {
                gameObject.SetActive(false);
            }

            // Releases the lock taken with the same key in ShowMessageBoardSearchFriend.
            SingletonBase<LockManager>.Instance.UnlockGlobal("PlatformMessageBoardFriendPopup");
        }
        private void PlayTweener(bool isForward, EventDelegate.Callback finishCb = null)
        {
            //lock 面板
            string lockKeyString = "PlatformMessageBoardFriendTween" + (isForward ? "(in)" : "(out)");
            // The key differs by direction, for example PlatformMessageBoardFriendTween(in), so
            // each direction's lock is released by its own finish handler.
            SingletonBase<LockManager>.Instance.LockAll(lockKeyString);
            EventDelegate.Callback onFinishCb = () => {
                //unlock 面板
                SingletonBase<LockManager>.Instance.UnlockAll(lockKeyString);
            };
            // Both handlers are added as one-shot, so each runs on the next finish only and does
            // not carry over to later tweens.
            EventDelegate.Add(_uiPlayTween.onFinished, onFinishCb, true);

            if (finishCb != null)
            {
                EventDelegate.Add(_uiPlayTween.onFinished, new EventDelegate(finishCb), true);
            }
            // Showing plays tween group 0 and hiding plays group 1.
            _uiPlayTween.tweenGroup = (isForward) ? 0 : 1;
            _uiPlayTween.Play(true);
        }

        private void ChatBtnOnClick(GameObject go)
        {
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");
            // The chat callback runs only after the closing tween finishes.
            HideMessageBoardSearchFriend(() => {
                _chatBtnCB();
            });
        }

        private void BankBtnOnClick(GameObject go)
        {
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");
            HideMessageBoardSearchFriend(() => {
                _bankBtnCB();
            });
        }

        private void CloseBtnOnClick(GameObject go)
        {
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");
            HideMessageBoardSearchFriend();
        }
        #endregion Function
    }
}
