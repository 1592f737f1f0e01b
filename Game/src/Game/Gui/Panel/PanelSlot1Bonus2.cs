/*
 * Runs a pick-and-reveal bonus round in which the player opens hidden slots to reveal multipliers,
 * and the game steers the outcome so that the multiplier equal to Bonus / Bet is the one collected
 * EachMagnificationCount times. Control passes through dispatcher events: enabling the panel
 * registers the handlers and dispatches Prepare, which shows the directions. Closing the
 * directions dispatches NewRound, and each StartRound then runs a countdown. A click or the timer
 * expiring calls Judge and dispatches RoundResult, which reveals the slot and calls NextRound.
 * Once CurrentRound passes FinalRound, the remaining layout is revealed and TotalResult shows the
 * settlement. The counts, the reveal map and the round record are shared state, cleared on every
 * NewRound.
 */
#region 标namespace
using System.Collections.Generic;
using UnityEngine;
using Game.Common;
using TitanUtil;
using Game.Core.Gui.Panel;
using System;
using Game.Core.Scene;
using System.Collections;
using Game.Core.Asset;
using Game.Core.Common;
using Game.Gui.Component;
using Game.Core.Event;
using Random = UnityEngine.Random;
#endregion

namespace Game.Gui.Panel
{
	/// <summary>
	/// Panel that owns the game state and the UI pieces for the bonus round; all state changes
	/// happen in its event handlers.
	/// </summary>
	public class PanelSlot1Bonus2 : PanelBase
	{
		#region 成员变量
		
		[SerializeField]
		private UiSlotBonusPoke _uiSlotBonusPoke;
		[SerializeField]
		private UiSlotBonusDirections _uiSlotBonusDirections;
		[SerializeField]
		private UiSlotBonusSettlement _uiSlotBonusSettlement;
		[SerializeField]
		private TweenRotation _runnerTweenRotation;

		/// <summary>最多选择个数</summary>
		[SerializeField]
		private int _maxSelect = 15;
		/// <summary>各种倍率出现个数</summary>
		[SerializeField]
		private int _eachMagnificationCount = 3;
		/// <summary>几率随機最大次數</summary>
		[SerializeField]
		[Range(1,5)]
		private int _judgeMaxRandomCount = 2;
		/// <summary>Timer</summary>
		[SerializeField]
		[Range(1,99)]
		private int _timer = 3;

		/// <summary>押注金额</summary>
		private int _bet = 500;
		/// <summary>Bonus金额</summary>
		private int _bonus = 50000;

		/// <summary>總回合數</summary>
		private int _finalRound;
		/// <summary>各種倍率出現次數記錄</summary>
		private Dictionary<int, int> _showMagnificationCount;
		/// <summary>揭曉倍率記錄</summary>
		private Dictionary<int, int> _magnificationOfShow; 
		/// <summary>遊戲記錄</summary>
		private Dictionary<int, RoundRecord> _record;

		/// <summary>
		/// Created lazily by the RpcEventDispatcher property.
		/// </summary>
		private EventDispatcher<Slot1Bonus2Event> _rpcEventDispatcher;
		#endregion

		#region 成员property
		public int Bet
		{
			get
			{
				return _bet;
			}
			set
			{
				_bet = value;
			}
		}
		public int Bonus
		{
			get
			{
				return _bonus;
			}
			set
			{
				_bonus = value;
			}
		}
		public int Timer
		{
			get
			{
				return _timer;
			}
			set
			{
				_timer = value;
			}
		}
		/// <summary>取得目標倍率</summary>
		public int Magnification
		{
			get
			{
				// A zero Bet returns 0 instead of dividing; otherwise this is integer division,
				// e.g. the defaults 50000 / 500 give 100.
				if (Bet == 0)
				{
					return 0;
				}
				else
				{
					return Bonus / Bet;
				}
			}
		}
		/// <summary>總回合數</summary>
		public int FinalRound
		{
			get
			{
				// Any value of 0 or less is treated as unset and is replaced by a fresh random
				// draw. NewRound writes 0 here to force a new draw on the next read.
				if (_finalRound <= 0)
				{
					_finalRound = GetFinalRound();
				}
				return _finalRound;
			}
			private set
			{
				_finalRound = value;
			}
		}
		/// <summary>當前回合</summary>
		public int CurrentRound
		{
			get;
			private set;
		}
		/// <summary>回合是否完成</summary>
		public bool IsRoundDone
		{
			get;
			private set;
		}
		/// <summary>最多选择个数</summary>
		public int MaxSelect
		{
			get
			{
				return _maxSelect;
			}
			private set
			{
				_maxSelect = value;
			}
		}
		/// <summary>各种倍率出现个数</summary>
		public int EachMagnificationCount
		{
			get
			{
				return _eachMagnificationCount;
			}
			set
			{
				_eachMagnificationCount = value;
			}
		}
		public int RoundCount
		{
			get;
			private set;
		}

