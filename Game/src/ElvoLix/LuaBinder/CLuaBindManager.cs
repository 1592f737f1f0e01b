/*
 * Routes UI events on GameObjects to Lua functions, combining bindings loaded through the shared
 * data manager with bindings added at run time. Each bound object is stored in mtObjList, and its
 * run-time binder sits in mtRTObjMap under the same list position, so the two collections must
 * always change together. OutterDoBindRT_Name and OutterDoBindRT_Func check their input, turn the
 * trigger number into an event flag and add a bind to the object's binder. When an event reaches
 * TryCallObjLinkFunc, stored bindings for the object's path and name are gathered first and
 * run-time ones are appended; BindCallLua then runs each in that order. DoRefreshRTBind drops
 * entries whose objects were destroyed and shifts later keys down so positions stay aligned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LuaInterface;
using LitJson;
using UnityEngine;
using Game.Utility;

namespace ElvoLix.LuaBinder
{
    /// <summary>
    /// 運用額外掛在UI prefab下用來掛Lua功能委派的腳本時，
    /// 因為在GameObject的魔力下不會自動推送回Monobehavior進行初始化。
    /// </summary>
    public class CLuaBindManager : MonoBehaviour
    {
        /// <summary>
        /// 儲存使用哪一個Lua編譯單位編譯出來的
        /// </summary>
        CLuaBindDataMgr FDataMgr;
        /// <summary>
        /// Mapping集中用.
        /// </summary>
        List<GameObject> mtObjList;
        /// <summary>
        /// The key is the object's index in mtObjList, not an instance ID; lookups do IndexOf on
        /// the list and then read this map, so every removal from the list must re-key all later
        /// entries.
        /// </summary>
        Dictionary<int, CRunTimeBind> mtRTObjMap;


        /// <summary>
        /// Taken when records are added or removed; OnDestroy sets it to null, and a lock statement
        /// on null throws, so no locking call may run after destruction.
        /// </summary>
        private object _locker = new object();

        void Awake()
        {
            // Unity's bool check treats an unassigned or destroyed manager as missing, so a
            // manager is fetched or created only in that case.
            if ( !FDataMgr )
                FDataMgr = CLuaBindDataMgr.GetCompOrCreate();

            mtObjList = new List<GameObject>();
            mtRTObjMap = new Dictionary<int, CRunTimeBind>();
        }//func_end

        void OnDestroy()
        {
            FDataMgr = null;
            // Runs while the collections still exist; after the nulls below, ClearAllMap would
            // find nothing to destroy.
            ClearAllMap();

            mtObjList = null;
            mtRTObjMap = null;
            _locker = null;
        }//func_end
        void ClearAllMap()
        {
            if (mtObjList != null)
                mtObjList.Clear();
            if ( mtRTObjMap != null )
            {
                // Each binder is destroyed, but the GameObjects in mtObjList are not; only the
                // list's references to them are cleared.
                foreach (var item in mtRTObjMap)
                {
                    CRunTimeBind tRTInst = item.Value;
                    GlobalFunc.DestroyAndGC(tRTInst, false, false, false);
                }//if_end
                mtRTObjMap.Clear();
            }//if_end
        }//func_end

        /// <summary>
        /// 如果有非預期的欄位需要使用掛Lua的功能時，必須呼叫這個方法進行刷新。
        /// </summary>
        public void DoDataReset()
        {
            // Run-time binds are dropped along with the reload of stored data, so anything bound
            // through OutterDoBindRT_Name or OutterDoBindRT_Func must be bound again after a
            // reset.
            ClearAllMap();
            FDataMgr.DoLoadDatas();
        }//func_end

        /// <summary>
        /// 檢查記錄到的GameObject是不是都已經被正常銷毀,
        /// 遊戲流程呼叫劇烈時可能會導致Object在預期之外被砍到
        /// 可以使用這個方法來安排定期的檢查
        /// </summary>
        public void DoRefreshRTBind()
        {
            if (mtObjList == null)
                return;
            if ( mtObjList.Count <= 0 )
                return;

            List<int> reIDXs = new List<int>();
            // Positions are collected in ascending order; they are removed later starting from the
            // highest.
            for ( int i = 0; i < mtObjList.Count; i++ )
            {
                // Unity's bool operator reports a destroyed object as false, so this finds entries
                // whose GameObject is gone even though the reference itself is not null.
                if ( !mtObjList[i] )
                {
                    reIDXs.Add(i);
                }//if_end
            }//for_end
            if ( reIDXs.Count <= 0 )
                return;

            //如果遇到要刪除東西就把所有東西都暫時鎖住
            lock (_locker)
            {
                // Going from the highest position down keeps the lower recorded positions valid,
                // because each removal only shifts entries after it. Example: with five objects
                // and dead ones at 1 and 3, removing 3 moves 4 to 3, then removing 1 moves 2, 3, 4
                // to 1, 2, 3.
                for (int i = reIDXs.Count - 1; i >= 0; i--)
                {
                    int reIdx = reIDXs[i];
                    CRunTimeBind tRTInst = mtRTObjMap[reIdx];

                    if (tRTInst)
                    {
                        GlobalFunc.DestroyAndGC(tRTInst, false, false, false);
                    }//if_end
                    mtRTObjMap[reIdx] = null;
                    mtRTObjMap.Remove(reIdx);
                    mtObjList.RemoveAt(reIdx);

                    //讓後面的記錄跟著物件列表的索引往前移
                    for (int k = reIdx + 1; k <= mtObjList.Count; k++)
                    {
                        // After RemoveAt the list count is one less, so k runs up to the new
                        // Count, which is the last old key. Example: five objects, remove index 1,
                        // new Count 4, so keys 2, 3, 4 become 1, 2, 3.
                        mtRTObjMap[k - 1] = mtRTObjMap[k];
                        mtRTObjMap.Remove(k);
                    }//for_end
                }//for_end
            }//lock_end
        }//func_end

        #region helper about managering

        /// <summary>
        /// Turns a trigger ordinal into a single-bit flag. The input is cast through
        /// E_AvailTrigWayNum, and any value other than None becomes 1 shifted left by it, so an
        /// input of 3 yields the flag whose value is 8. Failures are logged and reported as None,
        /// which callers treat as invalid.
        /// </summary>
        E_EventTrigWay InputWayNumTransEnum( int iTrigWay )
        {
            E_AvailTrigWayNum eTrigWayInput = E_AvailTrigWayNum.None;
            E_EventTrigWay eConverted = E_EventTrigWay.None;

            try
            {
                eTrigWayInput = (E_AvailTrigWayNum)iTrigWay;
                if ( eTrigWayInput == E_AvailTrigWayNum.None )
                {
                    return E_EventTrigWay.None;
                }//if_end

                int iWayNum = (int)eTrigWayInput;
                eConverted = (E_EventTrigWay)( (int)1 << (byte)iWayNum );
            }
            catch ( Exception e )
            {
                HLUA.LogError(this, e);
                return E_EventTrigWay.None;
            }//try_end

            return eConverted;
        }//func_end

        /// <summary>
        /// 將一個遊戲物件轉換到可儲存的資訊
        /// </summary>
        /// <param name="oTar">要記錄的物件</param>
        /// <returns></returns>
        CRunTimeBind _ObjToBinder(GameObject oTar)
        {
            CRunTimeBind tRTInst = null;
            // An object that is already recorded gets its existing binder back, so repeated binds
            // on one object accumulate in one binder. Otherwise the object is appended and a new
            // binder is stored under its new position.
            int iExist = mtObjList.IndexOf(oTar);
            if (iExist >= 0)
            {
                //重複執行功能不作事.
                tRTInst = mtRTObjMap[iExist];
            }
            else
            {
                //新增記錄,對記錄的修改要上執行緒鎖.
                lock (_locker)
                {
                    mtObjList.Add(oTar);
                    // The object was just appended and was not present before, so IndexOf returns
                    // the last position, Count - 1.
                    iExist = mtObjList.IndexOf(oTar);

                    tRTInst = CRunTimeBind.Create();
                    mtRTObjMap.Add(iExist, tRTInst);
                }//lock_end
            }//if_end

            return tRTInst;
        }//func_end

        #endregion

        /// <summary>
        /// Binds a Lua function that is looked up by unit and function name at call time. It
        /// returns false for a missing object, an empty function name, an invalid trigger, or when
        /// the binder refuses the bind as a duplicate. An empty unit name is not rejected here.
        /// </summary>
        public bool OutterDoBindRT_Name(GameObject oTar, string strLuaUnitName, string strLuaFuncName,
                                        int iTrigWay, params object[] args)
        {
            if (!oTar)
                return false;
            if ( string.IsNullOrEmpty(strLuaFuncName) )
                return false;

            //取得input的事件觸發代號
            E_EventTrigWay eTrigWay = InputWayNumTransEnum(iTrigWay);
            if (eTrigWay == E_EventTrigWay.None)
            {
                HLUA.LogError(oTar.name + "綁Lua功能 " + strLuaFuncName + " ，使用了無效的觸發方式 " + iTrigWay.ToString());
                return false;
            }//if_end

            CRunTimeBind tRTInst = _ObjToBinder(oTar);
            if (!tRTInst)
                return false;
            RRunTimeBind rExistLuaFunc = new RRunTimeBind(strLuaUnitName, strLuaFuncName, true, args);
            return tRTInst.AddLuaBind(eTrigWay, rExistLuaFunc);
        }//func_end

        /// <summary>
        /// 將一個執行期的Lua Function註冊給一個GameObject，之後可以透過呼叫這個GameObject的
        /// OnTryCallLinkedFunc方法來觸發Lua Function.
        /// bool InputIsWithSender = 是否要把送入的GameObject夾帶在Lua Function的傳入參數列中。
        /// </summary>
        /// <param name="oTar"></param>
        /// <param name="fFunc"></param>
        /// <param name="iTrigWay"></param>
        /// <param name="args"></param>
        public bool OutterDoBindRT_Func(GameObject oTar, LuaFunction fFunc,
                                        int iTrigWay, params object[] args)
        {
            // Follows the same flow as the name-based bind, but keeps the LuaFunction itself, so
            // the call goes to that function object rather than through a name lookup.
            if (!oTar)
                return false;
            if (fFunc == null)
                return false;

            //取得input的事件觸發代號
            E_EventTrigWay eTrigWay = InputWayNumTransEnum(iTrigWay);
            if (eTrigWay == E_EventTrigWay.None)
            {
                HLUA.LogError(oTar.name + "綁Lua功能 " + fFunc.name + " ，使用了無效的觸發方式 " + iTrigWay.ToString());
                return false;
            }//if_end

            CRunTimeBind tRTInst = _ObjToBinder(oTar);
            if (!tRTInst)
                return false;
            RRunTimeBind rExistLuaFunc = new RRunTimeBind(fFunc, true, args);
            return tRTInst.AddLuaBind(eTrigWay, rExistLuaFunc);
        }//func_end

        /// <summary>
        /// 進行執行期的取出，準備交給資料的方法
        /// 這個方法一旦取到了記錄中的對應內容之後，就會直接修改傳進來的對應內容的記錄。
        /// </summary>
        /// <param name="oGo"></param>
        /// <param name="eWay"></param>
        /// <param name="tRefList"></param>
        void GetLuaRunTimeBind(GameObject oGo, E_EventTrigWay eWay, ref List<RRunTimeBind> tRefList)
        {
            if (!oGo)
                return;
            int iExist = mtObjList.IndexOf(oGo);
            if (iExist < 0)
                return;

            CRunTimeBind tRTInst = mtRTObjMap[iExist];
            if (!tRTInst)
                return;

            List<RRunTimeBind> lstRBind = tRTInst.FindBind(eWay);

            if ( lstRBind != null )
            {
                // A null incoming list is replaced by a new one. A non-null list, such as the one
                // returned by FDataMgr, is appended to in place.
                if ( tRefList == null )
                    tRefList = new List<RRunTimeBind>();
                for ( int i = 0; i < lstRBind.Count; i++ )
                {
                    tRefList.Add(lstRBind[i]);
                }//for_end
            }//if_end
        }//func_end

        /// <summary>
        /// 嘗試去呼叫被綁定過Lua 功能的程式
        /// 當一般C#寫法接受到有某個遊戲物件被觸發時，就會呼叫這個被塞到物件裡的ToTargetObject的
        /// Monobehavior的方法.
        /// </summary>
        /// <param name="oGo"></param>
        /// <param name="eWay"></param>
        public void TryCallObjLinkFunc(GameObject oGo, E_EventTrigWay eWay)
        {
            if (eWay == E_EventTrigWay.None)
                return;
            if (!oGo)
                return;
            // Nothing runs until the data manager reports ready, including run-time binds that
            // need no stored data.
            if (!FDataMgr || !FDataMgr.IsReady)
                return;

            oGo = CBindFunc.GetObjByComponentFilter(oGo);
            if (!oGo)
                return;

            // Objects without a parent path are skipped entirely, so run-time binds on them never
            // fire either.
            string strParentPath = CBindFunc.GetParentPathOfObj(oGo);
            if (string.IsNullOrEmpty(strParentPath))
                return;

            //將編輯器期的物件查詢，跟執行期的物件查詢修改為分別累加.
            List<RRunTimeBind> lstRTBind = FDataMgr.GetRunTimeBind(strParentPath, oGo.name, eWay);
            // Run-time binds are appended after the stored ones, so they are called after them.
            GetLuaRunTimeBind(oGo, eWay, ref lstRTBind);

            if (lstRTBind == null)
                return;
            if ( lstRTBind.Count <= 0 )
                return;

            //找到是正常化資料狀態.
            for (int ii = 0; ii < lstRTBind.Count; ii++)
                BindCallLua(oGo, lstRTBind[ii]);
        }//func_end

        /// <summary>
        /// Builds the argument array and calls the Lua function. Exceptions are caught and logged
        /// here, so one failing bind does not stop the rest of the loop in TryCallObjLinkFunc.
        /// </summary>
        void BindCallLua(GameObject oGo, RRunTimeBind rBind)
        {
            try
            {
                // Without a sender, the stored array is passed as it is, which may be null.
                object[] reArgs = rBind.CallArgs;
                if (rBind.IsWithSender)
                {
                    int iArgsLen = 0;
                    if (rBind.CallArgs != null)
                        iArgsLen = rBind.CallArgs.Length;

                    // With a sender, the object goes first and the stored arguments follow:
                    // CallArgs {a, b} becomes {oGo, a, b}, and null CallArgs becomes {oGo}.
                    reArgs = new object[iArgsLen + 1];
                    reArgs[0] = oGo;
                    if (iArgsLen > 0)
                    {
                        for (int i = 0; i < rBind.CallArgs.Length; i++)
                        {
                            reArgs[i + 1] = rBind.CallArgs[i];
                        }//for_end
                    }//if_end
                }//if_end

                #region Call Real Lua Function
                // Any other call type is skipped without a log entry.
                switch (rBind.AvailableType)
                {
                    case E_CallLuaType.byFuncLink:
                        rBind.LuaFunc.Call(reArgs);
                        break;
                    case E_CallLuaType.byNameString:
                        HLUA.CallMethod(rBind.LuaUnitName, null, rBind.LuaFuncName, reArgs);
                        break;
                    default:
                        break;
                } //switch_end
                #endregion

            }
            catch ( Exception e )
            {
                HLUA.LogError(this, e);
            }//try_end
        }//func_end
    }//class_end
}//namespace_end
