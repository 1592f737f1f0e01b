/// <summary>
/// Binds the BackpackData inventory class for Lua through ToLua. Register builds the class table
/// with a zero-argument New, nine methods and four properties, of which only Capacity is writable.
/// Every wrapper takes the instance from Lua stack slot 1, converts the remaining slots to C# types
/// and calls the matching BackpackData member, then returns how many values it pushed. Lists and
/// items cross the boundary as C# objects rather than Lua tables. A list from GetUseableItemList or
/// GetSaleableItemList is therefore of the type GetSortedList accepts. Each wrapper turns a C#
/// exception into a Lua error.
/// </summary>
public class Game_Project_Player_Backpack_BackpackDataWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Methods and properties registered between BeginClass and EndClass become members of the
		// BackpackData table on the Lua side.
		L.BeginClass(typeof(Game.Project.Player.Backpack.BackpackData), typeof(object));
		L.RegFunction("SetData", new LuaInterface.LuaCSFunction(SetData));
		L.RegFunction("GetUseableItemList", new LuaInterface.LuaCSFunction(GetUseableItemList));
		L.RegFunction("GetSaleableItemList", new LuaInterface.LuaCSFunction(GetSaleableItemList));
		L.RegFunction("GetSortedList", new LuaInterface.LuaCSFunction(GetSortedList));
		L.RegFunction("DeleteItem", new LuaInterface.LuaCSFunction(DeleteItem));
		L.RegFunction("GetItemAmount", new LuaInterface.LuaCSFunction(GetItemAmount));
		L.RegFunction("AddItem", new LuaInterface.LuaCSFunction(AddItem));
		L.RegFunction("IsItemExist", new LuaInterface.LuaCSFunction(IsItemExist));
		L.RegFunction("IsEnoughToDeleteItem", new LuaInterface.LuaCSFunction(IsEnoughToDeleteItem));
		L.RegFunction("New", new LuaInterface.LuaCSFunction(_CreateGame_Project_Player_Backpack_BackpackData));
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// Event, Count and IsSpaceEnough get a null setter and are read-only from Lua. Capacity is
		// the only property with both a getter and a setter.
		L.RegVar("Event", new LuaInterface.LuaCSFunction(get_Event), null);
		L.RegVar("Count", new LuaInterface.LuaCSFunction(get_Count), null);
		L.RegVar("Capacity", new LuaInterface.LuaCSFunction(get_Capacity), new LuaInterface.LuaCSFunction(set_Capacity));
		L.RegVar("IsSpaceEnough", new LuaInterface.LuaCSFunction(get_IsSpaceEnough), null);
		L.EndClass();
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateGame_Project_Player_Backpack_BackpackData(System.IntPtr L)
	{
		try
		{
			// Only a call with no arguments, BackpackData.New(), constructs an instance. A colon
			// call passes one hidden argument and is rejected with a Lua error.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			
			if (count == 0)
			{
				Game.Project.Player.Backpack.BackpackData obj = new Game.Project.Player.Backpack.BackpackData();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else 
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.Project.Player.Backpack.BackpackData.New");
			}
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetData(System.IntPtr L)
	{
		try
		{
			// Two slots are needed: the instance and the dictionary.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Game.Project.Player.Backpack.BackpackData obj = (Game.Project.Player.Backpack.BackpackData)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Project.Player.Backpack.BackpackData));
			// The dictionary must already be a C# Dictionary<uint, ItemDetail> object. CheckObject
			// checks the type, so a plain Lua table fails here with a Lua error.
			System.Collections.Generic.Dictionary<uint, Game.Project.Data.ItemDetail> arg0 = (System.Collections.Generic.Dictionary<uint, Game.Project.Data.ItemDetail>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.Dictionary<uint, Game.Project.Data.ItemDetail>));
			obj.SetData(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetUseableItemList(System.IntPtr L)
	{
		try
		{
			// GetUseableItemList takes nothing beyond the instance, so exactly one slot is
			// allowed.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Game.Project.Player.Backpack.BackpackData obj = (Game.Project.Player.Backpack.BackpackData)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Project.Player.Backpack.BackpackData));
			// The list is pushed as a C# object rather than being converted into a Lua table.
			System.Collections.Generic.List<Game.Project.Data.ItemDetail> o = obj.GetUseableItemList();
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetSaleableItemList(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Game.Project.Player.Backpack.BackpackData obj = (Game.Project.Player.Backpack.BackpackData)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Project.Player.Backpack.BackpackData));
			System.Collections.Generic.List<Game.Project.Data.ItemDetail> o = obj.GetSaleableItemList();
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetSortedList(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			Game.Project.Player.Backpack.BackpackData obj = (Game.Project.Player.Backpack.BackpackData)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Project.Player.Backpack.BackpackData));
			// The order type is checked against its C# enum type, so slot 2 must hold that enum
			// value as ToLua represents it.
			Game.Project.Player.Backpack.BackpackData.ItemListOrderType arg0 = (Game.Project.Player.Backpack.BackpackData.ItemListOrderType)LuaInterface.ToLua.CheckObject(L, 2, typeof(Game.Project.Player.Backpack.BackpackData.ItemListOrderType));
			// Slot 3 takes a List<ItemDetail>, such as one returned by GetUseableItemList or
			// GetSaleableItemList.
			System.Collections.Generic.List<Game.Project.Data.ItemDetail> arg1 = (System.Collections.Generic.List<Game.Project.Data.ItemDetail>)LuaInterface.ToLua.CheckObject(L, 3, typeof(System.Collections.Generic.List<Game.Project.Data.ItemDetail>));
			System.Collections.Generic.List<Game.Project.Data.ItemDetail> o = obj.GetSortedList(arg0,arg1);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int DeleteItem(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Game.Project.Player.Backpack.BackpackData obj = (Game.Project.Player.Backpack.BackpackData)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Project.Player.Backpack.BackpackData));
			// The item must be an ItemDetail object. DeleteItem, like AddItem, pushes nothing to
			// Lua, so the function returns 0.
			Game.Project.Data.ItemDetail arg0 = (Game.Project.Data.ItemDetail)LuaInterface.ToLua.CheckObject(L, 2, typeof(Game.Project.Data.ItemDetail));
			obj.DeleteItem(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetItemAmount(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Game.Project.Player.Backpack.BackpackData obj = (Game.Project.Player.Backpack.BackpackData)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Project.Player.Backpack.BackpackData));
			// The argument arrives as a double and is cast to uint, so 42.0 becomes 42 and any
			// fraction is dropped. Under C#'s unchecked conversion, negative or oversized values
			// give an unspecified result.
			uint arg0 = (uint)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			uint o = obj.GetItemAmount(arg0);
			// The uint is pushed as a Lua number. A double holds every uint exactly, so even
			// 4294967295 reaches Lua unchanged.
			LuaInterface.LuaDLL.lua_pushnumber(L, o);
			return 1;
		}
		catch(System.Exception e)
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
			Game.Project.Player.Backpack.BackpackData obj = (Game.Project.Player.Backpack.BackpackData)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Project.Player.Backpack.BackpackData));
			Game.Project.Data.ItemDetail arg0 = (Game.Project.Data.ItemDetail)LuaInterface.ToLua.CheckObject(L, 2, typeof(Game.Project.Data.ItemDetail));
			obj.AddItem(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int IsItemExist(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Game.Project.Player.Backpack.BackpackData obj = (Game.Project.Player.Backpack.BackpackData)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Project.Player.Backpack.BackpackData));
			uint arg0 = (uint)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			bool o = obj.IsItemExist(arg0);
			// The result is pushed as a Lua boolean, so Lua can test it directly with if.
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int IsEnoughToDeleteItem(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			Game.Project.Player.Backpack.BackpackData obj = (Game.Project.Player.Backpack.BackpackData)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Project.Player.Backpack.BackpackData));
			// Both numeric arguments are truncated to uint in order, the same way as in
			// GetItemAmount.
			uint arg0 = (uint)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			uint arg1 = (uint)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			bool o = obj.IsEnoughToDeleteItem(arg0,arg1);
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Event(System.IntPtr L)
	{
		// o stays null when slot 1 is nil, so the catch can give an index-on-nil message instead
		// of a bare null reference error.
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.Backpack.BackpackData obj = (Game.Project.Player.Backpack.BackpackData)o;
			Game.Core.Event.EventDispatcher<Game.Project.Player.Backpack.BackpackEvent> ret = obj.Event;
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Event on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Count(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.Backpack.BackpackData obj = (Game.Project.Player.Backpack.BackpackData)o;
			uint ret = obj.Count;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Count on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Capacity(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.Backpack.BackpackData obj = (Game.Project.Player.Backpack.BackpackData)o;
			// Capacity is read back through lua_pushnumber, matching set_Capacity, which takes the
			// value as a Lua number.
			uint ret = obj.Capacity;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Capacity on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_IsSpaceEnough(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.Backpack.BackpackData obj = (Game.Project.Player.Backpack.BackpackData)o;
			bool ret = obj.IsSpaceEnough;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index IsSpaceEnough on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_Capacity(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.Backpack.BackpackData obj = (Game.Project.Player.Backpack.BackpackData)o;
			// Capacity set from Lua is truncated to uint, so bp.Capacity = 20.5 stores 20.
			// Negative numbers give an unspecified value under the unchecked cast.
			uint arg0 = (uint)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.Capacity = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			// When the receiver is nil, such as writing Capacity on a nil variable, the error
			// names Capacity. Otherwise the exception message is passed on.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Capacity on a nil value" : e.Message);
		}
	}
}