		public int JudgeMaxRandomCount
		{
			get
			{
				return _judgeMaxRandomCount;
			}
		}
		/// <summary>各種倍率出現次數記錄</summary>
		public Dictionary<int, int> ShowMagnificationCount
		{
			get
			{
				if (_showMagnificationCount == null)
				{
					_showMagnificationCount = new Dictionary<int, int>();
				}
				return _showMagnificationCount;
			}
			private set
			{
				_showMagnificationCount = value;
			}
		}
		/// <summary>揭曉倍率記錄</summary>
		public Dictionary<int, int> MagnificationOfShow 
		{
			get
			{
				if (_magnificationOfShow == null)
				{
					_magnificationOfShow = new Dictionary<int, int>();
				}
				return _magnificationOfShow;
			}
			set
			{
				_magnificationOfShow = value;
			}
		}
		/// <summary>未揭曉倍率記錄</summary>
		public Dictionary<int, int> MagnificationOfHide
		{
			get
			{
				// Built anew on every read. It assigns each still-hidden slot the multiplier it
				// must show for every multiplier to end with EachMagnificationCount reveals.
				Dictionary<int, int> magnificationOfHide = new Dictionary<int, int>();
				List<int> choicesOfHide = this.GetChoicesOfHideMagnification();

				// Gives the next lowest free slot indices to this multiplier, once for each reveal
				// it still lacks. For example, with EachMagnificationCount 3 and 300 already shown
				// once, the next two hidden indices map to 300. If the count is already reached or
				// exceeded, the loop adds nothing.
				Action<int> fillMagnificationOfHide = delegate(int magnification)
				{
					int choice = 0;
					int count = GetShowMagnificationCount(magnification);
					int needCount = EachMagnificationCount - count;
					if (needCount == 0)
					{
						return;
					}
					for (int i = 0; i < needCount; i++)
					{
						choice = choicesOfHide[0];
						magnificationOfHide.Add(choice, magnification);
						choicesOfHide.RemoveAt(0);
					}
					return;
				};

				// The five multipliers are processed in this fixed order, so lower multipliers
				// take the lower hidden indices.
				fillMagnificationOfHide(100);
				fillMagnificationOfHide(300);
				fillMagnificationOfHide(800);
				fillMagnificationOfHide(1500);
				fillMagnificationOfHide(3000);
				return magnificationOfHide;
			}
		}
		/// <summary>遊戲記錄</summary>
		public Dictionary<int, RoundRecord> Record
		{
			get
			{
				if (_record == null)
				{
					_record = new Dictionary<int, RoundRecord>();
				}
				return _record;
			}
			private set
			{
				_record = value;
			}
		}
		public EventDispatcher<Slot1Bonus2Event> RpcEventDispatcher
		{
			get
			{
				if (_rpcEventDispatcher == null)
				{
					// Cached after the first lookup, so registration, removal and dispatch all use
					// the same dispatcher.
					_rpcEventDispatcher = Game.Core.Event.RpcEventDispatcher.Of<Slot1Bonus2Event>();
				}
				return _rpcEventDispatcher;
			}
		}
		#endregion

		#region Mono回调
		protected override void OnPanelAwake()
		{
			
		}

		protected override void OnPanelStart()
		{
			
		}

		protected override void OnPanelEnable()
		{
			// Handlers must be registered before the Prepare dispatch below, or that first event
			// would have no listener.
			this.RpcListenerEnabled(true);

			_uiSlotBonusPoke.ChoiceCb = OnClickChoice;
			string directions = DefString.GetString(3017);
			// When the looked-up text contains the "? id=" marker, a built-in directions text is
			// appended to it.
			if (directions.Contains("? id="))
			{
				directions += "[DS]歡迎來到\nBONUS GAME\n翻出3個相同的獎品，就可以帶走對應的獎賞!\n無論帶走多少~您都是贏家喲^0^";
			}
			RpcEventDispatcher.Dispatch(Slot1Bonus2EventType.Prepare, new Slot1Bonus2Event(directions));
		}

		protected override void OnPanelDisable()
		{
			this.RpcListenerEnabled(false);
			// Detaching the callback stops clicks from reaching OnClickChoice while the panel is
			// disabled.
			_uiSlotBonusPoke.ChoiceCb = null;
		}

