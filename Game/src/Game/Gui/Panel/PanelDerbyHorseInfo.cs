/*
 * Runs a derby betting panel that slides in and out like a drawer, switches among four info pages
 * and shows a betting countdown. Enabling the panel wires its buttons and starts a repeating timer
 * that reads the derby time state. Show registers data listeners, restores the remembered page and
 * plays the in-tween. Hide removes those listeners, hides every page and plays the out-tween. The
 * page picked last is kept in _waitSwitchPage, so data updates and reopening redraw that same
 * page. BetObject ties one bet key to a button, its labels and number sprites.
 */
using System;
using UnityEngine;
using Game.Core.Gui.Panel;
using Game.Core.Extension;
using Game.Core.Common;
using Game.Core.Scene;
using Game.Common;
using Game.Project;
using Game.Project.Player;
using Game.Project.Manager;

namespace Game.Gui.Panel
{
	/// <summary>
	/// Ties one bet key to its button, odds and bet labels, and the sprites that show the key's
	/// horse numbers; the constructor fills those sprites at once.
	/// </summary>
	[Serializable]
	public class BetObject
	{
		[SerializeField] private string _betKey;
		[SerializeField] private GameObject _btn;
		[SerializeField] private UILabel _oddLabel;
		[SerializeField] private UILabel _betLabel;
		[SerializeField] private UISprite[] _horseNumberSprites;
		private Action<string> _onClick;

		public BetObject(
			string key,
			GameObject betBtn,
			UILabel odd,
			UILabel bet,
			UISprite[] horseNumbers
		) {
			_betKey = key;
			_btn = betBtn;
			_oddLabel = odd;
			_betLabel = bet;
			_horseNumberSprites = horseNumbers;
			// Runs after every field is assigned, because it reads both _betKey and
			// _horseNumberSprites.
			InitHorseNumberSprite();
		}

		public string betKey { get { return _betKey; } }
		public GameObject btn { get { return _btn; } }
		public UILabel oddLabel { get { return _oddLabel; } }
		public UILabel betLabel { get { return _betLabel; } }
		public UISprite[] horseNumberSprites { get { return _horseNumberSprites; } }

		public void InitBtnClick(Action<string> cb)
		{
			_onClick = cb;
			// Assigning onClick replaces any earlier handler on that listener, so calling this
			// twice keeps only the latest callback.
			btn.GetAddComponent<UJUIEventListener>().onClick = OnBtnBetClick;
		}

		private void InitHorseNumberSprite()
		{
			string[] numbers = DerbyData.SplitBetKey(_betKey);
			int sp_cnt = _horseNumberSprites.Length;
			// Parts beyond the sprite count are skipped, and sprites beyond the part count keep
			// their old name. For example, three key parts and two sprites set only the first two
			// sprites.
			for (int i = 0; i < numbers.Length; i++)
			{
				if(i < sp_cnt)
				{
					_horseNumberSprites[i].spriteName = "number_" + numbers[i];
				}
			}
		}

		private void OnBtnBetClick(GameObject go)
		{
			// A null callback passed to InitBtnClick makes the click a no-op.
			if (_onClick != null)
			{
				_onClick(betKey);
			}
		}
	}


	public class PanelDerbyHorseInfo : PanelBase
	{
		#region define 

		/// <summary>
		/// Page ids read by SwitchPage; any other value hides all four pages.
		/// </summary>
		private const int DEFINE_PAGE_HORSE_INFO = 1;
		private const int DEFINE_PAGE_HOT_INFO = 2;
		private const int DEFINE_PAGE_HISTORY = 3;
		private const int DEFINE_PAGE_TIP = 4; 

		#endregion


		#region SerializeField

		[SerializeField] private UIPlayTween _playTween;
		[SerializeField] private UiDerbyHistory _uiHistory;
		[SerializeField] private UiDerbyHotInfo _uiHotInfo;
		[SerializeField] private UiDerbyHorseInfo _uiHorseInfo;
		[SerializeField] private PanelDerbyTip _uiTip;

		[SerializeField] private UISprite _shadowBg;

