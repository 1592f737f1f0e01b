/*
 * Describes one table in the game lobby. It holds server-sent status fields plus an id and lazily
 * fetches the design-table rows linked to that id. Everything follows from the table setting row
 * found by id: its gg_setting, gg_rule, gg_bonus and gg_name fields select the limit, rules, prize
 * and name rows, and the rules row selects the board rules row. Sign-up checks use the limit row
 * to sort a player's amount into can-sign-up, too little or too much, and the lobby list shows a
 * table only when sign-up is allowed.
 */
using Game.Project.Definition;
using Newtonsoft.Json.Linq;

namespace Game.Project.Mj
{
    public class TableInfo
    {
        public uint     id;
        public uint     signUpStatus;
        public uint     signUpStartTime;
        public uint     signUpEndTime;
        public uint     tableStatTime;
        public uint     signUpPlayerCount;
        public uint     tableStatus;
        public bool     isCoolDown;
        public uint     coolDownTimer;
        
        /// <summary>
        /// Fetched on first read and cached; the other lazy properties all depend on it through its
        /// fields.
        /// </summary>
        public Form.Row.GgTableDesignData     tableSetting
        {
            get
            {
                // A null result is not cached, so the lookup runs again on the next read.
                if(_tableSetting == null)
                    _tableSetting = Core.Common.SingletonBase<Core.Form.DesignTableManager>.Instance.GetDesignTable<Form.Table.GgTableDesignTable>().GetDesignData((int)id);

                return _tableSetting;
            }
        }
        private Form.Row.GgTableDesignData _tableSetting;

        public Form.Row.GgLimitDesignData signUpLimitInfo
        {
            get
            {
                // Keyed by the table setting's gg_setting field, so reading this also loads
                // tableSetting.
                if(_signUpLimitInfo == null)
                    _signUpLimitInfo = Core.Common.SingletonBase<Core.Form.DesignTableManager>.Instance.GetDesignTable<Form.Table.GgLimitDesignTable>().GetDesignData(tableSetting.gg_setting);

                return _signUpLimitInfo;
            }
        }
        private Form.Row.GgLimitDesignData _signUpLimitInfo;

        public Form.Row.GgRulesDesignData tableRulesInfo
        {
            get
            {
                if(_tableRulesInfo == null)
                    _tableRulesInfo = Core.Common.SingletonBase<Core.Form.DesignTableManager>.Instance.GetDesignTable<Form.Table.GgRulesDesignTable>().GetDesignData(tableSetting.gg_rule);

                return _tableRulesInfo;
            }
        }
        private Form.Row.GgRulesDesignData _tableRulesInfo;

        public Form.Row.GgPrizeDesignData tablePrizeInfo
        {
            get
            {
                if(_tablePrizeInfo == null)
                    _tablePrizeInfo = Core.Common.SingletonBase<Core.Form.DesignTableManager>.Instance.GetDesignTable<Form.Table.GgPrizeDesignTable>().GetDesignData(tableSetting.gg_bonus);

                return _tablePrizeInfo;
            }
        }
        private Form.Row.GgPrizeDesignData _tablePrizeInfo;

        public Form.Row.StringGgZhDesignData tableStringInfo
        {
            get
            {
                if(_tableStringInfo == null)
                    _tableStringInfo = Core.Common.SingletonBase<Core.Form.DesignTableManager>.Instance.GetDesignTable<Form.Table.StringGgZhDesignTable>().GetDesignData(tableSetting.gg_name);

                return _tableStringInfo;
            }
        }
        private Form.Row.StringGgZhDesignData _tableStringInfo;

        public Form.Row.TableRulesDesignData boardRuleInfo
        {
            get
            {
                // Two levels of lookup: id gives the setting, gg_rule gives the rules row, and its
                // preliminary_tableRule gives this row.
                if(_boardRuleInfo == null)
                    _boardRuleInfo = Core.Common.SingletonBase<Core.Form.DesignTableManager>.Instance.GetDesignTable<Form.Table.TableRulesDesignTable>().GetDesignData(tableRulesInfo.preliminary_tableRule);

                return _boardRuleInfo;
            }
        }
        private Form.Row.TableRulesDesignData _boardRuleInfo;

        /// <summary>
        /// Caches the whole prize-item table, not any one row.
        /// </summary>
        private Form.Table.GgPrizeItemDesignTable _tablePrizeItemTable;

        public TableInfo(uint TableId) { id = TableId; }

        public bool isNormalGoldGame
        {
            get
            {
                // True only when the game type falls in the NORMAL group and coin_type is 1.
                if (tableRuleType == (int)TableListsData.TableType.NORMAL && signUpLimitInfo.coin_type == 1)
                    return true;
                return false;
            }
        }

        public int tableRuleType
        {
            get
            {
                // NORMAL, GRAND_PRIX and CUTIN are all reported as NORMAL; every other game_type
                // is reported as RACE.
                if (tableRulesInfo.game_type == (int)TableListsData.TableType.NORMAL
                    || tableRulesInfo.game_type == (int)TableListsData.TableType.GRAND_PRIX 
                    || tableRulesInfo.game_type == (int)TableListsData.TableType.CUTIN)
                {
                    return (int)TableListsData.TableType.NORMAL;
                }
                else
                {
                    return (int)TableListsData.TableType.RACE;
                }
            }
        }