		protected override void OnPanelUpdate()
		{
			
		}

		protected override void OnPanelDestroy()
		{
			
		}
		#endregion

		#region 公共方法
		public void RpcListenerEnabled(bool enabled)
		{
			Action<int, Action<Slot1Bonus2Event>> listener;
			if (enabled)
			{
				// The HasListener check keeps repeated enables from registering the same handler
				// twice.
				listener = delegate(int eventTypeId, Action<Slot1Bonus2Event> eventAction)
				{
					if (!RpcEventDispatcher.HasListener(eventTypeId, eventAction))
					{
						RpcEventDispatcher.AddListener(eventTypeId, eventAction);
					}
				};
			}
			else
			{
				// Removal only happens for handlers that are registered, so a disable without a
				// matching enable does nothing.
				listener = delegate(int eventTypeId, Action<Slot1Bonus2Event> eventAction)
				{
					if (RpcEventDispatcher.HasListener(eventTypeId, eventAction))
					{
						RpcEventDispatcher.RemoveListener(eventTypeId, eventAction);
					}
				};
			}
			listener(Slot1Bonus2EventType.Prepare, Prepare);
			listener(Slot1Bonus2EventType.NewRound, NewRound);
			listener(Slot1Bonus2EventType.StartRound, StartRound);
			listener(Slot1Bonus2EventType.RoundResult, RoundResult);
			listener(Slot1Bonus2EventType.TotalResult, TotalResult);
		}
			
		/// <summary>取得最终回合</summary>
		public int GetFinalRound()
		{
			// Reseeds Unity's global generator from a new GUID hash, which affects every later
			// Random call as well.
			Random.seed = Guid.NewGuid().GetHashCode();
			// The random value is scaled to a whole number from 0 to 100 and mapped to a round
			// count. For example, 0–9 gives 11 rounds, 25–54 gives 9 and 95 or more gives 5.
			int hitLevel = Convert.ToInt32(Random.Range(0f, 1f) * 100);

			if (hitLevel >= 95)
			{
				return 5;
			}
			else if (hitLevel >= 85)
			{
				return 6;
			}
			else if (hitLevel >= 75)
			{
				return 7;
			}
			else if (hitLevel >= 55)
			{
				return 8;
			}
			else if (hitLevel >= 25)
			{
				return 9;
			}
			else if (hitLevel >= 10)
			{
				return 10;
			}
			else
			{
				return 11;
			}
		}

		/// <summary>判断选择者是否揭开倍率</summary>
		public bool IsChoiceSelected(int choice)
		{
			return MagnificationOfShow.ContainsKey(choice);
		}

		/// <summary>取得倍率出現個數</summary>
		public int GetShowMagnificationCount(int Magnification)
		{
			// Reading a multiplier adds it with count 0 if absent, so even lookups grow the
			// dictionary.
			if (!ShowMagnificationCount.ContainsKey(Magnification))
			{
				ShowMagnificationCount.Add(Magnification, 0);
			}
			return ShowMagnificationCount[Magnification];
		}
		/// <summary>更新倍率出現個數</summary>
		public void UpdateShowMagnificationCount(int magnification, int count)
		{
			if (!ShowMagnificationCount.ContainsKey(magnification))
			{
				ShowMagnificationCount.Add(magnification, 0);
			}

			ShowMagnificationCount[magnification] = count;
		}
		/// <summary>添加倍率出現個數</summary>
		public void AddShowMagnificationCount(int magnification, int addCount)
		{
			if (!ShowMagnificationCount.ContainsKey(magnification))
			{
				ShowMagnificationCount.Add(magnification, 0);
			}
			ShowMagnificationCount[magnification] += addCount;
		}
		/// <summary>清除倍率出現個數</summary>
		public void ClearShowMagnificationCount()
		{
			ShowMagnificationCount.Clear();
		}
		/// <summary>通过Choice取得揭晓倍率</summary>
		public int GetMagnificationOfShowByChoice(int choice)
		{
			if (!MagnificationOfShow.ContainsKey(choice))
			{
				return 0;
			}
			return MagnificationOfShow[choice];
		}
		/// <summary>通过Choice更新揭晓倍率</summary>
		public void UpdateMagnificationOfShowByChoice(int choice, int magnification)
		{
			if (!MagnificationOfShow.ContainsKey(choice))
			{
				MagnificationOfShow.Add(choice, 0);
			}
			MagnificationOfShow[choice] = magnification;
		}
		/// <summary>清除揭晓倍率-揭晓倍率</summary>
		public void ClearMagnificationOfShow()
		{
			this.MagnificationOfShow.Clear();
		}

