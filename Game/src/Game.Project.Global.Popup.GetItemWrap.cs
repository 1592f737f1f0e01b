/*===============================
 * Auto generated, DON'T MODIFY! 
 * Auto generated, DON'T MODIFY!
 * Auto generated, DON'T MODIFY!
 *===============================*/

using System;
using LuaInterface;
using Game.Core.Scene;
using System.Collections.Generic;

/// <summary>
/// Exposes the GetItem popup to Lua through ToLua: Register binds a constructor, Show and Hide into
/// the class table, and each callback reads its arguments from the Lua stack, checks their count
/// and types, calls the C# object and returns how many values it pushed. Each callback catches
/// exceptions and turns them into Lua errors so none escape the native callback.
/// </summary>
public class Game_Project_Global_Popup_GetItemWrap
{
	public static void Register(LuaState L)
	{
		// The class is registered with object as its base type and no enclosing class.
		L.BeginClass(typeof(Game.Project.Global.Popup.GetItem), typeof(object), null);
		L.RegFunction("Show", new LuaCSFunction(Show));
		L.RegFunction("Hide", new LuaCSFunction(Hide));
		L.RegFunction("New", _CreateGame_Project_Global_Popup_GetItem);
		L.RegFunction("__tostring", ToLua.op_ToString);
		L.EndClass();
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateGame_Project_Global_Popup_GetItem(IntPtr L)
	{
		try
		{
			int count = LuaDLL.lua_gettop(L);

			// Only the one-argument form is accepted, and that argument must be a SceneGlobal
			// Unity object; any other count raises a Lua error.
			if (count == 1)
			{
				SceneGlobal arg0 = (SceneGlobal)ToLua.CheckUnityObject(L, 1, typeof(SceneGlobal));
				Game.Project.Global.Popup.GetItem obj = new Game.Project.Global.Popup.GetItem(arg0);
				ToLua.PushObject(L, obj);
				// Returns 1 because the new instance was pushed onto the stack.
				return 1;
			}
			else
			{
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.Project.Global.Popup.GetItem.New");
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
			// Five slots: the instance at 1, then the item list, the callback and two booleans at
			// 2 to 5.
			ToLua.CheckArgsCount(L, 5);
			Game.Project.Global.Popup.GetItem obj = (Game.Project.Global.Popup.GetItem)ToLua.CheckObject(L, 1, typeof(Game.Project.Global.Popup.GetItem));
			List<Game.Project.Data.ItemDetail> arg0 = (List<Game.Project.Data.ItemDetail>)ToLua.CheckObject(L, 2, typeof(List<Game.Project.Data.ItemDetail>));
			System.Action arg1 = null;
			LuaTypes funcType1 = LuaDLL.lua_type(L, 3);

			// The callback may be an existing System.Action object, or a plain Lua function that
			// DelegateFactory wraps as a System.Action.
			if (funcType1 != LuaTypes.LUA_TFUNCTION)
			{
				 arg1 = (System.Action)ToLua.CheckObject(L, 3, typeof(System.Action));
			}
			else
			{
				LuaFunction func = ToLua.ToLuaFunction(L, 3);
				arg1 = DelegateFactory.CreateDelegate(typeof(System.Action), func) as System.Action;
			}

			bool arg2 = LuaDLL.luaL_checkboolean(L, 4);
			bool arg3 = LuaDLL.luaL_checkboolean(L, 5);
			obj.Show(arg0, arg1, arg2, arg3);
			// Returns 0 since Show leaves no results on the stack.
			return 0;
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
			ToLua.CheckArgsCount(L, 1);
			Game.Project.Global.Popup.GetItem obj = (Game.Project.Global.Popup.GetItem)ToLua.CheckObject(L, 1, typeof(Game.Project.Global.Popup.GetItem));
			obj.Hide();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}
}
