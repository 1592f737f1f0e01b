/*
 * Exposes the game's bank data class to Lua scripts through the ToLua binding layer. Register
 * installs a Lua class table whose entries point at the static callbacks below. Each method
 * callback validates the argument count, fetches the BankData instance from stack slot 1 (the self
 * of a colon call), converts the remaining arguments, calls the matching C# member and pushes any
 * result back. Property getters and the single setter skip the count check and use a friendlier
 * nil-index message on failure. Any C# exception becomes a Lua error rather than escaping into
 * native code.
 */
using System;
using LuaInterface;
using Game.Project.Player.Bank;
using Game.Project.Data;
using System.Collections.Generic;
using UnityEngine;
using Game;

/// <summary>
/// Static-only bridge: it holds no state of its own, so every call works on whichever BankData
/// instance the Lua side passes as self.
/// </summary>
public class Game_Project_Player_Bank_BankDataWrap
{

	/// <summary>
	/// Must run against a LuaState before any Lua script touches BankData; until then the class
	/// table and its functions do not exist on the Lua side.
	/// </summary>
	public static void Register(LuaState L)
	{
		// Registers BankData with System.Object as its base, so Lua lookups that miss here fall
		// back to the Object bindings.
		L.BeginClass(typeof(Game.Project.Player.Bank.BankData), typeof(System.Object));
		L.RegFunction("SetCreditHistory", SetCreditHistory);
		L.RegFunction("IsMobileBind", IsMobileBind);
		L.RegFunction("IsPhoneIdentifyEffective", IsPhoneIdentifyEffective);
		L.RegFunction("SetPayeeListModifiedFlag", SetPayeeListModifiedFlag);
		L.RegFunction("GetPayeeListModifiedFlag", GetPayeeListModifiedFlag);
		L.RegFunction("SetHistoryData", SetHistoryData);
		L.RegFunction("SetTarnsferData", SetTarnsferData);
		L.RegFunction("SetFrozenProperties", SetFrozenProperties);
		L.RegFunction("SetPayeeList", SetPayeeList);
		L.RegFunction("AddPayeeList", AddPayeeList);
		L.RegFunction("RemovePayeeList", RemovePayeeList);
		L.RegFunction("GetDeletedPayeeList", GetDeletedPayeeList);
		L.RegFunction("ClearDeletedPayeeList", ClearDeletedPayeeList);
		L.RegFunction("GetPayeeList", GetPayeeList);
		L.RegFunction("AddTransferredAmount", AddTransferredAmount);
		L.RegFunction("SetTransferredAmount", SetTransferredAmount);
		L.RegFunction("GetTransferredAmount", GetTransferredAmount);
		L.RegFunction("HasTransferToAccept", HasTransferToAccept);
		L.RegFunction("GetFrozenPropertiesAmount", GetFrozenPropertiesAmount);
		L.RegFunction("GetAvailableGoldAmount", GetAvailableGoldAmount);
		L.RegFunction("GetTransferListCount", GetTransferListCount);
		L.RegFunction("ReomveTransferListByUid", ReomveTransferListByUid);
		L.RegFunction("GetTransferList", GetTransferList);
		L.RegFunction("GetTransferHistoryList", GetTransferHistoryList);
		L.RegFunction("ShowPanel", ShowPanel);
		L.RegFunction("GetTransferInCreditHistory", GetTransferInCreditHistory);
		L.RegFunction("GetTransferOutCreditHistory", GetTransferOutCreditHistory);
		L.RegFunction("GetAllCreditHistory", GetAllCreditHistory);
		// Lua code creates instances with BankData.New(), which is routed to the constructor
		// wrapper below.
		L.RegFunction("New", _CreateGame_Project_Player_Bank_BankData);
		L.RegFunction("__tostring", ToLua.op_ToString);
		// A null setter makes Event read-only from Lua; Credit and SearchedCredit below are
		// registered the same way.
		L.RegVar("Event", get_Event, null);
		// TransferHistoryUpdated is the only property here with a setter, so it is the only one
		// Lua can assign.
		L.RegVar("TransferHistoryUpdated", get_TransferHistoryUpdated, set_TransferHistoryUpdated);
		L.RegVar("Credit", get_Credit, null);
		L.RegVar("SearchedCredit", get_SearchedCredit, null);
		L.EndClass();
	}

