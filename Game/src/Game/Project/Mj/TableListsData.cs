/*
 * Keeps the lobby's tables in a dictionary by id and builds lists from it: the visible list, which
 * hides race tables unless a Regular race has started; sorted copies under one of four comparer
 * chains; and a quick-play table id. Quick play tries table 1 first. Otherwise it sorts the
 * remaining normal tables by lower entry limit, highest first, and walks down to the first one the
 * player's gold reaches. Every filter and sort key is read through TableInfo's lazily cached
 * design-row properties, so the first pass over a table fills its cache.
 */
using System.Collections.Generic;
using Game.Form.Row;
using Game.Form.Table;
using Game.Project.Definition;
using Game.Project.Comparer;
using Game.Project.Player;
using UnityEngine;

namespace Game.Project.Mj
{
    /// <summary>
    /// The lobby's tables keyed by id, with filtering and sorting for the list and for quick play.
    /// </summary>
    public class TableListsData
    {
        /// <summary>
        /// These values are compared, after casting to int, with the gg_type and game_type fields
        /// of the design rows, so they must match the integers stored there.
        /// </summary>
        public enum TableType {NORMAL=1, RACE=2, GRAND_PRIX=3, CUTIN=4}

        /// <summary>
        /// Each member selects one comparer chain in GetTableInfoBySort.
        /// </summary>
        public enum TableListOrderType
        {
            GAME_FIRST_PRIZE,       // 獎池類型
            GAME_TYPE,	            // 普通特賽
            GAME_SIGN_UP_STATUS,	// 報名狀態
            GAME_QUICK_PLAY         // 快速遊戲
        }

        /// <summary>
        /// Keyed by table id, and key 1 is treated as the beginner table by GetTableIdOfQuickPlay;
        /// the dictionary is public, and nothing shown here adds or removes entries.
        /// </summary>
        public Dictionary<uint, TableInfo> tables     = new Dictionary<uint, TableInfo>();
        
        // 是否有報名桌子商
        public bool CheckHasSignUp()
        {
            // Stops at the first table whose signUpStatus is 1; an empty dictionary returns false.
            Dictionary<uint, TableInfo>.Enumerator enumerator = tables.GetEnumerator();
            while(enumerator.MoveNext())
                if(enumerator.Current.Value.signUpStatus == 1)
                    return true;
            return false;
        }

        public List<TableInfo> GetTableInfoList()
        {
            List<TableInfo> result = new List<TableInfo>();
            // Race tables appear in the list only while a started race of Regular type is running.
            bool isRaceStart = PlayerData.Instance.Race.RaceId != 0 && PlayerData.Instance.Race.GetRaceData(PlayerData.Instance.Race.RaceId).IsStartRace();
            // When no race has started, iRaceType stays None, so the check below skips every race
            // table; only a started race of Regular type lets them through.
            int iRaceType = isRaceStart ? PlayerData.Instance.Race.GetRaceData(PlayerData.Instance.Race.RaceId).RaceType : (int)Data.RaceData.eRaceType.None;

            Dictionary<uint, TableInfo>.Enumerator enumerator = tables.GetEnumerator();
            while(enumerator.MoveNext())
            {
                KeyValuePair<uint, TableInfo> kKeyValue = enumerator.Current;
                // The filter uses tableSetting.gg_type, not tableRuleType, so a table whose rules
                // game_type maps to RACE but whose gg_type is not RACE is still listed.
                if(kKeyValue.Value.tableSetting.gg_type == (int)TableType.RACE && iRaceType != (int)Data.RaceData.eRaceType.Regular) //判斷特賽類型
                    continue;
                // The result keeps the dictionary's enumeration order and is unsorted;
                // GetTableInfoBySort can order it.
                result.Add(kKeyValue.Value);
            }
            return result;
        }

        //新手牌桌ID
        public uint GetTableIdOfQuickPlay()
        {
            uint tempResult; //回傳的桌子ID
            // Table 1 is the beginner table, taken first while the player's gold is at or below
            // its upper limit.
            uint cadetTableID = 1;
            // Scales lower_property in the affordability check below; at 1 the gold is compared
            // with the raw limit.
            int coinMultiply  = 1;

            //是否有新手牌桌且是普通桌
            if (tables.ContainsKey(cadetTableID))
            {
                TableInfo cadetTable = tables[cadetTableID];
                // Example: gold 5000 and upper_property 10000 returns 1 at once. Neither coin_type
                // nor a zero bound is treated specially here, so with upper_property 0 only a gold
                // of 0 or less picks this table.
                if (PlayerData.Instance.Info.Gold <= cadetTable.signUpLimitInfo.upper_property)
                    return cadetTableID;
            }

            //普通牌桌清單
            List<TableInfo> defaultResult = new List<TableInfo>();
            Dictionary<uint, TableInfo>.Enumerator enumerator = tables.GetEnumerator();
            while (enumerator.MoveNext())
            {
                KeyValuePair<uint, TableInfo> kKeyValue = enumerator.Current;
                // The beginner table is skipped because it either failed the check above or is
                // absent.
                if (cadetTableID == kKeyValue.Key)
                    continue;
                // Race tables by gg_type are dropped first, then only tables whose folded
                // tableRuleType is NORMAL are kept.
                if(kKeyValue.Value.tableSetting.gg_type == (int)TableType.RACE)
                    continue;
                if (kKeyValue.Value.tableRuleType == (int)TableListsData.TableType.NORMAL)
                    defaultResult.Add(kKeyValue.Value);
            }

            //牌桌入場限制排序
            tempResult = 0;
            // The list is sorted by lower entry limit, highest first, so the loop stops at the
            // highest table the player can afford.
            List<TableInfo> tempTable = GetTableInfoBySort(TableListOrderType.GAME_QUICK_PLAY, defaultResult);
            for (int i = 0; i < tempTable.Count; i++)
            {
                TableInfo infoStruct = tempTable[i];
                // Assigned before the check, so if no table is affordable the id of the last,
                // lowest-limit table is returned; an empty list returns 0.
                tempResult           = infoStruct.id;

                // Example: limits sorted as 50000, 10000, 1000 with gold 12000 fail at 50000, pass
                // at 10000, and return that table's id; with gold 500 the loop ends and returns
                // the 1000 table's id.
                if (PlayerData.Instance.Info.Gold >= (infoStruct.signUpLimitInfo.lower_property * coinMultiply))
                    break;
            }
            return tempResult;
        }
        
