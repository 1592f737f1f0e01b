/*
 * Keeps the Lua binds added at run time for one object, grouped by trigger way. CLuaBindManager
 * creates one per bound object through Create, adds binds with AddLuaBind and reads them with
 * FindBind when an event fires.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LuaInterface;
using UnityEngine;

namespace ElvoLix.LuaBinder
{
    /// <summary>
    /// 主要用來儲存UGUI各類事件觸發時
    /// 時進行處理的要呼叫的Lua內容
    /// </summary>
    internal class CRunTimeBind : ScriptableObject
    {
        private Dictionary<E_EventTrigWay, List<RRunTimeBind>> FBindMap;

        internal static CRunTimeBind Create()
        {
            var reGive = CreateInstance<CRunTimeBind>();
            // FBindMap is only set here, so an instance made by calling CreateInstance directly
            // would fail in AddLuaBind and FindBind.
            reGive.FBindMap = new Dictionary<E_EventTrigWay, List<RRunTimeBind>>();
            return reGive;
        }//end_func

        void OnDestroy()
        {
            if (FBindMap != null)
            {
                foreach (var item in FBindMap)
                {
                    if (item.Value != null)
                        item.Value.Clear();
                }
                FBindMap.Clear();
            }
            FBindMap = null;
        }//end_func

        internal bool AddLuaBind ( E_EventTrigWay eWay, RRunTimeBind rBind )
        {
            if ( !FBindMap.ContainsKey(eWay) )
                FBindMap.Add(eWay, new List<RRunTimeBind>());

            // A bind the list's equality check already finds is refused, and false is returned.
            if ( !FBindMap[eWay].Contains(rBind) )
            {
                FBindMap[eWay].Add(rBind);
                return true;
            }//if_end

            return false;
        }//func_end

        internal List<RRunTimeBind> FindBind ( E_EventTrigWay eWay )
        {
            if ( !FBindMap.ContainsKey(eWay) )
                return null;
            // Returns the live list, not a copy, so a caller that changes it changes this binder's
            // binds.
            return FBindMap[eWay];
        }//func_end
    }//class_end
}//namespace_end
