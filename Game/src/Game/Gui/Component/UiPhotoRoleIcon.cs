/*
 * Role picker for the photo panel. It has two buttons (accompany and filter) and a scroll list of
 * role icons. InitIconScrollView must run first to gather the items, wire the handlers, and hide
 * the items. ShowRoleIconList loads the roles of a category, fills items up to the role count, and
 * resets bounds and scroll to the start. ShowChoosenRoleIconList redraws the same items for their
 * current grid index without resetting the scroll. roleInfoList and nowRoleId are shared by these
 * methods, the drag callback and the icon click handler, so icons always index into the last
 * loaded list. Button clicks report 0 or 1 through _btnCb, and icon clicks report a role id
 * through _iconCb.
 */
using System.Collections.Generic;
using Game.Common;
using Game.Core.Common;
using Game.Core.Form;
using Game.Core.Util;
using Game.Form.Row;
using Game.Form.Table;
using Game.Project;
using Game.Core.Extension;
using Game.Project.Data;
using Game.Core.Scene;
using Game.Project.Manager;
using Game.Project.Player;
using UnityEngine;
using System;

namespace Game.Gui.Component
{
    /// <summary>
    /// UiPhotoRoleIcon.cs
    /// 人物切换界面工具类
    /// </summary>
    public class UiPhotoRoleIcon : MonoBehaviour
    { 
        /// <summary>
        /// 列表筛选按钮
        /// </summary>
        [SerializeField]
        private UIButton _accompanyBtn;

        /// <summary>
        /// Its text is set once in Start from string 112.
        /// </summary>
        [SerializeField]
        private UILabel _accompanyBtnName;

        /// <summary>
        /// 列表筛选按钮
        /// </summary>
        [SerializeField]
        private UIButton _filterBtn;

        [SerializeField]
        private UILabel _filterBtnName;

        /// <summary>
        /// 列表
        /// </summary>
        [SerializeField]
        private UICustomScrollView _iconScrollview;

        [SerializeField]
        private UICustomGrid _iconGrid;

        /// <summary>
        /// 列表元素
        /// </summary>
        private UICustomScrollViewItem[] _iconScrollViewItems;

        /// <summary>
        /// 图标界面按钮回调
        /// </summary>
        private Action<int> _btnCb;

        /// <summary>
        /// 图标界面角色回调
        /// </summary>
        private Action<int> _iconCb;

        /// <summary>
        /// 列表包含的角色信息
        /// </summary>
        private List<RoleInfo> roleInfoList = new List<RoleInfo>();

        /// <summary>
        /// The role marked as chosen. The Show methods store it so that drag refreshes draw the
        /// same marker.
        /// </summary>
        private int nowRoleId;

        void Start()
        {
            // The label is filled before the listeners are attached. Both buttons share
            // OnBtnClick.
            SetAccompanyBtnName();

            _accompanyBtn.gameObject.AddMissingComponent<UJUIEventListener>().onClick = OnBtnClick;
            _filterBtn.gameObject.AddMissingComponent<UJUIEventListener>().onClick = OnBtnClick;
        }

        /// <summary>
        /// 设置筛选按钮的名称
        /// </summary>
        public void SetFilterBtnName(string name)
        {
            _filterBtnName.text = name;
        }
        
