/*
 * Collects a name from a text input and reports confirm clicks to subscribers through its Event
 * dispatcher. Awake clears the input, disables the confirm button, creates the dispatcher and
 * hooks the input's change and the button's click. A click dispatches event id 1 with a
 * PanelNamingEvent whose Value is true.
 */
namespace Game.Gui.Panel
{
    using Game.Core;
    using Game.Core.Event;
    using Game.Core.Extension;
    using Game.Core.Gui.Panel;
    using UnityEngine;

    public sealed class PanelNaming : PanelBase
    {
        [SerializeField]
        private UIInput _nameInput;

        [SerializeField]
        private UIButton _confirmButton;

        public UIInput NameInput { get { return this._nameInput; } }

        public UIButton ConfirmButton { get { return this._confirmButton; } }

        /// <summary>
        /// Created in OnPanelAwake, so it is null before Awake runs and subscribers must attach
        /// after that.
        /// </summary>
        public EventDispatcher<PanelNamingEvent> Event { get; private set; }

        /// <summary>
        /// Empties the input and disables the confirm button; Awake calls it before hooking
        /// onChange.
        /// </summary>
        public void Reset()
        {
            this._nameInput.value = string.Empty;
            this._confirmButton.isEnabled = false;
        }

        protected override void OnPanelAwake()
        {
            this.Reset();

            this.Event = new EventDispatcher<PanelNamingEvent>();

            EventDelegate.Add(this._nameInput.onChange, new EventDelegate.Callback(this.OnChangeNameInput));
            this._confirmButton.gameObject.GetAddComponent<UIEventListener>().onClick = this.OnClickConfirmButton;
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
        }

        protected override void OnPanelDestroy()
        {
        }

        private void OnChangeNameInput()
        {
        }

        /// <summary>
        /// The event carries only true as Value, not the typed name; callers read the name through
        /// NameInput.
        /// </summary>
        private void OnClickConfirmButton(GameObject button) { this.Event.Dispatch(1, new PanelNamingEvent(true)); }
                
    }
}
