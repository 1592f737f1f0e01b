/*
 * Shows a popup that lists received items in a scroll grid, with one confirm button that runs a
 * caller callback and then closes the popup. Show copies the item list, activates the panel,
 * labels the button, fills the grid's rows and plays the in tween. Hide plays the out tween and
 * deactivates the panel only once it finishes. Rows are the grid's children gathered on enable,
 * and the grid can ask OnDragChangeItem to fill a row from the same stored list. Each tween holds
 * a global input lock keyed by its direction until it finishes, and FinishedCallback fires once
 * when the panel is disabled.
 */
using System.Collections.Generic;
using UnityEngine;
using Game.Core.Extension;
using Game.Core.Scene;
using Game.Core.Common;
using Game.Core.Gui.Panel;
using Game.Project.Data;
using Game.Project;
using Game.Project.Manager;
using Game.Gui.Component;
using Game.Common;

namespace Game.Gui.Panel
{
    public class PanelGetItem : PanelBase
    {
        [SerializeField]
        private UIPlayTween _uiPlayTween;

        [SerializeField]
        private UIButton _btn;

        [SerializeField]
        private UILabel _btnName;

        [SerializeField]
        private UICustomScrollView _scrollView;

        [SerializeField]
        private UICustomGrid _grid;
        
        [SerializeField]
        private GameObject _titleObj;

        /// <summary>
        /// Every row under the grid, inactive ones included; gathered again each time the panel is
        /// enabled and read by ShowItemList.
        /// </summary>
        private UICustomScrollViewItem[] _scrollViewItems;

        /// <summary>
        /// The panel's own copy of the items; InitPanel starts it empty so index checks made before
        /// the first Show see a count of zero.
        /// </summary>
        private List<ItemDetail> _itemDetailList;

        private System.Action _btnCb;

        /// <summary>
        /// Set by each Show call; it switches row height, collider shape and description visibility
        /// together.
        /// </summary>
        private bool _showDescription;

        #region Properties

        /// <summary>
        /// True once the panel object or any parent is inactive in the hierarchy, for example after
        /// Hide's out tween has finished.
        /// </summary>
        public bool IsDone { get { return !this.gameObject.activeInHierarchy; } }
        /// <summary>
        /// One-shot hook: OnPanelDisable invokes it and then clears it, so each assignment fires at
        /// most once.
        /// </summary>
        public System.Action FinishedCallback { get; set; }

        #endregion

        #region LifeCycle

        protected override void OnPanelAwake()
        {
            this.InitPanel();
        }

        protected override void OnPanelStart()
        {
        }

        protected override void OnPanelUpdate()
        {
        }

        protected override void OnPanelEnable()
        {
            this.InitScrollView();
        }

        protected override void OnPanelDisable()
        {
            if (this.FinishedCallback != null)
            {
                this.FinishedCallback();
                this.FinishedCallback = null;
            }
        }

        protected override void OnPanelDestroy()
        {
        }

        #endregion

        #region UITweener

        /// <summary>
        /// The lock key differs for in and out, so the two directions hold separate locks, and the
        /// unlock plus the optional finishCb are queued on onFinished. The true argument makes each
        /// NGUI delegate one-shot, so it is removed after it fires. Tween group 0 is played for
        /// showing and group 1 for hiding.
        /// </summary>
        private void PlayTweener(bool isForward, EventDelegate.Callback finishCb = null)
        {
            var lockKeyString = "getItemPopupTween" + (isForward ? "(in)" : "(out)");
            SingletonBase<LockManager>.Instance.LockAll(lockKeyString);

            var onFinishedCb = new EventDelegate.Callback(() =>
            {
                SingletonBase<LockManager>.Instance.UnlockAll(lockKeyString);
            });

            EventDelegate.Add(this._uiPlayTween.onFinished, onFinishedCb, true);

            if (finishCb != null)
            {
                EventDelegate.Add(this._uiPlayTween.onFinished, new EventDelegate(finishCb), true);
            }

            this._uiPlayTween.tweenGroup = isForward ? 0 : 1;
            this._uiPlayTween.Play(true);
        }

