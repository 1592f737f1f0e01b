/*
 * Builds random nicknames by joining an arg1 value and an arg2 value picked independently from the
 * rows, so 3 rows give 9 possible names. Both lists are filled from all rows on the first
 * GetSuggestNickname call and reused on every later call.
 */
using Game.Core.Form.Table;
using Game.Form.Row;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Form.Table
{
    /// <summary>
    /// 名子对应的结构表
    /// </summary>
    public class NameAutoDesignTable : DesignTable<NameAutoDesignData>
    {
        #region Constructor

        public NameAutoDesignTable()
        {
            fileName = @"name_auto";
        }

        #endregion Constructor

        #region Public Method
        public string GetSuggestNickname()
        {
            if (!_inited)
            {
                init();
            }
            // UnityEngine.Random.Range with ints excludes the upper bound, so each index stays
            // within 0 to Count-1. With no rows, Count is 0, Range returns 0, and indexing the
            // empty list throws.
            int firstIndex = Random.Range(0, _firstNameList.Count);
            int secondIndex = Random.Range(0, _secondNameList.Count);
            return _firstNameList[firstIndex] + _secondNameList[secondIndex];
        }

        #endregion Public Method
        #region Private Method
        private void init()
        {
            _firstNameList = new List<string>();
            _secondNameList = new List<string>();
            foreach (var v in GetAllID())
            {
                var data = GetDesignData(v);
                _firstNameList.Add(data.arg1);
                _secondNameList.Add(data.arg2);
            }
            _inited = true;
        }
        #endregion Private Method

        List<string> _firstNameList;
        List<string> _secondNameList;
        bool _inited;
    }
}
