/*
 * Displays a modal message box from QueryData, with content text, one to three buttons, an
 * optional auto-hide delay and a close callback. Show displays the data, or queues it if a box
 * with data is already up. Hide plays the out tween, and when that finishes it runs CloseCb and
 * then ClosePanel. ClosePanel clears the current data, cancels any timed Hide, deactivates the
 * panel and shows the next queued entry. Each tween holds a LockManager lock until it finishes,
 * and InitPanel (run on awake) must create the queue and tween before Show is used.
 */
using System.Collections.Generic;
using UnityEngine;
using Game.Core;
using Game.Core.Common;
using Game.Core.Scene;
using Game.Core.Extension;
using Game.Core.Util;
using Game.Project.Manager;
using Game.Core.Gui.Panel;
using Game.Project.Data;
using Game.Form.Table;

namespace Game.Gui.Panel
{
	public class PanelMessageBox : PanelBase
	{
		/// <summary>
		/// True once the panel's GameObject is inactive in the hierarchy, for example after
		/// ClosePanel deactivates it.
		/// </summary>
		public bool IsDone { get { return !gameObject.activeInHierarchy; } }

		[SerializeField] private UILabel _content;
		[SerializeField] private UIButton _rightBtn;
		[SerializeField] private UILabel _rightBtnText;
		[SerializeField] private UIButton _middleBtn;
		[SerializeField] private UILabel _middleBtnText;
		[SerializeField] private UIButton _leftBtn;
		[SerializeField] private UILabel _leftBtnText;
		private UIPlayTween _playTween;
		/// <summary>
		/// Key of the lock taken by the latest tween; its finish callback sets it back to null.
		/// </summary>
		private string _pendingLockKey;

		private QueryData _curQueryData;
		private Queue<QueryData> _queryQueue;

		protected override void OnPanelAwake()
		{
			InitPanel();
		}

		protected override void OnPanelStart()
		{
		}

		protected override void OnPanelUpdate()
		{
		}

		protected override void OnPanelEnable()
		{
		}

		protected override void OnPanelDisable()
		{
		}

		protected override void OnPanelDestroy()
		{
		}

		private void PlayTweener(bool isForward, EventDelegate.Callback finishCb = null)
		{
			// The key is "MsgBoxTween(in)" or "MsgBoxTween(out)", so the in and out tweens lock
			// under separate keys.
			string lockKeyString = "MsgBoxTween" + (isForward ? "(in)" : "(out)");
			// Release the lock of a tween whose finish callbacks are dropped below.
			if (_pendingLockKey != null)
			{
				LockManager.Instance.UnlockAll(_pendingLockKey);
			}
			_pendingLockKey = lockKeyString;
			LockManager.Instance.LockAll(lockKeyString);
			EventDelegate.Callback unlockAll = delegate ()
			{
				LockManager.Instance.UnlockAll(lockKeyString);
				_pendingLockKey = null;
			};
			// Clearing drops the finish callbacks of any tween still playing, which is why its
			// pending lock is released first.
			_playTween.onFinished.Clear();
			EventDelegate.Add(_playTween.onFinished, unlockAll, true);
			if (finishCb != null)
			{
				EventDelegate.Add(_playTween.onFinished, new EventDelegate(finishCb), true);
			}
			// Group 0 holds the in tweens and group 1 the out tweens.
			_playTween.tweenGroup = isForward ? 0 : 1;
			_playTween.Play(true);
		}

		public void Show(QueryData queryData)
		{
			// Data is queued only while a box with data is visible; otherwise the new data is
			// shown at once.
			if (IsActive && _curQueryData != null)
			{
				_queryQueue.Enqueue(queryData);
				return;
			}
			_curQueryData = queryData;
			if (!IsActive)
			{
				SetActive(true);
			}
			
			SetContent();
			SetBtn();
			// A nonzero DelayTime schedules Hide by name; ClosePanel cancels it if the box closes
			// earlier.
			if (_curQueryData != null && _curQueryData.DelayTime != 0)
			{
				Invoke("Hide", _curQueryData.DelayTime);
			}

			PlayTweener(true);
		}

		public void Hide()
		{
			// Once the panel is inactive, a timed or repeated Hide does nothing.
			if (!IsActive)
				return;

			PlayTweener(false, delegate ()
			{
				if(_curQueryData != null && _curQueryData.CloseCb != null)
				{
					_curQueryData.CloseCb();
				}
				ClosePanel();
			});
		}

		public void ClearQueue()
		{
			if (_queryQueue != null)
			{
				_queryQueue.Clear();
			}
		}

