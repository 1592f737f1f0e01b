/*
 * Holds one stored binding that ties a named object under a parent path and a trigger way to a Lua
 * function ID with string arguments. Instances come from Create, either from explicit values or
 * from one element of a JSON array. DoModify later changes the trigger, ID and arguments, while
 * the name and path stay fixed.
 */
using System;
using UnityEngine;

namespace ElvoLix.LuaBinder
{
    [Serializable]
    internal class COneLuaBindedData : ScriptableObject
    {
        string m_strTrigObjName;
        string m_strParentPath;
        int m_iTrigWay;
        int m_iLinkFuncID;
        string[] m_aryStrArgs;

        internal bool IsAvailable
        {
            get
            {
                // An ID of zero or below marks the record as unusable.
                return ( m_iLinkFuncID > 0 );
            }//get_end
        }//prop_end

        #region READ ONLY
        public string TargetObjName
        {
            get
            {
                return m_strTrigObjName;
            }//get_end
        }//prop_end

        public string TargetParentPath
        {
            get
            {
                return m_strParentPath;
            }//get_end
        }//prop_end

        public E_EventTrigWay TriggWay
        {
            get
            {
                // The stored int is the event enum's own value, not the ordinal that
                // CLuaBindManager shifts into a flag.
                return (E_EventTrigWay)m_iTrigWay;
            }//get_end
        }//prop_end


        /// <summary>
        /// 以逐為單位
        /// </summary>
        public int LuaFuncID
        {
            get
            {
                return m_iLinkFuncID;
            }//get_end
        }//prop_end

        /// <summary>
        /// 將單一Lua的參數集，餵給這個屬性存取
        /// </summary>
        public string[] MethodArgs
        {
            get
            {
                return m_aryStrArgs;
            }//get_end
        }//prop_end
        #endregion

        internal static COneLuaBindedData Create(string strObjName, string strPathName, int iTrigWay,
                                                 int iFuncID, string[] parStrs)
        {
            COneLuaBindedData reGive = ScriptableObject.CreateInstance<COneLuaBindedData>();

            reGive.m_strTrigObjName = strObjName;
            reGive.m_strParentPath = strPathName;
            reGive.m_iTrigWay = iTrigWay;
            reGive.m_iLinkFuncID = iFuncID;
            // The array is kept by reference, not copied, so later changes the caller makes to it
            // show up here.
            reGive.m_aryStrArgs = parStrs;
            return reGive;
        }//func_end

        /// <summary>
        /// Reads element index of a JSON array whose keys match this class's property names.
        /// MethodArgs must be an array whose elements are cast to string, so an empty array gives a
        /// zero-length argument list.
        /// </summary>
        internal static COneLuaBindedData Create(LitJson.JsonData jD, int index)
        {
            COneLuaBindedData reGive = ScriptableObject.CreateInstance<COneLuaBindedData>();

            #region Manually Get From Json.
            reGive.m_strTrigObjName = jD[index]["TargetObjName"].ToString();
            reGive.m_strParentPath = jD[index]["TargetParentPath"].ToString();
            reGive.m_iTrigWay = (int)jD[index]["TriggWay"];
            reGive.m_iLinkFuncID = (int)jD[index]["LuaFuncID"];
            int iArgsLen = jD[index]["MethodArgs"].Count;
            reGive.m_aryStrArgs = new string[iArgsLen];
            for (int z = 0; z < iArgsLen; z++)
                reGive.m_aryStrArgs[z] = (string)jD[index]["MethodArgs"][z];
            #endregion

            return reGive;
        }//func_end

        internal void DoModify(E_EventTrigWay eTrigWay, int iFuncID, string[] parStrs)
        {
            m_iTrigWay = (int)eTrigWay;
            m_iLinkFuncID = iFuncID;
            m_aryStrArgs = parStrs;
        }//func_end
    }//class_end

}//namespace_end
