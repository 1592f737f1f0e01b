/*
 * Turns Lua tables that describe Unity objects into the objects themselves, in place.
 * TransUOItoObj first checks that no descriptor sits in a table's array part, then walks its
 * string-keyed entries. A table whose metatable is the U3dObjGetterInfo table is a descriptor and
 * is resolved by _subProcOneUOI; any other table is recursed into with the same parent. Each
 * result replaces its descriptor under the same key and is also copied into fRecTable when that
 * key is still empty there. A static list of tables in progress stops reference cycles within one
 * top-level call and is reset when that call ends.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

using LuaInterface;
using LuaFramework;
using Game.Utility;


namespace ElvoLix.ToU3dHook
{
    public static class HookerFuncs
    {

        const string C_DefaultTypeName = "GameObject";
        const string C_YaciClassKey= "IsYaciClass";
        const string C_YaciStaticKey= "static";
        const string C_YaciInstKey= "instance";
        /// <summary>
        /// An idx value that asks for every matching component instead of one.
        /// </summary>
        const int C_IndexGetAll = 255;

        //必須透過lua程式碼中readRequire而的的LuaTable，以確保取得對應的Meta Table
        static LuaTable _tU3dHookMeta = null;

        /// <summary>
        /// Tables visited during the current top-level TransUOItoObj call; it is null whenever no
        /// call is running, so creating it marks the outermost call.
        /// </summary>
        static List<LuaTable> _tOnceProcTabList;

        static LuaManager _fLuaMgr = null;
        static LuaManager FLuaMgr
        {
            get
            {
                if (null == _fLuaMgr) { _fLuaMgr = HLUA.Runtime_LuaMgr; }

                return _fLuaMgr;
            }
        }

        /// <summary>
        /// Loads the descriptor metatable lazily, first from the value returned by requiring
        /// HLua/U3dObjGetterInfo.lua, then from the global table of the same name. While it is
        /// still null each access tries again; once found it is cached.
        /// </summary>
        static LuaTable U3dObjGetterInfo
        {
            get
            {
                if (null == _tU3dHookMeta && null != FLuaMgr && null != FLuaMgr.CurrState)
                {
                    object[] aryRes = FLuaMgr.CurrState.DoRequire("HLua/U3dObjGetterInfo.lua");
                    if (null != aryRes && aryRes.Length > 0 && null != aryRes[0]) { _tU3dHookMeta = aryRes[0] as LuaTable; }

                    if (null == _tU3dHookMeta) { _tU3dHookMeta = FLuaMgr.CurrState.GetTable("U3dObjGetterInfo", true); }
                }

                return _tU3dHookMeta;
            }
        }

        /// <summary>
        /// For a table marked IsYaciClass whose static field is a table, moves to that static
        /// table. With bGetInstance it then moves into an instance field if that is a table.
        /// Otherwise the input comes back unchanged, and null gives null.
        /// </summary>
        public static LuaTable GetYaciTable(LuaTable fLuaTable, bool bGetInstance = false)
        {
            if (null == fLuaTable) { return null; }

            if (null != fLuaTable[C_YaciClassKey] && null != fLuaTable[C_YaciStaticKey]
                && fLuaTable[C_YaciStaticKey] is LuaTable)
            { fLuaTable = fLuaTable[C_YaciStaticKey] as LuaTable; }

            if (bGetInstance
                && null != fLuaTable && null != fLuaTable[C_YaciInstKey] && fLuaTable[C_YaciInstKey] is LuaTable)
            { fLuaTable = fLuaTable[C_YaciInstKey] as LuaTable; }

            return fLuaTable;
        }


        /// <summary>
        /// Null gives strDefault when one is supplied, otherwise null plus an error count; any
        /// non-string value, numbers included, also counts as an error.
        /// </summary>
        static string subObjToStr(object o, ref int iErrCount, string strDefault = null)
        {
            if (null == o)
            {
                if (null != strDefault) { return strDefault; }
                else { ++iErrCount; return null; }
            }

            if (!(o is string)) { ++iErrCount; return null; }
            return Convert.ToString(o);
        }

        /// <summary>
        /// Returns the number as an int, or -1 plus an error count when the value is missing or not
        /// numeric.
        /// </summary>
        static int subObjToint(object o, ref int iErrCount)
        {
            if (null == o) { ++iErrCount; return -1; }
            if (!GlobalFunc.ObjIsNumber(o)) { ++iErrCount; return -1; }

            return Convert.ToInt32(o);
        }

        /// <summary>
        /// Resolves one descriptor. name and idx are required and tp defaults to GameObject, so a
        /// descriptor missing name or idx resolves to null. Lookups run in order and the first hit
        /// wins: the bundle record; for GameObject, the parent itself when name is empty or else
        /// the named child; a tp component on the parent when name is empty or on the named child;
        /// and finally, when idx is 0 or more, indexed lookups.
        /// </summary>
        static UnityEngine.Object _subProcOneUOI(GameObject oParent, LuaTable fTab, CHLuaU3dRec cBundleRec, int iShrinkLv)
        {
            //解析spec table
            int iErrorCount = 0;
            string strObjName = subObjToStr(fTab["name"], ref iErrorCount, null);
            string strTypeName = subObjToStr(fTab["tp"], ref iErrorCount, C_DefaultTypeName);
            int iIdx = subObjToint(fTab["idx"], ref iErrorCount);
            if (0 < iErrorCount) { return null; } //有你當解還要我解?

            if (!oParent)
            {
                if (HLUA.IsDeveLogLuaGame) { HLUA.LogWarning(string.Format("物件轉換發生錯誤: 父親物件(oParent)不存在. 內容參數{0},{1},{2}", strObjName, strTypeName, iIdx)); }
                return null;
            }

            UnityEngine.Object oRet = null;

            if (cBundleRec)
            {
                oRet = cBundleRec.DoRunTimeFind(strObjName, strTypeName);
                if (oRet) { return oRet; }
            }

            if (strTypeName.Equals(C_DefaultTypeName))
            {
                if (string.IsNullOrEmpty(strObjName)) { return oParent; }

                oRet = GlobalFunc.FindObjChild(oParent, strObjName, true);
                if (oRet) { return oRet; }
            }

            if (string.IsNullOrEmpty(strObjName)) { oRet = oParent.GetComponent(strTypeName); }
            if (oRet) { return oRet; }

            oRet = GlobalFunc.GetChildComponent(strTypeName, oParent, strObjName, true);
            if (oRet) { return oRet; }

            if (iIdx >= 0)
            {
                // For idx 255 every match is passed to _tempAryObj.put; _subTransDictTab compares
                // the result with _tempAryObj.Instance and, on a match, stores the value from pop
                // instead.
                if (C_IndexGetAll == iIdx)
                { oRet = _tempAryObj.put(GlobalFunc.GetOneChildComponents(oParent, strObjName, strTypeName, iShrinkLv)); }
                else
                {
                    oRet = GlobalFunc.IdxGetChildComponent(oParent, strObjName, iIdx, strTypeName, true);
                    if (!oRet) { oRet = GlobalFunc.IdxGetOneChildComponent(oParent, strObjName, strTypeName, iIdx, iShrinkLv); }
                }
            }

            if (!oRet && HLUA.IsDeveLogLuaGame) { HLUA.LogWarning(strTypeName + " " + strObjName + " 找不到"); }

            return oRet;
        }

        /// <summary>
        /// Throws when any entry in fTarget's array part is a descriptor, naming the first one's
        /// name and tp; plain values and other tables there are allowed.
        /// </summary>
        static void _subWarnAryTab(LuaTable fTarget)
        {

            using (LuaArrayTable aryTab = fTarget.ToArrayTable())
            {
                if (null == aryTab || 0 >= aryTab.Length) { return; }

                string strWarn = string.Empty;

                foreach (object eachOBj in aryTab)
                {
                    if (!(eachOBj is LuaTable)) { continue; }
                    LuaTable eachLudTab = eachOBj as LuaTable;

                    if (eachLudTab.GetMetaTable() == U3dObjGetterInfo)
                    {
                        strWarn = " PATH=" + eachLudTab["name"] + ", Type=" + eachLudTab["tp"];
                        break;
                    }
                }

                if (!string.IsNullOrEmpty(strWarn))
                { throw new Exception("Unity Object Info 不支援使用 array (index to object)的方法搜尋! + 內容  " + strWarn); }
            }
        }

        /// <summary>
        /// Only string keys holding tables are handled; other entries are left as they are.
        /// </summary>
        static void _subTransDictTab(LuaTable fTarget, GameObject oParent, CHLuaU3dRec cBundleRec, LuaTable fRecTable, int iShrinkLv)
        {
            using (LuaDictTable dicTab = fTarget.ToDictTable())
            {
                if (null == dicTab) { return; }

                LuaTable fEachTab = null;

                foreach (DictionaryEntry eachData in dicTab)
                {
                    int iError = 0;
                    string strKey = subObjToStr(eachData.Key, ref iError, null);
                    if (0 < iError) { continue; }


                    if (!(eachData.Value is LuaTable)) { continue; }

                    fEachTab = eachData.Value as LuaTable;
                    if (null == fEachTab) { continue; }

                    // Descriptors are recognized by reference comparison with U3dObjGetterInfo, so
                    // they must carry that exact metatable.
                    if (fEachTab.GetMetaTable() != U3dObjGetterInfo)
                    { TransUOItoObj(fEachTab, oParent, cBundleRec, fRecTable, iShrinkLv); continue; } //由於沒有Meta Table包裝，這些Lua Table會是網下alloc table尋找的依據，因此這裏會用遞迴往下呼叫

                    UnityEngine.Object oObjInfo = _subProcOneUOI(oParent, fEachTab, cBundleRec, iShrinkLv);

                    fTarget[strKey] = oObjInfo;
                    object oStored = oObjInfo;
                    if (null != oObjInfo && oObjInfo == _tempAryObj.Instance)
                    { oStored = _tempAryObj.pop(); fTarget[strKey] = oStored; }

                    // fRecTable keeps the first object written under a key; because nested tables
                    // share it, a later entry with the same key at any depth does not overwrite
                    // it.
                    if (null != fRecTable && null == fRecTable[strKey])
                    { fRecTable[strKey] = oStored; }
                }
            }
        }

        public static void TransUOItoObj(LuaTable fTarget, GameObject oParent, CHLuaU3dRec cBundleRec, LuaTable fRecTable, int iShrinkLv = 0)
        {
            if (U3dObjGetterInfo == null)
            {
                if (HLUA.IsDeveLogLuaGame) { HLUA.LogWarning("無法取得定義用的 U3dObjGetterInfo LuaTable，終止轉譯"); }
                return;
            }

            if (null == fTarget) { return; }

			bool bIsMasterCall = false; //判斷是否第一次call.
			if(null == _tOnceProcTabList) //如果是null就是第一次
			{ 
				_tOnceProcTabList = new List<LuaTable>(); 
				bIsMasterCall = true;
			}
			else if(_tOnceProcTabList.Contains(fTarget)) //如果已經存在記錄，表示正在處理，需要丟棄這次遞迴，以避免lua中有reference的情狀
				{ return; }
			
			_tOnceProcTabList.Add(fTarget); //加入紀錄

            // The finally block resets the visit list even when _subWarnAryTab throws, so the next
            // top-level call starts fresh.
            try
            {
                _subWarnAryTab(fTarget);
                _subTransDictTab(fTarget, oParent, cBundleRec, fRecTable, iShrinkLv);
            }
            finally
            {
			    if(bIsMasterCall) //如果是第一次，需要再全部執行完後，將資料清空
			    {
				    _tOnceProcTabList.Clear();
				    _tOnceProcTabList = null;
			    }
            }
        }

        //有綁定 HLuaBehaviour for lua script
        public static void TransUOItoObj(LuaTable fTarget, HLuaBehaviour cBundleScript, LuaTable fRecTable, int iShrinkLv = 0) { TransUOItoObj(fTarget, cBundleScript ? cBundleScript.gameObject : null, cBundleScript ? cBundleScript.U3dObjRec : null, fRecTable, iShrinkLv); }

        /// <summary>
        /// Supplies the U3dObjRec of an HLuaBehaviour on oMaster when one exists; without it,
        /// resolution searches only oMaster's hierarchy.
        /// </summary>
        public static void TransUOItoObj(LuaTable fTarget , GameObject oMaster, LuaTable fRecTable , int iShrinkLv = 0)
        {
            CHLuaU3dRec cBundleRec = null;
            if(oMaster)
            {
                HLuaBehaviour cBundleScript = oMaster.GetComponent<HLuaBehaviour>();
                if(cBundleScript)
                { cBundleRec = cBundleScript.U3dObjRec; }
            }

            TransUOItoObj(fTarget, oMaster, cBundleRec, fRecTable, iShrinkLv);
        }
    }
}
