/*
 * Routes every dialog request to the global message-box panel. Each overload packs content,
 * buttons and a close callback into a QueryData and ends in Show(QueryData). That method plays a
 * sound, locks everything under the "MessageBox" key, and chains the unlock onto the close
 * callbacks. ShowWithLogId overloads first record a trace point with the id. The scroll-bar
 * variant uses its own panel and lock keys.
 */
using System;
using System.Collections.Generic;
using Game.Common;
using Game.Core.Util;
using Game.Core.Common;
using Game.Core.Scene;
using Game.Project.Data;
using TitanUtil;
using Game.Project.Manager;
using Game.Form.Table;
using UnityEngine;

namespace Game.Project.Global.Popup
{
    public class MessageBox
	{
		private SceneGlobal _sceneGlobal;

		public MessageBox(SceneGlobal sceneGlobal)
		{
			_sceneGlobal = sceneGlobal;
		}

		public bool SysMsgIsInShowing()
		{
			// The panel reports IsDone false while a box is still open.
			return (_sceneGlobal.PanelMsgBox.IsDone == false);
		}

		#region ShowWithLogId

		/// <summary>
		/// 顯示對話框(紀錄Log id)
		/// </summary>
		public void ShowWithLogId(int logId, string content, List<PopupBtnData> btns, Action cbClose = null)
		{
			SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.MESSAGE_BOX_SHOW, logId.ToString());

			Show(content, btns, cbClose);
		}


		/// <summary>
		/// 顯示對話框(紀錄Log id)
		/// </summary>
		public void ShowWithLogId(int logId, string content, Action cbClose)
		{
			SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.MESSAGE_BOX_SHOW, logId.ToString());

			Show(content, cbClose);
		}

		/// <summary>
		/// 顯示對話框(紀錄Log id)
		/// </summary>
		public void ShowWithLogId(int logId, string content)
		{
			SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.MESSAGE_BOX_SHOW, logId.ToString());

			Show(content);
		}

		/// <summary>
		/// 顯示對話框(紀錄Log id)
		/// </summary>
		public void ShowWithLogId(int logId, string content, float time, Action cbClose = null)
		{
			SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.MESSAGE_BOX_SHOW, logId.ToString());

			Show(content, time, cbClose);
		}

		/// <summary>
		/// 顯示對話框(紀錄Log id)
		/// </summary>
		public void ShowWithLogId(int logId, QueryData data)
		{
			SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.MESSAGE_BOX_SHOW, logId.ToString());

			Show(data);
		}
		#endregion

		#region Show
		public void Show(string content, List<PopupBtnData> btns, Action cbClose = null)
		{
			// Zero or more than three buttons are rejected with a warning, and then nothing shows
			// and cbClose never runs; a null list throws at Count.
			if (btns.Count <= 0 || btns.Count > 3)
			{
				Log.Warn("button amount is not correct.({0})", btns.Count);
				return;
			}

			// The popup manager may take the request instead, returning true, in which case
			// nothing is queued here.
			if (SingletonBase<SceneGlobal>.Instance.PopupWndMgr.CheckReplaceFromMessageBox(content, btns, cbClose))
			{
				DebugTracer.Debug(DebugTracer.KEY_POPUP_REPLACE, "MessageBox : " + content);
				return;
			}

			QueryData data = new QueryData();
			data.SetContent(content);
			data.SetBtn(btns);
			data.SetCloseCb(cbClose);

			Show(data);
		}

		public void Show(string content, Action cbClose)
		{
			// Single confirm button with no action of its own.
			PopupBtnData defaultBtn = new PopupBtnData(DefString.Confirm);
			List<PopupBtnData> btn = new List<PopupBtnData>();
			btn.Add(defaultBtn);

			if (SingletonBase<SceneGlobal>.Instance.PopupWndMgr.CheckReplaceFromMessageBox(content, btn, cbClose))
			{
				DebugTracer.Debug(DebugTracer.KEY_POPUP_REPLACE, "MessageBox : " + content);
				return;
			}

			QueryData data = new QueryData();
			data.SetContent(content);
			data.SetBtn(btn);
			data.SetCloseCb(cbClose);

			Show(data);
		}

		/// <summary>
		/// No close callback is set here, so closing runs only the unlock added in Show(QueryData).
		/// </summary>
		public void Show(string content)
		{
			PopupBtnData defaultBtn = new PopupBtnData(DefString.Confirm);
			List<PopupBtnData> btn = new List<PopupBtnData>();
			btn.Add(defaultBtn);

			if (SingletonBase<SceneGlobal>.Instance.PopupWndMgr.CheckReplaceFromMessageBox(content, btn, null))
			{
				DebugTracer.Debug(DebugTracer.KEY_POPUP_REPLACE, "MessageBox : " + content);
				return;
			}

			QueryData data = new QueryData();
			data.SetContent(content);
			data.SetBtn(btn);

			Show(data);
		}

		/// <summary>
		/// Timed box with no buttons; it skips the button-count check and the popup-manager replace
		/// check.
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
			// The lock is released only when the panel invokes the close callbacks, so a panel
			// that never closes keeps everything locked.
			SingletonBase<LockManager>.Instance.LockAll("MessageBox");

			Action cb = new Action(() =>
				{
					SingletonBase<LockManager>.Instance.UnlockAll("MessageBox");
				});
			// Appended rather than set, so any close callback already in data still runs.
			data.AddCloseCb(cb);

			_sceneGlobal.PanelMsgBox.Show(data);
		}
		#endregion

		public void Hide()
		{
			if (_sceneGlobal.PanelMsgBox == null)
			{
				return;
			}
			_sceneGlobal.PanelMsgBox.Hide();
		}

        public void ShowWithScrollBar(QueryData data)
        {
			SingletonBase<SceneGlobal>.Instance.PlaySound("sys_ui");
			// The "MessageScroll" key and the true flag must match the unlock calls below.
			SingletonBase<LockManager>.Instance.LockSystemUI("MessageScroll");
			SingletonBase<LockManager>.Instance.LockUI("MessageScroll", true);

            Action cb = new Action(() =>
            {
                SingletonBase<LockManager>.Instance.UnlockSystemUI("MessageScroll");
                SingletonBase<LockManager>.Instance.UnlockUI("MessageScroll",true);
            });
            // The unlock is added to the close callbacks, so the caller's own callback still runs.
            data.AddCloseCb(cb);

			_sceneGlobal.PanelMsgScroll.Show(data);
		}

        public void HideWithScrollBar()
        {
			if (_sceneGlobal.PanelMsgScroll == null)
			{
				return;
			}
			_sceneGlobal.PanelMsgScroll.Hide();
		}
		
		public void ClearMsgBoxQueue()
		{
			// Reaches the panel through the SceneGlobal singleton, not the stored _sceneGlobal.
			SingletonBase<SceneGlobal>.Instance.PanelMsgBox.ClearQueue();
		}

	}
}
