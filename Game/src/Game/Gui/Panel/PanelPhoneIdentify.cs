/*
 * Runs a two-step phone binding dialog: the user enters a phone number, the native
 * TelephoneVerifyPlatform sends a verification code, and the user then types that code into a
 * sub-panel while a per-second countdown runs. The platform reports results through static
 * callbacks that OnPanelAwake points at the doEvent methods. Each doEvent method shows a message
 * box whose confirm button unlocks the matching step, or hides the panel. A daily failure counter
 * and the time it next resets are stored in ClientPrefs as "count,resetTime". The OK buttons check
 * this counter before any request is sent. Show and Hide play in/out tweens while LockManager
 * blocks input, and the close callback runs only after the out tween finishes.
 */
using Game.Common;
using Game.Core.Common;
using Game.Core.Gui.Panel;
using Game.Core.Scene;
using Game.Core.Util;
using Game.Form.Table;
using Game.Project;
using Game.Project.Data;
using Game.Project.Definition;
using Game.Project.Global.Popup;
using Game.Project.Manager;
using System;
using System.Collections.Generic;
using System.Timers;
using UnityEngine;
using DebugTracer = Game.Core.Util.DebugTracer;

namespace Game.Gui.Panel
{
	/// <summary>
	/// Unity/NGUI panel whose inspector-bound widgets form two groups: the phone number step
	/// ("org") and the verification code sub-panel ("in") that appears once a code has been sent.
	/// </summary>
	public class PanelPhoneIdentify : PanelBase
	{
		/// <summary>
		/// 手機驗證面板
		/// </summary>
		public PanelPhoneIdentify() { }

		#region // ==> Serializabled Fields

		//org
		[SerializeField]
		private UIButton _phoneIdentifyCloseBtn;
		[SerializeField]
		private UIButton _phoneIdentifyOkBtn;
		[SerializeField]
		private UISprite _phoneIdentifyOkBtnSprite;
		[SerializeField]
		private UIInput _phoneIdentifyInput;
		[SerializeField]
		private UILabel _phoneIdentifySystemMsg;
		[SerializeField]
		private UIPlayTween _uiPlayTween;

		//in
		[SerializeField]
		private GameObject _verifyCodePanel;
		[SerializeField]
		private UIButton _verifyCodeCloseBtn;
		[SerializeField]
		private UIButton _verifyCodeOkBtn;
		[SerializeField]
		private UISprite _verifyCodeOkBtnSprite;
		[SerializeField]
		private UIInput _verifyCodeInput;
		[SerializeField]
		private UILabel _verifyCodeSystemMsg;
		[SerializeField]
		private UILabel _verifyCodeTimer;
		#endregion

		/// <summary>
		/// Tint of the phone OK button sprite, captured in OnPanelAwake; both OK buttons go back to
		/// it after being greyed out.
		/// </summary>
		private Color _okBtnColor;
		/// <summary>
		/// Default verification-code message text captured in OnPanelAwake, restored by
		/// UnlockInVerifyCodeOkBtnState.
		/// </summary>
		private string _verifyCodeSystemMsgBackup;
		/// <summary>
		/// Local count of timeouts since the last reset; only doEventVerifyCodeTimeout increments
		/// it, and IsFailTooManyTimesToday compares it with the daily limit.
		/// </summary>
		private int _todayFailCounter;
		/// <summary>
		/// Unix timestamp, in seconds, of the next local midnight after the last reset; 0 means no
		/// reset has happened yet, so the first check always resets.
		/// </summary>
		private int _failCounterResetTime;

		// > 驗證碼倒數計時... 
		public int _verifyCountdown;

		/// <summary>
		/// Remaining seconds on the verification-code countdown; VerifyCodeTick decrements the
		/// value once per second.
		/// </summary>
		public int GetVerifyCountDown() { return _verifyCountdown; }

		/// <summary>
		/// True once the panel's GameObject is inactive in the hierarchy, for example after
		/// ClosePanel has run.
		/// </summary>
		public bool IsDone { get { return !gameObject.activeInHierarchy; } }

		/// <summary>
		/// Callback passed to Show; Hide invokes it after the out tween, and ClosePanel then clears
		/// it.
		/// </summary>
		public Action CloseCb { get; private set; }

