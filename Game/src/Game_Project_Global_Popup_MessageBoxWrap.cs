/*
 * Exposes the popup MessageBox type to Lua through ToLua. Register builds a Lua class table whose
 * entries point at the static callbacks below. Each callback reads its arguments from the Lua
 * stack L, calls the matching MessageBox member and pushes any result back. Instance callbacks
 * expect the MessageBox itself at stack index 1, as a Lua colon call supplies it. Overloaded
 * members are chosen first by argument count and then by TypeChecker in branch order, and a C#
 * exception inside a callback is turned into a Lua error.
 */
using System;
using System.Collections.Generic;
using LuaInterface;

public class Game_Project_Global_Popup_MessageBoxWrap
{
	public Game_Project_Global_Popup_MessageBoxWrap()
	{
	}

	/// <summary>
	/// Must run against a LuaState before Lua code can use the class. Every RegFunction sits
	/// between BeginClass and EndClass so that each name lands in this class table, and each name
	/// given here is the key Lua code calls.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(Game.Project.Global.Popup.MessageBox), typeof(object), null);
		L.RegFunction("SysMsgIsInShowing", new LuaCSFunction(SysMsgIsInShowing));
		L.RegFunction("ShowWithLogId", new LuaCSFunction(ShowWithLogId));
		L.RegFunction("Show", new LuaCSFunction(Show));
		L.RegFunction("Hide", new LuaCSFunction(Hide));
		L.RegFunction("ShowWithScrollBar", new LuaCSFunction(ShowWithScrollBar));
		L.RegFunction("HideWithScrollBar", new LuaCSFunction(HideWithScrollBar));
		L.RegFunction("ClearMsgBoxQueue", new LuaCSFunction(ClearMsgBoxQueue));
		// Lua creates instances through New, which maps to the constructor callback rather than to
		// a same-named C# method.
		L.RegFunction("New", new LuaCSFunction(_CreateGame_Project_Global_Popup_MessageBox));
		// The __tostring metamethod lets Lua's tostring print the wrapped object.
		L.RegFunction("__tostring", new LuaCSFunction(ToLua.op_ToString));
		L.EndClass();
	}

	/// <summary>
	/// Constructor callback for MessageBox.New accepts exactly one argument, a SceneGlobal Unity
	/// object. It pushes the new instance and returns 1, the number of values handed back to Lua.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateGame_Project_Global_Popup_MessageBox(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			if (count == 1)
			{
				Game.Core.Scene.SceneGlobal arg0 = (Game.Core.Scene.SceneGlobal)ToLua.CheckUnityObject(L, 1, typeof(Game.Core.Scene.SceneGlobal));
				Game.Project.Global.Popup.MessageBox obj = new Game.Project.Global.Popup.MessageBox(arg0);
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				// Any other argument count, including zero, raises a Lua error naming the
				// constructor.
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.Project.Global.Popup.MessageBox.New");
			}
		}
		catch (Exception e)
		{
			// An exception thrown by CheckUnityObject or by the constructor is reported to Lua as
			// an error instead of unwinding through the native caller.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SysMsgIsInShowing(IntPtr L)
	{
		try
		{
			// The only argument is the MessageBox itself, and a different count or type raises a
			// Lua error before the method runs.
			ToLua.CheckArgsCount(L, 1);
			Game.Project.Global.Popup.MessageBox obj = (Game.Project.Global.Popup.MessageBox)ToLua.CheckObject(L, 1, typeof(Game.Project.Global.Popup.MessageBox));
			bool o = obj.SysMsgIsInShowing();
			// The boolean is pushed as a single Lua value, matching the return of 1.
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ShowWithLogId(IntPtr L)
	{
		try
		{
			// Five overloads are told apart first by argument count and then by the types at each
			// stack position. The first branch whose types match wins, so a call with 5 arguments
			// tries the List form before the float form.
			int count = LuaDLL.lua_gettop(L);

			if (count == 3 && TypeChecker.CheckTypes(L, 1, typeof(Game.Project.Global.Popup.MessageBox), typeof(int), typeof(string)))
			{
				Game.Project.Global.Popup.MessageBox obj = (Game.Project.Global.Popup.MessageBox)ToLua.ToObject(L, 1);
				// Lua numbers arrive as doubles and the cast truncates toward zero, so a log id of
				// 3.9 reaches ShowWithLogId as 3.
				int arg0 = (int)LuaDLL.lua_tonumber(L, 2);
				string arg1 = ToLua.ToString(L, 3);
				obj.ShowWithLogId(arg0, arg1);
				// Returning 0 tells Lua the call produced no values.
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes(L, 1, typeof(Game.Project.Global.Popup.MessageBox), typeof(int), typeof(Game.Project.Data.QueryData)))
			{
				Game.Project.Global.Popup.MessageBox obj = (Game.Project.Global.Popup.MessageBox)ToLua.ToObject(L, 1);
				int arg0 = (int)LuaDLL.lua_tonumber(L, 2);
				Game.Project.Data.QueryData arg1 = (Game.Project.Data.QueryData)ToLua.ToObject(L, 3);
				obj.ShowWithLogId(arg0, arg1);
				return 0;
			}
			else if (count == 4 && TypeChecker.CheckTypes(L, 1, typeof(Game.Project.Global.Popup.MessageBox), typeof(int), typeof(string), typeof(Action)))
			{
				Game.Project.Global.Popup.MessageBox obj = (Game.Project.Global.Popup.MessageBox)ToLua.ToObject(L, 1);
				int arg0 = (int)LuaDLL.lua_tonumber(L, 2);
				string arg1 = ToLua.ToString(L, 3);
				// A Lua function at position 4 is wrapped by DelegateFactory into an Action that
				// calls back into Lua. Any other value is cast as an Action object already held on
				// the Lua side.
				Action arg2 = null;
				LuaTypes funcType3 = LuaDLL.lua_type(L, 4);

				if (funcType3 != LuaTypes.LUA_TFUNCTION)
				{
					arg2 = (Action)ToLua.ToObject(L, 4);
				}
				else
				{
					LuaFunction func = ToLua.ToLuaFunction(L, 4);
					arg2 = DelegateFactory.CreateDelegate(typeof(Action), func) as Action;
				}
				obj.ShowWithLogId(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 5 && TypeChecker.CheckTypes(L, 1, typeof(Game.Project.Global.Popup.MessageBox), typeof(int), typeof(string), typeof(List<Game.Project.Data.PopupBtnData>), typeof(Action)))
			{
				Game.Project.Global.Popup.MessageBox obj = (Game.Project.Global.Popup.MessageBox)ToLua.ToObject(L, 1);
				int arg0 = (int)LuaDLL.lua_tonumber(L, 2);
				string arg1 = ToLua.ToString(L, 3);
				List<Game.Project.Data.PopupBtnData> arg2 = (List<Game.Project.Data.PopupBtnData>)ToLua.ToObject(L, 4);
				Action arg3 = null;
				LuaTypes funcType4 = LuaDLL.lua_type(L, 5);

				if (funcType4 != LuaTypes.LUA_TFUNCTION)
				{
					arg3 = (Action)ToLua.ToObject(L, 5);
				}
				else
				{
					LuaFunction func = ToLua.ToLuaFunction(L, 5);
					arg3 = DelegateFactory.CreateDelegate(typeof(Action), func) as Action;
				}
				obj.ShowWithLogId(arg0, arg1, arg2, arg3);
				return 0;
			}
			else if (count == 5 && TypeChecker.CheckTypes(L, 1, typeof(Game.Project.Global.Popup.MessageBox), typeof(int), typeof(string), typeof(float), typeof(Action)))
			{
				Game.Project.Global.Popup.MessageBox obj = (Game.Project.Global.Popup.MessageBox)ToLua.ToObject(L, 1);
				int arg0 = (int)LuaDLL.lua_tonumber(L, 2);
				string arg1 = ToLua.ToString(L, 3);
				// The double from Lua is narrowed to float, so precision beyond about seven
				// significant digits is lost.
				float arg2 = (float)LuaDLL.lua_tonumber(L, 4);
				Action arg3 = null;
				LuaTypes funcType4 = LuaDLL.lua_type(L, 5);

				if (funcType4 != LuaTypes.LUA_TFUNCTION)
				{
					arg3 = (Action)ToLua.ToObject(L, 5);
				}
				else
				{
					LuaFunction func = ToLua.ToLuaFunction(L, 5);
					arg3 = DelegateFactory.CreateDelegate(typeof(Action), func) as Action;
				}
				obj.ShowWithLogId(arg0, arg1, arg2, arg3);
				return 0;
			}
			else
			{
				// Reached when no count and type combination matches, for example a call with only
				// the MessageBox and an id, which is 2 arguments.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: Game.Project.Global.Popup.MessageBox.ShowWithLogId");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Show(IntPtr L)
	{
		try
		{
			// Show offers the same five argument shapes as ShowWithLogId minus the int log id, so
			// every count is one lower. With 2 arguments the string branch is tried before the
			// QueryData branch.
			int count = LuaDLL.lua_gettop(L);

			if (count == 2 && TypeChecker.CheckTypes(L, 1, typeof(Game.Project.Global.Popup.MessageBox), typeof(string)))
			{
				Game.Project.Global.Popup.MessageBox obj = (Game.Project.Global.Popup.MessageBox)ToLua.ToObject(L, 1);
				string arg0 = ToLua.ToString(L, 2);
				obj.Show(arg0);
				return 0;
			}
			else if (count == 2 && TypeChecker.CheckTypes(L, 1, typeof(Game.Project.Global.Popup.MessageBox), typeof(Game.Project.Data.QueryData)))
			{
				Game.Project.Global.Popup.MessageBox obj = (Game.Project.Global.Popup.MessageBox)ToLua.ToObject(L, 1);
				Game.Project.Data.QueryData arg0 = (Game.Project.Data.QueryData)ToLua.ToObject(L, 2);
				obj.Show(arg0);
				return 0;
			}
			else if (count == 3 && TypeChecker.CheckTypes(L, 1, typeof(Game.Project.Global.Popup.MessageBox), typeof(string), typeof(Action)))
			{
				Game.Project.Global.Popup.MessageBox obj = (Game.Project.Global.Popup.MessageBox)ToLua.ToObject(L, 1);
				string arg0 = ToLua.ToString(L, 2);
				Action arg1 = null;
				// Position 3 becomes an Action the same way as in ShowWithLogId: a Lua function
				// gets a delegate wrapper, and any other value is cast.
				LuaTypes funcType2 = LuaDLL.lua_type(L, 3);

				if (funcType2 != LuaTypes.LUA_TFUNCTION)
				{
					arg1 = (Action)ToLua.ToObject(L, 3);
				}
				else
				{
					LuaFunction func = ToLua.ToLuaFunction(L, 3);
					arg1 = DelegateFactory.CreateDelegate(typeof(Action), func) as Action;
				}
				obj.Show(arg0, arg1);
				return 0;
			}
			else if (count == 4 && TypeChecker.CheckTypes(L, 1, typeof(Game.Project.Global.Popup.MessageBox), typeof(string), typeof(List<Game.Project.Data.PopupBtnData>), typeof(Action)))
			{
				Game.Project.Global.Popup.MessageBox obj = (Game.Project.Global.Popup.MessageBox)ToLua.ToObject(L, 1);
				string arg0 = ToLua.ToString(L, 2);
				List<Game.Project.Data.PopupBtnData> arg1 = (List<Game.Project.Data.PopupBtnData>)ToLua.ToObject(L, 3);
				Action arg2 = null;
				LuaTypes funcType3 = LuaDLL.lua_type(L, 4);

				if (funcType3 != LuaTypes.LUA_TFUNCTION)
				{
					arg2 = (Action)ToLua.ToObject(L, 4);
				}
				else
				{
					LuaFunction func = ToLua.ToLuaFunction(L, 4);
					arg2 = DelegateFactory.CreateDelegate(typeof(Action), func) as Action;
				}
				obj.Show(arg0, arg1, arg2);
				return 0;
			}
			else if (count == 4 && TypeChecker.CheckTypes(L, 1, typeof(Game.Project.Global.Popup.MessageBox), typeof(string), typeof(float), typeof(Action)))
			{
				Game.Project.Global.Popup.MessageBox obj = (Game.Project.Global.Popup.MessageBox)ToLua.ToObject(L, 1);
				string arg0 = ToLua.ToString(L, 2);
				float arg1 = (float)LuaDLL.lua_tonumber(L, 3);
				Action arg2 = null;
				LuaTypes funcType3 = LuaDLL.lua_type(L, 4);

				if (funcType3 != LuaTypes.LUA_TFUNCTION)
				{
					arg2 = (Action)ToLua.ToObject(L, 4);
				}
				else
				{
					LuaFunction func = ToLua.ToLuaFunction(L, 4);
					arg2 = DelegateFactory.CreateDelegate(typeof(Action), func) as Action;
				}
				obj.Show(arg0, arg1, arg2);
				return 0;
			}
			else
			{
				// Any unmatched call, such as Show with only the MessageBox, raises a Lua error.
				return LuaDLL.luaL_throw(L, "invalid arguments to method: Game.Project.Global.Popup.MessageBox.Show");
			}
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Hide(IntPtr L)
	{
		try
		{
			// Hide takes no arguments beyond the MessageBox, and CheckObject raises a Lua error if
			// position 1 is not one.
			ToLua.CheckArgsCount(L, 1);
			Game.Project.Global.Popup.MessageBox obj = (Game.Project.Global.Popup.MessageBox)ToLua.CheckObject(L, 1, typeof(Game.Project.Global.Popup.MessageBox));
			obj.Hide();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ShowWithScrollBar(IntPtr L)
	{
		try
		{
			// Unlike in the overloaded callbacks, a wrong type at position 2 is rejected by
			// CheckObject with a Lua error instead of falling through to a generic message.
			ToLua.CheckArgsCount(L, 2);
			Game.Project.Global.Popup.MessageBox obj = (Game.Project.Global.Popup.MessageBox)ToLua.CheckObject(L, 1, typeof(Game.Project.Global.Popup.MessageBox));
			Game.Project.Data.QueryData arg0 = (Game.Project.Data.QueryData)ToLua.CheckObject(L, 2, typeof(Game.Project.Data.QueryData));
			obj.ShowWithScrollBar(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int HideWithScrollBar(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Game.Project.Global.Popup.MessageBox obj = (Game.Project.Global.Popup.MessageBox)ToLua.CheckObject(L, 1, typeof(Game.Project.Global.Popup.MessageBox));
			obj.HideWithScrollBar();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ClearMsgBoxQueue(IntPtr L)
	{
		try
		{
			// ClearMsgBoxQueue takes only the MessageBox and returns nothing to Lua.
			ToLua.CheckArgsCount(L, 1);
			Game.Project.Global.Popup.MessageBox obj = (Game.Project.Global.Popup.MessageBox)ToLua.CheckObject(L, 1, typeof(Game.Project.Global.Popup.MessageBox));
			obj.ClearMsgBoxQueue();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
