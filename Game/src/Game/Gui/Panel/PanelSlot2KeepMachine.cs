/*
 * Asks, on leaving the game, whether to keep the current slot machine: the panel fills its labels
 * from the playing machine's data and passes the player's choice to a Lua scene method. Show and
 * Hide play a tween forward or back, and all input stays locked under a key ending in "(in)" or
 * "(out)" until that tween's finish callback releases it. A separate UI lock is held from Show
 * until Hide, disable or destroy. Button handlers are attached on enable and cleared on disable.
 * Each show also starts a coroutine that rewrites a timeout timestamp every second.
 */
using System.Collections;
using System.Collections.Generic;
using Game.Common;
using Game.Core.Common;
using Game.Core.Extension;
using Game.Core.Gui.Panel;
using Game.Core.Util;
using Game.Form.Table;
using Game.Project;
using Game.Project.Manager;
using Game.Project.Player;
using Newtonsoft.Json;
using UnityEngine;

namespace Game.Gui.Panel
{
	public class PanelSlot2KeepMachine : PanelBase
	{
		#region Serialize Field

		[SerializeField] private UILabel _jp1CountLabel = null;
		[SerializeField] private UILabel _jp2CountLabel = null;
		[SerializeField] private UILabel _winRateLabel = null;
		[SerializeField] private UILabel _sysKeepTimeLabel = null;
		[SerializeField] private UILabel _vipKeepTimeLabel = null;
		[SerializeField] private UILabel _timeoutLabel = null;
		[SerializeField] private UISprite _vipLevelSprite = null;
		[SerializeField] private UIButton _keepBtn = null;
		[SerializeField] private UIButton _cancelBtn = null;
		[SerializeField] private UIButton _bgBtn = null;
		[SerializeField] private UIPlayTween _playTween = null;

		#endregion

		#region Override

		protected override void OnPanelAwake()
		{
		}

		protected override void OnPanelStart()
		{
		}

		protected override void OnPanelEnable()
		{
			if (_keepBtn != null)
			{
				_keepBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = OnBtnKeepClick;
			}

			if (_cancelBtn != null)
			{
				_cancelBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = OnBtnCancelClick;
			}

			if (_bgBtn != null)
			{
				_bgBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = OnBtnBgClick;
			}
		}

		protected override void OnPanelDisable()
		{
			if (_keepBtn != null)
			{
				_keepBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = null;
			}

			if (_cancelBtn != null)
			{
				_cancelBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = null;
			}

			if (_bgBtn != null)
			{
				_bgBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = null;
			}

			// Releases the UI lock taken in Show, so a panel disabled without going through Hide
			// does not leave the UI locked.
			SingletonBase<LockManager>.Instance.UnlockUI("slot2PreleaveMachine", false);
		}

		protected override void OnPanelUpdate()
		{
		}

		protected override void OnPanelDestroy()
		{
			SingletonBase<LockManager>.Instance.UnlockUI("slot2PreleaveMachine", false);
			// Also clears both tween locks, in case the panel is destroyed before a tween's finish
			// callback could release them.
			SingletonBase<LockManager>.Instance.UnlockAll("slot2PreleaveMachine(in)");
			SingletonBase<LockManager>.Instance.UnlockAll("slot2PreleaveMachine(out)");
		}

		#endregion

		#region Public

		public void Show()
		{
			PlayTween(true);
			SingletonBase<LockManager>.Instance.LockUI("slot2PreleaveMachine", false);
		}

		public void Hide()
		{
			PlayTween(false);
			SingletonBase<LockManager>.Instance.UnlockUI("slot2PreleaveMachine", false);
		}

		#endregion

		#region Private

		private void PlayTween(bool forward)
		{
			if (_playTween == null)
			{
				TitanUtil.Log.Warn("_playTween is null.");
				return;
			}

			// Selects which tweens play: group 0 when showing, group 1 when hiding.
			_playTween.tweenGroup = (forward) ? 0 : 1;

			// For example, showing gives "slot2PreleaveMachine(in)". These are the same keys that
			// OnPanelDestroy unlocks.
			var key = "slot2PreleaveMachine" + ((forward) ? ("(in)") : ("(out)"));

			// Registered as one-shot, so it runs once for this play. The panel is deactivated only
			// after the hide tween ends, which keeps it visible while animating out.
			EventDelegate.Add(_playTween.onFinished, () =>
			{
				if (!forward)
				{
					SetActive(false);
				}

				SingletonBase<LockManager>.Instance.UnlockAll($"{key}");
			}, true);

			// Activates the panel and fills its labels before the tween starts, so the opening
			// animation already shows current values.
			if (forward)
			{
				SetActive(true);
				OnInit();
			}

			// Blocks all input while the tween runs; the finish callback above lifts this lock.
			SingletonBase<LockManager>.Instance.LockAll($"{key}");
			_playTween.Play(true);
		}

