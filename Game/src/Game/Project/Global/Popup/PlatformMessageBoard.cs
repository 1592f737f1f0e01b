/*
 * Forwards show and hide requests to the platform message-board panel.
 */
using Game.Core.Scene;

namespace Game.Project.Global.Popup
{
    public class PlatformMessageBoard
    {
        private SceneGlobal _sceneGlobal;

        public PlatformMessageBoard(SceneGlobal sceneGlobal)
        {
            _sceneGlobal = sceneGlobal;
        }

        public void Show()
        {
            _sceneGlobal.PanelPlatformMessageBoard.Show();
        }

        public void Hide()
        {
            // Hides with a null argument, so no callback is passed.
            _sceneGlobal.PanelPlatformMessageBoard.Hide(null);
        }
    }
}
