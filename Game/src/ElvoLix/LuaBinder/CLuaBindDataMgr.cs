/*
 * Keeps two lookup tables filled from two downloaded asset bundles: UI bind records grouped by
 * lowercased parent path and then by lowercased object name, and Lua function records keyed by
 * numeric ID. GetCompOrCreate finds or attaches the single component. Awake builds the empty maps,
 * and DoLoadDatas clears them, resets the ready bits and requests both downloads. Each download
 * callback, success or failure, sets one bit of mbLoaded and on success parses that bundle's JSON
 * array into its table. GetRunTimeBind then joins the two tables, turning the binds for one UI
 * object into Lua call descriptions.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LitJson;
using Game.Utility;
using ElvoLix.Download;

namespace ElvoLix.LuaBinder
{
    public class CLuaBindDataMgr : MonoBehaviour
    {
        #region Const or Static Porperty
        /// <summary> DataReader轉譯資料時的字串樣板 </summary>
        private const string C_ReadErrMsgFmt = "檔案{0} 第{1}筆讀取發生錯誤 原因:{2}";
        /// <summary>
        /// Cached by GetCompOrCreate; a destroyed component tests false under Unity's object
        /// comparison, so the lookup runs again after it is destroyed.
        /// </summary>
        private static CLuaBindDataMgr _instance = null;
        #endregion

        #region Property
        /// <summary>
        /// Bit 0x01 is set for the bind data and 0x02 for the function data, so 0x03 means both
        /// downloads have reported back; failures set the bits too, so ready does not mean both
        /// loaded.
        /// </summary>
        public bool IsReady { get { return mbLoaded == 0x03; } }
        /// <summary>
        /// Hands out the live dictionary itself, so callers see later reloads and can change its
        /// contents.
        /// </summary>
        internal Dictionary<int, ROneLuaFuncInfo> FuncDetailMap { get { return m_tIdToFuncMap; } }
        #endregion

        #region Single variable
        // 儲存綁定資料，
        // 為了便於查詢，對第一層(上層Path) 與第二層(對象名稱) 分別以Dictionary作Key的挑選
        // 然後為防止錯誤的物件資料重複註冊，最後才是以List形式聚集連結的UI對象
        private Dictionary<string, Dictionary<string, List<COneLuaBindedData>>> m_tObjPathNameBindedMap;
        // 對照FuncID屬性 之功能ID 取得功能資料的實體資料(可以包含多次註冊相同FuncID使其有效，但量不會包含了FuncID的重複)
        private Dictionary<int, ROneLuaFuncInfo> m_tIdToFuncMap;
        // 標記下載執行狀態
        private byte mbLoaded = 0;
        #endregion

        #region Functions
        /// <summary>
        /// Lookup order is the cached field, then any loaded instance in the scene, then a
        /// component on "ElvoLix_Main"; only a freshly added component starts a load, and found
        /// instances are returned as they are.
        /// </summary>
        public static CLuaBindDataMgr GetCompOrCreate()
        {
            if (_instance)
                return _instance;

            _instance = GameObject.FindObjectOfType<CLuaBindDataMgr>();
            if (!_instance)
            {
                // When the component is not found anywhere, it is attached to the object named
                // "ElvoLix_Main". If that object does not exist, the result is null and callers
                // must handle it.
                GameObject obj = GameObject.Find("ElvoLix_Main");
                if (!obj)
                {
                    HLUA.LogError("ElvoLix熱更新框架 功能綁定的掛載容器不存在!");
                    return null;
                }

                _instance = obj.GetComponent<CLuaBindDataMgr>();
                if (!_instance)
                {
                    // DoLoadDatas clears the tables, resets the ready bits and starts the downloads here. Awake
                    // runs during AddComponent, so the maps already exist when this call is made.
                    _instance = obj.AddComponent<CLuaBindDataMgr>();
                    _instance.DoLoadDatas();
                }
            }

            return _instance;
        }
        #endregion

        #region MonoBehaviour
        /// <summary>
        /// The maps must exist before DoLoadDatas or any handler runs; AddComponent calls Awake
        /// before GetCompOrCreate calls DoLoadDatas.
        /// </summary>
        private void Awake()
        {
            m_tObjPathNameBindedMap = new Dictionary<string, Dictionary<string, List<COneLuaBindedData>>>();
            m_tIdToFuncMap = new Dictionary<int, ROneLuaFuncInfo>();
        }
        /// <summary>
        /// After this the maps are null, so any later call into the handlers on this instance would
        /// fail.
        /// </summary>
        private void OnDestroy()
        {
            DoClearBindData();
            DoClearFuncData();

            m_tObjPathNameBindedMap = null;
            m_tIdToFuncMap = null;
        }
        #endregion

        #region Private or Protect Method
        /// <summary>
        /// Inner per-path dictionaries are emptied before the outer one, so anyone still holding an
        /// inner map also sees it empty; the bind objects themselves are not destroyed here, unlike
        /// in HandleDelOneBind.
        /// </summary>
        private void DoClearBindData()
        {
            if (m_tObjPathNameBindedMap == null || m_tObjPathNameBindedMap.Count <= 0)
            {
                return;
            }

            Dictionary<string, List<COneLuaBindedData>> tInOneUIMap;

            foreach (var kvpInOne in m_tObjPathNameBindedMap)
            {
                tInOneUIMap = kvpInOne.Value;
                if (tInOneUIMap == null || tInOneUIMap.Count <= 0)
                    continue;

                tInOneUIMap.Clear();
            }

            m_tObjPathNameBindedMap.Clear();
        }

        private void DoClearFuncData()
        {
            if (m_tIdToFuncMap == null || m_tIdToFuncMap.Count <= 0)
                return;

            m_tIdToFuncMap.Clear();
        }
        #endregion

        #region Load DataFile Method
        /// <summary>
        /// Returns null on success and an error message otherwise; exceptions are caught and
        /// returned as text, so callers must check the string. Example: path "UI/Root" and name
        /// "BtnOK" are stored under "ui/root" then "btnok".
        /// </summary>
        private string HandleAddOneBind(COneLuaBindedData cData)
        {
            if (!cData)
                return "無物件可新增";
            if (string.IsNullOrEmpty(cData.TargetParentPath))
                return "無效的上層物件路徑";
            if (string.IsNullOrEmpty(cData.TargetObjName))
                return "空的物件名稱";

            // 資料路徑與名稱均以小寫，並回去做Key的依據 
            try
            {
                string strPathKey = cData.TargetParentPath.ToLower();
                string strObjName = cData.TargetObjName.ToLower();

                Dictionary<string, List<COneLuaBindedData>> InObjNameMap = null;
                if (m_tObjPathNameBindedMap.ContainsKey(strPathKey))
                {
                    InObjNameMap = m_tObjPathNameBindedMap[strPathKey];
                }
                // A key that maps to a null dictionary gets a new one, which the following block
                // writes back over the null entry.
                if (InObjNameMap == null)
                {
                    InObjNameMap = new Dictionary<string, List<COneLuaBindedData>>();
                }
                //     更新情況 與 新增情況
                if (!m_tObjPathNameBindedMap.ContainsKey(strPathKey))
                {
                    m_tObjPathNameBindedMap.Add(strPathKey, InObjNameMap);
                }
                else
                {
                    m_tObjPathNameBindedMap[strPathKey] = InObjNameMap;
                }

                List<COneLuaBindedData> tBindList = null;
                if (InObjNameMap.ContainsKey(strObjName))
                {
                    tBindList = InObjNameMap[strObjName];
                }
                if (tBindList == null)
                {
                    tBindList = new List<COneLuaBindedData>();
                }
                //     更新情況 與 新增情況
                if (!InObjNameMap.ContainsKey(strObjName))
                {
                    InObjNameMap.Add(strObjName, tBindList);
                }
                else
                {
                    InObjNameMap[strObjName] = tBindList;
                }

                // The same object is never listed twice under one key, but different objects with
                // the same path and name are all kept.
                if (!tBindList.Contains(cData))
                {
                    tBindList.Add(cData);
                }
                return null;
            }
            catch (Exception e)
            {
                return e.ToString();
            }
        }

        /// <summary>
        /// Same return convention as HandleAddOneBind; on success the entry is removed, emptied
        /// containers are pruned, and the object is destroyed.
        /// </summary>
        private string HandleDelOneBind(COneLuaBindedData cData)
        {
            if (string.IsNullOrEmpty(cData.TargetParentPath))
                return "無效的上層物件路徑";
            if (string.IsNullOrEmpty(cData.TargetObjName))
                return "空的物件名稱";

            try
            {
                // 資料路徑與名稱均以小寫，並回去做Key的依據 
                string strPathKey = cData.TargetParentPath.ToLower();
                string strObjName = cData.TargetObjName.ToLower();

                if (!m_tObjPathNameBindedMap.ContainsKey(strPathKey))
                {
                    return "找不到要刪除的PathKey " + strPathKey;
                }

                Dictionary<string, List<COneLuaBindedData>> InObjNameMap = m_tObjPathNameBindedMap[strPathKey];
                // A key holding null is removed as it is found, and the call still reports an
                // error.
                if (InObjNameMap == null)
                {
                    m_tObjPathNameBindedMap.Remove(strPathKey);
                    return "無效的PathKey(已刪除Key)";
                }

                if (!InObjNameMap.ContainsKey(strObjName))
                {
                    return "找不到要刪除的NameKey" + strObjName;
                }
                List<COneLuaBindedData> tBindList = InObjNameMap[strObjName];
                if (tBindList == null)
                {
                    InObjNameMap.Remove(strObjName);
                    return "無效的NameKey(已刪除Key)";
                }

                if (!tBindList.Contains(cData))
                    return "尚無紀錄無該筆資料";

                tBindList.Remove(cData);
                // Pruning keeps no empty list or empty path dictionary, so GetNGUIBindInfos's null
                // result for a missing key also covers a removed last bind.
                if (tBindList.Count <= 0)
                {
                    InObjNameMap.Remove(strObjName);
                    if (InObjNameMap.Count <= 0)
                    {
                        m_tObjPathNameBindedMap.Remove(strPathKey);
                        InObjNameMap = null;
                    }
                }

                // The object is destroyed only when it was actually found and removed; every
                // earlier return leaves it alive.
                GlobalFunc.DestroyAndGC(cData, false, false, false);
                cData = null;
                return null;
            }
            catch (Exception e)
            {
                return e.ToString();
            }
        }

        /// <summary>
        /// Replaces all bind data with the entries of a JSON array; a non-array root leaves the
        /// table empty. Each entry is parsed and added on its own, so a bad entry is logged and the
        /// loop goes on to the next.
        /// </summary>
        private void LoadBindData(TextAsset cText)
        {
            if (!cText)
                return;

            //     先清除舊資料
            this.DoClearBindData();

            // 將文字資料作JSON解析
            JsonData jdMain = JsonMapper.ToObject(cText.text);
            // 只有陣列才往下解析
            if (jdMain.IsArray)
            {
                for (int i = 0; i < jdMain.Count; i++)
                {
                    try
                    {
                        COneLuaBindedData cobTemp = COneLuaBindedData.Create(jdMain, i);
                        //__ 沒有讀取錯誤 才會新增到容器內
                        string strResult = this.HandleAddOneBind(cobTemp);

                        //__ 新增出現錯誤時
                        if (!string.IsNullOrEmpty(strResult))
                        {
                            // The index in the warning is the zero-based position in the JSON
                            // array.
                            HLUA.LogWarning(string.Format(C_ReadErrMsgFmt, "NguiToFuncNum", i, strResult));
                        }
                    }
                    catch (Exception e)
                    {
                        HLUA.LogError(this, e);
                    }
                }
            }

            //__ 解析完畢 如果是有除錯模式則會打印
            if(HLUA.IsDeveLogDataAbout)
                HLUA.Log("讀取綁定資料完畢");
        }

        /// <summary>
        /// Replaces the function table from a JSON array; for duplicate IDs the later entry wins.
        /// Example: entries 0 and 3 both with ID 7 keep entry 3 and warn with index 3.
        /// </summary>
        private void LoadFuncData(TextAsset cText)
        {
            if (!cText)
                return;

            // 先清除舊資料
            this.DoClearFuncData();

            // 解析文字檔
            JsonData jdMain = JsonMapper.ToObject(cText.text);
            // 只有陣列才往下解析
            if (jdMain.IsArray)
            {
                for (int i = 0; i < jdMain.Count; i++)
                {
                    try
                    {
                        ROneLuaFuncInfo rTemp = new ROneLuaFuncInfo(jdMain, i);
                        if (!m_tIdToFuncMap.ContainsKey(rTemp.ID))
                        {
                            m_tIdToFuncMap.Add(rTemp.ID, rTemp);
                        }
                        else
                        {
                            HLUA.LogWarning(string.Format(C_ReadErrMsgFmt, "LuaFuncDetail", i, "重複定義功能ID，後者將取代前者" ));
                            m_tIdToFuncMap[rTemp.ID] = rTemp;
                        }
                    }
                    catch (Exception e)
                    {
                        HLUA.LogError(this, e);
                    }
                }
            }

            if(HLUA.IsDeveLogDataAbout)
                HLUA.Log("讀取Lua功能資料完畢");
        }

        private void DoLoadEditorData()
        {

        }
        #endregion

        #region Load Download Method
        /// <summary>
        /// Both requests go out together and no completion order is assumed; each callback sets
        /// only its own bit.
        /// </summary>
        private void DoDownloadDatas()
        {
            HLUA.CallDownload("data/LuaFuncDetail", new FDnlCallBack(OnCompleteDownload), new FStrProcOfVoid(OnFailedDownload), E_DownloadOption.None);
            HLUA.CallDownload("data/NguiToFuncNum", new FDnlCallBack(OnCompleteDownload), new FStrProcOfVoid(OnFailedDownload), E_DownloadOption.None);
        }

        /// <summary>
        /// Adds the bit only when it is not already set, which for the single-bit values used works
        /// like a bitwise OR. Example: 0x01 plus 0x02 gives 0x03; adding 0x01 again leaves 0x03.
        /// </summary>
        private void AddReadyBit(byte byVal)
        {
            if((this.mbLoaded & byVal) != byVal )
            {
                this.mbLoaded += byVal;
            }
        }

        /// <summary>
        /// The trimmed name is both the asset name inside the bundle and the switch key. A missing
        /// asset returns false without setting a bit, so IsReady stays false; an unknown name
        /// returns true and also sets no bit.
        /// </summary>
        private bool OnCompleteDownload(string strDwnName,  WWW cDown)
        {
            GlobalFunc.CutStrBeforeKey(ref strDwnName, "/");

            // 讀取這個下載內容的資料
            TextAsset cText = cDown.assetBundle.LoadAsset<TextAsset>(strDwnName);
            // 沒有讀到 就不做任何事情
            if (!cText)
                return false;

            // 依據不同的資料，去做對應的專屬動作
            switch (strDwnName)
            {
                case "NguiToFuncNum":
                    // The bit is set before parsing, so IsReady is already true while the last
                    // table is being filled; parsing runs inside this call, so no other code sees
                    // that window.
                    AddReadyBit(0x01);
                    this.LoadBindData(cText);
                    break;
                // Lua功能定義資料
                case "LuaFuncDetail":
                    AddReadyBit(0x02);
                    this.LoadFuncData(cText);
                    break;
                default:
                    break;
            }
            return true;
        }

        /// <summary>
        /// Sets the same bit as success so IsReady still becomes true after a failed download; the
        /// table for that file stays empty, and the message is logged only when the developer data
        /// log is on.
        /// </summary>
        private void OnFailedDownload(string strDwnName)
        {
            string strErrMsg = strDwnName + "載入失敗! ";
            GlobalFunc.CutStrBeforeKey(ref strDwnName, "/");
            // 依據不同的資料，去做對應的專屬動作
            switch (strDwnName)
            {
                // The failure callback cuts the name at "/" as the success path does, so a
                // path-prefixed name still matches these cases.
                case "NguiToFuncNum":
                    AddReadyBit(0x01);
                    strErrMsg += "會無法呼叫連結功能";
                    break;
                // Lua功能定義資料
                case "LuaFuncDetail":
                    AddReadyBit(0x02);
                    strErrMsg += "連結功能會無效!";
                    break;
                default:
                    break;
            }

            if (HLUA.IsDeveLogDataAbout)
                HLUA.LogWarning(strErrMsg);
        }
        #endregion

        #region For Outer Call
        /// <summary>
        /// Safe to call again to reload: both tables are cleared and the ready bits reset before
        /// new requests are issued.
        /// </summary>
        public void DoLoadDatas()
        {
            this.DoClearBindData();
            this.DoClearFuncData();

            this.mbLoaded = 0;
            this.DoDownloadDatas();
        }

        #region For Other 
        internal string OutCallBindOne(COneLuaBindedData cData)
        {
            return HandleAddOneBind(cData);
        }

        internal string OutCallDelOneBind(COneLuaBindedData cData)
        {
            return HandleDelOneBind(cData);
        }

        /// <summary>
        /// Non-positive, empty-table or unknown IDs all yield a newly constructed empty
        /// ROneLuaFuncInfo rather than null, so callers must check its fields instead of testing
        /// for null.
        /// </summary>
        internal ROneLuaFuncInfo IDGetFunction(int iFuncID)
        {
            if (iFuncID <= 0)
                return new ROneLuaFuncInfo();

            if (m_tIdToFuncMap == null || m_tIdToFuncMap.Count <= 0)
                return new ROneLuaFuncInfo();
            if (!m_tIdToFuncMap.ContainsKey(iFuncID))
                return new ROneLuaFuncInfo();

            return m_tIdToFuncMap[iFuncID];
        }

        /// <summary>
        /// Returns null when nothing is bound, otherwise a new flat list with each object once; the
        /// Contains check scans the result for every item, so the cost grows with the square of the
        /// count.
        /// </summary>
        internal List<COneLuaBindedData> GetAllBindedList()
        {
            if (m_tObjPathNameBindedMap == null || m_tObjPathNameBindedMap.Count <= 0)
                return null;

            List<COneLuaBindedData> rList = new List<COneLuaBindedData>();
            List<COneLuaBindedData> tListInDic = null;
            foreach (var kvpInOBj in m_tObjPathNameBindedMap)
            {
                foreach (var kvpInArray in kvpInOBj.Value)
                {
                    tListInDic = kvpInArray.Value;
                    if (tListInDic == null || tListInDic.Count <= 0)
                        continue;

                    for (int i = 0; i < tListInDic.Count; i++)
                    {
                        if (!rList.Contains(tListInDic[i]))
                            rList.Add(tListInDic[i]);
                    }
                }
            }
            tListInDic = null;
            return rList;
        }

        /// <summary>
        /// Returns a copy of the stored list so callers may change it freely; null stands for bad
        /// input, no key, or an empty list.
        /// </summary>
        internal List<COneLuaBindedData> GetNGUIBindInfos(string strParentPath, string strObjName)
        {
            if (string.IsNullOrEmpty(strParentPath) || string.IsNullOrEmpty(strObjName))
                return null;

            strParentPath = strParentPath.ToLower();
            strObjName = strObjName.ToLower();

            if (!m_tObjPathNameBindedMap.ContainsKey(strParentPath))
                return null;

            Dictionary<string, List<COneLuaBindedData>> tInOneUIMap = m_tObjPathNameBindedMap[strParentPath];
            if (!tInOneUIMap.ContainsKey(strObjName))
                return null;

            if (tInOneUIMap[strObjName] == null)
                return null;
            if (tInOneUIMap[strObjName].Count <= 0)
                return null;

            return new List<COneLuaBindedData>(tInOneUIMap[strObjName] );
        }

        /// <summary>
        /// Only binds whose function ID is positive and registered, whose trigger way matches eWay,
        /// and whose function has a Lua name produce a result. E_EventTrigWay.Live matches every
        /// trigger way. The result is null, not an empty list, when nothing matches.
        /// </summary>
        internal List<RRunTimeBind> GetRunTimeBind(string strParentPath, string strObjName, E_EventTrigWay eWay)
        {
            strParentPath = strParentPath.ToLower();
            strObjName = strObjName.ToLower();                    
            List<COneLuaBindedData> tNguiBindInfos = GetNGUIBindInfos(strParentPath, strObjName);
            if (tNguiBindInfos == null)
                return null;

            List<RRunTimeBind> tTempRet = null;
            for (int i = 0; i < tNguiBindInfos.Count; i++)
            {
                int nFuncID = tNguiBindInfos[i].LuaFuncID;
                // 需要>0 對照的dictionary才會正確
                if (nFuncID <= 0)
                    continue;

                // 因為是以數字形式的Key值存放，所以查詢需要先確認有無註冊
                if (!m_tIdToFuncMap.ContainsKey(nFuncID))
                    continue;
                // eWay大於0 時才以觸發方法 來做過濾
                if (eWay != E_EventTrigWay.Live && tNguiBindInfos[i].TriggWay != eWay)
                    continue;

                ROneLuaFuncInfo cFuncInfo = m_tIdToFuncMap[nFuncID];
                // 沒有填寫 要呼叫的Lua function名稱就 跳過不顯示
                if (string.IsNullOrEmpty(cFuncInfo.Lua_FuncName))
                    continue;
                
                // Function name, unit and sender flag come from the function table, while the
                // arguments come from the individual bind, so binds sharing one ID can pass
                // different arguments.
                RRunTimeBind tRunTime = new RRunTimeBind(cFuncInfo.Lua_InUnit, cFuncInfo.Lua_FuncName, cFuncInfo.IsWithSender, tNguiBindInfos[i].MethodArgs);
                // 建立陣列以容裝
                if (tTempRet == null)
                    tTempRet = new List<RRunTimeBind>();

                // 建立完成後，加入到陣列內 回傳
                tTempRet.Add(tRunTime);
            }
            return tTempRet;
        }
        #endregion
        #endregion

    }
}
