namespace LuaInterface
{
    using System;
    using UnityEngine;

    public enum LuaTypes
    {
        /// <summary>
        /// TNONE (-1) stands for an invalid stack index and must be kept apart from TNIL (0).
        /// </summary>
        LUA_TNONE = -1,
        LUA_TNIL = 0,
        LUA_TBOOLEAN = 1,
        LUA_TLIGHTUSERDATA = 2,
        LUA_TNUMBER = 3,
        LUA_TSTRING = 4,
        LUA_TTABLE = 5,
        LUA_TFUNCTION = 6,
        LUA_TUSERDATA = 7,
        LUA_TTHREAD = 8,
    }

    /*
	** garbage-collection functions
	*/
    public enum LuaGCOptions
    {
        LUA_GCSTOP = 0,             /* 停止: 全自動釋放 */
        LUA_GCRESTART = 1,          /* 不停止: 全自動釋放 */
        LUA_GCCOLLECT = 2,          /* 手動 全量釋放 */
        /// <summary>
        /// COUNT gives kilobytes and COUNTB the leftover bytes. Total bytes = COUNT * 1024 +
        /// COUNTB.
        /// </summary>
        LUA_GCCOUNT = 3,            /* 佔用空間 Kbyte */
        LUA_GCCOUNTB = 4,           /* 佔用空間 余數 Byte */
        LUA_GCSTEP = 5,             /* 釋放間隔 */
        /// <summary>
        /// This value and the next are kept only so that the numbers stay aligned.
        /// </summary>
        LUA_GCSETPAUSE = 6,         /* (old ver.) 用LUA_GCSTEP直接替代 */
        LUA_GCSETSTEPMUL = 7,       /* (old ver.) 用LUA_GCSTEP直接替代 */
    }

}
