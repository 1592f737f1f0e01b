/*
 * Exposes UiSlotDisk's Init, RepeatScroll and StopRepeatScroll methods and four read-write
 * properties to Lua. The methods accept only the receiver. Property getters read the object at
 * position 1 and push one value. Setters also take the new value from position 2. Every property
 * catch turns a nil receiver into an "attempt to index" message and otherwise forwards the
 * exception text.
 */
using System;
using LuaInterface;

/// <summary>
/// Lua binding of the UiSlotDisk members the scripts call (the slot disks drive their reels through it).
/// Written in the generated style of the other *Wrap.cs files.
/// </summary>
public class Game_Gui_Component_UiSlotDiskWrap
{
	public static void Register(LuaState L)
	{
		L.BeginClass(typeof(Game.Gui.Component.UiSlotDisk), typeof(UnityEngine.MonoBehaviour));
		L.RegFunction("Init", Init);
		L.RegFunction("RepeatScroll", RepeatScroll);
		L.RegFunction("StopRepeatScroll", StopRepeatScroll);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.RegVar("Index", get_Index, set_Index);
		L.RegVar("ShowPicIds", get_ShowPicIds, set_ShowPicIds);
		L.RegVar("TargetPicId", get_TargetPicId, set_TargetPicId);
		L.RegVar("StopScrollDone", get_StopScrollDone, set_StopScrollDone);
		L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int Init(IntPtr L)
	{
		try
		{
			// Exactly one value. Passing arguments to Init, or calling it with '.', fails the
			// count check.
			ToLua.CheckArgsCount(L, 1);
			Game.Gui.Component.UiSlotDisk obj = (Game.Gui.Component.UiSlotDisk)ToLua.CheckObject(L, 1, typeof(Game.Gui.Component.UiSlotDisk));
			obj.Init();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int RepeatScroll(IntPtr L)
	{
		try
		{
			// RepeatScroll takes no arguments beyond the disk.
			ToLua.CheckArgsCount(L, 1);
			Game.Gui.Component.UiSlotDisk obj = (Game.Gui.Component.UiSlotDisk)ToLua.CheckObject(L, 1, typeof(Game.Gui.Component.UiSlotDisk));
			obj.RepeatScroll();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int StopRepeatScroll(IntPtr L)
	{
		try
		{
			// StopRepeatScroll has the same single-receiver check as the other two methods.
			ToLua.CheckArgsCount(L, 1);
			Game.Gui.Component.UiSlotDisk obj = (Game.Gui.Component.UiSlotDisk)ToLua.CheckObject(L, 1, typeof(Game.Gui.Component.UiSlotDisk));
			obj.StopRepeatScroll();
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Index(IntPtr L)
	{
		// Kept outside the try so the catch can report a nil receiver by property name.
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Gui.Component.UiSlotDisk obj = (Game.Gui.Component.UiSlotDisk)o;
			// Index is pushed as a Lua integer.
			LuaDLL.lua_pushinteger(L, obj.Index);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Index on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_Index(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Gui.Component.UiSlotDisk obj = (Game.Gui.Component.UiSlotDisk)o;
			// luaL_checknumber rejects a non-number at position 2, and the cast truncates the
			// number: 4.6 stores 4.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.Index = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Index on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_ShowPicIds(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Gui.Component.UiSlotDisk obj = (Game.Gui.Component.UiSlotDisk)o;
			ToLua.PushObject(L, obj.ShowPicIds);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index ShowPicIds on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_ShowPicIds(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Gui.Component.UiSlotDisk obj = (Game.Gui.Component.UiSlotDisk)o;
			// The new value must be a List<int> object accepted by CheckObject. The property is
			// then set to that object.
			System.Collections.Generic.List<int> arg0 = (System.Collections.Generic.List<int>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<int>));
			obj.ShowPicIds = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index ShowPicIds on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_TargetPicId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Gui.Component.UiSlotDisk obj = (Game.Gui.Component.UiSlotDisk)o;
			// TargetPicId is returned the same way as Index, as a Lua integer.
			LuaDLL.lua_pushinteger(L, obj.TargetPicId);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index TargetPicId on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_TargetPicId(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Gui.Component.UiSlotDisk obj = (Game.Gui.Component.UiSlotDisk)o;
			// Truncated like Index, so a fractional picture id loses its fraction.
			int arg0 = (int)LuaDLL.luaL_checknumber(L, 2);
			obj.TargetPicId = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index TargetPicId on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_StopScrollDone(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Gui.Component.UiSlotDisk obj = (Game.Gui.Component.UiSlotDisk)o;
			// Pushes whatever callback is currently stored in StopScrollDone.
			ToLua.Push(L, obj.StopScrollDone);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index StopScrollDone on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_StopScrollDone(IntPtr L)
	{
		object o = null;

		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Gui.Component.UiSlotDisk obj = (Game.Gui.Component.UiSlotDisk)o;
			System.Action<int> arg0 = null;
			LuaTypes funcType2 = LuaDLL.lua_type(L, 2);

			// A Lua function is wrapped into an Action<int> so the disk can call back into the
			// script. Any other value must already be that delegate type.
			if (funcType2 != LuaTypes.LUA_TFUNCTION)
			{
				 arg0 = (System.Action<int>)ToLua.CheckObject(L, 2, typeof(System.Action<int>));
			}
			else
			{
				LuaFunction func = ToLua.ToLuaFunction(L, 2);
				arg0 = DelegateFactory.CreateDelegate(typeof(System.Action<int>), func) as System.Action<int>;
			}

			// Plain assignment replaces any callback set earlier rather than adding to it.
			obj.StopScrollDone = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index StopScrollDone on a nil value" : e.Message);
		}
	}
}
