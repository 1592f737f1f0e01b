/*
 * Forwards a show request to the first-deposit panel on the SceneGlobal passed at construction; it
 * offers no Hide.
 */
using UnityEngine;
using Game.Core.Common;
using Game.Core.Scene;
using Game.Project.Manager;
using Game.Form.Table;

namespace Game.Project.Global.Popup
{
    public class FirstDeposit
    {
        private SceneGlobal _sceneGlobal;

        public FirstDeposit(SceneGlobal sceneGlobal)
        {
            _sceneGlobal = sceneGlobal;
        }

        public void Show()
        {
            _sceneGlobal.PanelFirstDeposit.Show();
        }
    }
}
