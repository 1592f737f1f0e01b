/*
 * Shows the player's VIP rank in a popup. The first time it opens in a month for a rank that has
 * an extra bonus, it shows the bonus amount as well. Show activates the panel, takes a UI lock
 * under "VipCertificate", fills the labels and plays tween group 0. Hide plays group 1, and only
 * when that ends does it run ClosePanel, which notifies the lobby popup manager, releases the UI
 * lock and deactivates. Each tween also holds a LockAll key with an "(in)" or "(out)" suffix until
 * it finishes, and the close button goes through the current scene's CloseCurSubScene rather than
 * calling Hide.
 */
using TitanUtil;
using UnityEngine;
using Game.Core.Extension;
using Game.Core.Gui.Interface;
using Game.Core.Common;
using Game.Core.Scene;
using Game.Project.Manager;
using Game.Form.Table;
using Game.Form.Row;
using Game.Project;
using Game.Common;

namespace Game.Gui.Panel
{
    using Game.Core.Form;

    public class PanelVipCertificate : Game.Core.Gui.Panel.PanelBase
    {
        [SerializeField]
        private UIButton _descriptionBtn;

        [SerializeField]
        private UILabel _descriptionLabel;

        [SerializeField]
        private UIButton _closeBtn;

        [SerializeField]
        private UIPlayTween _uiPlayTween;

        [SerializeField]
        private UILabel _contentLabel;

        protected override void OnPanelAwake()
        {
        }

        protected override void OnPanelStart()
        {
        }

        protected override void OnPanelEnable()
        {
        }

        protected override void OnPanelDisable()
        {
        }

        protected override void OnPanelUpdate()
        {
        }

        protected override void OnPanelDestroy()
        {
        }

        /// <summary>
        /// 顯示
        /// </summary>
        public void Show()
        {
            // Returning here keeps a second Show from taking the UI lock twice.
            if (IsActive)
            {
                return;
            }

            if (!IsActive)
            {
                SetActive(true);
            }

            // Paired with UnlockUI in ClosePanel, which uses the same key and flag.
            SingletonBase<LockManager>.Instance.LockUI("VipCertificate", false);

            InitPanel();
            
            PlayTweener(true);

        }

        /// <summary>
        /// 關閉
        /// </summary>
        public void Hide()
        {
            if (!IsActive)
            {
                return;
            }

            // The callback delays ClosePanel until the out tween finishes, so the panel stays
            // visible and locked while the tween runs. A Hide on an inactive panel does nothing.
            PlayTweener(false, () => ClosePanel());
        }

        /// <summary>
        /// 初始化面板內容
        /// </summary>
        private void InitPanel()
        {
            #region 按鍵
            // AddMissingComponent reuses the listener, and onClick is assigned rather than added,
            // so repeated Show calls keep one handler per button.
            _descriptionBtn.gameObject.AddMissingComponent<UIEventListener>().onClick = OnDescriptionBtnClick;
            _closeBtn.gameObject.AddMissingComponent<UIEventListener>().onClick = OnCloseBtnClick;
            #endregion

            #region UI文字
            // VIP等級
            int vipRank = SingletonBase<PlayerData>.Instance.Info.VipRank;
            // String 3201 takes the rank as its first placeholder.
            string title = string.Format(DefString.GetString(3201), vipRank.ToString());

            int extraValue = SingletonBase<DesignTableManager>.Instance.GetDesignTable<VipDesignTable>().GetExtraBonusByVipRank(vipRank);

            // Clearing the flag makes the bonus text a one-time message: later Shows in the same
            // session display only the title. A rank with no extra bonus never clears the flag.
            if (extraValue > 0 && SingletonBase<PlayerData>.Instance.Vip.FirstLoginThisMonth)
            {
                SingletonBase<PlayerData>.Instance.Vip.FirstLoginThisMonth = false;

                // "N0" adds group separators and no decimals, so 12000 becomes "12,000" under an
                // English culture.
                _contentLabel.text = string.Format(DefString.GetString(3202), title, extraValue.ToString("N0"));
            }
            else
            {
                _contentLabel.text = title;
            }
            
            _descriptionLabel.text = DefString.GetString(3203);
            #endregion
        }

        /// <summary>
        ///  關閉面板
        /// </summary>
        private void ClosePanel()
        {
            // 可以去檢查是否還須打開下一個Popup，如果沒有在切換狀態
            SingletonBase<PlayerData>.Instance.PlatformLobbyPopupManager.Event.Dispatch(1);

            SingletonBase<LockManager>.Instance.UnlockUI("VipCertificate", false);
            SetActive(false);
        }

        /// <summary>
        /// VIP內容說明點擊
        /// </summary> 
        private void OnDescriptionBtnClick(GameObject go)
        {
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");
            // Opens the VIP list panel over this one, which stays open.
            SingletonBase<SceneGlobal>.Instance.PanelVipList.Show();
        }

        /// <summary>
        /// 關閉按鈕被點擊
        /// </summary>
        /// <param name="go">被點擊之物件</param>
        private void OnCloseBtnClick(GameObject go)
        {
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");
            // Closing goes through the scene rather than Hide, so this panel's tween and
            // ClosePanel run only if the scene calls back into them.
            SingletonBase<SceneManager>.Instance.CurScene.CloseCurSubScene();
        }

        /// <summary>
        /// 播放UITweener
        /// </summary>
        private void PlayTweener(bool isForward, EventDelegate.Callback finishCb = null)
        {
            // Separate keys, such as "VipCertificate(in)", let an in lock and an out lock exist at
            // once.
            string lockKeyString = "VipCertificate" + (isForward ? "(in)" : "(out)");

            SingletonBase<LockManager>.Instance.LockAll(lockKeyString);

            EventDelegate.Callback unlockCb = () => SingletonBase<LockManager>.Instance.UnlockAll(lockKeyString);
            // Added one-shot and ahead of finishCb, so the input lock is released on every finish
            // and no handler is left for the next tween.
            EventDelegate.Add(_uiPlayTween.onFinished, unlockCb, true);

            if (finishCb != null)
            {
                EventDelegate.Add(_uiPlayTween.onFinished, new EventDelegate(finishCb), true);
            }

            // Show uses group 0 and Hide uses group 1; both play forward.
            _uiPlayTween.tweenGroup = isForward ? 0 : 1;
            _uiPlayTween.Play(true);

        }
    }
}
