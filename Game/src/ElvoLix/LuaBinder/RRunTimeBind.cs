namespace ElvoLix.LuaBinder
{
    /// <summary>
    /// this struct help you to save the some events script of time.
    /// if uses complicated, please search struct E_CallLuaType
    /// </summary>
    internal struct RRunTimeBind
    {
        #region private data
        private string m_strLuaUnit;
        private string m_strLuaFuncName;

        private LuaInterface.LuaFunction m_luaFunc;
        private bool m_bWithSender;
        private object[] m_aryArgs;
        #endregion
        #region construct
        /// <summary>
        /// create a call Bind when run time
        /// </summary>
        /// <param name="strUnit">the lua unit name</param>
        /// <param name="strFunc">the lua function name within the Unit</param>
        /// <param name="bWithSender">when call lua. whether used sender as first parameter</param>
        /// <param name="args">callfunc params</param>
        internal RRunTimeBind(string strUnit, string strFunc, bool bWithSender, params object[] args)
        {
            m_strLuaUnit = strUnit;
            m_strLuaFuncName = strFunc;
            m_aryArgs = args;

            // A struct constructor must assign every field; the link stays null so AvailableType
            // falls through to the name.
            m_luaFunc = null;
            m_bWithSender = bWithSender;
        }
        /// <summary>
        /// create a call bind by linked a lua function
        /// </summary>
        /// <param name="fFun">the link of lua function</param>
        /// <param name="bWithSender">when call lua. whether used sender as first parameter</param>
        /// <param name="args">callfunc params</param>
        internal RRunTimeBind(LuaInterface.LuaFunction fFun, bool bWithSender, params object[] args)
        {
            // The names stay null, so this bind never reports byNameString.
            m_strLuaUnit = null;
            m_strLuaFuncName = null;
            m_luaFunc = fFun;
            m_bWithSender = bWithSender;
            m_aryArgs = args;
        }
        #endregion
        #region public get
        public string LuaUnitName
        {
            get
            {
                return m_strLuaUnit;
            }
        }
        public string LuaFuncName
        {
            get
            {
                return m_strLuaFuncName;
            }
        }
        public LuaInterface.LuaFunction LuaFunc
        {
            get
            {
                return m_luaFunc;
            }
        }
        public bool IsWithSender
        {
            get
            {
                return m_bWithSender;
            }
        }
        public object[] CallArgs
        {
            get
            {
                return m_aryArgs;
            }
        }

        public override bool Equals(object oB)
        {
            if (!(oB is RRunTimeBind))
                return false;
            RRunTimeBind b = (RRunTimeBind)oB;

            // Two binds are equal only when they hold the same args array instance; arrays with
            // equal items built separately compare unequal.
            return string.Equals(LuaUnitName, b.LuaUnitName) && string.Equals(LuaFuncName, b.LuaFuncName)
                && LuaFunc == b.LuaFunc && IsWithSender == b.IsWithSender && CallArgs == b.CallArgs;

        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        #endregion
        /// <summary>
        /// 获取当前使用哪一种调用方式
        /// </summary>
        internal E_CallLuaType AvailableType
        {
            get
            {
                // The function link is checked first, so it wins over any name; neither
                // constructor sets both.
                if (LuaFunc != null)
                //先检测绑定函数
                {
                    return E_CallLuaType.byFuncLink;
                }
                // Only the function name is checked here, so a null or empty unit name still gives
                // byNameString.
                if (!string.IsNullOrEmpty(LuaFuncName))
                //再检测是否有值 且检测函数名
                {
                    return E_CallLuaType.byNameString;
                }

                // A default struct, or one built with a null link or an empty name, ends up here.
                return E_CallLuaType.None;
            }
        }
    }
}
