/*
 * Shows the deposit panel while holding both the system-UI lock and the UI lock under one key, and
 * hands the panel a callback that releases them.
 */
using UnityEngine;
using Game.Core.Common;
using Game.Core.Scene;
using Game.Project.Definition;
using Game.Project.Manager;
using Game.Common;

namespace Game.Project.Global.Popup 
{
	public class Deposit
	{
		SceneGlobal _sceneGlobal;

		public Deposit(SceneGlobal sceneGlobal)
		{
			_sceneGlobal = sceneGlobal;
		}

		public void Show()
		{
			SingletonBase<SceneGlobal>.Instance.PlaySound ("sys_ui");
			SingletonBase<LockManager>.Instance.LockSystemUI("DepositPopup");
			SingletonBase<LockManager>.Instance.LockUI("DepositPopup", true);

			// Passed to the panel to release exactly the key and flag used to lock above; a
			// mismatch would leave a lock held.
			System.Action cb = () => {
				SingletonBase<LockManager>.Instance.UnlockSystemUI ("DepositPopup");
				SingletonBase<LockManager>.Instance.UnlockUI ("DepositPopup", true);
			};

			_sceneGlobal.PanelDeposit.Show(cb);
		}


		public void Hide()
		{
			_sceneGlobal.PanelDeposit.Hide();
		}
	}
}