	/// <summary>
	/// The attribute lets the static method be handed to native Lua as a function pointer under
	/// ahead-of-time compilation; without it the callback cannot be called there.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateGame_Project_Player_Bank_BankData(IntPtr L)
	{
		try
		{
			// lua_gettop counts the arguments on the stack; BankData.New() with nothing passed
			// yields 0.
			int count = LuaDLL.lua_gettop(L);

			// Only the parameterless constructor is exposed, so any argument at all, for example
			// BankData.New(5) with a count of 1, goes to the error branch.
			if (count == 0)
			{
				Game.Project.Player.Bank.BankData obj = new Game.Project.Player.Bank.BankData();
				// Leaves the new object on the stack, and the return of 1 tells Lua there is one
				// result to collect.
				ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				// luaL_throw raises a Lua error with this text instead of returning a value.
				return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.Project.Player.Bank.BankData.New");
			}
		}
		catch (Exception e)
		{
			// Turns the C# exception into a Lua error so it does not unwind through the native Lua
			// frames.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetCreditHistory(IntPtr L)
	{
		try
		{
			// Counts self as well, so a call such as bank:SetCreditHistory(list) has exactly 2
			// stack entries; any other count raises a Lua error before the object is touched.
			ToLua.CheckArgsCount(L, 2);
			Game.Project.Player.Bank.BankData obj = (Game.Project.Player.Bank.BankData)ToLua.CheckObject(L, 1, typeof(Game.Project.Player.Bank.BankData));
			// The argument must already be a C# List of CreditRecord held as a Lua userdata; an
			// object of another type raises a Lua type error here.
			System.Collections.Generic.List<Game.Project.Data.CreditRecord> arg0 = (System.Collections.Generic.List<Game.Project.Data.CreditRecord>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<Game.Project.Data.CreditRecord>));
			obj.SetCreditHistory(arg0);
			// Returning 0 means the Lua call yields no values.
			return 0;
		}
		catch (Exception e)
		{
			// Errors thrown inside SetCreditHistory itself also land here and reach the Lua caller
			// as a Lua error.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IsMobileBind(IntPtr L)
	{
		try
		{
			// A count of 1 means only self: bank:IsMobileBind() is valid, while passing any extra
			// argument fails.
			ToLua.CheckArgsCount(L, 1);
			Game.Project.Player.Bank.BankData obj = (Game.Project.Player.Bank.BankData)ToLua.CheckObject(L, 1, typeof(Game.Project.Player.Bank.BankData));
			bool o = obj.IsMobileBind();
			// The C# bool becomes a Lua boolean, so the caller can test it directly with if.
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int IsPhoneIdentifyEffective(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Game.Project.Player.Bank.BankData obj = (Game.Project.Player.Bank.BankData)ToLua.CheckObject(L, 1, typeof(Game.Project.Player.Bank.BankData));
			// Like IsMobileBind, this takes only self and returns one Lua boolean.
			bool o = obj.IsPhoneIdentifyEffective();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetPayeeListModifiedFlag(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Game.Project.Player.Bank.BankData obj = (Game.Project.Player.Bank.BankData)ToLua.CheckObject(L, 1, typeof(Game.Project.Player.Bank.BankData));
			// luaL_checkboolean rejects a non-boolean argument with a Lua error instead of
			// applying Lua truthiness.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			obj.SetPayeeListModifiedFlag(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetPayeeListModifiedFlag(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Game.Project.Player.Bank.BankData obj = (Game.Project.Player.Bank.BankData)ToLua.CheckObject(L, 1, typeof(Game.Project.Player.Bank.BankData));
			// Returns whatever flag the instance currently holds, the counterpart of the setter
			// above.
			bool o = obj.GetPayeeListModifiedFlag();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetHistoryData(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Game.Project.Player.Bank.BankData obj = (Game.Project.Player.Bank.BankData)ToLua.CheckObject(L, 1, typeof(Game.Project.Player.Bank.BankData));
			// The argument must be a C# Dictionary from string to TransferInfoData;
			// SetTarnsferData below expects the same type.
			System.Collections.Generic.Dictionary<System.String, Game.Project.Data.TransferInfoData> arg0 = (System.Collections.Generic.Dictionary<System.String, Game.Project.Data.TransferInfoData>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.Dictionary<System.String, Game.Project.Data.TransferInfoData>));
			obj.SetHistoryData(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetTarnsferData(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Game.Project.Player.Bank.BankData obj = (Game.Project.Player.Bank.BankData)ToLua.CheckObject(L, 1, typeof(Game.Project.Player.Bank.BankData));
			System.Collections.Generic.Dictionary<System.String, Game.Project.Data.TransferInfoData> arg0 = (System.Collections.Generic.Dictionary<System.String, Game.Project.Data.TransferInfoData>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.Dictionary<System.String, Game.Project.Data.TransferInfoData>));
			obj.SetTarnsferData(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetFrozenProperties(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Game.Project.Player.Bank.BankData obj = (Game.Project.Player.Bank.BankData)ToLua.CheckObject(L, 1, typeof(Game.Project.Player.Bank.BankData));
			// Expects a C# List of FrozenPropertyData; the totals read later through
			// GetFrozenPropertiesAmount come from the instance, not from this wrapper.
			System.Collections.Generic.List<Game.Project.Data.FrozenPropertyData> arg0 = (System.Collections.Generic.List<Game.Project.Data.FrozenPropertyData>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<Game.Project.Data.FrozenPropertyData>));
			obj.SetFrozenProperties(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetPayeeList(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Game.Project.Player.Bank.BankData obj = (Game.Project.Player.Bank.BankData)ToLua.CheckObject(L, 1, typeof(Game.Project.Player.Bank.BankData));
			// The whole payee list is passed as a C# List of strings, unlike AddPayeeList and
			// RemovePayeeList, which take one string each.
			System.Collections.Generic.List<System.String> arg0 = (System.Collections.Generic.List<System.String>)ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.List<System.String>));
			obj.SetPayeeList(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int AddPayeeList(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Game.Project.Player.Bank.BankData obj = (Game.Project.Player.Bank.BankData)ToLua.CheckObject(L, 1, typeof(Game.Project.Player.Bank.BankData));
			// CheckString requires a string argument in slot 2 and raises a Lua error otherwise.
			System.String arg0 = ToLua.CheckString(L, 2);
			obj.AddPayeeList(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int RemovePayeeList(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Game.Project.Player.Bank.BankData obj = (Game.Project.Player.Bank.BankData)ToLua.CheckObject(L, 1, typeof(Game.Project.Player.Bank.BankData));
			// The string read from slot 2 is handed unchanged to RemovePayeeList; this wrapper
			// does no matching of its own.
			System.String arg0 = ToLua.CheckString(L, 2);
			obj.RemovePayeeList(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetDeletedPayeeList(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Game.Project.Player.Bank.BankData obj = (Game.Project.Player.Bank.BankData)ToLua.CheckObject(L, 1, typeof(Game.Project.Player.Bank.BankData));
			// The returned list is pushed as a C# object reference, not converted to a Lua table,
			// so Lua reads it through the List bindings.
			System.Collections.Generic.List<System.String> o = obj.GetDeletedPayeeList();
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ClearDeletedPayeeList(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Game.Project.Player.Bank.BankData obj = (Game.Project.Player.Bank.BankData)ToLua.CheckObject(L, 1, typeof(Game.Project.Player.Bank.BankData));
			// Takes no argument beyond self and returns nothing to Lua.
			obj.ClearDeletedPayeeList();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetPayeeList(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Game.Project.Player.Bank.BankData obj = (Game.Project.Player.Bank.BankData)ToLua.CheckObject(L, 1, typeof(Game.Project.Player.Bank.BankData));
			System.Collections.Generic.List<System.String> o = obj.GetPayeeList();
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int AddTransferredAmount(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Game.Project.Player.Bank.BankData obj = (Game.Project.Player.Bank.BankData)ToLua.CheckObject(L, 1, typeof(Game.Project.Player.Bank.BankData));
			// Lua numbers arrive as doubles and the cast truncates toward zero, so 12.9 passed
			// from Lua becomes 12 and -3.7 becomes -3.
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			obj.AddTransferredAmount(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetTransferredAmount(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Game.Project.Player.Bank.BankData obj = (Game.Project.Player.Bank.BankData)ToLua.CheckObject(L, 1, typeof(Game.Project.Player.Bank.BankData));
			// Same double-to-Int32 conversion as AddTransferredAmount, so a fractional amount
			// loses its fraction here too.
			System.Int32 arg0 = (System.Int32)LuaDLL.luaL_checknumber(L, 2);
			obj.SetTransferredAmount(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetTransferredAmount(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Game.Project.Player.Bank.BankData obj = (Game.Project.Player.Bank.BankData)ToLua.CheckObject(L, 1, typeof(Game.Project.Player.Bank.BankData));
			System.Int32 o = obj.GetTransferredAmount();
			// The Int32 result is pushed as a Lua integer, so Lua sees a whole number.
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int HasTransferToAccept(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Game.Project.Player.Bank.BankData obj = (Game.Project.Player.Bank.BankData)ToLua.CheckObject(L, 1, typeof(Game.Project.Player.Bank.BankData));
			// Only the boolean outcome crosses to Lua; the transfer data behind it stays on the C#
			// side.
			bool o = obj.HasTransferToAccept();
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetFrozenPropertiesAmount(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Game.Project.Player.Bank.BankData obj = (Game.Project.Player.Bank.BankData)ToLua.CheckObject(L, 1, typeof(Game.Project.Player.Bank.BankData));
			// Takes only self and pushes the Int32 result as a Lua integer.
			System.Int32 o = obj.GetFrozenPropertiesAmount();
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetAvailableGoldAmount(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Game.Project.Player.Bank.BankData obj = (Game.Project.Player.Bank.BankData)ToLua.CheckObject(L, 1, typeof(Game.Project.Player.Bank.BankData));
			// Takes only self and pushes the Int32 result as a Lua integer, like the frozen amount
			// above.
			System.Int32 o = obj.GetAvailableGoldAmount();
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetTransferListCount(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Game.Project.Player.Bank.BankData obj = (Game.Project.Player.Bank.BankData)ToLua.CheckObject(L, 1, typeof(Game.Project.Player.Bank.BankData));
			// Pushed as a Lua integer; GetTransferList below returns the list object itself.
			System.Int32 o = obj.GetTransferListCount();
			LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ReomveTransferListByUid(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 2);
			Game.Project.Player.Bank.BankData obj = (Game.Project.Player.Bank.BankData)ToLua.CheckObject(L, 1, typeof(Game.Project.Player.Bank.BankData));
			// The uid string from slot 2 is passed unchanged; the wrapper itself does no lookup.
			System.String arg0 = ToLua.CheckString(L, 2);
			bool o = obj.ReomveTransferListByUid(arg0);
			// The bool returned by ReomveTransferListByUid is passed back, so Lua can branch on
			// it.
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetTransferList(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Game.Project.Player.Bank.BankData obj = (Game.Project.Player.Bank.BankData)ToLua.CheckObject(L, 1, typeof(Game.Project.Player.Bank.BankData));
			// Pushed as a C# List userdata reference; Lua indexes it through the List bindings
			// rather than as a native table.
			System.Collections.Generic.List<Game.Project.Data.TransferInfoData> o = obj.GetTransferList();
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetTransferHistoryList(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Game.Project.Player.Bank.BankData obj = (Game.Project.Player.Bank.BankData)ToLua.CheckObject(L, 1, typeof(Game.Project.Player.Bank.BankData));
			// Same return handling as GetTransferList, but from the history accessor.
			System.Collections.Generic.List<Game.Project.Data.TransferInfoData> o = obj.GetTransferHistoryList();
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int ShowPanel(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Game.Project.Player.Bank.BankData obj = (Game.Project.Player.Bank.BankData)ToLua.CheckObject(L, 1, typeof(Game.Project.Player.Bank.BankData));
			// Any UI work happens inside ShowPanel; from Lua it is a no-result call on self.
			obj.ShowPanel();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetTransferInCreditHistory(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Game.Project.Player.Bank.BankData obj = (Game.Project.Player.Bank.BankData)ToLua.CheckObject(L, 1, typeof(Game.Project.Player.Bank.BankData));
			// Pushed as a C# List of CreditRecord, the same element type that SetCreditHistory
			// accepts.
			System.Collections.Generic.List<Game.Project.Data.CreditRecord> o = obj.GetTransferInCreditHistory();
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetTransferOutCreditHistory(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Game.Project.Player.Bank.BankData obj = (Game.Project.Player.Bank.BankData)ToLua.CheckObject(L, 1, typeof(Game.Project.Player.Bank.BankData));
			// Pushed as a C# List of CreditRecord, like GetTransferInCreditHistory above.
			System.Collections.Generic.List<Game.Project.Data.CreditRecord> o = obj.GetTransferOutCreditHistory();
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetAllCreditHistory(IntPtr L)
	{
		try
		{
			ToLua.CheckArgsCount(L, 1);
			Game.Project.Player.Bank.BankData obj = (Game.Project.Player.Bank.BankData)ToLua.CheckObject(L, 1, typeof(Game.Project.Player.Bank.BankData));
			// Pushed as a C# List of CreditRecord; this wrapper does no filtering or merging of
			// its own.
			System.Collections.Generic.List<Game.Project.Data.CreditRecord> o = obj.GetAllCreditHistory();
			ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Event(IntPtr L)
	{
        // Declared outside the try so the catch block can tell a nil receiver apart from other
        // failures.
        object o = null;
		try
		{
			// ToObject does no type check, so a nil self gives null here and the failure shows up
			// on the member access, where it is caught.
			o = ToLua.ToObject(L, 1);
			// If slot 1 holds an object of another type, this cast throws and the catch passes the
			// exception's own message on.
			Game.Project.Player.Bank.BankData obj = (Game.Project.Player.Bank.BankData)o;
			// The event dispatcher object itself is pushed, so Lua can work with it directly
			// through its own bindings.
			Game.Core.Event.EventDispatcher<Game.Project.Player.Bank.BankEvent> ret = obj.Event;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			// A null receiver is reported with a Lua-style message, for example indexing Event on
			// a nil variable; other errors keep e.Message.
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Event on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_TransferHistoryUpdated(IntPtr L)
	{
        object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.Bank.BankData obj = (Game.Project.Player.Bank.BankData)o;
			// Reads the current flag value; Lua can also write it through
			// set_TransferHistoryUpdated.
			bool ret = obj.TransferHistoryUpdated;
			LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index TransferHistoryUpdated on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_Credit(IntPtr L)
	{
        object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.Bank.BankData obj = (Game.Project.Player.Bank.BankData)o;
			// Credit is pushed as an object reference, not unpacked into Lua values.
			Game.Project.Data.Credit ret = obj.Credit;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Credit on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_SearchedCredit(IntPtr L)
	{
        object o = null;
		try
		{
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.Bank.BankData obj = (Game.Project.Player.Bank.BankData)o;
			// Handled like Credit; only the BankData member being read differs.
			Game.Project.Data.Credit ret = obj.SearchedCredit;
			ToLua.PushObject(L, ret);
			return 1;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index SearchedCredit on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_TransferHistoryUpdated(IntPtr L)
	{
        // Same null tracking as the getters, so assigning to a nil receiver gives the nil-index
        // message.
        object o = null;
		try
		{
			// For a property assignment such as bank.TransferHistoryUpdated = true, slot 1 is the
			// object and slot 2 is the new value.
			o = ToLua.ToObject(L, 1);
			Game.Project.Player.Bank.BankData obj = (Game.Project.Player.Bank.BankData)o;
			// A non-boolean value such as 1 or a string raises a Lua error, so the property is
			// left unchanged.
			bool arg0 = LuaDLL.luaL_checkboolean(L, 2);
			// No result is pushed, so the setter returns 0.
			obj.TransferHistoryUpdated = arg0;
			return 0;
		}
		catch(Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index TransferHistoryUpdated on a nil value" : e.Message);
		}
	}
}