        #endregion

        /// <summary>
        /// Locks are requested before the active check, so a repeat Show on an open popup returns
        /// without replacing the items or the callback.
        /// </summary>
        public void Show(List<ItemDetail> itemDetailList, System.Action btnCb, bool showTitle = true, bool showDescription = false)
        {
            SingletonBase<LockManager>.Instance.LockSystemUI("getItemPopup");
            SingletonBase<LockManager>.Instance.LockUI("getItemPopup");

            if (this.IsActive)
            {
                return;
            }

            // Copying through an array gives the panel its own list, so later changes to the
            // caller's list do not alter what rows and drags read; a null list throws at Count.
            var itemDetailArray = new ItemDetail[itemDetailList.Count];
            itemDetailList.CopyTo(itemDetailArray);
            this._itemDetailList = new List<ItemDetail>(itemDetailArray);
            this._btnCb = btnCb;

            if (!this.IsActive)
            {
                this.SetActive(true);
            }

            this._showDescription = showDescription;

            // ShowItemList reads _scrollViewItems, which only InitScrollView fills from
            // OnPanelEnable, so the panel must have been enabled before this runs.
            this.SetBtn();
            this.ShowItemList();
            this._titleObj.SetActive(showTitle);

            this.PlayTweener(true);
        }

        /// <summary>
        /// Unlocks come before the active check, so Hide on a hidden popup still releases the popup
        /// locks; deactivation waits for the out tween to finish.
        /// </summary>
        public void Hide()
        {
            SingletonBase<LockManager>.Instance.UnlockSystemUI("getItemPopup");
            SingletonBase<LockManager>.Instance.UnlockUI("getItemPopup");

            if (!this.IsActive)
            {
                return;
            }

            this.PlayTweener(false, () =>
            {
                this.SetActive(false);
            });
        }

        /// <summary>
        /// The caller's callback runs first and only when the confirm button's object was clicked;
        /// the popup hides on every click either way.
        /// </summary>
        private void ClickButton(GameObject go)
        {
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");

            if (go == this._btn.gameObject && this._btnCb != null)
            {
                this._btnCb();
            }

            this.Hide();
        }

        private void InitPanel()
        {
            this._itemDetailList = new List<ItemDetail>();

            // Plain assignment replaces any earlier onClick handler on this listener.
            this._btn.gameObject.GetAddComponent<UJUIEventListener>().onClick = this.ClickButton;
        }

        /// <summary>
        /// Does nothing if either reference is unassigned; otherwise shows the shared confirm text.
        /// </summary>
        private void SetBtn()
        {
            if (this._btn == null || this._btnName == null)
            {
                return;
            }

            this._btnName.text = DefString.Confirm;
        }