		/// <summary>
		/// 甦醒中初始化
		/// </summary>
		protected override void OnPanelAwake()
		{
			// AddMissingComponent reuses an existing UIEventListener, and assigning onClick
			// replaces any earlier handler, so repeated wake-ups do not stack click handlers.
			NGUITools.AddMissingComponent<UIEventListener>(_phoneIdentifyCloseBtn.gameObject).onClick = PhoneIdentifyCloseBtnOnClick;
			NGUITools.AddMissingComponent<UIEventListener>(_phoneIdentifyOkBtn.gameObject).onClick = PhoneIdentifyOkBtnOnClick;
			// Fires on every edit so the OK button's enabled state always matches the current
			// input's validity.
			EventDelegate.Add(_phoneIdentifyInput.onChange, PhoneIdneityfInputOnChange);

			NGUITools.AddMissingComponent<UIEventListener>(_verifyCodeCloseBtn.gameObject).onClick = VerifyCodeCloseBtnOnClick;
			NGUITools.AddMissingComponent<UIEventListener>(_verifyCodeOkBtn.gameObject).onClick = VerifyCodeOkBtnOnClick;
			EventDelegate.Add(_verifyCodeInput.onChange, VerifyCodeInputOnChange);

			// Must run before either Unlock method, because both copy this color back onto the OK
			// sprites.
			_okBtnColor = _phoneIdentifyOkBtnSprite.color;
			_verifyCodeSystemMsgBackup = _verifyCodeSystemMsg.text;

			//msg from phone Natvie
			com.telveza.mars.TelephoneVerifyPlatform.doEventHasBinded = new com.telveza.mars.TelephoneVerifyPlatform.dEventProcess(doEventHasBinded);
			// These are plain assignments to static delegates, so the most recently awakened panel
			// instance replaces any earlier handlers and receives all platform events.
			com.telveza.mars.TelephoneVerifyPlatform.doEventBindSucceeded = new com.telveza.mars.TelephoneVerifyPlatform.dEventProcess(doEventBindSucceeded);
			com.telveza.mars.TelephoneVerifyPlatform.doEventBindFailed = new com.telveza.mars.TelephoneVerifyPlatform.dEventProcess(doEventBindFailed);
			com.telveza.mars.TelephoneVerifyPlatform.doEventTelephoneNumberRepeat = new com.telveza.mars.TelephoneVerifyPlatform.dEventProcess(doEventTelephoneNumberRepeat);
			com.telveza.mars.TelephoneVerifyPlatform.doEventVerifyCodeTimeout = new com.telveza.mars.TelephoneVerifyPlatform.dEventProcess(doEventVerifyCodeTimeout);
			com.telveza.mars.TelephoneVerifyPlatform.doEventBindFailLock = new com.telveza.mars.TelephoneVerifyPlatform.dEventProcess(doEventBindFailLock);

			com.telveza.mars.TelephoneVerifyPlatform.doEventVerifyCodeReady = new com.telveza.mars.TelephoneVerifyPlatform.dEventProcess(doEventVerifyCodeReady);

			// 手機失敗記錄；初始化。
			string infoString = ClientPrefs.BindPhoneFailInfo;
			// With nothing stored, both counters start at 0, and the first daily check then resets
			// the counter and schedules the next midnight.
			if (string.IsNullOrEmpty(infoString))
			{
				_todayFailCounter = 0;
				_failCounterResetTime = 0;
			}
			else
			{
				// Stored as "count,resetTime". For example, "2,86400" gives a counter of 2 and a
				// reset time of 86400, while "2" alone leaves the reset time at 0. Split always
				// returns at least one element, so info[0] always exists.
				string[] info = infoString.Split(',');
				_todayFailCounter = (info.Length >= 1) ? Convert.ToInt32(info[0]) : 0;
				// Only an exact two-part string supplies the reset time; three or more parts leave
				// it at 0.
				_failCounterResetTime = (info.Length == 2) ? Convert.ToInt32(info[1]) : 0;
			}

			_verifyCountdown = 0;
		}

		protected override void OnPanelStart() { }

		protected override void OnPanelUpdate() { }

		/// <summary>
		/// Every time the panel opens, both steps are reset to editable, empty inputs. The panel
		/// then resumes the code step if the platform still reports an unexpired code.
		/// </summary>
		protected override void OnPanelEnable()
		{
			// !! >> 每次開啟面板時要...
			UnlockInPhoneIdentifyOkBtnState();
			UnlockInVerifyCodeOkBtnState();

			// The panel is not meant to open for an account that is already bound; the check only
			// logs a warning and does not stop the setup.
			bool _isBind = com.telveza.mars.TelephoneVerifyPlatform.Instance().IsBind();
			if (_isBind)
			{
				TitanUtil.Log.Warn("Warn!!!! ... never open PhoneIdentify Panel when already bind.");
			}
			// A positive expiry means a code from an earlier request is still valid, so the user
			// goes straight to the code-entry step.
			_verifyCountdown = com.telveza.mars.TelephoneVerifyPlatform.Instance().GetVerifyCodeExpiryTime();

			if (_verifyCountdown > 0)
			{
				StartVerifyCodeCountdown();
			}
			else
			{
				// No valid code exists, so the code sub-panel stays hidden and only the phone step
				// is usable.
				_verifyCodePanel.SetActive(false);
			}
		}

		/// <summary>
		/// Cancels delayed unlocks and any simulated events queued with Invoke, so they do not fire
		/// after the panel has closed.
		/// </summary>
		protected override void OnPanelDisable()
		{
			if (IsInvoking("UnlockInPhoneIdentifyOkBtnState"))
			{
				CancelInvoke("UnlockInPhoneIdentifyOkBtnState");
			}
			if (IsInvoking("UnlockInVerifyCodeOkBtnState"))
			{
				CancelInvoke("UnlockInVerifyCodeOkBtnState");
			}

			if (IsInvoking("doEventVerifyCodeReady"))
			{
				CancelInvoke("doEventVerifyCodeReady");
			}

			if (IsInvoking("doEventVerifyCodeTimeout"))
			{
				CancelInvoke("doEventVerifyCodeTimeout");
			}
		}