		[SerializeField] private UISprite _countDownBgSprite;
		[SerializeField] private UISprite _countdownTextSprite;
		[SerializeField] private UILabel _startCountDownLabel;
		[SerializeField] private UILabel _raceNumberLabel;

		[SerializeField] private GameObject _thisPanelBtn;
		[SerializeField] private GameObject _pageHorseInfoBtn;
		[SerializeField] private GameObject _pageHistoryBtn;
		[SerializeField] private GameObject _pageHotInfoBtn;
		[SerializeField] private GameObject _pageTipBtn;

		[SerializeField] private GameObject _countdownGroup; 

		#endregion


		/// <summary>
		/// Remembered page. It starts on horse info, is changed only by the page buttons, and is
		/// reapplied by Show and by data updates.
		/// </summary>
		private int _waitSwitchPage = DEFINE_PAGE_HORSE_INFO;


		#region life cycle function

		protected override void OnPanelAwake() {}
		protected override void OnPanelStart() {}
		protected override void OnPanelEnable() {
			BetStart();
		}

		protected override void OnPanelUpdate() {}
		protected override void OnPanelDisable() {}
		protected override void OnPanelDestroy() {} 

		#endregion


		#region open / close panel

		public void BetStart()
		{
			InitBtnEvent();
			// Calls UpdateTimer by name, first after 0.25 seconds and then every 0.1 seconds.
			InvokeRepeating("UpdateTimer", 0.25f, 0.1f);
		}

		public void Show()
		{
			RegDerbyEvnet();
			// Listeners are registered before the page is drawn, so data that arrives later
			// redraws the same page.
			SwitchPage(_waitSwitchPage);
			OnUpdateRaceNumber();
			PlayTween(true, OnShowFinish);
			SceneManager.Instance.CurScene.SendMessage("PlaySound", "derby_changePage1");
		}

		public void Hide()
		{
			UnregDerbyEvent();
			// The panel stays active (its BtnInfo opens the drawer again), so its pages are
			// switched off; Show switches the remembered page back on.
			_uiHorseInfo.Hide();
			_uiHotInfo.Hide();
			_uiHistory.Hide();
			_uiTip.Hide();
			PlayTween(false, OnHideFinish);
			SceneManager.Instance.CurScene.SendMessage("PlaySound", "derby_changePage2", SendMessageOptions.DontRequireReceiver);
		}

		/// <summary>
		/// Without a tween, the panel's active state is set and cb runs at once. With a tween, the
		/// panel is activated before the in-tween so it can be seen. The out-tween does not
		/// deactivate it.
		/// </summary>
		private void PlayTween(bool isForward, Action cb = null)
		{
			if (_playTween == null)
			{
				SetActive(isForward);
				if (cb != null)
				{
					cb();
				}
				return;
			}
			if (isForward)
			{
				SetActive(true);
			}
			// The key is "DerbyUiTween(in)" or "DerbyUiTween(out)". LockAll holds it while the
			// tween plays, and the finish callback unlocks it after cb runs.
			string lockKey = "DerbyUiTween" + (isForward ? "(in)" : "(out)");
			EventDelegate.Callback callback = delegate()
			{
				if (cb != null)
				{
					cb();
				}
				LockManager.Instance.UnlockAll(lockKey);
			};
			// Added as one-shot, so each finish callback fires once, on the first finish after it is
			// added, and no earlier one fires again on later tweens.
			EventDelegate.Add(_playTween.onFinished, callback, true);
			// Group 0 plays the in-tween and group 1 the out-tween; children's tweens are left
			// out.
			_playTween.tweenGroup = isForward ? 0 : 1;
			_playTween.includeChildren = false;
			LockManager.Instance.LockAll(lockKey);
			_playTween.Play(true);
		}
		#endregion

		#region initial function

