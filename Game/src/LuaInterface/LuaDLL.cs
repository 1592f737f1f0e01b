/*
 * Types shared between Lua and C#: the native callback delegate, tags for Unity value types passed
 * to Lua, and option flags.
 */
using System;
using LuaInterface;


/**
* (ok)[20160623]釐清LuaInterface下的各interface檔案用途
* * 這檔案在描述lua和C#交互時所需的各類型定義:
*   此檔案提供給lua程式with LuaCSFunction
* == End ==
*/
namespace LuaInterface
{
    /**
	* 回呼Bind
	*/
    public delegate int LuaCSFunction(IntPtr luaState);

    public enum LuaValueType
    {
        None,
        Vector3,
        Quaternion,
        Vector2,
        Color,
        Vector4,
        Ray,
        Bounds,
        Touch,
        LayerMask,
        RaycastHit,
    }

    /**
	* 打開LuaAPI撰寫類別的實現
	*/
    public static class ToLuaFlags
    {
        /// <summary>
        /// The flag values are powers of two, so they can be combined with bitwise OR.
        /// </summary>
        public const int INDEX_ERROR = 1;
        public const int USE_INT64 = 2;
    }
}
