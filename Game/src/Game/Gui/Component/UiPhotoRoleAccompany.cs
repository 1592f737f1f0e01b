/*
 * Shows a scrolling list of role icons and reports the player's choice through a callback given at
 * show time. Start wires the close button, sets the title and collects the grid's prebuilt items
 * once. ShowRoleIconList refills those items from the role category data on every show, and while
 * dragging, the grid asks RoleIconOnDragChange to redraw an item for another list index. The
 * callback receives either the close code or the chosen role's id. roleInfoList is the shared
 * index-to-role table read by the list, the drag handler and the click handler.
 */
namespace Game.Gui.Component {
    using System;
    using System.Collections.Generic;
    using Game.Common;
    using Game.Core.Common;
    using Game.Core.Extension;
    using Game.Core.Scene;
    using Game.Project;
    using Game.Project.Manager;
    using Game.Project.Player;
    using UnityEngine;

    public class UiPhotoRoleAccompany : MonoBehaviour {
        [SerializeField]
        private UIPlayTween _uiPlayTween;

        [SerializeField]
        private UIButton _closeBtn;

        [SerializeField]
        private UILabel _title;

        [SerializeField]
        private UICustomScrollView _scrollview;

        [SerializeField]
        private UICustomGrid _grid;

        /// <summary>
        /// Fixed pool of item views found under the grid in InitIconScrollView; items past the role
        /// count are hidden.
        /// </summary>
        private UICustomScrollViewItem[] _scrollViewItems;

        private Action<int> _btnCb;

        /// <summary>
        /// Replaced on every ShowRoleIconList, and the click and drag handlers index into it, so it
        /// must match what is displayed.
        /// </summary>
        private List<RoleInfo> roleInfoList = new List<RoleInfo>();

        private void Start() {
            _closeBtn.gameObject.AddMissingComponent<UJUIEventListener>().onClick = OnBtnClick;
            _title.text = Common.DefString.GetString(135);
            InitIconScrollView();
            gameObject.SetActive(false);
        }

        public void ShowAccompanyPopup(int nowRoleId, Action<int> btnCb) {
            SingletonBase<SceneGlobal>.Instance.PlaySound("sys_ui");
            SingletonBase<LockManager>.Instance.LockUI("AccompanyPopup", false);
            SingletonBase<LockManager>.Instance.LockSystemUI("AccompanyPopup");
            gameObject.SetActive(true);
            _btnCb = btnCb;
            ShowRoleIconList();
            PlayTweener(true);
        }

        /// <summary>
        /// Unlocks the UI and system UI under the same key ShowAccompanyPopup locked, then
        /// deactivates the popup only when the out-tween ends.
        /// </summary>
        public void HideAccompanyPopup() {
            SingletonBase<LockManager>.Instance.UnlockUI("AccompanyPopup", false);
            SingletonBase<LockManager>.Instance.UnlockSystemUI("AccompanyPopup");
            PlayTweener(false, () => {
                gameObject.SetActive(false);
            });
        }

        public void ShowRoleIconList() {
            // Items are filled in order: with 4 roles and 10 pooled items, items 0 to 3 show roles
            // 0 to 3 and items 4 to 9 are hidden.
            roleInfoList = RoleFormDatas.GetRoleCategory((int)CateTypeDef.CateRole);
            UICustomScrollViewItem item = null;
            for (int i = 0; i < _scrollViewItems.Length; i++) {
                if (i >= roleInfoList.Count) {
                    _scrollViewItems[i].gameObject.SetActive(false);
                    continue;
                }
                item = _scrollViewItems[i];
                SetRoleIconSprite(item, roleInfoList[i].id);
                item.gameObject.SetActive(true);
            }

            // The grid is laid out again and the scroll position reset before bounds are set, so a
            // reopened list starts at drag position zero with bounds for the new count.
            _grid.Reposition();
            _scrollview.ResetPosition();
            // Bounds are set only when the pool has items, and ScrollBarCount supplies the number
            // of six-icon pages.
            if (_scrollViewItems.Length != 0) {
                _scrollview.SetBoundsMinMax(_grid, 1030f, 120f, ScrollBarCount());
                _scrollview.SetDragAmount(0, 0, true);
            }
        }

