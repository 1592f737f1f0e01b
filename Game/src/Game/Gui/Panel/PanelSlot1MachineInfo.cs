/*
 * Shows a vertical list of machine information that is placed at the lobby's CurrentMachineNo when
 * it opens. Show and Hide play tweens and hold a UI lock while the list is open. PlayTween also
 * holds a full lock with an (in) or (out) key until its tween ends, and destruction releases all
 * three keys. Each time the list fills an item, OnUpdateMachineNumber estimates which machine is
 * being viewed. At most once per second, it requests the neighbouring page of machine data when
 * that machine nears an edge of its page.
 */
using UnityEngine;
using TitanUtil;
using Game.Common;
using Game.Core.Common;
using Game.Core.Gui.Panel;
using Game.Core.Util;
using Game.Core.Scene;
using Game.RpcImplement;
using Game.Project;
using Game.Project.Player;
using Game.Project.Manager;
using Game.Core.Extension;
using Game.Core.Asset;
using Game.Form.Table;
using Game.Gui.Component;

/// <summary>
/// PanelSlot1MachineInfo主要功能：
///     1. 顯示機台資訊列表，捲動時預取機台資料。
///     
///     預設這個Panel內的UI 皆為互動UI，並不做 EnableLock & DisableLock
/// </summary>
namespace Game.Gui.Panel
{
    public class PanelSlot1MachineInfo : PanelBase
    {
        const float _sendInterval = 1.0f;

        #region 預設欄位
        [SerializeField]
        UIButton _closeBtn = null;

        [SerializeField]
        private UIPlayTween _playTween = null;

        [SerializeField]
        private UjScrollView _scrollview = null;
        #endregion

        #region 建構子
        public PanelSlot1MachineInfo()
        {
        }
        #endregion

        #region PanelBase Methods
        protected override void OnPanelAwake()
        {
        }

        protected override void OnPanelStart()
        {
        }

        protected override void OnPanelEnable()
        {
            Init();
        }

        protected override void OnPanelDisable()
        {
            // Disabling releases the UI lock even when Hide was not called.
            SingletonBase<LockManager>.Instance.UnlockUI("slot1MachineInfo", false);
        }

        protected override void OnPanelUpdate()
        {
        }

        protected override void OnPanelDestroy()
        {
            // Releases the UI lock and both tween locks, in case the panel is destroyed before a
            // tween has finished.
            SingletonBase<LockManager>.Instance.UnlockUI("slot1MachineInfo", false);
            SingletonBase<LockManager>.Instance.UnlockAll("slot1MachineInfo(in)");
            SingletonBase<LockManager>.Instance.UnlockAll("slot1MachineInfo(out)");
        }
        #endregion

        #region Public Method
        public void Show()
        {
            PlayTween(true);
            SingletonBase<LockManager>.Instance.LockUI("slot1MachineInfo", false);
        }

        public void Hide()
        {
            PlayTween(false);
            SingletonBase<LockManager>.Instance.UnlockUI("slot1MachineInfo", false);
        }
        #endregion

        #region Private Method
        /// <summary>
        /// The finish callback is one-shot, so each tween releases only the lock it took; on hide
        /// it also deactivates the panel.
        /// </summary>
        private void PlayTween(bool forward)
        {
            string lockKeyString = "slot1MachineInfo" + (forward ? "(in)" : "(out)");
            SingletonBase<LockManager>.Instance.LockAll(lockKeyString);

            // 設置tween group
            _playTween.tweenGroup = forward ? 0 : 1;
            // 若關閉, 則設定false
            EventDelegate.Add(_playTween.onFinished, new EventDelegate.Callback(() =>
            {
                if (!forward)
                {
                    SetActive(false);
                }

                SingletonBase<LockManager>.Instance.UnlockAll(lockKeyString);
            }), true);
            // 若開啟, 則設定true
            if (forward)
            {
                SetActive(true);
            }

            _playTween.Play(true);
        }

        #region Init & Ends
        void Init()
        {
            InitScrollView();
            InitButton();
        }

