/*
 * Turns an incoming RPC into an action that calls a Lua function. The function name is read from
 * the client RPC's last function name when build runs, not when the action runs. An empty name
 * yields an action that does nothing.
 */
using UnityEngine;
using System;
using SolbeNix;
using Game.Utility;


namespace SolbeNix
{
    public class LuaHookRT : ClientRpcRTBase
    {
        public override Action build(rpc.Rpc r)
        {
            string strLuaFunName = ClientRpc.Get_LastRpcFuncName();
            if (string.IsNullOrEmpty(strLuaFunName))
            {
                return () => { GlobalFunc.DoNothing(); };
            }

            return () => { Invoke(strLuaFunName, r); };
        }
        /// <summary>
        /// Name forms: "m;C.f" calls f on class C in module m, "C.f" passes no module, and "f"
        /// alone passes null module and class. Segments after the second are ignored.
        /// </summary>
        virtual public void Invoke(string strLuaFuncName, rpc.Rpc r)
        {
            string module = null;
            string classname = null;
            string funcname = strLuaFuncName;
          
            string[] splitary = null;
            if (strLuaFuncName.IndexOf(";") >= 0)
            {
                splitary = strLuaFuncName.Split(';');

                module = splitary[0];
                strLuaFuncName = splitary[1];
                funcname = strLuaFuncName;
            }
            if (strLuaFuncName.IndexOf(".") >= 0)
            {
                splitary = strLuaFuncName.Split('.');

                classname = splitary[0];
                funcname = splitary[1];
            }
            HLUA.CallMethod(module, classname, funcname, null, r);
        }
    }
}
