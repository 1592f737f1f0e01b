/*
 * Drives the on-screen mahjong table for four seats by sending each game event to the hand,
 * flower, sea or open view that belongs to a seat. Every call takes a Pos and finds its view
 * through one of four switch lookups over Inspector-assigned references, then forwards the work to
 * that view. Compound actions such as chow, pong and kong update the seat's hand view before its
 * open view. Timed sequences use the serialized interval fields: dealing, sorting and flower
 * replacement are returned as IEnumerator for the caller to start, while a flower draw starts its
 * own delay coroutine. In listen state the player's own seat draws and discards through a separate
 * listen-tile view instead of its hand.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Game.Core.Util;
using UnityEngine;

namespace Game.Gui.Component
{
    /// <summary>
    /// 麻將牌操控
    /// </summary>
    public class UiMjTileControl : MonoBehaviour
    {
        /// <summary>
        /// 座位
        /// </summary>
        public enum Pos
        {
            /// <summary>
            /// 玩家
            /// </summary>
            MAIN = 1,

            /// <summary>
            /// 右邊玩家
            /// </summary>
            RIGHT = 2,

            /// <summary>
            /// 對面玩家
            /// </summary>
            OPPOSITE = 3,

            /// <summary>
            /// 左邊玩家
            /// </summary>
            LEFT = 4,
        }

        #region const/static

        #endregion const/static

        #region field

        /// <summary>
        /// 玩家方向的手牌
        /// </summary>
        [SerializeField]
        private UiMjHandTiles _mainHandTiles;

        /// <summary>
        /// 玩家方向的花牌
        /// </summary>
        [SerializeField]
        private UiMjFlowerTiles _mainFlowerTiles;

        /// <summary>
        /// 玩家方向的海底牌
        /// </summary>
        [SerializeField]
        private UiMjSeaTiles _mainSeaTiles;

        /// <summary>
        /// 玩家方向的明牌
        /// </summary>
        [SerializeField]
        private UiMjOpenTiles _mainOpenTiles;

        /// <summary>
        /// 對面方向的手牌
        /// </summary>
        [SerializeField]
        private UiMjHandTiles _oppositeHandTiles;

        /// <summary>
        /// 對面方向的花牌
        /// </summary>
        [SerializeField]
        private UiMjFlowerTiles _oppositeFlowerTiles;

        /// <summary>
        /// 對面方向的海底牌
        /// </summary>
        [SerializeField]
        private UiMjSeaTiles _oppositeSeaTiles;

        /// <summary>
        /// 對面方向的明牌
        /// </summary>
        [SerializeField]
        private UiMjOpenTiles _oppositeOpenTiles;

        /// <summary>
        /// 左方向的手牌
        /// </summary>
        [SerializeField]
        private UiMjHandTiles _leftHandTiles;

        /// <summary>
        /// 左方向的花牌
        /// </summary>
        [SerializeField]
        private UiMjFlowerTiles _leftFlowerTiles;

        /// <summary>
        /// 左方向的海底牌
        /// </summary>
        [SerializeField]
        private UiMjSeaTiles _leftSeaTiles;

        /// <summary>
        /// 左方向的明牌
        /// </summary>
        [SerializeField]
        private UiMjOpenTiles _leftOpenTiles;

        /// <summary>
        /// 右方向的手牌
        /// </summary>
        [SerializeField]
        private UiMjHandTiles _rightHandTiles;

        /// <summary>
        /// 右方向的花牌
        /// </summary>
        [SerializeField]
        private UiMjFlowerTiles _rightFlowerTiles;

        /// <summary>
        /// 右方向的海底牌
        /// </summary>
        [SerializeField]
        private UiMjSeaTiles _rightSeaTiles;

        /// <summary>
        /// 右方向的明牌
        /// </summary>
        [SerializeField]
        private UiMjOpenTiles _rightOpenTiles;

        /// <summary>
        /// 聽牌的牌
        /// </summary>
        [SerializeField]
        private UiMjListenTile _uiMjListenTile;

        /// <summary>
        /// 每局開始的發牌間隔
        /// </summary>
        [SerializeField]
        private float _dealEachTimeRange = 0.1f;

        /// <summary>
        /// 整理牌間隔
        /// </summary>
        [SerializeField]
        private float _sortTimeRange = 0.5f;

        /// <summary>
        /// 補花牌，移除花牌的間隔
        /// </summary>
        [SerializeField]
        private float _removeFlowerTimeRange = 0.5f;

        /// <summary>
        /// 補花牌，補上新牌的間隔
        /// </summary>
        [SerializeField]
        private float _fillFlowerTimeRange = 0.5f;

        /// <summary>
        /// 等待action的牌，動畫
        /// </summary>
        [SerializeField]
        private float _waitingActionTileTimeRange = 0.1f;

        /// <summary>
        /// 取花牌後，直到飛到花牌區前的顯示時間
        /// </summary>
        [SerializeField]
        private float _takeFlowerTileShowTimeRange = 0.4f;

        #endregion field

        #region delegate

        #endregion delegate

        #region override

        #endregion override

        #region public

        #region MonoBehaviour

        /// <summary>
        /// Unity calls Start once before this component's first frame update. Clearing the whole
        /// table here means every view starts empty, so all sixteen seat views and the listen tile
        /// must be assigned in the Inspector before play.
        /// </summary>
        private void Start()
        {
            this.Reset();
        }

        #endregion MonoBehaviour

        /// <summary>
        /// 重置全桌
        /// </summary>
        public void Reset()
        {
            // Each category is cleared for all four seats before the next category starts. Unity
            // also invokes a public method named Reset in the editor when the component is added
            // or reset from the Inspector, so this body runs then too.
            ResetHandTiles(UiMjTileControl.Pos.MAIN);
            ResetHandTiles(UiMjTileControl.Pos.RIGHT);
            ResetHandTiles(UiMjTileControl.Pos.OPPOSITE);
            ResetHandTiles(UiMjTileControl.Pos.LEFT);

            ResetFlowerTiles(UiMjTileControl.Pos.MAIN);
            ResetFlowerTiles(UiMjTileControl.Pos.RIGHT);
            ResetFlowerTiles(UiMjTileControl.Pos.OPPOSITE);
            ResetFlowerTiles(UiMjTileControl.Pos.LEFT);

            ResetSeaTiles(UiMjTileControl.Pos.MAIN);
            ResetSeaTiles(UiMjTileControl.Pos.RIGHT);
            ResetSeaTiles(UiMjTileControl.Pos.OPPOSITE);
            ResetSeaTiles(UiMjTileControl.Pos.LEFT);

            // Discard state lives on the hand views, not on the sea views, so this clears each
            // seat's discard tile through UiMjHandTiles.ResetDiscard.
            ResetDiscard(UiMjTileControl.Pos.MAIN);
            ResetDiscard(UiMjTileControl.Pos.RIGHT);
            ResetDiscard(UiMjTileControl.Pos.OPPOSITE);
            ResetDiscard(UiMjTileControl.Pos.LEFT);

            ResetOpenTiles(UiMjTileControl.Pos.MAIN);
            ResetOpenTiles(UiMjTileControl.Pos.RIGHT);
            ResetOpenTiles(UiMjTileControl.Pos.OPPOSITE);
            ResetOpenTiles(UiMjTileControl.Pos.LEFT);

            // The listen tile has no seat of its own; only the listen-state methods below drive
            // it, and only for MAIN.
            this._uiMjListenTile.Reset();
        }

        /// <summary>
        /// 取牌
        /// </summary>
        /// <param name="pos">取牌的座位</param>
        /// <param name="tileNum">牌值</param>
        public void TakeTile(UiMjTileControl.Pos pos, uint tileNum)
        {
            // No completion callback is passed, so nothing follows the draw animation here;
            // TakeFlowerTile uses the same HandTakeTile path.
            this.HandTakeTile(pos, tileNum, null);
        }

        /// <summary>
        /// 取花牌
        /// </summary>
        /// <param name="pos">取花牌的人座位</param>
        /// <param name="flowerTileNum">花牌的牌值</param>
        /// <param name="flowerist">新的花牌們，不只張起來的那張花牌</param>
        public void TakeFlowerTile(UiMjTileControl.Pos pos, uint flowerTileNum, List<uint> flowerist)
        {
            // 取牌
            this.HandTakeTile(
                pos,
                flowerTileNum,
                () =>
                {
                });

            // 取牌動畫結束停幾秒後再飛到花牌區
            Action takeTileShowDoneCb = () =>
            {
                // 從取牌的標準牌位置，飛到花牌的位置
                Vector3 flowerPos = this.GetFlowerTiles(pos).flower[flowerist.Count - 1].transform.position;
                // The flower slot's world position is converted into the take tile's local space
                // because the fly animation moves the take tile relative to itself; the slot
                // indexed is flower[flowerist.Count - 1], the last entry of the incoming list,
                // which already includes the drawn flower.
                flowerPos = this.GetHandTiles(pos).takeTile.transform.InverseTransformPoint(flowerPos);

                // 縮放
                Vector3 flowerScale = this.GetFlowerTiles(pos).flower[flowerist.Count - 1].transform.localScale;

                // The take tile flies to the flower slot. Only when the flight completes is the
                // whole flower row redrawn from flowerist and the take tile put back at rest, in
                // that order.
                this.HandTakeTileToFlower(
                    pos,
                    flowerPos,
                    flowerScale,
                    () =>
                    {
                        // 新花牌狀態更新
                        this.ShowFlowerTiles(pos, flowerist);

                        // 回部
                        this.ResetTakeTile(pos);
                    });
            };

            // The delay starts when TakeFlowerTile is called, not when the draw animation ends,
            // because the draw callback above is empty. With the default 0.4 s the flight begins
            // 0.4 s after the call whatever the draw animation's length. The coroutine runs on
            // this MonoBehaviour, so deactivating or destroying its GameObject stops it before the
            // flight starts.
            this.StartCoroutine(this.WaitForSecondToDo(this._takeFlowerTileShowTimeRange, takeTileShowDoneCb));
        }

        /// <summary>
        /// 聽牌狀態的取牌
        /// </summary>
        /// <param name="pos">取牌的座位</param>
        /// <param name="tileNum">牌值</param>
        public void TakeTileAtListen(UiMjTileControl.Pos pos, uint tileNum)
        {
            // Only the player's own seat uses the listen tile in listen state; every other seat
            // draws exactly as TakeTile does.
            if (pos != UiMjTileControl.Pos.MAIN)
            {
                this.TakeTile(pos, tileNum);
            }
            else
            {
                // The value is set before the animation plays so the listen tile already shows the
                // drawn tile; a plain draw needs no completion callback.
                this._uiMjListenTile.SetTile(tileNum);
                this._uiMjListenTile.PlayTakeTile(null);
            }
        }

        /// <summary>
        /// 聽牌狀態的取花牌
        /// </summary>
        /// <param name="pos">取花牌的人座位</param>
        /// <param name="flowerTileNum">花牌的牌值</param>
        /// <param name="flowerist">新的花牌們，不只張起來的那張花牌</param>
        /// <param name="showDoneCb">顯示完成的Callback</param>
        public void TakeFlowerTileAtListen(UiMjTileControl.Pos pos, uint flowerTileNum, List<uint> flowerist, Action showDoneCb = null)
        {
            // Other seats fall through to TakeFlowerTile, and showDoneCb is neither passed on nor
            // invoked for them.
            if (pos != UiMjTileControl.Pos.MAIN)
            {
                this.TakeFlowerTile(pos, flowerTileNum, flowerist);
            }
            else
            {
                // Runs when the listen tile's draw animation completes. The flower is then played
                // as a discard from the listen tile, and the flower row is redrawn from flowerist
                // only when that discard animation completes.
                Action takeTileActionCb = () =>
                {
                    // 聽牌後要補花的話，會亮出補花牌一下為了保持牌值公開
                    this._uiMjListenTile.PlayDiscardTile(
                        false,
                        () =>
                        {
                            // 新花牌狀態更新
                            this.ShowFlowerTiles(pos, flowerist);
                        });

                    // 結束Callback
                    if (showDoneCb != null)
                    {
                        // showDoneCb is invoked right after PlayDiscardTile is started, not from
                        // its completion callback, so it is not tied to the flower row update.
                        showDoneCb();
                    }
                };

                // The listen tile is reused for the flower: its value becomes the flower before
                // the draw animation begins.
                this._uiMjListenTile.SetTile(flowerTileNum);
                this._uiMjListenTile.PlayTakeTile(takeTileActionCb);
            }
        }

        /// <summary>
        /// Waits the given seconds in scaled game time, since WaitForSeconds follows
        /// Time.timeScale, and then runs action once. A null action just ends the coroutine after
        /// the wait. A zero delay still yields at least one frame.
        /// </summary>
        private IEnumerator WaitForSecondToDo(float second, Action action)
        {
            yield return new WaitForSeconds(second);

            if (action != null)
            {
                action();
            }
        }

        /// <summary>
        /// 打牌
        /// </summary>
        /// <param name="pos">打牌的座位</param>
        /// <param name="tileNum">牌值</param>
        public void Discard(UiMjTileControl.Pos pos, uint tileNum)
        {
            // Only the hand view's discard animation plays here; moving the tile into the sea is a
            // separate DiscardToSea call, which also resets the discard state afterwards.
            this.HandTilesDiscard(pos, tileNum);
        }

        /// <summary>
        /// 聽牌狀態的打牌
        /// </summary>
        /// <param name="pos">座位</param>
        /// <param name="tileNum">牌值</param>
        /// <param name="isListenTile">是否聽牌</param>
        public void DiscardAtListen(UiMjTileControl.Pos pos, uint tileNum, bool isListenTile = false)
        {
            // Other seats discard from the hand exactly as Discard does.
            if (pos != UiMjTileControl.Pos.MAIN)
            {
                this.HandTilesDiscard(pos, tileNum);
            }
            else
            {
                // For the player's seat the listen tile shows the value first, and the hand view
                // is touched only when the listen tile's discard animation completes, through
                // callBack.
                this._uiMjListenTile.SetTile(tileNum);

                Action callBack = null;
                // When isListenTile is false the hand then plays a normal discard of the same
                // value. When it is true the hand instead plays a draw of that value. The same
                // flag is also given to PlayDiscardTile.
                if (false == isListenTile)
                {
                    callBack = () =>
                        {
                            this.HandTilesDiscard(pos, tileNum);
                        };
                }
                else
                {
                    callBack = () =>
                        {
                            this.HandTakeTile(pos, tileNum, null);
                        };
                }

                // callBack is never null here; it is always one of the two lambdas chosen above.
                this._uiMjListenTile.PlayDiscardTile(isListenTile, callBack);
            }
        }

        /// <summary>
        /// 打牌進海底牌
        /// </summary>
        /// <param name="pos">座位</param>
        /// <param name="seaList">海底牌牌值</param>
        /// <param name="seaDarkList">海底牌要顯示背面</param>
        public void DiscardToSea(UiMjTileControl.Pos pos, List<uint> seaList, List<bool> seaDarkList)
        {
            // 從打牌的標準牌位置，飛到海底牌的位置
            Vector3 seaPos = this.GetSeaTiles(pos).sea[seaList.Count - 1].transform.position;
            // The sea slot index is the last entry of the sea list, which already includes the
            // tile being discarded.
            seaPos = this.GetHandTiles(pos).discardTile.transform.InverseTransformPoint(seaPos);

            // 縮放
            Vector3 seaScale = this.GetSeaTiles(pos).sea[seaList.Count - 1].transform.localScale;

            // 回部的Callback
            Action backCallback = () =>
                {
                    // 海底牌狀態更新
                    this.ShowSeaTiles(pos, seaList, seaDarkList);

                    // 回部
                    this.ResetDiscard(pos);
                };

            // seaList must already hold the discarded tile, and the sea view needs at least
            // seaList.Count slots. For example, with 7 values the tile flies to sea[6]. The target
            // is given in the discard tile's local space and the scale is copied from the slot.
            // After the flight, backCallback redraws the whole sea from seaList and the parallel
            // seaDarkList, then clears the hand's discard tile.
            this.HandTilesDiscardToSea(pos, seaPos, seaScale, backCallback);
        }

        /// <summary>
        /// 吃
        /// </summary>
        /// <param name="pos">座位</param>
        /// <param name="tileNum1">吃的牌值1</param>
        /// <param name="tileNum2">吃的牌值2</param>
        /// <param name="tileNum3">吃的牌值3</param>
        public void Chow(UiMjTileControl.Pos pos, uint tileNum1, uint tileNum2, uint tileNum3)
        {
            // 手牌減少
            this.HandTilesChow(pos, tileNum1, tileNum2, tileNum3);

            // 明牌增加
            this.OpenTilesChow(pos, tileNum1, tileNum2, tileNum3);
        }

        /// <summary>
        /// 碰
        /// </summary>
        /// <param name="pos">座位</param>
        /// <param name="tileNum">牌值</param>
        public void Pong(UiMjTileControl.Pos pos, uint tileNum)
        {
            // 手牌減少
            this.HandTilesPong(pos, tileNum);

            // 明牌增加
            this.OpenTilesPong(pos, tileNum);
        }

        /// <summary>
        /// 明槓
        /// </summary>
        /// <param name="pos">座位</param>
        /// <param name="tileNum">牌值</param>
        public void ExposedKong(UiMjTileControl.Pos pos, uint tileNum)
        {
            // 手牌減少
            this.HandTilesExposedKong(pos, tileNum);

            // 明牌增加
            this.OpenTilesExposedKong(pos, tileNum);
        }

        /// <summary>
        /// 暗槓
        /// </summary>
        /// <param name="pos">座位</param>
        /// <param name="tileNum">牌值</param>
        public void ConcealedKong(UiMjTileControl.Pos pos, uint tileNum)
        {
            // 手牌減少
            this.HandTilesConcealedKong(pos, tileNum);

            // 明牌增加
            this.OpenTilesConcealedKong(pos, tileNum);
        }

        /// <summary>
        /// 加槓
        /// </summary>
        /// <param name="pos">座位</param>
        /// <param name="tileNum">牌值</param>
        public void AddKong(UiMjTileControl.Pos pos, uint tileNum)
        {
            // 手牌減少
            this.HandTilesAddKong(pos, tileNum);

            // 明牌增加
            this.OpenTilesAddKong(pos, tileNum);
        }

        /// <summary>
        /// 宣告聽
        /// </summary>
        /// <param name="pos">座位</param>
        /// <param name="discardNumList">會聽的打牌</param>
        public void ReadyHands(UiMjTileControl.Pos pos, List<uint> discardNumList)
        {
            // Hands the list of discards that would leave the hand ready to the seat's hand view;
            // no other view on the table changes.
            this.HandTilesReadyHands(pos, discardNumList);
        }

        /// <summary>
        /// 現存手牌可以點
        /// </summary>
        /// <param name="pos">座位</param>
        /// <param name="touchCb">關於手牌的Callback</param>
        /// <param name="choiceDirective">選牌指示</param>
        public void OpenHandTilesTouch(UiMjTileControl.Pos pos, Action<int> touchCb = null, int choiceDirective = -1)
        {
            // Touch setup is applied in three steps: callback, collider activation, then the
            // discard directive. choiceDirective defaults to -1, the same value
            // CloseHandTilesTouch writes. touchCb receives an int from the hand view.
            UiMjHandTiles handTiles = this.GetHandTiles(pos);

            // set cb
            handTiles.SetTouchCb(touchCb);

            // 開啟碰撞功能
            handTiles.SetTouchActive(true);

            // 設定選牌指示
            handTiles.SetDiscardDirective(choiceDirective);
        }

        /// <summary>
        /// 現存手牌不可以點
        /// </summary>
        /// <param name="pos">座位</param>
        public void CloseHandTilesTouch(UiMjTileControl.Pos pos)
        {
            // Undoes OpenHandTilesTouch: it clears the callback, disables touch and writes -1 as
            // the directive. A later Open call therefore has to supply its callback again.
            UiMjHandTiles handTiles = this.GetHandTiles(pos);

            // set cb
            handTiles.SetTouchCb(null);

            // 關閉碰撞功能
            handTiles.SetTouchActive(false);

            // 設定選牌指示
            handTiles.SetDiscardDirective(-1);
        }

        /// <summary>
        /// 開啟等待action的動畫
        /// </summary>
        /// <param name="pos">座位</param>
        public void OpenHandTilesWaitingAction(UiMjTileControl.Pos pos)
        {
            // The player's own seat never shows the waiting animation; the method returns before
            // any view is looked up.
            if (pos == UiMjTileControl.Pos.MAIN)
            {
                return;
            }

            UiMjHandTiles handTiles = this.GetHandTiles(pos);
            // The interval field, 0.1 s by default, is passed to the hand view along with the on
            // flag.
            handTiles.SetWaitingActionActive(true, this._waitingActionTileTimeRange);
        }

        /// <summary>
        /// 關閉等待action的動畫
        /// </summary>
        /// <param name="pos">座位</param>
        public void CloseHandTilesWaitingAction(UiMjTileControl.Pos pos)
        {
            if (pos == UiMjTileControl.Pos.MAIN)
            {
                return;
            }

            UiMjHandTiles handTiles = this.GetHandTiles(pos);
            // Closing passes a fixed 0.4 rather than _waitingActionTileTimeRange, so changing that
            // field in the Inspector leaves the closing value unchanged.
            handTiles.SetWaitingActionActive(false, 0.4f);
        }

        /// <summary>
        /// 手牌重置
        /// </summary>
        public void ResetHandTiles(UiMjTileControl.Pos pos)
        {
            // The reset is left entirely to the hand view; this controller keeps no hand state of
            // its own.
            UiMjHandTiles handTile = this.GetHandTiles(pos);
            handTile.AllReset();
        }

        /// <summary>
        /// 手牌站立
        /// </summary>
        public void StandHandTiles(Pos pos)
        {
            // Stands every tile of the seat's hand through AllStand; no tile values change here.
            UiMjHandTiles handTile = this.GetHandTiles(pos);
            handTile.AllStand();
        }

        /// <summary>
        /// 顯示手牌
        /// </summary>
        /// <param name="pos">目標座位</param>
        /// <param name="numList">需要顯示的牌值們</param>
        /// <param name="isShowChowOrPongDiscard">是否為吃牌或碰牌後的打牌</param>
        /// <param name="canNotThrowTiles">不可打出的牌</param>
        public void ShowHandStandTiles(UiMjTileControl.Pos pos, List<uint> numList, bool isShowChowOrPongDiscard = false, List<uint> canNotThrowTiles = null)
        {
            // Replaces the seat's standing tiles with numList. The optional flag and list are
            // passed through as given, so a null canNotThrowTiles reaches the view as null.
            UiMjHandTiles handTiles = this.GetHandTiles(pos);
            handTiles.SetStandTiles(numList, isShowChowOrPongDiscard, canNotThrowTiles);
        }

        /// <summary>
        /// 斷線重連的手牌狀態設定
        /// </summary>
        /// <param name="pos">目標座位</param>
        /// <param name="numList">需要顯示的牌值們</param>
        /// <param name="isDiscardAfterAction">是否為動作後的打牌</param>
        public void ShowHandTilesAtReconnect(UiMjTileControl.Pos pos, List<uint> numList, bool isDiscardAfterAction)
        {
            // Sets the hand straight from reconnect data with the after-action discard flag; this
            // method starts no timing of its own.
            UiMjHandTiles handTiles = this.GetHandTiles(pos);
            handTiles.SetStandTilesAtReconnect(numList, isDiscardAfterAction);
        }

        /// <summary>
        /// 設定胡牌的手牌
        /// </summary>
        /// <param name="pos">座位</param>
        /// <param name="numList">牌值們</param>
        /// <param name="isWinner">是否贏家</param>
        public void ShowHandTilesAtWin(UiMjTileControl.Pos pos, List<uint> numList, bool isWinner)
        {
            UiMjHandTiles handTiles = this.GetHandTiles(pos);

            // For the winner, the last value of numList is the winning tile and the rest is the
            // hand. For example, [a, b, c, d, e] gives hand [a, b, c, d] and final tile e. A
            // winner's list needs at least one value, or the index becomes -1 and the indexer
            // throws. Other seats pass the whole list with 0 as the final tile.
            if (isWinner)
            {
                uint finalNum = numList[numList.Count - 1];
                // GetRange returns a new list holding the first Count - 1 values, so numList
                // itself is left unchanged.
                List<uint> originList = numList.GetRange(0, numList.Count - 1);
                handTiles.SetStandTilesAtWin(originList, finalNum);
            }
            else
            {
                handTiles.SetStandTilesAtWin(numList, 0);
            }
        }

        /// <summary>
        /// 發牌的方式，每個循環發4張，一起發，共四個循環
        /// </summary>
        /// <param name="allPos">所有牌桌人的 取得牌的方位</param>
        /// <param name="allHandTiles">所有人的牌</param>
        /// <param name="dealEachDoneCb">每發完一次牌的Callback, 會回傳所發的牌張數</param>
        /// <param name="dealDoneCb">所有牌發完的Callback</param>
        /// <returns></returns>
        public IEnumerator DealAllTiles(Dictionary<uint, UiMjTileControl.Pos> allPos, Dictionary<uint, List<uint>> allHandTiles, Action<uint> dealEachDoneCb, Action dealDoneCb)
        {
            // Calling this method alone runs nothing; the caller must start the returned iterator
            // with StartCoroutine. Both lookups index their dictionary by wind 1 to 4, and a
            // missing key throws KeyNotFoundException and ends the coroutine there, so both
            // dictionaries need all four keys.
            Func<uint, UiMjTileControl.Pos> getPos = (wind) =>
            {
                return allPos[wind];
            };

            Func<uint, List<uint>> getHand = (wind) =>
            {
                return allHandTiles[wind];
            };

            // Deals a batch into the seat's hand view one tile at a time, with no pause between
            // tiles of the same batch.
            Action<Pos, List<uint>> deal = (pos, numList) =>
                {
                    UiMjHandTiles handTiles = this.GetHandTiles(pos);

                    for (int i = 0; i < numList.Count; i++)
                    {
                        handTiles.DealTile(numList[i]);
                    }
                };

            // Four rounds of four seats, four tiles each. Round i takes positions 4*i to 4*i+3, so
            // round 3 reads 12 to 15 and every hand list needs at least 16 values, or GetRange
            // throws. Values past index 15 are not dealt here.
            for (int i = 0; i < 4; i++)
            {
                int beginTilePos = 4 * i;
                // Seats are visited in wind order 1, 2, 3, 4; allPos decides which table side each
                // wind is drawn on.
                for (uint wind = 1; wind <= 4; wind++)
                {
                    deal(getPos(wind), getHand(wind).GetRange(beginTilePos, 4));

                    // dealEachDoneCb receives 4 after every batch, 16 times in all, so a running
                    // count of dealt tiles reaches 64.
                    if (dealEachDoneCb != null)
                    {
                        dealEachDoneCb(4);
                    }

                    // One pause per batch gives 16 pauses, so the default 0.1 s interval puts
                    // dealDoneCb about 1.6 s after the coroutine starts.
                    yield return new WaitForSeconds(this._dealEachTimeRange);
                }
            }

            if (dealDoneCb != null)
            {
                dealDoneCb();
            }
        }

        /// <summary>
        /// 整理所有人的牌，動畫
        /// </summary>
        /// <param name="mainBeforeSort">玩家方向 整理前的排牌陣列</param>
        /// <param name="rightBeforeSort">右方向 整理前的排牌陣列</param>
        /// <param name="oppositeBeforeSort">對面方向 整理前的排牌陣列</param>
        /// <param name="leftBeforeSort">左方向 整理前的排牌陣列</param>
        /// <param name="mainAfterSort">玩家方向 整理後的排牌陣列</param>
        /// <param name="rightAfterSort">右方向 整理後的排牌陣列</param>
        /// <param name="oppositeAfterSort">對面方向 整理後的排牌陣列</param>
        /// <param name="leftAfterSort">左方向 整理後的排牌陣列</param>
        /// <param name="sortDoneCb">整理手牌完成的Callback</param>
        /// <returns></returns>
        public IEnumerator SortAllTiles(List<uint> mainBeforeSort, List<uint> rightBeforeSort, List<uint> oppositeBeforeSort, List<uint> leftBeforeSort, List<uint> mainAfterSort, List<uint> rightAfterSort, List<uint> oppositeAfterSort, List<uint> leftAfterSort, Action sortDoneCb)
        {
            // 整理前
            Action<UiMjTileControl.Pos, List<uint>> beforeSort = (pos, tilesBeforeSort) =>
                {
                    // Before sorting, each seat shows its unsorted values with false for
                    // SetStandTiles' flag, and then AllSleepBack lays every tile face down.
                    UiMjHandTiles handTiles = this.GetHandTiles(pos);
                    handTiles.SetStandTiles(tilesBeforeSort, false);
                    handTiles.AllSleepBack();
                };

            // 整理後
            Action<UiMjTileControl.Pos, List<uint>> afterSort = (pos, tilesAfterSort) =>
                {
                    UiMjHandTiles handTiles = this.GetHandTiles(pos);
                    // After the pause the sorted values are set the same way; AllSleepBack is not
                    // called again here.
                    handTiles.SetStandTiles(tilesAfterSort, false);
                };

            // 整理牌
            beforeSort(UiMjTileControl.Pos.MAIN, mainBeforeSort);
            beforeSort(UiMjTileControl.Pos.RIGHT, rightBeforeSort);
            beforeSort(UiMjTileControl.Pos.OPPOSITE, oppositeBeforeSort);
            beforeSort(UiMjTileControl.Pos.LEFT, leftBeforeSort);

            // A single pause of _sortTimeRange, 0.5 s by default, separates all four face-down
            // hands from all four sorted hands. Like DealAllTiles, this must be run through
            // StartCoroutine.
            yield return new WaitForSeconds(this._sortTimeRange);

            // 整理後
            afterSort(UiMjTileControl.Pos.MAIN, mainAfterSort);
            afterSort(UiMjTileControl.Pos.RIGHT, rightAfterSort);
            afterSort(UiMjTileControl.Pos.OPPOSITE, oppositeAfterSort);
            afterSort(UiMjTileControl.Pos.LEFT, leftAfterSort);

            // The callback runs only after all four seats hold their sorted values.
            if (sortDoneCb != null)
            {
                sortDoneCb();
            }
        }

        /// <summary>
        /// 補花牌，動畫
        /// </summary>
        /// <param name="mainHandWithFlower">玩家方向 有花牌的牌值</param>
        /// <param name="rightHandWithFlower">右方向 有花牌的牌值</param>
        /// <param name="oppositeHandWithFlower">對面方向 有花牌的牌值</param>
        /// <param name="leftHandWithFlower">左方向 有花牌的牌值</param>
        /// <param name="mainHandWithoutFlower">玩家方向 補牌後的牌值</param>
        /// <param name="rightHandWithoutFlower">右方向 補牌後的牌值</param>
        /// <param name="oppositeHandWithoutFlower">對面方向 補牌後的牌值</param>
        /// <param name="leftHandWithoutFlower">左方向 補牌後的牌值</param>
        /// <param name="mainFirstFlower">玩家方向 各個補牌後的位置與新牌值</param>
        /// <param name="rightFirstFlower">右方向 各個補牌後的位置與新牌值</param>
        /// <param name="oppositeFirstFlower">對面方向 各個補牌後的位置與新牌值</param>
        /// <param name="leftFirstFlower">左方向 各個補牌後的位置與新牌值</param>
        /// <param name="fillDoneCb">補完花牌的Callback</param>
        /// <returns></returns>
        public IEnumerator FillAllTilesFlower(List<uint> mainHandWithFlower, List<uint> rightHandWithFlower, List<uint> oppositeHandWithFlower, List<uint> leftHandWithFlower, List<uint> mainHandWithoutFlower, List<uint> rightHandWithoutFlower, List<uint> oppositeHandWithoutFlower, List<uint> leftHandWithoutFlower, List<List<uint>> mainFirstFlower, List<List<uint>> rightFirstFlower, List<List<uint>> oppositeFirstFlower, List<List<uint>> leftFirstFlower, Action fillDoneCb)
        {
            // 整理前
            Action<UiMjTileControl.Pos, List<uint>> beforeFill = (pos, tilesHandWithFlower) =>
            {
                // Shows each seat's hand with its flowers still in it, using SetStandTiles'
                // default arguments.
                UiMjHandTiles handTiles = this.GetHandTiles(pos);
                handTiles.SetStandTiles(tilesHandWithFlower);
            };

            // 移除花牌
            Action<UiMjTileControl.Pos, List<uint>, List<List<uint>>> removeFlower = (pos, tilesHandWithFlower, firstFlower) =>
            {
                // Each firstFlower entry is a pair: index 0 is the 1-based position of a flower in
                // the hand, and index 1 is the value shown in flower slot i. Entry i always goes
                // to flower slot i, so a seat's entry count must not exceed its flower slots.
                UiMjHandTiles handTiles = this.GetHandTiles(pos);
                UiMjFlowerTiles flowerTiles = this.GetFlowerTiles(pos);

                for (int i = 0; i < firstFlower.Count; i++)
                {
                    // Each inner list needs at least two values; Convert.ToInt32 throws
                    // OverflowException for a position above int.MaxValue.
                    int flowerPosInHand = Convert.ToInt32(firstFlower[i][0]);
                    uint flowerTileNum = firstFlower[i][1];

                    // A position past the hand length is only logged at debug level and its flight
                    // skipped. The flower slot below is still set, so that slot shows its value
                    // without a flight.
                    if (flowerPosInHand > tilesHandWithFlower.Count)
                    {
                        TitanUtil.Log.Debug("pos:{0}, flowerPosInHand :{1} is out of hand tile count:{2}", pos, flowerPosInHand, tilesHandWithFlower.Count);
                    }
                    else
                    {
                        // Example: the entry {3, x} moves the third hand tile, index 2, to
                        // flower[i], and slot i shows x.
                        int posInHand = flowerPosInHand - 1;

                        // 從目前手牌中，飛到花牌的位置
                        Vector3 flowerPos = flowerTiles.flower[i].transform.position;
                        // The slot's world position is turned into that hand tile's local space
                        // and its scale is copied, so RemoveFlowerTile gets a target relative to
                        // the tile that moves.
                        flowerPos = handTiles.hand[posInHand].transform.InverseTransformPoint(flowerPos);

                        // 縮放
                        Vector3 flowerScale = flowerTiles.flower[i].transform.localScale;

                        // 開始移動並且取牌
                        handTiles.RemoveFlowerTile(posInHand, flowerPos, flowerScale, null);
                    }

                    // 新牌更新
                    flowerTiles.SetTile(i, flowerTileNum);
                }
            };

            // 新增花牌
            Action<UiMjTileControl.Pos, List<uint>, List<List<uint>>> fillFlower = (pos, tilesHandWithoutFlower, firstFlower) =>
            {
                // Uses the same firstFlower positions as removeFlower, but reads each replacement
                // value at that position from the hand list without flowers.
                UiMjHandTiles handTiles = this.GetHandTiles(pos);

                int flowerPosInHand = 0;
                uint tileNum = 0;

                for (int i = 0; i < firstFlower.Count; i++)
                {
                    flowerPosInHand = Convert.ToInt32(firstFlower[i][0]);
                    // The list length is compared with the hand view's tile count on every pass; a
                    // mismatch is only logged, and the fill still goes ahead.
                    if (tilesHandWithoutFlower.Count != handTiles.hand.Count)
                    {
                        TitanUtil.Log.Debug("pos:{0}, tilesHandWithoutFlower:{1} must same as hand UI tile count:{2}.", pos, tilesHandWithoutFlower.Count, handTiles.hand.Count);
                    }

                    // As in removeFlower, a position beyond the list length is logged and skipped.
                    // For example, position 5 with a 4-value list is skipped, while position 4
                    // fills index 3.
                    if (flowerPosInHand > tilesHandWithoutFlower.Count)
                    {
                        TitanUtil.Log.Debug("pos:{0}, flowerPosInHand :{1} is out of hand tile count:{2}", pos, flowerPosInHand, tilesHandWithoutFlower.Count);
                    }
                    else
                    {
                        int posInHand = flowerPosInHand - 1;
                        tileNum = tilesHandWithoutFlower[posInHand];
                        // The replacement goes to the same hand index the flower left from, with
                        // no completion callback.
                        handTiles.FillFlowerTile(posInHand, tileNum, null);
                    }
                }
            };

            // 整理牌
            beforeFill(UiMjTileControl.Pos.MAIN, mainHandWithFlower);
            // All four seats are shown first. Then all four begin removing flowers in the same
            // frame, since no yield comes between them, so the flights of every seat overlap.
            beforeFill(UiMjTileControl.Pos.RIGHT, rightHandWithFlower);
            beforeFill(UiMjTileControl.Pos.OPPOSITE, oppositeHandWithFlower);
            beforeFill(UiMjTileControl.Pos.LEFT, leftHandWithFlower);

            // 移除花牌
            removeFlower(UiMjTileControl.Pos.MAIN, mainHandWithFlower, mainFirstFlower);
            removeFlower(UiMjTileControl.Pos.RIGHT, rightHandWithFlower, rightFirstFlower);
            removeFlower(UiMjTileControl.Pos.OPPOSITE, oppositeHandWithFlower, oppositeFirstFlower);
            removeFlower(UiMjTileControl.Pos.LEFT, leftHandWithFlower, leftFirstFlower);

            // _removeFlowerTimeRange, 0.5 s by default, is the time given to the removal flights
            // before any replacement tile appears.
            yield return new WaitForSeconds(this._removeFlowerTimeRange);

            // 新增花牌
            fillFlower(UiMjTileControl.Pos.MAIN, mainHandWithoutFlower, mainFirstFlower);
            fillFlower(UiMjTileControl.Pos.RIGHT, rightHandWithoutFlower, rightFirstFlower);
            fillFlower(UiMjTileControl.Pos.OPPOSITE, oppositeHandWithoutFlower, oppositeFirstFlower);
            fillFlower(UiMjTileControl.Pos.LEFT, leftHandWithoutFlower, leftFirstFlower);

            // A second pause of _fillFlowerTimeRange follows the fills, so with the defaults
            // fillDoneCb runs about 1 s after the coroutine starts. It must be started with
            // StartCoroutine.
            yield return new WaitForSeconds(this._fillFlowerTimeRange);

            if (fillDoneCb != null)
            {
                fillDoneCb();
            }
        }

        #endregion public

        #region internal

        #endregion internal

        #region protected

        #endregion protected

        #region private 手牌控制

        /// <summary>
        /// 手牌取牌
        /// </summary>
        /// <param name="pos">取牌的座位</param>
        /// <param name="tileNum">牌值</param>
        /// <param name="takeTileDone">完成取牌動作後要做的事</param>
        private void HandTakeTile(UiMjTileControl.Pos pos, uint tileNum, Action takeTileDone)
        {
            // Call
            UiMjHandTiles handTiles = this.GetHandTiles(pos);
            // takeTileDone may be null, as TakeTile and DiscardAtListen pass it; the hand view
            // receives it unchanged.
            handTiles.TakeTile(tileNum, takeTileDone);
        }

        /// <summary>
        /// 取到的牌飛到花牌區
        /// </summary>
        /// <param name="pos">取牌的座位</param>
        /// <param name="flowerPos">花牌的位置</param>
        /// <param name="flowerScale">花牌的縮放</param>
        /// <param name="fillFlowerCb">飛到花牌區後會使用的Callback</param>
        private void HandTakeTileToFlower(UiMjTileControl.Pos pos, Vector3 flowerPos, Vector3 flowerScale, Action fillFlowerCb)
        {
            // Call
            UiMjHandTiles handTiles = this.GetHandTiles(pos);
            // flowerPos is expected in the take tile's local space, as TakeFlowerTile computes it,
            // and fillFlowerCb runs after the flight.
            handTiles.TakeTileToFlower(flowerPos, flowerScale, fillFlowerCb);
        }

        /// <summary>
        ///  手牌打牌
        /// </summary>
        /// <param name="pos">打牌的座位</param>
        /// <param name="tileNum">牌值</param>
        private void HandTilesDiscard(UiMjTileControl.Pos pos, uint tileNum)
        {
            // Call
            UiMjHandTiles handTiles = this.GetHandTiles(pos);
            // Plays only the hand view's discard; the sea is updated by DiscardToSea.
            handTiles.Discard(tileNum);
        }

        /// <summary>
        /// 手牌打牌進入海底牌
        /// </summary>
        /// <param name="pos">座位</param>
        /// <param name="seaPos">海底牌Gameobject的位置</param>
        /// <param name="seaScale">海底牌Gameobject的縮放</param>
        /// <param name="discardDoneCb">打牌完成的Callback</param>
        private void HandTilesDiscardToSea(UiMjTileControl.Pos pos, Vector3 seaPos, Vector3 seaScale, Action discardDoneCb)
        {
            // Call
            UiMjHandTiles handTiles = this.GetHandTiles(pos);
            // seaPos arrives in the discard tile's local space, as DiscardToSea computes it.
            // discardDoneCb carries the sea redraw and the discard reset.
            handTiles.DiscardToSea(seaPos, seaScale, discardDoneCb);
        }

        /// <summary>
        /// 手牌打吃牌
        /// </summary>
        /// <param name="pos">座位</param>
        /// <param name="tileNum1">吃的牌值1</param>
        /// <param name="tileNum2">吃的牌值2</param>
        /// <param name="tileNum3">吃的牌值3</param>
        private void HandTilesChow(UiMjTileControl.Pos pos, uint tileNum1, uint tileNum2, uint tileNum3)
        {
            UiMjHandTiles handTiles = this.GetHandTiles(pos);

            // The three values are passed in the order given; Chow then gives the same three
            // values to the open view.
            handTiles.Chow(tileNum1, tileNum2, tileNum3);
        }

        /// <summary>
        /// 手牌打碰牌
        /// </summary>
        /// <param name="pos">座位</param>
        /// <param name="tileNum">牌值</param>
        private void HandTilesPong(Pos pos, uint tileNum)
        {
            UiMjHandTiles handTiles = this.GetHandTiles(pos);

            // Pong and the three kong forms each take one value and follow the same pattern: the
            // hand view first, then the open view of the same seat.
            handTiles.Pong(tileNum);
        }

        /// <summary>
        /// 手牌打明槓牌
        /// </summary>
        /// <param name="pos">座位</param>
        /// <param name="tileNum">牌值</param>
        private void HandTilesExposedKong(Pos pos, uint tileNum)
        {
            UiMjHandTiles handTiles = this.GetHandTiles(pos);

            // Hand side of an exposed kong; OpenTilesExposedKong adds the meld afterwards.
            handTiles.ExposedKong(tileNum);
        }

        /// <summary>
        /// 手牌打暗槓牌
        /// </summary>
        /// <param name="pos">座位</param>
        /// <param name="tileNum">牌值</param>
        private void HandTilesConcealedKong(Pos pos, uint tileNum)
        {
            UiMjHandTiles handTiles = this.GetHandTiles(pos);

            // Hand side of a concealed kong; OpenTilesConcealedKong adds the meld afterwards.
            handTiles.ConcealedKong(tileNum);
        }

        /// <summary>
        /// 手牌打加槓
        /// </summary>
        /// <param name="pos">座位</param>
        /// <param name="tileNum">牌值</param>
        private void HandTilesAddKong(Pos pos, uint tileNum)
        {
            UiMjHandTiles handTiles = this.GetHandTiles(pos);

            // Hand side of an added kong; OpenTilesAddKong updates the meld afterwards.
            handTiles.AddKong(tileNum);
        }

        /// <summary>
        /// 手牌打聽牌
        /// </summary>
        /// <param name="pos">座位</param>
        /// <param name="discardNumList">會聽的打牌</param>
        private void HandTilesReadyHands(UiMjTileControl.Pos pos, List<uint> discardNumList)
        {
            UiMjHandTiles handTiles = this.GetHandTiles(pos);

            // The list is forwarded unchanged to the hand view.
            handTiles.ReadyHands(discardNumList);
        }

        /// <summary>
        /// 重置取牌的狀態
        /// </summary>
        /// <param name="pos">座位</param>
        public void ResetTakeTile(Pos pos)
        {
            // Called once a flower draw has finished flying, so the take tile returns to rest. The
            // method is public, so other callers can also clear a seat's take tile.
            UiMjHandTiles handTiles = this.GetHandTiles(pos);
            handTiles.ResetTakeTile();
        }

        /// <summary>
        /// 重置打牌的狀態
        /// </summary>
        /// <param name="pos">座位</param>
        public void ResetDiscard(Pos pos)
        {
            UiMjHandTiles handTiles = this.GetHandTiles(pos);
            // Used by Reset for every seat and by DiscardToSea's callback once the tile has
            // reached the sea.
            handTiles.ResetDiscard();
        }

        /// <summary>
        /// 由遊戲的方位，得到手牌的class
        /// </summary>
        /// <param name="pos">座位</param>
        /// <returns></returns>
        private UiMjHandTiles GetHandTiles(Pos pos)
        {
            UiMjHandTiles handTiles;

            // Maps a seat to its Inspector-assigned hand view. Only the four named seats match.
            // Any other value cast to Pos falls to default and yields null, so a caller that
            // dereferences the result throws NullReferenceException.
            switch (pos)
            {
                case UiMjTileControl.Pos.MAIN:
                    {
                        handTiles = this._mainHandTiles;
                        break;
                    }
                case UiMjTileControl.Pos.RIGHT:
                    {
                        handTiles = this._rightHandTiles;
                        break;
                    }
                case UiMjTileControl.Pos.OPPOSITE:
                    {
                        handTiles = this._oppositeHandTiles;
                        break;
                    }
                case UiMjTileControl.Pos.LEFT:
                    {
                        handTiles = this._leftHandTiles;
                        break;
                    }
                default:
                    {
                        handTiles = null;
                        break;
                    }
            }

            return handTiles;
        }

        #endregion private 手牌控制

        #region private 花牌控制

        /// <summary>
        /// 花牌重置
        /// </summary>
        /// <param name="pos">座位</param>
        public void ResetFlowerTiles(Pos pos)
        {
            // Delegates the clear to the seat's flower view.
            UiMjFlowerTiles flowerTiles = this.GetFlowerTiles(pos);
            flowerTiles.AllReset();
        }

        /// <summary>
        /// 花牌顯示
        /// </summary>
        /// <param name="pos">座位</param>
        /// <param name="numList">要顯示的牌值陣列</param>
        public void ShowFlowerTiles(Pos pos, List<uint> numList)
        {
            UiMjFlowerTiles flowerTiles = this.GetFlowerTiles(pos);
            // numList is the seat's complete flower set, not only the new flower; the draw paths
            // pass flowerist, which already includes the drawn flower.
            flowerTiles.SetTiles(numList);
        }

        /// <summary>
        /// 斷線重連的花牌狀態設定
        /// </summary>
        /// <param name="pos">座位</param>
        /// <param name="numList">牌值</param>
        public void ShowFlowerTilesAtReconnect(Pos pos, List<uint> numList)
        {
            // Forwards to the same SetTiles call as ShowFlowerTiles, with the flower list sent on
            // reconnect.
            UiMjFlowerTiles flowerTiles = this.GetFlowerTiles(pos);
            flowerTiles.SetTiles(numList);
        }

        /// <summary>
        ///  由遊戲的方位，得到花牌的class
        /// </summary>
        /// <param name="pos">座位</param>
        /// <returns></returns>
        private UiMjFlowerTiles GetFlowerTiles(Pos pos)
        {
            UiMjFlowerTiles flowerTiles = null;

            // Same mapping as GetHandTiles but over the flower views; an unnamed seat value gives
            // null.
            switch (pos)
            {
                case UiMjTileControl.Pos.MAIN:
                    {
                        flowerTiles = this._mainFlowerTiles;
                        break;
                    }
                case UiMjTileControl.Pos.RIGHT:
                    {
                        flowerTiles = this._rightFlowerTiles;
                        break;
                    }
                case UiMjTileControl.Pos.OPPOSITE:
                    {
                        flowerTiles = this._oppositeFlowerTiles;
                        break;
                    }
                case UiMjTileControl.Pos.LEFT:
                    {
                        flowerTiles = this._leftFlowerTiles;
                        break;
                    }
                default:
                    {
                        flowerTiles = null;
                        break;
                    }
            }

            return flowerTiles;
        }

        #endregion private 花牌控制

        #region private 海底牌控制

        /// <summary>
        /// 海底牌重置
        /// </summary>
        /// <param name="pos">座位</param>
        public void ResetSeaTiles(UiMjTileControl.Pos pos)
        {
            // Delegates the clear to the seat's sea view.
            UiMjSeaTiles seaTiles = this.GetSeaTiles(pos);
            seaTiles.AllReset();
        }

        /// <summary>
        ///  海底牌顯示
        /// </summary>
        /// <param name="pos">座位</param>
        /// <param name="numList">牌值陣列</param>
        /// <param name="darkList">顯示蓋牌陣列</param>
        public void ShowSeaTiles(Pos pos, List<uint> numList, List<bool> darkList)
        {
            UiMjSeaTiles seaTiles = this.GetSeaTiles(pos);
            // numList and darkList describe the whole sea and are used as parallel lists, one dark
            // flag per value.
            seaTiles.SetTiles(numList, darkList);
        }

        /// <summary>
        ///  海底牌顯示 (斷線重連使用)
        /// </summary>
        /// <param name="pos">座位</param>
        /// <param name="numList">牌值陣列</param>
        /// <param name="darkList">顯示蓋牌陣列</param>
        public void ShowSeaTilesAtReconnect(Pos pos, List<uint> numList, List<bool> darkList)
        {
            // Forwards to the same SetTiles call as ShowSeaTiles with the reconnect lists.
            UiMjSeaTiles seaTiles = this.GetSeaTiles(pos);
            seaTiles.SetTiles(numList, darkList);
        }

        /// <summary>
        /// 由遊戲的方位，得到海底牌的class
        /// </summary>
        /// <param name="pos">座位</param>
        /// <returns></returns>
        private UiMjSeaTiles GetSeaTiles(UiMjTileControl.Pos pos)
        {
            UiMjSeaTiles seaTiles = null;

            // Same mapping as GetHandTiles but over the sea views; an unnamed seat value gives
            // null.
            switch (pos)
            {
                case UiMjTileControl.Pos.MAIN:
                    {
                        seaTiles = this._mainSeaTiles;
                        break;
                    }
                case UiMjTileControl.Pos.RIGHT:
                    {
                        seaTiles = this._rightSeaTiles;
                        break;
                    }
                case UiMjTileControl.Pos.OPPOSITE:
                    {
                        seaTiles = this._oppositeSeaTiles;
                        break;
                    }
                case UiMjTileControl.Pos.LEFT:
                    {
                        seaTiles = this._leftSeaTiles;
                        break;
                    }
                default:
                    {
                        seaTiles = null;
                        break;
                    }
            }

            return seaTiles;
        }

        #endregion private 海底牌控制

        #region private 明牌控制

        /// <summary>
        /// 明牌重置
        /// </summary>
        /// <param name="pos">座位</param>
        public void ResetOpenTiles(UiMjTileControl.Pos pos)
        {
            // The open view is cleared with its Reset method, where the other views use AllReset.
            UiMjOpenTiles openTiles = this.GetOpenTiles(pos);
            openTiles.Reset();
        }

        /// <summary>
        ///  明牌顯示 (斷線重連使用)
        /// </summary>
        /// <param name="pos">座位</param>
        /// <param name="tileNums">牌值陣列</param>
        /// <param name="types">明牌類型陣列</param>
        public void ShowOpenTilesAtReconnect(Pos pos, List<uint> tileNums, List<uint> types)
        {
            // Rebuilds open melds after reconnect. Each tile goes into a normal group or a
            // concealed group with a display state, and then both groups are handed to the view in
            // one call. tileNums and types are read in parallel by index, so types needs at least
            // as many entries as tileNums.
            UiMjOpenTiles openTiles = this.GetOpenTiles(pos);

            // Each group keeps values and states in step: every Add to a value list is paired with
            // one Add to the matching state list.
            List<uint> normalNums = new List<uint>();
            List<UiMjTile.State> normalStates = new List<UiMjTile.State>();
            List<uint> concealedNums = new List<uint>();
            List<UiMjTile.State> concealedStates = new List<UiMjTile.State>();

            for (int i = 0; i < tileNums.Count; i++)
            {
                // 牌張號碼
                uint num = tileNums[i];

                uint type = types[i];

                // Type 1 is a face-up meld, type 2 is shown face down (value 0 but for the player's
                // own, whose top tile matches its row); both go to the normal group.
                if (type == 1u)
                {
                    normalNums.Add(num);
                    normalStates.Add(UiMjTile.State.SLEEP);
                }
                else if (type == 2u)
                {
                    normalNums.Add(pos == UiMjTileControl.Pos.MAIN ? num : 0);
                    normalStates.Add(UiMjTile.State.SLEEP_BACK);
                }
                else if (type == 4u)
                {
                    // Type 4 goes to the concealed group face up with its real value, for every
                    // seat.
                    concealedNums.Add(num);
                    concealedStates.Add(UiMjTile.State.SLEEP);
                }

                // 只有玩家自己看得到牌值
                else if (type == 3u)
                {
                    // Example: type 3 with value v shows v face up on MAIN, while on RIGHT the
                    // group stores 0 with SLEEP_BACK.
                    concealedNums.Add(pos == UiMjTileControl.Pos.MAIN ? num : 0);
                    concealedStates.Add(pos == UiMjTileControl.Pos.MAIN ? UiMjTile.State.SLEEP : UiMjTile.State.SLEEP_BACK);
                }

                // 沒有分類到
                else
                {
                    // Any other type is logged as an error and skipped, so neither group gets an
                    // entry, and the tiles after it keep their order.
                    DebugTracer.Error(
                        DebugTracer.KEY_ERROR,
                        "Open status is not correct.[Status:{0}]",
                        type);
                }
            }

            // Called once after the loop; an empty tileNums gives four empty lists.
            openTiles.SetTilesAtReconnect(normalNums, normalStates, concealedNums, concealedStates);
        }

        /// <summary>
        /// 明牌打吃牌
        /// </summary>
        /// <param name="pos">座位</param>
        /// <param name="tileNum1">吃的牌值1</param>
        /// <param name="tileNum2">吃的牌值2</param>
        /// <param name="tileNum3">吃的牌值3</param>
        private void OpenTilesChow(UiMjTileControl.Pos pos, uint tileNum1, uint tileNum2, uint tileNum3)
        {
            UiMjOpenTiles openTiles = this.GetOpenTiles(pos);

            // Adds the chow meld from the three values given, after the hand view has already
            // removed its tiles.
            openTiles.Chow(tileNum1, tileNum2, tileNum3);
        }

        /// <summary>
        /// 明牌打碰牌
        /// </summary>
        /// <param name="pos">座位</param>
        /// <param name="tileNum">牌值</param>
        private void OpenTilesPong(Pos pos, uint tileNum)
        {
            UiMjOpenTiles openTiles = this.GetOpenTiles(pos);

            // Adds the pong meld for the value after the hand view has updated.
            openTiles.Pong(tileNum);
        }

        /// <summary>
        /// 明牌打明槓牌
        /// </summary>
        /// <param name="pos">座位</param>
        /// <param name="tileNum">牌值</param>
        private void OpenTilesExposedKong(Pos pos, uint tileNum)
        {
            UiMjOpenTiles openTiles = this.GetOpenTiles(pos);

            // Adds the exposed kong meld after the hand view has updated.
            openTiles.ExposedKong(tileNum);
        }

        /// <summary>
        /// 明牌打暗槓牌
        /// </summary>
        /// <param name="pos">座位</param>
        /// <param name="tileNum">牌值</param>
        private void OpenTilesConcealedKong(Pos pos, uint tileNum)
        {
            UiMjOpenTiles openTiles = this.GetOpenTiles(pos);

            // Adds the concealed kong meld; how it is shown is left to the open view.
            openTiles.ConcealedKong(tileNum);
        }

        /// <summary>
        /// 明牌打加槓
        /// </summary>
        /// <param name="pos">座位</param>
        /// <param name="tileNum">牌值</param>
        private void OpenTilesAddKong(Pos pos, uint tileNum)
        {
            UiMjOpenTiles openTiles = this.GetOpenTiles(pos);

            // Updates the meld for an added kong after the hand view has updated.
            openTiles.AddKong(tileNum);
        }

        /// <summary>
        /// 由遊戲的方位，得到明牌的class
        /// </summary>
        /// <param name="pos">座位</param>
        /// <returns></returns>
        private UiMjOpenTiles GetOpenTiles(UiMjTileControl.Pos pos)
        {
            UiMjOpenTiles openTiles = null;

            // Same mapping as GetHandTiles but over the open views; an unnamed seat value gives
            // null.
            switch (pos)
            {
                case UiMjTileControl.Pos.MAIN:
                    {
                        openTiles = this._mainOpenTiles;
                        break;
                    }
                case UiMjTileControl.Pos.RIGHT:
                    {
                        openTiles = this._rightOpenTiles;
                        break;
                    }
                case UiMjTileControl.Pos.OPPOSITE:
                    {
                        openTiles = this._oppositeOpenTiles;
                        break;
                    }
                case UiMjTileControl.Pos.LEFT:
                    {
                        openTiles = this._leftOpenTiles;
                        break;
                    }
                default:
                    {
                        openTiles = null;
                        break;
                    }
            }

            return openTiles;
        }

        #endregion private 明牌控制

        #region private delegator

        #endregion private delegator
    }
}
