/*
 * Shows up to eight clothes slots for one role inside the photo panel and reports clicks to a
 * callback set through SetBtnCb. InitClothesScrollView must run before ShowRoleClothesList: it
 * gathers the grid items, wires the click and drag handlers, and hides every item.
 * ShowRoleClothesList fills the first eight items through SetClothesSprite, which reads the
 * clothes design table and player data, clears "new" markers, and records the last unlocked
 * clothes id so the list can scroll to it. Show and hide play a tween group while all input is
 * locked, and unlock it when the tween finishes. A click on an item passes its Index, and a click
 * on the black background passes -1.
 */
using Game.Core.Common;
using Game.Project;
using Game.Core.Extension;
using Game.Core.Form;
using Game.Common;
using Game.Form.Row;
using Game.Project.Manager;
using Game.Form.Table;
using Game.Project.Data;
using Game.Core.Scene;
using UnityEngine;
using System;
using Game.Core.Gui;
using Game.Gui.Panel;
using Game.Core.Gui.Panel;

namespace Game.Gui.Component
{
    /// <summary>
    /// UiPhotoRoleClothes.cs
    /// 人物衣服界面工具类
    /// </summary>
    public class UiPhotoRoleClothes : MonoBehaviour
    {
        /// <summary>
        /// 服装界面动态效果
        /// </summary>
        [SerializeField]
        private UIPlayTween _uiPlayTween;

        /// <summary>
        /// 服装滚动列表
        /// </summary>
        [SerializeField]
        private UICustomScrollView _clothesScrollview;

        /// <summary>
        /// 服装列表
        /// </summary>
        [SerializeField]
        private UICustomGrid _clothesGrid;

        /// <summary>
        /// 黑色背景
        /// </summary>
        [SerializeField]
        private UIButton _blackbg;

        /// <summary>
        /// 拍照界面
        /// </summary>
        private PanelPhoto _panelPhoto;

        /// <summary>
        /// 列表元素
        /// </summary>
        private UICustomScrollViewItem[] _clothesScrollViewItems;

        /// <summary>
        /// Limit on drag refreshes. RoleClothesOnDragChange only redraws items whose index is below
        /// this value. ShowRoleClothesList sets it from its argument.
        /// </summary>
        private int exchangeCount;

        /// <summary>
        /// 新解锁的收藏衣服Id，记录这个是为了让列表停留解锁的位置
        /// </summary>
        private int newOpenClothesId;

        /// <summary>
        /// 拍照界面衣服按钮回调
        /// </summary>
        private Action<int> _clothesCb;

        public UIButton Blackbg
        {
            get { return _blackbg; }
        }

        void Start()
        {
            // The background reuses the item click handler. It has no UICustomScrollViewItem, so
            // the handler maps it to -1.
            _blackbg.gameObject.AddMissingComponent<UJUIEventListener>().onClick = ClothesOnBtnClick;
            // Starts hidden. ShowRoleClothes activates the object again before it plays the
            // in-tween.
            gameObject.SetActive(false);
        }

        #region Base

        /// <summary>
        /// Activates the object first so the in-tween plays on a visible object. finishCb runs from
        /// the tween's onFinished, after the input lock has been queued for release.
        /// </summary>
        public void ShowRoleClothes(Action finishCb = null)
        {
            gameObject.SetActive(true);
            PlayTweener(true, () =>
            {
                if (finishCb != null)
                {
                    finishCb();
                }
            });
        }

        /// <summary>
        /// 隐藏服装界面
        /// </summary>
        public void HideRoleClothes(Action Cb = null)
        {
            // Deactivation waits for the out-tween to finish so the animation is seen. Cb runs
            // after the object is already inactive.
            PlayTweener(false, () =>
            {
                gameObject.SetActive(false);
                if (Cb != null)
                {
                    Cb();
                }
            });
        }

        #endregion

        #region Clothes

