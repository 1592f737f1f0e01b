/// <summary>
/// Exposes the PlayerAcc account class to Lua through ToLua. Register builds a Lua class table with
/// a zero-argument New, eight request methods and five properties. Every bound function reads its
/// arguments from the Lua stack, with the PlayerAcc instance in slot 1 for member calls, and
/// converts them to C# types. It then calls the matching PlayerAcc member and pushes any result
/// back. Each function returns the number of values it pushed, and a C# exception becomes a Lua
/// error instead of escaping into the native caller.
/// </summary>
public class Game_Project_Player_Acc_PlayerAccWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// BeginClass opens the class table with object as its base type. Every RegFunction and
		// RegVar after it lands in that table until EndClass closes it, so new bindings must be
		// placed between the two calls.
		L.BeginClass(typeof(Game.Project.Player.Acc.PlayerAcc), typeof(object));
		L.RegFunction("AskLoginAcc", new LuaInterface.LuaCSFunction(AskLoginAcc));
		L.RegFunction("AskLoginToken", new LuaInterface.LuaCSFunction(AskLoginToken));
		L.RegFunction("AskRedeemCode", new LuaInterface.LuaCSFunction(AskRedeemCode));
		L.RegFunction("AskRedeemCodeStatus", new LuaInterface.LuaCSFunction(AskRedeemCodeStatus));
		L.RegFunction("SubmitRedeemCode", new LuaInterface.LuaCSFunction(SubmitRedeemCode));
		L.RegFunction("AskPasswordCreate", new LuaInterface.LuaCSFunction(AskPasswordCreate));
		L.RegFunction("AskPasswordLogin", new LuaInterface.LuaCSFunction(AskPasswordLogin));
		L.RegFunction("AskMarsTokenLogin", new LuaInterface.LuaCSFunction(AskMarsTokenLogin));
		// New is bound to the constructor wrapper, so Lua creates instances with PlayerAcc.New().
		L.RegFunction("New", new LuaInterface.LuaCSFunction(_CreateGame_Project_Player_Acc_PlayerAcc));
		// __tostring uses ToLua's generic conversion, so tostring on an instance in Lua gives the
		// C# ToString text.
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// Each RegVar pairs a getter with a setter, and Lua then reads and writes the property as
		// a plain field, as in acc.Acc.
		L.RegVar("Acc", new LuaInterface.LuaCSFunction(get_Acc), new LuaInterface.LuaCSFunction(set_Acc));
		L.RegVar("Auid", new LuaInterface.LuaCSFunction(get_Auid), new LuaInterface.LuaCSFunction(set_Auid));
		L.RegVar("Pwd", new LuaInterface.LuaCSFunction(get_Pwd), new LuaInterface.LuaCSFunction(set_Pwd));
		L.RegVar("LoginDevice", new LuaInterface.LuaCSFunction(get_LoginDevice), new LuaInterface.LuaCSFunction(set_LoginDevice));
		// Duid gets a null setter, so Lua can read it but has no binding to assign it.
		L.RegVar("Duid", new LuaInterface.LuaCSFunction(get_Duid), null);
		L.EndClass();
	}
	
	/// <summary>
	/// The MonoPInvokeCallback attribute marks the static method as callable from native Lua code,
	/// which ahead-of-time compiled builds need for the delegate to work.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateGame_Project_Player_Acc_PlayerAcc(System.IntPtr L)
	{
		try
		{
			// lua_gettop gives the number of values Lua passed. A dot call such as PlayerAcc.New()
			// passes no self, so the count is 0.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			
			if (count == 0)
			{
				Game.Project.Player.Acc.PlayerAcc obj = new Game.Project.Player.Acc.PlayerAcc();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else 
			{
				// Any other argument count raises this Lua error. That includes PlayerAcc:New(),
				// because the colon passes the class table as a hidden first argument.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.Project.Player.Acc.PlayerAcc.New");
			}
		}
		catch(System.Exception e)
		{
			// Constructor exceptions are reported to Lua as an error rather than being allowed to
			// unwind through the native Lua call frame.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int AskLoginAcc(System.IntPtr L)
	{
		try
		{
			// The count includes the instance. A call acc:AskLoginAcc(a, b) puts acc in slot 1 and
			// the arguments in slots 2 and 3, so exactly 3 values are required.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			// CheckObject verifies that slot 1 holds a PlayerAcc and raises a Lua error otherwise,
			// for example when the method is called with a dot instead of a colon.
			Game.Project.Player.Acc.PlayerAcc obj = (Game.Project.Player.Acc.PlayerAcc)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Project.Player.Acc.PlayerAcc));
			// Lua numbers arrive as doubles and the int cast truncates toward zero, so 2.9 becomes
			// 2 and -1.5 becomes -1. A non-number argument raises a Lua error.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			string arg1 = LuaInterface.ToLua.CheckString(L, 3);
			System.Collections.IEnumerator o = obj.AskLoginAcc(arg0,arg1);
			// Push hands the enumerator to Lua as a single value, which is why the function
			// returns 1.
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int AskLoginToken(System.IntPtr L)
	{
		try
		{
			// Four slots are needed: the instance, one number and two strings. The number is
			// truncated to int as in AskLoginAcc.
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			Game.Project.Player.Acc.PlayerAcc obj = (Game.Project.Player.Acc.PlayerAcc)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Project.Player.Acc.PlayerAcc));
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			string arg1 = LuaInterface.ToLua.CheckString(L, 3);
			string arg2 = LuaInterface.ToLua.CheckString(L, 4);
			System.Collections.IEnumerator o = obj.AskLoginToken(arg0,arg1,arg2);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int AskRedeemCode(System.IntPtr L)
	{
		try
		{
			// The instance is followed by two strings, giving a count of 3. AskRedeemCodeStatus
			// has the same shape.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			Game.Project.Player.Acc.PlayerAcc obj = (Game.Project.Player.Acc.PlayerAcc)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Project.Player.Acc.PlayerAcc));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			string arg1 = LuaInterface.ToLua.CheckString(L, 3);
			System.Collections.IEnumerator o = obj.AskRedeemCode(arg0,arg1);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int AskRedeemCodeStatus(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			Game.Project.Player.Acc.PlayerAcc obj = (Game.Project.Player.Acc.PlayerAcc)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Project.Player.Acc.PlayerAcc));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			string arg1 = LuaInterface.ToLua.CheckString(L, 3);
			System.Collections.IEnumerator o = obj.AskRedeemCodeStatus(arg0,arg1);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SubmitRedeemCode(System.IntPtr L)
	{
		try
		{
			// SubmitRedeemCode needs the instance plus three strings, four slots in all.
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			Game.Project.Player.Acc.PlayerAcc obj = (Game.Project.Player.Acc.PlayerAcc)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Project.Player.Acc.PlayerAcc));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			string arg1 = LuaInterface.ToLua.CheckString(L, 3);
			string arg2 = LuaInterface.ToLua.CheckString(L, 4);
			System.Collections.IEnumerator o = obj.SubmitRedeemCode(arg0,arg1,arg2);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int AskPasswordCreate(System.IntPtr L)
	{
		try
		{
			// AskPasswordCreate takes a single string after the instance, so only 2 slots are
			// expected.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			Game.Project.Player.Acc.PlayerAcc obj = (Game.Project.Player.Acc.PlayerAcc)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Project.Player.Acc.PlayerAcc));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			System.Collections.IEnumerator o = obj.AskPasswordCreate(arg0);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int AskPasswordLogin(System.IntPtr L)
	{
		try
		{
			// Same shape as SubmitRedeemCode: the instance plus three strings, passed in order.
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			Game.Project.Player.Acc.PlayerAcc obj = (Game.Project.Player.Acc.PlayerAcc)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Project.Player.Acc.PlayerAcc));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			string arg1 = LuaInterface.ToLua.CheckString(L, 3);
			string arg2 = LuaInterface.ToLua.CheckString(L, 4);
			System.Collections.IEnumerator o = obj.AskPasswordLogin(arg0,arg1,arg2);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int AskMarsTokenLogin(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 4);
			Game.Project.Player.Acc.PlayerAcc obj = (Game.Project.Player.Acc.PlayerAcc)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Project.Player.Acc.PlayerAcc));
			// Unlike AskPasswordLogin, the first argument here is numeric and is truncated to int,
			// as in the other token login.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			string arg1 = LuaInterface.ToLua.CheckString(L, 3);
			string arg2 = LuaInterface.ToLua.CheckString(L, 4);
			System.Collections.IEnumerator o = obj.AskMarsTokenLogin(arg0,arg1,arg2);
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Acc(System.IntPtr L)
	{
		// o is declared outside the try block so the catch can tell a nil receiver apart from
		// other failures.
		object o = null;
		
		try
		{
			// ToObject does no type check, unlike CheckObject. A nil receiver leaves o null so the
			// property access throws, while a wrong type fails the cast with its own message.
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.Acc.PlayerAcc obj = (Game.Project.Player.Acc.PlayerAcc)o;
			string ret = obj.Acc;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			// A null o means the property was read on nil, so the Lua error gets an index-on-nil
			// message. Any other failure keeps the exception's own message.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Acc on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Auid(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.Acc.PlayerAcc obj = (Game.Project.Player.Acc.PlayerAcc)o;
			string ret = obj.Auid;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Auid on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Pwd(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.Acc.PlayerAcc obj = (Game.Project.Player.Acc.PlayerAcc)o;
			string ret = obj.Pwd;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Pwd on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_LoginDevice(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.Acc.PlayerAcc obj = (Game.Project.Player.Acc.PlayerAcc)o;
			int ret = obj.LoginDevice;
			// The int goes back as a Lua integer, so the stored whole value reaches Lua exactly,
			// with no fractional part to lose.
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index LoginDevice on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Duid(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.Acc.PlayerAcc obj = (Game.Project.Player.Acc.PlayerAcc)o;
			// Duid has only this getter, so reading is the sole access Lua has to it.
			string ret = obj.Duid;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Duid on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_Acc(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			// Setters receive the instance in slot 1 and the new value in slot 2, as Lua passes
			// them for acc.Acc = v.
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.Acc.PlayerAcc obj = (Game.Project.Player.Acc.PlayerAcc)o;
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.Acc = arg0;
			// Returning 0 pushes nothing back, since an assignment yields no value in Lua.
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Acc on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_Auid(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.Acc.PlayerAcc obj = (Game.Project.Player.Acc.PlayerAcc)o;
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.Auid = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Auid on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_Pwd(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.Acc.PlayerAcc obj = (Game.Project.Player.Acc.PlayerAcc)o;
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.Pwd = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Pwd on a nil value" : e.Message);
		}
	}
	
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_LoginDevice(System.IntPtr L)
	{
		object o = null;
		
		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.Acc.PlayerAcc obj = (Game.Project.Player.Acc.PlayerAcc)o;
			// The assigned number is truncated to int, so acc.LoginDevice = 3.8 stores 3.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.LoginDevice = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index LoginDevice on a nil value" : e.Message);
		}
	}
}
