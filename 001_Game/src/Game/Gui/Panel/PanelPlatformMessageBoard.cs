using Game.Core.Gui.Panel;

namespace Game.Gui.Panel
{
    /// <summary>
    /// The platform notice board of the global panels: Show opens it, Hide closes it and then
    /// calls finishCb.
    /// </summary>
    public class PanelPlatformMessageBoard : PanelBase
    {
        public void Show()
        {
            if (IsActive)
            {
                return;
            }
            SetActive(true);
        }

        public void Hide(EventDelegate.Callback finishCb = null)
        {
            SetActive(false);
            if (finishCb != null)
            {
                finishCb.Invoke();
            }
        }
    }
}
