/*
 * Plays the UI sound through the SceneGlobal and shows the item tooltip panel for the given item;
 * Hide closes that panel.
 */
using UnityEngine;
using Game.Core.Common;
using Game.Core.Scene;
using Game.Project.Data;

namespace Game.Project.Global.Popup
{
    public class ItemTipInfo
    {
        SceneGlobal _sceneGlobal;

        public ItemTipInfo(SceneGlobal sceneGlobal)
        {
            _sceneGlobal = sceneGlobal;
        }

        public void Show(ItemDetail itemDetail)
        {
            _sceneGlobal.PlaySound("sys_ui");
            _sceneGlobal.PanelItemTipInfo.Show(itemDetail); 
        }

        public void Hide()
        {
            _sceneGlobal.PanelItemTipInfo.Hide();
        }
    }
}
