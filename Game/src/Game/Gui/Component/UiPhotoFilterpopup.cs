/*
 * Shows a popup of filter buttons, hides it again, and reports which button was pressed as an
 * integer through a callback supplied at show time. Start wires the buttons, writes their labels
 * and hides the popup. ShowFilterPopup locks other UI, reveals buttons according to the role
 * category data and plays the in-tween. HideFilterPopup unlocks and plays the out-tween,
 * deactivating the popup only when the tween ends. Button i reports code i + 1 and the close
 * button reports 0, and SetFilterBtnName maps these same codes back to label strings.
 */
namespace Game.Gui.Component {
    using System;
    using Game.Core.Common;
    using Game.Core.Extension;
    using Game.Core.Scene;
    using Game.Core.Util;
    using Game.Form.Table;
    using Game.Project.Manager;
    using Game.Project.Player;
    using UnityEngine;

    public class UiPhotoFilterpopup : MonoBehaviour {
        [SerializeField]
        private UIPlayTween _uiPlayTween;

        /// <summary>
        /// Labels and buttons are matched by index, and ShowFilterBtn and SetFilterListBtnName
        /// address indices 0 to 7, so both arrays need at least eight entries.
        /// </summary>
        [SerializeField]
        private UILabel[] _filterListBtnName;

        [SerializeField]
        private UIButton[] _filterListBtn;

        [SerializeField]
        private UIButton _closeBtn;

        [SerializeField]
        private GameObject _btnObj;

        private Action<int> _btnCb;

        private void Start() {
            for (var i = 0; i < _filterListBtn.Length; i++) {
                _filterListBtn[i].gameObject.AddMissingComponent<UJUIEventListener>().onClick = OnBtnClick;
                // Buttons start hidden, and ShowFilterBtn decides on each show which of them
                // appear.
                _filterListBtn[i].gameObject.SetActive(false);
            }
            _closeBtn.gameObject.AddMissingComponent<UJUIEventListener>().onClick = OnBtnClick;

            SetFilterListBtnName();
            // The popup stays inactive until ShowFilterPopup is called.
            gameObject.SetActive(false);
        }

        public void ShowFilterPopup(Action<int> btnCb) {
            SingletonBase<SceneGlobal>.Instance.PlaySound("sys_ui");
            // The lock key "FilterPopup" must match the one HideFilterPopup releases, or these
            // locks stay held.
            SingletonBase<LockManager>.Instance.LockUI("FilterPopup", false);
            SingletonBase<LockManager>.Instance.LockSystemUI("FilterPopup");
            gameObject.SetActive(true);
            // The callback is replaced on every show, so each opening reports to the caller that
            // opened it.
            _btnCb = btnCb;
            ShowFilterBtn();
            PlayTweener(true);
        }

        /// <summary>
        /// 關閉篩選彈窗
        /// </summary>
        public void HideFilterPopup() {
            // UI locks are released at once, while the gameObject stays active until the out-tween
            // finishes.
            SingletonBase<LockManager>.Instance.UnlockUI("FilterPopup", false);
            SingletonBase<LockManager>.Instance.UnlockSystemUI("FilterPopup");
            PlayTweener(false, () => {
                gameObject.SetActive(false);
            });
        }

        /// <summary>
        /// Returns the label for a code sent by OnBtnClick, matching the text on the button that
        /// sends it. Code 2 comes from button 1, whose label is string 121, and this switch returns
        /// 121 for 2. Code 0 from the close button and any unknown code fall to the default string
        /// 113.
        /// </summary>
        public string SetFilterBtnName(int type) {
            string result = null;
            switch (type) {
                case 3:
                    result = Common.DefString.GetString(115);
                    break;
                case 4:
                    result = Common.DefString.GetString(116);
                    break;
                case 2:
                    result = Common.DefString.GetString(121);
                    break;
                case 5:
                    result = Common.DefString.GetString(117);
                    break;
                case 8:
                    result = Common.DefString.GetString(118);
                    break;
                case 6:
                    result = Common.DefString.GetString(119);
                    break;
                case 7:
                    result = Common.DefString.GetString(120);
                    break;
                case 1:
                    result = Common.DefString.GetString(114);
                    break;
                default:
                    result = Common.DefString.GetString(113);
                    break;
            }
            return result;
        }

        private void ShowFilterBtn() {
            _filterListBtn[0].gameObject.SetActive(true);
            _filterListBtn[1].gameObject.SetActive(true);
            _filterListBtn[2].gameObject.SetActive(true);
            _filterListBtn[3].gameObject.SetActive(true);
            _filterListBtn[4].gameObject.SetActive(true);
            _filterListBtn[5].gameObject.SetActive(true);
            // The first six buttons are always offered; buttons 6 and 7 appear only when their
            // role category has entries.
            var cateTimeData = RoleFormDatas.GetRoleCategory((int)CateTypeDef.CateTime);
            _filterListBtn[6].gameObject.SetActive(cateTimeData.Count != 0);
            var cateOtherData = RoleFormDatas.GetRoleCategory((int)CateTypeDef.CateOther);
            _filterListBtn[7].gameObject.SetActive(cateOtherData.Count != 0);
            // With both optional buttons hidden, the button row moves down 60 units; otherwise it
            // sits at its origin. It is set both ways on every show, so an earlier shift never
            // carries over.
            if (cateTimeData.Count == 0 && cateOtherData.Count == 0) {
                _btnObj.transform.localPosition = new Vector3(0, -60f, 0);
            }
            else {
                _btnObj.transform.localPosition = Vector3.zero;
            }
        }

        private void SetFilterListBtnName() {
            _filterListBtnName[0].text = Common.DefString.GetString(114);
            _filterListBtnName[1].text = Common.DefString.GetString(121);
            _filterListBtnName[2].text = Common.DefString.GetString(115);
            _filterListBtnName[3].text = Common.DefString.GetString(116);
            _filterListBtnName[4].text = Common.DefString.GetString(117);
            _filterListBtnName[5].text = Common.DefString.GetString(119);
            _filterListBtnName[6].text = Common.DefString.GetString(120);
            _filterListBtnName[7].text = Common.DefString.GetString(118);
        }

        private void OnBtnClick(GameObject obj) {
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");
            // The close button sends 0, which no filter button can produce, because those send
            // their index plus one and so start at 1.
            if (obj == _closeBtn.gameObject) {
                SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_PHOTO_FILTER_CLOSE);
                _btnCb.Invoke(0);
            }
            else {
                // Every button is checked rather than stopping at the first match; since the
                // buttons are distinct objects, at most one matches.
                for (int i = 0; i < _filterListBtn.Length; i++) {
                    if (obj == _filterListBtn[i].gameObject) {
                        _btnCb.Invoke(i + 1);
                    }
                }
            }
        }

        /// <summary>
        /// Locks all input under a key that differs for the in and out directions, and registers a
        /// one-shot handler on the tween's finish to unlock it, so a show followed by a hide
        /// releases each lock on its own. The optional finishCb is also added as one-shot, so
        /// handlers do not pile up over repeated shows. Tween group 0 plays the in-animation and
        /// group 1 the out-animation, and the panel title is hidden while the popup is open and
        /// shown again when it closes.
        /// </summary>
        private void PlayTweener(bool isForward, EventDelegate.Callback finishCb = null) {
            var lockKeyString = "FilterPopup" + (isForward ? "(in)" : "(out)");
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
