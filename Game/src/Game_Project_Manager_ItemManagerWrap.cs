/// <summary>
/// Exposes the static item operations of ItemManager, plus a no-argument constructor, to Lua
/// through ToLua. Register binds each Lua name to a callback. Each callback reads its arguments
/// from the Lua stack by position, calls the matching static method, pushes any result and returns
/// how many values it pushed. Each callback passes any exception to toluaL_exception, so it reaches
/// Lua as an error.
/// </summary>
public class Game_Project_Manager_ItemManagerWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Registering with System.Object as the base means the functions registered before
		// EndClass attach to this class table.
		L.BeginClass(typeof(Game.Project.Manager.ItemManager), typeof(System.Object));
		L.RegFunction("CreateItemDetail", CreateItemDetail);
		L.RegFunction("AddItem", AddItem);
		L.RegFunction("GetItemAmount", GetItemAmount);
		L.RegFunction("IsEnoughToDeleteItem", IsEnoughToDeleteItem);
		L.RegFunction("New", _CreateGame_Project_Manager_ItemManager);
		// Uses ToLua's shared string handler, so tostring works on ItemManager objects pushed to
		// Lua.
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateGame_Project_Manager_ItemManager(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// Only a call with no arguments constructs; ItemManager.New(5) reaches the throw
			// branch.
			if (count == 0)
			{
				Game.Project.Manager.ItemManager obj = new Game.Project.Manager.ItemManager();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.Project.Manager.ItemManager.New");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int CreateItemDetail(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// luaL_checknumber raises a Lua error for a non-numeric argument, and the cast drops
			// any fraction, so 3.7 becomes 3.
			uint arg0 = (uint)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			uint arg1 = (uint)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			Game.Project.Data.ItemDetail o = Game.Project.Manager.ItemManager.CreateItemDetail(arg0,arg1);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int AddItem(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			// Unlike the other callbacks, these arguments are cast to int to match AddItem's
			// signature.
			System.Int32 arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			System.Int32 arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			Game.Project.Manager.ItemManager.AddItem(arg0,arg1);
			// Returns 0 because AddItem yields nothing to push.
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetItemAmount(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			uint arg0 = (uint)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			double o = Game.Project.Manager.ItemManager.GetItemAmount(arg0);
			// The double amount goes back to Lua as a plain number.
			LuaInterface.LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int IsEnoughToDeleteItem(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			uint arg0 = (uint)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
			uint arg1 = (uint)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			bool o = Game.Project.Manager.ItemManager.IsEnoughToDeleteItem(arg0,arg1);
			// One boolean is pushed, so the callback returns 1.
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
