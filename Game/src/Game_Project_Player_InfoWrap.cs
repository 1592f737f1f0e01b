/*
 * Exposes Game.Project.Player.Info to Lua scripts through the ToLua LuaInterface binding. Register
 * builds the Lua class table, and every other method is a static callback that the Lua runtime
 * invokes with the raw lua_State pointer. Each callback reads its receiver from stack slot 1 and
 * any arguments from slot 2 onward, calls the matching C# member, pushes any result, and returns
 * how many values it pushed. Properties whose setter is passed as null in Register are read-only
 * from Lua. Each callback catches C# exceptions in its body and hands them to toluaL_exception,
 * which reports them to Lua as an error instead of letting them cross into native code.
 */
using LuaInterface;

public class Game_Project_Player_InfoWrap
{
	/// <summary>
	/// BeginClass opens the class table, and every RegFunction and RegVar call between it and
	/// EndClass attaches to that table. A new member therefore has to be registered before
	/// EndClass, and its Lua name is the string given here, not the C# callback name.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(Game.Project.Player.Info), typeof(System.Object));
		L.RegFunction("SetMoneyInfo", SetMoneyInfo);
		L.RegFunction("GetMoneyString", GetMoneyString);
		L.RegFunction("RequestCredit", RequestCredit);
		L.RegFunction("RequestBattle", RequestBattle);
		// New is the Lua-side constructor, so a script creates an instance with Info.New().
		L.RegFunction("New", _CreateGame_Project_Player_Info);
		// Hooks the __tostring metamethod so that tostring(obj) and print(obj) in Lua are answered
		// by the shared op_ToString helper.
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// Event has no setter, so a Lua assignment to obj.Event is not routed to any C# code here;
		// scripts can only read the dispatcher reference.
		L.RegVar("Event", get_Event, null);
		L.RegVar("Nickname", get_Nickname, set_Nickname);
		L.RegVar("Level", get_Level, set_Level);
		L.RegVar("PlayerUid", get_PlayerUid, set_PlayerUid);
		L.RegVar("Experience", get_Experience, set_Experience);
		L.RegVar("GameTime", get_GameTime, set_GameTime);
		L.RegVar("VipRank", get_VipRank, set_VipRank);
		L.RegVar("VipDeadline", get_VipDeadline, set_VipDeadline);
		L.RegVar("Authenticate", get_Authenticate, set_Authenticate);
		L.RegVar("Title", get_Title, set_Title);
		L.RegVar("MaxWinPoint", get_MaxWinPoint, set_MaxWinPoint);
		L.RegVar("MaxWinGold", get_MaxWinGold, set_MaxWinGold);
		L.RegVar("LastLoginTime", get_LastLoginTime, set_LastLoginTime);
		L.RegVar("MonthCardEndTime", get_MonthCardEndTime, set_MonthCardEndTime);
		L.RegVar("MonthCardGemDailyTime", get_MonthCardGemDailyTime, set_MonthCardGemDailyTime);
		L.RegVar("StoreDiscountStatue", get_StoreDiscountStatue, set_StoreDiscountStatue);
		L.RegVar("IsBindGB", get_IsBindGB, set_IsBindGB);
		L.RegVar("FbUID", get_FbUID, set_FbUID);
		L.RegVar("ShowFacebookShareFlag", get_ShowFacebookShareFlag, set_ShowFacebookShareFlag);
		L.RegVar("TelephoneIdentifyIsBind", get_TelephoneIdentifyIsBind, set_TelephoneIdentifyIsBind);
		// Gold, PrepaidGold, Bonus, NextExperience and Credit are read-only from Lua because no
		// setter is registered; to change state, a script has to call one of the registered
		// methods.
		L.RegVar("Gold", get_Gold, null);
		L.RegVar("PrepaidGold", get_PrepaidGold, null);
		L.RegVar("Bonus", get_Bonus, null);
		L.RegVar("NextExperience", get_NextExperience, null);
		L.RegVar("Credit", get_Credit, null);
		L.EndClass();
	}

	/// <summary>
	/// Marks the static method as a callback of the LuaCSFunction delegate type, which
	/// ahead-of-time compiled Mono and IL2CPP builds need for methods invoked from the native Lua
	/// library.
	/// </summary>
	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateGame_Project_Player_Info(System.IntPtr L)
	{
		try
		{
			// lua_gettop returns the number of values on the stack, which at the start of a call
			// equals the number of arguments passed.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				Game.Project.Player.Info obj = new Game.Project.Player.Info();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: Game.Project.Player.Info.New");
			}
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int SetMoneyInfo(System.IntPtr L)
	{
		try
		{
			// The count includes the receiver, so 5 means self plus four arguments:
			// obj:SetMoneyInfo(s, a, b, n) with colon syntax, or Info.SetMoneyInfo(obj, s, a, b,
			// n).
			LuaInterface.ToLua.CheckArgsCount(L, 5);
			// CheckObject, unlike the ToObject used by the property accessors, verifies that slot
			// 1 holds an Info. A wrong receiver therefore fails here, before any argument is read.
			Game.Project.Player.Info obj = (Game.Project.Player.Info)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Project.Player.Info));
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			// Lua numbers arrive as doubles; slots 3 and 4 keep full precision, while slot 5 is
			// narrowed below.
			double arg1 = (double)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			double arg2 = (double)LuaInterface.LuaDLL.luaL_checknumber(L, 4);
			// The (int) cast truncates toward zero, so a Lua value of 3.9 reaches SetMoneyInfo as
			// 3 and -2.7 as -2; the fraction is dropped without an error.
			int arg3 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 5);
			obj.SetMoneyInfo(arg0, arg1, arg2, arg3);
			// Returns 0 because nothing is pushed, so the Lua call yields no values.
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetMoneyString(System.IntPtr L)
	{
		try
		{
			// GetMoneyString has two C# overloads, so this callback picks one by argument count
			// and type instead of using CheckArgsCount.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// One value on the stack means only the receiver, as in obj:GetMoneyString().
			// CheckTypes confirms slot 1 is an Info, which is why the unchecked ToObject read that
			// follows is enough.
			if (count == 1 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(Game.Project.Player.Info)))
			{
				Game.Project.Player.Info obj = (Game.Project.Player.Info)LuaInterface.ToLua.ToObject(L, 1);
				string o = obj.GetMoneyString();
				LuaInterface.LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(Game.Project.Player.Info), typeof(double)))
			{
				// This branch handles a call such as obj:GetMoneyString(1500). Slot 2 has already
				// passed CheckTypes as a number, so lua_tonumber reads it without a further check
				// and the double overload runs.
				Game.Project.Player.Info obj = (Game.Project.Player.Info)LuaInterface.ToLua.ToObject(L, 1);
				double arg0 = (double)LuaInterface.LuaDLL.lua_tonumber(L, 2);
				string o = obj.GetMoneyString(arg0);
				LuaInterface.LuaDLL.lua_pushstring(L, o);
				return 1;
			}
			else
			{
				// Any other shape, such as three arguments or a string in slot 2, falls through to
				// this error instead of guessing an overload.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: Game.Project.Player.Info.GetMoneyString");
			}
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int RequestCredit(System.IntPtr L)
	{
		try
		{
			// Exactly one value, the receiver, must be on the stack, so obj:RequestCredit(1) fails
			// this count check before the C# method runs.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Game.Project.Player.Info obj = (Game.Project.Player.Info)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Project.Player.Info));
			// Nothing is pushed back, so the Lua call yields no values and the method's effects
			// are not reported on the stack.
			obj.RequestCredit();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int RequestBattle(System.IntPtr L)
	{
		try
		{
			// Same contract as RequestCredit: receiver only and no return values. A call with
			// extra arguments is rejected here before RequestBattle is invoked.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			Game.Project.Player.Info obj = (Game.Project.Player.Info)LuaInterface.ToLua.CheckObject(L, 1, typeof(Game.Project.Player.Info));
			obj.RequestBattle();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Event(System.IntPtr L)
	{
		// o is declared outside the try so that the catch can inspect it. If ToObject returned
		// null because slot 1 was nil, the property read throws and the catch rewords the error as
		// a nil-index message; otherwise the exception's own message is kept.
		object o = null;

		try
		{
			// ToObject does not check the type. A receiver of another type gets past this line and
			// then fails the cast on the next one with o non-null, so the catch reports the cast
			// exception's message.
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.Info obj = (Game.Project.Player.Info)o;
			// The dispatcher is pushed as an object, and the single pushed value is why the
			// callback returns 1.
			Game.Core.Event.EventDispatcher<Game.Project.Player.InfoEvent> ret = obj.Event;
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Event on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Nickname(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.Info obj = (Game.Project.Player.Info)o;
			string ret = obj.Nickname;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Nickname on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Level(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.Info obj = (Game.Project.Player.Info)o;
			// Level is a uint, so it goes through lua_pushnumber as a double; every uint value, up
			// to 4294967295, is represented exactly as a double.
			uint ret = obj.Level;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Level on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_PlayerUid(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.Info obj = (Game.Project.Player.Info)o;
			string ret = obj.PlayerUid;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index PlayerUid on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Experience(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.Info obj = (Game.Project.Player.Info)o;
			// Experience is already a double, so it reaches Lua without conversion or rounding.
			double ret = obj.Experience;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Experience on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_GameTime(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.Info obj = (Game.Project.Player.Info)o;
			// Signed int properties such as GameTime are pushed with lua_pushinteger.
			int ret = obj.GameTime;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index GameTime on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_VipRank(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.Info obj = (Game.Project.Player.Info)o;
			int ret = obj.VipRank;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index VipRank on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_VipDeadline(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.Info obj = (Game.Project.Player.Info)o;
			int ret = obj.VipDeadline;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index VipDeadline on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Authenticate(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.Info obj = (Game.Project.Player.Info)o;
			int ret = obj.Authenticate;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Authenticate on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Title(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.Info obj = (Game.Project.Player.Info)o;
			string ret = obj.Title;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Title on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_MaxWinPoint(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.Info obj = (Game.Project.Player.Info)o;
			int ret = obj.MaxWinPoint;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index MaxWinPoint on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_MaxWinGold(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.Info obj = (Game.Project.Player.Info)o;
			int ret = obj.MaxWinGold;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index MaxWinGold on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_LastLoginTime(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.Info obj = (Game.Project.Player.Info)o;
			// Like Level, this uint is widened to a double and pushed with lua_pushnumber.
			uint ret = obj.LastLoginTime;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index LastLoginTime on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_MonthCardEndTime(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.Info obj = (Game.Project.Player.Info)o;
			int ret = obj.MonthCardEndTime;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index MonthCardEndTime on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_MonthCardGemDailyTime(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.Info obj = (Game.Project.Player.Info)o;
			int ret = obj.MonthCardGemDailyTime;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index MonthCardGemDailyTime on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_StoreDiscountStatue(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.Info obj = (Game.Project.Player.Info)o;
			// Booleans are pushed as Lua booleans, so false tests false in a Lua if statement; a
			// pushed 0 would test true, because Lua treats every number as true.
			bool ret = obj.StoreDiscountStatue;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index StoreDiscountStatue on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_IsBindGB(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.Info obj = (Game.Project.Player.Info)o;
			bool ret = obj.IsBindGB;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index IsBindGB on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_FbUID(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.Info obj = (Game.Project.Player.Info)o;
			string ret = obj.FbUID;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index FbUID on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_ShowFacebookShareFlag(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.Info obj = (Game.Project.Player.Info)o;
			// ShowFacebookShareFlag is an int, not a bool, so Lua receives a number. The test "if
			// obj.ShowFacebookShareFlag then" is true even for 0, so scripts must compare the
			// value against a number.
			int ret = obj.ShowFacebookShareFlag;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index ShowFacebookShareFlag on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_TelephoneIdentifyIsBind(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.Info obj = (Game.Project.Player.Info)o;
			bool ret = obj.TelephoneIdentifyIsBind;
			LuaInterface.LuaDLL.lua_pushboolean(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index TelephoneIdentifyIsBind on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Gold(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.Info obj = (Game.Project.Player.Info)o;
			// Gold has no registered setter, so this getter is the only Lua access to it.
			double ret = obj.Gold;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Gold on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_PrepaidGold(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.Info obj = (Game.Project.Player.Info)o;
			double ret = obj.PrepaidGold;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index PrepaidGold on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Bonus(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.Info obj = (Game.Project.Player.Info)o;
			double ret = obj.Bonus;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Bonus on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_NextExperience(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.Info obj = (Game.Project.Player.Info)o;
			// Read-only from Lua, like Gold; it is returned as a double, the same type that the
			// writable Experience uses.
			double ret = obj.NextExperience;
			LuaInterface.LuaDLL.lua_pushnumber(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index NextExperience on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Credit(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.Info obj = (Game.Project.Player.Info)o;
			Game.Project.Data.Credit ret = obj.Credit;
			// Credit is pushed as an object rather than a number, so Lua code works with the
			// Credit instance itself.
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Credit on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_Nickname(System.IntPtr L)
	{
		object o = null;

		try
		{
			// Setters use the same receiver-in-slot-1 pattern and the same nil-receiver message as
			// the getters, and they read the new value from slot 2.
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.Info obj = (Game.Project.Player.Info)o;
			// CheckString raises an error when slot 2 is not acceptable as a string. Because that
			// happens before the assignment, a bad value leaves Nickname unchanged.
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.Nickname = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Nickname on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_Level(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.Info obj = (Game.Project.Player.Info)o;
			// The double from Lua is truncated to uint, so setting obj.Level = 12.8 stores 12.
			uint arg0 = (uint)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.Level = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Level on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_PlayerUid(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.Info obj = (Game.Project.Player.Info)o;
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.PlayerUid = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index PlayerUid on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_Experience(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.Info obj = (Game.Project.Player.Info)o;
			// Experience keeps the full double, so 1234.5 is stored as 1234.5, unlike in the int
			// and uint setters.
			double arg0 = (double)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.Experience = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Experience on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_GameTime(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.Info obj = (Game.Project.Player.Info)o;
			// Int setters truncate toward zero, so obj.GameTime = 59.99 stores 59; VipRank,
			// VipDeadline, Authenticate and the other int setters below behave the same way.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.GameTime = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index GameTime on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_VipRank(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.Info obj = (Game.Project.Player.Info)o;
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.VipRank = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index VipRank on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_VipDeadline(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.Info obj = (Game.Project.Player.Info)o;
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.VipDeadline = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index VipDeadline on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_Authenticate(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.Info obj = (Game.Project.Player.Info)o;
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.Authenticate = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Authenticate on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_Title(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.Info obj = (Game.Project.Player.Info)o;
			// As with Nickname, the value is checked before the assignment, so a failed check
			// leaves the old Title in place.
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.Title = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Title on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_MaxWinPoint(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.Info obj = (Game.Project.Player.Info)o;
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.MaxWinPoint = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index MaxWinPoint on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_MaxWinGold(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.Info obj = (Game.Project.Player.Info)o;
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.MaxWinGold = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index MaxWinGold on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_LastLoginTime(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.Info obj = (Game.Project.Player.Info)o;
			// Applies the same truncation to uint as set_Level, so 100.5 is stored as 100.
			uint arg0 = (uint)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.LastLoginTime = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index LastLoginTime on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_MonthCardEndTime(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.Info obj = (Game.Project.Player.Info)o;
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.MonthCardEndTime = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index MonthCardEndTime on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_MonthCardGemDailyTime(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.Info obj = (Game.Project.Player.Info)o;
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.MonthCardGemDailyTime = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index MonthCardGemDailyTime on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_StoreDiscountStatue(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.Info obj = (Game.Project.Player.Info)o;
			// Slot 2 goes through the boolean check rather than a number check, so the property is
			// set with a Lua boolean such as true or false.
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.StoreDiscountStatue = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index StoreDiscountStatue on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_IsBindGB(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.Info obj = (Game.Project.Player.Info)o;
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.IsBindGB = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index IsBindGB on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_FbUID(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.Info obj = (Game.Project.Player.Info)o;
			// FbUID is set through CheckString, so it follows the same checked-before-assigned
			// rule as Nickname and Title.
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.FbUID = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index FbUID on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_ShowFacebookShareFlag(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.Info obj = (Game.Project.Player.Info)o;
			// ShowFacebookShareFlag takes a number, not a boolean: obj.ShowFacebookShareFlag = 1
			// works, while assigning true fails the number check.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.ShowFacebookShareFlag = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index ShowFacebookShareFlag on a nil value" : e.Message);
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_TelephoneIdentifyIsBind(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			Game.Project.Player.Info obj = (Game.Project.Player.Info)o;
			// Like the other bool setters, an invalid value in slot 2 raises an error before the
			// assignment, so TelephoneIdentifyIsBind keeps its previous value.
			bool arg0 = LuaInterface.LuaDLL.luaL_checkboolean(L, 2);
			obj.TelephoneIdentifyIsBind = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index TelephoneIdentifyIsBind on a nil value" : e.Message);
		}
	}
}
