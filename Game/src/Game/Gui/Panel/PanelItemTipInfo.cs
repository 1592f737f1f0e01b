/*
 * Shows a tooltip panel for one item. Show fills the icon, name and explanation from an ItemDetail
 * and plays the in-tween. A click on the panel runs Hide, which plays the out-tween and
 * deactivates the panel when it ends. While open, the system UI and UI are locked under "ItemTip",
 * and each tween also locks all input under a direction-specific key until it finishes.
 * Deactivation fires FinishedCallback once, so callers can wait on it or poll IsDone.
 */
using System;
using Game.Common;
using Game.Core.Common;
using Game.Core.Extension;
using Game.Core.Gui.Interface;
using Game.Core.Gui.Panel;
using Game.Core.Scene;
using Game.Core.Util;
using Game.Project.Manager;
using TitanUtil;
using UnityEngine;
using Game.Project.Data;

namespace Game.Gui.Panel
{
    public class PanelItemTipInfo : PanelBase
    {
        [SerializeField]
        private UILabel _name;

        [SerializeField]
        private UILabel _explain;

        [SerializeField]
        private UISprite _icon;

        [SerializeField]
        private UISprite _iconMM;

        [SerializeField]
        private UISprite _iconStamp;

        [SerializeField]
        private UILabel _text;

        [SerializeField]
        private UIPlayTween _uiPlayTween;

        public bool IsDone
        {
            get
            {
                // Done means the panel object is inactive, which happens after ClosePanel runs at
                // the end of the out-tween.
                return !gameObject.activeInHierarchy;
            }
        }

        public Action FinishedCallback { get; set; }

        protected override void OnPanelAwake()
        {
            InitPanel();
        }

        protected override void OnPanelStart()
        {
        }

        protected override void OnPanelUpdate()
        {
        }

        protected override void OnPanelEnable()
        {
        }

        protected override void OnPanelDisable()
        {
            // The callback is cleared after running so a later disable does not call it again;
            // callers set it anew for each showing.
            if (null != FinishedCallback) {
                FinishedCallback();
                FinishedCallback = null;
            }
        }

        protected override void OnPanelDestroy()
        {
        }
       
        /// <summary>
        /// 顯示道具Panel
        /// </summary>
        public void Show( ItemDetail itemDetail)
        {
            // The locks are taken before the active check, so they are taken even when the panel
            // is already showing.
            LockManager.Instance.LockSystemUI("ItemTip");
            LockManager.Instance.LockUI("ItemTip",true);

            if (IsActive)
            {
                return;
            }

            if (!IsActive)
            {
                SetActive(true);
            }
            SetItemDetail(itemDetail);
            PlayTweener(true);
        }

        /// <summary>
        /// 隱藏道具Panel
        /// </summary>
        public void Hide()
        {
            // The locks are released before the inactive check and before the out-tween starts.
            LockManager.Instance.UnlockSystemUI("ItemTip");
            LockManager.Instance.UnlockUI("ItemTip",true);

            if (!IsActive)
            {
                return;
            }

            // ClosePanel runs from the tween's finished event, so the panel stays visible until
            // the out-animation ends.
            PlayTweener(false, () =>
            {
                ClosePanel();
            });
        }

        private void ClickButton(GameObject go)
        {
            Hide();
        }

        private void InitPanel()
        {
            // The listener sits on the panel's own object, so a click anywhere on it closes the
            // tip.
            gameObject.GetAddComponent<UIEventListener>().onClick = ClickButton;
        }

        private void ClosePanel()
        {
            SetActive(false);
        }

        /// <summary>
        /// 設置道具資訊
        /// </summary>
        /// <param name="itemDetail"></param>
        private void SetItemDetail(ItemDetail itemDetail)
        {
            // Stamp items use the MM icon atlas, indexed by CaseNo converted to an integer, plus a
            // stamp overlay. All other items show the sprite named by Icon.
            if (itemDetail.IsStamp())
            {
                _icon.gameObject.SetActive(false);
                _iconMM.gameObject.SetActive(true);
                _iconStamp.gameObject.SetActive(true);
                GameFunc.SetMMIconAtlas(_iconMM, Convert.ToInt32(itemDetail.CaseNo), 0);
            }
            else
            {
                _icon.gameObject.SetActive(true);
                _icon.spriteName = itemDetail.Icon;
                _iconMM.gameObject.SetActive(false);
                _iconStamp.gameObject.SetActive(false);
            }
            _name.text = itemDetail.Name;
            // NGUI reads the leading [000000] as a colour code, so the explanation is drawn in
            // black.
            _explain.text = string.Format("[000000]{0}", itemDetail.Explain);

            // The extra text label is hidden for every item.
            _text.gameObject.SetActive(false);
        }

        /// <summary>
        /// 播放動畫
        /// </summary>
        /// <param name="isForward"></param>
        private void PlayTweener(bool isForward, EventDelegate.Callback finishCb = null)
        {
			// Separate keys for in and out let each tween's finished handler release only the lock
			// that tween took.
			string lockKeyString = "ItemTip" + (isForward?"(in)":"(out)");
			LockManager.Instance.LockAll(lockKeyString);
			EventDelegate.Callback cb = delegate() {
				LockManager.Instance.UnlockAll(lockKeyString);
			};
			// Handlers are added with the one-shot flag, so NGUI drops them after the next finish
			// and they do not pile up across showings.
			EventDelegate.Add (_uiPlayTween.onFinished, cb, true);
			if(finishCb != null)
				EventDelegate.Add (_uiPlayTween.onFinished, new EventDelegate (finishCb),true);
			// Tween group 0 holds the in-animation and group 1 the out-animation; Play(true) runs
			// the chosen group forward.
			_uiPlayTween.tweenGroup = isForward ?  0 : 1;
			_uiPlayTween.Play (true);
        }
    }
}
