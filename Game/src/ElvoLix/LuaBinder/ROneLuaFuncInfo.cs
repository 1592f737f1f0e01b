using System;

namespace ElvoLix.LuaBinder
{
    [Serializable]
    internal struct ROneLuaFuncInfo
    {
        int m_iDataID;
        string m_strBindLuaUnit;
        string m_strBindFuncName;
        bool m_bWithSender;
        int m_iArgumentsNum;
        string m_strEditorFuncDesc;

        internal ROneLuaFuncInfo(LitJson.JsonData jD, int index)
        {
            #region Update Data
            // Each entry must contain ID, Lua_InUnit, Lua_FuncName, IsWithSender and ArgsNum.
            m_iDataID = (int)jD[index]["ID"];
            m_strBindLuaUnit = jD[index]["Lua_InUnit"].ToString();
            m_strBindFuncName = jD[index]["Lua_FuncName"].ToString();
            m_bWithSender = (bool)jD[index]["IsWithSender"];
            m_iArgumentsNum = (int)jD[index]["ArgsNum"];
            m_strEditorFuncDesc = null;
            // Lua_FuncDesc is read only in develop mode, so other builds keep it null and may
            // leave it out of the data.
            if (HLUA.IsDevelopMode)
                m_strEditorFuncDesc = (string)jD[index]["Lua_FuncDesc"];
            #endregion
        }

        /// <summary>
        /// Zero or negative IDs mark an empty record; a default struct is also unavailable.
        /// </summary>
        internal bool IsDataAvailable
        {
            get
            {
                return (m_iDataID > 0);
            }
        }//prop_end

        public int ID
        {
            get
            {
                return m_iDataID;
            }
        }

        /// <summary>
        /// LuaBind : Lua資訊填入
        /// Get Lua Unit Name
        /// 資料狀態中的Unit名稱與被綁的Lua檔名稱相同時，這個function才有效.
        /// 空字串代表沒有綁特定的Lua
        /// </summary>
        public string Lua_InUnit
        {
            get
            {
                return m_strBindLuaUnit;
            }
        }

        /// <summary>
        /// LuaBind : Lua資訊填入
        /// Get Lua Function Name
        /// 根據這個設定會自動去綁定Lua中的函式來執行
        /// 空字串代表沒有設定綁定對象
        /// </summary>
        public string Lua_FuncName
        {
            get
            {
                return m_strBindFuncName;
            }
        }

        /// <summary>
        /// LuaBind : Lua資訊填入
        /// Can Get With Sender Object.(Default = FALSE)
        /// 是否在執行時期把呼叫這個Function的UGUI Obj物件也上傳上Lua Function當參數之一
        /// 被紀錄的Lua Function Arg[0] = 我 = player放到Lua Function中。
        /// </summary>
        public bool IsWithSender
        {
            get
            {
                return m_bWithSender;
            }
        }

        /// <summary>
        /// LuaBind : Lua資訊填入
        /// Can Get Number of Function Arguments
        /// 計數Lua Function的要使用的參數數量
        /// </summary>
        public int ArgsNum
        {
            get
            {
                return m_iArgumentsNum;
            }
        }

        /// <summary>
        /// LuaBind : Lua資訊填入
        /// Get Lua Function Description
        /// 針對Unity Editor使用的功能，只在開發模式下讀取此資訊
        /// Mapping By Lua CSV
        /// </summary>
        public string Lua_FuncDesc
        {
            get
            {
                return m_strEditorFuncDesc;
            }
        }
    }//class_end
}//namespace_end