        //桌子排序
        public List<TableInfo> GetTableInfoBySort(TableListOrderType eOrderType, List<TableInfo> sortList = null)
        {
            // A fresh list is built for every call, so sorting never reorders the dictionary or
            // the list the caller passed.
            List<TableInfo> result = new List<TableInfo>();

            // Passing null sorts every table; the caller's list is copied and never reordered.
            if(sortList == null)
                result.AddRange(this.tables.Values);
            else
                result.AddRange(sortList);
            
            // List.Sort is not stable, so ties are settled only by the trailing TableId key that
            // each chain ends with.
            switch(eOrderType)
            {
                case TableListOrderType.GAME_FIRST_PRIZE: //獎池
                    //順序: 獎池(降)->id(升)
                    TableListsComparer.ComparerStruct[] sortStruct =
                    {
                        new TableListsComparer.ComparerStruct(Game.Project.Comparer.TableSortFunc.TableFirstPrizeType, OrderType.DESC),
                        new TableListsComparer.ComparerStruct(Game.Project.Comparer.TableSortFunc.TableId,             OrderType.ASC),
                    };
                    TableListsComparer comparer = new TableListsComparer(sortStruct);
                    result.Sort(comparer);
                    break;
                case TableListOrderType.GAME_TYPE: //普通、四人競、特賽、點球
                    //順序: 特賽類型(降)->報名類型(降)->規則類型(降)->牌桌類型(降)->id(升)
                    TableListsComparer.ComparerStruct[] sortStruct2 =
                    {
                        new TableListsComparer.ComparerStruct(Game.Project.Comparer.TableSortFunc.TableGGType,     OrderType.DESC),
                        new TableListsComparer.ComparerStruct(Game.Project.Comparer.TableSortFunc.TableSignUpType, OrderType.DESC),
                        new TableListsComparer.ComparerStruct(Game.Project.Comparer.TableSortFunc.TableRuleType,   OrderType.DESC),
                        new TableListsComparer.ComparerStruct(Game.Project.Comparer.TableSortFunc.TableType,       OrderType.DESC),
                        new TableListsComparer.ComparerStruct(Game.Project.Comparer.TableSortFunc.TableId,         OrderType.ASC),
                    };
                    TableListsComparer comparer2 = new TableListsComparer(sortStruct2);
                    result.Sort(comparer2);
                    break;
                case TableListOrderType.GAME_SIGN_UP_STATUS: //報名狀態
                    //順序: 報名狀態(降)->id(升)
                    TableListsComparer.ComparerStruct[] sortStruct3 =
                    {
                        new TableListsComparer.ComparerStruct(Game.Project.Comparer.TableSortFunc.TableSignUpStatus, OrderType.DESC),
                        new TableListsComparer.ComparerStruct(Game.Project.Comparer.TableSortFunc.TableId, OrderType.ASC),
                    };
                    TableListsComparer comparer3 = new TableListsComparer(sortStruct3);
                    result.Sort(comparer3);
                    break;
                case TableListOrderType.GAME_QUICK_PLAY: //快速遊戲
                    //順序: 報名限制下界(降)->BET(降)->圈數類型(升)->id(升)
                    TableListsComparer.ComparerStruct[] sortStruct4 =
                    {
                        new TableListsComparer.ComparerStruct(Game.Project.Comparer.TableSortFunc.TableLowerProperty, OrderType.DESC),
                        new TableListsComparer.ComparerStruct(Game.Project.Comparer.TableSortFunc.TableBet,           OrderType.DESC),
                        new TableListsComparer.ComparerStruct(Game.Project.Comparer.TableSortFunc.TableRoundType,     OrderType.ASC),
                        new TableListsComparer.ComparerStruct(Game.Project.Comparer.TableSortFunc.TableId,            OrderType.ASC),
                    };
                    TableListsComparer comparer4 = new TableListsComparer(sortStruct4);
                    result.Sort(comparer4);
                    break;
                // Reached only for values outside the four named members, such as an int cast to
                // the enum.
                default://按ID排序(小到大)
                    TableListsComparer.ComparerStruct[] sortStruct5 =
                    {
                        new TableListsComparer.ComparerStruct(Game.Project.Comparer.TableSortFunc.TableId, OrderType.ASC),
                    };
                    TableListsComparer comparer5 = new TableListsComparer(sortStruct5);
                    result.Sort(comparer5);
                    break;
            }
            return result;
        }

        public TableInfo GetTableInfo(uint id)
        {
            // Indexer lookup, so an unknown id throws KeyNotFoundException.
            return tables[(uint)id];
        }
    }
}
