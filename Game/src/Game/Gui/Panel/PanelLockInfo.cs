/*
 * Shows a lock panel with a sprite that, when clicked, toggles the visibility of a text label, but
 * only while clicking is enabled. Awake attaches the click handler to the sprite and hides the
 * panel. Show makes the panel visible with the label hidden. SetLabel and EnableClick set the text
 * and the click gate.
 */
using UnityEngine;

using Game;
using Game.Core;
using Game.Core.Gui.Panel;
using Game.Core.Extension;

namespace Game.Gui.Panel
{
    public class PanelLockInfo : PanelBase
    {
        [SerializeField]
        private UISprite _sprite;
        [SerializeField]
        private UILabel _label;

        /// <summary>
        /// Starts false, so clicks on the sprite do nothing until EnableClick(true) is called.
        /// </summary>
        private bool _enableClick;

        public PanelLockInfo()
        {

        }

        protected override void OnPanelAwake()
        {
            this._sprite.gameObject.GetAddComponent<UJUIEventListener>().onClick = OnClickLockBtn;
            this.SetActive(false);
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

        public void Show()
        {
            this._label.gameObject.SetActive(false);
            this.SetActive(true);
        }

        public void Hide()
        {
            this.SetActive(false);
        }

        public void SetLabel(string text_)
        {
            this._label.text = text_;
        }

        public void EnableClick(bool bValue)
        {
            this._enableClick = bValue;
        }

        private void OnClickLockBtn(GameObject go)
        {
            if (!this._enableClick)
            {
                return;
            }

            // Uses activeSelf, the label's own flag regardless of its parents, so each permitted
            // click flips it: hidden becomes shown, shown becomes hidden.
            bool bValue = this._label.gameObject.activeSelf ? false : true;
            this._label.gameObject.SetActive(bValue);
        }
    }
}