		private void OnInit()
		{
			// Reads the machine fresh on every Show, so the labels reflect its data at that
			// moment.
			var machine = SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot2Data>().PlayingMachine;

			OnUpdateJp1CountLabel(machine.Jp1Count);
			OnUpdateJp2CountLabel(machine.Jp2Count);
			OnUpdateWinRateLabel(machine.WinRate);
			OnUpdateSysKeepTimeLabel(machine.SysKeepTime);
			OnUpdteVipKeepTimeLabel(machine.VipKeepTime);
			OnUpdateVipLevelLabel(machine.VipLevel);
			OnUpdateTimeoutLabel(machine.SysKeepTime);
		}

		private void LeaveGame(bool reserve)
		{
			var data = new Dictionary<string, object>
			{
				{"reserve", reserve}
			};

			var stringData = JsonConvert.SerializeObject(data);

			// The JSON passed to the Lua method looks like {"reserve":true} or {"reserve":false}.
			HLUA.CallMethod("ZENROTOR/player/scene/PlayerScene.lua", "PlayerScene", "leave_game", stringData);
		}

		#endregion

		#region Update

		private void OnUpdateJp1CountLabel(int count)
		{
			if (_jp1CountLabel == null)
			{
				TitanUtil.Log.Warn("_jp1CountLabel is null.");
				return;
			}

			// "N0" means digit grouping with no decimals, e.g. 12345 becomes "12,345" under an
			// English culture.
			_jp1CountLabel.text = count.ToString("N0");
		}

		private void OnUpdateJp2CountLabel(int count)
		{
			if (_jp2CountLabel == null)
			{
				TitanUtil.Log.Warn("_jp2CountLabel is null.");
				return;
			}

			_jp2CountLabel.text = count.ToString("N0");
		}

		private void OnUpdateWinRateLabel(int rate)
		{
			if (_winRateLabel == null)
			{
				TitanUtil.Log.Warn("_winRateLabel is null.");
				return;
			}

			_winRateLabel.text = $"{rate}" + "%";
		}

		private void OnUpdateSysKeepTimeLabel(int sec)
		{
			if (_sysKeepTimeLabel == null)
			{
				TitanUtil.Log.Warn("_sysKeepTimeLabel is null.");
				return;
			}

			_sysKeepTimeLabel.text = GameTime.instance.SecConvertToTimeString(sec, 3);
		}

		private void OnUpdteVipKeepTimeLabel(int sec)
		{
			if (_vipKeepTimeLabel == null)
			{
				TitanUtil.Log.Warn("_vipKeepTimeLabel is null.");
				return;
			}

			_vipKeepTimeLabel.text = GameTime.instance.SecConvertToTimeString(sec, 3);
		}

		private void OnUpdateVipLevelLabel(int level)
		{
			if (_vipLevelSprite == null)
			{
				TitanUtil.Log.Warn("_vipLevelLabel is null.");
				return;
			}

			// For example, level 3 gives "txt_003".
			_vipLevelSprite.spriteName = $"txt_00{level}";
		}

		private void OnUpdateTimeoutLabel(int keepTime)
		{
			if(_timeoutLabel == null)
			{
				TitanUtil.Log.Warn("_timeoutLabel is null.");
				return;
			}

			// The coroutine is started by method name. It loops until stopped or until the panel's
			// GameObject is deactivated, which Unity does on Hide's finish callback.
			StartCoroutine("OnUpdateTimeoutLabelCor", keepTime);
		}

		private IEnumerator OnUpdateTimeoutLabelCor(int keepTime)
		{
			while (true)
			{
				// The time is recomputed each second, so the shown deadline keeps moving with the
				// clock. With keepTime 600, it always reads ten minutes after the current adjusted
				// time.
				var timeoutSysSec = GameTime.instance.GetAdjustTime() + keepTime;
				var date = GameTime.instance.UnixTimeStampToDateTime(timeoutSysSec);
				_timeoutLabel.text = date.ToString("yyyy/MM/dd HH:mm:ss");
				
				yield return new WaitForSeconds(1.0f);
			}
		}

		#endregion

		#region On Button Click

		private void OnBtnKeepClick(GameObject go)
		{
			// Keep records its trace point and then leaves with reserve set to true. Cancel does
			// the same with reserve false.
			SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.SLOT2_LEAVE_KEEP_BTN, null);
			LeaveGame(true);
		}

		private void OnBtnCancelClick(GameObject go)
		{
			SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.SLOT2_LEAVE_DONT_KEEP_BTN, null);
			LeaveGame(false);
		}

		private void OnBtnBgClick(GameObject go)
		{
			// Tapping the background closes the current sub-scene without calling LeaveGame, so no
			// reserve choice is sent.
			SingletonBase<Game.Core.Scene.SceneManager>.Instance.CurScene.CloseCurSubScene();
		}

		#endregion
	}
}
