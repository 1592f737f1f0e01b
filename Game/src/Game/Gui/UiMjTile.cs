/*
 * Drives one mahjong tile widget built on NGUI sprites and tweens: it picks which of three child
 * views (upright, face-up flat, face-down flat) is shown, sets the tile face sprite from a tile
 * number, and plays move-in, move-out and jump animations on the shown view. Play requests that
 * arrive while that view's tweens are still running are queued as ActionData and replayed one at a
 * time from AllTweenFinish, which counts tween completions before firing the caller's callback.
 * Awake snapshots each view's starting position, scale and sprite depths so callers can read them
 * back later through the GetOriginal*ByStatus methods. SetState should be called before any Play*
 * method, because every tween and sprite lookup is keyed on CurrentState.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TitanUtil;

namespace Game.Gui
{
    namespace Component
    {
        /// <summary>
        /// Tile component whose state, tile number and animation queue all belong to this single
        /// MonoBehaviour; the three child views share one set of tween counters, so only one action
        /// animates at a time.
        /// </summary>
        public class UiMjTile : MonoBehaviour
        {
            /// <summary>
            /// Pending animation requests, served first in first out; each is replayed only after
            /// every tween of the action before it has finished.
            /// </summary>
            private Queue<ActionData> _actionQueue = new Queue<ActionData>();

            public TilePos tilePos;

            public TileType tileType;

            /// <summary>
            /// Chooses which child view is visible and which tweens and sprites the Play* and depth
            /// methods act on; it changes only through SetState.
            /// </summary>
            public State CurrentState { get; private set; }

            // 麻雀牌狀態物件
            public GameObject stand;
            public GameObject sleep;
            public GameObject sleepBack;

            // 麻雀牌
            public UISprite standTile;
            public UISprite sleepTile;

            // 麻雀牌Sprite圖檔名前綴
            public string tileSpritePrefixWord;

            /// <summary>
            /// Last value given to SetTile, stored even when IsCorrectTileNum rejects it; 0 means
            /// no face sprite is shown.
            /// </summary>
            public uint CurrentTileNum { get; private set; }

            // 底圖
            public UISprite standBg;
            public UISprite sleepBg;

            // 麻雀牌移動元件
            public TweenPosition standTweenPosition;
            public TweenAlpha standTweenAlpha;
            public TweenScale standTweenScale;


            public TweenPosition sleepTweenPosition;
            public TweenAlpha sleepTweenAlpha;
            public TweenScale sleepTweenScale;


            public TweenPosition sleepBackTweenPosition;
            public TweenAlpha sleepBackTweenAlpha;
            public TweenScale sleepBackTweenScale;

            /// <summary>
            /// World-space positions captured once in Awake; a view whose GameObject was not
            /// assigned keeps Vector3.zero here.
            /// </summary>
            public Vector3 OriginalStandPos { get; private set; }
            public Vector3 OriginalSleepPos { get; private set; }
            public Vector3 OriginalSleepBackPos { get; private set; }
            public Vector3 OriginalStandLocalPos { get; private set; }
            public Vector3 OriginalSleepLocalPos { get; private set; }
            public Vector3 OriginalSleepBackLocalPos { get; private set; }
            public Vector3 OriginalStandLocalScale { get; private set; }
            public Vector3 OriginalSleepLocalScale { get; private set; }
            public Vector3 OriginalSleepBackLocalScale { get; private set; }
            /// <summary>
            /// Depths captured in Awake for the upright and face-up views only; the face-down view
            /// has no tile or background sprite fields, so it has no recorded depth.
            /// </summary>
            public int OriginalStandTileSpriteDepth { get; private set; }
            public int OriginalSleepTileSpriteDepth { get; private set; }
            public int OriginalStandTileBgSpriteDepth { get; private set; }
            public int OriginalSleepTileBgSpriteDepth { get; private set; }

            // 動畫設定
            public TweenSetting tweenSetting;

            /// <summary>
            /// _totalTweenCount is how many tween finish events the running action expects (2 or 3)
            /// and _tweenCount is how many have arrived; both return to 0 once the action
            /// completes.
            /// </summary>
            private int _totalTweenCount = 0;
            private int _tweenCount = 0;
            /// <summary>
            /// Callback of the action now playing; it is overwritten by each Play* call that starts
            /// tweens, so it must be used before the next queued action starts.
            /// </summary>
            private Action _finishCb = null;

            /// <summary>
            /// Snapshot of the arguments of a Play* call that could not start straight away, so
            /// AllTweenFinish can replay it later with the same values.
            /// </summary>
            private class ActionData
            {
                public enum ActionType
                {
                    MoveIn,
                    MoveOut,
                    Jump
                }

                public ActionType Type { get; set; }
                public Vector3 BeginPos { get; set; }
                public Vector3 EndPos { get; set; }
                public float BeginAlpha { get; set; }
                public float EndAlpha { get; set; }
                public Vector3 BeginScale { get; set; }
                public Vector3 EndScale { get; set; }
                public Action FinishCb { get; set; }
                public float StartDelay { get; set; }
            }

            public enum State
            {
                NONE, // 沒有也要free
                STAND,
                SLEEP,
                SLEEP_BACK,
            }

            public enum TilePos
            {
                NONE,
                MAIN,
                RIGHT,
                OPPOSITE,
                LEFT
            }

            public enum TileType
            {
                HAND,
                FLOWER,
                SEA,
                DISCARD,
                OPEN
            }

            /// <summary>
            /// Records each view's world position, local position, local scale and sprite depths
            /// before any tween moves them. Every step is guarded by a null check, so tiles built
            /// with only some of the views still initialise, and any skipped value keeps its
            /// default of zero.
            /// </summary>
            void Awake()
            {
                if (stand != null)
                {
                    OriginalStandPos = stand.transform.position;
                    OriginalStandLocalPos = stand.transform.localPosition;
                    OriginalStandLocalScale = stand.transform.localScale;


                    if (standTile != null)
                    {
                        OriginalStandTileSpriteDepth = standTile.depth;
                    }

                    if (standBg != null)
                    {
                        OriginalStandTileBgSpriteDepth = standBg.depth;
                    }

                }

                if (sleep != null)
                {
                    OriginalSleepPos = sleep.transform.position;
                    OriginalSleepLocalPos = sleep.transform.localPosition;
                    OriginalSleepLocalScale = sleep.transform.localScale;


                    if (sleepTile != null)
                    {
                        OriginalSleepTileSpriteDepth = sleepTile.depth;
                    }

                    if (sleepBg != null)
                    {
                        OriginalSleepTileBgSpriteDepth = sleepBg.depth;
                    }
                }

                if (sleepBack != null)
                {
                    OriginalSleepBackPos = sleepBack.transform.position;
                    OriginalSleepBackLocalPos = sleepBack.transform.localPosition;
                    OriginalSleepBackLocalScale = sleepBack.transform.localScale;
                }
            }

            /// <summary>
            /// Fades and moves the current view from beginPos and beginAlpha to endPos and endAlpha
            /// using the moveIn timings in tweenSetting, or queues the request if that view is
            /// still animating; finishCb runs once both tweens have finished.
            /// </summary>
            public void PlayMoveIn(Vector3 beginPos, Vector3 endPos, float beginAlpha, float endAlpha, Action finishCb = null, float startDelay = 0)
            {
                TweenPosition tp = GetTweenPositionByStatus(CurrentState);
                TweenAlpha ta = GetTweenAlphaByStatus(CurrentState);

                // In state NONE both lookups return null, so the call does nothing at all: it
                // neither plays nor queues, and finishCb never runs.
                if (tp == null && ta == null)
                {
                    return;
                }

                // An enabled tween is treated as still running, so the request is stored in the
                // queue with its arguments instead of cutting off the animation in progress.
                if (tp.isActiveAndEnabled || ta.isActiveAndEnabled)
                {
                    ActionData data = new ActionData();
                    data.Type = ActionData.ActionType.MoveIn;
                    data.BeginPos = beginPos;
                    data.EndPos = endPos;
                    data.BeginAlpha = beginAlpha;
                    data.EndAlpha = endAlpha;
                    data.FinishCb = finishCb;
                    data.StartDelay = startDelay;
                    _actionQueue.Enqueue(data);
                }
                else
                {
                    // 先重設
                    tp.ResetToBeginning();

                    // 設定
                    tp.style = tweenSetting.moveInTweenPositionStyle;
                    // Duration, curve and style come from tweenSetting, while the endpoints and
                    // delay come from the caller; startDelay is applied to both tweens so they
                    // start together.
                    tp.duration = tweenSetting.moveInTweenPositionDuration;
                    tp.animationCurve = tweenSetting.moveInTweenPositionCurve;
                    tp.from = beginPos;
                    tp.to = endPos;
                    tp.delay = startDelay;

                    ta.ResetToBeginning();

                    ta.style = tweenSetting.moveInTweenAlphaStyle;
                    ta.duration = tweenSetting.moveInTweenAlphaDuration;
                    ta.animationCurve = tweenSetting.moveInTweenAlphaCurve;
                    ta.from = beginAlpha;
                    ta.to = endAlpha;
                    ta.delay = startDelay;

                    // Two tweens must report finishing before AllTweenFinish treats this action as
                    // done.
                    _finishCb = finishCb;
                    _totalTweenCount = 2;

                    // SetOnFinished replaces any earlier handler on the tween, so replaying
                    // actions over and over does not stack duplicate AllTweenFinish calls.
                    ta.SetOnFinished(AllTweenFinish);
                    tp.SetOnFinished(AllTweenFinish);

                    ta.Play();
                    tp.Play();
                }
            }

            /// <summary>
            /// Same pattern as PlayMoveIn with a third tween for scale, so the tile can shrink or
            /// grow as it leaves; finishCb has no default here, and the action counts as finished
            /// only after all three tweens report.
            /// </summary>
            public void PlayMoveOut(Vector3 beginPos, Vector3 endPos, float beginAlpha, float endAlpha, Vector3 beginScale, Vector3 endScale, Action finishCb, float startDelay = 0)
            {
                TweenPosition tp = GetTweenPositionByStatus(CurrentState);
                TweenAlpha ta = GetTweenAlphaByStatus(CurrentState);
                TweenScale ts = GetTweenScaleByStatus(CurrentState);

                if (tp == null && ta == null && ts == null)
                {
                    return;
                }

                // A running scale tween is enough to queue the request, even when position and
                // alpha have already stopped.
                if (tp.isActiveAndEnabled || ta.isActiveAndEnabled || ts.isActiveAndEnabled)
                {
                    ActionData data = new ActionData();
                    data.Type = ActionData.ActionType.MoveOut;
                    data.BeginPos = beginPos;
                    data.EndPos = endPos;
                    data.BeginAlpha = beginAlpha;
                    data.EndAlpha = endAlpha;
                    data.BeginScale = beginScale;
                    data.EndScale = endScale;
                    data.FinishCb = finishCb;
                    data.StartDelay = startDelay;
                    _actionQueue.Enqueue(data);
                }
                else
                {
                    // 先重設
                    tp.ResetToBeginning();

                    // 設定
                    tp.style = tweenSetting.moveOutTweenPositionStyle;
                    tp.duration = tweenSetting.moveOutTweenPositionDuration;
                    tp.animationCurve = tweenSetting.moveOutTweenPositionCurve;
                    tp.from = beginPos;
                    tp.to = endPos;
                    tp.delay = startDelay;

                    ta.ResetToBeginning();

                    ta.style = tweenSetting.moveOutTweenAlphaStyle;
                    ta.duration = tweenSetting.moveOutTweenAlphaDuration;
                    ta.animationCurve = tweenSetting.moveOutTweenAlphaCurve;
                    ta.from = beginAlpha;
                    ta.to = endAlpha;
                    ta.delay = startDelay;

                    ts.ResetToBeginning();

                    ts.style = tweenSetting.moveOutTweenScaleStyle;
                    ts.duration = tweenSetting.moveOutTweenScaleDuration;
                    ts.animationCurve = tweenSetting.moveOutTweenScaleCurve;
                    ts.from = beginScale;
                    ts.to = endScale;
                    ts.delay = startDelay;

                    _finishCb = finishCb;
                    // Three finish events are expected here, one each from position, alpha and
                    // scale. For example, the first two calls to AllTweenFinish return early, and
                    // the third one completes the action.
                    _totalTweenCount = 3;

                    ta.SetOnFinished(AllTweenFinish);
                    tp.SetOnFinished(AllTweenFinish);
                    ts.SetOnFinished(AllTweenFinish);

                    ts.Play();
                    ta.Play();
                    tp.Play();
                }
            }

            /// <summary>
            /// Same structure as PlayMoveIn but it reads the jump timings from tweenSetting; it is
            /// stored in the queue as ActionType.Jump so a later replay calls this method again.
            /// </summary>
            public void PlayJump(Vector3 beginPos, Vector3 endPos, float beginAlpha, float endAlpha, Action finishCb = null, float startDelay = 0)
            {
                TweenPosition tp = GetTweenPositionByStatus(CurrentState);
                TweenAlpha ta = GetTweenAlphaByStatus(CurrentState);

                if (tp == null && ta == null)
                {
                    return;
                }

                if (tp.isActiveAndEnabled || ta.isActiveAndEnabled)
                {
                    ActionData data = new ActionData();
                    data.Type = ActionData.ActionType.Jump;
                    data.BeginPos = beginPos;
                    data.EndPos = endPos;
                    data.BeginAlpha = beginAlpha;
                    data.EndAlpha = endAlpha;
                    data.FinishCb = finishCb;
                    data.StartDelay = startDelay;
                    _actionQueue.Enqueue(data);
                }
                else
                {
                    // 先重設
                    tp.ResetToBeginning();

                    // 設定
                    tp.style = tweenSetting.jumpTweenPositionStyle;
                    tp.duration = tweenSetting.jumpTweenPositionDuration;
                    tp.animationCurve = tweenSetting.jumpTweenPositionCurve;
                    tp.from = beginPos;
                    tp.to = endPos;
                    tp.delay = startDelay;

                    ta.ResetToBeginning();

                    ta.style = tweenSetting.jumpTweenAlphaStyle;
                    ta.duration = tweenSetting.jumpTweenAlphaDuration;
                    ta.animationCurve = tweenSetting.jumpTweenAlphaCurve;
                    ta.from = beginAlpha;
                    ta.to = endAlpha;
                    ta.delay = startDelay;

                    _finishCb = finishCb;
                    // Both tweens feed the same counter, so the callback waits for whichever of
                    // the two ends last, including any gap caused by different durations in
                    // tweenSetting.
                    _totalTweenCount = 2;

                    ta.SetOnFinished(AllTweenFinish);
                    tp.SetOnFinished(AllTweenFinish);

                    ta.Play();
                    tp.Play();
                }
            }

            /// <summary>
            /// Finish handler shared by every tween of the current action. It counts calls until
            /// the expected total is reached, then completes the action and starts the next queued
            /// one.
            /// </summary>
            private void AllTweenFinish()
            {
                _tweenCount += 1;

                // Any call short of the total is an intermediate finish. With _totalTweenCount at
                // 2, the first call raises _tweenCount to 1 and returns here.
                if (_tweenCount < _totalTweenCount)
                {
                    return;
                }

                // The counters are cleared before the callback runs, so a callback that starts a
                // new Play* call begins from a clean count.
                _totalTweenCount = 0;
                _tweenCount = 0;

                // The current callback runs before anything is dequeued, because starting the next
                // action overwrites _finishCb; with the order reversed, the next action's callback
                // would run in place of this one.
                if (_finishCb != null)
                {
                    _finishCb();
                }

                // Only one queued action is taken per completion; the rest wait for that action's
                // own completion, which chains them in order.
                if (_actionQueue.Count != 0)
                {
                    ActionData data = _actionQueue.Dequeue();

                    // Replays go through the public Play* methods, so they use the tweens of
                    // CurrentState at replay time rather than at the moment the request was
                    // queued; if the lookup finds the tweens still enabled, the request goes back
                    // into the queue.
                    switch (data.Type)
                    {
                        case ActionData.ActionType.MoveIn:
                            PlayMoveIn(data.BeginPos, data.EndPos, data.BeginAlpha, data.EndAlpha, data.FinishCb, data.StartDelay);
                            break;
                        case ActionData.ActionType.MoveOut:
                            PlayMoveOut(data.BeginPos, data.EndPos, data.BeginAlpha, data.EndAlpha, data.BeginScale, data.EndScale, data.FinishCb, data.StartDelay);
                            break;
                        case ActionData.ActionType.Jump:
                            PlayJump(data.BeginPos, data.EndPos, data.BeginAlpha, data.EndAlpha, data.FinishCb, data.StartDelay);
                            break;
                        default:
                            Log.Warn("Action type is not exist.");
                            break;
                    }
                }
            }

            /// <summary>
            /// Shows the face for tileNum as the sprite named tileSpritePrefixWord followed by the
            /// number, for example 23 gives the prefix plus "23"; 0 hides the face on both the
            /// upright and face-up views.
            /// </summary>
            public void SetTile(uint tileNum = 0)
            {
                // A rejected number is only logged and is still applied. For example, 20 logs a
                // warning and then looks up the sprite ending in "20".
                if (!IsCorrectTileNum(tileNum))
                {
                    Log.Warn("tile Num is not correct : {0}", tileNum);
                }

                CurrentTileNum = tileNum;

                if (standTile != null)
                {
                    // Because tileNum is unsigned, != 0 and > 0 are the same test: a blank tile
                    // turns off the sprite and clears its name together.
                    standTile.enabled = tileNum != 0;
                    standTile.spriteName = (tileNum > 0) ? (tileSpritePrefixWord + CurrentTileNum) : null;
                }

                if (sleepTile != null)
                {
                    sleepTile.enabled = tileNum != 0;
                    sleepTile.spriteName = (tileNum > 0) ? (tileSpritePrefixWord + CurrentTileNum) : null;
                }
            }

            /// <summary>
            /// Stores the state and shows at most one child view to match it; views left unassigned
            /// are skipped, and NONE hides all three.
            /// </summary>
            public void SetState(State state)
            {
                CurrentState = state;

                if (CurrentState == State.NONE)
                {
                    if (stand != null)
                    {
                        stand.SetActive(false);
                    }

                    if (sleep != null)
                    {
                        sleep.SetActive(false);
                    }

                    if (sleepBack != null)
                    {
                        sleepBack.SetActive(false);
                    }
                }
                else
                {
                    // Each view is shown only when its state matches, so switching from STAND to
                    // SLEEP hides the upright view in the same call that shows the face-up one.
                    if (stand != null)
                    {
                        stand.SetActive(CurrentState == State.STAND);
                    }

                    if (sleep != null)
                    {
                        sleep.SetActive(CurrentState == State.SLEEP);
                    }

                    if (sleepBack != null)
                    {
                        sleepBack.SetActive(CurrentState == State.SLEEP_BACK);
                    }
                }
            }

            /// <summary>
            /// Tints both background sprites whatever the current state, so the colour stays the
            /// same after a later SetState; the face-down view has no background sprite here and is
            /// left unchanged.
            /// </summary>
            public void SetTileBgColor(Color color)
            {
                if (standBg != null)
                {
                    standBg.color = color;
                }

                if (sleepBg != null)
                {
                    sleepBg.color = color;
                }
            }

            /// <summary>
            /// Changes the face sprite depth of the current view only; in SLEEP_BACK or NONE the
            /// lookup returns null and nothing changes. GetOriginalTileSpriteDepthByStatus gives
            /// the value to restore.
            /// </summary>
            public void SetTileSpriteDepth(int depth)
            {
                UISprite s = GetTileSpriteByStatus(CurrentState);

                if (s != null)
                {
                    s.depth = depth;
                }
            }

            /// <summary>
            /// Background counterpart of SetTileSpriteDepth, with the same no-op for SLEEP_BACK and
            /// NONE.
            /// </summary>
            public void SetTileBgSpriteDepth(int depth)
            {
                UISprite s = GetBgSpriteByStatus(CurrentState);

                if (s != null)
                {
                    s.depth = depth;
                }
            }

            /// <summary>
            /// Returns the world position captured in Awake for the given view, or Vector3.zero for
            /// NONE.
            /// </summary>
            public Vector3 GetOriginalPosByStatus(State state)
            {
                Vector3 v = Vector3.zero;

                switch (state)
                {
                    case State.STAND:
                        {
                            v = OriginalStandPos;
                        }
                        break;

                    case State.SLEEP:
                        {
                            v = OriginalSleepPos;
                        }
                        break;

                    case State.SLEEP_BACK:
                        {
                            v = OriginalSleepBackPos;
                        }
                        break;

                    default:
                        {
                            v = Vector3.zero;
                        }
                        break;
                }

                return v;
            }

            /// <summary>
            /// Local-space counterpart of GetOriginalPosByStatus; NONE gives Vector3.zero.
            /// </summary>
            public Vector3 GetOriginalLocalPosByStatus(State state)
            {
                Vector3 v = Vector3.zero;

                switch (state)
                {
                    case State.STAND:
                        {
                            v = OriginalStandLocalPos;
                        }
                        break;

                    case State.SLEEP:
                        {
                            v = OriginalSleepLocalPos;
                        }
                        break;

                    case State.SLEEP_BACK:
                        {
                            v = OriginalSleepBackLocalPos;
                        }
                        break;

                    default:
                        {
                            v = Vector3.zero;
                        }
                        break;
                }

                return v;
            }

            /// <summary>
            /// NONE returns Vector3.zero, which as a scale would collapse a view to nothing if it
            /// were applied.
            /// </summary>
            public Vector3 GetOriginalLocalScaleByStatus(State state)
            {
                Vector3 v = Vector3.zero;

                switch (state)
                {
                    case State.STAND:
                        {
                            v = OriginalStandLocalScale;
                        }
                        break;

                    case State.SLEEP:
                        {
                            v = OriginalSleepLocalScale;
                        }
                        break;

                    case State.SLEEP_BACK:
                        {
                            v = OriginalSleepBackLocalScale;
                        }
                        break;

                    default:
                        {
                            v = Vector3.zero;
                        }
                        break;
                }

                return v;
            }

            /// <summary>
            /// Returns the face sprite depth captured in Awake; only STAND and SLEEP have one
            /// recorded.
            /// </summary>
            public int GetOriginalTileSpriteDepthByStatus(State state)
            {
                int depth = 0;

                switch (state)
                {
                    case State.STAND:
                        {
                            depth = OriginalStandTileSpriteDepth;
                        }
                        break;

                    case State.SLEEP:
                        {
                            depth = OriginalSleepTileSpriteDepth;
                        }
                        break;


                    // The face-down view and NONE both report depth 0 because Awake records no
                    // sprite depth for them.
                    case State.SLEEP_BACK:
                    case State.NONE:
                    default:
                        {
                            depth = 0;
                        }
                        break;
                }

                return depth;
            }

            /// <summary>
            /// Background counterpart of GetOriginalTileSpriteDepthByStatus, using the same rule of
            /// 0 for SLEEP_BACK and NONE.
            /// </summary>
            public int GetOriginalTileBgSpriteDepthByStatus(State state)
            {
                int depth = 0;

                switch (state)
                {
                    case State.STAND:
                        {
                            depth = OriginalStandTileBgSpriteDepth;
                        }
                        break;

                    case State.SLEEP:
                        {
                            depth = OriginalSleepTileBgSpriteDepth;
                        }
                        break;


                    case State.SLEEP_BACK:
                    case State.NONE:
                    default:
                        {
                            depth = 0;
                        }
                        break;
                }

                return depth;
            }

            /// <summary>
            /// Accepts 0 (blank tile) and any number whose last decimal digit is not 0; for example
            /// 15 passes and 30 fails. It only decides whether SetTile logs a warning.
            /// </summary>
            private bool IsCorrectTileNum(uint tileNum)
            {
                if (tileNum == 0)
                {
                    return true;
                }

                if (tileNum % 10 == 0)
                {
                    return false;
                }

                return true;
            }

            /// <summary>
            /// Maps a state to that view's position tween; NONE and unknown values give null, which
            /// the Play* methods check.
            /// </summary>
            private TweenPosition GetTweenPositionByStatus(State state)
            {
                TweenPosition tp = null;

                switch (state)
                {
                    case State.STAND:
                        {
                            tp = standTweenPosition;
                        }
                        break;

                    case State.SLEEP:
                        {
                            tp = sleepTweenPosition;
                        }
                        break;


                    case State.SLEEP_BACK:
                        {
                            tp = sleepBackTweenPosition;
                        }
                        break;

                    case State.NONE:
                    default:
                        {
                            tp = null;
                        }
                        break;
                }

                return tp;
            }

            private TweenAlpha GetTweenAlphaByStatus(State state)
            {
                TweenAlpha ta = null;

                switch (state)
                {
                    case State.STAND:
                        {
                            ta = standTweenAlpha;
                        }
                        break;

                    case State.SLEEP:
                        {
                            ta = sleepTweenAlpha;
                        }
                        break;

                    case State.SLEEP_BACK:
                        {
                            ta = sleepBackTweenAlpha;
                        }
                        break;

                    case State.NONE:
                    default:
                        {
                            ta = null;
                        }
                        break;
                }

                return ta;
            }

            /// <summary>
            /// Used only by PlayMoveOut; the other two actions do not animate scale.
            /// </summary>
            private TweenScale GetTweenScaleByStatus(State state)
            {
                TweenScale ts = null;

                switch (state)
                {
                    case State.STAND:
                        {
                            ts = standTweenScale;
                        }
                        break;

                    case State.SLEEP:
                        {
                            ts = sleepTweenScale;
                        }
                        break;

                    case State.SLEEP_BACK:
                        {
                            ts = sleepBackTweenScale;
                        }
                        break;

                    case State.NONE:
                    default:
                        {
                            ts = null;
                        }
                        break;
                }

                return ts;
            }


            /// <summary>
            /// Public lookup shared with SetTileSpriteDepth; it returns null for SLEEP_BACK because
            /// that view has no face sprite field.
            /// </summary>
            public UISprite GetTileSpriteByStatus(State state)
            {
                UISprite s = null;

                switch (state)
                {
                    case State.STAND:
                        {
                            s = standTile;
                        }
                        break;

                    case State.SLEEP:
                        {
                            s = sleepTile;
                        }
                        break;


                    case State.SLEEP_BACK:
                    case State.NONE:
                    default:
                        {
                            s = null;
                        }
                        break;
                }

                return s;
            }

            /// <summary>
            /// Returns the background sprite for STAND or SLEEP, and null otherwise, which
            /// SetTileBgSpriteDepth treats as nothing to change.
            /// </summary>
            public UISprite GetBgSpriteByStatus(State state)
            {
                UISprite s = null;

                switch (state)
                {
                    case State.STAND:
                        {
                            s = standBg;
                        }
                        break;

                    case State.SLEEP:
                        {
                            s = sleepBg;
                        }
                        break;

                    case State.SLEEP_BACK:
                    case State.NONE:
                    default:
                        {
                            s = null;
                        }
                        break;
                }

                return s;
            }

        }

        /// <summary>
        /// Animation timings assigned in the Unity inspector, one style, duration and curve per
        /// action and per tweened property; each Play* call reads the group that matches its
        /// action.
        /// </summary>
        [System.Serializable]
        public class TweenSetting
        {
            public UiMjTile.TileType tileType;

            /// <summary>
            /// Position group: PlayMoveIn, PlayMoveOut and PlayJump each read their own style,
            /// duration and curve from it.
            /// </summary>
            public UITweener.Style moveInTweenPositionStyle;
            public float moveInTweenPositionDuration;
            public AnimationCurve moveInTweenPositionCurve;

            public UITweener.Style moveOutTweenPositionStyle;
            public float moveOutTweenPositionDuration;
            public AnimationCurve moveOutTweenPositionCurve;

            public UITweener.Style jumpTweenPositionStyle;
            public float jumpTweenPositionDuration;
            public AnimationCurve jumpTweenPositionCurve;






            /// <summary>
            /// Alpha group, read by the same three Play* methods alongside the position values.
            /// </summary>
            public UITweener.Style moveInTweenAlphaStyle;
            public float moveInTweenAlphaDuration;
            public AnimationCurve moveInTweenAlphaCurve;

            public UITweener.Style moveOutTweenAlphaStyle;
            public float moveOutTweenAlphaDuration;
            public AnimationCurve moveOutTweenAlphaCurve;

            public UITweener.Style jumpTweenAlphaStyle;
            public float jumpTweenAlphaDuration;
            public AnimationCurve jumpTweenAlphaCurve;







            public UITweener.Style moveInTweenScaleStyle;
            public float moveInTweenScaleDuration;
            public AnimationCurve moveInTweenScaleCurve;

            /// <summary>
            /// PlayMoveOut reads this group for the scale tween it runs with position and alpha.
            /// </summary>
            public UITweener.Style moveOutTweenScaleStyle;
            public float moveOutTweenScaleDuration;
            public AnimationCurve moveOutTweenScaleCurve;

            public UITweener.Style jumpTweenScaleStyle;
            public float jumpTweenScaleDuration;
            public AnimationCurve jumpTweenScaleCurve;


        }
    }
}