        /// <summary>
        /// 初始化图标列表
        /// </summary>
        public void InitIconScrollView()
        {
            _iconScrollViewItems = _iconGrid.GetComponentsInChildren<UICustomScrollViewItem>(true);
            _iconGrid.onDragChangeItem = RoleIconOnDragChange;
            foreach (var t in _iconScrollViewItems)
            {
                t.gameObject.AddMissingComponent<UIEventListener>().onClick = IconOnBtnClick;
                t.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 显示图标列表
        /// </summary>
        /// <param name="category">图标列表的种类 0常规 1类型 2专属  -1陪同</param>
        /// <param name="nowRoleId"></param>
        public void ShowRoleIconList(int category, int nowRoleId)
        {
            // Categories per the doc: 0 regular, 1 type, 2 exclusive, -1 accompany.
            roleInfoList = RoleFormDatas.GetRoleCategory(category);

            UICustomScrollViewItem item = null;
            for (var i = 0; i < _iconScrollViewItems.Length; i++)
            {
                // Items past the role count are hidden. Roles past the item count are drawn by the
                // drag callback by index.
                if (i >= roleInfoList.Count)
                {
                    _iconScrollViewItems[i].gameObject.SetActive(false);
                    continue;
                }
                item = _iconScrollViewItems[i];
                this.nowRoleId = nowRoleId;
                SetRoleIconSprite(item, roleInfoList[i].id, nowRoleId);
                item.gameObject.SetActive(true);
            }
            _iconGrid.Reposition();
            _iconScrollview.ResetPosition();
            // With no items at all, bounds and scroll are not touched.
            if (_iconScrollViewItems.Length == 0)
            {
                return;
            }
            // Bounds are sized from the role count, not the item count, so the scroll range covers
            // every role. Then the view jumps to the start.
            _iconScrollview.SetBoundsMinMax(_iconGrid, 150, 150, roleInfoList.Count);
            _iconScrollview.SetDragAmount(0, 0, true);
        }

        /// <summary>
        /// 显示已切换的图标列表
        /// </summary>
        /// <param name="category"></param>
        /// <param name="nowRoleId"></param>
        public void ShowChoosenRoleIconList(int category, int nowRoleId)
        {
            roleInfoList = RoleFormDatas.GetRoleCategory(category);

            UICustomScrollViewItem item = null;
            for (var i = 0; i < _iconScrollViewItems.Length; i++)
            {
                if (i >= roleInfoList.Count)
                {
                    _iconScrollViewItems[i].gameObject.SetActive(false);
                    continue;
                }
                item = _iconScrollViewItems[i];
                this.nowRoleId = nowRoleId;
                // Uses item.Index rather than i. Each item redraws for the role at its current
                // grid position and is hidden when that position is past the list, so a scrolled
                // list keeps its place.
                item.gameObject.SetActive(RoleIconOnDragChange(item.Index, item));
            }
        }

        /// <summary>
        /// 设置按钮回调
        /// </summary>
        public void SetBtnCb(Action<int> btnCb, Action<int> iconCb)
        {
            _btnCb = btnCb;
            _iconCb = iconCb;
        }

        #region Accompany
        private void SetAccompanyBtnName()
        {
            _accompanyBtnName.text = DefString.GetString(112);
        }
        #endregion

        /// <summary>
        /// 角色图标拖动回调
        /// </summary>
        private bool RoleIconOnDragChange(int idx, UICustomScrollViewItem item)
        {
            // Returns false for positions outside roleInfoList. Otherwise the item is redrawn for
            // the role at that position.
            if (idx < 0 || idx >= roleInfoList.Count)
            {
                return false;
            }

            SetRoleIconSprite(item, roleInfoList[idx].id, nowRoleId);
            
            return true;
        }

        private void OnBtnClick(GameObject obj)
        {
            SceneGlobal.Instance.PlaySound("game_click");
                    // Accompany reports 0 and filter reports 1. Any other sender is ignored.
                    if (obj == _accompanyBtn.gameObject)
                    {
                        _btnCb(0);
                    }
                    else if (obj == _filterBtn.gameObject)
                    {
                        _btnCb(1);
                    }
        }

        private void IconOnBtnClick(GameObject obj)
        {
            SceneGlobal.Instance.PlaySound("game_click");
            var uiCustomScrollViewItem = obj.GetComponent<UICustomScrollViewItem>();
            var index = uiCustomScrollViewItem.Index;
            // The item's Index is a position in roleInfoList, so the callback gets a role id, not
            // a slot number.
            var id = roleInfoList[index].id;
            if (obj == uiCustomScrollViewItem.gameObject)
            {
                _iconCb(id);
            }
            else
            {
                _iconCb(-1);
            }
        }

        /// <summary>
        /// 设置图标列表控件的贴图
        /// </summary>
        private void SetRoleIconSprite(UICustomScrollViewItem uiCustomScrollViewItem, int roleId, int nowRoleId)
        {
            var gridItemRoleIcon = uiCustomScrollViewItem.gameObject.GetAddComponent<GridItemRoleIcon>();

            // Frame 0 of the role's icon atlas.
            GameFunc.SetMMIconAtlas(gridItemRoleIcon.Icon, roleId, 0);
    
            var exist = RoleDataManager.CheckRoleDataExist(roleId);
            gridItemRoleIcon.Init();
            
            // Roles without player data get a black cover. The other markers below turn on only
            // when their condition holds.
            if (!exist)
            {
                gridItemRoleIcon.BlackBg.gameObject.SetActive(true);
            }

            if (roleId == SingletonBase<PlayerData>.Instance.Role.CharNo)
            {
                gridItemRoleIcon.Accompany.gameObject.SetActive(true);
            }

            if (roleId == nowRoleId)
            {
                gridItemRoleIcon.Choosen.gameObject.SetActive(true);
            }

            // The role-level "new" key is roleId * 100; for example, role 3 gives "300".
            // Per-clothes entries such as 301 are cleared in UiPhotoRoleClothes. This method only
            // reads the list.
            string id = (roleId * 100).ToString();
            if (SingletonBase<PlayerData>.Instance.Role.ClothesNewList.Contains(id))
            {
                gridItemRoleIcon.NewObj.gameObject.SetActive(true);
            }
        }
    }
}
