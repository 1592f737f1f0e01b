using System;
using Game.Core.Extension;
using Game.Project.Data;
using Game.Project.Manager;
using UnityEngine;

namespace Game.Gui.Component
{
    /// <summary>
    /// Popup inside the deposit panel that shows the item a product gives: its icon (or the
    /// character picture with a stamp for stamp items), name and explanation. A click anywhere on
    /// the popup closes it.
    /// </summary>
    public class UiDepositItemInfo : MonoBehaviour
    {
        private const string LOCK_KEY = "DepositItemInfo";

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
        private UIPlayTween _uiPlayTween;

        private void Awake()
        {
            gameObject.GetAddComponent<UJUIEventListener>().onClick = OnClick;
        }

        public void Show(ItemDetail itemDetail)
        {
            if (itemDetail == null)
            {
                return;
            }
            gameObject.SetActive(true);
            SetItemDetail(itemDetail);
            PlayTweener(true, null);
        }

        public void Hide()
        {
            if (!gameObject.activeSelf)
            {
                return;
            }
            PlayTweener(false, () =>
            {
                gameObject.SetActive(false);
            });
        }

        private void OnClick(GameObject go)
        {
            Hide();
        }

        private void SetItemDetail(ItemDetail itemDetail)
        {
            bool stamp = itemDetail.IsStamp();
            _icon.gameObject.SetActive(!stamp);
            _iconMM.gameObject.SetActive(stamp);
            _iconStamp.gameObject.SetActive(stamp);
            if (stamp)
            {
                GameFunc.SetMMIconAtlas(_iconMM, Convert.ToInt32(itemDetail.CaseNo), 0);
            }
            else
            {
                _icon.spriteName = itemDetail.Icon;
            }
            _name.text = itemDetail.Name;
            _explain.text = itemDetail.Explain;
        }

        /// <summary>
        /// Input stays locked while the popup moves; tween group 0 opens it, group 1 closes it.
        /// Without a tween the change is immediate.
        /// </summary>
        private void PlayTweener(bool isForward, EventDelegate.Callback finishCb)
        {
            if (_uiPlayTween == null)
            {
                if (finishCb != null)
                {
                    finishCb();
                }
                return;
            }
            string lockKey = LOCK_KEY + (isForward ? "(in)" : "(out)");
            LockManager.Instance.LockAll(lockKey);
            EventDelegate.Add(_uiPlayTween.onFinished, () =>
            {
                LockManager.Instance.UnlockAll(lockKey);
            }, true);
            if (finishCb != null)
            {
                EventDelegate.Add(_uiPlayTween.onFinished, finishCb, true);
            }
            _uiPlayTween.tweenGroup = isForward ? (int)PlayTweenGroup.Forward : (int)PlayTweenGroup.Backward;
            _uiPlayTween.Play(true);
        }
    }
}
