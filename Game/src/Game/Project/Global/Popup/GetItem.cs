/*
 * Plays the reward sound and shows the item-list reward panel. The list, an optional button
 * callback and the title/description flags pass straight through, and Hide closes the same panel.
 */
using UnityEngine;
using System.Collections.Generic;
using Game.Project.Data;
using Game.Core.Common;
using Game.Core.Scene;
using System;

namespace Game.Project.Global.Popup
{
    public class GetItem
    {
        private SceneGlobal _sceneGlobal;
        public GetItem(SceneGlobal sceneGlobal)
        {
            _sceneGlobal = sceneGlobal;
        }

        public void Show(List<ItemDetail> itemDetailList, System.Action btnCb = null, bool showTitle = true, bool showDescription = false)
        {
            SingletonBase<SceneGlobal>.Instance.PlaySound ("sys_getreward");
            _sceneGlobal.PanelGetItem.Show(itemDetailList, btnCb, showTitle, showDescription);
        }


        public void Hide()
        {
            _sceneGlobal.PanelGetItem.Hide();
        }
    }

}
