/*
 * Forwards amount-picker show and hide requests to the panel held by the SceneGlobal given at
 * construction; the OK callback receives the picked amount as a uint.
 */
using UnityEngine;
using Game.Core.Common;
using Game.Core.Scene;
using Game.Core.Util;
using Game.Project.Data;
using System;

namespace Game.Project.Global.Popup 
{
    public class AmountPick 
    {

        SceneGlobal _sceneGlobal;

        public AmountPick(SceneGlobal sceneGlobal)
        {
            _sceneGlobal = sceneGlobal;
        }

        public void Show(ItemDetail itemDetail, string okBtnText, string cancelBtnText, Action<uint> okBtnCb, Action cancelBtnnCb)
        {
            _sceneGlobal.PanelAmountPick.Show(itemDetail, okBtnText, cancelBtnText, okBtnCb, cancelBtnnCb);
        }

        public void Hide()
        {
            _sceneGlobal.PanelAmountPick.Hide();
        }
    }
}
