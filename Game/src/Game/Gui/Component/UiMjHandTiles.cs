/*
 * Drives the on-screen hand of one mahjong seat: a list of hand tile views, a separate slot for
 * the drawn tile (takeTile) and a slot that shows the tile just thrown (discardTile). The fields
 * _beginPos and _endPos mark the window of hand slots that hold live tiles. The layout methods and
 * DealTile set or grow that window, while the meld methods push _beginPos forward and hide the
 * slots before it. AllReset clears the state and, for the main player's hand, wires press and drag
 * listeners. Player input then runs through OnTilePress, OnTileDragStart and OnTileDrag to
 * MoveOutToDiscard, whose completion calls PickTile to report the chosen slot through the callback
 * given to SetTouchCb.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 麻將-手牌
/// </summary>
namespace Game.Gui.Component
{
    /// <summary>
    /// A MonoBehaviour so that it can use InvokeRepeating and CancelInvoke for the waiting
    /// animation, and its own transform to place the discard threshold.
    /// </summary>
    public class UiMjHandTiles : MonoBehaviour
    {
        /// <summary>
        /// 手牌
        /// </summary>
        public List<UiMjTile> hand;

        /// <summary>
        /// 摸牌牌
        /// </summary>
        public UiMjTile takeTile;

        /// <summary>
        /// 切牌牌
        /// </summary>
        public UiMjTile discardTile;

        /// <summary>
        /// 丟牌座標
        /// </summary>
        public Vector3 discardPosition = new Vector3(0, -200, 0);

        /// <summary>
        /// 出牌指引
        /// </summary>
        public GameObject directiveArrow;

        /// <summary>
        /// 按下最上層的牌，會增加層數
        /// </summary>
        private int _addDragDepth = 2; // magic number

        /// <summary>
        /// Gets -1 when the drawn tile was thrown, otherwise the chosen tile's offset from
        /// _beginPos (see PickTile). It is set by SetTouchCb and cleared by AllReset.
        /// </summary>
        private System.Action<int> _touchCb;
        /// <summary>
        /// 起始牌位
        /// </summary>
        private int _beginPos;
        /// <summary>
        /// 結束牌位
        /// </summary>
        private int _endPos;

        /// <summary>
        /// 是否正在等待玩家的動作，目前是出牌
        /// </summary>
        private bool _isWaitingAction;
        /// <summary>
        /// 每張牌在等待動作下的 Tween 的秒數間距
        /// </summary>
        private float _waitingActionNextTileTimeRange;

        /// <summary>
        /// The tile under the current press. It stays set after the press ends so that
        /// OnTileDragStart and MoveOutToDiscard can still use it.
        /// </summary>
        private UiMjTile _pickTile;
        /// <summary>
        /// The tile that PickTile will report. It is set on drag start or on a tap release, and
        /// cleared after reporting or when a drag snaps back.
        /// </summary>
        private UiMjTile _currentTile;

        /// <summary>
        /// 不能被丟的牌們
        /// </summary>
        private List<uint> _canNotThrowTiles;

        /// <summary>
        /// 輪到第 N 張牌跳動
        /// </summary>
        private int _jumpTilePos;
        /// <summary>
        /// 動畫播放的方向
        /// </summary>
        private bool _direction;

        /// <summary>
        /// 是否能做操作
        /// </summary>
        public bool TouchActive { get; private set; }

        /// <summary>
        /// 拖拉平面
        /// </summary>
        private Plane _mPlane;
        /// <summary>
        /// 最後位置
        /// </summary>
        private Vector3 _mLastPos;
        /// <summary>
        /// 滑鼠指標 ID
        /// </summary>
        private int _mTouchID;
        /// <summary>
        /// 是否拉動
        /// </summary>
        private bool _mDraged;
        /// <summary>
        /// 是否按著
        /// </summary>
        private bool _mPressed;

        /// <summary>
        /// 全部的牌歸位
        /// </summary>
        public void AllReset()
        {
            // Clears input, window and animation state before the tiles are rebuilt, so no press,
            // drag or jump from the previous round carries over.
            TouchActive = false;
            _touchCb = null;
            _beginPos = 0;
            _endPos = 0;
            _isWaitingAction = false;
            _waitingActionNextTileTimeRange = 0;
            _pickTile = null;
            _currentTile = null;
            _jumpTilePos = 0;
            _direction = false;
            // Stops the repeating TileJump that SetWaitingActionActive may have started.
            CancelInvoke();
            for (int i = 0; i < hand.Count; i++)
            {
                hand[i].SetState(UiMjTile.State.NONE);
                hand[i].SetTile();
                hand[i].SetTileBgColor(Color.white);

                // Only tiles of the main seat's own hand get input. NGUI's AddMissingComponent
                // reuses an existing listener, so calling AllReset again replaces the delegates
                // instead of stacking components. AddWidgetCollider gives the stand a collider so
                // that UICamera can hit it.
                if (hand[i].tilePos == UiMjTile.TilePos.MAIN && hand[i].tileType == UiMjTile.TileType.HAND)
                {
                    NGUITools.AddMissingComponent<UJUIEventListener>(hand[i].stand.gameObject).onPress = OnTilePress;
                    NGUITools.AddMissingComponent<UJUIEventListener>(hand[i].stand.gameObject).onDragStart = OnTileDragStart;
                    NGUITools.AddMissingComponent<UJUIEventListener>(hand[i].stand.gameObject).onDrag = OnTileDrag;
                    NGUITools.AddWidgetCollider(hand[i].stand.gameObject);
                }
            }
            takeTile.SetState(UiMjTile.State.NONE);
            takeTile.SetTile();

            // The drawn-tile slot gets the same listeners, so it can be thrown like any hand tile.
            if (takeTile.tilePos == UiMjTile.TilePos.MAIN && takeTile.tileType == UiMjTile.TileType.HAND)
            {
                NGUITools.AddMissingComponent<UJUIEventListener>(takeTile.stand.gameObject).onPress = OnTilePress;
                NGUITools.AddMissingComponent<UJUIEventListener>(takeTile.stand.gameObject).onDragStart = OnTileDragStart;
                NGUITools.AddMissingComponent<UJUIEventListener>(takeTile.stand.gameObject).onDrag = OnTileDrag;
                NGUITools.AddWidgetCollider(takeTile.stand.gameObject);
            }
            if (directiveArrow != null)
                directiveArrow.SetActive(false);
        }

        /// <summary>
        /// 全部的牌站立
        /// </summary>
        public void AllStand()
        {
            // Only the hand slots change state here; takeTile and discardTile keep theirs.
            for (int i = 0; i < hand.Count; i++)
            {
                hand[i].SetState(UiMjTile.State.STAND);
            }
        }

        /// <summary>
        /// 全部的牌趴下
        /// </summary>
        public void AllSleep()
        {
            for (int i = 0; i < hand.Count; i++)
            {
                hand[i].SetState(UiMjTile.State.SLEEP);
            }
        }

        /// <summary>
        /// 全部的牌趴下然後轉身
        /// </summary>
        public void AllSleepBack()
        {
            for (int i = 0; i < hand.Count; i++)
            {
                hand[i].SetState(UiMjTile.State.SLEEP_BACK);
            }
        }

        /// <summary>
        /// 隱藏全部牌
        /// </summary>
        public void AllHide()
        {
            // Hides the hand and the drawn tile; discardTile is left as it is.
            for (int i = 0; i < hand.Count; i++)
            {
                hand[i].SetState(UiMjTile.State.NONE);
            }
            takeTile.SetState(UiMjTile.State.NONE);
        }

        /// <summary>
        /// 開啟等待玩家的動作
        /// </summary>
        /// <param name="active"></param>
        /// <param name="timeRange"></param>
        public void SetWaitingActionActive(bool active, float timeRange = 0.4f)
        {
            // With _endPos at 0 no tiles are laid out yet, so there is nothing to animate.
            if (_endPos == 0) return; // magic number

            // Repeating the current value does nothing, which keeps InvokeRepeating from being
            // started twice.
            if (_isWaitingAction == active) return;

            _isWaitingAction = active;

            if (_isWaitingAction)
            {
                _waitingActionNextTileTimeRange = timeRange;
                // The wave starts at the leftmost live slot and moves right.
                _jumpTilePos = _beginPos;
                _direction = true;
                // The first jump fires at once, then one tile every timeRange seconds; with the
                // default of 0.4 a tile jumps 0.4 s after the one before it.
                InvokeRepeating("TileJump", 0, _waitingActionNextTileTimeRange);
            }
            else
            {
                CancelInvoke();
            }
        }

        /// <summary>
        /// 指定依序牌位跳動
        /// </summary>
        private void TileJump()
        {
            // The index bounces inside [_beginPos, _endPos). With _beginPos 3 and _endPos 6 the
            // jump order is 3, 4, 5, 4, 3, 4, 5, and so on. The direction flips when the next step
            // would leave the window.
            var tile = hand[_jumpTilePos];
            tile.PlayJump(tile.GetOriginalLocalPosByStatus(tile.CurrentState),
                tile.GetOriginalLocalPosByStatus(tile.CurrentState) + new Vector3(0, 50, 0), // magic number
                1, 1);
            if (_direction)
            {
                if (_jumpTilePos + 1 >= _endPos)
                {
                    _direction = false;
                    _jumpTilePos--;
                }
                else
                {
                    _jumpTilePos++;
                }
            }
            else
            {
                if (_jumpTilePos - 1 < _beginPos)
                {
                    _direction = true;
                    _jumpTilePos++;
                }
                else
                {
                    _jumpTilePos--;
                }
            }
        }

        /// <summary>
        /// 將補花的牌移除
        /// </summary>
        /// <param name="handFlowerTileIndex">補花牌位索引</param>
        /// <param name="flowerPos">移除的目的地</param>
        /// <param name="flowerScale">移除的目的大小</param>
        /// <param name="removeDone">移除的動畫結束後</param>
        public void RemoveFlowerTile(int handFlowerTileIndex, Vector3 flowerPos, Vector3 flowerScale, System.Action removeDone)
        {
            // An index past the hand logs a warning and returns without calling removeDone.
            if (handFlowerTileIndex >= hand.Count)
            {
                TitanUtil.Log.Warn("pos:{0} is out of hand amount.", handFlowerTileIndex);
                return;
            }
            var tileObj = hand[handFlowerTileIndex];
            // The tile flies from its rest position for its current state to flowerPos, scaling
            // toward flowerScale.
            tileObj.PlayMoveOut(tileObj.GetOriginalLocalPosByStatus(tileObj.CurrentState),
                flowerPos,
                1, 0,
                tileObj.GetOriginalLocalScaleByStatus(tileObj.CurrentState), flowerScale, () =>
                {
                    // removeDone runs first. The stand is then put back at its standing rest
                    // position and scale, ready for FillFlowerTile to reuse the slot.
                    if (removeDone != null) removeDone();
                    tileObj.stand.transform.localPosition = tileObj.GetOriginalLocalPosByStatus(UiMjTile.State.STAND);
                    tileObj.stand.transform.localScale = tileObj.GetOriginalLocalScaleByStatus(UiMjTile.State.STAND);
                });
        }

        /// <summary>
        /// 將補風牌填補進去
        /// </summary>
        /// <param name="handFlowerTileIndex">補花牌位索引</param>
        /// <param name="tileNum">拿到的風牌編號</param>
        /// <param name="fillDone">填補的動畫結束後</param>
        public void FillFlowerTile(int handFlowerTileIndex, uint tileNum, System.Action fillDone)
        {
            if (handFlowerTileIndex >= hand.Count)
            {
                TitanUtil.Log.Warn("pos:{0} is out of hand amount.", handFlowerTileIndex);
                return;
            }
            var tileObj = hand[handFlowerTileIndex];
            // The state is set to STAND before the rest position is read, so the drop-in ends at
            // the standing spot, starting 100 units above it.
            tileObj.SetState(UiMjTile.State.STAND);
            tileObj.SetTile(tileNum);
            tileObj.SetTileBgColor(Color.white);
            tileObj.PlayMoveIn(
                tileObj.GetOriginalLocalPosByStatus(tileObj.CurrentState) + new Vector3(0, 100, 0), //magic number
                tileObj.GetOriginalLocalPosByStatus(tileObj.CurrentState),
                0, 1, () =>
                    {
                        if (fillDone != null) fillDone();
                    }, 0);
        }

        /// <summary>
        /// 發牌
        /// </summary>
        /// <param name="tileNum"></param>
        public void DealTile(uint tileNum)
        {
            // Fills the slot at _endPos and grows the window by one. Dealing from an empty hand
            // fills slots 0, 1, 2 and so on. _endPos is clamped to hand.Count, and _beginPos is
            // untouched.
            var tileObj = hand[_endPos];
            tileObj.SetState(UiMjTile.State.STAND);
            tileObj.SetTile(tileNum);
            tileObj.PlayMoveIn(
                tileObj.GetOriginalLocalPosByStatus(tileObj.CurrentState) + new Vector3(0, 100, 0), //magic number
                tileObj.GetOriginalLocalPosByStatus(tileObj.CurrentState),
                0, 1);
            _endPos++;
            if (_endPos > hand.Count)
            {
                _endPos = hand.Count;
            }
        }

        /// <summary>
        /// 丟出一張牌
        /// </summary>
        /// <param name="tileNum"></param>
        public void Discard(uint tileNum)
        {
            // The drawn-tile slot is emptied on every discard, whichever tile was thrown, and the
            // thrown number is shown in discardTile.
            ResetTakeTile();
            discardTile.SetState(UiMjTile.State.STAND);
            discardTile.SetTile(tileNum);
        }

        /// <summary>
        /// 丟出的牌移到海底
        /// </summary>
        public void DiscardToSea(Vector3 seaPos, Vector3 seaScale, System.Action discardDoneCb)
        {
            // Only animates the discard slot toward the sea; ResetDiscard is what clears its
            // number, colour, position and scale.
            var tileObj = discardTile;
            tileObj.PlayMoveOut(tileObj.GetOriginalLocalPosByStatus(tileObj.CurrentState),
                seaPos, 1, 0, tileObj.GetOriginalLocalScaleByStatus(tileObj.CurrentState), seaScale,
                discardDoneCb);
        }

        /// <summary>
        /// 吃
        /// </summary>
        /// <param name="tileNum1">第一張牌編號</param>
        /// <param name="tileNum2">第二張牌編號</param>
        /// <param name="tileNum3">第三張牌編號</param>
        public void Chow(uint tileNum1, uint tileNum2, uint tileNum3)
        {
            // A meld takes three slots from the left edge of the window, and every slot before the
            // new _beginPos is hidden. The call is ignored if it would leave no live slot: with
            // _beginPos 12 and _endPos 15, 12 + 3 >= 15, so nothing changes.
            int turnCount = 3;
            if (_beginPos + turnCount >= _endPos) return;
            _beginPos += turnCount;
            for (int i = 0; i < _beginPos; i++)
            {
                hand[i].SetState(UiMjTile.State.NONE);
            }
        }

        /// <summary>
        /// 碰
        /// </summary>
        /// <param name="tileNum"></param>
        public void Pong(uint tileNum)
        {
            int turnCount = 3;
            if (_beginPos + turnCount >= _endPos) return;
            _beginPos += turnCount;
            for (int i = 0; i < _beginPos; i++)
            {
                hand[i].SetState(UiMjTile.State.NONE);
            }
        }

        /// <summary>
        /// 明槓
        /// </summary>
        /// <param name="tileNum"></param>
        public void ExposedKong(uint tileNum)
        {
            // Same window shift as Chow: three slots are consumed and hidden.
            int turnCount = 3;
            if (_beginPos + turnCount >= _endPos) return;
            _beginPos += turnCount;
            for (int i = 0; i < _beginPos; i++)
            {
                hand[i].SetState(UiMjTile.State.NONE);
            }
        }

        /// <summary>
        /// 暗槓
        /// </summary>
        /// <param name="tileNum"></param>
        public void ConcealedKong(uint tileNum)
        {
            // Same window shift as Chow: three slots are consumed and hidden.
            int turnCount = 3;
            if (_beginPos + turnCount >= _endPos) return;
            _beginPos += turnCount;
            for (int i = 0; i < _beginPos; i++)
            {
                hand[i].SetState(UiMjTile.State.NONE);
            }
        }

        /// <summary>
        /// 加槓
        /// </summary>
        /// <param name="tileNum">第四張牌編號</param>
        public void AddKong(uint tileNum)
        {
            // With a shift of 0, _beginPos stays put; only the slots already before it are hidden
            // again, and the call does nothing when the window is empty.
            int turnCount = 0;
            if (_beginPos + turnCount >= _endPos) return;
            _beginPos += turnCount;
            for (int i = 0; i < _beginPos; i++)
            {
                hand[i].SetState(UiMjTile.State.NONE);
            }
        }

        /// <summary>
        /// 上聽狀態
        /// </summary>
        public void ReadyHands(List<uint> discardNumList)
        {
            // A new list is built on each call. Every live tile whose number is not in
            // discardNumList is greyed and recorded, and IsTileCanPick then refuses it on press.
            // With discardNumList {5} and a hand of 3, 5 and 7, the tiles 3 and 7 are blocked.
            _canNotThrowTiles = new List<uint>();
            uint tileNum;
            for (int i = _beginPos; i < _endPos; i++)
            {
                tileNum = hand[i].CurrentTileNum;
                if (discardNumList.Contains(tileNum))
                    continue;

                hand[i].SetTileBgColor(Color.gray);
                _canNotThrowTiles.Add(tileNum);
            }

            // The drawn tile is checked the same way as the hand tiles.
            tileNum = takeTile.CurrentTileNum;
            if (!discardNumList.Contains(tileNum))
            {
                takeTile.SetTileBgColor(Color.gray);
                _canNotThrowTiles.Add(tileNum);
            }
        }

        /// <summary>
        /// Clears the drawn slot and restores its standing position and scale, since move-out
        /// animations leave it displaced.
        /// </summary>
        public void ResetTakeTile()
        {
            takeTile.SetState(UiMjTile.State.NONE);
            takeTile.SetTile();
            takeTile.SetTileBgColor(Color.white);
            takeTile.stand.transform.localPosition = takeTile.GetOriginalLocalPosByStatus(UiMjTile.State.STAND);
            takeTile.stand.transform.localScale = takeTile.GetOriginalLocalScaleByStatus(UiMjTile.State.STAND);
        }

        /// <summary>
        /// 摸牌
        /// </summary>
        /// <param name="tileNum"></param>
        public void TakeTile(uint tileNum, System.Action takeTileDone)
        {
            // Drops the drawn tile in from 100 units above its standing spot; takeTileDone goes
            // straight to PlayMoveIn.
            takeTile.SetState(UiMjTile.State.STAND);
            takeTile.SetTile(tileNum);
            takeTile.PlayMoveIn(
                takeTile.GetOriginalLocalPosByStatus(takeTile.CurrentState) + new Vector3(0, 100, 0), // magic number
                takeTile.GetOriginalLocalPosByStatus(takeTile.CurrentState),
                0, 1, takeTileDone);
        }

        /// <summary>
        /// 摸牌移除到其它座標
        /// </summary>
        /// <param name="flowerPos">補花牌的座標</param>
        /// <param name="flowerScale">補花牌的大小</param>
        /// <param name="takeFlowerDone">補花牌需要的行為</param>
        public void TakeTileToFlower(Vector3 flowerPos, Vector3 flowerScale, System.Action takeFlowerDone)
        {
            // Unlike RemoveFlowerTile, the takeTile transform is not restored afterwards;
            // ResetTakeTile does that.
            takeTile.PlayMoveOut(takeTile.GetOriginalLocalPosByStatus(takeTile.CurrentState), flowerPos,
                1, 0,
                takeTile.GetOriginalLocalScaleByStatus(takeTile.CurrentState), flowerScale, () =>
                {
                    if (takeFlowerDone != null) takeFlowerDone();
                });
        }

        /// <summary>
        /// 移除剛剛丟出去的牌
        /// </summary>
        public void ResetDiscard()
        {
            // Restores the discard slot after DiscardToSea has moved and scaled it away.
            discardTile.SetState(UiMjTile.State.NONE);
            discardTile.SetTile();
            discardTile.SetTileBgColor(Color.white);
            discardTile.stand.transform.localPosition = discardTile.GetOriginalLocalPosByStatus(UiMjTile.State.STAND);
            discardTile.stand.transform.localScale = discardTile.GetOriginalLocalScaleByStatus(UiMjTile.State.STAND);
        }

        /// <summary>
        /// 設定牌牌的編號
        /// </summary>
        /// <param name="numList">牌牌編號序列</param>
        /// <param name="isShowChowOrPongDiscard">如果有吃碰過，要顯示被丟棄的牌的背面</param>
        /// <param name="canNotThrowTiles">不可丟棄的牌們</param>
        public void SetStandTiles(List<uint> numList, bool isShowChowOrPongDiscard = false, List<uint> canNotThrowTiles = null)
        {
            // An empty list leaves the hand untouched. The window is right-aligned: _endPos is
            // hand.Count and _beginPos is hand.Count minus the number of tiles, floored at 0.
            if (numList.Count == 0) return;
            uint tileNum = 0;
            int count = 0;

            _endPos = hand.Count;
            _beginPos = _endPos - numList.Count < 0 ? 0 : _endPos - numList.Count;
            // The flag shortens the window by one, which makes needSetTakeTile true so the last
            // number goes to takeTile. With 16 slots and 14 numbers, the flag gives _beginPos 3,
            // numbers 0–12 in slots 3–15 and number 13 in takeTile. Without the flag, _beginPos is
            // 2 and all 14 numbers fit.
            if (isShowChowOrPongDiscard)
                _beginPos++;

            // This is also true when the list is longer than the hand. With 17 numbers and 16
            // slots, _beginPos is 0 and the 17th number goes to takeTile.
            bool needSetTakeTile = numList.Count > _endPos - _beginPos;

            //先檢查endpos-startpos後還有沒有剩餘的位置
            //有的話就設定對應編號，沒有則從numlist尾端拿，設定到takeTile

            for (int i = _beginPos; i < _endPos; i++)
            {
                // Stops with a warning if the numbers run out before the window is full.
                if (count >= numList.Count)
                {
                    TitanUtil.Log.Warn("HandObj:{0}, numListCount:{1}, UI_EndPos:{2}, UI_BeginPos:{3}, needSetTakeTile:{4}",
                        this.gameObject.name, numList.Count, _endPos, _beginPos, needSetTakeTile);
                    TitanUtil.Log.Warn("count:{0}, numList:{1}", count, numList.Count);
                    break;
                }
                tileNum = numList[count];
                hand[i].SetState(UiMjTile.State.STAND);
                hand[i].SetTile(tileNum);
                // Blocked numbers are greyed at layout time. Each stand is also moved back to its
                // standing rest position and scale, undoing any leftover animation offset.
                hand[i].SetTileBgColor(canNotThrowTiles != null && canNotThrowTiles.Contains(tileNum)? Color.gray: Color.white);
                hand[i].stand.transform.localPosition = hand[i].GetOriginalLocalPosByStatus(UiMjTile.State.STAND);
                hand[i].stand.transform.localScale = hand[i].GetOriginalLocalScaleByStatus(UiMjTile.State.STAND);
                count++;
            }
            if (needSetTakeTile) 
            {
                // The drawn slot always takes the last number of the list.
                tileNum = numList[numList.Count - 1];
                takeTile.SetTile(tileNum);
                takeTile.SetTileBgColor(canNotThrowTiles != null && canNotThrowTiles.Contains(tileNum) ? Color.gray : Color.white);
                takeTile.SetState(UiMjTile.State.STAND);
            }
            // Keeps a reference to the caller's list, not a copy; null means every tile may be
            // thrown.
            _canNotThrowTiles = canNotThrowTiles;
        }

        /// <summary>
        /// 設定重連牌牌的編號
        /// </summary>
        /// <param name="numList">牌牌編號序列</param>
        /// <param name="isDiscardAfterAction">重連時是否還處於操作時序</param>
        public void SetStandTilesAtReconnect(List<uint> numList, bool isDiscardAfterAction)
        {
            // Uses the same window rules as SetStandTiles. It also hides and empties the slots
            // before _beginPos, but it does not touch colours, transforms or _canNotThrowTiles.
            if (numList.Count == 0) return;

            _endPos = hand.Count;
            _beginPos = _endPos - numList.Count < 0 ? 0 : _endPos - numList.Count;
            if (isDiscardAfterAction)
                _beginPos++;

            bool needSetTakeTile = numList.Count > _endPos - _beginPos;
            uint tileNum = 0;

            var count = 0;
            for (int i = 0; i < _endPos; i++)
            {
                if (i < _beginPos)
                {
                    hand[i].SetState(UiMjTile.State.NONE);
                    hand[i].SetTile();
                }
                else
                {
                    if (count >= numList.Count)
                    {
                        TitanUtil.Log.Warn("HandObj:{0}, numListCount:{1}, UI_EndPos:{2}, UI_BeginPos:{3}, needSetTakeTile:{4}, isDiscardAfterAction:{5}",
                        this.gameObject.name, numList.Count, _endPos, _beginPos, needSetTakeTile, isDiscardAfterAction);
                        TitanUtil.Log.Warn("count:{0}, numList:{1}", count, numList.Count);
                        break;
                    }
                    tileNum = numList[count];
                    hand[i].SetState(UiMjTile.State.STAND);
                    hand[i].SetTile(tileNum);
                    count++;
                }

            }
            if (needSetTakeTile)
            {
                tileNum = numList[numList.Count - 1];
                takeTile.SetTile(tileNum);
                takeTile.SetState(UiMjTile.State.STAND);
            }
        }

        /// <summary>
        /// Lays the tiles face-up from the current _beginPos, which is not recomputed, so melded
        /// slots stay hidden. Numbers beyond the window are ignored. A winTile of 0 leaves the
        /// drawn slot unchanged.
        /// </summary>
        public void SetStandTilesAtWin(List<uint> numList, uint winTile = 0)
        {
            if (numList.Count != 0)
            {
                uint tileNum = 0;
                int count = 0;

                _endPos = hand.Count;
                for (int i = _beginPos; i < _endPos; i++)
                {
                    if (count >= numList.Count)
                    {
                        TitanUtil.Log.Debug("numListCount:{0}, UI_EndPos:{1}, UI_BeginPos:{2}",
                            numList.Count, _endPos, _beginPos);
                        TitanUtil.Log.Debug("count:{0}, numList:{1}", count, numList.Count);
                        break;
                    }
                    tileNum = numList[count];
                    hand[i].SetState(UiMjTile.State.SLEEP);
                    hand[i].SetTile(tileNum);
                    count++;
                }
            }
            if (winTile != 0)
            {
                takeTile.SetState(UiMjTile.State.SLEEP);
                takeTile.SetTile(winTile);
            }
        }

        /// <summary>
        /// 選擇牌的操作
        /// </summary>
        /// <param name="tile"></param>
        private void ChooseTileAction(UiMjTile tile)
        {
            // Raises the tile 60 units above its rest position; does nothing while input is off.
            if (tile == null) return;
            if (!TouchActive) return;
            tile.PlayMoveIn(tile.GetOriginalLocalPosByStatus(tile.CurrentState),
                tile.GetOriginalLocalPosByStatus(tile.CurrentState) + new Vector3(0, 60, 0), // magic number
                1, 1);
        }

        /// <summary>
        /// 取消選擇牌的操作
        /// </summary>
        /// <param name="tile"></param>
        private void UnChooseTileAction(UiMjTile tile)
        {
            // Lowers a tile raised by ChooseTileAction. A null tile is allowed, which OnTilePress
            // relies on when no tile was chosen before.
            if (tile == null) return;
            if (!TouchActive) return;
            tile.PlayMoveIn(tile.GetOriginalLocalPosByStatus(tile.CurrentState) + new Vector3(0, 60, 0), // magic number
                tile.GetOriginalLocalPosByStatus(tile.CurrentState),
                1, 1);
        }

        /// <summary>
        /// 由手牌位置移動到丟牌
        /// </summary>
        /// <param name="tile"></param>
        private void MoveOutToDiscard(UiMjTile tile, System.Action MoveDoneCb = null)
        {
            // The tile starts from its current stand position, so a dragged tile flies from where
            // it was released. The target is discardTile's standing world position, turned into
            // this tile's local space.
            if (tile == null) return;
            tile.PlayMoveOut(tile.stand.transform.localPosition,
                tile.transform.InverseTransformPoint(discardTile.GetOriginalPosByStatus(UiMjTile.State.STAND)),
                1, 0, tile.stand.transform.localScale, discardTile.GetOriginalLocalScaleByStatus(UiMjTile.State.STAND),
                () =>
                {
                    // Once the flight ends, the stand goes back to its rest position and scale, so
                    // the slot looks unmoved before MoveDoneCb (PickTile) runs.
                    tile.stand.transform.localPosition = tile.GetOriginalLocalPosByStatus(tile.CurrentState);
                    tile.stand.transform.localScale = tile.GetOriginalLocalScaleByStatus(tile.CurrentState);
                    if (MoveDoneCb != null) MoveDoneCb();
                });
        }

        /// <summary>
        /// 手牌的可操作性
        /// </summary>
        /// <param name="active"></param>
        public void SetTouchActive(bool active)
        {
            // Any real change drops the current selection. Turning input off also clears press and
            // drag tracking, so a release that arrives later falls through the _mPressed check.
            if (active == TouchActive) return;
            _pickTile = null;
            _currentTile = null;
            TouchActive = active;
            if (!TouchActive)
            {
                _mTouchID = 0;
                _mDraged = false;
                _mPressed = false;
            }
        }

        public void SetTouchCb(System.Action<int> touchCb)
        {
            _touchCb = touchCb;
        }

        private bool IsTileCanPick(uint tileNum)
        {
            // With no blocked list, every tile can be thrown.
            if (_canNotThrowTiles != null && _canNotThrowTiles.Contains(tileNum))
                return false;

            return true;
        }

        private void OnTilePress(GameObject obj, bool pressed)
        {
            if (!TouchActive) return;
            // NGUI gives touch IDs -2 and -3 to the right and middle mouse buttons, so only left
            // clicks and touches select tiles.
            if (UICamera.currentTouchID == -2 || UICamera.currentTouchID == -3) return;

            // A time scale that is near zero but not zero blocks input; a scale of exactly 0 does
            // not.
            float virtualTimeScale = Time.timeScale;
            if (virtualTimeScale < 0.01f && virtualTimeScale != 0f)
                return;

            if (pressed)
            {
                // While one touch is held, presses from other touches are ignored.
                if (!_mPressed)
                {
                    // The listener sits on the stand child, so the UiMjTile is on its parent.
                    _pickTile = obj.transform.parent.GetComponent<UiMjTile>();
                    // A blocked tile returns before _mPressed is set, so its release and drag are
                    // ignored.
                    if (!IsTileCanPick(_pickTile.CurrentTileNum))
                        return;

                    // Resets both sprite depths to the state's defaults, undoing any boost left
                    // from an earlier drag.
                    var sd = _pickTile.GetOriginalTileSpriteDepthByStatus(_pickTile.CurrentState);
                    _pickTile.SetTileSpriteDepth(sd);

                    var bd = _pickTile.GetOriginalTileBgSpriteDepthByStatus(_pickTile.CurrentState);
                    _pickTile.SetTileBgSpriteDepth(bd);

                    if (_currentTile != _pickTile)
                        UnChooseTileAction(_currentTile);
                    _mTouchID = UICamera.currentTouchID;
                    _mPressed = true;
                    _mDraged = false;

                    // The drag plane faces the camera through the press point; OnTileDrag raycasts
                    // against it.
                    _mPlane.SetNormalAndPosition(
                        UICamera.currentCamera.transform.rotation * Vector3.back,
                        UICamera.lastWorldPosition);
                }
            }
            else if (_mPressed && _mTouchID == UICamera.currentTouchID)
            {
                // A release by the same touch finishes the gesture. A drag counts as a throw only
                // when the stand ends above the discard threshold, which is discardPosition from
                // this object mapped into the picked tile's space; otherwise it snaps back. A tap
                // with no drag throws at once.
                if (_mDraged)
                {
                    var disPos = transform.TransformPoint(transform.position + discardPosition);
                    disPos = _pickTile.transform.InverseTransformPoint(disPos);
                    if (obj.transform.localPosition.y > disPos.y)
                    {
                        // TouchActive is changed directly, not through SetTouchActive, so
                        // _pickTile and _currentTile survive until PickTile runs on completion,
                        // and further presses are blocked.
                        TouchActive = false;
                        MoveOutToDiscard(_pickTile, PickTile);
                    }
                    else
                    {
                        _pickTile.stand.transform.localPosition = _pickTile.GetOriginalLocalPosByStatus(_pickTile.CurrentState);
                        _currentTile = null;
                    }

                    // The drag depth boost from OnTileDragStart is removed whichever way the drag
                    // ended.
                    var sd = _pickTile.GetOriginalTileSpriteDepthByStatus(_pickTile.CurrentState);
                    _pickTile.SetTileSpriteDepth(sd);

                    var bd = _pickTile.GetOriginalTileBgSpriteDepthByStatus(_pickTile.CurrentState);
                    _pickTile.SetTileBgSpriteDepth(bd);
                }
                else
                {
                    TouchActive = false;
                    MoveOutToDiscard(_pickTile, PickTile);
                    // PickTile runs from MoveOutToDiscard's completion callback and reads
                    // _currentTile, which is assigned here, right after the call.
                    _currentTile = _pickTile;
                }

                _mPressed = false;
            }
        }

        private void OnTileDragStart(GameObject obj)
        {
            // A drag needs a pickable tile already recorded by OnTilePress.
            if (!TouchActive) return;
            if (_pickTile == null || !IsTileCanPick(_pickTile.CurrentTileNum))
                return;

            _currentTile = obj.transform.parent.GetComponent<UiMjTile>();

            var sd = _pickTile.GetOriginalTileSpriteDepthByStatus(_pickTile.CurrentState);
            // Adding _addDragDepth to both sprites draws the dragged tile over its neighbours.
            _pickTile.SetTileSpriteDepth(sd + _addDragDepth);

            var bd = _pickTile.GetOriginalTileBgSpriteDepthByStatus(_pickTile.CurrentState);
            _pickTile.SetTileBgSpriteDepth(bd + _addDragDepth);

            // Lifts the tile 50 units so it clears the row as the drag begins.
            _pickTile.stand.transform.localPosition = _pickTile.stand.transform.localPosition + new Vector3(0, 50, 0); //magic number
        }

        private void OnTileDrag(GameObject obj, Vector2 delta)
        {
            if (!TouchActive) return;
            if (_pickTile == null || !IsTileCanPick(_pickTile.CurrentTileNum))
                return;

            if (_mPressed && _mTouchID == UICamera.currentTouchID)
            {
                // Lets NGUI decide from the amount of movement whether a click still fires at the
                // end of the gesture.
                UICamera.currentTouch.clickNotification = UICamera.ClickNotification.BasedOnDelta;
                var ray = UICamera.currentCamera.ScreenPointToRay((Vector3)UICamera.currentTouch.pos);
                float dist = 0f;

                if (_mPlane.Raycast(ray, out dist))
                {
                    Vector3 currentPos = ray.GetPoint(dist);
                    Vector3 offset = currentPos - _mLastPos;
                    _mLastPos = currentPos;

                    // The first drag event only sets the baseline, since _mLastPos still holds an
                    // older point; the offset is zeroed so the tile does not jump.
                    if (!_mDraged)
                    {
                        _mDraged = true;
                        offset = Vector3.zero;
                    }

                    if (offset.x != 0f || offset.y != 0f)
                    {
                        // Removes the offset's z in the tile's local space, so the tile slides
                        // only within its own plane.
                        offset = obj.transform.InverseTransformDirection(offset);
                        offset.Scale(new Vector3(1f, 1f, 0f));
                        offset = obj.transform.TransformDirection(offset);
                    }
                    obj.transform.position += offset;
                }
            }
        }

        /// <summary>
        /// Reports -1 for the drawn tile, otherwise the offset from _beginPos. With _beginPos 3, a
        /// tile in hand[5] reports 2. If _currentTile matches nothing (for example null), no
        /// callback fires.
        /// </summary>
        private void PickTile()
        {
            int pos = 0;
            if (_currentTile == takeTile)
            {
                pos = -1; // magic number
                if (_touchCb != null)
                    _touchCb(pos);
            }
            else
            {
                for (int i = _beginPos; i < _endPos; i++)
                {
                    if (_currentTile == hand[i])
                    {
                        if (_touchCb != null)
                            _touchCb(pos);
                        break;
                    }
                    pos++;
                }
            }
            _currentTile = null;
        }

        /// <summary>
        /// 設定方向指引
        /// </summary>
        /// <param name="tileNum"></param>
        public void SetDiscardDirective(int tileNum)
        {
            // Without an arrow object there is nothing to show.
            if (directiveArrow == null) return;

            if (tileNum < 0)
            {
                directiveArrow.SetActive(false);
            }

            // tileNum is an int compared with uint numbers, so a negative value matches no tile
            // and ends in the hidden branch below.
            Transform tileTrans = null;
            for (int i = _beginPos; i < _endPos; i++)
            {
                if (hand[i].CurrentTileNum == tileNum)
                {
                    tileTrans = hand[i].gameObject.transform;
                    break;
                }
            }

            // The drawn tile is checked after the hand, so a match there overrides a hand match.
            if (takeTile.CurrentTileNum == tileNum)
            {
                tileTrans = takeTile.gameObject.transform;
            }

            if (tileTrans == null)
            {
                directiveArrow.SetActive(false);
                return;
            }

            // The arrow follows the tile's local x at a fixed height.
            Vector3 newPos = new Vector3(tileTrans.localPosition.x, -162, 0); // magic number
            directiveArrow.SetActive(true);
            directiveArrow.transform.localPosition = newPos;
        }

    }
}
