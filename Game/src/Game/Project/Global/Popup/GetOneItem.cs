/*
 * Shows a single reward item, but first asks PopupManager whether the design table swaps this item
 * and amount for another popup.
 */
using UnityEngine;
using Game.Project.Data;
using Game.Core.Common;
using Game.Core.Scene;
using Game.Core.Util;
using Game.Common;
using Game.Project.Definition;

namespace Game.Project.Global.Popup
{
    public class GetOneItem
    {
        private SceneGlobal _sceneGlobal;
        public GetOneItem(SceneGlobal sceneGlobal)
        {
            _sceneGlobal = sceneGlobal;
        }

        public void Show(ItemDetail itemDetail, string contentText = null, System.Action btnCb = null)
        {
            SingletonBase<SceneGlobal>.Instance.PlaySound ("sys_getreward");

            // When a replacement popup was shown, only a debug trace is written and the normal
            // panel is skipped; the reward sound has already played either way.
            if (SingletonBase<SceneGlobal>.Instance.PopupWndMgr.CheckReplaceFromGetOneItem( itemDetail.Id, itemDetail.Amount, contentText,  btnCb ))
            {
                DebugTracer.Debug(DebugTracer.KEY_POPUP_REPLACE,"GetOneItem : [id]=" + itemDetail.Id + ", [Amount]=" + itemDetail.Amount  + ", [msg]=" + contentText );
                return;
            }

            _sceneGlobal.PanelGetOneItem.Show(itemDetail, contentText, btnCb);
        }

        public void Hide()
        {
            _sceneGlobal.PanelGetOneItem.Hide();
        }
    }
}
