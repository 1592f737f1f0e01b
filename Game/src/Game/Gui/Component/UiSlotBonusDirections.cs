/*
 * Shows a dismissable message with a title sprite and text. Callers set TitleSpriteName,
 * DirectionsText and the callbacks, then call Show, which fills the widgets, activates the object
 * and schedules OnClickBtn after five seconds; the button runs the same method. OnEnable slides
 * the panel in only after Show, and OnDisable puts it back at the position recorded in Awake.
 * BtnCb runs at most once per assignment, because OnClickBtn clears it and cancels the pending
 * timeout.
 */
using System;
using UnityEngine;
using Game.Core.Common;
using Game.Project;
using Game.Project.Manager;
using Game.Project.Data;
using Game.Core.Util;
using Game.Core.Scene;

namespace Game.Gui.Component
{
    /// <summary>
    /// 獲得ゲームの説明の確認メッセージ
    /// </summary>
    public class UiSlotBonusDirections : MonoBehaviour
    {
        /// <summary>
        /// 表示座標へ移動するトゥイーン。
        /// </summary>
        [SerializeField]
        private TweenPosition _moveInPosTween;

        /// <summary>
        /// 初期座標へ移動するトゥイーン。
        /// </summary>
        [SerializeField]
        private TweenPosition _moveOutPosTween;

        /// <summary>
        /// Its click runs OnClickBtn, the same method the five-second timeout invokes.
        /// </summary>
        [SerializeField]
        private UIButton _btn;

        /// <summary>
        /// 説明文のラベル
        /// </summary>
        [SerializeField]
        private UILabel _directionsLabel;

        /// <summary>
        /// タイトルのスプライト
        /// </summary>
        [SerializeField]
        private UISprite _title;

        /// <summary>
        /// 非表示の座標
        /// </summary>
        private Vector3 _originalLocalPos;

        /// <summary>
        /// Read only when Show runs; Reset empties it.
        /// </summary>
        public string TitleSpriteName { get; set; }

        public string DirectionsText { get; set; }

        public System.Action BtnCb { get; set; }

        /// <summary>
        /// Called on enable; after Show it is called only when the in tween ends.
        /// </summary>
        public System.Action EnableCb { get; set; }

        /// <summary>
        /// Called each time the object is disabled, after its position is restored.
        /// </summary>
        public System.Action DisbleCb { get; set; }

        /// <summary>
        /// トゥイーンの移動を行うかどうか。
        /// </summary>
        private bool _needMoveInAndOut;

        void Awake()
        {
            // Recorded before Reset deactivates the object, so OnDisable always has a position to
            // restore.
            _originalLocalPos = gameObject.transform.localPosition;
            this.Reset();
            EventDelegate.Add(_btn.onClick, () =>
            {
                OnClickBtn();
            });
        }

        /// <summary>
        /// 有効化されているかどうか
        /// </summary>
        void OnEnable()
        {
            // The flag is true only after Show, so an enable from anywhere else calls EnableCb at
            // once, without the tween.
            if (_needMoveInAndOut)
            {
                if (_moveInPosTween == null)
                {
                    return;
                }
                _moveInPosTween.ResetToBeginning();
                // EnableCb is read when the tween ends, so a callback assigned in the meantime is
                // the one that runs.
                EventDelegate.Add(_moveInPosTween.onFinished, () =>
                {
                    if (EnableCb != null)
                    {
                        EnableCb();
                    }
                });
                _moveInPosTween.Play(true);
            }
            else
            {
                if (EnableCb != null)
                {
                    EnableCb();
                }
            }
        }

        /// <summary>
        /// 無効化されているかどうか
        /// </summary>
        void OnDisable()
        {
            // Restoring the Awake position means the next in tween starts from the hidden place.
            gameObject.transform.localPosition = _originalLocalPos;
            if (DisbleCb != null)
            {
                DisbleCb();
            }
        }

        /// <summary>
        /// リセット
        /// </summary>
        public void Reset()
        {
            this.TitleSpriteName = string.Empty;
            this.DirectionsText = string.Empty;
            // With the flag cleared, a later enable skips the tween and Hide deactivates at once.
            _needMoveInAndOut = false;
            gameObject.SetActive(false);
        }

        /// <summary>
        /// 表示する
        /// </summary>
        public void Show()
        {
            _title.spriteName = TitleSpriteName;
            _directionsLabel.text = DirectionsText;
            _needMoveInAndOut = true;
            gameObject.SetActive(true);
            // Invoke by method name: OnClickBtn runs after 5 seconds unless the button calls it
            // first, which cancels this timer.
            this.Invoke("OnClickBtn", 5.0f);
        }

        /// <summary>
        /// 非表示にする
        /// </summary>
        public void Hide()
        {
            // With no tween flag, or no out tween, the object is deactivated at once; otherwise it
            // is deactivated only when the out tween ends.
            if (_needMoveInAndOut)
            {
                if (_moveOutPosTween == null)
                {
                    gameObject.SetActive(false);
                    return;
                }
                _moveOutPosTween.ResetToBeginning();
                EventDelegate.Add(_moveOutPosTween.onFinished, () =>
                {
                    gameObject.SetActive(false);
                });
                _moveOutPosTween.Play(true);
            }
            else
            {
                gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// ボタンを押したときの処理
        /// </summary>
        private void OnClickBtn()
        {
            // BtnCb is cleared after the call, so the timeout and the button cannot both run it.
            if (BtnCb != null)
            {
                BtnCb();
                BtnCb = null;
            }

            if (this.IsInvoking("OnClickBtn"))
            {
                this.CancelInvoke("OnClickBtn");
            }
        }
    }
}