		protected override void OnPanelDestroy() { }

		/// <summary>
		/// Plays the in tween (group 0) or the out tween (group 1) while LockManager blocks all
		/// input under a key named for the direction. The key is released when the tween finishes,
		/// and then the optional finishCb runs.
		/// </summary>
		private void PlayTweener(bool isForward, EventDelegate.Callback finishCb = null)
		{
			string lockKeyString = "PhoneIdentifyPopupTween" + (isForward ? "(in)" : "(out)");
			SingletonBase<LockManager>.Instance.LockAll(lockKeyString);
			EventDelegate.Callback onFinish = delegate ()
			{
				SingletonBase<LockManager>.Instance.UnlockAll(lockKeyString);
			};
			// The third argument registers the handler as one-shot. Each call's unlock and finish
			// callbacks fire once and are removed, so they do not pile up across plays.
			EventDelegate.Add(_uiPlayTween.onFinished, onFinish, true);
			if (finishCb != null)
			{
				EventDelegate.Add(_uiPlayTween.onFinished, new EventDelegate(finishCb), true);
			}
			_uiPlayTween.tweenGroup = isForward ? 0 : 1;
			_uiPlayTween.Play(true);
		}

		#region Public exposed interface
		/// <summary>
		/// 顯示此介面
		/// </summary>
		public void Show(Action closeCb)
		{
			// If the panel is already open with a callback, a second Show is ignored: the callback
			// is kept and the tween does not replay. An open panel without a callback takes the
			// new one and replays the in tween.
			if (IsActive && CloseCb != null)
				return;

			CloseCb = closeCb;
			if (!IsActive)
				SetActive(true);
			PlayTweener(true);
		}

		/// <summary>
		/// 關閉此介面
		/// </summary>
		public void Hide()
		{
			if (!IsActive)
				return;

			// CloseCb is called before ClosePanel, because ClosePanel sets it to null.
			PlayTweener(false, delegate ()
			{
				if (CloseCb != null)
				{
					CloseCb();
				}
				ClosePanel();
			});
		}

		void ClosePanel()
		{
			CloseCb = null;
			SetActive(false);
			// 場景名稱含 derby 時關閉目前的子場景，否則顯示標題列
			if (SingletonBase<SceneManager>.Instance.CurScene.SceneName.Contains("derby"))
			{
				SingletonBase<SceneManager>.Instance.CurScene.CloseCurSubScene();
			}
			else
			{
				SingletonBase<SceneGlobal>.Instance.PanelTitleBar.Show(0.2f);
			}
		}
		#endregion

		#region // button click handler
		// >> 確定按鈕
		private void PhoneIdentifyOkBtnOnClick(GameObject go)
		{
			// Phone OK click flow: log and sound, then two failure gates, then lock the step, then
			// validate and start the call. Invalid input re-enables the step after one second.
			SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_PHONE_IDENTIFY_PHONE_OK_BTN);

			SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");

			int failCount = com.telveza.mars.TelephoneVerifyPlatform.Instance().GetBindFailHistory();

			// This gate uses the platform's lifetime failure history. The next gate uses the local
			// daily counter.
			if (failCount >= SingletonBase<DefineValue>.Instance.GetPhoneIdentifyTotalFailCount())
			{
				// "輸入驗證碼錯誤次數過多，請洽客服號碼。"
				// "Enter the wrong verification code too many times, 
				// please contact the customer service number, please contact the customer service number."
				SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(2951, DefString.GetString(2951));
				return;
			}

			if (IsFailTooManyTimesToday())
			{
				// "今日申請超過上限，假日暫停服務，請參考隔天公告，謝謝。"
				// "Today's application exceeds the limit, holiday service is suspended, please refer to the next day's announcement, thank you"
				SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(2952, DefString.GetString(2952));
				return;
			}


			// Locked before validation, so the invalid branch also needs the delayed unlock below.
			LockInPhoneIdentifyOkBtnState();

			if (PhoneIdentifyInputCheck())
			{
				_phoneIdentifySystemMsg.gameObject.SetActive(true);

				DebugTracer.Debug(DebugTracer.KEY_PHONE_IDENTIFY, " === PhoneIdentifyOkBtnOnClick");

				// >> 真正的打電話管道
				com.telveza.mars.TelephoneVerifyPlatform.Instance().StartTelephoneBind(_phoneIdentifyInput.label.text);

				// "驗證碼已發送，請稍後..."
				_phoneIdentifySystemMsg.text = DefString.GetString(2976);
				_phoneIdentifySystemMsg.color = Color.green;
			}
			else
			{
				float delayTime = 1.0f;
				// Invoke takes the method name as a string, so renaming
				// UnlockInPhoneIdentifyOkBtnState breaks this call silently.
				Invoke("UnlockInPhoneIdentifyOkBtnState", delayTime);
			}
		}