		/// <summary>取得揭晓倍率的选择ID</summary>
		public List<int> GetChoicesOfShowMagnification()
		{
			List<int> choices = new List<int>(MagnificationOfShow.Keys);
			return choices;
		}
		/// <summary>取得未揭晓倍率的选择ID</summary>
		public List<int> GetChoicesOfHideMagnification()
		{
			List<int> choices = new List<int>();
			int choice = 0;
			// Slots are numbered 0 to MaxSelect - 1; a slot counts as hidden when it has no entry
			// in MagnificationOfShow.
			for (int i = 0; i < this.MaxSelect; i++)
			{
				choice = i;
				if (MagnificationOfShow.ContainsKey(choice))
				{
					continue;
				}
				choices.Add(choice);
			}
			return choices;
		}
		//取得选择的选择项
		public int GetChoiceBySystem()
		{
			// Collects the unopened slots and returns one uniformly at random; used when the
			// countdown expires.
			List<int> remainderChoices = new List<int>();
			for (int i = 0; i < this.MaxSelect; i++)
			{
				if (IsChoiceSelected(i))
				{
					continue;
				}
				remainderChoices.Add(i);
			}
			Random.seed = Guid.NewGuid().GetHashCode();
			int index = Random.Range(0, remainderChoices.Count);
			return remainderChoices[index];
		}

		/// <summary>判斷倍率</summary>
		public int Judge()
		{
			//判断是否达到总回合中止判断
			int needCount = EachMagnificationCount - GetShowMagnificationCount(Magnification);
			// Example: FinalRound 8, CurrentRound 7 and the target shown once give needCount 2.
			// Only 1 round is left and 1 < 2, so the target is returned to keep it reachable.
			if (FinalRound - CurrentRound < needCount)
			{
				Log.Debug("Round count less than target Magnification round Count:{0}, so return target magnification:{1} forcibly.", needCount, Magnification);
				return Magnification;
			}

			// The slot being opened is not yet in MagnificationOfShow, so it still counts as
			// remaining here.
			int remainderCount = MaxSelect - MagnificationOfShow.Count;
			//判断剩余个数，是否少于EachMagnificationCount
			if (remainderCount < EachMagnificationCount)
			{
				Log.Debug("remainderCount:{0} less than each count:{1},so get data from data of MagnificationOfHide", remainderCount, EachMagnificationCount);
				Dictionary<int, int> magnificationOfHide = this.MagnificationOfHide;
				int index = UnityEngine.Random.Range(0, magnificationOfHide.Count);
				List<int> remainderKeys = new List<int>(magnificationOfHide.Keys);
				return magnificationOfHide[remainderKeys[index]];
			}

			Random.seed = Guid.NewGuid().GetHashCode();
			int random = 0;
			int magnificationResult = 0;
			bool isAllowed = false;
			// Each roll can be rejected either because GetMagnificationResult returns 0 or because
			// NeedJudgeAgain refuses it. After JudgeMaxRandomCount rejections, isAllowed stays
			// false.
			for (int i = 0; i < JudgeMaxRandomCount; i++)
			{
				random = Convert.ToInt32(Random.Range(0f, 1f) * 100);
				magnificationResult = GetMagnificationResult(random);
				//如果随机值为0，必须重随机
				if (magnificationResult == 0)
				{
					Log.Debug("Magnification Result:{0} get 0, so random again.[RandomCount:{1}]", magnificationResult, i+1);
					isAllowed = false;
					continue;
				}
				else
				{
					//判断是否允许
					if (NeedJudgeAgain(magnificationResult))
					{
						Log.Debug("Magnification Result:{0} is not allowed, so random again.[RandomCount:{1}]", magnificationResult, i+1);
						isAllowed = false;
						//允许继续下一次判断
						continue;
					}
					isAllowed = true;
					break;
				}
			}
				
			//多次判断还是没有找到允许的倍率，直接从剩下的倍率找出一个可以揭晓的倍率
			if (!isAllowed)
			{
				Log.Debug("Probability Ranom done, but not get allowed Magnification:{0}, so random get from magnification of hide.", magnificationResult);

				Dictionary<int, int> magnificationOfHide = this.MagnificationOfHide;
				if (magnificationOfHide.Count == 0)
				{
					TitanUtil.Log.Warn("No Magnification Of Hide can choose!");
					return 0;
				}

				// Before the final round, the fallback leaves out the target and any multiplier at
				// its cap, so the target is not completed early. On the final round, the whole
				// hidden layout is eligible.
				if (!IsFinalRound())
				{
					Log.Debug("Not final round, so exclude target Magnification:{0} and Magnification that reach max", Magnification);
					Dictionary<int, int> subMagnificationOfHide = new Dictionary<int, int>();
					foreach ( KeyValuePair<int, int> magnificationHide in magnificationOfHide )
					{
						if (magnificationHide.Value == Magnification)
						{
							continue;
						}
						if (IsMagnificationMaxShowCount(magnificationHide.Value))
						{
							continue;
						}
						subMagnificationOfHide.Add(magnificationHide.Key, magnificationHide.Value);
					}
					magnificationOfHide = subMagnificationOfHide;
				}
				Log.Debug("magnificationOfHide.count:{0}", magnificationOfHide.Count);
				//索引值范围取得的key不是按顺序的，所以先把Keys转换成List
				List<int> hideMagnificationKeys = new List<int>(magnificationOfHide.Keys);
				int magnificationKeyIndex = UnityEngine.Random.Range(0, hideMagnificationKeys.Count);
				int magnificationOfHideKey = hideMagnificationKeys[magnificationKeyIndex];
				return magnificationOfHide[magnificationOfHideKey];
			}

			return magnificationResult;
		}
			
