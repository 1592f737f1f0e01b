/*
 * Shows a reward popup for a received item over the player's current character art, and calls back
 * the action given at show time when its single button is pressed. SetItemInfo fills the item
 * display and is independent of ShowItemPopup. HideItemPopup plays the out-tween and runs an
 * optional callback after the popup is deactivated.
 */
namespace Game.Gui.Component {
    using System;
    using Game.Core.Common;
    using Game.Core.Scene;
    using Game.Project;
    using Game.Project.Data;
    using Game.Project.Manager;
    using UnityEngine;

    public class UiPhotoItempopup : MonoBehaviour {
        [SerializeField]
        private UIPlayTween _uiPlayTween;

        [SerializeField]
        private UILabel _itemName;

        [SerializeField]
        private UILabel _itemAmount;

        [SerializeField]
        private UISprite _itemIcon;

        [SerializeField]
        private UISprite _iconMM;

        [SerializeField]
        private UISprite _iconStamp;

        [SerializeField]
        private UISprite _role;

        [SerializeField]
        private UIButton _btn;

        [SerializeField]
        private UILabel _btnName;

        private Action _btnCb;

        private void Start() {
            _btn.gameObject.AddMissingComponent<UJUIEventListener>().onClick = OnBtnClick;
            // The button label is set once here to the shared confirm string.
            _btnName.text = Common.DefString.Confirm;

            gameObject.SetActive(false);
        }

        /// <summary>
        /// 顯示獲得的獎品彈窗
        /// </summary>
        public void ShowItemPopup(Action btnCb) {
            SingletonBase<SceneGlobal>.Instance.PlaySound("sys_getreward");
            gameObject.SetActive(true);
            // The character art is chosen from the player's current character and clothing numbers
            // on every show, so it reflects any change made since the last show.
            GameFunc.SetMMHalfAtlas(_role, SingletonBase<PlayerData>.Instance.Role.CharNo, SingletonBase<PlayerData>.Instance.Role.ClothNo);
            _btnCb = btnCb;
            PlayTweener(true);
        }

        /// <summary>
        /// 關閉獎品彈窗
        /// </summary>
        public void HideItemPopup(Action finishCb = null) {
            // finishCb runs only after the out-tween ends and the popup is deactivated, so a
            // caller can chain its next step after the popup is gone.
            PlayTweener(false, () => {
                gameObject.SetActive(false);
                if (finishCb != null) {
                    finishCb();
                }
            });
        }

        /// <summary>
        /// 顯示獎品資訊
        /// </summary>
        public void SetItemInfo(ItemDetail itemData) {
            // Stamp items show a character icon with a stamp overlay, using the item's CaseNo
            // converted to an int as the icon id; other items show their own icon sprite. Each
            // branch sets the visibility of all three sprites, so a reused popup never keeps the
            // previous item's visibility.
            if (itemData.IsStamp()) {
                _itemIcon.gameObject.SetActive(false);
                _iconMM.gameObject.SetActive(true);
                _iconStamp.gameObject.SetActive(true);
                GameFunc.SetMMIconAtlas(_iconMM, Convert.ToInt32(itemData.CaseNo), 0);
            }
            else {
                _itemIcon.gameObject.SetActive(true);
                _itemIcon.spriteName = itemData.Icon;
                _iconMM.gameObject.SetActive(false);
                _iconStamp.gameObject.SetActive(false);
            }
            _itemName.text = itemData.Name;
            _itemAmount.text = itemData.Amount.ToString();
        }

        private void OnBtnClick(GameObject obj) {
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");
            // Only the confirm button calls back, and the popup does not hide itself, leaving that
            // to the callback's owner.
            if (obj == _btn.gameObject) {
                _btnCb.Invoke();
            }
        }

        /// <summary>
        /// Same tween handling as the filter popup's, with its own lock keys "RoleItemPopup(in)"
        /// and "RoleItemPopup(out)". Input stays locked until the tween's one-shot finish handler
        /// unlocks it, and group 0 plays in while group 1 plays out.
        /// </summary>
        private void PlayTweener(bool isForward, EventDelegate.Callback finishCb = null) {
            var lockKeyString = "RoleItemPopup" + (isForward ? "(in)" : "(out)");
            SingletonBase<LockManager>.Instance.LockAll(lockKeyString);
            EventDelegate.Callback cb = delegate () {
                SingletonBase<LockManager>.Instance.UnlockAll(lockKeyString);
            };
            EventDelegate.Add(_uiPlayTween.onFinished, cb, true);
            if (finishCb != null) {
                EventDelegate.Add(_uiPlayTween.onFinished, new EventDelegate(finishCb), true);
            }
            if (isForward) {
                SingletonBase<SceneGlobal>.Instance.PanelTitle.Hide(true);
            }
            else {
                SingletonBase<SceneGlobal>.Instance.PanelTitle.Show();
            }
            _uiPlayTween.tweenGroup = isForward ? 0 : 1;
            _uiPlayTween.Play(true);
        }
    }
}
