/*
 * Binds the player Message class to Lua. Register declares the class, five methods, a constructor
 * and two properties, and each static callback reads its arguments from the Lua stack, calls the
 * matching C# member and pushes any result back. Each callback returns how many values it left on
 * the stack, following the Lua C function convention. Every callback catches exceptions and hands
 * them to toluaL_exception, so a C# failure reaches the script as a Lua error.
 */
using System;
using System.Collections.Generic;
using LuaInterface;

public class Game_Project_Player_MessageWrap
{
	public static void Register(LuaState L)
	{
		// The class is registered with System.Object as its base. Registrations between BeginClass
		// and EndClass attach to this class, so EndClass must close the block.
		L.BeginClass(typeof(Game.Project.Player.Message), typeof(System.Object));
		L.RegFunction("ReceiveMessages", ReceiveMessages);
		L.RegFunction("SetMessages", SetMessages);
		L.RegFunction("GetMessages", GetMessages);
		L.RegFunction("GetMessageBySort", GetMessageBySort);
		L.RegFunction("DeleteMessage", DeleteMessage);
		L.RegFunction("New", _CreateGame_Project_Player_Message);
		L.RegFunction("__tostring", ToLua.op_ToString);
		// Event gets a getter only because its setter slot is null, while Count gets both a getter
		// and a setter.
		L.RegVar("Event", get_Event, null);
		L.RegVar("Count", get_Count, set_Count);
        L.EndClass();
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateGame_Project_Player_Message(IntPtr L)
	{
        try
        {
            // lua_gettop gives the number of arguments Lua passed. Only the zero-argument form is
            // supported, so Message.New(x) reaches the throw below.
            int count = LuaDLL.lua_gettop(L);

            if (count == 0)
            {
                Game.Project.Player.Message obj = new Game.Project.Player.Message();
                ToLua.PushObject(L, obj);
                return 1;
            }
            else
            {
                return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.Project.Player.Message.New");
            }
        }
        catch(Exception e)
        {
			return LuaDLL.toluaL_exception(L, e);
		}
    }

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ReceiveMessages(IntPtr L)
	{
        try
        {
            // Method calls arrive with the Message instance as argument 1, so a count of two here
            // means self plus the dictionary.
            ToLua.CheckArgsCount(L, 2);
            Game.Project.Player.Message obj = (Game.Project.Player.Message)ToLua.CheckObject(L, 1, typeof(Game.Project.Player.Message));
            // Argument 2 is checked against this exact dictionary type before the cast.
            Dictionary<string, Game.Project.Data.MessageData> arg0 = (Dictionary<string, Game.Project.Data.MessageData>)ToLua.CheckObject(L, 2, typeof(Dictionary<string, Game.Project.Data.MessageData>));
            obj.ReceiveMessages(arg0);
            return 0;
        }
        catch(Exception e)
        {
			return LuaDLL.toluaL_exception(L, e);
		}
    }

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetMessages(IntPtr L)
	{
        try
        {
            ToLua.CheckArgsCount(L, 1);
            Game.Project.Player.Message obj = (Game.Project.Player.Message)ToLua.CheckObject(L, 1, typeof(Game.Project.Player.Message));
            obj.SetMessages();
            return 0;
        }
        catch(Exception e)
        {
			return LuaDLL.toluaL_exception(L, e);
		}
    }

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetMessages(IntPtr L)
	{
        try
        {
            ToLua.CheckArgsCount(L, 1);
            Game.Project.Player.Message obj = (Game.Project.Player.Message)ToLua.CheckObject(L, 1, typeof(Game.Project.Player.Message));
            List<Game.Project.Data.MessageData> o = obj.GetMessages();
            ToLua.PushObject(L, o);
            return 1;
        }
        catch(Exception e)
        {
			return LuaDLL.toluaL_exception(L, e);
		}
    }

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetMessageBySort(IntPtr L)
	{
        try
        {
            ToLua.CheckArgsCount(L, 1);
            Game.Project.Player.Message obj = (Game.Project.Player.Message)ToLua.CheckObject(L, 1, typeof(Game.Project.Player.Message));
            List<Game.Project.Data.MessageData> o = obj.GetMessageBySort();
            ToLua.PushObject(L, o);
            return 1;
        }
        catch(Exception e)
        {
			return LuaDLL.toluaL_exception(L, e);
		}
    }

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int DeleteMessage(IntPtr L)
	{
        try
        {
            ToLua.CheckArgsCount(L, 2);
            Game.Project.Player.Message obj = (Game.Project.Player.Message)ToLua.CheckObject(L, 1, typeof(Game.Project.Player.Message));
            string arg0 = ToLua.CheckString(L, 2);
            bool o = obj.DeleteMessage(arg0);
            // The bool from DeleteMessage is pushed as a Lua boolean, which is the caller's single
            // return value.
            LuaDLL.lua_pushboolean(L, o);
            return 1;
        }
        catch(Exception e)
        {
			return LuaDLL.toluaL_exception(L, e);
		}
    }

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Event(IntPtr L)
	{
		// o is declared outside the try so that the catch can tell a nil receiver apart from other
		// failures.
		object o = null;
		try
		{
			// ToObject does no type check. A nil self leaves o null and the property access
			// throws, while a receiver of the wrong type fails at the cast.
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.Message obj = (Game.Project.Player.Message)o;
			Game.Core.Event.EventDispatcher<Game.Project.Player.MessageEvent> ret = obj.Event;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
		    // When o is null, the error uses the Lua-style nil-index message. Otherwise the
		    // exception's own message is kept.
		    return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Event on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Count(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.Message obj = (Game.Project.Player.Message)o;
			uint ret = obj.Count;
			// Any uint fits exactly in a Lua number, so 4294967295 reads back unchanged.
			LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(Exception e)
		{
		    return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Count on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_Count(IntPtr L)
	{
		object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.Message obj = (Game.Project.Player.Message)o;
			// luaL_checknumber raises a Lua error when argument 2 is not a number. The double is
			// then cast to uint, which drops any fraction, so 3.7 stores 3.
			System.UInt32 arg0 = (System.UInt32)LuaDLL.luaL_checknumber(L, 2);
			obj.Count = arg0;
			return 0;
		}
		catch(Exception e)
		{
		    return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Count on a nil value" : e.Message);
		}
	}
}