		#endregion

		#region Private Methord
		/// <summary>
		/// Checks from the highest multiplier down and skips any that are capped. A roll of 80
		/// gives 3000, but if 3000 is capped it falls to 1500, because 80 &gt;= 45. Since the 100
		/// check accepts any non-negative roll, 0 is returned only when all five multipliers are
		/// capped.
		/// </summary>
		private int GetMagnificationResult(int random)
		{
			Log.Debug("random:{0}", random);
			//3000倍
			bool isMaxShowCount = false;
			isMaxShowCount = IsMagnificationMaxShowCount(3000);
			if (!isMaxShowCount && random >= 75)
			{
				return 3000;
			}
			//1500倍
			isMaxShowCount = IsMagnificationMaxShowCount(1500);
			if (!isMaxShowCount && random >= 45)
			{
				return 1500;
			}
			//800倍
			isMaxShowCount = IsMagnificationMaxShowCount(800);
			if (!isMaxShowCount && random >= 30)
			{
				return 800;
			}
			//300倍
			isMaxShowCount = IsMagnificationMaxShowCount(300);
			if (!isMaxShowCount && random >= 15)
			{
				return 300;
			}
			//100倍
			isMaxShowCount = IsMagnificationMaxShowCount(100);
			if (!isMaxShowCount && random >= 0)
			{
				return 100;
			}
			//沒中獎
			return 0;
		}
		/// <summary>判断指定倍率是否已达到最大出现个数</summary>
		private bool IsMagnificationMaxShowCount(int magnification)
		{
			int currentShowCount = GetShowMagnificationCount(magnification);
			Log.Debug("{0} currentShowCount:{1}", magnification, currentShowCount);
			//判断是否已达到最大次数
			if (currentShowCount >= EachMagnificationCount)
			{
				return true;
			}

			if (IsTargetMagnification(magnification))
			{
				return false;
			}
			//判断选择倍率不是目标倍率，且当前显示该倍率为最大个数-1
			return EachMagnificationCount - currentShowCount == 1;
		}
		/// <summary>判断是否预期倍率</summary>
		private bool IsTargetMagnification(int magnification)
		{
            return this.Magnification == magnification;
		}
		/// <summary>判断是否需要判断倍率</summary>
		private bool NeedJudgeAgain(int magnificationResult)
		{ 
			int currentShowCount = GetShowMagnificationCount(magnificationResult);
			// The target one short of a full set is re-rolled except on the final round. Any other
			// multiplier one short is always re-rolled.
			bool isMaxMinusOne = EachMagnificationCount - currentShowCount == 1;
			if (IsTargetMagnification(magnificationResult))
			{
                //如果判断结果等于目标倍率且该倍率次数是最大个数-1，并且不是最终回合，则重新判断
                if (isMaxMinusOne)
				{
					return !IsFinalRound();
				}
				return false;
			}
			return isMaxMinusOne;
		}
		/// <summary>判断是否最终回合</summary>
		private bool IsFinalRound()
		{
			// CurrentRound is 1-based once the first round starts, so this is true from the round
			// equal to FinalRound onward.
			return this.CurrentRound >= this.FinalRound;
		}
		/// <summary>找到下一个选择回合</summary>
		private void NextRound()
		{
            // Called once from NewRound and once after each RoundResult; the first call moves
            // CurrentRound from 0 to 1.
            CurrentRound++;
			//已达到最后回合
			if (CurrentRound > this.FinalRound)
			{
				// When the rounds are used up, the runner animation plays first. The rest of the
				// layout is then revealed, the slots showing the target are highlighted, and
				// TotalResult is dispatched 5 seconds later.
				ShowRunner(()=>{
					//依次放入未揭晓列表
					Dictionary<int, int>.Enumerator iter = MagnificationOfHide.GetEnumerator();
					while (iter.MoveNext())
					{
						KeyValuePair<int, int> item = iter.Current;
						_uiSlotBonusPoke.ShowMagnificationByChoice(item.Key, item.Value);
						_uiSlotBonusPoke.ShowEffDoorByChoice(item.Key, true, true);
					}

					List<int> choices = GetChoicesOfShowMagnification();
					int showChoice = 0;
					for (int i = 0; i < choices.Count; i++)
					{
						showChoice = choices[i];
						// Only slots whose revealed multiplier equals the target get the lightstep
						// and money effects.
						if (GetMagnificationOfShowByChoice(showChoice) != this.Magnification)
						{
							continue;
						}
						_uiSlotBonusPoke.ShowLightstepByChoice(showChoice, true, true);
						_uiSlotBonusPoke.ShowEffMoneyByChoice(showChoice, true, true);
					}



					StartCoroutine(DelayToDo(5f,delegate(){
						RpcEventDispatcher.Dispatch(Slot1Bonus2EventType.TotalResult, new Slot1Bonus2Event(true));
					}));
				});
				return;
			}
			// The 1-second delay runs as a coroutine on this panel. A later
			// TimeCounterEnabled(false) call stops it too, because it calls StopAllCoroutines.
			StartCoroutine(DelayToDo(1f,delegate(){
				RpcEventDispatcher.Dispatch(Slot1Bonus2EventType.StartRound, new Slot1Bonus2Event(CurrentRound));
			}));
		}
		/// <summary>倒数器处理</summary>
		public void TimeCounterEnabled(bool enabled)
		{
			if (enabled)
			{
				StartCoroutine(TimeCounter(Timer, TimerDone));
			}
			else
			{
				// StopAllCoroutines cancels every coroutine on this panel, not just the countdown.
				// RoundResult calls this before NextRound so that the new round's delayed
				// StartRound is not cancelled.
				StopAllCoroutines();
				_uiSlotBonusPoke.HideTimer();
			}
		}
		/// <summary>倒数器</summary>
		private IEnumerator TimeCounter(int timer, Action timerDoneCb)
		{
			// Shows every value from timer down to 0, one per second, then fires the callback. A
			// timer of 3 shows 3, 2, 1, 0 and calls back after about 4 seconds.
			int count = timer;
			while (count >= 0)
			{
				_uiSlotBonusPoke.ShowTimer(count);
				yield return new WaitForSeconds(1);
				count--;
			}

			if (timerDoneCb != null)
			{
				timerDoneCb();
			}
		}
		private IEnumerator DelayToDo(float second, Action action)
		{
			yield return new WaitForSeconds(second);

			if (action != null)
			{
				action();
			}
		}
		/// <summary>更新游戏记录</summary>
		public void UpdateRoundRecord(int id, RoundRecord roundRecord)
		{
			
			// Records are keyed by RoundCount. StartRound writes a placeholder, and RoundResult
			// overwrites the same key before RoundCount is incremented.
			if (Record.ContainsKey(id))
			{
				Record[id] = roundRecord;
			}
			else
			{
				Record.Add(id, roundRecord);
			}
		}
		/// <summary>清除游戏记录</summary>
		public void ClearRoundRecord()
		{
			Record.Clear();
		}
		/// <summary>打印游戏记录</summary>
		public void PrintRoundRecord()
		{
			string roundRecord = "\n流水號, Record=> [翻牌回合, 翻開倍率, 翻開位置, 是否系統翻開]";
			string recordText = null;
			Dictionary<int, RoundRecord>.Enumerator iter = Record.GetEnumerator();
			while (iter.MoveNext())
			{
				recordText = iter.Current.ToString();
				roundRecord += "\n" + recordText;
			}
			Log.Debug(roundRecord);
		}

