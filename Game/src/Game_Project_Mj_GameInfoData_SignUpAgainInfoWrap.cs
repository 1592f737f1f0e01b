/// <summary>
/// Exposes SignUpAgainInfo to Lua as a class with a zero-argument New constructor, string
/// conversion and two readable, writable fields, TableId and ShowBtn. Each getter takes the
/// instance from Lua stack slot 1 and pushes the field's value. Each setter reads the new value
/// from slot 2 and assigns it. Any C# exception is turned into a Lua error rather than escaping
/// into native code.
/// </summary>
public class Game_Project_Mj_GameInfoData_SignUpAgainInfoWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// Members registered between BeginClass and EndClass attach to this class, with
		// System.Object as its base, so new members must be added inside that pair.
		L.BeginClass(typeof(Game.Project.Mj.GameInfoData.SignUpAgainInfo), typeof(System.Object), null);
		L.RegFunction("New", _CreateGame_Project_Mj_GameInfoData_SignUpAgainInfo);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		L.RegVar("TableId", get_TableId, set_TableId);
		L.RegVar("ShowBtn", get_ShowBtn, set_ShowBtn);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateGame_Project_Mj_GameInfoData_SignUpAgainInfo(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// New builds an object only when called with no arguments; any argument count raises a
			// Lua error instead.
			if (count == 0)
			{
				Game.Project.Mj.GameInfoData.SignUpAgainInfo obj = new Game.Project.Mj.GameInfoData.SignUpAgainInfo();
				LuaInterface.ToLua.PushObject(L, obj);
				// Returning 1 tells Lua that one result, the new object, is on the stack.
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.Project.Mj.GameInfoData.SignUpAgainInfo.New");
			}
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, null);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_TableId(System.IntPtr L)
	{
		object o = null;

		try
		{
			// Slot 1 holds the instance the field is read from.
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Mj.GameInfoData.SignUpAgainInfo obj = (Game.Project.Mj.GameInfoData.SignUpAgainInfo)o;
			uint ret = obj.TableId;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			// A null instance gets a nil-index message; any other failure passes the exception's
			// own message through.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index TableId on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_ShowBtn(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Mj.GameInfoData.SignUpAgainInfo obj = (Game.Project.Mj.GameInfoData.SignUpAgainInfo)o;
			bool ret = obj.ShowBtn;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index ShowBtn on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_TableId(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Mj.GameInfoData.SignUpAgainInfo obj = (Game.Project.Mj.GameInfoData.SignUpAgainInfo)o;
			// The Lua number is truncated to uint, so 12.7 is stored as 12.
			uint arg0 = (uint)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.TableId = arg0;
			// Setters push nothing, so they report zero results.
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index TableId on a nil value" : e.Message);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_ShowBtn(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Mj.GameInfoData.SignUpAgainInfo obj = (Game.Project.Mj.GameInfoData.SignUpAgainInfo)o;
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.ShowBtn = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index ShowBtn on a nil value" : e.Message);
		}
	}
}
