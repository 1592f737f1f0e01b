/*
 * Runs a rock-paper-scissors bonus game inside a Unity panel: each win advances a level, and the
 * settlement shows the bonus as bet times magnification. Every step goes through the RPC event
 * dispatcher. Enabling the panel registers seven handlers, fills the talk-text tables and
 * dispatches Prepare. The directions button leads to NewRound, which resets state and starts round
 * 1 through NextRound. In each round, a click or the countdown's end resolves the round once and
 * dispatches RoundResult, which records it and after two seconds calls NextRound to start another
 * round or dispatch TotalResult.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Game.Core.Gui.Panel;
using Game.Core.Scene;
using Game.Core.Event;
using Game.Gui.Component;
using Game.Gui;
using Game.Core.Common;
using Game.Gui.Panel;
using Game.Common;

namespace Game.Gui.Panel
{
    public class PanelSlot1Bonus1 : PanelBase
    {
#region Field/Method
        /// <summary>
        /// Integer keys under which the dispatcher routes events; RpcListenerEnabled pairs each
        /// with the handler of the same name, so the values must stay distinct.
        /// </summary>
        public static class Slot1Bonus1EventType
        {
            public const int Prepare = 0;
            public const int NewRound = 1;
            public const int StartRound = 2;
            public const int RoundResult = 3;
            public const int TotalResult = 4;
            public const int MMChange = 5;
            public const int MMTalk = 6;
        }

        /// <summary>
        /// Event payload of positional arguments; each handler casts paramsList entries by index,
        /// so senders must supply the types and order that handler reads, for example five values
        /// for RoundResult.
        /// </summary>
        public class Slot1Bonus1Event : EventBase
        {
            public object[] paramsList{ get; private set; }

            /// <summary>
            /// Leaves paramsList null; this form suits only handlers that ignore their argument,
            /// such as NewRound, or that check for null, such as MMTalk.
            /// </summary>
            public Slot1Bonus1Event() { }
            /// <summary>
            /// A single argument such as 0, true or string.Empty becomes a one-element array
            /// holding that value.
            /// </summary>
            public Slot1Bonus1Event(params object[] list)
            {
                paramsList = list;
            }
        }
#endregion

#region Unity Inspector Params
        [SerializeField]
        UiSlotBonusMora _uiSlotBonusMora;

        [SerializeField]
        UiSlotBonusDirections _uiSlotBonusDirections;

        [SerializeField]
        UiSlotBonusSettlement _uiSlotBonusSettlement;

        [SerializeField]
        UiSlotBonusLevel _uiSlotBonusLevel;

        [SerializeField]
        UISprite _mm;
        [SerializeField]
        UILabel _mmTalkLabel;
        
        /// <summary>
        /// Highest round that can start; NextRound ends the game as a success once CurrentRound
        /// passes it.
        /// </summary>
        [SerializeField]
        int _maxLevel = 5;

        /// <summary>
        /// Countdown seconds per round; TimeCounter shows every value from this down to 0, so the
        /// timeout fires after Timer + 1 seconds.
        /// </summary>
        [SerializeField]
        [Range(1, 99)]
        int _timer = 5;

        /// <summary>
        /// Seconds before the first rotation of the choosing talk line once a round starts.
        /// </summary>
        [SerializeField]
        [Range(0, 10f)]
        float _changeChoosingTalkStartDelay;

        /// <summary>
        /// Seconds between later rotations of the choosing talk line.
        /// </summary>
        [SerializeField]
        [Range(.5f, 10f)]
        float _changeChoosingTalkTimer = 1.5f;
#endregion

#region Class Field/Method
        /// <summary>
        /// One row of the round log, keyed in Record by RoundCount. Round repeats across draws
        /// while Id keeps counting, and Result uses Judge's codes: 1 win, 2 lose, 3 draw, 0
        /// invalid.
        /// </summary>
        public class RoundRecord
        {
            public int Id { get; set; }
            public int Round { get; set; }
            public int Result { get; set; }
            public int PlayerChoice { get; set; }
            public int AiChoice { get; set; }
            public bool IsPlayerChoiceFromSystem { get; set; }
            public RoundRecord(int id, int round, int result, int playerChoice, int aiChoice, bool isPlayerChoiceFromSystem)
            {
                Id = id;
                Round = round;
                Result = result;
                PlayerChoice = playerChoice;
                AiChoice = aiChoice;
                IsPlayerChoiceFromSystem = isPlayerChoiceFromSystem;
            }

            /// <summary>
            /// Id is left out because PrintRoundRecord prints each entry through its KeyValuePair,
            /// whose text already shows the key before this string.
            /// </summary>
            public override string ToString()
            {
                return string.Format("Record=> [Round:{0}, Result:{1}, PlayerChoice:{2}, AiChoice:{3}, IsPlayerChoiceFromSystem:{4}]", this.Round, this.Result, this.PlayerChoice, this.AiChoice, this.IsPlayerChoiceFromSystem);
            }
        }
#endregion

#region Setter/Getter
        public int Bet { get=> _bet; set => _bet = value; }
        public int Bonus { get=> _bonus; set=>_bonus = value; }
        public int Timer { get=> _timer;set=>_timer=value; }
        /// <summary>
        /// Integer quotient of Bonus by Bet, or 0 when Bet is 0 so no division by zero occurs; the
        /// defaults 25000 / 500 give 50, and a remainder is dropped, so 30000 / 500 gives 60.
        /// </summary>
        public int Magnification
        {
            get 
            {
                if (Bet == 0)
                    return 0;
                else
                    return Bonus / Bet;
            }
        }

        /// <summary>
        /// Only the exact magnifications 50, 125, 250, 500, 1000 and 2000 map to rounds 1 through
        /// 6; any other value gives 0. With the default magnification of 50, round 1 is already the
        /// final round.
        /// </summary>
        public int FinalRound
        {
            get
            {
                int round = 0;
                switch (Magnification)
                {
                    case 50:
                        round = 1;
                        break;
                    case 125:
                        round = 2;
                        break;
                    case 250:
                        round = 3;
                        break;
                    case 500:
                        round = 4;
                        break;
                    case 1000:
                        round = 5;
                        break;
                    case 2000:
                        round = 6;
                        break;
                    default:
                        round = 0;
                        break;
                }
                return round;
            }
        }
        /// <summary>
        /// Level being played, 0 before the first StartRound; NextRound raises it only after a win,
        /// so a draw replays the same value.
        /// </summary>
        public int CurrentRound { get; private set; }
        /// <summary>
        /// Set by whichever of a click or the timeout resolves the round first, and cleared by
        /// StartRound, so each round produces one RoundResult.
        /// </summary>
        public bool IsRoundDone { get; private set; }
        public float ChangeChoosingTalkStartDelay { get => _changeChoosingTalkStartDelay; private set => _changeChoosingTalkStartDelay = value; }
        public float ChangeChoosingTalkTimer { get => _changeChoosingTalkTimer; private set => _changeChoosingTalkTimer = value; }      
        public int MaxLevel { get => _maxLevel; private set => _maxLevel = value; }
        /// <summary>
        /// Running count of rounds played, draws included, used as the Record key; NewRound resets
        /// it and RoundResult increments it.
        /// </summary>
        public int RoundCount { get; private set; }

        /// <summary>
        /// Created on first access, so callers never get null; keys are zero-based indexes filled
        /// by OnPanelEnable.
        /// </summary>
        public Dictionary<int, string> PlayerWinTalkText { get => _playerWinTalkText ?? (_playerWinTalkText = new Dictionary<int, string>()); private set => _playerWinTalkText = value; }
        public Dictionary<int, string> PlayerLoseTalkText { get => _playerLoseTalkText ?? (_playerLoseTalkText = new Dictionary<int, string>()); private set => _playerLoseTalkText = value; }
        public Dictionary<int, string> PlayerChoosingTalkText { get => _playerChoosingTalkText ?? (_playerChoosingTalkText = new Dictionary<int, string>()); private set => _playerChoosingTalkText = value; }

        /// <summary>
        /// Created on first access; cleared by NewRound at the start of each game.
        /// </summary>
        public Dictionary<int, RoundRecord> Record { get => _record ?? (_record = new Dictionary<int, RoundRecord>()); private set => _record = value; }

        /// <summary>
        /// Obtained once from RpcEventDispatcher.Of and cached in the backing field; all
        /// dispatching and listening in this panel uses this instance.
        /// </summary>
        public EventDispatcher<Slot1Bonus1Event> RpcEventDispatcher { get => _rpcEventDispatcher ?? (_rpcEventDispatcher = Game.Core.Event.RpcEventDispatcher.Of<Slot1Bonus1Event>()); }
#endregion

        protected override void OnPanelAwake()
        {
        }

        protected override void OnPanelStart()
        {
        }

        /// <summary>
        /// Listeners are registered first so the dispatches below reach this panel's own handlers;
        /// the two dispatches reset the portrait to normal and clear the talk label before the
        /// tables are filled.
        /// </summary>
        protected override void OnPanelEnable()
        {
            RpcListenerEnabled(true);
            _uiSlotBonusMora.ChoiceCb = OnClickChoice;

            RpcEventDispatcher.Dispatch(Slot1Bonus1EventType.MMChange, new Slot1Bonus1Event(0));
            RpcEventDispatcher.Dispatch(Slot1Bonus1EventType.MMTalk, new Slot1Bonus1Event(string.Empty));

            // Fills one win line per round index from 0 up to FinalRound - 1, matching the
            // CurrentRound - 1 key read after a win. Index 5 is reached only when FinalRound is 6
            // and gets a placeholder text.
            var text = string.Empty;
            for (var round = 0; round < FinalRound; round++)
            {
                switch (round)
                {
                    case 0:
                        text = Game.Common.DefString.GetString(3008);
                        // When the looked-up text contains the "? id=" marker, the built-in line
                        // is appended after a [DS] tag; otherwise the looked-up text is used
                        // unchanged. Every lookup below follows the same rule.
                        text = text.Contains("? id=") ? text + "[DS]>_<這次是我輸了~" : text;
                        UpdatePlayerWinTalkText(round, text);
                        break;
                    case 1:
                        text = Game.Common.DefString.GetString(3009);
                        text = text.Contains("? id=") ? text + "[DS]好厲害唷~我不信下次還會輸你" : text;
                        UpdatePlayerWinTalkText(round, text);
                        break;
                    case 2:
                        text = Game.Common.DefString.GetString(3010);
                        text = text.Contains("? id=") ? text + "[DS]幸運之神怎麼只眷顧你" : text;
                        UpdatePlayerWinTalkText(round, text);
                        break;
                    case 3:
                        text = Game.Common.DefString.GetString(3011);
                        text = text.Contains("? id=") ? text + "[DS]連過五關的幸運兒，會是你嗎?" : text;
                        UpdatePlayerWinTalkText(round, text);
                        break;
                    case 4:
                        text = Game.Common.DefString.GetString(3012);
                        text = text.Contains("? id=") ? text + "[DS]恭喜您，發大財了~" : text;
                        UpdatePlayerWinTalkText(round, text);
                        break;
                    default:
                        UpdatePlayerWinTalkText(round, string.Format("No this string:{0}", round));
                        break;
                }
            }

            // Three lose lines under keys 0 to 2, picked at random after a lost round.
            for (var lose = 0; lose < 3; lose++)
            {
                switch (lose)
                {
                    case 0:
                        text = Game.Common.DefString.GetString(3013);
                        text = text.Contains("? id=") ? text + "[DS]謝謝!這次讓我先贏了!" : text;
                        UpdatePlayerLoseTalkText(lose, text);
                        break;
                    case 1:
                        text = Game.Common.DefString.GetString(3014);
                        text = text.Contains("? id=") ? text + "[DS]等你下次再來看我唷~" : text;
                        UpdatePlayerLoseTalkText(lose, text);
                        break;
                    case 2:
                        text = Game.Common.DefString.GetString(3015);
                        text = text.Contains("? id=") ? text + "[DS]不要氣餒唷~下次再來挑戰我唷~" : text;
                        UpdatePlayerLoseTalkText(lose, text);
                        break;
                    default:
                        UpdatePlayerLoseTalkText(lose, string.Format("No this string:{0}", lose));
                        break;
                }
            }

            // Five choosing lines under keys 0 to 4, rotated at random while the player is
            // choosing.
            for (var moraChoosing = 0; moraChoosing < 5; moraChoosing++)
            {
                switch (moraChoosing)
                {
                    case 0:
                        text = Game.Common.DefString.GetString(3003);
                        text = text.Contains("? id=") ? text + "[DS]只要猜拳能贏我，獎金就讓你帶走！" : text;
                        UpdatePlayerChoosingTalkText(moraChoosing, text);
                        break;
                    case 1:
                        text = Game.Common.DefString.GetString(3004);
                        text = text.Contains("? id=") ? text + "[DS]我說我會出布，你相信嗎?" : text;
                        UpdatePlayerChoosingTalkText(moraChoosing, text);
                        break;
                    case 2:
                        text = Game.Common.DefString.GetString(3005);
                        text = text.Contains("? id=") ? text + "[DS]跟你說!我猜拳可厲害的!" : text;
                        UpdatePlayerChoosingTalkText(moraChoosing, text);
                        break;
                    case 3:
                        text = Game.Common.DefString.GetString(3006);
                        text = text.Contains("? id=") ? text + "[DS]剪刀、石頭、布，不用考慮唷!" : text;
                        UpdatePlayerChoosingTalkText(moraChoosing, text);
                        break;
                    case 4:
                        text = Game.Common.DefString.GetString(3007);
                        text = text.Contains("? id=") ? text + "[DS]不要只顧著看我，猜拳的秒數是有限的" : text;
                        UpdatePlayerChoosingTalkText(moraChoosing, text);
                        break;
                    default:
                        UpdatePlayerChoosingTalkText(moraChoosing, string.Format("No this string:{0}", moraChoosing));
                        break;
                }
            }

            // The directions text travels in the Prepare event, whose handler shows it together
            // with the start button.
            text = Game.Common.DefString.GetString(3001);
            text = text.Contains("? id=") ? text + "[DS]您有機會贏得BONUS囉！\n猜拳過關，就可以帶走對應的獎賞！\n最高可帶走2000倍的獎金喲^0^" : text;            
            RpcEventDispatcher.Dispatch(Slot1Bonus1EventType.Prepare, new Slot1Bonus1Event(text));
        }

        /// <summary>
        /// Mirrors OnPanelEnable by removing the seven listeners and detaching the choice callback,
        /// so events and clicks stop reaching this panel while it is disabled.
        /// </summary>
        protected override void OnPanelDisable()
        {
            RpcListenerEnabled(false);
            _uiSlotBonusMora.ChoiceCb = null;
        }

        protected override void OnPanelUpdate()
        {
        }

        protected override void OnPanelDestroy()
        {
        }

        /// <summary>
        /// Builds either an add or a remove action and applies it to all seven event and handler
        /// pairs. The HasListener checks stop a repeated enable from adding duplicates and a
        /// disable from removing a listener that is absent.
        /// </summary>
        public void RpcListenerEnabled(bool enabled)
        {
            var action = enabled
                ? new System.Action<int, System.Action<Slot1Bonus1Event>>((eventTypeId, eventAction) =>
                {
                    if (!RpcEventDispatcher.HasListener(eventTypeId, eventAction))
                    {
                        RpcEventDispatcher.AddListener(eventTypeId, eventAction);
                    }
                })
                :
                new System.Action<int, System.Action<Slot1Bonus1Event>>((eventTypeId, eventAction) =>
                {
                    if (RpcEventDispatcher.HasListener(eventTypeId, eventAction))
                    {
                        RpcEventDispatcher.RemoveListener(eventTypeId, eventAction);
                    }
                });

            action(Slot1Bonus1EventType.Prepare, Prepare);
            action(Slot1Bonus1EventType.NewRound, NewRound);
            action(Slot1Bonus1EventType.StartRound, StartRound);
            action(Slot1Bonus1EventType.RoundResult, RoundResult);
            action(Slot1Bonus1EventType.TotalResult, TotalResult);
            action(Slot1Bonus1EventType.MMChange, MMChange);
            action(Slot1Bonus1EventType.MMTalk, MMTalk);
        }

        /// <summary>
        /// Returns the AI's pick for a player pick of 1 scissors, 2 rock or 3 paper, or logs a
        /// warning and returns 0 for anything else. Unity's generator is reseeded from a new Guid
        /// hash on every call.
        /// </summary>
        public int AiChoice(int playerChoice, int currentRound, int finalRound)
        {
            if (playerChoice < 1 || playerChoice > 3)
            {
                TitanUtil.Log.Warn("The player choice is not correct:{0}", playerChoice);
                return 0;
            }

            Random.seed = System.Guid.NewGuid().GetHashCode();

            // Random.Range(0f, 1f) times 10, rounded by Convert.ToInt32, gives 0 to 10, and values
            // 0 to 3 copy the player's pick to force a draw. For example 0.33 gives 3.3, rounded
            // to 3, a draw; 0.37 gives 3.7, rounded to 4, so the switch below decides.
            int seed = System.Convert.ToInt32(Random.Range(0f, 1f) * 10f);
            int result = 0;
            if (seed < 4)
            {
                TitanUtil.Log.Debug(seed.ToString());
                result = playerChoice;
            }
            else
            {
                // Before the final round the AI picks the option the player beats, so Judge
                // returns 1; for example player 1 against AI 3.
                if (currentRound != finalRound)
                {
                    switch (playerChoice)
                    {
                        case 1: //出剪刀
                            result = 3; //Ai出布
                            break;
                        case 2: //出石頭
                            result = 1; //Ai出剪刀
                            break;
                        case 3: //出布
                            result = 2; //Ai出石頭
                            break;
                        default:
                            result = 0;
                            break;
                    }
                }
                else
                {
                    // At the final round the AI instead picks the option that beats the player, so
                    // any non-draw there is a loss; for example player 1 against AI 2 makes Judge
                    // return 2.
                    switch (playerChoice)
                    {
                        case 1: //出剪刀
                            result = 2; //Ai出石頭
                            break;
                        case 2: //出石頭
                            result = 3; //Ai出布
                            break;
                        case 3: //出布
                            result = 1; //Ai出剪刀
                            break;
                        default:
                            result = 0;
                            break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns 1 when the player wins, 2 when the player loses, 3 on a draw, and 0 with a
        /// warning if either pick is outside 1 to 3. Each option beats the one numbered below it,
        /// and scissors (1) beats paper (3); for example Judge(2, 1), rock against scissors,
        /// returns 1.
        /// </summary>
        public int Judge(int playerChoice, int aiChoice)
        {
            if (playerChoice < 1 || playerChoice > 3)
            {
                TitanUtil.Log.Warn("The player choice is not correct:{0}", playerChoice);
                return 0;
            }
            if (aiChoice < 1 || aiChoice > 3)
            {
                TitanUtil.Log.Warn("The ai choice is not correct:{0}", aiChoice);
                return 0;
            }

            int result = 0;
            if (playerChoice == aiChoice)
            {
                result = 3;
            }
            else
            {
                if (playerChoice == 1) //剪刀                
                    result = (aiChoice == 3) ? 1 : 2; //评委出布？玩家胜：玩家负
                if (playerChoice == 2) //石头
                    result = (aiChoice == 1) ? 1 : 2; //评委出剪刀？玩家胜：玩家负
                if (playerChoice == 3) //布
                    result = (aiChoice == 2) ? 1 : 2; //评委出石头？玩家胜：玩家负                
            }
            return result;
        }

        /// <summary>
        /// Decides what follows a round from its Judge code. A win ends in success if the finished
        /// round is FinalRound; otherwise it advances CurrentRound and either ends in success past
        /// MaxLevel or announces the next round and starts it two seconds later. A draw replays the
        /// same round, and any other code ends the game, as a failure only in round 1.
        /// </summary>
        void NextRound(int preRoundResult)
        {
            if (preRoundResult == 1)
            {
                // NewRound calls this with CurrentRound 0 and code 1; the zero check lets that
                // call start round 1 even when FinalRound is 0.
                if (CurrentRound != 0)
                {
                    if (CurrentRound == FinalRound)
                    {
                        RpcEventDispatcher.Dispatch(Slot1Bonus1EventType.TotalResult, new Slot1Bonus1Event(true));
                        return;
                    }
                }

                CurrentRound++;
                // Example: magnification 2000 gives FinalRound 6 but MaxLevel is 5, so after round
                // 5 is won CurrentRound becomes 6 and the game ends here in success.
                if (CurrentRound > MaxLevel)
                    RpcEventDispatcher.Dispatch(Slot1Bonus1EventType.TotalResult, new Slot1Bonus1Event(true));
                else
                {
                    RpcEventDispatcher.Dispatch(Slot1Bonus1EventType.MMTalk, new Slot1Bonus1Event(GetStartRoundText()));
                    // StartRound is dispatched once the talk line has shown for two seconds; the
                    // closure reads CurrentRound when it runs, not when it is created.
                    StartCoroutine(DelayToDo(2f, () =>
                    {
                        RpcEventDispatcher.Dispatch(Slot1Bonus1EventType.StartRound, new Slot1Bonus1Event(CurrentRound));
                    }));
                }
            }
            else if (preRoundResult == 3) //Draw
            {
                RpcEventDispatcher.Dispatch(Slot1Bonus1EventType.MMTalk, new Slot1Bonus1Event(GetStartRoundText()));
                StartCoroutine(DelayToDo(2f, () =>
                {
                    RpcEventDispatcher.Dispatch(Slot1Bonus1EventType.StartRound, new Slot1Bonus1Event(CurrentRound));
                }));
            }
            else
            {
                // A loss after at least one won round still counts as a success. For example,
                // losing in round 3 leaves CurrentRound at 3, and GetFinalRoundText then reports 2
                // rounds won.
                if (CurrentRound == 1)
                    RpcEventDispatcher.Dispatch(Slot1Bonus1EventType.TotalResult, new Slot1Bonus1Event(false));
                else
                    RpcEventDispatcher.Dispatch(Slot1Bonus1EventType.TotalResult, new Slot1Bonus1Event(true));
            }
        }

        /// <summary>
        /// Inserts or replaces by id, so the placeholder StartRound writes under a RoundCount is
        /// overwritten by the full record RoundResult writes under the same key.
        /// </summary>
        public void UpdateRoundRecord(int id, RoundRecord roundRecord)
        {
            if (Record.ContainsKey(id))
                Record[id] = roundRecord;
            else
                Record.Add(id, roundRecord);
        }

        public void ClearRoundRecord()
        {
            Record.Clear();
        }

        /// <summary>
        /// Each entry is a KeyValuePair, whose text shows the key followed by the RoundRecord
        /// string, which matches the header's leading round column.
        /// </summary>
        public void PrintRoundRecord()
        {
            var text = "\n回合, Record=> [關卡, 結果, 玩家選擇, NPC選擇, 是否系統挑選玩家選擇]";
            var recordText = string.Empty;
            foreach (var record in Record)
            {
                recordText = record.ToString();
                text = text + "\n" + recordText;
            }
            TitanUtil.Log.Debug(text);
        }

        /// <summary>
        /// Enabling starts the countdown coroutine. Disabling calls StopAllCoroutines, which stops
        /// every coroutine on this component, any pending DelayToDo included, and then hides the
        /// timer.
        /// </summary>
        public void TimeCounterEnabled(bool enabled)
        {
            if (enabled)
                StartCoroutine(TimeCounter(Timer, TimerDone));
            else
            {
                StopAllCoroutines();
                _uiSlotBonusMora.HideTimer();
            }
        }

        /// <summary>
        /// Shows count, waits one second and decrements, while count is at least 0. For example, a
        /// timer of 5 shows 5, 4, 3, 2, 1, 0 and calls timerDoneCb after about six seconds.
        /// </summary>
        IEnumerator TimeCounter(int timer, System.Action timerDoneCb)
        {
            int count = timer;
            while (count >= 0)
            {
                _uiSlotBonusMora.ShowTimer(count);
                yield return new WaitForSeconds(1f);
                count--;
            }
            if (timerDoneCb != null)
                timerDoneCb();
        }

        /// <summary>
        /// Uses Unity's name-based invoke, which StopAllCoroutines does not cancel, so RoundResult
        /// turns it off separately. The IsInvoking guards keep a repeated enable from stacking
        /// repeats, and the string must match the method name ChangePlayerChoosingTalk.
        /// </summary>
        public void AutoChangePlayerChoosingTalkEnabled(bool enabled)
        {
            if (enabled)
            {
                if (IsInvoking("ChangePlayerChoosingTalk"))
                    return;

                InvokeRepeating("ChangePlayerChoosingTalk", ChangeChoosingTalkStartDelay, ChangeChoosingTalkTimer);
            }
            else
            {
                if (!IsInvoking("ChangePlayerChoosingTalk"))
                    return;

                CancelInvoke("ChangePlayerChoosingTalk");
            }
        }

        /// <summary>
        /// Called by InvokeRepeating; shows a random choosing line through an MMTalk dispatch.
        /// </summary>
        void ChangePlayerChoosingTalk()
        {
            RpcEventDispatcher.Dispatch(Slot1Bonus1EventType.MMTalk, new Slot1Bonus1Event(GetPlayerChoosingTalkTextByRandom()));
        }

        /// <summary>
        /// Waits the given seconds and then runs the action if it is not null; a StopAllCoroutines
        /// call before then drops the action.
        /// </summary>
        IEnumerator DelayToDo(float second, System.Action action)
        {
            yield return new WaitForSeconds(second);
            if (action != null)
                action();
        }

        /// <summary>
        /// Button callback set by Prepare. NewRound is dispatched from the directions' DisbleCb,
        /// and that callback is set before Hide is called.
        /// </summary>
        void OnClickStart()
        {
            _uiSlotBonusDirections.DisbleCb = () =>
            {
                RpcEventDispatcher.Dispatch(Slot1Bonus1EventType.NewRound, new Slot1Bonus1Event());
            };
            _uiSlotBonusDirections.Hide();
        }

        /// <summary>
        /// Ignored once the round is resolved. SCISSORS maps to 1, ROCK to 2 and PAPER to 3; an
        /// unmatched type leaves 0, which AiChoice and Judge both answer with 0, so RoundResult
        /// takes its lose branch.
        /// </summary>
        void OnClickChoice(UiSlotBonusMora.MoraType moraType)
        {
            if (IsRoundDone)
                return;

            IsRoundDone = true;

            var playerChoice = 0;
            if (moraType == UiSlotBonusMora.MoraType.SCISSORS)
                playerChoice = 1;
            else if (moraType == UiSlotBonusMora.MoraType.ROCK)
                playerChoice = 2;
            else if (moraType == UiSlotBonusMora.MoraType.PAPER)
                playerChoice = 3;

            var aiChoice = AiChoice(playerChoice, CurrentRound, FinalRound);
            var result = Judge(playerChoice, aiChoice);
            var isPlayerChoiceFromSystem = false;
            RpcEventDispatcher.Dispatch(Slot1Bonus1EventType.RoundResult, new Slot1Bonus1Event(CurrentRound, result, playerChoice, aiChoice, isPlayerChoiceFromSystem));
        }

        /// <summary>
        /// Countdown end: if the player has not chosen, the system picks 1 to 3 at random, because
        /// the int Range upper bound is exclusive. The round then resolves as a click would,
        /// flagged as a system pick.
        /// </summary>
        void TimerDone()
        {
            if (IsRoundDone)
                return;

            IsRoundDone = true;

            Random.seed = System.Guid.NewGuid().GetHashCode();

            var playerChoice = Random.Range(1, 4);
            var aiChoice = AiChoice(playerChoice, CurrentRound, FinalRound);
            var result = Judge(playerChoice, aiChoice);
            var isPlayerChoiceFromSystem = true;
            RpcEventDispatcher.Dispatch(Slot1Bonus1EventType.RoundResult, new Slot1Bonus1Event(CurrentRound, result, playerChoice, aiChoice, isPlayerChoiceFromSystem));

        }

        /// <summary>
        /// Expects an int in paramsList[0]: 1 shows the win sprite, 2 the lose sprite and any other
        /// value the normal sprite, each with its own dimensions. The value is read and logged
        /// before the null check on _mm.
        /// </summary>
        void MMChange(Slot1Bonus1Event e)
        {
            int type = (int)e.paramsList[0];
            TitanUtil.Log.Debug("MMChange:[type:{0}]", type);

            if (_mm == null)
                return;

            string spriteName = string.Empty;
            int width = 1;
            int height = 1;

            if (type == 1) //Win
            {
                spriteName = "md_2win";
                width = 366;
                height = 720;
            }
            else if (type == 2) //Lose
            {
                spriteName = "md_2lose";
                width = 346;
                height = 720;
            }
            else //Normal
            {
                spriteName = "md_21";
                width = 501;
                height = 720;
            }
            _mm.spriteName = spriteName;
            _mm.SetDimensions(width, height);
        }

        /// <summary>
        /// Sets the talk label from a string in paramsList[0]; an event that is null or has no
        /// parameters leaves the label unchanged.
        /// </summary>
        void MMTalk(Slot1Bonus1Event e)
        {
            if (e != null && e.paramsList != null && e.paramsList.Length > 0)
            {
                string text = (string)e.paramsList[0];
                _mmTalkLabel.text = text;
            }
        }

        /// <summary>
        /// Shows the directions panel with the text from paramsList[0] and hooks its button to
        /// OnClickStart.
        /// </summary>
        void Prepare(Slot1Bonus1Event e)
        {
            string directionsText = (string)e.paramsList[0];
            TitanUtil.Log.Debug("Prepare:[directions:{0}]", directionsText);

            _uiSlotBonusDirections.BtnCb = OnClickStart;
            _uiSlotBonusDirections.TitleSpriteName = "morainfo";
            _uiSlotBonusDirections.DirectionsText = directionsText;
            _uiSlotBonusDirections.Show();
        }

        /// <summary>
        /// Resets the round count, the log and the level display, then calls NextRound(1) with
        /// CurrentRound 0, so round 1 is announced and started.
        /// </summary>
        void NewRound(Slot1Bonus1Event e)
        {
            TitanUtil.Log.Debug("NewRound");

            RoundCount = 0;
            ClearRoundRecord();

            _uiSlotBonusLevel.ShowOpenEffect();
            _uiSlotBonusLevel.Level = 0;
            _uiSlotBonusLevel.Hide();

            CurrentRound = 0;
            NextRound(1);
        }

        /// <summary>
        /// Opens a round. It clears IsRoundDone so a click or timeout can resolve the round, and
        /// starts the animations, choosing, countdown and talk rotation. It also writes a
        /// placeholder record with zero result and picks under the current RoundCount.
        /// </summary>
        void StartRound(Slot1Bonus1Event e)
        {
            int currentRound = (int)e.paramsList[0];
            TitanUtil.Log.Debug("StartRound[currentRound:{0}]", currentRound);

            IsRoundDone = false;

            _uiSlotBonusLevel.Level = currentRound;
            _uiSlotBonusLevel.Show();

            _uiSlotBonusMora.StartAiMoraAni();
            _uiSlotBonusMora.StartPlayerMoraAni();
            _uiSlotBonusMora.PlayerChoosingEnabled(true);

            TimeCounterEnabled(true);
            AutoChangePlayerChoosingTalkEnabled(true);

            var record = new RoundRecord(RoundCount, currentRound, 0, 0, 0, false);
            UpdateRoundRecord(RoundCount, record);            
        }

        /// <summary>
        /// Reads five positional values: round, Judge code, player pick, AI pick and the
        /// system-pick flag.
        /// </summary>
        void RoundResult(Slot1Bonus1Event e)
        {
            int currentRound = (int)e.paramsList[0];
            int result = (int)e.paramsList[1];
            int playerChoice = (int)e.paramsList[2];
            int aiChoice = (int)e.paramsList[3];
            bool isPlayerChoiceFromSystem = (bool)e.paramsList[4];
            TitanUtil.Log.Debug("RoundResult[currentRound:{0},result:{1},playerChoice:{2},aiChoice:{3}, isPlayerChoiceFromSystem:{4}]", currentRound, result, playerChoice, aiChoice, isPlayerChoiceFromSystem);

            // Talk rotation and the countdown are stopped before the delay coroutine below starts,
            // because TimeCounterEnabled(false) stops all coroutines and would otherwise drop it.
            AutoChangePlayerChoosingTalkEnabled(false);
            TimeCounterEnabled(false);
            _uiSlotBonusMora.PlayerChoosingEnabled(false);
            _uiSlotBonusMora.StopAiMoraAni();
            _uiSlotBonusMora.StopPlayerMoraAni();

            var aiMoraType = UiSlotBonusMora.MoraType.SCISSORS;
            // Picks 1 to 3 become enum values by subtracting one.
            var playerMoraType = (UiSlotBonusMora.MoraType)(playerChoice - 1);
            aiMoraType = (UiSlotBonusMora.MoraType)(aiChoice - 1);

            //Win
            if (result == 1)
            {
                _uiSlotBonusMora.ShowPlayChoice(playerMoraType);
                _uiSlotBonusMora.ShowPlayerWin(playerMoraType);
                _uiSlotBonusMora.ShowAiChoice(aiMoraType);
                _uiSlotBonusMora.ShowAiLose();

                RpcEventDispatcher.Dispatch(Slot1Bonus1EventType.MMChange, new Slot1Bonus1Event(1)); //1:Win , 2:Lose, 0:Normal
                RpcEventDispatcher.Dispatch(Slot1Bonus1EventType.MMTalk, new Slot1Bonus1Event(GetPlayerWinTalkTextByCurrentRound()));

            }
            //Draw
            else if (result == 3)
            {
                _uiSlotBonusMora.ShowPlayChoice(playerMoraType);
                _uiSlotBonusMora.ShowAiChoice(aiMoraType);
                _uiSlotBonusMora.ShowDraw();

                RpcEventDispatcher.Dispatch(Slot1Bonus1EventType.MMChange, new Slot1Bonus1Event(0)); //1:Win , 2:Lose, 0:Normal
                // Sent without an event argument; MMTalk changes the label only when it receives a
                // parameter.
                RpcEventDispatcher.Dispatch(Slot1Bonus1EventType.MMTalk);
            }
            //Lose
            else
            {
                _uiSlotBonusMora.ShowPlayChoice(playerMoraType);
                _uiSlotBonusMora.ShowPlayerLose(playerMoraType);
                _uiSlotBonusMora.ShowAiChoice(aiMoraType);
                _uiSlotBonusMora.ShowAiWin();

                RpcEventDispatcher.Dispatch(Slot1Bonus1EventType.MMChange, new Slot1Bonus1Event(2)); //1:Win , 2:Lose, 0:Normal
                RpcEventDispatcher.Dispatch(Slot1Bonus1EventType.MMTalk, new Slot1Bonus1Event(GetPlayerLoseTalkTextByRandom()));
            }

            // Overwrites the StartRound placeholder under the same key, then advances RoundCount,
            // so the next round, or a replay after a draw, gets a new key.
            var record = new RoundRecord(RoundCount, currentRound, result, playerChoice, aiChoice, isPlayerChoiceFromSystem);
            UpdateRoundRecord(RoundCount, record);
            RoundCount++;

            // After two seconds the portrait returns to normal, the result markers are hidden and
            // NextRound continues the game. For any non-draw result, a win included, the
            // player-lose and AI-win markers are hidden as well.
            StartCoroutine(DelayToDo(2f, () =>
            {
                RpcEventDispatcher.Dispatch(Slot1Bonus1EventType.MMChange, new Slot1Bonus1Event(0)); //1:Win , 2:Lose, 0:Normal

                if (result == 1)
                {
                    _uiSlotBonusMora.HidePlayerWin(playerMoraType);
                    _uiSlotBonusMora.HideAiLose();
                }

                if (result == 3)
                {
                    _uiSlotBonusMora.HideDraw();
                }
                else
                {
                    _uiSlotBonusMora.HidePlayerLose(playerMoraType);
                    _uiSlotBonusMora.HideAiWin();
                }

                NextRound(result);
            }));
        }

        /// <summary>
        /// Ends the game by clearing the talk, resetting the mora view and filling the settlement,
        /// with the rounds-won text only on success. Its button sets a disable callback that closes
        /// the current sub-scene and then hides the settlement.
        /// </summary>
        void TotalResult(Slot1Bonus1Event e)
        {
            bool isSuccess = (bool)e.paramsList[0];
            TitanUtil.Log.Debug("TotalResult[isSuccess:{0}]", isSuccess);

            RpcEventDispatcher.Dispatch(Slot1Bonus1EventType.MMTalk, new Slot1Bonus1Event(string.Empty));
            _uiSlotBonusMora.Reset();

            _uiSlotBonusSettlement.IsSuccess = isSuccess;
            _uiSlotBonusSettlement.RoundText = isSuccess ? GetFinalRoundText() : string.Empty;
            _uiSlotBonusSettlement.BonusText = GetBonusText();
            _uiSlotBonusSettlement.BonusSourceText = GetBonusSourceText();
            _uiSlotBonusSettlement.Bonus = Bonus;

            _uiSlotBonusSettlement.BtnCb = () =>
            {
                _uiSlotBonusSettlement.DisbleCb = () =>
                {
                    TitanUtil.Log.Warn("Done and Do next!");
                    SingletonBase<SceneManager>.Instance.CurScene.CloseCurSubScene();
                };
                _uiSlotBonusSettlement.Hide();
            };

            _uiSlotBonusSettlement.Show();

            PrintRoundRecord();
        }

        #region Language text
        public void ClearTalkText()
        {
            PlayerWinTalkText.Clear();
            PlayerLoseTalkText.Clear();
            PlayerChoosingTalkText.Clear();
        }

        /// <summary>
        /// With the marker, a built-in line with the round and timer is appended; otherwise the
        /// looked-up text is a format string with {0} as CurrentRound and {1} as Timer.
        /// </summary>
        public string GetStartRoundText()
        {
            var text = Game.Common.DefString.GetString(3002);
            text = text.Contains("? id=") ? text + string.Format("[DS]第{0}關開始!時間截止前未出拳，由系統自動協助您挑戰喔!\n倒數{1}秒", CurrentRound, Timer) : string.Format(text, CurrentRound, Timer);
            return text;
        }

        /// <summary>
        /// Rounds won are CurrentRound - 1, so ending past MaxLevel with CurrentRound 6 reports 5.
        /// </summary>
        public string GetFinalRoundText()
        {
            var text = Game.Common.DefString.GetString(3016);
            text = text.Contains("? id=") ? text + string.Format("[DS]您贏了{0}關!", CurrentRound - 1) : string.Format(text, CurrentRound - 1);
            return text; 
        }

        public string GetBonusText()
        {
            var text = Game.Common.DefString.GetString(3018);
            // The format path passes Bonus as {0}, while the marker path fills {0} with
            // string.Empty.
            text = text.Contains("? id=") ? text + string.Format("[DS]..............................\n{0}\n..............................", string.Empty) : string.Format(text, Bonus);
            return text;
        }

        public string GetBonusSourceText()
        {
            var text = Game.Common.DefString.GetString(3019);
            // Shows how the bonus is derived, for example 500 X 50 = 25000 with the default bet
            // and bonus.
            text = text.Contains("? id=") ? text + string.Format("[DS]{0} X {1} = {2}", Bet, Magnification, Bonus) : string.Format(text, Bet, Magnification, Bonus);
            return text;
        }

        public string GetPlayerDrawTalkText()
        {
            return string.Empty;
        }

        /// <summary>
        /// Inserts or replaces by id, so refilling the table on a later enable overwrites earlier
        /// lines.
        /// </summary>
        public void UpdatePlayerWinTalkText(int id, string text)
        {
            if (PlayerWinTalkText.ContainsKey(id))
                PlayerWinTalkText[id] = text;
            else
                PlayerWinTalkText.Add(id, text);
        }

        /// <summary>
        /// Returns null for an id that has no line.
        /// </summary>
        public string GetPlayerWinTalkText(int id)
        {
            if (PlayerWinTalkText.ContainsKey(id))
                return PlayerWinTalkText[id];
            else
                return null;
        }

        public string GetPlayerWinTalkTextByCurrentRound()
        {
            // Round N reads key N - 1, so round 1 uses the line stored at index 0.
            var id = CurrentRound - 1;            
            return GetPlayerWinTalkText(id);
        }

        public void UpdatePlayerLoseTalkText(int id, string text)
        {
            if (PlayerLoseTalkText.ContainsKey(id))
                PlayerLoseTalkText[id] = text;
            else
                PlayerLoseTalkText.Add(id, text);
        }

        public string GetPlayerLoseTalkText(int id)
        {
            if (PlayerLoseTalkText.ContainsKey(id))
                return PlayerLoseTalkText[id];
            else
                return null;
        }

        /// <summary>
        /// Reseeds, then picks a key from 0 to Count - 1, since the int Range upper bound is
        /// exclusive; this relies on keys running contiguously from 0 as OnPanelEnable fills them.
        /// </summary>
        public string GetPlayerLoseTalkTextByRandom()
        {
            Random.seed = System.Guid.NewGuid().GetHashCode();
            var id = Random.Range(0, PlayerLoseTalkText.Count);
            return GetPlayerLoseTalkText(id);
        }

        public void UpdatePlayerChoosingTalkText(int id, string text)
        {
            if (PlayerChoosingTalkText.ContainsKey(id))
                PlayerChoosingTalkText[id] = text;
            else
                PlayerChoosingTalkText.Add(id, text);
        }

        public string GetPlayerChoosingTalkText(int id)
        {
            if (PlayerChoosingTalkText.ContainsKey(id))
                return PlayerChoosingTalkText[id];
            else
                return null;
        }

        /// <summary>
        /// Same contiguous-key pick as the lose lines, over the choosing lines filled under keys 0
        /// to 4.
        /// </summary>
        public string GetPlayerChoosingTalkTextByRandom()
        {
            Random.seed = System.Guid.NewGuid().GetHashCode();
            var id = Random.Range(0, PlayerChoosingTalkText.Count);
            return GetPlayerChoosingTalkText(id);
        }
#endregion

        #region Member Param
        Dictionary<int, string> _playerWinTalkText;
        Dictionary<int, string> _playerLoseTalkText;
        Dictionary<int, string> _playerChoosingTalkText;
        Dictionary<int, RoundRecord> _record;
        EventDispatcher<Slot1Bonus1Event> _rpcEventDispatcher;
        /// <summary>
        /// Together with _bonus, this default gives Magnification 50 and FinalRound 1 until Bet or
        /// Bonus is set.
        /// </summary>
        int _bet = 500;
        int _bonus = 25000;
        #endregion
    }
}