		public void ShowRunner(Action finishCb)
		{
			// Restarting the tween from its start lets the runner play again on every use.
			_runnerTweenRotation.ResetToBeginning();
			// The trailing true adds the finish handler as a one-shot, so it fires once and is not
			// left to run again on a later play.
			EventDelegate.Add(_runnerTweenRotation.onFinished,delegate()
			{
				if (finishCb != null)
				{
					finishCb();
				}
			}, true);
			_runnerTweenRotation.Play(true);
		}
		#endregion

		#region 事件回调
		private void OnClickStart()
		{
			// The new game starts only after the directions panel has finished hiding, through its
			// disable callback.
			_uiSlotBonusDirections.DisbleCb = delegate()
			{
				RpcEventDispatcher.Dispatch(Slot1Bonus2EventType.NewRound, new Slot1Bonus2Event());
			};
			_uiSlotBonusDirections.Hide();
		}
		private void OnClickChoice(int choice)
		{
			// Ignores clicks after this round's slot is chosen, and also clicks on slots that are
			// already open.
			if (IsRoundDone)
			{
				return;
			}
			if (IsChoiceSelected(choice))
			{
				return;
			}
			// Set before Judge and the dispatch, so a timer expiry arriving in the meantime
			// returns early instead of opening a second slot.
			IsRoundDone = true;
			int magnification = Judge();
			bool isPlayerChoiceFromSystem = false;

			// The reveal map is updated here, but the per-multiplier count only goes up in
			// RoundResult.
			UpdateMagnificationOfShowByChoice(choice, magnification);
			// The event parameters are, in order: round, multiplier, slot and whether the system
			// chose the slot; RoundResult reads them in that order.
			RpcEventDispatcher.Dispatch(Slot1Bonus2EventType.RoundResult, new Slot1Bonus2Event(CurrentRound, magnification, choice, isPlayerChoiceFromSystem));
		}
		private void TimerDone()
		{
			if (IsRoundDone)
			{
				return;
			}

			// The system picks a random unopened slot on the player's behalf and then follows the
			// same path as a click, with the system flag set.
			int choice = GetChoiceBySystem();
			if (IsChoiceSelected(choice))
			{
				return;
			}

			IsRoundDone = true;
			int magnification = Judge();
			bool isPlayerChoiceFromSystem = true;

			UpdateMagnificationOfShowByChoice(choice, magnification);
			RpcEventDispatcher.Dispatch(Slot1Bonus2EventType.RoundResult, new Slot1Bonus2Event(CurrentRound, magnification, choice, isPlayerChoiceFromSystem));
		}
		#endregion

