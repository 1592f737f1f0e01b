/*
 * Lays out one player's melds in two slot lists. open holds three slots per meld, and openKong4
 * holds one fourth-tile slot per meld, so meld n uses open[3n..3n+2] and openKong4[n]. Chow, Pong,
 * ExposedKong and ConcealedKong each fill the next free meld and advance both cursors, and AddKong
 * finds an earlier pong by tile value instead. SetTilesAtReconnect rebuilds both lists and cursors
 * from full server lists, and Reset clears everything back to meld 0.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TitanUtil;

namespace Game
{
    namespace Gui
    {
        namespace Component
        {
            public class UiMjOpenTiles : MonoBehaviour
            {
                public List<UiMjTile> open;
                public List<UiMjTile> openKong4;

                //下一张牌显示的启始位置
                private int _openBeginPos = 0;
                /// <summary>
                /// Index of the next meld's slot in openKong4. It advances by one for each meld, so
                /// it stays equal to _openBeginPos / 3.
                /// </summary>
                private int _openKong4BeginPos = 0;

                public void Reset()
                {
                    _openBeginPos = 0;
                    _openKong4BeginPos = 0;
                    for (int i = 0; i < open.Count; i++)
                    {
                        open[i].SetState(UiMjTile.State.NONE);
                        open[i].SetTile(0);
                    }
                    for (int i = 0; i < openKong4.Count; i++)
                    {
                        openKong4[i].SetState(UiMjTile.State.NONE);
                        openKong4[i].SetTile(0);
                    }
                }

                /// <summary>
                /// 重练后设置牌
                /// </summary>
                public void SetTilesAtReconnect(List<uint> openNums, List<UiMjTile.State> openStates, List<uint> openKong4Nums, List<UiMjTile.State> openKong4States)
                {
                    // The first pass copies openNums and openStates by index into open and blanks
                    // the remaining slots. openStates must be at least as long as openNums.
                    uint num = 0;
                    UiMjTile.State state = UiMjTile.State.NONE;
                    // The cursor is set from the data count, so openNums is expected to come in
                    // whole melds of three.
                    _openBeginPos = openNums.Count;
                    for (int i = 0; i < open.Count; i++)
                    {
                        if (i >= openNums.Count)
                        {
                            open[i].SetState(UiMjTile.State.NONE);
                            open[i].SetTile(0);
                            continue;
                        }

                        num = openNums[i];
                        state = openStates[i];

                        open[i].SetState(state);
                        open[i].SetTile(num);
                    }

                    _openKong4BeginPos = 0;
                    uint num1 = 0;
                    UiMjTile.State state1 = UiMjTile.State.NONE;
                    int index = 0;
                    // The second pass walks each meld's first tile and pairs it with the next
                    // unused kong entry. Kong entries are consumed in meld order, and only when
                    // the tile values match.
                    for (int i = 0; i < open.Count; i += 3)
                    {
                        num = i < openNums.Count ? openNums[i] : 0;
                        state = i < openStates.Count ? openStates[i] : UiMjTile.State.NONE;
                        num1 = index < openKong4Nums.Count ? openKong4Nums[index] : 0;
                        state1 = index < openKong4States.Count ? openKong4States[index] : UiMjTile.State.NONE;

                        // If both sides are empty the slot is blanked without advancing the
                        // cursor. Every later empty meld therefore blanks this same slot.
                        if (num == 0 && num1 == 0 &&
                            state == UiMjTile.State.NONE && state1 == UiMjTile.State.NONE)
                        {
                            openKong4[_openKong4BeginPos].SetTile(0);
                            openKong4[_openKong4BeginPos].SetState(UiMjTile.State.NONE);
                        }
                        else
                        {
                            // Example: openNums [5,5,5,7,8,9] and openKong4Nums [5]. Meld 0
                            // matches 5, so openKong4[0]=5 and index becomes 1. Meld 1 has 7
                            // against 0, so openKong4[1] is blanked and the cursor moves to 2.
                            if (num == num1)
                            {
                                openKong4[_openKong4BeginPos].SetTile(num1);
                                openKong4[_openKong4BeginPos].SetState(state1);
                                index++;
                            }
                            else
                            {
                                openKong4[_openKong4BeginPos].SetTile(0);
                                openKong4[_openKong4BeginPos].SetState(UiMjTile.State.NONE);
                            }
                            _openKong4BeginPos++;
                        }
                    }
                }

                /// <summary>
                /// Chow吃
                /// 1、明吃：light back
                /// </summary>
                public void Chow(uint tileNum1, uint tileNum2, uint tileNum3)
                {
                    int openDisplayNum = 3;//显示3张牌
                    int openKong4DisplayNum = 1;//显示一个位置
                    // A full meld row drops the call and leaves both cursors unchanged. The two
                    // cursors therefore move together or not at all.
                    if (_openBeginPos + openDisplayNum > open.Count)
                    {
                        return;
                    }

                    uint num = 0;
                    int index = 0;
                    // The three tiles are placed in argument order, all face up (SLEEP).
                    for (int i = this._openBeginPos; i < (this._openBeginPos + openDisplayNum); i++)
                    {
                        //吃 都为明牌
                        open[i].SetState(UiMjTile.State.SLEEP);
                        if (index == 0)
                        {
                            num = tileNum1;
                        }
                        else if (index == 1)
                        {
                            num = tileNum2;
                        }
                        else if (index == 2)
                        {
                            num = tileNum3;
                        }
                        open[i].SetTile(num);
                        index++;
                    }
                    _openBeginPos = _openBeginPos + openDisplayNum;
                    // The meld's fourth slot is not set here; advancing past it keeps the next
                    // meld aligned with its own kong slot.
                    _openKong4BeginPos += openKong4DisplayNum;
                }

                /// <summary>
                /// Pong碰
                /// 1、明碰：light back
                /// </summary>
                public void Pong(uint tileNum)
                {
                    int openDisplayNum = 3;
                    int openKong4DisplayNum = 1;
                    // A pong is shown as three face-up copies of tileNum with its kong slot left
                    // as it is. AddKong can later fill that slot.
                    if (_openBeginPos + openDisplayNum > open.Count)
                    {
                        return;
                    }

                    for (int i = this._openBeginPos; i < (this._openBeginPos + openDisplayNum); i++)
                    {
                        open[i].SetState(UiMjTile.State.SLEEP);
                        open[i].SetTile(tileNum);
                    }
                    _openBeginPos = _openBeginPos + openDisplayNum;
                    _openKong4BeginPos += openKong4DisplayNum;
                }

                /// <summary>
                /// OpenKong大明杠
                /// </summary>
                public void ExposedKong(uint tileNum)
                {
                    int openDisplayNum = 3;
                    int openKong4DisplayNum = 1;
                    // Each half has its own bounds check. If open is full but openKong4 is not,
                    // only the kong tile is placed and the two cursors drift apart.
                    if ((_openBeginPos + openDisplayNum) <= open.Count)
                    {
                        for (int i = this._openBeginPos; i < (this._openBeginPos + openDisplayNum); i++)
                        {
                            open[i].SetState(UiMjTile.State.SLEEP);
                            open[i].SetTile(tileNum);
                        }
                        _openBeginPos = _openBeginPos + openDisplayNum;
                    }

                    //杠牌
                    if ((_openKong4BeginPos + openKong4DisplayNum) <= openKong4.Count)
                    {
                        openKong4[_openKong4BeginPos].SetState(UiMjTile.State.SLEEP);
                        openKong4[_openKong4BeginPos].SetTile(tileNum);
                        _openKong4BeginPos += openKong4DisplayNum;
                    }
                }

                /// <summary>
                /// ConcealedKong暗杠:back light back
                /// </summary>
                public void ConcealedKong(uint tileNum)
                {
                    // A concealed kong shows its three open slots face down (SLEEP_BACK).
                    int openDisplayNum = 3;
                    int openKong4DisplayNum = 1;
                    //暗刻
                    if ((_openBeginPos + openDisplayNum) <= open.Count)
                    {
                        for (int i = this._openBeginPos; i < (this._openBeginPos + openDisplayNum); i++)
                        {
                            open[i].SetTile(tileNum);
                            open[i].SetState(UiMjTile.State.SLEEP_BACK);
                        }
                        _openBeginPos = _openBeginPos + openDisplayNum;
                    }

                    //杠牌
                    if ((_openKong4BeginPos + openKong4DisplayNum) <= openKong4.Count)
                    {
                        // The fourth tile is face up only when this slot's tilePos is MAIN, which
                        // keeps the concealed tile's value visible on that seat. Other seats see
                        // it face down too.
                        if (openKong4[_openKong4BeginPos].tilePos == UiMjTile.TilePos.MAIN)
                        {
                            openKong4[_openKong4BeginPos].SetTile(tileNum);
                            openKong4[_openKong4BeginPos].SetState(UiMjTile.State.SLEEP);
                        }
                        else
                        {
                            openKong4[_openKong4BeginPos].SetTile(tileNum);
                            openKong4[_openKong4BeginPos].SetState(UiMjTile.State.SLEEP_BACK);
                        }
                        _openKong4BeginPos += openKong4DisplayNum;
                    }
                }

                /// <summary>
                /// AddKong加杠:
                /// 注意：当加杠的时候，服务器不提供将原来碰的牌的状态改为3张details+1张gangcard，只提供牌值。
                /// 所以，要去遍历，找到相同牌值的那组被碰过的牌，在其杠牌位置显示该牌
                /// </summary>
                public void AddKong(uint tileNum)
                {
                    // lineNo counts melds scanned before the first match, matched on each meld's
                    // first slot. Example: melds [3,3,3] and [6,6,6] with tileNum 6 give lineNo 1.
                    int lineNo = 0;
                    for (int i = 0; i < open.Count; i += 3)
                    {
                        if (open[i].CurrentTileNum == tileNum)
                        {
                            //停止遍历
                            break;
                        }
                        lineNo++;
                    }

                    // Neither cursor moves, because the pong already reserved this kong slot. With
                    // no match, lineNo equals the meld count (4 for 12 open slots), so openKong4
                    // must have that index.
                    openKong4[lineNo].SetState(UiMjTile.State.SLEEP);
                    openKong4[lineNo].SetTile(tileNum);
                }
            }
        }
    }
}
