/*
 * Holds the key functions for TransferInfoComparer. CreateTime compares two records by their
 * CreateTime values in ascending order and leaves reversal to the comparer's DESC setting.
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
using Game.Project.Data;

namespace Game.Project.Comparer
{
    class TransferInfoSortFunc
    {
        public static int CreateTime(TransferInfoData x, TransferInfoData y)
        {
            return x.CreateTime.CompareTo(y.CreateTime);
        }
    }
}