		#region RPC
		private void Prepare(Slot1Bonus2Event e)
		{
			string directions = (string)e.paramsList[0];
			Log.Debug("Prepare:[directions:{0}]", directions);

			_uiSlotBonusDirections.BtnCb = OnClickStart;
			_uiSlotBonusDirections.TitleSpriteName = "pokeandwininfo";
			_uiSlotBonusDirections.DirectionsText = directions;
			_uiSlotBonusDirections.Show();
		}

		private void NewRound(Slot1Bonus2Event e)
		{
			Log.Debug("NewRound");

			//数据初始化
			RoundCount = 0;
			ClearShowMagnificationCount();
			ClearMagnificationOfShow();
			ClearRoundRecord();
			CurrentRound = 0;
			FinalRound = 0;
			_uiSlotBonusPoke.HideLightstep(true);
			_uiSlotBonusPoke.HideEffMoney(true);
			_uiSlotBonusPoke.ShowEffDoor(false, true);
			NextRound();
		}

		private void StartRound(Slot1Bonus2Event e)
		{
			int curRound = (int)e.paramsList[0];
			Log.Debug("StartRound[currentRound:{0}]", curRound);
					
			// Re-opens input for the new round, then starts the countdown that calls TimerDone if
			// the player does not choose.
			IsRoundDone = false;
			//开启倒数器
			TimeCounterEnabled(true);
			//记录
			RoundRecord record = new RoundRecord(RoundCount, curRound, 0, 0, false);
			UpdateRoundRecord(RoundCount, record);
		}

		private void RoundResult(Slot1Bonus2Event e)
		{
			int curRound = (int)e.paramsList[0];
			int result = (int)e.paramsList[1];
			int choice = (int)e.paramsList[2];
			bool isPlayerChoiceFromSystem = (bool)e.paramsList[3];
			Log.Debug("RoundResult[currentRound:{0},result:{1},choice:{2},isPlayerChoiceFromSystem:{3}]", curRound, result, choice, isPlayerChoiceFromSystem);
			//关闭倒数器
			TimeCounterEnabled(false);

			_uiSlotBonusPoke.ShowMagnificationByChoice(choice, result);
			_uiSlotBonusPoke.ShowEffDoorByChoice(choice, true, true);

			// Counting the reveal only here means Judge sees counts from completed rounds only.
			AddShowMagnificationCount(result, 1);

			RoundRecord record = new RoundRecord(RoundCount, curRound, result, choice, isPlayerChoiceFromSystem);
			UpdateRoundRecord(RoundCount, record);

			// RoundCount goes up only after the record is written, so each round keeps its own
			// key.
			RoundCount++;

			NextRound();

		}