        /// <summary>
        /// 初始化服装列表
        /// </summary>
        public void InitClothesScrollView()
        {
            // Passing true also returns inactive children, so items hidden by an earlier call are
            // still found.
            _clothesScrollViewItems = _clothesGrid.GetComponentsInChildren<UICustomScrollViewItem>(true);
            // The grid calls this with an index and an item while dragging, and the item is
            // redrawn for that index.
            _clothesGrid.onDragChangeItem = RoleClothesOnDragChange;
            foreach (var t in _clothesScrollViewItems)
            {
                t.gameObject.AddMissingComponent<UJUIEventListener>().onClick = ClothesOnBtnClick;
                t.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 显示服装列表
        /// </summary>
        /// <param name="roleId">服装列表的id</param>
        public void ShowRoleClothesList(int roleId, int exchangeCount)
        {
            UICustomScrollViewItem item = null;
            _panelPhoto =
                SingletonBase<PanelManager>.Instance
                    .GetPanel("Panel_photo") as PanelPhoto;
            for (var i = 0; i < _clothesScrollViewItems.Length; i++)
            {
                // Only eight slots exist per role, clothes ids 1 to 8. UiPhotoRoleInfo counts the
                // same range. Extra items stay hidden.
                if (i >= 8)
                {
                    _clothesScrollViewItems[i].gameObject.SetActive(false);
                    continue;
                }
                // Set inside the loop, so an empty item array leaves NowRoleId and exchangeCount
                // unchanged. RoleClothesOnDragChange reads both later.
                _panelPhoto.NowRoleId = roleId;
                this.exchangeCount = exchangeCount;
                item = _clothesScrollViewItems[i];
                // Slot i shows clothes id i + 1.
                SetClothesSprite(item, roleId, i);
                item.gameObject.SetActive(true);
            }

            _clothesGrid.Reposition();
            _clothesScrollview.ResetPosition();
            // After an unlock, the list scrolls toward the newly opened clothes. Ids 4–5 move to
            // 0.6, and ids 6 and up move to the end. Lower ids stay at the start. newOpenClothesId
            // may still hold a value from an earlier fill if this one found no unlock.
            if (_panelPhoto.UnlockCompelete)
            {
                if (newOpenClothesId >= 4 && newOpenClothesId < 6)
                {
                    _clothesScrollview.SetDragAmount(0.6f, 0.6f, false);
                }
                else if (newOpenClothesId >= 6)
                {
                    _clothesScrollview.SetDragAmount(1, 1, false);
                }
            }
        }

        /// <summary>
        /// 设置按钮回调
        /// </summary>
        public void SetBtnCb(Action<int> btnCb)
        {
            _clothesCb = btnCb;
        }

        private void ClothesOnBtnClick(GameObject obj)
        {
            SceneGlobal.Instance.PlaySound("game_click");
            if (obj == null)
            {
                // A null sender is treated the same as the background and reports -1.
                _clothesCb(-1);
                return;
            }
            var uiCustomScrollViewItem = obj.GetComponent<UICustomScrollViewItem>();
            if (uiCustomScrollViewItem == null && obj == _blackbg.gameObject)
            {
                _clothesCb(-1);
            }
            else if (obj == uiCustomScrollViewItem.gameObject)
            {
                // Index is zero-based, so the callback gets clothesId - 1. For example, slot 0 is
                // clothes 1.
                var index = uiCustomScrollViewItem.Index;
                _clothesCb(index);
            }
        }

        /// <summary>
        /// 服装列表拖动回调
        /// </summary>
        private bool RoleClothesOnDragChange(int idx, UICustomScrollViewItem item)
        {
            // Indices outside the eight slots return false. Valid indices return true even when no
            // redraw happens.
            if (idx < 0 || idx >= 8)
            {
                return false;
            }
            // Indices at or above exchangeCount keep whatever the item showed before.
            if (idx < exchangeCount)
            {
                SetClothesSprite(item, _panelPhoto.NowRoleId, idx); 
            }
            
            return true;
        }

        /// <summary>
        /// 设置服装列表控件的贴图
        /// </summary>
        private void SetClothesSprite(UICustomScrollViewItem uiCustomScrollViewItem, int roleId, int index)
        {
            var clothesId = index + 1;
            // For role 3 and slot index 0: clothesId = 1 and clothesNo = 301. This number is the
            // design table key and the key in ClothesNewList.
            var clothesNo = roleId * 100 + clothesId;
            var designTable = SingletonBase<DesignTableManager>.Instance.GetDesignTable<RoleClothesDesignTable>();
            var designData = designTable.GetDesignData(clothesNo);
            var exist = RoleDataManager.CheckRoleClothesExist(roleId, clothesId);
            var unlockInfo = _panelPhoto.CheckClothes(roleId, clothesId);
            var clothesGrid = uiCustomScrollViewItem.gameObject.GetAddComponent<GridItemRoleClothes>();
            clothesGrid.Init();
            clothesGrid.ClothesName.text = designData.clothes_name;
            // Clothes 1, or any clothes of a role whose half atlas has been downloaded, shows its
            // real picture. Otherwise a placeholder sprite from the photo atlas is shown.
            if (clothesId == 1 || SingletonBase<ABDownloadManager>.Instance.IsMMHalfAtlasDownload(roleId))
            {
                GameFunc.SetMMHalfAtlas(clothesGrid.Clothes, roleId, clothesId);
            }
            else
            {
                GameFunc.SetAtlas(clothesGrid.Clothes, GuiPathDefine.CHARACTERHALFREPLACEROOT, "photo", "MM_half_0_0");
            }

            // Owned clothes have their black cover turned off. This code never turns the cover
            // back on.
            if (exist)
            {
                clothesGrid.BlackBg.gameObject.SetActive(false);
            }

            // When CheckClothes reports the clothes as unlocked, the lock overlay is shown and the
            // id is remembered for scrolling.
            if (unlockInfo)
            {
                newOpenClothesId = clothesId;
                clothesGrid.UnLockName.text = DefString.GetString(137);
                clothesGrid.Lock.gameObject.SetActive(true);
            }

            // Marks the clothes the player's current role is wearing. Both the role and the cloth
            // number must match.
            if (roleId == SingletonBase<PlayerData>.Instance.Role.CharNo && clothesId == SingletonBase<PlayerData>.Instance.Role.ClothNo)
            {
                clothesGrid.Accompany.gameObject.SetActive(true);
            }

            // The "new" badge shows once. The entry is removed and the list is saved as JSON to
            // ClientPrefs, so later refreshes, including drag refreshes, no longer show it.
            if (SingletonBase<PlayerData>.Instance.Role.ClothesNewList.Contains(clothesNo.ToString()))
            {
                clothesGrid.NewSprite.gameObject.SetActive(true);
                SingletonBase<PlayerData>.Instance.Role.ClothesNewList.Remove(clothesNo.ToString());
                string seria = Newtonsoft.Json.JsonConvert.SerializeObject(SingletonBase<PlayerData>.Instance.Role.ClothesNewList);
                ClientPrefs.ShowPhotoClothesNew = seria;
            }
        }
        
        #endregion

        #region PlayTweener

        private void PlayTweener(bool isForward, EventDelegate.Callback finishCb = null)
        {
            // Separate keys for in and out let each direction's lock be released by its own unlock
            // call.
            var lockKeyString = "PhotoRoleClothesTween" + (isForward ? "(in)" : "(out)");
            SingletonBase<LockManager>.Instance.LockAll(lockKeyString);

            //添加解锁回调
            EventDelegate.Callback unlockCb = delegate { SingletonBase<LockManager>.Instance.UnlockAll(lockKeyString); };
            // The unlock is added before finishCb, so the lock is queued to lift first. The true
            // argument makes both handlers one-shot, so they fire for this play only.
            EventDelegate.Add(_uiPlayTween.onFinished, unlockCb, true);

            if (finishCb != null)
            {
                EventDelegate.Add(_uiPlayTween.onFinished, new EventDelegate(finishCb), true);
            }

            // Group 0 is the in-animation and group 1 is the out-animation.
            _uiPlayTween.tweenGroup = isForward ? 0 : 1;
            _uiPlayTween.Play(true);
        }
        #endregion
    }
}
