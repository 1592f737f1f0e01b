/// <summary>
/// Lets Lua scripts drive the phone-verification class com.telveza.mars.TelephoneVerifyPlatform
/// through the ToLua bridge. Register builds a Lua class table that maps each script-visible name
/// to one of the static callbacks below, along with fixed integer constants, read-only message-name
/// strings and read/write event slots. Each callback reads its arguments from the Lua stack and
/// checks their count and types. It then calls the matching member on the C# object or its static
/// fields, pushes any result and returns how many values it pushed. Any exception inside a callback
/// becomes a Lua error instead of escaping into native code, and the event setters and
/// dEventProcess factory wrap Lua functions as C# delegates so C# can call back into scripts.
/// </summary>
public class com_telveza_mars_TelephoneVerifyPlatformWrap
{
	/// <summary>
	/// Every registration must sit between BeginClass and EndClass, because only names added in
	/// that span land in this class's table. The string passed to each call is the name scripts
	/// use, which can differ from the callback's C# name, as with New below.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginClass(typeof(com.telveza.mars.TelephoneVerifyPlatform), typeof(System.Object));
		// Instance is registered like the other functions, but its callback checks for zero
		// arguments, so scripts must call it with a dot rather than a colon.
		L.RegFunction("Instance", new LuaInterface.LuaCSFunction(Instance));
		L.RegFunction("IsBind", new LuaInterface.LuaCSFunction(IsBind));
		L.RegFunction("GetBindFailTime", new LuaInterface.LuaCSFunction(GetBindFailTime));
		L.RegFunction("GetVerifyCodeExpiryTime", new LuaInterface.LuaCSFunction(GetVerifyCodeExpiryTime));
		L.RegFunction("GetPassTime", new LuaInterface.LuaCSFunction(GetPassTime));
		L.RegFunction("GetBindFailCount", new LuaInterface.LuaCSFunction(GetBindFailCount));
		L.RegFunction("GetBindFailHistory", new LuaInterface.LuaCSFunction(GetBindFailHistory));
		L.RegFunction("IsWaitToVerify", new LuaInterface.LuaCSFunction(IsWaitToVerify));
		L.RegFunction("IsWaitingStatus", new LuaInterface.LuaCSFunction(IsWaitingStatus));
		L.RegFunction("DoMessageProcess", new LuaInterface.LuaCSFunction(DoMessageProcess));
		L.RegFunction("MsgProcessSendTelephoneVerifyStatus", new LuaInterface.LuaCSFunction(MsgProcessSendTelephoneVerifyStatus));
		L.RegFunction("MsgProcessBindResult", new LuaInterface.LuaCSFunction(MsgProcessBindResult));
		L.RegFunction("MsgProcessRequestPassResult", new LuaInterface.LuaCSFunction(MsgProcessRequestPassResult));
		L.RegFunction("MsgProcessSendVerifyCodeResult", new LuaInterface.LuaCSFunction(MsgProcessSendVerifyCodeResult));
		L.RegFunction("GetTelephoneVerifyStatus", new LuaInterface.LuaCSFunction(GetTelephoneVerifyStatus));
		L.RegFunction("StartTelephoneBind", new LuaInterface.LuaCSFunction(StartTelephoneBind));
		L.RegFunction("DoTelephoneBind", new LuaInterface.LuaCSFunction(DoTelephoneBind));
		L.RegFunction("RequestTelephoneVerifyPass", new LuaInterface.LuaCSFunction(RequestTelephoneVerifyPass));
		L.RegFunction("DoTelephoneVerifyPass", new LuaInterface.LuaCSFunction(DoTelephoneVerifyPass));
		// Scripts construct through TelephoneVerifyPlatform.New(); the callback behind it is named
		// differently from the Lua name.
		L.RegFunction("New", new LuaInterface.LuaCSFunction(_Createcom_telveza_mars_TelephoneVerifyPlatform));
		// Installing __tostring lets tostring(obj) in Lua produce text through ToLua's op_ToString
		// instead of a raw userdata address.
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// The values are literals written here, so Lua sees these numbers whatever the C# class
		// holds; a change to the class's constants needs a matching edit here.
		L.RegConstant("MAX_FAIL_COUNT", 3);
		L.RegConstant("STATUS_BIND_SUCCESS", 1);
		// STATUS_BIND_FAIL and STATUS_REQUEST_VERIFY_CODE_SUCCESS are both 0, so scripts can only
		// tell them apart by which result message they are handling.
		L.RegConstant("STATUS_BIND_FAIL", 0);
		L.RegConstant("STATUS_REQUEST_VERIFY_CODE_SUCCESS", 0);
		L.RegConstant("STATUS_REQUEST_VERIFY_CODE_FAIL", 1);
		L.RegConstant("STATUS_TELEPHONE_NUMBER_REPEAT", 2);
		// These four are registered with a getter and a null setter, so scripts can read the
		// message-name strings but get no setter for them.
		L.RegVar("TELEPHONE_VERIFY_PLATFORM_SEND_STATUS_MSG", new LuaInterface.LuaCSFunction(get_TELEPHONE_VERIFY_PLATFORM_SEND_STATUS_MSG), null);
		L.RegVar("TELEPHONE_VERIFY_PLATFORM_BIND_RESULT_MSG", new LuaInterface.LuaCSFunction(get_TELEPHONE_VERIFY_PLATFORM_BIND_RESULT_MSG), null);
		L.RegVar("TELEPHONE_VERIFY_PLATFORM_REQUEST_PASS_RESLULT_MSG", new LuaInterface.LuaCSFunction(get_TELEPHONE_VERIFY_PLATFORM_REQUEST_PASS_RESLULT_MSG), null);
		L.RegVar("TELEPHONE_VERIFY_PLATFORM_SEND_VERIFY_CODE_RESULT_MSG", new LuaInterface.LuaCSFunction(get_TELEPHONE_VERIFY_PLATFORM_SEND_VERIFY_CODE_RESULT_MSG), null);
		// Each event slot has both getter and setter and is backed by a static field, so one
		// assignment is shared by every instance, whether it came from New or Instance.
		L.RegVar("doEventHasBinded", new LuaInterface.LuaCSFunction(get_doEventHasBinded), new LuaInterface.LuaCSFunction(set_doEventHasBinded));
		L.RegVar("doEventBindSucceeded", new LuaInterface.LuaCSFunction(get_doEventBindSucceeded), new LuaInterface.LuaCSFunction(set_doEventBindSucceeded));
		L.RegVar("doEventBindFailed", new LuaInterface.LuaCSFunction(get_doEventBindFailed), new LuaInterface.LuaCSFunction(set_doEventBindFailed));
		L.RegVar("doEventTelephoneNumberRepeat", new LuaInterface.LuaCSFunction(get_doEventTelephoneNumberRepeat), new LuaInterface.LuaCSFunction(set_doEventTelephoneNumberRepeat));
		L.RegVar("doEventVerifyCodeTimeout", new LuaInterface.LuaCSFunction(get_doEventVerifyCodeTimeout), new LuaInterface.LuaCSFunction(set_doEventVerifyCodeTimeout));
		L.RegVar("doEventBindFailLock", new LuaInterface.LuaCSFunction(get_doEventBindFailLock), new LuaInterface.LuaCSFunction(set_doEventBindFailLock));
		L.RegVar("doEventRequestPassSucceeded", new LuaInterface.LuaCSFunction(get_doEventRequestPassSucceeded), new LuaInterface.LuaCSFunction(set_doEventRequestPassSucceeded));
		L.RegVar("doEventRequestPassFailed", new LuaInterface.LuaCSFunction(get_doEventRequestPassFailed), new LuaInterface.LuaCSFunction(set_doEventRequestPassFailed));
		L.RegVar("doEventVerifyCodeReady", new LuaInterface.LuaCSFunction(get_doEventVerifyCodeReady), new LuaInterface.LuaCSFunction(set_doEventVerifyCodeReady));
		// Registered as a function, not a variable: calling it from Lua builds a dEventProcess
		// delegate out of a Lua function.
		L.RegFunction("dEventProcess", new LuaInterface.LuaCSFunction(com_telveza_mars_TelephoneVerifyPlatform_dEventProcess));
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks the static method as a native callback so it can be handed to the Lua C
	/// API under ahead-of-time compilation.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int _Createcom_telveza_mars_TelephoneVerifyPlatform(System.IntPtr L)
	{
		try
		{
			// lua_gettop gives the number of arguments the script passed, since a constructor call
			// has no self slot.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// Only the parameterless form is supported; New(x) with any argument takes the error
			// branch.
			if (count == 0)
			{
				com.telveza.mars.TelephoneVerifyPlatform obj = new com.telveza.mars.TelephoneVerifyPlatform();
				// The new object is pushed as userdata and returned as the single result of New().
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else
			{
				// Raises a Lua error naming the bad constructor call, so the script sees the
				// failure instead of receiving nil.
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: com.telveza.mars.TelephoneVerifyPlatform.New");
			}
		}
		catch(System.Exception e)
		{
			// Converts the C# exception into a Lua error so it unwinds the script rather than
			// crossing into native code.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Instance(System.IntPtr L)
	{
		try
		{
			// Zero arguments are required; calling it with a colon would pass the class table as
			// an argument and fail this check.
			LuaInterface.ToLua.CheckArgsCount(L, 0);
			com.telveza.mars.TelephoneVerifyPlatform o = com.telveza.mars.TelephoneVerifyPlatform.Instance();
			// Whatever object the static Instance() returns is pushed as the sole result.
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int IsBind(System.IntPtr L)
	{
		try
		{
			// A count of 1 is just the receiver, so scripts must call obj:IsBind() with a colon;
			// obj.IsBind() passes nothing and errors here.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			// CheckObject raises a Lua error if slot 1 is not a TelephoneVerifyPlatform, so the
			// method never runs on a wrong receiver.
			com.telveza.mars.TelephoneVerifyPlatform obj = (com.telveza.mars.TelephoneVerifyPlatform)LuaInterface.ToLua.CheckObject(L, 1, typeof(com.telveza.mars.TelephoneVerifyPlatform));
			System.Boolean o = obj.IsBind();
			// The C# bool becomes a Lua boolean, giving scripts true or false rather than a
			// number.
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			// Returning 1 tells Lua that exactly one value, the boolean just pushed, is the call's
			// result.
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetBindFailTime(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			com.telveza.mars.TelephoneVerifyPlatform obj = (com.telveza.mars.TelephoneVerifyPlatform)LuaInterface.ToLua.CheckObject(L, 1, typeof(com.telveza.mars.TelephoneVerifyPlatform));
			// The Int32 from the C# method is pushed unchanged with lua_pushinteger, so scripts
			// receive the same whole number.
			System.Int32 o = obj.GetBindFailTime();
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetVerifyCodeExpiryTime(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			com.telveza.mars.TelephoneVerifyPlatform obj = (com.telveza.mars.TelephoneVerifyPlatform)LuaInterface.ToLua.CheckObject(L, 1, typeof(com.telveza.mars.TelephoneVerifyPlatform));
			// Same receiver-only shape as GetBindFailTime: one slot checked, one integer result.
			System.Int32 o = obj.GetVerifyCodeExpiryTime();
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetPassTime(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			com.telveza.mars.TelephoneVerifyPlatform obj = (com.telveza.mars.TelephoneVerifyPlatform)LuaInterface.ToLua.CheckObject(L, 1, typeof(com.telveza.mars.TelephoneVerifyPlatform));
			// The integer is passed through as-is; any unit it carries is defined by the C#
			// method, not by this wrapper.
			System.Int32 o = obj.GetPassTime();
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetBindFailCount(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			com.telveza.mars.TelephoneVerifyPlatform obj = (com.telveza.mars.TelephoneVerifyPlatform)LuaInterface.ToLua.CheckObject(L, 1, typeof(com.telveza.mars.TelephoneVerifyPlatform));
			// Scripts can compare this count with the MAX_FAIL_COUNT constant registered above,
			// which is the literal 3.
			System.Int32 o = obj.GetBindFailCount();
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetBindFailHistory(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			com.telveza.mars.TelephoneVerifyPlatform obj = (com.telveza.mars.TelephoneVerifyPlatform)LuaInterface.ToLua.CheckObject(L, 1, typeof(com.telveza.mars.TelephoneVerifyPlatform));
			// Returned as an integer like the other getters, though its name differs from
			// GetBindFailCount; this wrapper only relays what the C# method returns.
			System.Int32 o = obj.GetBindFailHistory();
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int IsWaitToVerify(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			com.telveza.mars.TelephoneVerifyPlatform obj = (com.telveza.mars.TelephoneVerifyPlatform)LuaInterface.ToLua.CheckObject(L, 1, typeof(com.telveza.mars.TelephoneVerifyPlatform));
			// The result is pushed as a Lua boolean for direct use in script conditions.
			System.Boolean o = obj.IsWaitToVerify();
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int IsWaitingStatus(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			com.telveza.mars.TelephoneVerifyPlatform obj = (com.telveza.mars.TelephoneVerifyPlatform)LuaInterface.ToLua.CheckObject(L, 1, typeof(com.telveza.mars.TelephoneVerifyPlatform));
			// A separate query from IsWaitToVerify; each maps to its own C# method and neither
			// wrapper combines them.
			System.Boolean o = obj.IsWaitingStatus();
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int DoMessageProcess(System.IntPtr L)
	{
		try
		{
			// Three slots are expected: the receiver, a string and a string array, in that order.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			com.telveza.mars.TelephoneVerifyPlatform obj = (com.telveza.mars.TelephoneVerifyPlatform)LuaInterface.ToLua.CheckObject(L, 1, typeof(com.telveza.mars.TelephoneVerifyPlatform));
			// Slot 2 must be a Lua string or CheckString raises an error before the C# method is
			// reached.
			System.String arg0 = LuaInterface.ToLua.CheckString(L, 2);
			// CheckStringArray reads slot 3 into a C# string[], so scripts pass a Lua table of
			// strings here.
			System.String[] arg1 = LuaInterface.ToLua.CheckStringArray(L, 3);
			obj.DoMessageProcess(arg0, arg1);
			// The C# call has no result for Lua, so 0 is returned and the script call yields no
			// values.
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int MsgProcessSendTelephoneVerifyStatus(System.IntPtr L)
	{
		try
		{
			// Receiver plus one string array; each of the four MsgProcess wrappers uses this same
			// two-slot shape.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			com.telveza.mars.TelephoneVerifyPlatform obj = (com.telveza.mars.TelephoneVerifyPlatform)LuaInterface.ToLua.CheckObject(L, 1, typeof(com.telveza.mars.TelephoneVerifyPlatform));
			// The array has the same form as DoMessageProcess's second argument: a Lua table read
			// into string[].
			System.String[] arg0 = LuaInterface.ToLua.CheckStringArray(L, 2);
			obj.MsgProcessSendTelephoneVerifyStatus(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int MsgProcessBindResult(System.IntPtr L)
	{
		try
		{
			// Same shape as MsgProcessSendTelephoneVerifyStatus: receiver in slot 1, string table
			// in slot 2.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			com.telveza.mars.TelephoneVerifyPlatform obj = (com.telveza.mars.TelephoneVerifyPlatform)LuaInterface.ToLua.CheckObject(L, 1, typeof(com.telveza.mars.TelephoneVerifyPlatform));
			System.String[] arg0 = LuaInterface.ToLua.CheckStringArray(L, 2);
			obj.MsgProcessBindResult(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int MsgProcessRequestPassResult(System.IntPtr L)
	{
		try
		{
			// A mismatch in argument count raises a Lua error before the receiver or array is
			// read.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			com.telveza.mars.TelephoneVerifyPlatform obj = (com.telveza.mars.TelephoneVerifyPlatform)LuaInterface.ToLua.CheckObject(L, 1, typeof(com.telveza.mars.TelephoneVerifyPlatform));
			System.String[] arg0 = LuaInterface.ToLua.CheckStringArray(L, 2);
			obj.MsgProcessRequestPassResult(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int MsgProcessSendVerifyCodeResult(System.IntPtr L)
	{
		try
		{
			// Receiver and string table as before; the wrapper adds no checks of its own beyond
			// type and count.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			com.telveza.mars.TelephoneVerifyPlatform obj = (com.telveza.mars.TelephoneVerifyPlatform)LuaInterface.ToLua.CheckObject(L, 1, typeof(com.telveza.mars.TelephoneVerifyPlatform));
			System.String[] arg0 = LuaInterface.ToLua.CheckStringArray(L, 2);
			obj.MsgProcessSendVerifyCodeResult(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetTelephoneVerifyStatus(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			com.telveza.mars.TelephoneVerifyPlatform obj = (com.telveza.mars.TelephoneVerifyPlatform)LuaInterface.ToLua.CheckObject(L, 1, typeof(com.telveza.mars.TelephoneVerifyPlatform));
			// The call is made for its side effects; Lua gets no value back because the wrapper
			// pushes nothing and returns 0.
			obj.GetTelephoneVerifyStatus();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int StartTelephoneBind(System.IntPtr L)
	{
		try
		{
			// Receiver plus one string argument; calling it with a dot or with extra arguments
			// fails this check.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			com.telveza.mars.TelephoneVerifyPlatform obj = (com.telveza.mars.TelephoneVerifyPlatform)LuaInterface.ToLua.CheckObject(L, 1, typeof(com.telveza.mars.TelephoneVerifyPlatform));
			// The string in slot 2 is handed unchanged to the C# method; any format rule on it
			// lies in that method.
			System.String arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.StartTelephoneBind(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int DoTelephoneBind(System.IntPtr L)
	{
		try
		{
			// Same receiver-plus-string shape as StartTelephoneBind; the two are separate C# calls
			// and the wrapper enforces no order between them.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			com.telveza.mars.TelephoneVerifyPlatform obj = (com.telveza.mars.TelephoneVerifyPlatform)LuaInterface.ToLua.CheckObject(L, 1, typeof(com.telveza.mars.TelephoneVerifyPlatform));
			System.String arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.DoTelephoneBind(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int RequestTelephoneVerifyPass(System.IntPtr L)
	{
		try
		{
			// Only the receiver is passed, so scripts call obj:RequestTelephoneVerifyPass() with a
			// colon and no arguments.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			com.telveza.mars.TelephoneVerifyPlatform obj = (com.telveza.mars.TelephoneVerifyPlatform)LuaInterface.ToLua.CheckObject(L, 1, typeof(com.telveza.mars.TelephoneVerifyPlatform));
			obj.RequestTelephoneVerifyPass();
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int DoTelephoneVerifyPass(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			com.telveza.mars.TelephoneVerifyPlatform obj = (com.telveza.mars.TelephoneVerifyPlatform)LuaInterface.ToLua.CheckObject(L, 1, typeof(com.telveza.mars.TelephoneVerifyPlatform));
			// Slot 2 must be a string; the wrapper forwards it to DoTelephoneVerifyPass and
			// returns no values.
			System.String arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.DoTelephoneVerifyPass(arg0);
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_TELEPHONE_VERIFY_PLATFORM_SEND_STATUS_MSG(System.IntPtr L)
	{
		try
		{
			// The static string is read on every access, so scripts always see the field's current
			// value.
			LuaInterface.LuaDLL.lua_pushstring(L, com.telveza.mars.TelephoneVerifyPlatform.TELEPHONE_VERIFY_PLATFORM_SEND_STATUS_MSG);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_TELEPHONE_VERIFY_PLATFORM_BIND_RESULT_MSG(System.IntPtr L)
	{
		try
		{
			// Another read-only message name; the wrapper only pushes the string and takes no
			// arguments.
			LuaInterface.LuaDLL.lua_pushstring(L, com.telveza.mars.TelephoneVerifyPlatform.TELEPHONE_VERIFY_PLATFORM_BIND_RESULT_MSG);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_TELEPHONE_VERIFY_PLATFORM_REQUEST_PASS_RESLULT_MSG(System.IntPtr L)
	{
		try
		{
			// The Lua name keeps the C# field's spelling exactly, so scripts must use that same
			// spelling to read it.
			LuaInterface.LuaDLL.lua_pushstring(L, com.telveza.mars.TelephoneVerifyPlatform.TELEPHONE_VERIFY_PLATFORM_REQUEST_PASS_RESLULT_MSG);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_TELEPHONE_VERIFY_PLATFORM_SEND_VERIFY_CODE_RESULT_MSG(System.IntPtr L)
	{
		try
		{
			// Pushes the last of the four message-name strings as a single Lua result.
			LuaInterface.LuaDLL.lua_pushstring(L, com.telveza.mars.TelephoneVerifyPlatform.TELEPHONE_VERIFY_PLATFORM_SEND_VERIFY_CODE_RESULT_MSG);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_doEventHasBinded(System.IntPtr L)
	{
		try
		{
			// Pushes whatever delegate the static field currently holds, so scripts can read back
			// the handler that was set.
			LuaInterface.ToLua.Push(L, com.telveza.mars.TelephoneVerifyPlatform.doEventHasBinded);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_doEventBindSucceeded(System.IntPtr L)
	{
		try
		{
			// Like the other event getters, this reads the shared static field rather than
			// anything on an instance.
			LuaInterface.ToLua.Push(L, com.telveza.mars.TelephoneVerifyPlatform.doEventBindSucceeded);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_doEventBindFailed(System.IntPtr L)
	{
		try
		{
			// One pushed value is the whole result; the wrapper itself does not invoke the
			// delegate.
			LuaInterface.ToLua.Push(L, com.telveza.mars.TelephoneVerifyPlatform.doEventBindFailed);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_doEventTelephoneNumberRepeat(System.IntPtr L)
	{
		try
		{
			// Reads the static handler slot for the repeated-number event.
			LuaInterface.ToLua.Push(L, com.telveza.mars.TelephoneVerifyPlatform.doEventTelephoneNumberRepeat);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_doEventVerifyCodeTimeout(System.IntPtr L)
	{
		try
		{
			// Getter for the timeout handler; it shares the static-field rule of all event slots.
			LuaInterface.ToLua.Push(L, com.telveza.mars.TelephoneVerifyPlatform.doEventVerifyCodeTimeout);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_doEventBindFailLock(System.IntPtr L)
	{
		try
		{
			// Getter for the lock event's handler slot.
			LuaInterface.ToLua.Push(L, com.telveza.mars.TelephoneVerifyPlatform.doEventBindFailLock);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_doEventRequestPassSucceeded(System.IntPtr L)
	{
		try
		{
			// Getter for the request-pass success handler.
			LuaInterface.ToLua.Push(L, com.telveza.mars.TelephoneVerifyPlatform.doEventRequestPassSucceeded);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_doEventRequestPassFailed(System.IntPtr L)
	{
		try
		{
			// Getter for the request-pass failure handler.
			LuaInterface.ToLua.Push(L, com.telveza.mars.TelephoneVerifyPlatform.doEventRequestPassFailed);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_doEventVerifyCodeReady(System.IntPtr L)
	{
		try
		{
			// Getter for the verify-code-ready handler, the last of the nine event slots.
			LuaInterface.ToLua.Push(L, com.telveza.mars.TelephoneVerifyPlatform.doEventVerifyCodeReady);
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_doEventHasBinded(System.IntPtr L)
	{
		try
		{
			// Starts as null and is always replaced by one of the two branches below before the
			// field is written.
			com.telveza.mars.TelephoneVerifyPlatform.dEventProcess arg0 = null;
			// Slot 2 holds the assigned value, because in a setter slot 1 is the table being
			// written to.
			LuaInterface.LuaTypes funcType2 = LuaInterface.LuaDLL.lua_type(L, 2);

			// A value that is not a Lua function must already be a dEventProcess delegate;
			// CheckObject raises a Lua error for any other type.
			if (funcType2 != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				 arg0 = (com.telveza.mars.TelephoneVerifyPlatform.dEventProcess)LuaInterface.ToLua.CheckObject(L, 2, typeof(com.telveza.mars.TelephoneVerifyPlatform.dEventProcess));
			}
			else
			{
				// A plain Lua function takes this branch and is wrapped by DelegateFactory so C#
				// code can invoke it as a dEventProcess.
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
				arg0 = DelegateFactory.CreateDelegate(typeof(com.telveza.mars.TelephoneVerifyPlatform.dEventProcess), func) as com.telveza.mars.TelephoneVerifyPlatform.dEventProcess;
			}

			// Plain assignment replaces any previous handler instead of combining with it, so only
			// the most recent script assignment stays attached.
			com.telveza.mars.TelephoneVerifyPlatform.doEventHasBinded = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_doEventBindSucceeded(System.IntPtr L)
	{
		try
		{
			// Same two-way conversion as set_doEventHasBinded: an existing delegate or a Lua
			// function is accepted.
			com.telveza.mars.TelephoneVerifyPlatform.dEventProcess arg0 = null;
			LuaInterface.LuaTypes funcType2 = LuaInterface.LuaDLL.lua_type(L, 2);

			if (funcType2 != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				 arg0 = (com.telveza.mars.TelephoneVerifyPlatform.dEventProcess)LuaInterface.ToLua.CheckObject(L, 2, typeof(com.telveza.mars.TelephoneVerifyPlatform.dEventProcess));
			}
			else
			{
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
				arg0 = DelegateFactory.CreateDelegate(typeof(com.telveza.mars.TelephoneVerifyPlatform.dEventProcess), func) as com.telveza.mars.TelephoneVerifyPlatform.dEventProcess;
			}

			// Overwrites the shared static field, affecting every instance at once.
			com.telveza.mars.TelephoneVerifyPlatform.doEventBindSucceeded = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_doEventBindFailed(System.IntPtr L)
	{
		try
		{
			com.telveza.mars.TelephoneVerifyPlatform.dEventProcess arg0 = null;
			LuaInterface.LuaTypes funcType2 = LuaInterface.LuaDLL.lua_type(L, 2);

			if (funcType2 != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				 // Rejects anything other than a dEventProcess delegate when slot 2 is not a
				 // function.
				 arg0 = (com.telveza.mars.TelephoneVerifyPlatform.dEventProcess)LuaInterface.ToLua.CheckObject(L, 2, typeof(com.telveza.mars.TelephoneVerifyPlatform.dEventProcess));
			}
			else
			{
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
				arg0 = DelegateFactory.CreateDelegate(typeof(com.telveza.mars.TelephoneVerifyPlatform.dEventProcess), func) as com.telveza.mars.TelephoneVerifyPlatform.dEventProcess;
			}

			// The earlier handler is dropped; scripts that need several listeners must chain them
			// themselves.
			com.telveza.mars.TelephoneVerifyPlatform.doEventBindFailed = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_doEventTelephoneNumberRepeat(System.IntPtr L)
	{
		try
		{
			com.telveza.mars.TelephoneVerifyPlatform.dEventProcess arg0 = null;
			LuaInterface.LuaTypes funcType2 = LuaInterface.LuaDLL.lua_type(L, 2);

			if (funcType2 != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				 // Non-function input must be a matching delegate or the setter raises an error.
				 arg0 = (com.telveza.mars.TelephoneVerifyPlatform.dEventProcess)LuaInterface.ToLua.CheckObject(L, 2, typeof(com.telveza.mars.TelephoneVerifyPlatform.dEventProcess));
			}
			else
			{
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
				arg0 = DelegateFactory.CreateDelegate(typeof(com.telveza.mars.TelephoneVerifyPlatform.dEventProcess), func) as com.telveza.mars.TelephoneVerifyPlatform.dEventProcess;
			}

			// Stores the handler for the repeated-number event in its static field.
			com.telveza.mars.TelephoneVerifyPlatform.doEventTelephoneNumberRepeat = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_doEventVerifyCodeTimeout(System.IntPtr L)
	{
		try
		{
			com.telveza.mars.TelephoneVerifyPlatform.dEventProcess arg0 = null;
			LuaInterface.LuaTypes funcType2 = LuaInterface.LuaDLL.lua_type(L, 2);

			if (funcType2 != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				 arg0 = (com.telveza.mars.TelephoneVerifyPlatform.dEventProcess)LuaInterface.ToLua.CheckObject(L, 2, typeof(com.telveza.mars.TelephoneVerifyPlatform.dEventProcess));
			}
			else
			{
				// A Lua function is wrapped through DelegateFactory before being stored.
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
				arg0 = DelegateFactory.CreateDelegate(typeof(com.telveza.mars.TelephoneVerifyPlatform.dEventProcess), func) as com.telveza.mars.TelephoneVerifyPlatform.dEventProcess;
			}

			// Replaces the timeout handler for all instances.
			com.telveza.mars.TelephoneVerifyPlatform.doEventVerifyCodeTimeout = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_doEventBindFailLock(System.IntPtr L)
	{
		try
		{
			com.telveza.mars.TelephoneVerifyPlatform.dEventProcess arg0 = null;
			LuaInterface.LuaTypes funcType2 = LuaInterface.LuaDLL.lua_type(L, 2);

			if (funcType2 != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				 // Anything but a function or matching delegate fails here with a Lua error.
				 arg0 = (com.telveza.mars.TelephoneVerifyPlatform.dEventProcess)LuaInterface.ToLua.CheckObject(L, 2, typeof(com.telveza.mars.TelephoneVerifyPlatform.dEventProcess));
			}
			else
			{
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
				arg0 = DelegateFactory.CreateDelegate(typeof(com.telveza.mars.TelephoneVerifyPlatform.dEventProcess), func) as com.telveza.mars.TelephoneVerifyPlatform.dEventProcess;
			}

			// Stores the lock handler, replacing any earlier one.
			com.telveza.mars.TelephoneVerifyPlatform.doEventBindFailLock = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_doEventRequestPassSucceeded(System.IntPtr L)
	{
		try
		{
			com.telveza.mars.TelephoneVerifyPlatform.dEventProcess arg0 = null;
			LuaInterface.LuaTypes funcType2 = LuaInterface.LuaDLL.lua_type(L, 2);

			if (funcType2 != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				 arg0 = (com.telveza.mars.TelephoneVerifyPlatform.dEventProcess)LuaInterface.ToLua.CheckObject(L, 2, typeof(com.telveza.mars.TelephoneVerifyPlatform.dEventProcess));
			}
			else
			{
				// Wraps the Lua function so C# can call it later through the delegate.
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
				arg0 = DelegateFactory.CreateDelegate(typeof(com.telveza.mars.TelephoneVerifyPlatform.dEventProcess), func) as com.telveza.mars.TelephoneVerifyPlatform.dEventProcess;
			}

			// Replaces the request-pass success handler in the shared static field.
			com.telveza.mars.TelephoneVerifyPlatform.doEventRequestPassSucceeded = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_doEventRequestPassFailed(System.IntPtr L)
	{
		try
		{
			com.telveza.mars.TelephoneVerifyPlatform.dEventProcess arg0 = null;
			LuaInterface.LuaTypes funcType2 = LuaInterface.LuaDLL.lua_type(L, 2);

			if (funcType2 != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				 // Non-function input must already be a dEventProcess delegate.
				 arg0 = (com.telveza.mars.TelephoneVerifyPlatform.dEventProcess)LuaInterface.ToLua.CheckObject(L, 2, typeof(com.telveza.mars.TelephoneVerifyPlatform.dEventProcess));
			}
			else
			{
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
				arg0 = DelegateFactory.CreateDelegate(typeof(com.telveza.mars.TelephoneVerifyPlatform.dEventProcess), func) as com.telveza.mars.TelephoneVerifyPlatform.dEventProcess;
			}

			// Replaces the request-pass failure handler in the shared static field.
			com.telveza.mars.TelephoneVerifyPlatform.doEventRequestPassFailed = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_doEventVerifyCodeReady(System.IntPtr L)
	{
		try
		{
			com.telveza.mars.TelephoneVerifyPlatform.dEventProcess arg0 = null;
			LuaInterface.LuaTypes funcType2 = LuaInterface.LuaDLL.lua_type(L, 2);

			if (funcType2 != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				 arg0 = (com.telveza.mars.TelephoneVerifyPlatform.dEventProcess)LuaInterface.ToLua.CheckObject(L, 2, typeof(com.telveza.mars.TelephoneVerifyPlatform.dEventProcess));
			}
			else
			{
				// Lua functions take this path and become dEventProcess delegates.
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
				arg0 = DelegateFactory.CreateDelegate(typeof(com.telveza.mars.TelephoneVerifyPlatform.dEventProcess), func) as com.telveza.mars.TelephoneVerifyPlatform.dEventProcess;
			}

			// Replaces the verify-code-ready handler shared by every instance.
			com.telveza.mars.TelephoneVerifyPlatform.doEventVerifyCodeReady = arg0;
			return 0;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int com_telveza_mars_TelephoneVerifyPlatform_dEventProcess(System.IntPtr L)
	{
		try
		{
			// The argument count picks between the one-argument and two-argument forms below.
			int count = LuaInterface.LuaDLL.lua_gettop(L);
			// Slot 1 must be a Lua function; with no arguments at all this raises an error before
			// the count is tested.
			LuaInterface.LuaFunction arg0 = LuaInterface.ToLua.CheckLuaFunction(L, 1);

			// With only a function, the delegate is built from that function alone.
			if (count == 1)
			{
				System.Delegate obj = DelegateFactory.CreateDelegate(typeof(com.telveza.mars.TelephoneVerifyPlatform.dEventProcess), arg0);
				LuaInterface.ToLua.Push(L, obj);
			}
			else
			{
				// Any count other than 1 lands here, and slot 2 must be a Lua table; extra
				// arguments past slot 2 are ignored.
				LuaInterface.LuaTable arg1 = LuaInterface.ToLua.CheckLuaTable(L, 2);
				// The table is passed to DelegateFactory along with the function when building the
				// delegate.
				System.Delegate obj = DelegateFactory.CreateDelegate(typeof(com.telveza.mars.TelephoneVerifyPlatform.dEventProcess), arg0, arg1);
				LuaInterface.ToLua.Push(L, obj);
			}

			// Both branches push exactly one delegate, so the call always yields a single result.
			return 1;
		}
		catch(System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}
}