		private void TotalResult(Slot1Bonus2Event e)
		{
			Log.Debug("TotalResult");
			_uiSlotBonusPoke.Reset();
			_uiSlotBonusSettlement.IsSuccess = true;
			_uiSlotBonusSettlement.RoundText = GetFinalRoundText();
			_uiSlotBonusSettlement.BonusText = GetBonusText();
			_uiSlotBonusSettlement.BonusSourceText = GetBonusSourceText();
			_uiSlotBonusSettlement.Bonus = this.Bonus;
			_uiSlotBonusSettlement.BtnCb = delegate()
			{
				// Closing the settlement closes the current sub-scene after the settlement panel
				// has hidden.
				_uiSlotBonusSettlement.DisbleCb = delegate()
				{
					Log.Warn("Done and Do next!");
					var curScene = SingletonBase<SceneManager>.Instance.CurScene;
					curScene.CloseCurSubScene();
				};
				_uiSlotBonusSettlement.Hide();
			};
			_uiSlotBonusSettlement.Show();
			PrintRoundRecord();
		}
		#endregion

		#region language text
		public string GetFinalRoundText()
		{
			string finalRound = DefString.GetString(3020);
			// Like the other text getters, this appends built-in text when the looked-up string
			// contains the "? id=" marker; otherwise the looked-up string is used as the format.
			if (finalRound.Contains("? id="))
			{
				return finalRound + string.Format("[DS]恭喜!您贏得了!");
			}
			return string.Format(finalRound);
		}
		public string GetBonusText()
		{
			string bonus = DefString.GetString(3018);
			if (bonus.Contains("? id="))
			{
				return bonus + string.Format("[DS]..............................\n{0}\n..............................", "");
			}
			// The looked-up format gets the bonus amount as its only argument.
			return string.Format(bonus, this.Bonus);
		}
		public string GetBonusSourceText()
		{
			string bonusSource = DefString.GetString(3019);
			if (bonusSource.Contains("? id="))
			{
				return bonusSource + string.Format("[DS]{0} X {1} = {2}", this.Bet, this.Magnification, this.Bonus);
			}
			// The format arguments are bet, target multiplier and bonus, in that order.
			return string.Format(bonusSource, this.Bet, this.Magnification, this.Bonus);
		}
		#endregion
		#region Private classes
		/// <summary>
		/// One entry of the round log: Id is the RoundCount key, Result is the revealed multiplier
		/// and Choice is the slot index.
		/// </summary>
		public class RoundRecord
		{
			public RoundRecord(int id, int round, int result, int choice, bool isPlayerChoiceFromSystem)
			{
				this.Id = id;
				this.Round = round;
				this.Result = result;
				this.Choice = choice;
				this.IsPlayerChoiceFromSystem = isPlayerChoiceFromSystem;
			}

			public int Id
			{
				get;
				set;
			}
			/// <summary>回合數</summary>
			public int Round
			{
				get;
				set;
			}
			/// <summary>結果</summary>
			public int Result
			{
				get;
				set;
			}
			/// <summary>點選的位置</summary>
			public int Choice
			{
				get;
				set;
			}
			public bool IsPlayerChoiceFromSystem
			{
				get;
				set;
			}

			public override string ToString()
			{
				// Id is left out of this text; PrintRoundRecord lists the entries in the
				// dictionary's enumeration order.
				return string.Format("Record=> [Round:{0}, Result:{1}, Choice:{2}, IsPlayerChoiceFromSystem:{3}]", Round, Result, Choice, IsPlayerChoiceFromSystem);
			}
		}
		public class Slot1Bonus2Event : EventBase
		{
			public Slot1Bonus2Event () : base()
			{
			}
			/// <summary>
			/// Handlers cast the parameters by position, so senders must pass values in the order
			/// each handler expects.
			/// </summary>
			public Slot1Bonus2Event(params object[] list)
			{
				this.paramsList = list;
			}
			public object[] paramsList
			{
				get;
				private set;
			} 
		}
		/// <summary>
		/// Event ids that RpcListenerEnabled maps to the Prepare, NewRound, StartRound, RoundResult
		/// and TotalResult handlers.
		/// </summary>
		public static class Slot1Bonus2EventType
		{
			public const int Prepare = 0;
			public const int NewRound = 1;
			public const int StartRound = 2;
			public const int RoundResult = 3;
			public const int TotalResult = 4;
		}
		#endregion
	}
}
