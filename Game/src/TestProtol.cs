/*
 * Static byte array that is exposed to Lua.
 */
using UnityEngine;
using ProtoBuf;
using LuaInterface;
public static class TestProtol
{
  
    /// <summary>
    /// The field has no initializer, so it is null until assigned.
    /// </summary>
    [LuaByteBuffer]
   public static byte[] data;
}