		private void InitBtnEvent()
		{
			_thisPanelBtn.GetAddComponent<UJUIEventListener>().onClick = OnBtnThisPanelClick;
			_pageHorseInfoBtn.GetAddComponent<UJUIEventListener>().onClick = OnBtnHorseInfoClick;
			_pageHistoryBtn.GetAddComponent<UJUIEventListener>().onClick = OnBtnHistoryClick;
			_pageHotInfoBtn.GetAddComponent<UJUIEventListener>().onClick = OnBtnHotInfoClick;
			_pageTipBtn.GetAddComponent<UJUIEventListener>().onClick = OnBtnTipClick;
		}

		/// <summary>
		/// Each listener is added only when HasListener reports it missing, so repeated Show calls
		/// are meant not to stack handlers. Id 7 drives OnUpdateData and id 8 drives
		/// OnUpdateRaceNumber.
		/// </summary>
		private void RegDerbyEvnet()
		{
			if (!PlayerData.Instance.GetPlatformGameData<DerbyData>().Event.HasListener(7, new Action<DerbyDataEvent>(OnUpdateData)))
			{
				PlayerData.Instance.GetPlatformGameData<DerbyData>().Event.AddListener(7, new Action<DerbyDataEvent>(OnUpdateData));
			}
			if (!PlayerData.Instance.GetPlatformGameData<DerbyData>().Event.HasListener(8, new Action<DerbyDataEvent>(OnUpdateRaceNumber)))
			{
				PlayerData.Instance.GetPlatformGameData<DerbyData>().Event.AddListener(8, new Action<DerbyDataEvent>(OnUpdateRaceNumber));
			}
		}

		private void UnregDerbyEvent()
		{
			PlayerData.Instance.GetPlatformGameData<DerbyData>().Event.RemoveListener(7, new Action<DerbyDataEvent>(OnUpdateData));
			PlayerData.Instance.GetPlatformGameData<DerbyData>().Event.RemoveListener(8, new Action<DerbyDataEvent>(OnUpdateRaceNumber));
		}
		#endregion

		#region other switch function

		private void OnShowFinish()
		{
			_shadowBg.gameObject.SetActive(true);
		}

		private void OnHideFinish()
		{
			_shadowBg.gameObject.SetActive(false); 
		}

		/// <summary>
		/// Each call hides the pages not chosen and plays the button sound. This includes calls
		/// from Show and from data updates, not only clicks.
		/// </summary>
		private void SwitchPage(int page)
		{
			switch(page)
			{
			case DEFINE_PAGE_HORSE_INFO: 
				_uiHorseInfo.Show();
				_uiHotInfo.Hide();
				_uiHistory.Hide();
				_uiTip.Hide();
				break;
			case DEFINE_PAGE_HOT_INFO: 
				_uiHorseInfo.Hide();
				_uiHotInfo.Show();
				_uiHistory.Hide();
				_uiTip.Hide();
				break;
			case DEFINE_PAGE_HISTORY: 
				_uiHorseInfo.Hide();
				_uiHotInfo.Hide();
				_uiHistory.Show(); 
				_uiTip.Hide();
				break;
			case DEFINE_PAGE_TIP: 
				_uiHorseInfo.Hide();
				_uiHotInfo.Hide();
				_uiHistory.Hide(); 
				_uiTip.Show();
				break; 
			default: 
				_uiHorseInfo.Hide();
				_uiHotInfo.Hide();
				_uiHistory.Hide();
				_uiTip.Hide();
				break;
			}
			SceneManager.Instance.CurScene.SendMessage("PlaySound", "derby_normalButton");
		}

		private void UpdateTimer()
		{
			// Nothing changes until the bet data is ready, so the countdown group keeps its prior
			// state.
			if (!PlayerData.Instance.GetPlatformGameData<DerbyData>().BetData.dataReady)
			{
				return;
			}
			int timeState = PlayerData.Instance.GetPlatformGameData<DerbyData>().TimeState;
			// The countdown group is shown only in the bet and countdown states. The start state
			// also calls TimesStateTimeout, which is empty.
			if (timeState == DerbyData.TimesStateBet)
			{
				_countdownGroup.SetActive(true);
				TimesStateBet();
			}
			else if (timeState == DerbyData.TimeStateCountdown)
			{
				_countdownGroup.SetActive(true);
				TimesStatePrestart();
			}
			else if (timeState == DerbyData.TimeStateIngameStart)
			{
				_countdownGroup.SetActive(false);
				TimesStateTimeout();
			}
			else if (timeState == DerbyData.TimeStateNextGame)
			{
				_countdownGroup.SetActive(false);
			}
			else if (timeState == DerbyData.TimeStateNoRace)
			{
				_countdownGroup.SetActive(false);
			}
		}