        /// <summary> 報名限制判斷狀態值 : 1.沒有限制 2.只有下界 3.只有上限 4.有上下界 </summary>
        public int SignUpPropertyLimitStatus
        {
            get
            {
                // Free entry (coin_type 0) ignores the property bounds entirely.
                if(signUpLimitInfo.coin_type == 0) //參與類型為免費就無限制
                    return (int)JudgeSignUpLimitStatus.NONE; //沒限制

                int iLower = signUpLimitInfo.lower_property;
                int iUpper = signUpLimitInfo.upper_property;

                // A bound of 0 counts as not set: lower 1000 with upper 0 gives LOWER, and 0 with
                // 0 gives NONE.
                if(iLower != 0 && iUpper != 0)
                    return (int)JudgeSignUpLimitStatus.UPPER_LOWER;
                if(iLower == 0 && iUpper != 0)
                    return (int)JudgeSignUpLimitStatus.UPPER;
                if(iLower != 0 && iUpper == 0)
                    return (int)JudgeSignUpLimitStatus.LOWER;
                if (iLower == 0 && iUpper == 0)
                    return (int)JudgeSignUpLimitStatus.NONE; //沒限制

                TitanUtil.Log.Warn("SignUpPropertyLimitStatus is not correct! (lower_property:{0}, upper_property:{1})", iLower, iUpper);
                return (int)JudgeSignUpLimitStatus.ERROR; //錯誤
            }
        }

        public int firstTablePrizeItemType
        {
            get
            {
                // Only the first prize slot, bonus_1, is inspected.
                if (tablePrizeInfo == null)
                    return (int)TABLE_PRIZE_TYPE.NONE;
                
                Form.Row.GgPrizeItemDesignData tablePrizeItemInfo = GetTablePrizeItemInfo(tablePrizeInfo.bonus_1);
                if(tablePrizeItemInfo == null)
                    return (int)TABLE_PRIZE_TYPE.NONE;
                // Checked in priority order, so an item with both a real prize and minor coins
                // counts as REAL.
                if(tablePrizeItemInfo.real_prize != 0)
                    return (int)TABLE_PRIZE_TYPE.REAL;
                if(tablePrizeItemInfo.minor_coin != 0)
                    return (int)TABLE_PRIZE_TYPE.GOLD;
                if(tablePrizeItemInfo.vt_item != 0)
                    return (int)TABLE_PRIZE_TYPE.VIRTUAL;
                return (int)TABLE_PRIZE_TYPE.NONE;
            }
        }

        public Form.Row.GgPrizeItemDesignData GetTablePrizeItemInfo(int bonusId)
        {
            if(_tablePrizeItemTable == null)
                _tablePrizeItemTable = Core.Common.SingletonBase<Core.Form.DesignTableManager>.Instance.GetDesignTable<Form.Table.GgPrizeItemDesignTable>();
            
            // Reads from the cached table each time; the row itself is not stored.
            var result = _tablePrizeItemTable.GetDesignData(bonusId);
            return result;
        }

        //任何報名條件判斷
        public int CheckSighUpProperLimit(float ownAmount)
        {
            // Stays 0 when the status matches no case.
            int result = 0;
            int statusValue = SignUpPropertyLimitStatus;
            float lowerDiff = signUpLimitInfo.lower_property;
            float upperDiff = signUpLimitInfo.upper_property;
            switch (statusValue)
            {
                case (int)JudgeSignUpLimitStatus.NONE: //沒有限制 
                    result = (int)GAME_MENU_STATUS.SIGN_UP_CAN;
                    break;
                case (int)JudgeSignUpLimitStatus.LOWER:    //只有下界 
                    // The bounds are inclusive: an amount equal to lower_property may sign up.
                    result = ownAmount < lowerDiff ? (int)GAME_MENU_STATUS.NO_ENOUGH_CHIP : (int)GAME_MENU_STATUS.SIGN_UP_CAN;
                    break;
                case (int)JudgeSignUpLimitStatus.UPPER:    //只有上限
                    result = ownAmount > upperDiff ? (int)GAME_MENU_STATUS.TOO_MUCH_CHIP : (int)GAME_MENU_STATUS.SIGN_UP_CAN;
                    break;
                case (int)JudgeSignUpLimitStatus.UPPER_LOWER: //有上下界
                    // The upper bound is tested first; with lower 100 and upper 500, 600 gives
                    // TOO_MUCH_CHIP, 50 gives NO_ENOUGH_CHIP, and 300 gives SIGN_UP_CAN.
                    result = ownAmount > upperDiff ? (int)GAME_MENU_STATUS.TOO_MUCH_CHIP : (ownAmount < lowerDiff ? (int)GAME_MENU_STATUS.NO_ENOUGH_CHIP : (int)GAME_MENU_STATUS.SIGN_UP_CAN);
                    break;
                default://錯誤
                    // The error is logged and the result stays 0.
                    Core.Util.DebugTracer.Error(Core.Util.DebugTracer.KEY_ERROR, "Check sigh up Property limit fail.(SignUpProperLimitStatus:{0})", statusValue);
                    break;
            }
            return result;
        }

        /// <summary>顯示在房間列表(先判斷報名限制,再決定要不要顯示)</summary>
        public int CheckShowTableInfoSort(float ownAmount)
        {
            int result = CheckSighUpProperLimit(ownAmount);

            //SIGN_UP_CAN : 可報名(必需不是過時或停報,這邊沒寫)
            int sign = result == (int)GAME_MENU_STATUS.SIGN_UP_CAN ? (int)TABLE_SHOW_SOURT.SHOW : (int)TABLE_SHOW_SOURT.NOT_SHOW;
            // Too little, too much or an unmatched status all give NOT_SHOW.
            return sign;
        }

    }
}