		private void ClickButton(GameObject go)
		{
			SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");
			List<PopupBtnData> btns = _curQueryData.Btns;
			System.Action callback = null;
			// The button-to-index mapping matches SetBtn: right takes Btns[0], a sole middle takes
			// Btns[0], and with three buttons middle takes Btns[1] and left takes Btns[2].
			if (btns.Count == 1)
			{
				if (go == _middleBtn.gameObject)
				{
					SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_MESSAGE_BOX_MIDDLE_BTN);
					callback = _curQueryData == null ? null : _curQueryData.Btns[0].Callback;
				}
			}
			else if (btns.Count == 2)
			{
				if (go == _rightBtn.gameObject)
				{
					SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_MESSAGE_BOX_RIGHT_BTN);
					callback = _curQueryData == null ? null : _curQueryData.Btns[0].Callback;
				}
				if (go == _leftBtn.gameObject)
				{
					SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_MESSAGE_BOX_LEFT_BTN);
					callback = _curQueryData == null ? null : _curQueryData.Btns[1].Callback;
				}
			}
			else if (btns.Count == 3)
			{
				if (go == _rightBtn.gameObject)
				{
					SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_MESSAGE_BOX_RIGHT_BTN);
					callback = _curQueryData == null ? null : _curQueryData.Btns[0].Callback;
				}
				if (go == _middleBtn.gameObject)
				{
					SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_MESSAGE_BOX_MIDDLE_BTN);
					callback = _curQueryData == null ? null : _curQueryData.Btns[1].Callback;
				}
				if (go == _leftBtn.gameObject)
				{
					SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_MESSAGE_BOX_LEFT_BTN);
					callback = _curQueryData == null ? null : _curQueryData.Btns[2].Callback;
				}
			}
			// The clicked button's callback is added to CloseCb, or becomes CloseCb, so it runs
			// only after the out tween finishes.
			if (_curQueryData != null)
			{
				if (_curQueryData.CloseCb != null)
				{
					_curQueryData.AddCloseCb(callback);
				}
				else
				{
					_curQueryData.SetCloseCb(callback);
				}
			}
			Hide();
		}

		private void InitPanel()
		{
			// The queue must exist before Show or ClosePanel touch it, so this runs from
			// OnPanelAwake.
			_queryQueue = new Queue<QueryData>();

			// Trigger OnActivate lets the tween also react to the panel being activated, alongside
			// the explicit Play calls.
			_playTween = gameObject.GetAddComponent<UIPlayTween>();
			_playTween.playDirection = AnimationOrTween.Direction.Forward;
			_playTween.resetOnPlay = true;
			_playTween.trigger = AnimationOrTween.Trigger.OnActivate;

			// All three buttons share ClickButton, which tells them apart by the GameObject passed
			// in.
			_rightBtn.gameObject.GetAddComponent<UIEventListener>().onClick = ClickButton;
			_leftBtn.gameObject.GetAddComponent<UIEventListener>().onClick = ClickButton;
			_middleBtn.gameObject.GetAddComponent<UIEventListener>().onClick = ClickButton;
		}

		private void SetContent()
		{
			if (_content == null || _curQueryData == null)
				return;
			_content.text = _curQueryData.Content;
			_content.alignment = _curQueryData.Alignment;
		}

		private void SetBtn()
		{
			if (_rightBtn == null || _leftBtn == null || _middleBtn == null || _curQueryData == null)
				return;
			if (_curQueryData.Btns == null)
			{
				_rightBtn.gameObject.SetActive(false);
				_leftBtn.gameObject.SetActive(false);
				_middleBtn.gameObject.SetActive(false);
			}
			else
			{
				List<PopupBtnData> btns = _curQueryData.Btns;
				// With two buttons, right and left are shown and middle is hidden; with three, all
				// show. With more than three, only right and left show and no labels are set.
				_rightBtn.gameObject.SetActive(btns.Count > 1);
				_leftBtn.gameObject.SetActive(btns.Count > 1);
				_middleBtn.gameObject.SetActive(btns.Count == 1 || btns.Count == 3);

				if (btns.Count == 1)
				{
					_middleBtnText.text = btns[0].Content;
				}
				else if (btns.Count == 2)
				{
					_rightBtnText.text = btns[0].Content;
					_leftBtnText.text = btns[1].Content;
				}
				else if (btns.Count == 3)
				{
					_rightBtnText.text = btns[0].Content;
					_middleBtnText.text = btns[1].Content;
					_leftBtnText.text = btns[2].Content;
				}
			}
		}

		private void ClosePanel()
		{
			_curQueryData = null;
			if (IsInvoking("Hide"))
			{
				CancelInvoke("Hide");
			}
			SetActive(false);
			// The panel is already inactive and _curQueryData is null here, so Show reactivates it
			// and displays the entry instead of queueing it again.
			if (_queryQueue.Count > 0)
			{
				Show(_queryQueue.Dequeue());
			}
		}

        /// <summary>Lua获得变量回调</summary>
        public object Lua_VarGetter(string varName) { return null; }

        /// <summary>Lua函数调用回调</summary>
        public void Lua_FuncCall(string funcName, params object[] obj)
        { 
        }
    }
}