		// >>關閉按鈕
		private void PhoneIdentifyCloseBtnOnClick(GameObject go)
		{
			SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_PHONE_IDENTIFY_PHONE_CLOSE_BTN);

			SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");

			Hide();
		}
		#endregion

		#region // input func
		/// <summary>
		/// Accepts any text of at least 10 characters that starts with "09". For example,
		/// "0912345678" passes, "091234" fails the length test, and "1912345678" fails the prefix
		/// test. Each failure shows its own message box.
		/// </summary>
		private bool PhoneIdentifyInputCheck()
		{
			// "請輸入10碼數字。"
			if (_phoneIdentifyInput.label.text.Length < 10)
			{
				SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(2953, DefString.GetString(2953));
				return false;
			}

			if (_phoneIdentifyInput.label.text.StartsWith("09") == false)
			{
				// "請輸入10碼數字，而且需以09開頭。"
				SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(2954, DefString.GetString(2954));
				return false;
			}

			return true;
		}

		/// <summary>
		/// Applies the same two rules as PhoneIdentifyInputCheck on each edit, but updates the
		/// inline message and greys out the OK button instead of showing a popup.
		/// </summary>
		private void PhoneIdneityfInputOnChange()
		{
			// An empty input hides the message line entirely instead of showing the red length
			// warning.
			_phoneIdentifySystemMsg.gameObject.SetActive(_phoneIdentifyInput.label.text.Length == 0 ? false : true);

			// "請輸入10碼數字。"
			if (_phoneIdentifyInput.label.text.Length < 10)
			{
				// "請輸入10碼數字。"
				_phoneIdentifySystemMsg.text = DefString.GetString(2953);
				_phoneIdentifySystemMsg.color = Color.red;

				_phoneIdentifyOkBtn.isEnabled = false;
				_phoneIdentifyOkBtnSprite.color = Color.gray;
			}
			else if (_phoneIdentifyInput.label.text.StartsWith("09") == false)
			{
				// "請輸入10碼數字，而且需以09開頭。"
				_phoneIdentifySystemMsg.text = DefString.GetString(2954);
				_phoneIdentifySystemMsg.color = Color.red;

				_phoneIdentifyOkBtn.isEnabled = false;
				_phoneIdentifyOkBtnSprite.color = Color.gray;
			}
			else
			{
				// "確定電話號碼無誤後，按送出驗證碼。"
				_phoneIdentifySystemMsg.text = DefString.GetString(2955);
				_phoneIdentifySystemMsg.color = Color.green;

				_phoneIdentifyOkBtn.isEnabled = true;
				_phoneIdentifyOkBtnSprite.color = _okBtnColor;
			}
		}
		#endregion

		#region // button state control
		/// <summary>
		/// While a request is pending, the OK and close buttons are disabled and the number input
		/// is hidden so the number cannot change.
		/// </summary>
		private void LockInPhoneIdentifyOkBtnState()
		{
			_phoneIdentifyOkBtn.isEnabled = false;
			_phoneIdentifyOkBtnSprite.color = Color.gray;

			_phoneIdentifyCloseBtn.isEnabled = false;
			// Hiding the input here is what UnlockInPhoneIdentifyOkBtnState undoes by reactivating
			// it.
			_phoneIdentifyInput.gameObject.SetActive(false);
		}

		/// <summary>
		/// Restores the phone step: the input is shown and cleared, the message hidden, and both
		/// buttons re-enabled. Unity's overloaded null checks skip any widget that has been
		/// destroyed, so this is also safe when called through Invoke late.
		/// </summary>
		private void UnlockInPhoneIdentifyOkBtnState()
		{
			// >> 驗證碼輸入
			if (_phoneIdentifyInput != null)
			{
				_phoneIdentifyInput.gameObject.SetActive(true);
				_phoneIdentifyInput.value = string.Empty;
			}
			// >> 系統資訊
			if (_phoneIdentifySystemMsg != null && _phoneIdentifySystemMsg.gameObject != null)
			{
				_phoneIdentifySystemMsg.gameObject.SetActive(false);
			}
			// >> 確認按鈕
			if (_phoneIdentifyOkBtn)
			{
				_phoneIdentifyOkBtn.isEnabled = true;
			}
			if (_phoneIdentifyOkBtnSprite)
			{
				_phoneIdentifyOkBtnSprite.color = _okBtnColor;
			}

			// >> 關閉按鈕
			if (_phoneIdentifyCloseBtn)
			{
				_phoneIdentifyCloseBtn.isEnabled = true;
			}

			// >> 驗證碼輸入
			if (_phoneIdentifyInput)
			{
				_phoneIdentifyInput.gameObject.SetActive(true);
			}
		}
		#endregion

		#region // ==> VerifyCodeIN
		// >> 確定按鈕
		private void VerifyCodeOkBtnOnClick(GameObject go)
		{
			// Mirrors the phone OK flow for the code step; VerifyCodeInputCheck accepts any input,
			// so the else branch never runs.
			SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_PHONE_IDENTIFY_VERIFY_OK_BTN);

			SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");

			LockInVerifyCodeOkBtnState();

			if (VerifyCodeInputCheck())
			{
				_verifyCodeSystemMsg.enabled = true;

				DebugTracer.Debug(DebugTracer.KEY_PHONE_IDENTIFY, " === VerifyCodeOkBtnOnClick");

				string verifyCode = _verifyCodeInput.label.text;
				// The code is upper-cased before submission; for example "ab12cd34" is sent as
				// "AB12CD34".
				verifyCode = verifyCode.ToUpper();
				com.telveza.mars.TelephoneVerifyPlatform.Instance().DoTelephoneBind(verifyCode);

				// "正在傳送驗證碼。"
				_verifyCodeSystemMsg.text = DefString.GetString(2977);
				_verifyCodeSystemMsg.color = Color.green;
			}
			else
			{
				float delayTime = 1.0f;
				Invoke("UnlockInVerifyCodeOkBtnState", delayTime);
			}
		}

		// >>關閉按鈕
		private void VerifyCodeCloseBtnOnClick(GameObject go)
		{
			SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_PHONE_IDENTIFY_VERIFY_CLOSE_BTN);

			SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");

			Hide();
		}
		#endregion

		#region ==> VerifyCodeIN
		/// <summary>
		/// Accepts every input; the 8-character length rule is enforced only by
		/// VerifyCodeInputOnChange disabling the OK button.
		/// </summary>
		private bool VerifyCodeInputCheck()
		{
			return true;
		}

		/// <summary>
		/// Enables the code OK button only when the text has at least 8 characters, so a
		/// 7-character entry keeps it grey with the red prompt.
		/// </summary>
		private void VerifyCodeInputOnChange()
		{
			_verifyCodeSystemMsg.enabled = true;

			// "請輸入8碼驗證碼。"
			if (_verifyCodeInput.label.text.Length < 8)
			{
				// "請輸入8碼驗證碼。"
				_verifyCodeSystemMsg.text = DefString.GetString(2967);
				_verifyCodeSystemMsg.color = Color.red;

				_verifyCodeOkBtn.isEnabled = false;
				_verifyCodeOkBtnSprite.color = Color.gray;
			}
			else
			{
				// "確定驗證碼無誤後，按送出驗證碼。"
				_verifyCodeSystemMsg.text = DefString.GetString(2955); ;
				_verifyCodeSystemMsg.color = Color.green;

				_verifyCodeOkBtn.isEnabled = true;
				_verifyCodeOkBtnSprite.color = _okBtnColor;
			}
		}

		/// <summary>
		/// Unlike the phone step lock, the code input stays visible and editable while the button
		/// is locked.
		/// </summary>
		private void LockInVerifyCodeOkBtnState()
		{
			_verifyCodeOkBtn.isEnabled = false;
			_verifyCodeOkBtnSprite.color = Color.gray;

			_verifyCodeCloseBtn.isEnabled = false;
		}

		/// <summary>
		/// Resets the code step: buttons enabled, input cleared, and the message set back to the
		/// white default text captured at wake.
		/// </summary>
		private void UnlockInVerifyCodeOkBtnState()
		{
			// >> 確認按鈕
			if (_verifyCodeOkBtn)
			{
				_verifyCodeOkBtn.isEnabled = true;
			}
			if (_verifyCodeOkBtnSprite)
			{
				_verifyCodeOkBtnSprite.color = _okBtnColor;
			}

			// >> 關閉按鈕
			if (_verifyCodeCloseBtn)
			{
				_verifyCodeCloseBtn.isEnabled = true;
			}

			// >> 驗證碼輸入
			if (_verifyCodeInput != null)
			{
				_verifyCodeInput.gameObject.SetActive(true);
				_verifyCodeInput.value = string.Empty;
			}

			// >> 系統資訊
			if (_verifyCodeSystemMsg)
			{
				_verifyCodeSystemMsg.color = Color.white;
				_verifyCodeSystemMsg.text = _verifyCodeSystemMsgBackup;
			}
		}
		#endregion

		void SaveBindFailInfo()
		{
			// Writes the same "count,resetTime" format that OnPanelAwake parses, for example
			// "3,86400".
			string infoString = string.Format("{0},{1}", _todayFailCounter, _failCounterResetTime);
			ClientPrefs.BindPhoneFailInfo = infoString;
		}

		/// <summary>
		/// Resets the daily counter when the stored reset time has passed, then tells whether the
		/// counter has reached the daily limit from DefineValue.
		/// </summary>
		bool IsFailTooManyTimesToday()
		{
			DebugTracer.Debug(DebugTracer.KEY_PHONE_IDENTIFY,
				" === .... check FailCount Today ... Mars="
				+ com.telveza.mars.TelephoneVerifyPlatform.Instance().GetBindFailCount()
				+ ", ZENROTOR=" + _todayFailCounter);

			// > nowTime
			int nowTime = GameTime.instance.GetAdjustTime();
			// > nowTime, resetTime  convert to Time
			DateTime nowTimeDT = GameTime.instance.UnixTimeStampToDateTime(nowTime);
			DateTime resetTimeDT = GameTime.instance.UnixTimeStampToDateTime(_failCounterResetTime);

			DebugTracer.Debug(DebugTracer.KEY_PHONE_IDENTIFY,
				"=== PhoneIdentify Check Reset Time === > nowTime   (" + nowTime + ") = "
				+ nowTimeDT.ToShortDateString() + " " + nowTimeDT.ToLongTimeString());

			DebugTracer.Debug(DebugTracer.KEY_PHONE_IDENTIFY,
				"=== PhoneIdentify Check Reset Time === > resetTime (" + _failCounterResetTime + ") = "
				+ resetTimeDT.ToShortDateString() + " " + resetTimeDT.ToLongTimeString());

			// Also true when no reset time has been stored yet (0). The counter is zeroed and the
			// next reset is scheduled.
			if (nowTime >= _failCounterResetTime)
			{
				_todayFailCounter = 0;

				// > Next day
				DateTime tomorrowTimeDT = nowTimeDT
					.AddHours(-nowTimeDT.Hour)
					.AddMinutes(-nowTimeDT.Minute)
					.AddSeconds(-nowTimeDT.Second)
					.AddDays(1);
				// The chain above strips the hour, minute and second, then adds one day. A current
				// time of 14:35:20 becomes 00:00:00 of the next day, the next local midnight.
				int tomorrowTime = Convert.ToInt32(GameTime.instance.GetDateTime2TimeStamp(tomorrowTimeDT));

				DebugTracer.Debug(DebugTracer.KEY_PHONE_IDENTIFY,
					"=== PhoneIdentify Check Reset Time === > tmorwTime (" + tomorrowTime + ") = "
					+ tomorrowTimeDT.ToShortDateString() + " " + tomorrowTimeDT.ToLongTimeString());

				_failCounterResetTime = tomorrowTime;
				// Saved right away so the new reset time survives a restart even if no failure
				// happens later.
				SaveBindFailInfo();
			}

			return _todayFailCounter >= SingletonBase<DefineValue>.Instance.GetPhoneIdentifyDailyFailCount();
		}


		/// <summary>
		/// Walks through the phone step's platform events by hand with nested message boxes; each
		/// choice schedules the chosen doEvent handler by name with Invoke.
		/// </summary>
		void Testing_WaitingTelephoneBindStep1()
		{
			SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(2956, DefString.GetString(2956),
				new List<PopupBtnData>() {
					// [ 重新輸入 ]
					new PopupBtnData(DefString.GetString(2958), delegate() {
						SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(2957, DefString.GetString(2957),
							new List<PopupBtnData>() {
								new PopupBtnData(DefString.GetString(2959), delegate() {
									Invoke("doEventHasBinded", 0.1f);
								}),
								new PopupBtnData(DefString.GetString(2960), delegate() {
									Invoke("doEventTelephoneNumberRepeat", 0.1f);
								}),
							}
							);
					}),
					new PopupBtnData(DefString.GetString(2961), delegate() {
						// [ 確定 ]
						_phoneIdentifySystemMsg.text = DefString.GetString(2976);
						_phoneIdentifySystemMsg.color = Color.green;

						Invoke("doEventVerifyCodeReady", 1f);
					}),
				});
		}

		/// <summary>
		/// Does the same for the code step, offering bind failure, failure lock or success.
		/// </summary>
		void Testing_WaitingTelephoneBindStep2()
		{
			SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(2962, DefString.GetString(2962),
				new List<PopupBtnData>() {
					// [ 重新輸入 ]
					new PopupBtnData(DefString.GetString(2958), delegate() {
						SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(2963, DefString.GetString(2963),
							new List<PopupBtnData>() {
								new PopupBtnData(DefString.GetString(2964), delegate() {
									Invoke("doEventBindFailed", 0.1f);
								}),
								new PopupBtnData(DefString.GetString(2965), delegate() {
									Invoke("doEventBindFailLock", 0.1f);
								}),
							}
							);
					}),
					new PopupBtnData(DefString.GetString(2966), delegate() {
						// [ 確定 ]
						_verifyCodeSystemMsg.text = DefString.GetString(2977);
						_verifyCodeSystemMsg.color = Color.green;

						Invoke("doEventBindSucceeded", 0.1f);
					}),
				});
		}

		/// <summary>
		/// 開始驗證碼倒數...
		/// </summary>
		void StartVerifyCodeCountdown()
		{
			// An account that is already bound does not start a countdown; the code sub-panel
			// stays as it was.
			bool _isBind = com.telveza.mars.TelephoneVerifyPlatform.Instance().IsBind();
			if (_isBind)
			{
				TitanUtil.Log.Warn("!!!! shound not open PhoneIdentify Panel when Use is already bind.");
				return;
			}

			// Showing the code step locks the phone step, so only one step is interactive at a
			// time.
			_verifyCodePanel.SetActive(true);

			LockInPhoneIdentifyOkBtnState();
			UnlockInVerifyCodeOkBtnState();


			// Cancels any running tick first so a restart never leaves two repeating ticks
			// decrementing the same counter.
			StopVerifyCodeCountdown();

			// The remaining time is read again from the platform, so the value a caller set
			// beforehand is overwritten here.
			_verifyCountdown = CalculateVerifyCodeExpiryTimeCountdown();
			if (_verifyCountdown <= 0)
			{
				// 無效的剩餘時間
				StopVerifyCodeCountdown();
				return;
			}

			if (!IsInvoking("VerifyCodeTick"))
			{
				const float initialDelay = 0.1f;
				const float repeatingDelay = 1.0f;
				// The first tick fires after 0.1 seconds and later ticks come every second.
				InvokeRepeating("VerifyCodeTick", initialDelay, repeatingDelay);
			}
		}

		void StopVerifyCodeCountdown()
		{
			if (IsInvoking("VerifyCodeTick"))
			{
				CancelInvoke("VerifyCodeTick");
			}
		}

		/// <summary>
		/// Calculate VerifyCode ExpiryTime countdown
		/// </summary>
		int CalculateVerifyCodeExpiryTimeCountdown()
		{
			// Seconds until the platform's current verification code expires; zero or less means
			// no valid code.
			int expiryTime = 0;
			expiryTime = com.telveza.mars.TelephoneVerifyPlatform.Instance().GetVerifyCodeExpiryTime();
			DebugTracer.Debug(DebugTracer.KEY_PHONE_IDENTIFY, "ExTime : = " + expiryTime);
			return expiryTime;
		}

		/// <summary>
		/// 跳秒倒數...
		/// </summary>
		void VerifyCodeTick()
		{
			// Worked example: starting at 60, the tick that reaches 30 switches to the red
			// hurry-up message. The tick that reaches 0 still shows 0 on the timer, and the next
			// tick, reaching -1, triggers the timeout about 61 seconds after the start.
			_verifyCountdown = _verifyCountdown - 1;

			if (_verifyCountdown <= 30 && _verifyCodeSystemMsg != null)
			{
				// "時間快到囉！馬上把驗證碼輸入讓我知道吧！"
				_verifyCodeSystemMsg.text = DefString.GetString(2968);
				_verifyCodeSystemMsg.color = Color.red;
			}

			// The countdown stops and the code step is locked before the timeout handler runs, so
			// no more codes can be submitted.
			if (_verifyCountdown < 0)
			{
				StopVerifyCodeCountdown();

				LockInVerifyCodeOkBtnState();
				if (_verifyCodeSystemMsg)
				{
					// "時間到了喔!! 請重新操作。"
					_verifyCodeSystemMsg.text = DefString.GetString(2969);
					_verifyCodeSystemMsg.color = Color.red;
				}

				// > 因為電話驗證裏面...
				// 沒有主動的發送超時 我這邊自己打

				doEventVerifyCodeTimeout();
			}
			else
			{
				// SecConvertToTimeString formats the remaining seconds for the on-screen timer.
				if (_verifyCodeTimer != null)
				{
					_verifyCodeTimer.text = GameTime.instance.SecConvertToTimeString(_verifyCountdown, 2);
				}
			}
		}

		#region //! ==> Phone function_Event
		/// <summary>
		/// Platform callback for a number that is already bound. After the message, confirming
		/// re-enables the phone step so a different number can be entered.
		/// </summary>
		public void doEventHasBinded()
		{
			SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_PHONE_IDENTIFY_DOEVENT_HAS_BINDED);
			DebugTracer.Debug(DebugTracer.KEY_PHONE_IDENTIFY, "doEventHasBinded----");

			// When the panel is hidden, the event is only logged and no message box is shown.
			if (!IsActive)
			{
				TitanUtil.Log.Warn("@@@@@@ doEventHasBinded() but isActive=false");
				return;
			}

			List<PopupBtnData> popupDataList = new List<PopupBtnData>() {
				new PopupBtnData(DefString.Confirm, delegate() {
					UnlockInPhoneIdentifyOkBtnState();
				})
			};

			SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(2970, DefString.GetString(2970), popupDataList);
		}

		/// <summary>
		/// Platform callback for a phone number that is already in use. Confirming the message
		/// re-enables the phone step, as in doEventHasBinded.
		/// </summary>
		public void doEventTelephoneNumberRepeat()
		{
			SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_PHONE_IDENTIFY_DOEVENT_TELEPHONE_NUMBER_REPEAT);
			DebugTracer.Debug(DebugTracer.KEY_PHONE_IDENTIFY, "doEventTelephoneNumberRepeat----");

			if (!IsActive)
			{
				TitanUtil.Log.Warn("@@@@@ doEventTelephoneNumberRepeat() but isActive=false");
				return;
			}

			List<PopupBtnData> popupDataList = new List<PopupBtnData>() {
				new PopupBtnData(DefString.Confirm, delegate() {
					UnlockInPhoneIdentifyOkBtnState();
				})
			};

			SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(2971, DefString.GetString(2971), popupDataList);
		}
		#endregion

		/// <summary>
		/// Platform callback once a code has been sent; the panel moves to the code step and starts
		/// the countdown.
		/// </summary>
		public void doEventVerifyCodeReady()
		{
			SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_PHONE_IDENTIFY_DOEVENT_VERIFY_CODE_READY);
			DebugTracer.Debug(DebugTracer.KEY_PHONE_IDENTIFY, "doEventVerifyCodeReady----");

			if (!IsActive)
			{
				TitanUtil.Log.Warn("@@@@@ doEventTelephoneNumberRepeat() but isActive=false");
				return;
			}

			_verifyCountdown = com.telveza.mars.TelephoneVerifyPlatform.Instance().GetVerifyCodeExpiryTime();
			StartVerifyCodeCountdown();
		}

		/// <summary>
		/// Also called from VerifyCodeTick when the countdown runs out. It counts toward the daily
		/// limit, and confirming the message hides the whole panel.
		/// </summary>
		public void doEventVerifyCodeTimeout()
		{
			SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_PHONE_IDENTIFY_DOEVENT_VERIFY_CODE_TIMEOUT);

			// Counted and saved before the IsActive check, so a timeout counts toward the daily
			// limit even while the panel is hidden.
			_todayFailCounter++;
			SaveBindFailInfo();
			DebugTracer.Debug(DebugTracer.KEY_PHONE_IDENTIFY, "doEventVerifyCodeTimeout---- Fail Counter=" + _todayFailCounter);

			if (!IsActive)
			{
				TitanUtil.Log.Warn("@@@@@ doEventVerifyCodeTimeout() but isActive=false");
				return;
			}

			List<PopupBtnData> popupDataList = new List<PopupBtnData>() {
				new PopupBtnData(DefString.Confirm, delegate() {
					Hide();
				})
			};

			SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(2972, DefString.GetString(2972), popupDataList);
		}

		/// <summary>
		/// Clears the countdown and records the bind. Confirming the message resets the code step
		/// and closes the panel.
		/// </summary>
		public void doEventBindSucceeded()
		{
			SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_PHONE_IDENTIFY_DOEVENT_BIND_SUCCEEDED);
			DebugTracer.Debug(DebugTracer.KEY_PHONE_IDENTIFY, "doEventBindSucceeded----");

			_verifyCountdown = 0;
			StopVerifyCodeCountdown();

			DebugTracer.Debug(DebugTracer.KEY_PHONE_IDENTIFY, " >>>> [Phone] sync telephone identify bind status (2) ----");
			// The player data flag and the sync RPC are handled before the IsActive check, so a
			// success is recorded even when the panel is not showing.
			SingletonBase<PlayerData>.Instance.Info.TelephoneIdentifyIsBind = true;
			RpcImplement.RpcSender.TelephoneIdentifyInfo(RpcImplement.RpcSender.TelephoneIdentifyInfoType.SYN, 0, string.Empty);

			if (!IsActive)
			{
				TitanUtil.Log.Warn("@@@@@ doEventBindSucceeded() but isActive=false");
				return;
			}

			List<PopupBtnData> popupDataList = new List<PopupBtnData>() {
				new PopupBtnData(DefString.Confirm, delegate() {
					UnlockInVerifyCodeOkBtnState();
					Hide();
				})
			};

			SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(2973, DefString.GetString(2973), popupDataList);
		}

		/// <summary>
		/// Platform callback for a wrong code. The countdown keeps running, and confirming
		/// re-enables the code step for another try.
		/// </summary>
		public void doEventBindFailed()
		{
			SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_PHONE_IDENTIFY_DOEVENT_BIND_FAILED);

			if (!IsActive)
			{
				TitanUtil.Log.Warn("@@@@@ doEventBindFailed() but isActive=false");
				return;
			}

			List<PopupBtnData> popupDataList = new List<PopupBtnData>() {
				new PopupBtnData(DefString.Confirm, delegate() {
					UnlockInVerifyCodeOkBtnState();
				})
			};

			SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(2974, DefString.GetString(2974), popupDataList);
		}

		/// <summary>
		/// Platform callback for the failure-lock case. As with doEventBindFailed, confirming only
		/// re-enables the code step; the OK click's lifetime history gate then decides whether a
		/// new request can start.
		/// </summary>
		public void doEventBindFailLock()
		{
			SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.PANEL_PHONE_IDENTIFY_DOEVENT_BIND_FAILLOCK);

			if (!IsActive)
			{
				TitanUtil.Log.Warn("@@@@@ doEventBindFailLock() but isActive=false");
				return;
			}

			List<PopupBtnData> popupDataList = new List<PopupBtnData>() {
				new PopupBtnData(DefString.Confirm, delegate() {
					UnlockInVerifyCodeOkBtnState();
				})
			};

			SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(2975, DefString.GetString(2975), popupDataList);
		}
	}
}