        /// <summary>
        /// Gathers rows with includeInactive true so hidden rows are found again, hooks the grid's
        /// fill callback, and hides every row until ShowItemList fills them.
        /// </summary>
        private void InitScrollView()
        {
            this._scrollViewItems = this._grid.GetComponentsInChildren<UICustomScrollViewItem>(true);
            this._grid.onDragChangeItem = OnDragChangeItem;

            foreach (var v in this._scrollViewItems)
            {
                v.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Fills rows in order and hides the surplus: with 5 rows and 3 items, rows 0 to 2 show
        /// items 0 to 2 and rows 3 and 4 are hidden.
        /// </summary>
        private void ShowItemList()
        {
            var i = 0;
            foreach (var item in this._scrollViewItems)
            {
                if (i >= this._itemDetailList.Count)
                {
                    item.gameObject.SetActive(false);
                    continue;
                }

                this.SetItemDetail(item, i);
                i++;
            }

            // Row height follows the description setting, 350 with it and 205 without, in line
            // with the collider heights set in SetItemDetail.
            this._grid.cellHeight = this._showDescription ? 350 : 205;
            this._grid.Reposition();
            this._scrollView.ResetPosition();
            // Bounds and drag amount are set only when the grid has at least one row.
            if (this._scrollViewItems.Length > 0)
            {
                this._scrollView.SetBoundsMinMax(this._grid, 700, 160, this._itemDetailList.Count);
                this._scrollView.SetDragAmount(0, 0, true);
            }
        }

        /// <summary>
        /// Reads the item at idx, so idx must lie inside _itemDetailList; the row must carry a
        /// BoxCollider2D or the collider lines throw.
        /// </summary>
        private void SetItemDetail(UICustomScrollViewItem uiCustomScrollViewItem, int idx)
        {
            var gridItemGetItem = uiCustomScrollViewItem.gameObject.GetAddComponent<GridItemGetItem>();
            var itemDetail = _itemDetailList[idx];

            // Stamp items hide the plain icon and show the two stamp sprites, with the atlas
            // picked from CaseNo, which must convert to an int; other items show their Icon by
            // sprite name.
            if (itemDetail.IsStamp())
            {
                gridItemGetItem.Icon.gameObject.SetActive(false);
                gridItemGetItem.IconMM.gameObject.SetActive(true);
                gridItemGetItem.IconStamp.gameObject.SetActive(true);
                GameFunc.SetMMIconAtlas(gridItemGetItem.IconMM, System.Convert.ToInt32(itemDetail.CaseNo), 0);
            }
            else
            {
                gridItemGetItem.Icon.gameObject.SetActive(true);
                gridItemGetItem.Icon.spriteName = itemDetail.Icon;
                gridItemGetItem.IconMM.gameObject.SetActive(false);
                gridItemGetItem.IconStamp.gameObject.SetActive(false);
            }

            gridItemGetItem.Name.text = itemDetail.Name;
            gridItemGetItem.Amount.text = itemDetail.Amount.ToString();
            // Badge width grows with the digit count: an amount of 25 gives text of length 2 and a
            // width of 132 + 31 * 2 = 194.
            gridItemGetItem.AmountSp.width = 132 + 31 * gridItemGetItem.Amount.text.Length;

            // With a description the collider is 700 by 350 at offset -85; without one it is 700
            // by 200 at offset -10.
            if (this._showDescription)
            {
                gridItemGetItem.Description.text = itemDetail.Explain;
                gridItemGetItem.Description.gameObject.SetActive(true);
                gridItemGetItem.GetComponent<BoxCollider2D>().offset = new Vector2(0, -85);
                gridItemGetItem.GetComponent<BoxCollider2D>().size = new Vector2(700, 350);
            }
            else
            {
                gridItemGetItem.Description.gameObject.SetActive(false);
                gridItemGetItem.GetComponent<BoxCollider2D>().offset = new Vector2(0, -10);
                gridItemGetItem.GetComponent<BoxCollider2D>().size = new Vector2(700, 200);
            }

            uiCustomScrollViewItem.gameObject.SetActive(true);
        }

        /// <summary>
        /// Called by the grid with an item index and a row; returns false for any index outside the
        /// stored list, including every index before the first Show, and true after filling the
        /// row.
        /// </summary>
        private bool OnDragChangeItem(int idx, UICustomScrollViewItem uiCustomScrollViewItem)
        {
            if (idx < 0 || idx >= this._itemDetailList.Count)
            {
                return false;
            }

            this.SetItemDetail(uiCustomScrollViewItem, idx);

            return true;
        }

        /// <summary>
        /// Returns null for every name.
        /// </summary>
        public object Lua_VarGetter(string varName)
        {
            return null;
        }

        /// <summary>
        /// Accepts any call and does nothing.
        /// </summary>
        public void Lua_FuncCall(string funcName, params object[] obj)
        {
        }
    }
}
