/*
 * Shows a popup for a single received item with a message line and one confirm button that runs a
 * caller callback and then closes the popup. Show stores the item, message, button text and
 * callback, then activates the panel. It then writes the button label and the item's name, amount
 * and icon before playing the in tween. Hide plays the out tween and deactivates the panel only
 * once it finishes; each tween holds a global input lock keyed by its direction until then.
 * FinishedCallback fires once when the panel is disabled.
 */
using UnityEngine;
using Game.Core.Common;
using Game.Core.Extension;
using Game.Core.Gui.Panel;
using Game.Core.Scene;
using Game.Project;
using Game.Project.Data;
using Game.Project.Manager;
using Game.Common;

namespace Game.Gui.Panel
{
    public class PanelGetOneItem : PanelBase
    {
        [SerializeField]
        private UIPlayTween _uiPlayTween;

        [SerializeField]
        private UISprite _icon;

        [SerializeField]
        private UISprite _iconMM;

        [SerializeField]
        private UISprite _iconStamp;

        [SerializeField]
        private UISprite _amountSp;

        [SerializeField]
        private UILabel _name;

        [SerializeField]
        private UILabel _amount;

        [SerializeField]
        private UILabel _contentText;

        [SerializeField]
        private UIButton _btn;

        [SerializeField]
        private UILabel _btnName;
        
        /// <summary>
        /// Set by Show and applied by SetBtn, so SetBtn must run after Show stores it.
        /// </summary>
        private string _btnText;

        private System.Action _btnCb;

        /// <summary>
        /// Set by Show and read by SetItemInfo; a null item makes SetItemInfo throw.
        /// </summary>
        private ItemDetail _itemDetail;

        #region Properties

        /// <summary>
        /// True once the panel object or any parent is inactive in the hierarchy.
        /// </summary>
        public bool IsDone { get { return !this.gameObject.activeInHierarchy; } }
        /// <summary>
        /// Invoked and then cleared in OnPanelDisable, so it fires at most once per assignment.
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
        /// The lock key differs for in and out, so the two directions hold separate locks; each
        /// onFinished delegate is added as one-shot and dropped after it fires. Group 0 shows and
        /// group 1 hides.
        /// </summary>
        private void PlayTweener(bool isForward, EventDelegate.Callback finishCb = null)
        {
            var lockKeyString = "GetOneItemPopupTween" + (isForward ? "(in)" : "(out)");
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
        /// Locks are requested before the early return, so a Show on an already open popup replaces
        /// neither the item, the text nor the callback.
        /// </summary>
        public void Show(ItemDetail itemDetail, string contentText, System.Action btnCb)
        {
            SingletonBase<LockManager>.Instance.LockSystemUI("GetOneItemPopup");
            SingletonBase<LockManager>.Instance.LockUI("GetOneItemPopup");

            if (this.IsActive)
            {
                return;
            }

            this._itemDetail = itemDetail;
            this._contentText.text = contentText;
            this._btnText = DefString.Confirm;
            this._btnCb = btnCb;

            if (!this.IsActive)
            {
                this.SetActive(true);
            }

            // Both calls read the fields assigned above, so they must follow those assignments.
            this.SetBtn();
            this.SetItemInfo();
            
            this.PlayTweener(true);
        }

        /// <summary>
        /// Releases the popup locks before the active check, so they are released even when the
        /// popup is already hidden; deactivation waits for the out tween.
        /// </summary>
        public void Hide()
        {
            SingletonBase<LockManager>.Instance.UnlockSystemUI("GetOneItemPopup");
            SingletonBase<LockManager>.Instance.UnlockUI("GetOneItemPopup");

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
        /// Runs the callback only when the confirm button's object was clicked, before hiding; the
        /// popup hides on every click.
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
            this._btn.gameObject.GetAddComponent<UJUIEventListener>().onClick = this.ClickButton;
        }

        private void SetBtn()
        {
            // Skips the label if either reference is unassigned.
            if (this._btn == null || this._btnName == null)
            {
                return;
            }

            this._btnName.text = this._btnText;
        }

        private void SetItemInfo()
        {
            this._name.text = this._itemDetail.Name;
            this._amount.text = this._itemDetail.Amount.ToString();
            // An amount of 7 gives one character and a width of 132 + 31 = 163; each extra digit
            // adds 31.
            this._amountSp.width = 132 + 31 * this._amount.text.Length;

            // Stamp items show the stamp pair, with the atlas chosen from CaseNo, which must
            // convert to an int; other items show Icon by sprite name.
            if (this._itemDetail.IsStamp())
            {
                this._icon.gameObject.SetActive(false);
                this._iconMM.gameObject.SetActive(true);
                this._iconStamp.gameObject.SetActive(true);
                GameFunc.SetMMIconAtlas(this._iconMM, System.Convert.ToInt32(this._itemDetail.CaseNo), 0);
            }
            else
            {
                this._icon.gameObject.SetActive(true);
                this._icon.spriteName = this._itemDetail.Icon;
                this._iconMM.gameObject.SetActive(false);
                this._iconStamp.gameObject.SetActive(false);
            }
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
