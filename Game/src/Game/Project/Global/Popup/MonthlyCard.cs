/*
 * Opens the three monthly-card views on the special popup panel. Each view locks the UI under one
 * shared "MonthCardPopup" key and hands the panel a callback that unlocks it. Because the key is
 * shared, opening a second view before the first unlocks reuses the same key.
 */
using System;
using Game.Project.Manager;
using Game.Core.Common;
using Game.Core.Scene;

namespace Game.Project.Global.Popup
{
    public class MonthlyCard
    {
        private SceneGlobal _sceneGlobal;

        public MonthlyCard(SceneGlobal sceneGlobal)
        {
            _sceneGlobal = sceneGlobal;
        }

        public void ShowBuyMonthlyCard()
        {
            // The unlock runs only when the panel invokes cb.
            SingletonBase<LockManager>.Instance.LockUI("MonthCardPopup", true);
            Action cb = new Action(() =>
            {
                SingletonBase<LockManager>.Instance.UnlockUI("MonthCardPopup", true);
            });

            _sceneGlobal.PanelSpecialPopup.ShowBuyMonthlyCard(cb);
        }

        public void ShowGetMonthlyCard(string msg)
        {

            SingletonBase<LockManager>.Instance.LockUI("MonthCardPopup", true);
            Action cb = new Action(() =>
            {
                SingletonBase<LockManager>.Instance.UnlockUI("MonthCardPopup", true);
            });

            _sceneGlobal.PanelSpecialPopup.ShowGetMonthlyCard(msg, cb);
        }

        public void ShowMonthlyCardInfo()
        {
            SingletonBase<LockManager>.Instance.LockUI("MonthCardPopup", true);
            Action cb = new Action(() =>
            {
                SingletonBase<LockManager>.Instance.UnlockUI("MonthCardPopup", true);
            });

            _sceneGlobal.PanelSpecialPopup.ShowMonthlyCardInfo(cb);
        }
        public void Hide()
        {
            // Hides the panel without unlocking here; the unlock depends on the panel calling the
            // callback it was given.
            _sceneGlobal.PanelSpecialPopup.Hide();
        }
    }
}
