/*
 * A tip panel whose only behavior is its close button: Show and Hide toggle the panel, and the
 * button closes whichever sub-scene is current in the current scene.
 */
using UnityEngine;
using Game.Core.Gui.Panel;
using Game.Core.Scene;
using Game.Core.Extension;
using Game.Core.Common;
using Game.Project;
using Game.Project.Player;


namespace Game.Gui.Panel
{
    public class PanelDerbyTip : PanelBase
    {
        [SerializeField]
        private GameObject _btnClose;

        protected override void OnPanelAwake()
        {

        }

        protected override void OnPanelStart()
        {

        }

        protected override void OnPanelUpdate()
        {


        }

        protected override void OnPanelEnable()
        {
            // Wired on every enable by assignment, so re-enabling keeps a single handler; a panel
            // with no close button assigned just has no close action.
            if (_btnClose != null)
            {
                _btnClose.GetAddComponent<UJUIEventListener>().onClick = OnBtnCloseClick;
            }
        }

        protected override void OnPanelDisable()
        {

        }

        protected override void OnPanelDestroy()
        {
        }


        public void Show()
        {
            SetActive(true);
        }

        public void Hide()
        {
            SetActive(false);
        }

        private void OnBtnCloseClick(GameObject go)
        {
            SingletonBase<SceneManager>.Instance.CurScene.CloseCurSubScene();
        }
    }
}
