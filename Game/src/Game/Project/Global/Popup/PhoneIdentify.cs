/*
 * Shows the phone-verification panel only when the account is not yet bound, locking the UI until
 * the panel's close callback releases it.
 */
using System;
using Game.Core.Common;
using Game.Core.Scene;
using Game.Project.Manager;

namespace Game.Project.Global.Popup
{
	public class PhoneIdentify
	{
		private SceneGlobal _sceneGlobal;

		public PhoneIdentify(SceneGlobal sceneGlobal)
		{
			_sceneGlobal = sceneGlobal;
		}

		public void Show()
		{
            // An already bound account returns before any sound or lock, so nothing needs
            // unlocking.
            if (com.telveza.mars.TelephoneVerifyPlatform.Instance().IsBind())
            {
                return;
            }

			SingletonBase<SceneGlobal>.Instance.PlaySound("sys_ui");
			SingletonBase<LockManager>.Instance.LockSystemUI("PhoneIdentifyPopup");
			SingletonBase<LockManager>.Instance.LockUI("PhoneIdentifyPopup", true);

			Action cb = new Action(() =>
				{
					SingletonBase<LockManager>.Instance.UnlockSystemUI("PhoneIdentifyPopup");
					SingletonBase<LockManager>.Instance.UnlockUI("PhoneIdentifyPopup", true);
				});

			_sceneGlobal.PanelPhoneIdentify.Show(cb);
		}
		public void Hide()
		{
			_sceneGlobal.PanelPhoneIdentify.Hide();
		}
	}
}
