/*
 * Shows dialogs on the network-loading panel, packing content and buttons into a QueryData much
 * like the main message box. It has no trace logging and no popup-manager replace check, and it
 * locks both the system UI and the UI under "NetworkLoadingPopup" until the panel closes.
 */
using System;
using Game.Common;
using Game.Core.Scene;
using Game.Core.Common;
using Game.Project.Manager;
using Game.Project.Data;
using System.Collections.Generic;

namespace Game.Project.Global.Popup
{
	public class NetworkLoadingPopup
	{
		private SceneGlobal _sceneGlobal;

		public NetworkLoadingPopup(SceneGlobal sceneGlobal)
		{
			_sceneGlobal = sceneGlobal;
		}

		public bool SysMsgIsInShowing()
		{
			return (_sceneGlobal.PanelNetworkLoadingPopup.IsDone == false);
		}

		#region Show
		public void Show(string content, List<PopupBtnData> btns, Action cbClose = null)
		{
			// Accepts one to three buttons; otherwise it warns and shows nothing.
			if (btns.Count <= 0 || btns.Count > 3)
			{
				UnityEngine.Debug.LogWarningFormat("button amount is not correct.({0})", btns.Count);
				return;
			}

			QueryData data = new QueryData();
			data.SetContent(content);
			data.SetBtn(btns);
			data.SetCloseCb(cbClose);

			Show(data);
		}

		public void Show(string content)
		{
			PopupBtnData defaultBtn = new PopupBtnData(DefString.Confirm);
			List<PopupBtnData> btn = new List<PopupBtnData>();
			btn.Add(defaultBtn);

			QueryData data = new QueryData();
			data.SetContent(content);
			data.SetBtn(btn);
			
			Show(data);
		}

		/// <summary>
		/// Timed form with no buttons and no count check.
		/// </summary>
		public void Show(string content, float time, Action cbClose = null)
		{
			QueryData data = new QueryData();
			data.SetDelayTime(time);
			data.SetContent(content);
			data.SetBtn(null);
			data.SetCloseCb(cbClose);

			Show(data);
		}

		public void Show(QueryData data)
		{
			SingletonBase<SceneGlobal>.Instance.PlaySound("sys_ui");
			SingletonBase<LockManager>.Instance.LockSystemUI("NetworkLoadingPopup");
			SingletonBase<LockManager>.Instance.LockUI("NetworkLoadingPopup", true);

			Action cb = new Action(() =>
				{
					SingletonBase<LockManager>.Instance.UnlockSystemUI("NetworkLoadingPopup");
					SingletonBase<LockManager>.Instance.UnlockUI("NetworkLoadingPopup", true);
				});
			// Uses the unlock as the sole callback when none is set; otherwise it is added so the
			// caller's callback still runs.
			if (data.CloseCb == null)
				data.SetCloseCb(cb);
			else
				data.AddCloseCb(cb);

			_sceneGlobal.PanelNetworkLoadingPopup.Show(data);
		}
		#endregion

		public void Hide()
		{
			if (_sceneGlobal.PanelNetworkLoadingPopup == null)
			{
				return;
			}
			_sceneGlobal.PanelNetworkLoadingPopup.Hide();
		}
	}
}