        private void InitIconScrollView() {
            // Passing true includes inactive children, so items that are already inactive are
            // still found.
            _scrollViewItems = _grid.GetComponentsInChildren<UICustomScrollViewItem>(true);
            _grid.onDragChangeItem = RoleIconOnDragChange; //拖移時要更換顯示

            foreach (var item in _scrollViewItems) {
                // Items use UIEventListener while the close button uses UJUIEventListener, but
                // both route to OnBtnClick.
                item.gameObject.AddMissingComponent<UIEventListener>().onClick = OnBtnClick;
                item.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Redraws an item for list index idx; it returns false without touching the item when idx
        /// falls outside roleInfoList, for example -1 or a value equal to the role count.
        /// </summary>
        private bool RoleIconOnDragChange(int idx, UICustomScrollViewItem item) {
            if (idx < 0 || idx >= roleInfoList.Count) {
                return false;
            }
            SetRoleIconSprite(item, roleInfoList[idx].id);
            return true;
        }

        /// <summary>
        /// 按鈕事件
        /// </summary>
        private void OnBtnClick(GameObject obj) {
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");
            if (obj == _closeBtn.gameObject) {
                _btnCb.Invoke((int)AccompanyButtonEvent.Close);
            }
            else {
                // The item's own Index, not its position in the pool, selects the entry in
                // roleInfoList whose id is sent.
                var itemScrollViewItem = obj.GetComponent<UICustomScrollViewItem>();
                var itemIndex = itemScrollViewItem.Index;
                var itemRoleId = roleInfoList[itemIndex].id;
                if (obj == itemScrollViewItem.gameObject) {
                    _btnCb.Invoke(itemRoleId);
                }
            }
        }

        private void SetRoleIconSprite(UICustomScrollViewItem uiCustomScrollViewItem, int roleId) {
            // Overlays are only switched on here, after Init. They are a dark background for a
            // role with no role data, the accompany marker for the player's current character, and
            // the new marker when the clothes-new list holds the role id times 100 as text, for
            // example "1200" for role 12.
            var script = uiCustomScrollViewItem.gameObject.GetAddComponent<GridItemRoleIcon>();
            GameFunc.SetMMIconAtlas(script.Icon, roleId, 0);
            var exist = RoleDataManager.CheckRoleDataExist(roleId);
            script.Init();
            if (!exist) {
                script.BlackBg.gameObject.SetActive(true);
            }
            if (roleId == SingletonBase<PlayerData>.Instance.Role.CharNo) {
                script.Accompany.gameObject.SetActive(true);
            }
            var newId = (roleId * 100).ToString();
            if (SingletonBase<PlayerData>.Instance.Role.ClothesNewList.Contains(newId)) {
                script.NewObj.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Rounds up the role count divided by six: 12 roles give 2, 13 give 3, and 0 gives 0.
        /// </summary>
        private int ScrollBarCount() {
            var roleCount = roleInfoList.Count;
            var _maskingCount = 0;
            if (roleCount % 6 == 0) {
                _maskingCount = roleCount / 6;
            }
            else {
                _maskingCount = roleCount / 6 + 1;
            }
            return _maskingCount;
        }

        /// <summary>
        /// Same locking tween routine as the other popups, keyed "AccompanyPopup(in)" and
        /// "AccompanyPopup(out)". The finish callback is one-shot, so the deactivation passed by
        /// HideAccompanyPopup runs once.
        /// </summary>
        private void PlayTweener(bool isForward, EventDelegate.Callback finishCb = null) {
            var lockKeyString = "AccompanyPopup" + (isForward ? "(in)" : "(out)");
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
