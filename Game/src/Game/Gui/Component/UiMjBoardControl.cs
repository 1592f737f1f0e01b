/*
 * Drives the overlay UI of a four-seat mahjong table, addressed by Pos. It covers per-seat effect
 * tweens, turn and ready-hand markers, the action and tile choice menus, the timer, the dice and
 * wind sequences, the info panel, opponent portraits with emotions, title icons and per-seat voice
 * controllers. Most public methods map a Pos to an inspector-assigned object through a switch
 * helper, then activate, position or play it; many of them log a warning and return when that
 * object is missing. Reset runs from Start and is meant to run at the start of every hand; it
 * hides and empties every part and destroys any loaded voice controllers. Because of that,
 * LoadMMVoice must run again after a Reset, or the Set*Voice methods play nothing. Portrait
 * emotion changes use a one-second coroutine delay started on this component.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Game.Core.Audio;
using Game.Core.Common;
using Game.Core.Gui.Component;
using Game.Core.Util;
using Game.Project;
using TitanUtil;
using UnityEngine;

namespace Game.Gui.Component
{
    /// <summary>
    /// 総合的に全てコントロールするやつ
    /// </summary>
    public class UiMjBoardControl : MonoBehaviour
    {
        /// <summary>
        /// マンマン表情
        /// </summary>
        public enum MMEmotion
        {
            /// <summary>
            /// None has the value 0, and SetMMHalfSprite treats 0 as "show the loading image"
            /// rather than a real expression. The Set* methods pass these members cast to int, so
            /// reordering them changes which index reaches GameFunc.SetMMHalfInGameAtlas.
            /// </summary>
            None,
            Idle,
            Angry,
            LittleHappy,
            LargeHappy,
            Tired,
        }

        /// <summary>
        /// Values start at 1, so default(Pos), which is 0, matches no case in any lookup switch
        /// below. The helpers then return null or Vector3.zero for it. The order MAIN, RIGHT,
        /// OPPOSITE, LEFT is also the order of _playerController1 to _playerController4.
        /// </summary>
        public enum Pos
        {
            MAIN = 1,
            RIGHT = 2,
            OPPOSITE = 3,
            LEFT = 4,
        }

        /// <summary>
        /// 卓上AI Btn
        /// </summary>
        [SerializeField]
        private UIButton _aiBtn = null;

        /// <summary>
        /// 卓上AIキャンセル Btn
        /// </summary>
        [SerializeField]
        private UIButton _aiCancelBtn = null;
        
        /// <summary>
        /// 表情 Btn
        /// </summary>
        [SerializeField]
        private UIButton _emotionBtn = null;

        /// <summary>
        /// 自分の聴牌する時、演出アイコン
        /// </summary>
        [SerializeField]
        private GameObject _mainReadyHand = null;

        /// <summary>
        /// 右側の人の聴牌する時、演出アイコン
        /// </summary>
        [SerializeField]
        private GameObject _rightReadyHand = null;

        /// <summary>
        /// 対面の人の聴牌する時、演出アイコン
        /// </summary>
        [SerializeField]
        private GameObject _oppositeReadyHand = null;

        /// <summary>
        /// 左側の人の聴牌する時、演出アイコン
        /// </summary>
        [SerializeField]
        private GameObject _leftReadyHand = null;

        /// <summary>
        /// 卓上勝利演出
        /// </summary>
        [SerializeField]
        private UIPlayTween _win = null;

        /// <summary>
        /// 卓上八個花演出
        /// </summary>
        [SerializeField]
        private UIPlayTween _chucker = null;

        /// <summary>
        /// 卓上自摸演出
        /// </summary>
        [SerializeField]
        private UIPlayTween _selfPick = null;

        /// <summary>
        /// 卓上聴牌演出
        /// </summary>
        [SerializeField]
        private UIPlayTween _readyHands = null;

        /// <summary>
        /// 卓上チー演出
        /// </summary>
        [SerializeField]
        private UIPlayTween _chow = null;

        /// <summary>
        /// 卓上ポン演出
        /// </summary>
        [SerializeField]
        private UIPlayTween _pong = null;

        /// <summary>
        /// 卓上カン演出
        /// </summary>
        [SerializeField]
        private UIPlayTween _kong = null;

        /// <summary>
        /// 卓上神天和演出
        /// </summary>
        [SerializeField]
        private UIPlayTween _chuckerThunder = null;

        /// <summary>
        /// 経表示の丸丸
        /// </summary>
        [SerializeField]
        private GameObject _mainIndicate = null;

        /// <summary>
        /// 経表示の丸丸
        /// </summary>
        [SerializeField]
        private GameObject _rightIndicate = null;

        /// <summary>
        /// 経表示の丸丸
        /// </summary>
        [SerializeField]
        private GameObject _oppositeIndicate = null;

        /// <summary>
        /// 経表示の丸丸
        /// </summary>
        [SerializeField]
        private GameObject _leftIndicate = null;

        /// <summary>
        /// 行動選択
        /// </summary>
        [SerializeField]
        private UiMjActionChoiceMenu _actionChoiceMenu = null;

        /// <summary>
        /// 行動牌選択
        /// </summary>
        [SerializeField]
        private UiMjActionTileChoiceMenu _actionTileChoiceMenu = null;

        /// <summary>
        /// 交換牌選択
        /// </summary>
        [SerializeField]
        private UiMjChangeCardMenu _changeCardMenu = null;

        /// <summary>
        /// タイマー
        /// </summary>
        [SerializeField]
        private UiMjTimer _timer = null;

        /// <summary>
        /// サイコロ演出
        /// </summary>
        [SerializeField]
        private UiMjDices _dices = null;

        /// <summary>
        /// 座位置演出
        /// </summary>
        [SerializeField]
        private UiMjWindPosition _windPositions = null;

        /// <summary>
        /// 座位置标示
        /// </summary>
        [SerializeField]
        private UiMjWindTitle _windTitle = null;

        /// <summary>
        /// ツモ標示
        /// </summary>
        [SerializeField]
        private UiMjDrawTitle _drawTitle = null;

        /// <summary>
        /// 抓座位标示
        /// </summary>
        [SerializeField]
        private UiMjCatchWindTitle _catchWindTitle = null;

        /// <summary>
        /// 花牌标示
        /// </summary>
        [SerializeField]
        private UiMjFillFlowerTitle _fillFlowerTitle = null;

        /// <summary>
        /// 花牌标示
        /// </summary>
        [SerializeField]
        private UiMjFillFlowerTitle _fillOneFlowerTitle = null;

        /// <summary>
        /// 情報
        /// </summary>
        [SerializeField]
        private UiMjBoardInfo _boardInfo = null;

        /// <summary>
        /// マンマン表情 スプライト
        /// </summary>
        [SerializeField]
        private UISprite _rightMMHalfSprite = null;

        /// <summary>
        /// マンマン表情 スプライト
        /// </summary>
        [SerializeField]
        private UISprite _oppositeMMHalfSprite = null;

        /// <summary>
        /// マンマン表情 スプライト
        /// </summary>
        [SerializeField]
        private UISprite _leftMMHalfSprite = null;

        /// <summary>
        /// マンマン表情 スプライト
        /// </summary>
        [SerializeField]
        private GameObject _rightMMHalfLoadingSprite = null;

        /// <summary>
        /// マンマン表情 スプライト
        /// </summary>
        [SerializeField]
        private GameObject _oppositeMMHalfLoadingSprite = null;

        /// <summary>
        /// マンマン表情 スプライト
        /// </summary>
        [SerializeField]
        private GameObject _leftMMHalfLoadingSprite = null;

        /// <summary>
        /// 右側に決められたサイコロの戦士アイコン
        /// </summary>
        [SerializeField]
        private UISprite _rightDealer = null;

        /// <summary>
        /// 対面に決められたサイコロの戦士アイコン
        /// </summary>
        [SerializeField]
        private UISprite _oppositeDealer = null;

        /// <summary>
        /// 左側に決められたサイコロの戦士アイコン
        /// </summary>
        [SerializeField]
        private UISprite _leftDealer = null;

        /// <summary>
        /// 右側に決められたサイコロの戦士の付加したカウント
        /// </summary>
        [SerializeField]
        private UILabel _rightDealerCount = null;

        /// <summary>
        /// 対面に決められたサイコロの戦士の付加したカウント
        /// </summary>
        [SerializeField]
        private UILabel _oppositeDealerCount = null;

        /// <summary>
        /// 左側に決められたサイコロの戦士の付加したカウント
        /// </summary>
        [SerializeField]
        private UILabel _leftDealerCount = null;

        /// <summary>
        /// 準備中标示
        /// </summary>
        [SerializeField]
        private GameObject _preparePlayIndicate = null;

        /// <summary>
        /// 称号表示 右
        /// </summary>
        [SerializeField]
        private UISprite _rightTitle = null;

        /// <summary>
        /// 称号表示 対面
        /// </summary>
        [SerializeField]
        private UISprite _oppositeTitle = null;

        /// <summary>
        /// 称号表示 左
        /// </summary>
        [SerializeField]
        private UISprite _leftTitle = null;

        /// <summary>
        /// 称号表示 自分
        /// </summary>
        [SerializeField]
        private UISprite _selfTitle = null;

        /// <summary>
        /// Shared by all three opponent portraits and set through SetOnClickMMSpriteCb. Reset does
        /// not clear it, so a callback registered once survives from hand to hand until it is
        /// replaced.
        /// </summary>
        private Action _clickCb; // 立绘点击Cb

        #region 角色對話聲

        /// <summary>
        /// 角色1對話聲
        /// </summary>
        private AudioCtrl _playerController1;
        /// <summary>
        /// 角色2對話聲
        /// </summary>
        private AudioCtrl _playerController2;
        /// <summary>
        /// 角色3對話聲
        /// </summary>
        private AudioCtrl _playerController3;
        /// <summary>
        /// 角色4對話聲
        /// </summary>
        private AudioCtrl _playerController4;

        #endregion

        /// <summary>
        /// Unity calls Start once per component, after Awake, so this hooks the portrait clicks a
        /// single time. Reset runs first so that every effect, menu and marker starts hidden before
        /// the first frame.
        /// </summary>
        private void Start()
        {
            Reset();

            // AddMissingComponent returns the existing listener if there is one and adds one
            // otherwise. Assigning onClick with = replaces any earlier handler instead of stacking
            // a second one. All three portraits share one handler, and that handler does not tell
            // the seats apart.
            NGUITools.AddMissingComponent<UJUIEventListener>(_rightMMHalfSprite.gameObject).onClick =
                OnMMHalfSpriteClick;
            NGUITools.AddMissingComponent<UJUIEventListener>(_oppositeMMHalfSprite.gameObject).onClick =
                OnMMHalfSpriteClick;
            NGUITools.AddMissingComponent<UJUIEventListener>(_leftMMHalfSprite.gameObject).onClick =
                OnMMHalfSpriteClick;
        }

        /// <summary>
        /// 毎局開始される時、MjBoardControlをリセットする
        /// </summary>
        public void Reset()
        {
            // Each Reset* helper handles its own missing reference, so one unassigned object does
            // not stop the rest of the sequence. After this runs, portraits have no atlas and
            // every seat's voice controller is destroyed. Callers therefore have to set portraits
            // and reload voices for the new hand.
            ResetReadyHands();
            ResetWin();
            ResetChucker();
            ResetSelfPick();
            ResetChow();
            ResetPong();
            ResetKong();
            ResetChuckerThunder();
            ResetIndicate();
            ResetAiPlay();
            ResetEmotion();
            ResetActionChoiceMenu();
            ResetActionTileChoiceMenu();
            ResetChangeCardMenu();
            ResetTimer();
            ResetDices();
            ResetWindPosition();
            ResetCatchWindIndicate();
            ResetWindIndicate();
            ResetDrawIndicate();
            ResetFillFlowerIndicate();
            ResetOneFillFlowerIndicate();
            ResetInfo();
            ResetMMHalfSprite();
            ResetDealerInfos();
            ResetPreparePlayIndicate();
            ResetAllMMVoice();
        }

        #region サイコロの戦士

        /// <summary>
        /// サイコロの戦士をリセットする
        /// </summary>
        public void ResetDealerInfos()
        {
            // Only the three opponent seats carry a dealer icon and count. GetDealerIcon and
            // GetDealerCount return null for MAIN, so MAIN is not visited here.
            Action<Pos> action = boardPos =>
            {
                var dealerIcon = GetDealerIcon(boardPos);
                if (dealerIcon != null)
                {
                    dealerIcon.gameObject.SetActive(false);
                }

                var dealerCount = GetDealerCount(boardPos);
                if (dealerCount != null)
                {
                    dealerCount.text = string.Empty;
                }
            };

            action(Pos.RIGHT);
            action(Pos.OPPOSITE);
            action(Pos.LEFT);
        }

        /// <summary>
        /// サイコロの戦士を標示する
        /// </summary>
        public void SetDealerInfos(Pos dealerPos, uint count)
        {
            // Only the seat equal to dealerPos shows its icon; the other two are hidden. For
            // example, with dealerPos LEFT and count 2, the left icon is shown with the text "+2",
            // and the right and opposite icons are hidden with empty labels. A count of 0 shows
            // the icon with an empty label. Passing MAIN hides all three.
            Action<Pos> action = boardPos =>
            {
                var dealerIcon = GetDealerIcon(boardPos);
                var dealerCount = GetDealerCount(boardPos);
                // Returning here leaves only the current seat's lambda call. The remaining seats
                // are still processed by the calls that follow.
                if (dealerIcon == null || dealerCount == null)
                {
                    TitanUtil.Log.Warn("dealerIcon or dealerCount is null.Pos:{0}", boardPos);
                    return;
                }

                dealerIcon.gameObject.SetActive(dealerPos == boardPos);
                dealerCount.text = dealerPos == boardPos && count != 0 ? string.Format("+{0}", count) : string.Empty;
            };

            action(Pos.RIGHT);
            action(Pos.OPPOSITE);
            action(Pos.LEFT);
        }

        /// <summary>
        /// サイコロの戦士標示(丸)を取得する
        /// </summary>
        private UISprite GetDealerIcon(Pos boardPos)
        {
            // MAIN has no dealer icon, so it maps to null, the same result as an unknown value.
            // Both callers check for null before using the result.
            switch (boardPos)
            {
                case Pos.MAIN:
                    return null;
                case Pos.RIGHT:
                    return _rightDealer;
                case Pos.OPPOSITE:
                    return _oppositeDealer;
                case Pos.LEFT:
                    return _leftDealer;
                default:
                    return null;
            }
        }

        /// <summary>
        /// サイコロの戦士標示（数字）を取得する
        /// </summary>
        private UILabel GetDealerCount(Pos boardPos)
        {
            switch (boardPos)
            {
                case Pos.MAIN:
                    return null;
                case Pos.RIGHT:
                    return _rightDealerCount;
                case Pos.OPPOSITE:
                    return _oppositeDealerCount;
                case Pos.LEFT:
                    return _leftDealerCount;
                default:
                    return null;
            }
        }

        #endregion サイコロの戦士

        /// <summary>
        /// 自分の聴牌する時、演出アイコンをリセットする
        /// </summary>
        public void ResetReadyHands()
        {
            // Hides all four per-seat ready-hand icons and the shared tween object. Missing
            // references are skipped without a warning, unlike most other Reset helpers here.
            var mainIcon = GetReadyHandsIcon(Pos.MAIN);
            if (mainIcon != null)
            {
                mainIcon.SetActive(false);
            }

            var rightIcon = GetReadyHandsIcon(Pos.RIGHT);
            if (rightIcon != null)
            {
                rightIcon.SetActive(false);
            }

            var oppositeIcon = GetReadyHandsIcon(Pos.OPPOSITE);
            if (oppositeIcon != null)
            {
                oppositeIcon.SetActive(false);
            }

            var leftIcon = GetReadyHandsIcon(Pos.LEFT);
            if (leftIcon != null)
            {
                leftIcon.SetActive(false);
            }

            if (_readyHands != null)
            {
                _readyHands.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 自分の聴牌する時、演出アイコンを標示する
        /// </summary>
        public void ShowReadyHands(Pos pos, bool isReconnectInTable = false)
        {
            // Maps a seat to a local offset under the tween's parent: MAIN (0,-180) sits below
            // centre, RIGHT (400,0) to the right, OPPOSITE (0,100) above and LEFT (-400,0) to the
            // left. Any other value stays at Vector3.zero. ShowWin, ShowChucker, ShowSelfPick,
            // ShowChow, ShowPong, ShowKong and ShowFillOneFlowerIndicate use the same table.
            Func<Pos, Vector3> func = boardPos =>
            {
                Vector3 pos3 = Vector3.zero;
                switch (boardPos)
                {
                    case Pos.MAIN:
                        pos3 = new Vector3(0f, -180f, 0f);
                        break;
                    case Pos.RIGHT:
                        pos3 = new Vector3(400f, 0f, 0f);
                        break;
                    case Pos.OPPOSITE:
                        pos3 = new Vector3(0f, 100f, 0f);
                        break;
                    case Pos.LEFT:
                        pos3 = new Vector3(-400f, 0f, 0f);
                        break;
                }
                return pos3;
            };

            // The shared tween is checked before the per-seat icon. If either is missing, nothing
            // plays and no icon is turned on.
            if (_readyHands == null)
            {
                TitanUtil.Log.Warn("ReadyHands is null.");
                return;
            }

            var readyHandIcon = GetReadyHandsIcon(pos);
            if (readyHandIcon == null)
            {
                TitanUtil.Log.Warn("ReadyHandIcon is null.Pos:{0}", pos);
                return;
            }

            // 再接続の場合
            if (isReconnectInTable)
            {
                // On reconnect the tween is skipped, so the persistent icon appears at once
                // instead of after the effect.
                readyHandIcon.SetActive(true);
            }
            // 行動違いうの場合
            else
            {
                // EventDelegate.Set clears the onFinished list before adding this delegate, so
                // only the most recent call's icon is turned on when the tween ends. The captured
                // readyHandIcon fixes which seat's icon that is.
                EventDelegate.Set(_readyHands.onFinished, () =>
                {
                    readyHandIcon.SetActive(true);
                });
                // The position is set before activation so the effect does not appear for a frame
                // at its previous seat's offset.
                _readyHands.gameObject.transform.localPosition = func(pos);
                _readyHands.gameObject.SetActive(true);
                // DisableAfterForward deactivates the object when forward play ends, so no manual
                // hide is needed between plays. tweenGroup 0 limits playback to tweens in group 0,
                // and Play(true) runs them forward.
                _readyHands.disableWhenFinished = AnimationOrTween.DisableCondition.DisableAfterForward;
                _readyHands.tweenGroup = 0;
                _readyHands.Play(true);
            }
        }

        /// <summary>
        /// 聴牌する時、演出アイコンを取得する
        /// </summary>
        private GameObject GetReadyHandsIcon(Pos boardPos)
        {
            switch (boardPos)
            {
                case Pos.MAIN:
                    return _mainReadyHand;
                case Pos.RIGHT:
                    return _rightReadyHand;
                case Pos.OPPOSITE:
                    return _oppositeReadyHand;
                case Pos.LEFT:
                    return _leftReadyHand;
                default:
                    return null;
            }
        }

        /// <summary>
        /// 勝利演出をリセットする
        /// </summary>
        public void ResetWin()
        {
            // Hides the win effect. If _win is unassigned it only warns, so Reset carries on with
            // the next part.
            if (_win == null)
            {
                TitanUtil.Log.Warn("Win is null.");
                return;
            }
            _win.gameObject.SetActive(false);
        }

        /// <summary>
        /// 卓上勝利演出を標示する
        /// </summary>
        public void ShowWin(Pos pos)
        {
            if (_win == null)
            {
                TitanUtil.Log.Warn("Win is null.");
                return;
            }

            // Same offset table as ShowReadyHands. For example, Pos.RIGHT puts the win effect at
            // (400,0,0) beside that seat.
            Func<Pos, Vector3> func = boardPos =>
            {
                Vector3 pos3 = Vector3.zero;
                switch (boardPos)
                {
                    case Pos.MAIN:
                        pos3 = new Vector3(0f, -180f, 0f);
                        break;
                    case Pos.RIGHT:
                        pos3 = new Vector3(400f, 0f, 0f);
                        break;
                    case Pos.OPPOSITE:
                        pos3 = new Vector3(0f, 100f, 0f);
                        break;
                    case Pos.LEFT:
                        pos3 = new Vector3(-400f, 0f, 0f);
                        break;
                }
                return pos3;
            };

            // Unlike ShowReadyHands, no onFinished callback is set and no per-seat icon is left
            // behind. The effect simply plays and then disables itself.
            _win.gameObject.transform.localPosition = func(pos);
            _win.gameObject.SetActive(true);
            _win.disableWhenFinished = AnimationOrTween.DisableCondition.DisableAfterForward;
            _win.tweenGroup = 0;
            _win.Play(true);
        }

        /// <summary>
        /// 八個花演出をリセットする
        /// </summary>
        public void ResetChucker()
        {
            if (_chucker == null)
            {
                TitanUtil.Log.Warn("Chucker is null.");
                return;
            }
            _chucker.gameObject.SetActive(false);
        }

        /// <summary>
        /// 八個花演出標示する
        /// </summary>
        public void ShowChucker(Pos pos)
        {
            if (_chucker == null)
            {
                TitanUtil.Log.Warn("Chucker is null.");
                return;
            }

            // Same seat offsets as the other action effects. For example, Pos.OPPOSITE resolves to
            // (0,100,0).
            Func<Pos, Vector3> func = boardPos =>
            {
                Vector3 pos3 = Vector3.zero;
                switch (boardPos)
                {
                    case Pos.MAIN:
                        pos3 = new Vector3(0f, -180f, 0f);
                        break;
                    case Pos.RIGHT:
                        pos3 = new Vector3(400f, 0f, 0f);
                        break;
                    case Pos.OPPOSITE:
                        pos3 = new Vector3(0f, 100f, 0f);
                        break;
                    case Pos.LEFT:
                        pos3 = new Vector3(-400f, 0f, 0f);
                        break;
                }
                return pos3;
            };

            // Activating the object before Play is required, because a tween on an inactive
            // GameObject does not run. DisableAfterForward hides the object again afterwards.
            _chucker.gameObject.transform.localPosition = func(pos);
            _chucker.gameObject.SetActive(true);
            _chucker.disableWhenFinished = AnimationOrTween.DisableCondition.DisableAfterForward;
            _chucker.tweenGroup = 0;
            _chucker.Play(true);
        }

        /// <summary>
        /// 自摸演出をリセットする
        /// </summary>
        public void ResetSelfPick()
        {
            if (_selfPick == null)
            {
                TitanUtil.Log.Warn("SelfPick is null.");
                return;
            }
            _selfPick.gameObject.SetActive(false);
        }

        /// <summary>
        /// 自摸演出を標示する
        /// </summary>
        public void ShowSelfPick(Pos pos)
        {
            if (_selfPick == null)
            {
                TitanUtil.Log.Warn("SelfPick is null.");
                return;
            }

            // Same offset table as the other effects. For example, Pos.MAIN resolves to
            // (0,-180,0), below the board centre.
            Func<Pos, Vector3> func = boardPos =>
            {
                Vector3 pos3 = Vector3.zero;
                switch (boardPos)
                {
                    case Pos.MAIN:
                        pos3 = new Vector3(0f, -180f, 0f);
                        break;
                    case Pos.RIGHT:
                        pos3 = new Vector3(400f, 0f, 0f);
                        break;
                    case Pos.OPPOSITE:
                        pos3 = new Vector3(0f, 100f, 0f);
                        break;
                    case Pos.LEFT:
                        pos3 = new Vector3(-400f, 0f, 0f);
                        break;
                }
                return pos3;
            };

            // Each call repositions and restarts the single shared _selfPick object. If a second
            // seat triggers it while it is still playing, the effect jumps to the new seat.
            _selfPick.gameObject.transform.localPosition = func(pos);
            _selfPick.gameObject.SetActive(true);
            _selfPick.disableWhenFinished = AnimationOrTween.DisableCondition.DisableAfterForward;
            _selfPick.tweenGroup = 0;
            _selfPick.Play(true);
        }

        /// <summary>
        /// チーの演出をリセットする
        /// </summary>
        public void ResetChow()
        {
            if (_chow == null)
            {
                TitanUtil.Log.Warn("Chow is null.");
                return;
            }
            _chow.gameObject.SetActive(false);
        }

        /// <summary>
        /// チーの演出を標示する
        /// </summary>
        public void ShowChow(Pos pos)
        {
            if (_chow == null)
            {
                TitanUtil.Log.Warn("Chow is null.");
                return;
            }

            // Same offset table. For example, Pos.LEFT resolves to (-400,0,0).
            Func<Pos, Vector3> func = boardPos =>
            {
                Vector3 pos3 = Vector3.zero;
                switch (boardPos)
                {
                    case Pos.MAIN:
                        pos3 = new Vector3(0f, -180f, 0f);
                        break;
                    case Pos.RIGHT:
                        pos3 = new Vector3(400f, 0f, 0f);
                        break;
                    case Pos.OPPOSITE:
                        pos3 = new Vector3(0f, 100f, 0f);
                        break;
                    case Pos.LEFT:
                        pos3 = new Vector3(-400f, 0f, 0f);
                        break;
                }
                return pos3;
            };

            // Uses the same play sequence as the other effects: place, activate, set auto-disable,
            // pick group 0, then play forward.
            _chow.gameObject.transform.localPosition = func(pos);
            _chow.gameObject.SetActive(true);
            _chow.disableWhenFinished = AnimationOrTween.DisableCondition.DisableAfterForward;
            _chow.tweenGroup = 0;
            _chow.Play(true);
        }

        /// <summary>
        /// ポンの演出をリセットする
        /// </summary>
        public void ResetPong()
        {
            if (_pong == null)
            {
                TitanUtil.Log.Warn("Pong is null.");
                return;
            }
            _pong.gameObject.SetActive(false);
        }

        /// <summary>
        /// ポンの演出を標示する
        /// </summary>
        public void ShowPong(Pos pos)
        {
            if (_pong == null)
            {
                TitanUtil.Log.Warn("Pong is null.");
                return;
            }

            // Same offset table as the other action effects.
            Func<Pos, Vector3> func = boardPos =>
            {
                Vector3 pos3 = Vector3.zero;
                switch (boardPos)
                {
                    case Pos.MAIN:
                        pos3 = new Vector3(0f, -180f, 0f);
                        break;
                    case Pos.RIGHT:
                        pos3 = new Vector3(400f, 0f, 0f);
                        break;
                    case Pos.OPPOSITE:
                        pos3 = new Vector3(0f, 100f, 0f);
                        break;
                    case Pos.LEFT:
                        pos3 = new Vector3(-400f, 0f, 0f);
                        break;
                }
                return pos3;
            };

            // One _pong object serves all four seats, and only its localPosition tells the seats
            // apart.
            _pong.gameObject.transform.localPosition = func(pos);
            _pong.gameObject.SetActive(true);
            _pong.disableWhenFinished = AnimationOrTween.DisableCondition.DisableAfterForward;
            _pong.tweenGroup = 0;
            _pong.Play(true);
        }

        /// <summary>
        /// カンの演出をリセットする
        /// </summary>
        public void ResetKong()
        {
            if (_kong == null)
            {
                TitanUtil.Log.Warn("Kong is null.");
                return;
            }
            _kong.gameObject.SetActive(false);
        }

        /// <summary>
        /// カンの演出を標示する
        /// </summary>
        public void ShowKong(Pos pos)
        {
            if (_kong == null)
            {
                TitanUtil.Log.Warn("Kong is null.");
                return;
            }

            // Same offset table as the other action effects.
            Func<Pos, Vector3> func = boardPos =>
            {
                Vector3 pos3 = Vector3.zero;
                switch (boardPos)
                {
                    case Pos.MAIN:
                        pos3 = new Vector3(0f, -180f, 0f);
                        break;
                    case Pos.RIGHT:
                        pos3 = new Vector3(400f, 0f, 0f);
                        break;
                    case Pos.OPPOSITE:
                        pos3 = new Vector3(0f, 100f, 0f);
                        break;
                    case Pos.LEFT:
                        pos3 = new Vector3(-400f, 0f, 0f);
                        break;
                }
                return pos3;
            };

            // The method has no completion callback. Callers that need to wait on this effect have
            // no hook here.
            _kong.gameObject.transform.localPosition = func(pos);
            _kong.gameObject.SetActive(true);
            _kong.disableWhenFinished = AnimationOrTween.DisableCondition.DisableAfterForward;
            _kong.tweenGroup = 0;
            _kong.Play(true);
        }

        /// <summary>
        /// 天和演出をリセットする
        /// </summary>
        public void ResetChuckerThunder()
        {
            if (_chuckerThunder == null)
            {
                TitanUtil.Log.Warn("ChuckerThunder is null.");
                return;
            }
            _chuckerThunder.gameObject.SetActive(false);
        }

        /// <summary>
        /// 天和演出を標示する
        /// </summary>
        public void ShowChuckerThunder(Pos pos)
        {
            if (_chuckerThunder == null)
            {
                TitanUtil.Log.Warn("ChuckerThunder is null.");
                return;
            }

            // This table differs from the other effects. Every position is pulled toward the
            // centre and the side seats are raised: MAIN (0,-160), RIGHT (360,70), OPPOSITE
            // (0,90), LEFT (-360,70).
            Func<Pos, Vector3> func = boardPos =>
            {
                Vector3 pos3 = Vector3.zero;
                switch (boardPos)
                {
                    case Pos.MAIN:
                        pos3 = new Vector3(0f, -160f, 0f);
                        break;
                    case Pos.RIGHT:
                        pos3 = new Vector3(360f, 70f, 0f);
                        break;
                    case Pos.OPPOSITE:
                        pos3 = new Vector3(0f, 90f, 0f);
                        break;
                    case Pos.LEFT:
                        pos3 = new Vector3(-360f, 70f, 0f);
                        break;
                }
                return pos3;
            };

            // Uses the same activate-then-play sequence with DisableAfterForward as the other
            // effects, only at the offsets above.
            _chuckerThunder.gameObject.transform.localPosition = func(pos);
            _chuckerThunder.gameObject.SetActive(true);
            _chuckerThunder.disableWhenFinished = AnimationOrTween.DisableCondition.DisableAfterForward;
            _chuckerThunder.tweenGroup = 0;
            _chuckerThunder.Play(true);
        }

        /// <summary>
        /// 経マークをリセットする
        /// </summary>
        public void ResetIndicate()
        {
            // Hides all four turn markers, including MAIN's, which ChangeIndicateTo never touches.
            ShowIndicate(Pos.MAIN, false);
            ShowIndicate(Pos.RIGHT, false);
            ShowIndicate(Pos.OPPOSITE, false);
            ShowIndicate(Pos.LEFT, false);
        }

        /// <summary>
        /// 経マークを変更する
        /// </summary>
        public void ChangeIndicateTo(Pos pos)
        {
            // Only the three opponent markers are updated, and the one equal to pos is shown.
            // MAIN's marker keeps whatever state it had. Passing MAIN hides all three opponent
            // markers, so it can serve as "the turn is mine".
            ShowIndicate(Pos.RIGHT, pos == Pos.RIGHT);
            ShowIndicate(Pos.OPPOSITE, pos == Pos.OPPOSITE);
            ShowIndicate(Pos.LEFT, pos == Pos.LEFT);
        }

        /// <summary>
        /// 経マークを標示する
        /// </summary>
        public void ShowIndicate(Pos pos, bool active)
        {
            // A Pos outside the four members gives a null marker, which is logged and ignored.
            var indicate = GetIndicate(pos);
            if (indicate == null)
            {
                TitanUtil.Log.Warn("Indicate is null.Pos:{0}", pos);
                return;
            }

            indicate.SetActive(active);
        }

        /// <summary>
        /// 経マークオブジェクトを取得
        /// </summary>
        private GameObject GetIndicate(Pos pos)
        {
            switch (pos)
            {
                case Pos.MAIN:
                    return _mainIndicate;
                case Pos.RIGHT:
                    return _rightIndicate;
                case Pos.OPPOSITE:
                    return _oppositeIndicate;
                case Pos.LEFT:
                    return _leftIndicate;
                default:
                    return null;
            }
        }

        /// <summary>
        /// 卓上AIをリセットする
        /// </summary>
        public void ResetAiPlay()
        {
            // The two button setters hide both buttons and clear their click handlers.
            // SetAiState(false) then makes the AI button active again, so after a Reset the AI
            // button is visible but has no click handler until SetAiBtn assigns one.
            SetAiBtn(false, null);
            SetAiCancelBtn(false, null);
            SetAiState(false);
        }

        /// <summary>
        /// 卓上AIボタンを標示する
        /// </summary>
        public void SetAiBtn(bool enable, UJUIEventListener.VoidDelegate btnCb)
        {
            // A missing button returns without a warning, unlike SetEmotionBtn.
            if (_aiBtn == null)
            {
                return;
            }

            _aiBtn.gameObject.SetActive(enable);
            // Assigning onClick replaces the earlier handler. Passing null removes click handling
            // while the button stays present.
            NGUITools.AddMissingComponent<UJUIEventListener>(_aiBtn.gameObject).onClick = btnCb;
        }

        /// <summary>
        /// 卓上AIキャンセル ボタンを標示する
        /// </summary>
        public void SetAiCancelBtn(bool enable, UJUIEventListener.VoidDelegate btnCb)
        {
            if(_aiCancelBtn == null)
            {
                return;
            }

            _aiCancelBtn.gameObject.SetActive(enable);
            NGUITools.AddMissingComponent<UJUIEventListener>(_aiCancelBtn.gameObject).onClick = btnCb;
        }

        /// <summary>
        /// ボードAIの状態により、ボタンの表示
        /// </summary>
        public void SetAiState(bool isAiPlay)
        {
            // The two buttons are toggled in opposition, and their click handlers are left as they
            // were. Handlers therefore need to be assigned through SetAiBtn and SetAiCancelBtn
            // first.
            _aiBtn.gameObject.SetActive(!isAiPlay);
            _aiCancelBtn.gameObject.SetActive(isAiPlay);
        }

        /// <summary>
        /// 表情ボタンをリセットする
        /// </summary>
        public void ResetEmotion()
        {
            // Hides the emotion button and clears its click handler by passing null.
            SetEmotionBtn(false, null);
        }

        /// <summary>
        /// 表情ボタンを標示する
        /// </summary>
        public void SetEmotionBtn(bool enable, UJUIEventListener.VoidDelegate btnCb)
        {
            // Logs a warning when the button is missing, then returns without touching any
            // listener.
            if (_emotionBtn == null)
            {
                TitanUtil.Log.Warn("Emotion Btn is null.");
                return;
            }

            _emotionBtn.gameObject.SetActive(enable);
            NGUITools.AddMissingComponent<UJUIEventListener>(_emotionBtn.gameObject).onClick = btnCb;
        }

        /// <summary>
        /// 行動選択標示をリセットする
        /// </summary>
        public void ResetActionChoiceMenu()
        {
            if (_actionChoiceMenu == null)
            {
                TitanUtil.Log.Warn("ActionChoiceMenu is null.");
                return;
            }
            // The menu's own Reset owns the details of clearing its state; this class only
            // forwards the call when the menu is assigned.
            _actionChoiceMenu.Reset();
        }

        /// <summary>
        /// 行動選択標示を標示する
        /// </summary>
        public void ShowActionChoiceMenu(bool chow, bool pong, bool kong, bool readyHands, bool win, bool pass, Action<int> btnCb, int choiceDirective = -1)
        {
            if (_actionChoiceMenu == null)
            {
                TitanUtil.Log.Warn("ActionChoiceMenu is null.");
                return;
            }

            // The callback is set before the choices and before MoveIn, so the menu is never
            // visible with a previous prompt's callback. choiceDirective defaults to -1, and the
            // menu interprets that value.
            _actionChoiceMenu.SetBtnCb(btnCb);
            _actionChoiceMenu.SetChoice(chow, pong, kong, readyHands, win, pass);
            _actionChoiceMenu.SetDirective(choiceDirective);
            _actionChoiceMenu.MoveIn();
        }

        /// <summary>
        /// 行動選択標示を隠す
        /// </summary>
        public void HideActionChoiceMenu()
        {
            if (_actionChoiceMenu == null)
            {
                TitanUtil.Log.Warn("ActionChoiceMenu is null.");
                return;
            }

            // MoveOut is only called when the menu reports it is in, so hiding an already hidden
            // menu does nothing.
            if (_actionChoiceMenu.IsMoveIn)
            {
                _actionChoiceMenu.MoveOut();
            }
        }

        /// <summary>
        /// 行動牌選択標示をリセットする
        /// </summary>
        public void ResetActionTileChoiceMenu()
        {
            if (_actionTileChoiceMenu == null)
            {
                TitanUtil.Log.Warn("ActionTileChoiceMenu is null.");
                return;
            }

            // Resets the shared tile choice menu, which serves both the Chow and the Kong modes
            // below.
            _actionTileChoiceMenu.Reset();
        }

        /// <summary>
        /// チー牌選択標示を標示する
        /// </summary>
        public void ShowChowActionTileChoiceMenu(List<uint> choice1, List<uint> choice2, List<uint> choice3, Action<int, int> btnCb, int choiceDirective = -1)
        {
            if (_actionTileChoiceMenu == null)
            {
                TitanUtil.Log.Warn("ActionTileChoiceMenu is null.");
                return;
            }

            _actionTileChoiceMenu.SetChoiceClickCb(UiMjActionTileChoiceMenu.ChoiceMenuType.Chow, btnCb);
            // The three option lists are wrapped in a new outer list in a fixed order, choice1 to
            // choice3. The menu sees them by their position in that list, and the two ints passed
            // to btnCb are defined by the menu.
            _actionTileChoiceMenu.SetChoice(UiMjActionTileChoiceMenu.ChoiceMenuType.Chow, new List<List<uint>>
            {
                choice1,
                choice2,
                choice3
            });

            // The directive is set per menu type, so a Chow directive does not carry over to a
            // Kong prompt.
            _actionTileChoiceMenu.SetDirective(UiMjActionTileChoiceMenu.ChoiceMenuType.Chow, choiceDirective);
            _actionTileChoiceMenu.MoveIn(UiMjActionTileChoiceMenu.ChoiceMenuType.Chow);
        }

        /// <summary>
        /// チー牌選択標示を隠す
        /// </summary>
        public void HideChowActionTileChoiceMenu()
        {
            if (_actionTileChoiceMenu == null)
            {
                TitanUtil.Log.Warn("ActionTileChoiceMenu is null.");
                return;
            }

            // IsMoveIn is checked on the whole menu, not on the Chow mode alone, before the Chow
            // mode is moved out.
            if (_actionTileChoiceMenu.IsMoveIn)
            {
                _actionTileChoiceMenu.MoveOut(UiMjActionTileChoiceMenu.ChoiceMenuType.Chow);
            }
        }

        /// <summary>
        /// カン牌選択標示を標示する
        /// </summary>
        public void ShowKongActionTileChoiceMenu(List<uint> exposedKongList, List<uint> canceledKongList, List<uint> addKongList, Action<int, int> btnCb, int choiceDirective = -1)
        {
            if (_actionTileChoiceMenu == null)
            {
                TitanUtil.Log.Warn("ActionTileChoiceMenu is null.");
                return;
            }

            _actionTileChoiceMenu.SetChoiceClickCb(UiMjActionTileChoiceMenu.ChoiceMenuType.Kong, btnCb);
            // The Kong lists go in the order exposedKongList, canceledKongList, addKongList. The
            // menu reads them by position, so swapping the arguments changes which kind of kong
            // each option means.
            _actionTileChoiceMenu.SetChoice(UiMjActionTileChoiceMenu.ChoiceMenuType.Kong, new List<List<uint>>
            {
                exposedKongList,
                canceledKongList,
                addKongList
            });

            _actionTileChoiceMenu.SetDirective(UiMjActionTileChoiceMenu.ChoiceMenuType.Kong, choiceDirective);
            _actionTileChoiceMenu.MoveIn(UiMjActionTileChoiceMenu.ChoiceMenuType.Kong);
        }

        /// <summary>
        /// カン牌選択標示を隠す
        /// </summary>
        public void HideKongActionTileChoiceMenu()
        {
            if (_actionTileChoiceMenu == null)
            {
                TitanUtil.Log.Warn("ActionTileChoiceMenu is null.");
                return;
            }

            // Unlike HideChowActionTileChoiceMenu, this calls MoveOut without first checking
            // IsMoveIn.
            _actionTileChoiceMenu.MoveOut(UiMjActionTileChoiceMenu.ChoiceMenuType.Kong);
        }

        /// <summary>
        /// 交換牌選択標示をリセットする
        /// </summary>
        public void ResetChangeCardMenu()
        {
            if (_changeCardMenu == null)
            {
                TitanUtil.Log.Warn("ChangeCardMenu is null.");
                return;
            }
            // Clears the card exchange menu through its own Reset; a missing menu is only logged.
            _changeCardMenu.Reset();
        }

        /// <summary>
        /// 交換牌選択標示を標示する
        /// </summary>
        public void ShowChangeCardMenu(Action<int> btnCb)
        {
            if (_changeCardMenu == null)
            {
                TitanUtil.Log.Warn("ChangeCardMenu is null.");
                return;
            }

            // The callback is registered before SetChoice, which takes no arguments here. No
            // MoveIn call is made, so showing the menu is left to SetChoice.
            _changeCardMenu.SetBtnCb(btnCb);
            _changeCardMenu.SetChoice();
        }

        /// <summary>
        /// タイマーをリセットする
        /// </summary>
        public void ResetTimer()
        {
            if (_timer == null)
            {
                TitanUtil.Log.Warn("Timer is null.");
                return;
            }
            // Clears the timer through its own Reset; a missing timer is only logged.
            _timer.Reset();
        }

        /// <summary>
        /// タイマーを標示する
        /// </summary>
        public void ShowTimer(int timer, Action timeUpCb)
        {
            if (_timer == null)
            {
                TitanUtil.Log.Warn("Timer is null.");
                return;
            }

            // The time-up callback is registered before the duration is set and the countdown
            // starts, so the timer already holds it when Play begins.
            _timer.SetTimeUpCb(timeUpCb);
            _timer.SetTimer(timer);
            _timer.Play();
        }

        /// <summary>
        /// タイマーサウンド
        /// </summary>
        public void SetTimerPlaySound(bool playSound)
        {
            if (_timer == null)
            {
                TitanUtil.Log.Warn("Timer is null.");
                return;
            }

            // Only toggles the timer's sound flag and does not start or stop the countdown.
            _timer.SetPlaySound(playSound);
        }

        /// <summary>
        /// サイコロ演出をリセットする
        /// </summary>
        public void ResetDices()
        {
            if (_dices == null)
            {
                TitanUtil.Log.Warn("ThrowDices is null.");
                return;
            }

            // Clears the dice through their own Reset; missing dice are only logged.
            _dices.Reset();
        }

        /// <summary>
        /// サイコロ演出を標示する
        /// </summary>
        public void ThrowDices(uint dice1, uint dice2, uint dice3, Action throwDoneCb)
        {
            if (_dices == null)
            {
                TitanUtil.Log.Warn("ThrowDices is null.");
                return;
            }

            // The done callback and the three die values are set before Throw, so the animation
            // shows these values and reports completion to this callback.
            _dices.SetThrowDoneCb(throwDoneCb);
            _dices.SetDices(dice1, dice2, dice3);
            _dices.Throw();
        }

        /// <summary>
        /// 座位置演出をリセットする
        /// </summary>
        public void ResetWindPosition()
        {
            if (_windPositions == null)
            {
                TitanUtil.Log.Warn("WindPositions is null.");
                return;
            }
            // Clears the seat position effect through its own Reset.
            _windPositions.Reset();
        }

        /// <summary>
        /// 抓座位置演出を標示する
        /// </summary>
        public void CatchWindPosition(uint mainWindPos, uint rightWindPos, uint oppositeWindPos, uint leftWindPos, Action catchDoneCb)
        {
            if (_windPositions == null)
            {
                TitanUtil.Log.Warn("WindPositions is null.");
                return;
            }

            // The four seat winds follow the Pos order MAIN, RIGHT, OPPOSITE, LEFT. The done
            // callback is set before Play so that it fires when this run ends.
            _windPositions.SetCatchDoneCb(catchDoneCb);
            _windPositions.SetWinds(mainWindPos, rightWindPos, oppositeWindPos, leftWindPos);
            _windPositions.Play();
        }

        /// <summary>
        /// 抓座位标示をリセットする
        /// </summary>
        public void ResetCatchWindIndicate()
        {
            if (_catchWindTitle == null)
            {
                TitanUtil.Log.Warn("CatchWindTitle is null.");
                return;
            }
            // Clears the catch-seat title through its own Reset.
            _catchWindTitle.Reset();
        }

        /// <summary>
        /// 抓座位标示を标示する
        /// </summary>
        public void ShowCatchWindIndicate(Action showDoneCb)
        {
            if (_catchWindTitle == null)
            {
                TitanUtil.Log.Warn("CatchWindTitle is null.");
                return;
            }

            // Same sequence as the other titles: register the completion callback, then play.
            _catchWindTitle.SetShowDoneCb(showDoneCb);
            _catchWindTitle.Play();
        }

        /// <summary>
        /// 座位置標示をリセットする
        /// </summary>
        public void ResetWindIndicate()
        {
            if (_windTitle == null)
            {
                TitanUtil.Log.Warn("WindTitle is null.");
                return;
            }
            // Clears the seat wind title through its own Reset.
            _windTitle.Reset();
        }

        /// <summary>
        /// 座位置標示を標示する
        /// </summary>
        public void ShowWindIndicate(uint roundWind, uint dealerWind, Action showDoneCb)
        {
            if (_windTitle == null)
            {
                TitanUtil.Log.Warn("WindTitle is null.");
                return;
            }

            // The wind values are set before Play so the title shows this round's winds. The order
            // relative to the callback does not matter because neither call plays anything.
            _windTitle.SetWind(roundWind, dealerWind);
            _windTitle.SetShowDoneCb(showDoneCb);
            _windTitle.Play();
        }

        /// <summary>
        /// ツモ標示をリセットする
        /// </summary>
        public void ResetDrawIndicate()
        {
            if (_drawTitle == null)
            {
                TitanUtil.Log.Warn("DrawTitle is null.");
                return;
            }
            // Clears the draw title through its own Reset.
            _drawTitle.Reset();
        }

        /// <summary>
        /// ツモ標示を標示する
        /// </summary>
        public void ShowDrawIndicate(Action showDoneCb = null)
        {
            if (_drawTitle == null)
            {
                TitanUtil.Log.Warn("DrawTitle is null.");
                return;
            }

            // showDoneCb defaults to null, so callers that do not need completion can omit it and
            // null is passed on to the title.
            _drawTitle.SetShowDoneCb(showDoneCb);
            _drawTitle.Play();
        }

        /// <summary>
        /// 花牌標示をリセットする
        /// </summary>
        public void ResetFillFlowerIndicate()
        {
            if (_fillFlowerTitle == null)
            {
                TitanUtil.Log.Warn("FillFlowerTitle is null.");
                return;
            }
            // Clears the board-wide flower title; the per-seat one is reset separately below.
            _fillFlowerTitle.Reset();
        }

        /// <summary>
        /// 花牌標示を標示する
        /// </summary>
        public void ShowFillFlowerIndicate(Action showDoneCb)
        {
            if (_fillFlowerTitle == null)
            {
                TitanUtil.Log.Warn("FillFlowerTitle is null.");
                return;
            }

            // Plays the board-wide flower title at its own fixed position, unlike
            // ShowFillOneFlowerIndicate.
            _fillFlowerTitle.SetShowDoneCb(showDoneCb);
            _fillFlowerTitle.Play();
        }

        /// <summary>
        /// 花牌標示をリセットする
        /// </summary>
        public void ResetOneFillFlowerIndicate()
        {
            if (_fillOneFlowerTitle == null)
            {
                TitanUtil.Log.Warn("FillOneFlowerTitle is null.");
                return;
            }
            // Clears the per-seat flower title, which is a separate object from _fillFlowerTitle.
            _fillOneFlowerTitle.Reset();
        }

        /// <summary>
        /// 花牌標示を標示する
        /// </summary>
        public void ShowFillOneFlowerIndicate(Pos pos, Action showDoneCb = null)
        {
            if (_fillOneFlowerTitle == null)
            {
                TitanUtil.Log.Warn("FillOneFlowerTitle is null.");
                return;
            }

            // Uses the same seat offsets as the action effects. For example, Pos.RIGHT moves the
            // title to (400,0,0) before it plays.
            Func<Pos, Vector3> func = boardPos =>
            {
                var pos3 = Vector3.zero;
                switch (boardPos)
                {
                    case Pos.MAIN:
                        pos3 = new Vector3(0f, -180f, 0f);
                        break;
                    case Pos.RIGHT:
                        pos3 = new Vector3(400f, 0f, 0f);
                        break;
                    case Pos.OPPOSITE:
                        pos3 = new Vector3(0f, 100f, 0f);
                        break;
                    case Pos.LEFT:
                        pos3 = new Vector3(-400f, 0f, 0f);
                        break;
                }

                return pos3;
            };

            // Moves the component's own transform, not a child GameObject as with the tweens, so
            // the title stays at the last seat it was shown for.
            _fillOneFlowerTitle.transform.localPosition = func(pos);
            _fillOneFlowerTitle.SetShowDoneCb(showDoneCb);
            _fillOneFlowerTitle.Play();
        }

        /// <summary>
        /// 準備中をリセットする
        /// </summary>
        public void ResetPreparePlayIndicate()
        {
            if (_preparePlayIndicate == null)
            {
                TitanUtil.Log.Warn("PreparePlayIndicate is null.");
                return;
            }
            // Hides the preparing marker; ShowPreparePlayIndicate turns it back on.
            _preparePlayIndicate.SetActive(false);
        }

        /// <summary>
        /// 準備中を標示する
        /// </summary>
        public void ShowPreparePlayIndicate()
        {
            if (_preparePlayIndicate == null)
            {
                TitanUtil.Log.Warn("PreparePlayIndicate is null.");
                return;
            }
            // Only activates the marker. Nothing here hides it again, so that is left to Reset or
            // ResetPreparePlayIndicate.
            _preparePlayIndicate.SetActive(true);
        }

        #region Info

        /// <summary>
        /// 情報標示をリセットする
        /// </summary>
        public void ResetInfo()
        {
            // Zeros the info panel through the same setters used during play, so the reset state
            // looks exactly like live values of 0 and false. These setters forward to _boardInfo
            // without the null check the other parts of this class use.
            SetMoney(0);
            SetRound(0, 0);
            SetBet(0);
            SetTai(0);
            SetWind(0);
            SetDealer(false);
            SetTotalGainPoint(0);
            SetRemainTile(0);
        }

        /// <summary>
        /// 金額を設定する
        /// </summary>
        public void SetMoney(double money)
        {
            // Each Info setter below is a direct pass-through to the matching UiMjBoardInfo
            // method, which does the formatting.
            _boardInfo.SetMoney(money);
        }

        /// <summary>
        /// 位置を設定する
        /// </summary>
        public void SetRound(uint windRound, uint dealerPos)
        {
            // windRound and dealerPos are passed unchanged as uint. Their meaning is interpreted
            // by UiMjBoardInfo.
            _boardInfo.SetRound(windRound, dealerPos);
        }

        /// <summary>
        /// 賭け数を設定する
        /// </summary>
        public void SetBet(int bet)
        {
            _boardInfo.SetBet(bet);
        }

        /// <summary>
        /// 台数を設定する
        /// </summary>
        public void SetTai(int tai)
        {
            _boardInfo.SetTai(tai);
        }

        /// <summary>
        /// 風を設定する
        /// </summary>
        public void SetWind(uint wind)
        {
            _boardInfo.SetWind(wind);
        }

        /// <summary>
        /// 同就表示
        /// </summary>
        public void SetDealer(bool isDealer, uint count = 0)
        {
            // count defaults to 0, so SetDealer(false) from ResetInfo also clears any count shown.
            _boardInfo.SetDealer(isDealer, count);
        }

        /// <summary>
        /// 累計得点を設定する
        /// </summary>
        public void SetTotalGainPoint(double totalGainPoint)
        {
            _boardInfo.SetTotalGainPoint(totalGainPoint);
        }

        /// <summary>
        /// 残りの牌数を設定する
        /// </summary>
        public void SetRemainTile(uint remainTile)
        {
            // Forwards the remaining tile count; ResetInfo passes 0.
            _boardInfo.SetRemainTile(remainTile);
        }

        #endregion

        #region MMHalfSprite

        /// <summary>
        /// マンマン立ち絵をリセットする
        /// </summary>
        private void ResetMMHalfSprite()
        {
            // Clearing the atlas blanks each opponent portrait without touching sprite.enabled.
            // The loading images are hidden in a second pass. MAIN has no portrait, and releasing
            // the atlas through AssignAtlasCtrl is left to ReleaseMMAtlas.
            Action<Pos> action1 = boardPos =>
            {
                var sprite = GetMMHalfSprite(boardPos);
                if (sprite == null)
                {
                    return;
                }
                sprite.atlas = null;
            };

            Action<Pos> action2 = boardPos =>
            {
                var loading = GetMMHalfLoadingSprite(boardPos);
                if (loading == null)
                {
                    return;
                }
                loading.SetActive(false);
            };

            action1(Pos.RIGHT);
            action1(Pos.OPPOSITE);
            action1(Pos.LEFT);
            action2(Pos.RIGHT);
            action2(Pos.OPPOSITE);
            action2(Pos.LEFT);
        }

        /// <summary>
        /// 点击事件设置
        /// </summary>
        public void SetOnClickMMSpriteCb(Action clickCb)
        {
            // Replaces any earlier callback. Passing null disables click handling, because
            // OnMMHalfSpriteClick uses a null-conditional invoke.
            _clickCb = clickCb;
        }
        
        /// <summary>
        /// 点击表情事件
        /// </summary>
        public void ShowMMEmotion(Pos boardPos, MMEmotion from, MMEmotion to, int roleId, int clothesId)
        {
            // MAIN has no portrait and is ignored. The from expression is shown at once, and the
            // to expression one second later through a coroutine. For example, from Angry to Idle
            // shows the angry image for one second, then idle. Overlapping calls each run their
            // own coroutine, so whichever delayed call lands last sets the final image.
            if (boardPos == Pos.MAIN)
            {
                return;
            }

            SetMMHalfSprite(boardPos, roleId, clothesId, (int)from);
            // The coroutine belongs to this MonoBehaviour. If the component or its GameObject is
            // disabled before the second passes, Unity stops it and the to expression is never
            // applied.
            StartCoroutine(WaitForSecondToDo(1f, ()=> { SetMMHalfSprite(boardPos, roleId, clothesId, (int)to); }));
        }
        
        /// <summary>
        /// maimaiのローディング画像設定
        /// </summary>
        public void SetMMLoading(Pos boardPos, int roleId, int clothesId)
        {
            if (boardPos == Pos.MAIN)
            {
                return;
            }
            // None is 0, which makes SetMMHalfSprite show the loading image and disable the sprite
            // instead of loading an atlas.
            SetMMHalfSprite(boardPos, roleId, clothesId, (int)MMEmotion.None);
        }
        
        /// <summary>
        /// maimaiのアイドル画像設定
        /// </summary>
        public void SetMMIdle(Pos boardPos, int roleId, int clothesId)
        {
            if (boardPos == Pos.MAIN)
            {
                return;
            }
            // Idle is the first non-zero emotion, so this hides the loading image and loads the
            // idle portrait.
            SetMMHalfSprite(boardPos, roleId, clothesId, (int)MMEmotion.Idle);
        }
        
        /// <summary>
        /// maimaiのいらいら画像設定
        /// </summary>
        public void SetMMAngry(Pos boardPos, int roleId, int clothesId)
        {
            if (boardPos == Pos.MAIN)
            {
                return;
            }
            // Same route as SetMMIdle, with the Angry index passed to the atlas loader.
            SetMMHalfSprite(boardPos, roleId, clothesId, (int)MMEmotion.Angry);
        }

        /// <summary>
        /// maimaiのちょっと嬉し画像設定
        /// </summary>
        public void SetMMLittleHappy(Pos boardPos, int roleId, int clothesId)
        {
            if (boardPos == Pos.MAIN)
            {
                return;
            }
            // Same route as SetMMIdle, with the LittleHappy index.
            SetMMHalfSprite(boardPos, roleId, clothesId, (int)MMEmotion.LittleHappy);
        }

        /// <summary>
        /// maimaiの大喜び画像設定
        /// </summary>
        public void SetMMLargeHappy(Pos boardPos, int roleId, int clothesId)
        {
            if (boardPos == Pos.MAIN)
            {
                return;
            }
            // Same route as SetMMIdle, with the LargeHappy index.
            SetMMHalfSprite(boardPos, roleId, clothesId, (int)MMEmotion.LargeHappy);
        }

        /// <summary>
        /// maimaiの疲れ画像設定
        /// </summary>
        public void SetMMTired(Pos boardPos, int roleId, int clothesId)
        {
            if (boardPos == Pos.MAIN)
            {
                return;
            }
            // Same route as SetMMIdle, with the Tired index.
            SetMMHalfSprite(boardPos, roleId, clothesId, (int)MMEmotion.Tired);
        }

        /// <summary>
        /// マンマン立ち絵Atlasを解放する
        /// </summary>
        public void ReleaseMMAtlas()
        {
            // Each portrait's AssignAtlasCtrl is asked to remove its atlas. A portrait without one
            // is logged and skipped, and the atlas references are still nulled below for all
            // three.
            var assignCtrl = _rightMMHalfSprite.gameObject.GetComponent<AssignAtlasCtrl>();
            if (assignCtrl == null)
            {
                TitanUtil.Log.Warn("ReleaseMMAtlas but no AssignAtlasCtrl : _rightMMHalfSprite");
            }
            else
            {
                assignCtrl.RemoveAtlas();
            }

            assignCtrl = _oppositeMMHalfSprite.gameObject.GetComponent<AssignAtlasCtrl>();
            if (assignCtrl == null)
            {
                TitanUtil.Log.Warn("ReleaseMMAtlas but no AssignAtlasCtrl : _oppositeMMHalfSprite");
            }
            else
            {
                assignCtrl.RemoveAtlas();
            }

            assignCtrl = _leftMMHalfSprite.gameObject.GetComponent<AssignAtlasCtrl>();
            if (assignCtrl == null)
            {
                TitanUtil.Log.Warn("ReleaseMMAtlas but no AssignAtlasCtrl : _leftMMHalfSprite");
            }
            else
            {
                assignCtrl.RemoveAtlas();
            }

            // The atlas is nulled even when RemoveAtlas ran, so no portrait keeps pointing at a
            // released atlas.
            _rightMMHalfSprite.atlas = null;
            _oppositeMMHalfSprite.atlas = null;
            _leftMMHalfSprite.atlas = null;
        }

        /// <summary>
        /// マンマン表情画像を標示する
        /// </summary>
        private void SetMMHalfSprite(Pos boardPos, int roleId, int clothesId, int emotion)
        {
            var sprite = GetMMHalfSprite(boardPos);
            var loading = GetMMHalfLoadingSprite(boardPos);
            // Emotion 0 shows the loading image and disables the sprite. The sprite's atlas is
            // left as it was, so re-enabling the sprite with a real emotion replaces it.
            if (emotion == 0)
            {
                if (loading != null)
                {
                    loading.SetActive(true);
                }
                if (sprite != null)
                {
                    sprite.enabled = false;
                }
            }
            else
            {
                // For a real emotion, the loading image is hidden and the sprite enabled before
                // the atlas is loaded.
                if (loading != null)
                {
                    loading.SetActive(false);
                }
                if (sprite != null)
                {
                    sprite.enabled = true;
                }

                // OPPOSITE and MAIN are drawn flipped, while RIGHT and LEFT are not. MAIN never
                // reaches this line through the public setters, which return early for it.
                var isFlipX = boardPos == Pos.OPPOSITE || boardPos == Pos.MAIN;
                // GameFunc loads the atlas for this role, clothes and emotion index into the
                // sprite, which may be null if boardPos matched no opponent.
                GameFunc.SetMMHalfInGameAtlas(sprite, roleId, clothesId, isFlipX, emotion);
            }
        }

        /// <summary>
        /// 当前座位子的立绘
        /// </summary>
        private UISprite GetMMHalfSprite(Pos boardPos)
        {
            // MAIN and unknown values both give null, and SetMMHalfSprite and ResetMMHalfSprite
            // rely on that to skip the local seat.
            UISprite sptr = null;
            switch (boardPos)
            {
                case Pos.MAIN:
                    sptr = null;
                    break;
                case Pos.RIGHT:
                    sptr = _rightMMHalfSprite;
                    break;
                case Pos.OPPOSITE:
                    sptr = _oppositeMMHalfSprite;
                    break;
                case Pos.LEFT:
                    sptr = _leftMMHalfSprite;
                    break;
            }
            return sptr;
        }

        /// <summary>
        /// 当前座位子的立绘ローディング画像
        /// </summary>
        private GameObject GetMMHalfLoadingSprite(Pos boardPos)
        {
            // Same seat mapping as GetMMHalfSprite, for the loading placeholder objects.
            GameObject obj = null;
            switch (boardPos)
            {
                case Pos.MAIN:
                    obj = null;
                    break;
                case Pos.RIGHT:
                    obj = _rightMMHalfLoadingSprite;
                    break;
                case Pos.OPPOSITE:
                    obj = _oppositeMMHalfLoadingSprite;
                    break;
                case Pos.LEFT:
                    obj = _leftMMHalfLoadingSprite;
                    break;
            }
            return obj;
        }

        /// <summary>
        /// 立绘点击事件
        /// </summary>
        private void OnMMHalfSpriteClick(GameObject obj)
        {
            // The handler is shared, so the clicked object is checked against the three portraits.
            // The seat is not passed on; any match invokes the one stored callback.
            if (obj == _rightMMHalfSprite.gameObject || obj == _oppositeMMHalfSprite.gameObject || obj == _leftMMHalfSprite.gameObject)
            {
                _clickCb?.Invoke();
            }
        }
        #endregion
        
        #region Voice

        /// <summary>
        /// マンマン声をリセットする
        /// </summary>
        public void ResetAllMMVoice()
        {
            // Unlike the portraits, the voice controllers include MAIN, so the local seat's voice
            // is also unloaded.
            UnLoadMMVoice(Pos.MAIN);
            UnLoadMMVoice(Pos.RIGHT);
            UnLoadMMVoice(Pos.OPPOSITE);
            UnLoadMMVoice(Pos.LEFT);
        }

        /// <summary>
        /// マンマン声を解放する
        /// </summary>
        public void UnLoadMMVoice(Pos boardPos)
        {
            var audioCtrl = GetMMVoiceCtrl(boardPos);
            if (audioCtrl == null)
            {
                return;
            }
            // The field is nulled after Destroy so GetMMVoiceCtrl reports the seat as empty. That
            // lets LoadMMVoice load it again and makes the voice setters play nothing.
            audioCtrl.Destroy();
            SetMMVoiceCtrl(boardPos, null);
        }
        
        /// <summary>
        /// マンマン声のリソースを事前読み込むする
        /// </summary>
        public IEnumerator LoadMMVoice(Pos boardPos, int roleId)
        {
            // A coroutine: it only runs when a caller starts it or yields on it. A seat that
            // already has a controller keeps it, so loading a different roleId for that seat
            // requires UnLoadMMVoice first.
            var audioCtrl = GetMMVoiceCtrl(boardPos);
            if (audioCtrl != null)
            {
                yield break;
            }

            // The build request is polled once per frame until IsDone. On an AudioException the
            // error is logged and the seat stays without a controller, so later voice calls for it
            // do nothing.
            var builder = GameFunc.GetMMVoiceBuilder(roleId);
            var req = builder.Build();
            while (!req.IsDone) yield return null;
            if (req.AudioException != null)
            {
                DebugTracer.Error(DebugTracer.KEY_ERROR, "{0}", req.AudioException.ToString());
                yield break;
            }
            audioCtrl = req.AudioCtrl;
            // playOnAwake is switched on for the loaded AudioSource before the controller is
            // stored for the seat.
            audioCtrl.GetComponent<AudioSource>().playOnAwake = true;
            SetMMVoiceCtrl(boardPos, audioCtrl);
        }
        
        /// <summary>
        /// マンマン声 【打牌】
        /// </summary>
        public void SetDiscardVoice(Pos boardPos, int roleId, uint tileNum)
        {
            // The clip name is built by GameFunc from roleId, the key "DISCARD" and the tile
            // number as a decimal string. The result goes to PlayMMVoice, which does nothing if
            // the seat has no loaded controller.
            var audioCtrl = GetMMVoiceCtrl(boardPos);
            var clipName = GameFunc.GetMMVoiceName(roleId, "DISCARD", tileNum.ToString());
            PlayMMVoice(audioCtrl, clipName);
        }

        /// <summary>
        /// マンマン声 【チー】
        /// </summary>
        public void SetChowVoice(Pos boardPos, int roleId)
        {
            var audioCtrl = GetMMVoiceCtrl(boardPos);
            // Action voices pass null as the third part of the clip name, because only discards
            // carry a tile number.
            var clipName = GameFunc.GetMMVoiceName(roleId, "CHOW", null);
            PlayMMVoice(audioCtrl, clipName);
        }

        /// <summary>
        /// マンマン声 【ポン】
        /// </summary>
        public void SetPongVoice(Pos boardPos, int roleId)
        {
            var audioCtrl = GetMMVoiceCtrl(boardPos);
            // Same route as SetChowVoice, with the "PONG" key.
            var clipName = GameFunc.GetMMVoiceName(roleId, "PONG", null);
            PlayMMVoice(audioCtrl, clipName);
        }

        /// <summary>
        /// マンマン声 【カン】
        /// </summary>
        public void SetKongVoice(Pos boardPos, int roleId)
        {
            var audioCtrl = GetMMVoiceCtrl(boardPos);
            // Same route as SetChowVoice, with the "KONG" key.
            var clipName = GameFunc.GetMMVoiceName(roleId, "KONG", null);
            PlayMMVoice(audioCtrl, clipName);
        }

        /// <summary>
        /// マンマン声 【暗カン】
        /// </summary>
        public void SetConcealedKongVoice(Pos boardPos, int roleId)
        {
            var audioCtrl = GetMMVoiceCtrl(boardPos);
            // Same route as SetChowVoice, with the "CONCEALEDKONG" key.
            var clipName = GameFunc.GetMMVoiceName(roleId, "CONCEALEDKONG", null);
            PlayMMVoice(audioCtrl, clipName);
        }
        
        /// <summary>
        /// マンマン声 【加カン】
        /// </summary>
        public void SetAddKongVoice(Pos boardPos, int roleId)
        {
            var audioCtrl = GetMMVoiceCtrl(boardPos);
            // Same route as SetChowVoice, with the "ADDKONG" key.
            var clipName = GameFunc.GetMMVoiceName(roleId, "ADDKONG", null);
            PlayMMVoice(audioCtrl, clipName);
        }
        
        /// <summary>
        /// マンマン声 【他家チー】
        /// </summary>
        public void SetBeChowVoice(Pos boardPos, int roleId)
        {
            var audioCtrl = GetMMVoiceCtrl(boardPos);
            // The boardPos given here picks whose controller plays the "BECHOW" clip, so the
            // caller passes the seat that reacts.
            var clipName = GameFunc.GetMMVoiceName(roleId, "BECHOW", null);
            PlayMMVoice(audioCtrl, clipName);
        }
        
        /// <summary>
        /// マンマン声 【他家ポン】
        /// </summary>
        public void SetBePongVoice(Pos boardPos, int roleId)
        {
            var audioCtrl = GetMMVoiceCtrl(boardPos);
            // Same route as SetBeChowVoice, with the "BEPONG" key.
            var clipName = GameFunc.GetMMVoiceName(roleId, "BEPONG", null);
            PlayMMVoice(audioCtrl, clipName);
        }
        
        /// <summary>
        /// マンマン声 【他家カン】
        /// </summary>
        public void SetBeKongVoice(Pos boardPos, int roleId)
        {
            var audioCtrl = GetMMVoiceCtrl(boardPos);
            // Same route as SetBeChowVoice, with the "BEKONG" key.
            var clipName = GameFunc.GetMMVoiceName(roleId, "BEKONG", null);
            PlayMMVoice(audioCtrl, clipName);
        }

        /// <summary>
        /// マンマン声 【テンパり】
        /// </summary>
        public void SetReadyHandsVoice(Pos boardPos, int roleId)
        {
            var audioCtrl = GetMMVoiceCtrl(boardPos);
            // Same route as SetChowVoice, with the "READYHANDS" key.
            var clipName = GameFunc.GetMMVoiceName(roleId, "READYHANDS", null);
            PlayMMVoice(audioCtrl, clipName);
        }

        /// <summary>
        /// マンマン声 【ツモ】
        /// </summary>
        public void SetSelfDrawWinVoice(Pos boardPos, int roleId)
        {
            var audioCtrl = GetMMVoiceCtrl(boardPos);
            // Same route as SetChowVoice, with the "SELFDRAWWIN" key.
            var clipName = GameFunc.GetMMVoiceName(roleId, "SELFDRAWWIN", null);
            PlayMMVoice(audioCtrl, clipName);
        }

        /// <summary>
        /// マンマン声 【ロン】
        /// </summary>
        public void SetWinVoice(Pos boardPos, int roleId)
        {
            var audioCtrl = GetMMVoiceCtrl(boardPos);
            // Same route as SetChowVoice, with the "WIN" key.
            var clipName = GameFunc.GetMMVoiceName(roleId, "WIN", null);
            PlayMMVoice(audioCtrl, clipName);
        }

        /// <summary>
        /// マンマン声を再生する
        /// </summary>
        private void PlayMMVoice(AudioCtrl audioCtrl, string clipName)
        {
            // A seat whose voice was never loaded, failed to load or was unloaded has a null
            // controller. Every voice call for that seat ends here with no sound and no warning.
            if (audioCtrl == null)
            {
                return;
            }

            audioCtrl.Play(clipName);
        }

        /// <summary>
        /// マンマン声コントローラーを取得する
        /// </summary>
        private AudioCtrl GetMMVoiceCtrl(Pos boardPos)
        {
            // Pos maps in order to _playerController1 to _playerController4, so MAIN uses 1 and
            // LEFT uses 4. An unknown value yields null.
            AudioCtrl audioCtrl = null;
            switch (boardPos)
            {
                case Pos.MAIN:
                    audioCtrl = _playerController1;
                    break;
                case Pos.RIGHT:
                    audioCtrl = _playerController2;
                    break;
                case Pos.OPPOSITE:
                    audioCtrl = _playerController3;
                    break;
                case Pos.LEFT:
                    audioCtrl = _playerController4;
                    break;
            }

            return audioCtrl;
        }
        
        /// <summary>
        /// マンマン声コントローラーを設定する
        /// </summary>
        private void SetMMVoiceCtrl(Pos boardPos, AudioCtrl audioCtrl)
        {
            // An unknown Pos matches no case and the assignment is dropped.
            switch (boardPos)
            {
                case Pos.MAIN:
                    _playerController1 = audioCtrl;
                    break;
                case Pos.RIGHT:
                    _playerController2 = audioCtrl;
                    break;
                case Pos.OPPOSITE:
                    _playerController3 = audioCtrl;
                    break;
                case Pos.LEFT:
                    _playerController4 = audioCtrl;
                    break;
            }
        }

        #endregion
        
        #region Title

        /// <summary>
        /// 称号画像表示
        /// </summary>
        private UISprite GetTitle(Pos boardPos)
        {
            // Unlike portraits and dealer icons, titles exist for all four seats including MAIN,
            // whose sprite is _selfTitle.
            UISprite title = null;
            switch (boardPos)
            {
                case Pos.MAIN:
                    title = _selfTitle;
                    break;
                case Pos.RIGHT:
                    title = _rightTitle;
                    break;
                case Pos.OPPOSITE:
                    title = _oppositeTitle;
                    break;
                case Pos.LEFT:
                    title = _leftTitle;
                    break;
            }
            return title;
        }
        
        /// <summary>
        /// 称号画像表示
        /// </summary>
        public void SetTitle(Pos boardPos, int titleId)
        {
            var title = GetTitle(boardPos);
            // The sprite from GetTitle, null included, goes straight to the player's title data,
            // which sets the small icon for titleId.
            SingletonBase<PlayerData>.Instance.TitleInfo.SetTileSmallIcon(titleId, title);
        }
        #endregion
        
        /// <summary>
        /// 指定時間待って実行する
        /// </summary>
        private IEnumerator WaitForSecondToDo(float second, Action action)
        {
            // WaitForSeconds counts scaled game time, so a changed Time.timeScale stretches or
            // shortens the delay. A null action is tolerated by the null-conditional invoke.
            yield return new WaitForSeconds(second);
            action?.Invoke();
        }
    }
}
