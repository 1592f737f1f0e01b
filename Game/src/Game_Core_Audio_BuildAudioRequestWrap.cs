/*
 * Makes BuildAudioRequest usable from Lua through ToLua. Register declares the Lua class with
 * AsyncOpBase as its base and maps a constructor, two Done overloads, tostring and three read-only
 * properties to static callbacks. Each callback reads its arguments from the Lua stack, calls the
 * matching C# member and pushes any result. It returns the number of values pushed. Any exception
 * is passed back to Lua as an error through toluaL_exception instead of escaping into native code.
 */
using System;
using Game.Core.Audio;
using LuaInterface;
using Game.Core.Common;
using Game.Core.Async;
using System.Collections;

public class Game_Core_Audio_BuildAudioRequestWrap {
	public Game_Core_Audio_BuildAudioRequestWrap()
	{
	}

	public static void Register(LuaState L)
	{
		// Every RegFunction and RegVar call must sit between BeginClass and EndClass so that it
		// attaches to this class.
		L.BeginClass(typeof(Game.Core.Audio.BuildAudioRequest), typeof(Game.Core.Async.AsyncOpBase));
		L.RegFunction("Done", new LuaCSFunction(Done));
		L.RegFunction("New", new LuaCSFunction(_CreateGame_Core_Audio_BuildAudioRequest));
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		// A null setter leaves AudioCtrl, AudioException and Error readable but not assignable
		// from Lua.
		L.RegVar("AudioCtrl", new LuaCSFunction(get_AudioCtrl), null);
		L.RegVar("AudioException", new LuaCSFunction(get_AudioException), null);
		L.RegVar("Error", new LuaCSFunction(get_Error), null);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateGame_Core_Audio_BuildAudioRequest(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Exactly two arguments are accepted: an unsigned 64-bit value and a number. Any other
			// count throws a Lua error.
			if (count == 2)
			{
				System.UInt64 arg0 = (System.UInt64)LuaDLL.tolua_checkuint64(L, 1);
				// The Lua number is narrowed to a float, so a value such as 0.1 loses precision.
				System.Single arg1 = (System.Single)LuaDLL.luaL_checknumber(L, 2);
				Game.Core.Audio.BuildAudioRequest obj = new Game.Core.Audio.BuildAudioRequest(arg0,arg1);
				// The request is pushed through the IEnumerator overload of Push rather than as a
				// plain object.
				ToLua.Push(L, (IEnumerator)obj);
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.Core.Audio.BuildAudioRequest.New");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Done(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// The overload is picked by stack size, and slot 1 is the request itself. So two slots
			// mean Done(AsyncOpException) and three mean Done(AudioCtrl, AudioException).
			if (count == 2 && TypeChecker.CheckTypes(L, 1, typeof(Game.Core.Audio.BuildAudioRequest), typeof(Game.Core.Async.AsyncOpException)))
			{
				Game.Core.Audio.BuildAudioRequest obj = (Game.Core.Audio.BuildAudioRequest)ToLua.ToObject(L, 1);
				Game.Core.Async.AsyncOpException arg0 = (Game.Core.Async.AsyncOpException)ToLua.ToObject(L, 2);
				obj.Done(arg0);
				// Zero is returned because Done leaves no values on the Lua stack.
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes(L, 1, typeof(Game.Core.Audio.BuildAudioRequest), typeof(Game.Core.Audio.AudioCtrl), typeof(Game.Core.Audio.AudioException)))
			{
				Game.Core.Audio.BuildAudioRequest obj = (Game.Core.Audio.BuildAudioRequest)ToLua.ToObject(L, 1);
				Game.Core.Audio.AudioCtrl arg0 = (Game.Core.Audio.AudioCtrl)ToLua.ToObject(L, 2);
				Game.Core.Audio.AudioException arg1 = (Game.Core.Audio.AudioException)ToLua.ToObject(L, 3);
				obj.Done(arg0,arg1);
				return 0;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to method: Game.Core.Audio.BuildAudioRequest.Done");
			}
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L,e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AudioCtrl(IntPtr L)
	{
		// o is declared outside the try so the catch can tell a nil receiver apart from a failure
		// inside the getter.
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Core.Audio.BuildAudioRequest obj = (Game.Core.Audio.BuildAudioRequest)o;
			Game.Core.Audio.AudioCtrl ret = obj.AudioCtrl;
			ToLua.Push(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			// A null receiver is reported as indexing a nil value, and any other failure keeps the
			// exception's own message.
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index AudioCtrl on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_AudioException(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Core.Audio.BuildAudioRequest obj = (Game.Core.Audio.BuildAudioRequest)o;
			Game.Core.Audio.AudioException ret = obj.AudioException;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index AudioException on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Error(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Core.Audio.BuildAudioRequest obj = (Game.Core.Audio.BuildAudioRequest)o;
			Game.Core.Common.ExceptionBase ret = obj.Error;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Error on a nil value" : e.Message);
		}
	}
}