		#endregion

		#region update function

		private void OnUpdateRaceNumber(object notuse = null)
		{
			if (_raceNumberLabel == null)
			{
				return;
			}
			int number = PlayerData.Instance.GetPlatformGameData<DerbyData>().horseInfoData.raceNumber;
			_raceNumberLabel.text = number.ToString();
		}

		private void TimesStateBet(object notuse = null)
		{
			if (_startCountDownLabel == null)
			{
				return;
			}
			// The result is seconds left, the bet end stamp minus the adjusted time. For example,
			// an end of 1000 and a time of 988 give 12, shown as "12". D2 pads 5 to "05".
			int leftTime = PlayerData.Instance.GetPlatformGameData<DerbyData>().TimeStampBetEnd - GameTime.instance.GetAdjustTime();
			// The timer ticks ten times a second, so the label reads "10" after the first tick of
			// that second. The text check lets the ready sound play only once.
			if (leftTime == 10 && _startCountDownLabel.text != leftTime.ToString("D2"))
			{
				SceneManager.Instance.CurScene.SendMessage("PlaySound", "derby_ready2");
			}
			_startCountDownLabel.text = leftTime.ToString("D2");
			_countDownBgSprite.spriteName = "timebg_standby";
			_countdownTextSprite.spriteName = "timeT_standby";
		}

		private void TimesStatePrestart(object notuse = null)
		{
			if (_startCountDownLabel == null)
			{
				return;
			}
			// Same arithmetic as the bet state, but against the countdown end stamp and with start
			// sprites and no sound.
			int leftTime = PlayerData.Instance.GetPlatformGameData<DerbyData>().TimeStampCountdownEnd - GameTime.instance.GetAdjustTime();
			_startCountDownLabel.text = leftTime.ToString("D2");
			_countDownBgSprite.spriteName = "timebg_start";
			_countdownTextSprite.spriteName = "timeT_start";
		}

		private void TimesStateTimeout(object notuse = null)
		{
		}
		#endregion

		#region panel button on click event

		/// <summary>
		/// Redraws the remembered page; it also serves as the handler for data event 7.
		/// </summary>
		private void OnUpdateData(object notuse = null)
		{
			SwitchPage(_waitSwitchPage);
		}
  
		private void OnBtnThisPanelClick(GameObject btn)
		{
			// Toggles the "derbyHorseInfo" sub-scene: it closes it when it is current, and
			// otherwise asks the scene to switch to it.
			if (
				SceneManager.Instance.CurScene.CurSubScene != null &&
				SceneManager.Instance.CurScene.CurSubScene.SceneName == "derbyHorseInfo")
			{
				SceneManager.Instance.CurScene.CloseCurSubScene();
			}
			else
			{
				SceneManager.Instance.CurScene.CheckQueueAndSwitchSubScene("derbyHorseInfo", false);
			}
		}

		private void OnBtnHorseInfoClick(GameObject btn)
		{
			// The page is stored before the redraw, so a later Show or data update reopens it.
			_waitSwitchPage = DEFINE_PAGE_HORSE_INFO;
			OnUpdateData();
		}

		private void OnBtnHistoryClick(GameObject btn)
		{
			_waitSwitchPage = DEFINE_PAGE_HISTORY;
			OnUpdateData();
		}

		private void OnBtnHotInfoClick(GameObject btn)
		{
			_waitSwitchPage = DEFINE_PAGE_HOT_INFO;
			OnUpdateData();
		}

		private void OnBtnTipClick(GameObject btn)
		{
			_waitSwitchPage = DEFINE_PAGE_TIP;
			OnUpdateData();
		}
		#endregion
	}
}