        private void InitScrollView()
        {
            if (_scrollview == null)
            {
                Log.Warn("_scrollview is null.");
                return;
            }

            // Shift scrollview to the current machine.
            int sum = SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot1Data>().MachineSum;
            // Numbers below 3 are raised to 3, which results in no shift below.
            int focusId = PanelSlot1Lobby.CurrentMachineNo > 3 ? PanelSlot1Lobby.CurrentMachineNo : 3;
            // Reposition puts the view where the bar points, so the bar goes back to 0 first and
            // the offset below starts from the top.
            _scrollview.verticalScrollBar.value = 0f;
            _scrollview.Reposition(null);
            // Passing idx + 1 lets item refreshes drive the page prefetch in
            // OnUpdateMachineNumber.
            _scrollview.SetContent<GridItemSlot1MachineInfo>(sum, (obj, idx) =>
            {
                obj.OnUpdateItem(idx);
                OnUpdateMachineNumber(idx + 1);
            }, false/*is reset to zero*/);

            // Moves the content up and the clip offset down by (focusId - 3) rows; for example,
            // focusId 10 with cellHeight 100 shifts both by 700. Unlike the lobby strip, this
            // shift runs on every enable.
            float move = _scrollview.transform.localPosition.y + (focusId - 3) * _scrollview.cellHeight;
            _scrollview.transform.localPosition = new Vector3(_scrollview.transform.localPosition.x, move, _scrollview.transform.localPosition.z);
            move = _scrollview.GetComponent<UIPanel>().clipOffset.y - (focusId - 3) * _scrollview.cellHeight;
            _scrollview.GetComponent<UIPanel>().clipOffset = new Vector2(_scrollview.GetComponent<UIPanel>().clipOffset.x, move);
        }

        /// <summary>
        /// 取真实的当前机台编号
        /// </summary>
        /// <param name="number"></param>
        private void OnUpdateMachineNumber(int number)
        {
            // An item number above the current estimate sets the estimate to two below that item.
            // An item number below it sets the estimate to three above that item. An equal number
            // leaves it unchanged.
            if(_currentMachineNo < number)
            {
                _currentMachineNo = number - 2;
            }
            else if(_currentMachineNo > number)
            {
                _currentMachineNo = number + 3;
            }
            if (_lastSendTime + _sendInterval < Time.time)
            {
                // 获取当前在第几页
                int perPage = SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot1Data>().CountPerPage;
                // Pages here are counted from 0 by integer division, while the request takes a
                // page counted from 1, so page is the previous page and page + 2 the next one.
                // With 30 per page, machine 35 gives page 1 and lies below 30 + 10, so page 1 is
                // requested. Machine 55 lies above 60 - 10, so page 3 is requested if it exists.
                int page = _currentMachineNo / perPage;

                // 机台总数
                int barSum = SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot1Data>().MachineSum;
                // Number of pages, rounded up: 100 machines at 30 per page give 4.
                barSum = (barSum + perPage - 1) / perPage;

                // 如果页号不是预取的页数，则预取数据
                // 预取后面一页
                if (_currentMachineNo < page * perPage + perPage / 3 && page > 0)
                {
                    RpcSender.MachineDataList((uint)page);
                    // The timer restarts only when a request was actually sent.
                    _lastSendTime = Time.time;
                }
                else if (_currentMachineNo > (page + 1) * perPage - perPage / 3 && page + 1 < barSum)
                {
                    RpcSender.MachineDataList((uint)(page + 2));
                    _lastSendTime = Time.time;
                }
            }
        }

        private void InitButton()
        {
            // CloseBtn
            _closeBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = OnBtnCloseClick;
        }
        #endregion

        #region 更新
        /// <summary>
        /// Both fields start at 0 and are not reset on enable, so the estimate carries over between
        /// openings.
        /// </summary>
        float _lastSendTime;
        //记录当前正在操作的机台
        int _currentMachineNo;
        #endregion

        #region 點擊事件
        private void OnBtnCloseClick(GameObject go)
        {
            // Closing goes through the scene manager's current sub-scene, not through Hide.
            SingletonBase<SceneManager>.Instance.CurScene.CloseCurSubScene();
        }
        #endregion
        #endregion
    }
}
