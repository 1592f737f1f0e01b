/*
 * Keeps a keyed registry of Unity objects that Lua code can fetch by name. The serialized FRecList
 * holds the records, and FRecMap is a dictionary built from it on demand, with _bMapDone marking
 * that cache as current. Add, Remove and Modify edit the list and clear the flag, and the next
 * RefreshMap, which Add, Remove and DoRunTimeFind call, rebuilds the map. DoRunTimeFind can also
 * require that the found object has an exact type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ElvoLix.ToU3dHook
{
    /// <summary>
    /// 快速的將其他功能性的物件給記錄下來讓LUA程式碼可以取得
    /// 單一性的單例類別.
    /// </summary>
    [Serializable]
    public class CHLuaU3dRec : CBaseSmallObj
    {
        private HLuaBehaviour _parent;
        private bool _bMapDone;
        [SerializeField]
        public List<RHLuaRec> FRecList;
        /// <summary>
        /// Neither this field nor _bMapDone is serialized by Unity, so a loaded instance rebuilds
        /// the map from FRecList on first use.
        /// </summary>
        private Dictionary<string, RHLuaRec> _mRecMap;

        public static CHLuaU3dRec Create ( HLuaBehaviour cParent )
        {
            // Returns null when there is no parent, so callers must check the result.
            if ( !cParent )
                return null;

            CHLuaU3dRec reGive = ScriptableObject.CreateInstance<CHLuaU3dRec>();
            reGive._parent = cParent;
            reGive.FRecList = new List<RHLuaRec>();

            return reGive;
        }//func_end

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }//func_end

        /// <summary>
        /// 紀錄Prefab實例化時需要被取用Lua功能的表格
        /// </summary>
        public Dictionary<string, RHLuaRec> FRecMap
        {
            get
            {
                if ( _mRecMap == null )
                    _mRecMap = new Dictionary<string, RHLuaRec>();
                return _mRecMap;
            }//get_end
        }

        /// <summary>
        /// 自動進行比對，發現Key資料不統一時更新Key序列.
        /// </summary>
        public void RefreshMap()
        {
            // Skipped while the cache is current; every edit clears _bMapDone to force the next
            // rebuild.
            if ( _bMapDone )
                return;

            FRecMap.Clear();
            // With no records the map is left empty and the flag stays unset, so this check
            // repeats on each call.
            if ( FRecList == null )
                return;
            if ( FRecList.Count <= 0 )
                return;
            for ( int i = 0; i < FRecList.Count; i++ )
            {
                // Dictionary.Add throws on a repeated key, so FRecList must hold unique keys; Add
                // and Modify keep keys unique for this reason.
                FRecMap.Add(FRecList[i].KEY, FRecList[i]);
            }//for_end

            _bMapDone = true;
        }//func_end

        #region InterFace Functions.
        /// <summary>
        /// Key不可以重複,
        /// 透過UniqueName的方式添加進檢查使用表格
        /// </summary>
        /// <param name="strKey"></param>
        /// <param name="o"></param>
        public void Add(string strKey, UnityEngine.Object o)
        {
            //假如沒有UniqueName就不作存儲
            if (string.IsNullOrEmpty(strKey))
            {
                HLUA.LogWarning("新增記載的物件名稱不可為空");
                return;
            }//if_end

            RefreshMap();
            if (FRecMap.ContainsKey(strKey))
            {
                // An existing key is replaced in place and keeps its list position, rather than
                // being added a second time.
                int iIdx = FRecList.IndexOf(FRecMap[strKey]);
                if (iIdx >= 0)
                    FRecList[iIdx] = new RHLuaRec(strKey, o);
                _bMapDone = false;
            }
            else
            {
                //檢查是否有重複了，重複了就把內容修改
                //不重複就加進去
                FRecList.Add(new RHLuaRec(strKey, o));
                _bMapDone = false;
            }//if_end
        }//func_end

        /// <summary>
        /// 透過名稱移除記載檢查使用表格
        /// </summary>
        /// <param name="strKey"></param>
        public void Remove(string strKey)
        {
            if ( string.IsNullOrEmpty(strKey) )
                return;

            RefreshMap();
            if ( !FRecMap.ContainsKey(strKey) )
                return;

            RHLuaRec oldRec = FRecMap[strKey];
            // Removes the first list entry equal to the mapped record; the map itself is rebuilt
            // on the next call.
            FRecList.Remove(oldRec);
            _bMapDone = false;
        }//func_end

        /// <summary>
        /// 透過Index修改名單中的某一筆內容
        /// </summary>
        /// <param name="iIdx"></param>
        /// <param name="rOne"></param>
        public void Modify(int iIdx, RHLuaRec rOne)
        {
            // Out-of-range indexes are ignored without a log entry.
            if ( iIdx < 0 || iIdx >= FRecList.Count )
                return;
            //如果要修改的名稱是空的表示說要拿掉這個record
            if ( string.IsNullOrEmpty(rOne.KEY) )
            {
                // An empty key deletes the record at that index instead of storing the new one.
                FRecList.RemoveAt(iIdx);
            }
            else
            {
                // A key already used at another index is refused without any change: with records
                // A and B, passing a B-keyed record for index 0 leaves the list as it was. Reusing
                // a key at its own index is allowed.
                int iDup = FRecList.FindIndex(r => r.KEY == rOne.KEY);
                if ( iDup >= 0 && iDup != iIdx )
                    return;
                FRecList[iIdx] = rOne;
            }//if_end

            _bMapDone = false;
        }//func_end

        #endregion

        /// <summary>
        /// 透過一個KEY來找到要用的物件
        /// </summary>
        /// <param name="strKEY"></param>
        /// <param name="strTypeName"></param>
        /// <returns></returns>
        public UnityEngine.Object DoRunTimeFind ( string strKEY, string strTypeName = null )
        {
            if ( string.IsNullOrEmpty(strKEY) )
                return null;

            RefreshMap();

            if ( !FRecMap.ContainsKey(strKEY) )
                return null;
            if ( string.IsNullOrEmpty(strTypeName) )
                return FRecMap[strKEY].Obj;

            // 類型匹配不符合,取用物件不回傳.
            Type tTypeFind = Type.GetType(strTypeName);
            // Type.GetType returns null for a name it cannot resolve, and in that case the object
            // is returned without any type check.
            if ( tTypeFind != null )
            {
                // Exact type match only, so a derived type is rejected. A null Obj gives null.
                if ( FRecMap[strKEY].Obj == null || FRecMap[strKEY].Obj.GetType() != tTypeFind )
                    return null;
            }//if_end

            return FRecMap[strKEY].Obj;
        }//func_end

        [Serializable]
        public struct RHLuaRec
        {
            /// <summary>
            /// KEY就是實際上的player在os操作者心目中名稱
            /// </summary>
            public string KEY;
            public UnityEngine.Object Obj;

            /// <summary>
            /// 建構者由外部傳入名稱時，進行追加紀錄動作
            /// </summary>
            /// <param name="strKey"></param>
            public RHLuaRec(string strKey, UnityEngine.Object oRec)
            {
                KEY = strKey;
                Obj = oRec;
            }//func_end

            /// <summary>
            /// Compares the key text and the object; the object comparison uses Unity's equality
            /// operator for UnityEngine.Object.
            /// </summary>
            public bool Equals(RHLuaRec rElse)
            {
                return (
                        rElse.KEY == KEY &&
                         rElse.Obj == Obj
                       );
            }//func_end

            internal KeyValuePair<string, UnityEngine.Object> ToPair()
            {
                KeyValuePair<string, UnityEngine.Object> reGive = new KeyValuePair<string,UnityEngine.Object>(
                    KEY ,   Obj
                    );
                return reGive;
            }//func_end

            /// <summary>
            /// 意思與==預算一樣
            /// </summary>
            /// <param name="oRec"></param>
            internal void DoModify(UnityEngine.Object oRec)
            {
                // As a struct method it changes only the instance it is called on, so a record
                // read from FRecList or FRecMap is a copy that must be written back.
                if ( oRec != Obj )
                    Obj = oRec;
            }//func_end
        }//class_end
    }//class_end
}//namespace_end
