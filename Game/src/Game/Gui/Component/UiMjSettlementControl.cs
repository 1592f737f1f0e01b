/*
 * Drives the end-of-round screen, the end-of-match screen and the revealed-tiles view from
 * per-seat lists supplied by the caller. Each public Show method checks that its panel is assigned
 * and reshapes the incoming data. Scoring pairs become labels, scores and a total; gain points or
 * the round outcome become per-seat state codes; open-tile statuses become hand and open groups.
 * The result goes into the panel through its setters, and Show is called last. The three
 * serialized panel references are the only shared state, and Reset clears all three on Start and
 * on OnDestroy.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using Game.Project.Mj;
using Game.Gui.Component;
using Game.Project.Player;
using Game.Project.Data;
using Game.Core.Util;

namespace Game.Gui.Component
{
    /// <summary>
    /// Holds no game data of its own beyond the three panel references, so every screen is built
    /// entirely from the arguments of each call.
    /// </summary>
    public class UiMjSettlementControl : MonoBehaviour
    { 
        /// <summary>
        /// Panel for a single round's result; as a SerializeField it is assigned in the Unity
        /// inspector and stays null if left unassigned, which the Reset and Show paths check for.
        /// </summary>
        [SerializeField]
        private UiMjRoundSettlement _roundSettlement;
        [SerializeField]
        private UiMjTotalSettlement _totalSettlement;
        [SerializeField]
        private UiMjRoundSettlementTiles _roundSettlementTiles;

        private void Start()
        {
            // Clears all three panels before first use.
            Reset();
        }

        private void OnDestroy()
        {
            // Resets again on destruction; each reset null-checks its panel and only logs a
            // warning if it is missing.
            Reset();
        }

        /// <summary>
        /// Resets the round panel, the total panel and the tiles panel in that order; a missing
        /// panel is skipped with a warning and does not stop the others.
        /// </summary>
        public void Reset()
        {
            ResetRoundSettlement();
            ResetTotalSettlement();
            ResetRoundSettlementTiles();
        }


        /////结算界面
        public void ResetRoundSettlement()
        {
            if (_roundSettlement == null)
            {
                TitanUtil.Log.Warn("RoundSettlement is null.");
                return;
            }
            _roundSettlement.Reset();
        }

        public void HideRoundSettlement()
        {
            _roundSettlement.Hide();
        }

        /// <summary>
        /// Fills and shows the round panel for a normal game. The lists are indexed by seat, and
        /// roundOverInfo holds a status in element 0 followed by 1-based seat numbers. All setters
        /// run before Show, so the panel is complete when it appears.
        /// </summary>
        public void ShowRoundNormalSettlement(List<string> nicknames, List<int> roleIds, List<double> gainPoints, List<double> gainMoneys, List<List<ItemDetail>> gainItem, List<List<uint>> allScorings, ArrayList roundOverInfo, System.Action okBtnCb, System.Action showTilesBtnCb, int timer, System.Action timeUpCb)
        {
            if (_roundSettlement == null)
            {
                TitanUtil.Log.Warn("RoundSettlement is null.");
                return;
            }

            List<string> types = new List<string>();
            List<uint> scorings = new List<uint>();
            uint total = 0;
            // Each scoring entry is a pair: element 0 is passed to GetCardTypePointString for its
            // label and element 1 is its score. For {{5,8},{7,2}} this gives scorings {8,2} and a
            // total of 10. Every entry needs at least two elements, and the uint sum wraps on
            // overflow in C#'s default unchecked context.
            for (int i = 0; i < allScorings.Count; i++)
            {
                types.Add(GameInfoData.GetCardTypePointString((uint)allScorings[i][0]));
                scorings.Add((uint)allScorings[i][1]);
                total += (uint)allScorings[i][1];
            }

            ////道具//这样写 互不影响
            List<List<ItemDetail>> gainItems = new List<List<ItemDetail>>();
            List<ItemDetail> itemDetail = new List<ItemDetail>();
            // Builds new lists with the same count as gainItem; a null entry for a seat stays
            // null, so the panel receives the same shape as the input.
            for (int i = 0; i < gainItem.Count; i++)
            {
                if (gainItem[i] == null)
                {
                    itemDetail = null;
                }
                else
                {
                    itemDetail = new List<ItemDetail>();
                    for (int j = 0; j < gainItem[i].Count; j++)
                    {
                        itemDetail.Add(gainItem[i][j]);
                    }
                }
                gainItems.Add(itemDetail);
            }

            _roundSettlement.SetOkBtnCb(okBtnCb);
            _roundSettlement.SetShowTilesBtnCb(showTilesBtnCb);
            _roundSettlement.SetNormalSettlement(types, scorings, total); 
            _roundSettlement.SetTimer(timer, timeUpCb);

            // Status 1 reads one seat from element 1 and calls SetSelfPickEffect; status 2 also
            // reads element 2 and calls SetWinEffect; any other status adds no effect.
            int roundOverStatus = Convert.ToInt32(roundOverInfo[0]);
            if (roundOverStatus == 1)
            {
                int pos = Convert.ToInt32(roundOverInfo[1]);
                _roundSettlement.SetSelfPickEffect(pos);
            }
            else if (roundOverStatus == 2)
            {
                int pos = Convert.ToInt32(roundOverInfo[1]);
                int targetPos = Convert.ToInt32(roundOverInfo[2]);
                _roundSettlement.SetWinEffect(pos, targetPos);
            }

            // Builds a four-seat state code list from the same status. Status 1 with pos 3 gives
            // {2,2,1,2}, and status 2 with pos 1 and targetPos 4 gives {1,0,0,2}. Any other status
            // leaves {0,0,0,0}. If pos equals targetPos, that seat gets 1 because its test comes
            // first.
            List<int> stateList = new List<int> { 0, 0, 0, 0 };
            if (roundOverStatus == 1)
            {
                int pos = Convert.ToInt32(roundOverInfo[1]);
                int posIndex = pos - 1;
                for (int i = 0; i < stateList.Count; i++)
                {
                    stateList[i] = (i == posIndex) ? 1 : 2;
                }
            }
            else if (roundOverStatus == 2)
            {
                int pos = Convert.ToInt32(roundOverInfo[1]);
                int targetPos = Convert.ToInt32(roundOverInfo[2]);
                int posIndex = pos - 1;
                int targetPosIndex = targetPos - 1;
                for (int i = 0; i < stateList.Count; i++)
                {
                    stateList[i] = (i == posIndex) ? 1 : (i == targetPosIndex) ? 2 : 0;
                }
            }

            // stateList always has four entries, regardless of how many nicknames are passed.
            _roundSettlement.SetPlayerInfos(nicknames, gainPoints, gainMoneys, gainItems, roleIds, stateList); 
            _roundSettlement.Show();
        }

        /// <summary>
        /// Same flow as ShowRoundNormalSettlement, with the rank score gain, current rank score and
        /// rank passed to SetRankSettlement in place of SetNormalSettlement.
        /// </summary>
        public void ShowRoundRankSettlement(List<string> nicknames, List<int> roleIds, List<double> gainPoints, List<double> gainMoneys, List<List<ItemDetail>> gainItem, List<List<uint>> allScorings, uint gainRankScore, uint nowRankScore, uint nowRank, ArrayList roundOverInfo, System.Action okBtnCb, System.Action showTilesBtnCb, int timer, System.Action timeUpCb)
        {
            if (_roundSettlement == null)
            {
                TitanUtil.Log.Warn("RoundSettlement is null.");
                return;
            }

            List<string> types = new List<string>();
            List<uint> scorings = new List<uint>();
            uint total = 0;
            for (int i = 0; i < allScorings.Count; i++)
            {
                types.Add(GameInfoData.GetCardTypePointString((uint)allScorings[i][0]));
                scorings.Add((uint)allScorings[i][1]);
                total += (uint)allScorings[i][1];
            } 

            //道具
            List<List<ItemDetail>> gainItems = new List<List<ItemDetail>>();
            List<ItemDetail> itemDetail = new List<ItemDetail>();
            for (int i = 0; i < gainItem.Count; i++)
            {
                if (gainItem[i] == null)
                {
                    itemDetail = null;
                }
                else
                {
                    itemDetail = new List<ItemDetail>();
                    for (int j = 0; j < gainItem[i].Count; j++)
                    {
                        itemDetail.Add(gainItem[i][j]);
                    }
                }
                gainItems.Add(itemDetail);
            }

            _roundSettlement.SetOkBtnCb(okBtnCb);
            _roundSettlement.SetShowTilesBtnCb(showTilesBtnCb);
            _roundSettlement.SetRankSettlement(types, scorings, total, gainRankScore, nowRankScore, nowRank); 
            _roundSettlement.SetTimer(timer, timeUpCb);

            int roundOverStatus = Convert.ToInt32(roundOverInfo[0]);
            if (roundOverStatus == 1)
            {
                int pos = Convert.ToInt32(roundOverInfo[1]);
                _roundSettlement.SetSelfPickEffect(pos);
            }
            else if (roundOverStatus == 2)
            {
                int pos = Convert.ToInt32(roundOverInfo[1]);
                int targetPos = Convert.ToInt32(roundOverInfo[2]);
                _roundSettlement.SetWinEffect(pos, targetPos);
            }

            // Same state codes as the normal round view; for example, status 1 with pos 1 gives
            // {1,2,2,2}.
            List<int> stateList = new List<int> { 0, 0, 0, 0 };
            if (roundOverStatus == 1)
            {
                int pos = Convert.ToInt32(roundOverInfo[1]);
                int posIndex = pos - 1;
                for (int i = 0; i < stateList.Count; i++)
                {
                    stateList[i] = (i == posIndex) ? 1 : 2;
                }
            }
            else if (roundOverStatus == 2)
            {
                int pos = Convert.ToInt32(roundOverInfo[1]);
                int targetPos = Convert.ToInt32(roundOverInfo[2]);
                int posIndex = pos - 1;
                int targetPosIndex = targetPos - 1;
                for (int i = 0; i < stateList.Count; i++)
                {
                    stateList[i] = (i == posIndex) ? 1 : (i == targetPosIndex) ? 2 : 0;
                }
            }

            _roundSettlement.SetPlayerInfos(nicknames, gainPoints, gainMoneys, gainItems, roleIds, stateList); 
            _roundSettlement.Show();

        }


        ///总结算
        public void ResetTotalSettlement()
        {
            if (_totalSettlement == null)
            {
                TitanUtil.Log.Warn("TotalSettlement is null.");
                return;
            }  
            _totalSettlement.Reset();
        }

        public void HideTotalSettlement()
        {
            _totalSettlement.Hide();
        }

        /// <summary>
        /// Fills and shows the match total panel for a normal game. It does nothing if the panel is
        /// missing or already showing, so a repeated call leaves the current contents on screen.
        /// </summary>
        public void ShowTotalNormalSettlement(List<string> nicknames, List<double> totalGainPoint, List<double> totalGainMoney, List<int> roleIds, List<int> clothIds, List<int> mmEmotion, List<int> state, bool showLeaveBtn, System.Action leaveBtnCb, bool showAgainBtn, System.Action againBtnCb, int timer, System.Action timeUpCb)
        {
            if (_totalSettlement == null)
            {
                TitanUtil.Log.Warn("TotalSettlement is null.");
                return;
            }
            if (_totalSettlement.IsShow)
            {
                return;
            } 

            // State codes come from the sign of each total gain: above zero gives 1, below zero
            // gives 2 and exactly zero gives 3, so {12.5,-4,0,-8.5} gives {1,2,3,2}. A null or
            // empty list gives four zeros, and totalGainPoint is still passed on unchanged.
            List<int> stateList = new List<int>();
            if (totalGainPoint == null || totalGainPoint.Count==0)
            {
                List<int> stateList1 = new List<int> { 0, 0, 0, 0 };
                stateList = stateList1;
            }
            else
            {
                for (int i = 0; i < totalGainPoint.Count; i++)
                { 
                    if (totalGainPoint[i] > 0)
                    {
                        stateList.Add(1);
                    }
                    else if (totalGainPoint[i] < 0)
                    {
                        stateList.Add(2);
                    }
                    else
                    {
                        stateList.Add(3);
                    }
                }

            }

            // The first argument to SetNormalBtns is always true here; whether the leave and again
            // buttons show is decided by the caller.
            _totalSettlement.SetNormalBtns(true, showLeaveBtn, leaveBtnCb, showAgainBtn, againBtnCb);
            _totalSettlement.SetPlayerInfos(nicknames, totalGainPoint, totalGainMoney, roleIds, clothIds, mmEmotion, state, stateList);
            _totalSettlement.SetTimer(timer, timeUpCb);
            _totalSettlement.Show();
        } 
         

        /// <summary>
        /// Rank variant of ShowTotalNormalSettlement, with the same guard and state codes. It sets
        /// rank buttons instead of normal buttons and calls SetRankInfos before SetTimer.
        /// </summary>
        public void ShowTotalRankSettlement(List<string> nicknames, List<double> totalGainPoint, List<double> totalGainMoney, List<int> roleIds, List<int> clothIds, List<int> mmEmotion, List<int> state, uint totalRoundGainScore, uint nowRankScore, uint nowRank, bool showLeaveBtn, System.Action leaveBtnCb, bool showAgainBtn, System.Action againBtnCb, int timer, System.Action timeUpCb)
        {
            if (_totalSettlement == null)
            {
                TitanUtil.Log.Warn("TotalSettlement is null.");
                return;
            }
            if (_totalSettlement.IsShow)
            {
                return;
            } 
            List<int> stateList = new List<int>();
            if (totalGainPoint == null || totalGainPoint.Count == 0)
            {
                List<int> stateList1 = new List<int> { 0, 0, 0, 0 };
                stateList = stateList1;
            }
            else
            {
                for (int i = 0; i < totalGainPoint.Count; i++)
                {
                    if (totalGainPoint[i] > 0)
                    {
                        stateList.Add(1);
                    }
                    else if (totalGainPoint[i] < 0)
                    {
                        stateList.Add(2);
                    }
                    else
                    {
                        stateList.Add(3);
                    }
                } 
            }

            // Takes the same arguments that SetNormalBtns takes in the normal variant.
            _totalSettlement.SetRankBtns(true, showLeaveBtn, leaveBtnCb, showAgainBtn, againBtnCb);
            _totalSettlement.SetPlayerInfos(nicknames, totalGainPoint, totalGainMoney, roleIds, clothIds, mmEmotion, state, stateList);
            _totalSettlement.SetRankInfos(totalRoundGainScore, nowRankScore, nowRank);
            _totalSettlement.SetTimer(timer, timeUpCb);
            _totalSettlement.Show();
        }

        /// <summary>
        /// Forwards to the total panel's ReleaseMMAtlas, so _totalSettlement must be assigned.
        /// </summary>
        public void ReleaseMMAtlas()
        {
            _totalSettlement.ReleaseMMAtlas();
        }


        ///回合结束明牌
        public void ResetRoundSettlementTiles()
        {
            if (_roundSettlementTiles == null)
            {
                TitanUtil.Log.Warn("RoundSettlementTiles is null.");
                return;
            }
            _roundSettlementTiles.Reset();

        }

        /// <summary>
        /// Per-seat input for the tiles view, with every list indexed by seat. Within a seat,
        /// openTiles, openTypes and openPos are parallel: each open tile has one status and one
        /// position.
        /// </summary>
        public class ShowTileDatas
        {
            public List<string> nicknames;
            public List<int> roleIds;
            public List<List<uint>> handTiles;
            public List<List<uint>> flowerTiles;
            public List<List<uint>> openTiles;
            public List<List<uint>> openTypes;
            public List<List<uint>> openPos;
        }
        /// <summary>
        /// Splits each seat's open tiles by status before handing them to the tiles panel. Statuses
        /// 1 and 2 go to a hand-side group, while 3 and 4 go to an open group that also keeps the
        /// tile's position. Any other status is logged and dropped, and every kept tile gets the
        /// SLEEP state. For openTile {11,12,13} with statuses {1,4,9}, the hand group is {11}, the
        /// open group is {12} and 13 is logged.
        /// </summary>
        public void ShowRoundSettlementTiles(UiMjSettlementControl.ShowTileDatas showTileDatas, System.Action bgClickCb)
        {
            if (_roundSettlementTiles == null)
            {
                TitanUtil.Log.Warn("RoundSettlementTiles is null.");
                return;
            }

            List<List<uint>> handTiles = new List<List<uint>>();
            List<List<UiMjTile.State>> handStates = new List<List<UiMjTile.State>>();
            List<List<uint>> openTiles = new List<List<uint>>();
            List<List<UiMjTile.State>> openStates = new List<List<UiMjTile.State>>();
            List<List<uint>> openPoss = new List<List<uint>>();
            // The loop runs over openTiles, so openTypes and openPos need at least as many seats,
            // and each seat's status and position lists need at least as many entries as its
            // tiles.
            for (int i = 0; i < showTileDatas.openTiles.Count; i++)
            {
                List<uint> openTile = showTileDatas.openTiles[i];
                List<uint> openType = showTileDatas.openTypes[i];
                List<uint> openPos = showTileDatas.openPos[i];

                List<uint> handTile = new List<uint>();
                List<UiMjTile.State> handState = new List<UiMjTile.State>();
                List<uint> openTile1 = new List<uint>();
                List<UiMjTile.State> openState = new List<UiMjTile.State>();
                List<uint> openPos1 = new List<uint>();
                for (int j = 0; j < openTile.Count; j++)
                {
                    uint tileId = (uint)openTile[j];
                    uint type = (uint)openType[j];
                    uint pos = (uint)openPos[j];
                    if (type == 1)
                    {
                        handTile.Add(tileId);
                        handState.Add(UiMjTile.State.SLEEP);
                    }else if(type == 2)
                    {
                        handTile.Add(tileId);
                        handState.Add(UiMjTile.State.SLEEP); 
                    }else if(type == 4)
                    {
                        openTile1.Add(tileId);
                        openState.Add(UiMjTile.State.SLEEP);
                        openPos1.Add(pos);
                    }
                    else if(type == 3)
                    {
                        openTile1.Add(tileId);
                        openState.Add(UiMjTile.State.SLEEP);
                        openPos1.Add(pos);
                    }
                    else
                    {
                        DebugTracer.Error(DebugTracer.KEY_ERROR, "Open status is not correct.[Status:{0}]", type);
                    }
                }
                // A list is added for every seat even when it is empty, which keeps the indexes
                // aligned with nicknames and roleIds.
                handTiles.Add(handTile);
                handStates.Add(handState);
                openTiles.Add(openTile1);
                openStates.Add(openState);
                openPoss.Add(openPos1);
            }

            _roundSettlementTiles.SetBgCb(bgClickCb);
            // The input's handTiles and the hand-side group built above are both passed, as
            // separate arguments.
            _roundSettlementTiles.SetPlayerTiles(showTileDatas.nicknames, showTileDatas.roleIds, showTileDatas.handTiles, showTileDatas.flowerTiles, handTiles, handStates, openTiles, openStates, openPoss);
            _roundSettlementTiles.Show();
        }
        /// <summary>
        /// Collects the tile view data from MjData for player ids 1 to 4, in the same order as the
        /// nicknames: self, right, front, left. GetTilesByPlayerId is called once per field for
        /// each player.
        /// </summary>
        public UiMjSettlementControl.ShowTileDatas CreateShowTileDatas(MjData _mjData)
        { 
            ShowTileDatas showTileDatas = new ShowTileDatas();
            // Indexes 0 to 3 here line up with player ids 1 to 4 below, because the tile view
            // receives them as parallel lists.
            showTileDatas.nicknames = new List<string>() { _mjData.GameInfoData.PlayerInfo.Nickname, _mjData.GameInfoData.RightPlayerInfo.Nickname, _mjData.GameInfoData.FrontPlayerInfo.Nickname, _mjData.GameInfoData.LeftPlayerInfo.Nickname };
            showTileDatas.roleIds = new List<int>() { _mjData.GameInfoData.PlayerInfo.RoleId, _mjData.GameInfoData.RightPlayerInfo.RoleId, _mjData.GameInfoData.FrontPlayerInfo.RoleId, _mjData.GameInfoData.LeftPlayerInfo.RoleId };
            showTileDatas.handTiles = new List<List<uint>>() { _mjData.TilesData.GetTilesByPlayerId(1u).handList, _mjData.TilesData.GetTilesByPlayerId(2u).handList, _mjData.TilesData.GetTilesByPlayerId(3u).handList,
            _mjData.TilesData.GetTilesByPlayerId(4u).handList };
            showTileDatas.flowerTiles = new List<List<uint>>() { _mjData.TilesData.GetTilesByPlayerId(1u).flowerList, _mjData.TilesData.GetTilesByPlayerId(2u).flowerList,
            _mjData.TilesData.GetTilesByPlayerId(3u).flowerList, _mjData.TilesData.GetTilesByPlayerId(4u).flowerList};
            showTileDatas.openTiles = new List<List<uint>>() { _mjData.TilesData.GetTilesByPlayerId(1u).open, _mjData.TilesData.GetTilesByPlayerId(2u).open,
            _mjData.TilesData.GetTilesByPlayerId(3u).open, _mjData.TilesData.GetTilesByPlayerId(4u).open };
            showTileDatas.openTypes = new List<List<uint>>() { _mjData.TilesData.GetTilesByPlayerId(1u).openStatus, _mjData.TilesData.GetTilesByPlayerId(2u).openStatus,
            _mjData.TilesData.GetTilesByPlayerId(3u).openStatus, _mjData.TilesData.GetTilesByPlayerId(4u).openStatus };
            showTileDatas.openPos = new List<List<uint>>() { _mjData.TilesData.GetTilesByPlayerId(1u).openPos, _mjData.TilesData.GetTilesByPlayerId(2u).openPos,
            _mjData.TilesData.GetTilesByPlayerId(3u).openPos, _mjData.TilesData.GetTilesByPlayerId(4u).openPos};

            return showTileDatas;
        }
    }
}
