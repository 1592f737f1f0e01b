/*
 * Supplies the key functions that TableListsComparer chains. Each compares one field of two
 * TableInfo values with CompareTo and returns an ascending result. Most read a nested object
 * (tableRulesInfo, signUpLimitInfo, boardRuleInfo, tableSetting), so both tables need that object
 * populated. Descending order comes only from the comparer's OrderType.
 */
using System;
using System.Collections.Generic;
using Game.Core.Common;
using Game.Core.Form;
using Game.Form.Row;
using Game.Form.Table;
using Game.Project.Definition;
using TableInfo = Game.Project.Mj.TableInfo;
using Game.Project.Manager;

namespace Game.Project.Comparer
{
    class TableSortFunc
    {
        public static int TableId(TableInfo x, TableInfo y)
        {
            return x.id.CompareTo(y.id);
        }

        public static int TableType(TableInfo x, TableInfo y)
        {
            return x.tableRulesInfo.game_type.CompareTo(y.tableRulesInfo.game_type);
        }

        public static int TableRuleType(TableInfo x, TableInfo y)
        {
            return x.tableRuleType.CompareTo(y.tableRuleType);
        }

        public static int TableCoinType(TableInfo x, TableInfo y)
        {
            return x.signUpLimitInfo.coin_type.CompareTo(y.signUpLimitInfo.coin_type);
        }


        public static int TableFirstPrizeType(TableInfo x, TableInfo y)
        {
            return x.firstTablePrizeItemType.CompareTo(y.firstTablePrizeItemType);
        }

        public static int TableSignUpStatus(TableInfo x, TableInfo y)
        {
            return x.signUpStatus.CompareTo(y.signUpStatus);
        }

        public static int TableLowerProperty(TableInfo x, TableInfo y)
        {
            return x.signUpLimitInfo.lower_property.CompareTo(y.signUpLimitInfo.lower_property);
        }

        public static int TableBet(TableInfo x, TableInfo y)
        {
            return x.boardRuleInfo.bet.CompareTo(y.boardRuleInfo.bet);
        }

        public static int TableRoundType(TableInfo x, TableInfo y)
        {
            return x.boardRuleInfo.round_type.CompareTo(y.boardRuleInfo.round_type);
        }

        /// <summary>
        /// Unlike the others, this key is computed. Each table's coin_type is passed to
        /// GameFunc.GetMoney, the result is cast to float, and that table's own
        /// CheckShowTableInfoSort is called with it; the two returned values are then compared.
        /// Tables with different coin types are therefore checked against different amounts.
        /// </summary>
        public static int TableSignUpType(TableInfo x, TableInfo y)
        {
            float coin_x = (float)GameFunc.GetMoney((uint)x.signUpLimitInfo.coin_type);
            float coin_y = (float)GameFunc.GetMoney((uint)y.signUpLimitInfo.coin_type);
            return (x.CheckShowTableInfoSort(coin_x)).CompareTo(y.CheckShowTableInfoSort(coin_y));
        }

        public static int TableGGType(TableInfo x, TableInfo y)
        {
            return x.tableSetting.gg_type.CompareTo(y.tableSetting.gg_type);
        }
    }
}
