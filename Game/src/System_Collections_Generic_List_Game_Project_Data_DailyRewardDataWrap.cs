/// <summary>
/// Exposes System.Collections.Generic.List&lt;DailyRewardData&gt; to Lua scripts run through
/// LuaInterface. Register declares a Lua class and binds Lua-visible names to the static callbacks
/// below, and each callback runs when Lua uses that name. Every callback receives the raw Lua state
/// and reads its arguments from the stack, with the list itself in slot 1. It then calls the
/// matching List member, pushes any result and returns how many values it pushed. Overloaded
/// members pick a branch from the argument count and TypeChecker.CheckTypes, and Lua functions
/// given where a Predicate, Action or Comparison is expected are wrapped into delegates through
/// DelegateFactory.
/// </summary>
public class System_Collections_Generic_List_Game_Project_Data_DailyRewardDataWrap
{
	/// <summary>
	/// Must run on a LuaState before Lua code can use the class. All bindings sit between
	/// BeginClass and EndClass, so new RegFunction or RegVar calls belong inside that pair.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		// The Lua-side class name is the generic type name with its dots and angle brackets
		// flattened into underscores, and System.Object is given as the base type.
		L.BeginClass(typeof(System.Collections.Generic.List<Game.Project.Data.DailyRewardData>), typeof(System.Object), "List_Game_Project_Data_DailyRewardData");
		// Each RegFunction pairs a Lua-visible name with a LuaCSFunction delegate over one static
		// callback. Each callback carries MonoPInvokeCallbackAttribute so native Lua code can call
		// it in ahead-of-time compiled builds. A name that has several C# overloads maps to a
		// single callback, which picks the overload itself.
		L.RegFunction("Add", new LuaInterface.LuaCSFunction(Add));
		L.RegFunction("AddRange", new LuaInterface.LuaCSFunction(AddRange));
		L.RegFunction("AsReadOnly", new LuaInterface.LuaCSFunction(AsReadOnly));
		L.RegFunction("BinarySearch", new LuaInterface.LuaCSFunction(BinarySearch));
		L.RegFunction("Clear", new LuaInterface.LuaCSFunction(Clear));
		L.RegFunction("Contains", new LuaInterface.LuaCSFunction(Contains));
		L.RegFunction("CopyTo", new LuaInterface.LuaCSFunction(CopyTo));
		L.RegFunction("Exists", new LuaInterface.LuaCSFunction(Exists));
		L.RegFunction("Find", new LuaInterface.LuaCSFunction(Find));
		L.RegFunction("FindAll", new LuaInterface.LuaCSFunction(FindAll));
		L.RegFunction("FindIndex", new LuaInterface.LuaCSFunction(FindIndex));
		L.RegFunction("FindLast", new LuaInterface.LuaCSFunction(FindLast));
		L.RegFunction("FindLastIndex", new LuaInterface.LuaCSFunction(FindLastIndex));
		L.RegFunction("ForEach", new LuaInterface.LuaCSFunction(ForEach));
		L.RegFunction("GetEnumerator", new LuaInterface.LuaCSFunction(GetEnumerator));
		L.RegFunction("GetRange", new LuaInterface.LuaCSFunction(GetRange));
		L.RegFunction("IndexOf", new LuaInterface.LuaCSFunction(IndexOf));
		L.RegFunction("Insert", new LuaInterface.LuaCSFunction(Insert));
		L.RegFunction("InsertRange", new LuaInterface.LuaCSFunction(InsertRange));
		L.RegFunction("LastIndexOf", new LuaInterface.LuaCSFunction(LastIndexOf));
		L.RegFunction("Remove", new LuaInterface.LuaCSFunction(Remove));
		L.RegFunction("RemoveAll", new LuaInterface.LuaCSFunction(RemoveAll));
		L.RegFunction("RemoveAt", new LuaInterface.LuaCSFunction(RemoveAt));
		L.RegFunction("RemoveRange", new LuaInterface.LuaCSFunction(RemoveRange));
		L.RegFunction("Reverse", new LuaInterface.LuaCSFunction(Reverse));
		L.RegFunction("Sort", new LuaInterface.LuaCSFunction(Sort));
		L.RegFunction("ToArray", new LuaInterface.LuaCSFunction(ToArray));
		L.RegFunction("TrimExcess", new LuaInterface.LuaCSFunction(TrimExcess));
		L.RegFunction("TrueForAll", new LuaInterface.LuaCSFunction(TrueForAll));
		// .geti and get_Item are bound to the same callback, as are .seti and set_Item below, so
		// the list indexer is reachable under both names through one code path.
		L.RegFunction(".geti", new LuaInterface.LuaCSFunction(get_Item));
		L.RegFunction("get_Item", new LuaInterface.LuaCSFunction(get_Item));
		L.RegFunction(".seti", new LuaInterface.LuaCSFunction(set_Item));
		L.RegFunction("set_Item", new LuaInterface.LuaCSFunction(set_Item));
		// New is the Lua-side constructor. It dispatches to one of three List constructors by
		// argument count and type.
		L.RegFunction("New", new LuaInterface.LuaCSFunction(_CreateSystem_Collections_Generic_List_Game_Project_Data_DailyRewardData));
		// this gets only a getter; the null setter makes the property itself read-only, while
		// element writes go through the _set_this callback that _this binds.
		L.RegVar("this", new LuaInterface.LuaCSFunction(_this), null);
		// __tostring uses the shared ToLua.op_ToString instead of a callback from this class.
		L.RegFunction("__tostring", new LuaInterface.LuaCSFunction(LuaInterface.ToLua.op_ToString));
		// Capacity gets both a getter and a setter, while Count below gets a null setter, so Lua
		// can read Count but not assign it.
		L.RegVar("Capacity", new LuaInterface.LuaCSFunction(get_Capacity), new LuaInterface.LuaCSFunction(set_Capacity));
		L.RegVar("Count", new LuaInterface.LuaCSFunction(get_Count), null);
		// Closes the registration opened by BeginClass; bindings added after this line are outside
		// the class.
		L.EndClass();
	}

	/// <summary>
	/// Builds a new list from the Lua arguments and pushes it as the single return value. New()
	/// gives an empty list, New(16) gives Count 0 with Capacity 16, and New(other) copies the
	/// elements of other in order.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateSystem_Collections_Generic_List_Game_Project_Data_DailyRewardData(System.IntPtr L)
	{
		try
		{
			// lua_gettop gives the number of arguments Lua passed, and that number selects the
			// constructor.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				System.Collections.Generic.List<Game.Project.Data.DailyRewardData> obj = new System.Collections.Generic.List<Game.Project.Data.DailyRewardData>();
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else if (count == 1 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(System.Int32)))
			{
				// The Int32 test runs before the IEnumerable test, so a numeric argument always
				// reaches the capacity constructor. The double from luaL_checknumber is truncated
				// toward zero, so 10.7 gives capacity 10. A negative capacity makes the List
				// constructor throw ArgumentOutOfRangeException, which the catch reports to Lua.
				int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 1);
				System.Collections.Generic.List<Game.Project.Data.DailyRewardData> obj = new System.Collections.Generic.List<Game.Project.Data.DailyRewardData>(arg0);
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}
			else if (count == 1 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(System.Collections.Generic.IEnumerable<Game.Project.Data.DailyRewardData>)))
			{
				// Copies the elements of any enumerable of DailyRewardData, such as another
				// wrapped list, into the new list. Later changes to the source do not appear in
				// the new list.
				System.Collections.Generic.IEnumerable<Game.Project.Data.DailyRewardData> arg0 = (System.Collections.Generic.IEnumerable<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.CheckObject(L, 1, typeof(System.Collections.Generic.IEnumerable<Game.Project.Data.DailyRewardData>));
				System.Collections.Generic.List<Game.Project.Data.DailyRewardData> obj = new System.Collections.Generic.List<Game.Project.Data.DailyRewardData>(arg0);
				LuaInterface.ToLua.PushObject(L, obj);
				return 1;
			}

			// Reached for two or more arguments, or for a single argument that is neither a number
			// nor such an enumerable.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: System.Collections.Generic.List<Game.Project.Data.DailyRewardData>.New");
		}
		catch (System.Exception e)
		{
			// The exception becomes a Lua error, and the int that toluaL_exception returns is what
			// the callback hands back to Lua. Every callback in this class ends with the same
			// catch.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Getter that _this binds. It reads an element the same way get_Item does. The index goes to
	/// the List indexer unchanged, so it is zero-based: on a three-element list, 0 gives the first
	/// element and 3 throws ArgumentOutOfRangeException, which is reported to Lua.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int _get_this(System.IntPtr L)
	{
		try
		{
			// CheckArgsCount demands exactly two stack values, the receiver and the index.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.Collections.Generic.List<Game.Project.Data.DailyRewardData> obj = (System.Collections.Generic.List<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.CheckObject(L, 1, typeof(System.Collections.Generic.List<Game.Project.Data.DailyRewardData>));
			// The cast truncates the Lua number, so 1.9 reads index 1.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			Game.Project.Data.DailyRewardData o = obj[arg0];
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Setter that _this binds. It replaces the element at zero-based index arg0 with the value in
	/// slot 3 and pushes nothing, so it returns 0. The index must already exist: writing at Count
	/// throws, unlike Insert, which can append.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int _set_this(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			System.Collections.Generic.List<Game.Project.Data.DailyRewardData> obj = (System.Collections.Generic.List<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.CheckObject(L, 1, typeof(System.Collections.Generic.List<Game.Project.Data.DailyRewardData>));
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			// The new value is fetched with its expected type before the list is changed, so a
			// failure here leaves the list untouched.
			Game.Project.Data.DailyRewardData arg1 = (Game.Project.Data.DailyRewardData)LuaInterface.ToLua.CheckObject(L, 3, typeof(Game.Project.Data.DailyRewardData));
			obj[arg0] = arg1;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Getter of the read-only this property. It pushes a copy of the list in slot 1, calls
	/// tolua_bindthis with _get_this and _set_this, and returns one value to Lua.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int _this(System.IntPtr L)
	{
		try
		{
			LuaInterface.LuaDLL.lua_pushvalue(L, 1);
			LuaInterface.LuaDLL.tolua_bindthis(L, _get_this, _set_this);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Appends one element at position Count and returns nothing to Lua. Slot 1 must hold the list
	/// and slot 2 the element, and CheckArgsCount rejects any other count before the list is
	/// touched.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Add(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.Collections.Generic.List<Game.Project.Data.DailyRewardData> obj = (System.Collections.Generic.List<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.CheckObject(L, 1, typeof(System.Collections.Generic.List<Game.Project.Data.DailyRewardData>));
			// CheckObject is given the expected type here. The overloaded callbacks use plain
			// ToObject instead, because CheckTypes has already tested their slots.
			Game.Project.Data.DailyRewardData arg0 = (Game.Project.Data.DailyRewardData)LuaInterface.ToLua.CheckObject(L, 2, typeof(Game.Project.Data.DailyRewardData));
			obj.Add(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Appends every element of the enumerable in slot 2, in its enumeration order. An empty
	/// enumerable leaves the list unchanged.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int AddRange(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.Collections.Generic.List<Game.Project.Data.DailyRewardData> obj = (System.Collections.Generic.List<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.CheckObject(L, 1, typeof(System.Collections.Generic.List<Game.Project.Data.DailyRewardData>));
			System.Collections.Generic.IEnumerable<Game.Project.Data.DailyRewardData> arg0 = (System.Collections.Generic.IEnumerable<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.IEnumerable<Game.Project.Data.DailyRewardData>));
			obj.AddRange(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Pushes a ReadOnlyCollection that wraps this same list without copying it. Later Add or
	/// Remove calls on the list show through the wrapper, but the wrapper itself rejects changes.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int AsReadOnly(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.Collections.Generic.List<Game.Project.Data.DailyRewardData> obj = (System.Collections.Generic.List<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.CheckObject(L, 1, typeof(System.Collections.Generic.List<Game.Project.Data.DailyRewardData>));
			System.Collections.ObjectModel.ReadOnlyCollection<Game.Project.Data.DailyRewardData> o = obj.AsReadOnly();
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Chooses one of three List.BinarySearch overloads by argument count and pushes the int
	/// result. The list must already be sorted by the same ordering, or the result is meaningless.
	/// A found item gives its index. A missing item gives the bitwise complement of its insertion
	/// point: an item that belongs between indices 0 and 1 gives ~1 = -2, and Lua recovers 1 as
	/// -result - 1.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int BinarySearch(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			// With two arguments the default comparer is used, so DailyRewardData must be
			// comparable; otherwise List throws InvalidOperationException, which the catch
			// reports.
			if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(System.Collections.Generic.List<Game.Project.Data.DailyRewardData>), typeof(Game.Project.Data.DailyRewardData)))
			{
				// ToObject is enough here because CheckTypes has already accepted slots 1 and 2
				// with their types.
				System.Collections.Generic.List<Game.Project.Data.DailyRewardData> obj = (System.Collections.Generic.List<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.ToObject(L, 1);
				Game.Project.Data.DailyRewardData arg0 = (Game.Project.Data.DailyRewardData)LuaInterface.ToLua.ToObject(L, 2);
				int o = obj.BinarySearch(arg0);
				LuaInterface.LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 3 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(System.Collections.Generic.List<Game.Project.Data.DailyRewardData>), typeof(Game.Project.Data.DailyRewardData), typeof(System.Collections.Generic.IComparer<Game.Project.Data.DailyRewardData>)))
			{
				System.Collections.Generic.List<Game.Project.Data.DailyRewardData> obj = (System.Collections.Generic.List<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.ToObject(L, 1);
				Game.Project.Data.DailyRewardData arg0 = (Game.Project.Data.DailyRewardData)LuaInterface.ToLua.ToObject(L, 2);
				// The comparer must be an IComparer object. Unlike the Comparison branch of Sort,
				// this callback has no path that wraps a Lua function.
				System.Collections.Generic.IComparer<Game.Project.Data.DailyRewardData> arg1 = (System.Collections.Generic.IComparer<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.ToObject(L, 3);
				int o = obj.BinarySearch(arg0, arg1);
				LuaInterface.LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 5 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(System.Collections.Generic.List<Game.Project.Data.DailyRewardData>), typeof(System.Int32), typeof(System.Int32), typeof(Game.Project.Data.DailyRewardData), typeof(System.Collections.Generic.IComparer<Game.Project.Data.DailyRewardData>)))
			{
				System.Collections.Generic.List<Game.Project.Data.DailyRewardData> obj = (System.Collections.Generic.List<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.ToObject(L, 1);
				// lua_tonumber is used instead of luaL_checknumber because CheckTypes has already
				// confirmed that these slots hold numbers.
				int arg0 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 2);
				int arg1 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 3);
				Game.Project.Data.DailyRewardData arg2 = (Game.Project.Data.DailyRewardData)LuaInterface.ToLua.ToObject(L, 4);
				System.Collections.Generic.IComparer<Game.Project.Data.DailyRewardData> arg3 = (System.Collections.Generic.IComparer<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.ToObject(L, 5);
				// Searches only count elements starting at index. BinarySearch(2, 3, item, cmp)
				// looks at indices 2 to 4, and the returned index or complement still counts from
				// the start of the whole list.
				int o = obj.BinarySearch(arg0, arg1, arg2, arg3);
				LuaInterface.LuaDLL.lua_pushinteger(L, o);
				return 1;
			}

			// Any other argument count, such as four, or a wrongly typed slot ends here.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: System.Collections.Generic.List<Game.Project.Data.DailyRewardData>.BinarySearch");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Removes all elements, so Count becomes 0. Capacity keeps its value.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Clear(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.Collections.Generic.List<Game.Project.Data.DailyRewardData> obj = (System.Collections.Generic.List<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.CheckObject(L, 1, typeof(System.Collections.Generic.List<Game.Project.Data.DailyRewardData>));
			obj.Clear();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Pushes a Lua boolean telling whether any element equals slot 2 under the default equality
	/// comparer. It scans linearly from index 0.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Contains(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.Collections.Generic.List<Game.Project.Data.DailyRewardData> obj = (System.Collections.Generic.List<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.CheckObject(L, 1, typeof(System.Collections.Generic.List<Game.Project.Data.DailyRewardData>));
			Game.Project.Data.DailyRewardData arg0 = (Game.Project.Data.DailyRewardData)LuaInterface.ToLua.CheckObject(L, 2, typeof(Game.Project.Data.DailyRewardData));
			bool o = obj.Contains(arg0);
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Copies list elements into a DailyRewardData array fetched with CheckObjectArray, in one of
	/// three overload shapes, and returns nothing. The target array must have room: CopyTo(arr)
	/// needs arr.Length to be at least Count, or List throws ArgumentException, which the catch
	/// reports.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int CopyTo(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(System.Collections.Generic.List<Game.Project.Data.DailyRewardData>), typeof(Game.Project.Data.DailyRewardData[])))
			{
				System.Collections.Generic.List<Game.Project.Data.DailyRewardData> obj = (System.Collections.Generic.List<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.ToObject(L, 1);
				Game.Project.Data.DailyRewardData[] arg0 = LuaInterface.ToLua.CheckObjectArray<Game.Project.Data.DailyRewardData>(L, 2);
				obj.CopyTo(arg0);
				return 0;
			}
			else if (count == 3 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(System.Collections.Generic.List<Game.Project.Data.DailyRewardData>), typeof(Game.Project.Data.DailyRewardData[]), typeof(System.Int32)))
			{
				System.Collections.Generic.List<Game.Project.Data.DailyRewardData> obj = (System.Collections.Generic.List<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.ToObject(L, 1);
				Game.Project.Data.DailyRewardData[] arg0 = LuaInterface.ToLua.CheckObjectArray<Game.Project.Data.DailyRewardData>(L, 2);
				// arrayIndex is where writing starts in the array. Copying a two-element list with
				// arrayIndex 3 fills positions 3 and 4, so the array needs a length of 5 or more.
				int arg1 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 3);
				obj.CopyTo(arg0, arg1);
				return 0;
			}
			else if (count == 5 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(System.Collections.Generic.List<Game.Project.Data.DailyRewardData>), typeof(System.Int32), typeof(Game.Project.Data.DailyRewardData[]), typeof(System.Int32), typeof(System.Int32)))
			{
				System.Collections.Generic.List<Game.Project.Data.DailyRewardData> obj = (System.Collections.Generic.List<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.ToObject(L, 1);
				// In the five-argument form the list index comes before the array, matching
				// List.CopyTo(index, array, arrayIndex, count). CopyTo(1, arr, 0, 2) copies list
				// elements 1 and 2 into arr[0] and arr[1].
				int arg0 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 2);
				Game.Project.Data.DailyRewardData[] arg1 = LuaInterface.ToLua.CheckObjectArray<Game.Project.Data.DailyRewardData>(L, 3);
				int arg2 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 4);
				int arg3 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 5);
				obj.CopyTo(arg0, arg1, arg2, arg3);
				return 0;
			}

			// Four arguments, or a slot of the wrong type, end here.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: System.Collections.Generic.List<Game.Project.Data.DailyRewardData>.CopyTo");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Pushes true when at least one element satisfies the predicate; an empty list gives false.
	/// Slot 2 may hold either a C# Predicate object or a Lua function.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Exists(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.Collections.Generic.List<Game.Project.Data.DailyRewardData> obj = (System.Collections.Generic.List<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.CheckObject(L, 1, typeof(System.Collections.Generic.List<Game.Project.Data.DailyRewardData>));
			System.Predicate<Game.Project.Data.DailyRewardData> arg0 = null;
			// The Lua type of slot 2 decides how the delegate is obtained. Anything other than a
			// function must already be a Predicate object and goes through CheckObject; a function
			// is wrapped instead.
			LuaInterface.LuaTypes funcType1 = LuaInterface.LuaDLL.lua_type(L, 2);

			if (funcType1 != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				arg0 = (System.Predicate<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Predicate<Game.Project.Data.DailyRewardData>));
			}
			else
			{
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
				// DelegateFactory builds the Predicate around the LuaFunction reference. The
				// as-cast yields null if the factory returns another delegate type, and
				// List.Exists then throws ArgumentNullException, which the catch reports.
				arg0 = DelegateFactory.CreateDelegate(typeof(System.Predicate<Game.Project.Data.DailyRewardData>), func) as System.Predicate<Game.Project.Data.DailyRewardData>;
			}

			bool o = obj.Exists(arg0);
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Pushes the first element that matches the predicate, scanning from index 0, or the default
	/// value of the element type when nothing matches. Function and Predicate arguments are handled
	/// as in Exists.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Find(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.Collections.Generic.List<Game.Project.Data.DailyRewardData> obj = (System.Collections.Generic.List<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.CheckObject(L, 1, typeof(System.Collections.Generic.List<Game.Project.Data.DailyRewardData>));
			System.Predicate<Game.Project.Data.DailyRewardData> arg0 = null;
			LuaInterface.LuaTypes funcType1 = LuaInterface.LuaDLL.lua_type(L, 2);

			if (funcType1 != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				arg0 = (System.Predicate<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Predicate<Game.Project.Data.DailyRewardData>));
			}
			else
			{
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
				arg0 = DelegateFactory.CreateDelegate(typeof(System.Predicate<Game.Project.Data.DailyRewardData>), func) as System.Predicate<Game.Project.Data.DailyRewardData>;
			}

			Game.Project.Data.DailyRewardData o = obj.Find(arg0);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Pushes a new list that holds every matching element in its original order. No match gives an
	/// empty list. Adding to or removing from the returned list does not affect this one.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int FindAll(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.Collections.Generic.List<Game.Project.Data.DailyRewardData> obj = (System.Collections.Generic.List<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.CheckObject(L, 1, typeof(System.Collections.Generic.List<Game.Project.Data.DailyRewardData>));
			System.Predicate<Game.Project.Data.DailyRewardData> arg0 = null;
			LuaInterface.LuaTypes funcType1 = LuaInterface.LuaDLL.lua_type(L, 2);

			if (funcType1 != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				arg0 = (System.Predicate<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Predicate<Game.Project.Data.DailyRewardData>));
			}
			else
			{
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
				arg0 = DelegateFactory.CreateDelegate(typeof(System.Predicate<Game.Project.Data.DailyRewardData>), func) as System.Predicate<Game.Project.Data.DailyRewardData>;
			}

			System.Collections.Generic.List<Game.Project.Data.DailyRewardData> o = obj.FindAll(arg0);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Handles three overloads by argument count: (pred), (start, pred) and (start, count, pred).
	/// Each pushes the zero-based index of the first match, or -1. On five elements, FindIndex(2,
	/// p) tests indices 2, 3 and 4, and FindIndex(1, 2, p) tests only 1 and 2.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int FindIndex(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(System.Collections.Generic.List<Game.Project.Data.DailyRewardData>), typeof(System.Predicate<Game.Project.Data.DailyRewardData>)))
			{
				System.Collections.Generic.List<Game.Project.Data.DailyRewardData> obj = (System.Collections.Generic.List<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.ToObject(L, 1);
				System.Predicate<Game.Project.Data.DailyRewardData> arg0 = null;
				LuaInterface.LuaTypes funcType1 = LuaInterface.LuaDLL.lua_type(L, 2);

				if (funcType1 != LuaInterface.LuaTypes.LUA_TFUNCTION)
				{
					// In these overload branches the non-function case uses ToObject without a
					// type argument, because CheckTypes has already accepted slot 2 as a
					// Predicate. The single-shape callbacks such as Find use CheckObject instead.
					arg0 = (System.Predicate<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.ToObject(L, 2);
				}
				else
				{
					LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
					arg0 = DelegateFactory.CreateDelegate(typeof(System.Predicate<Game.Project.Data.DailyRewardData>), func) as System.Predicate<Game.Project.Data.DailyRewardData>;
				}

				int o = obj.FindIndex(arg0);
				LuaInterface.LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 3 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(System.Collections.Generic.List<Game.Project.Data.DailyRewardData>), typeof(System.Int32), typeof(System.Predicate<Game.Project.Data.DailyRewardData>)))
			{
				System.Collections.Generic.List<Game.Project.Data.DailyRewardData> obj = (System.Collections.Generic.List<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.ToObject(L, 1);
				// A start equal to Count is allowed and simply finds nothing. A negative start or
				// a larger one makes List throw ArgumentOutOfRangeException.
				int arg0 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 2);
				System.Predicate<Game.Project.Data.DailyRewardData> arg1 = null;
				LuaInterface.LuaTypes funcType2 = LuaInterface.LuaDLL.lua_type(L, 3);

				if (funcType2 != LuaInterface.LuaTypes.LUA_TFUNCTION)
				{
					arg1 = (System.Predicate<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.ToObject(L, 3);
				}
				else
				{
					LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 3);
					arg1 = DelegateFactory.CreateDelegate(typeof(System.Predicate<Game.Project.Data.DailyRewardData>), func) as System.Predicate<Game.Project.Data.DailyRewardData>;
				}

				int o = obj.FindIndex(arg0, arg1);
				LuaInterface.LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 4 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(System.Collections.Generic.List<Game.Project.Data.DailyRewardData>), typeof(System.Int32), typeof(System.Int32), typeof(System.Predicate<Game.Project.Data.DailyRewardData>)))
			{
				System.Collections.Generic.List<Game.Project.Data.DailyRewardData> obj = (System.Collections.Generic.List<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.ToObject(L, 1);
				int arg0 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 2);
				// start + count must not pass Count: on five elements, FindIndex(3, 3, p) throws,
				// while FindIndex(3, 2, p) tests indices 3 and 4.
				int arg1 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 3);
				System.Predicate<Game.Project.Data.DailyRewardData> arg2 = null;
				LuaInterface.LuaTypes funcType3 = LuaInterface.LuaDLL.lua_type(L, 4);

				if (funcType3 != LuaInterface.LuaTypes.LUA_TFUNCTION)
				{
					arg2 = (System.Predicate<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.ToObject(L, 4);
				}
				else
				{
					LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 4);
					arg2 = DelegateFactory.CreateDelegate(typeof(System.Predicate<Game.Project.Data.DailyRewardData>), func) as System.Predicate<Game.Project.Data.DailyRewardData>;
				}

				int o = obj.FindIndex(arg0, arg1, arg2);
				LuaInterface.LuaDLL.lua_pushinteger(L, o);
				return 1;
			}

			// Any other count, such as five arguments, or a slot of the wrong type ends here.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: System.Collections.Generic.List<Game.Project.Data.DailyRewardData>.FindIndex");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Works like Find but scans backward from the last element, so if indices 1 and 3 both match,
	/// the element at 3 is pushed.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int FindLast(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.Collections.Generic.List<Game.Project.Data.DailyRewardData> obj = (System.Collections.Generic.List<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.CheckObject(L, 1, typeof(System.Collections.Generic.List<Game.Project.Data.DailyRewardData>));
			System.Predicate<Game.Project.Data.DailyRewardData> arg0 = null;
			LuaInterface.LuaTypes funcType1 = LuaInterface.LuaDLL.lua_type(L, 2);

			if (funcType1 != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				arg0 = (System.Predicate<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Predicate<Game.Project.Data.DailyRewardData>));
			}
			else
			{
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
				arg0 = DelegateFactory.CreateDelegate(typeof(System.Predicate<Game.Project.Data.DailyRewardData>), func) as System.Predicate<Game.Project.Data.DailyRewardData>;
			}

			Game.Project.Data.DailyRewardData o = obj.FindLast(arg0);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Backward counterpart of FindIndex; the start index is where the backward scan begins. On
	/// five elements, FindLastIndex(3, p) tests 3, 2, 1 and 0, and FindLastIndex(3, 2, p) tests
	/// only 3 and 2. No match pushes -1.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int FindLastIndex(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(System.Collections.Generic.List<Game.Project.Data.DailyRewardData>), typeof(System.Predicate<Game.Project.Data.DailyRewardData>)))
			{
				System.Collections.Generic.List<Game.Project.Data.DailyRewardData> obj = (System.Collections.Generic.List<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.ToObject(L, 1);
				System.Predicate<Game.Project.Data.DailyRewardData> arg0 = null;
				LuaInterface.LuaTypes funcType1 = LuaInterface.LuaDLL.lua_type(L, 2);

				if (funcType1 != LuaInterface.LuaTypes.LUA_TFUNCTION)
				{
					arg0 = (System.Predicate<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.ToObject(L, 2);
				}
				else
				{
					LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
					arg0 = DelegateFactory.CreateDelegate(typeof(System.Predicate<Game.Project.Data.DailyRewardData>), func) as System.Predicate<Game.Project.Data.DailyRewardData>;
				}

				int o = obj.FindLastIndex(arg0);
				LuaInterface.LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 3 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(System.Collections.Generic.List<Game.Project.Data.DailyRewardData>), typeof(System.Int32), typeof(System.Predicate<Game.Project.Data.DailyRewardData>)))
			{
				System.Collections.Generic.List<Game.Project.Data.DailyRewardData> obj = (System.Collections.Generic.List<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.ToObject(L, 1);
				// On a non-empty list the start must be a valid index. Values outside the list
				// make List throw ArgumentOutOfRangeException, which the catch reports.
				int arg0 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 2);
				System.Predicate<Game.Project.Data.DailyRewardData> arg1 = null;
				LuaInterface.LuaTypes funcType2 = LuaInterface.LuaDLL.lua_type(L, 3);

				if (funcType2 != LuaInterface.LuaTypes.LUA_TFUNCTION)
				{
					arg1 = (System.Predicate<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.ToObject(L, 3);
				}
				else
				{
					LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 3);
					arg1 = DelegateFactory.CreateDelegate(typeof(System.Predicate<Game.Project.Data.DailyRewardData>), func) as System.Predicate<Game.Project.Data.DailyRewardData>;
				}

				int o = obj.FindLastIndex(arg0, arg1);
				LuaInterface.LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 4 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(System.Collections.Generic.List<Game.Project.Data.DailyRewardData>), typeof(System.Int32), typeof(System.Int32), typeof(System.Predicate<Game.Project.Data.DailyRewardData>)))
			{
				System.Collections.Generic.List<Game.Project.Data.DailyRewardData> obj = (System.Collections.Generic.List<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.ToObject(L, 1);
				int arg0 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 2);
				// count reaches back from start toward index 0 and cannot go past it:
				// FindLastIndex(1, 3, p) throws, because only indices 1 and 0 lie at or below 1.
				int arg1 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 3);
				System.Predicate<Game.Project.Data.DailyRewardData> arg2 = null;
				LuaInterface.LuaTypes funcType3 = LuaInterface.LuaDLL.lua_type(L, 4);

				if (funcType3 != LuaInterface.LuaTypes.LUA_TFUNCTION)
				{
					arg2 = (System.Predicate<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.ToObject(L, 4);
				}
				else
				{
					LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 4);
					arg2 = DelegateFactory.CreateDelegate(typeof(System.Predicate<Game.Project.Data.DailyRewardData>), func) as System.Predicate<Game.Project.Data.DailyRewardData>;
				}

				int o = obj.FindLastIndex(arg0, arg1, arg2);
				LuaInterface.LuaDLL.lua_pushinteger(L, o);
				return 1;
			}

			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: System.Collections.Generic.List<Game.Project.Data.DailyRewardData>.FindLastIndex");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Calls the action once for each element in index order and pushes nothing. A Lua function is
	/// wrapped into an Action by DelegateFactory, the same way predicates are wrapped elsewhere.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int ForEach(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.Collections.Generic.List<Game.Project.Data.DailyRewardData> obj = (System.Collections.Generic.List<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.CheckObject(L, 1, typeof(System.Collections.Generic.List<Game.Project.Data.DailyRewardData>));
			System.Action<Game.Project.Data.DailyRewardData> arg0 = null;
			LuaInterface.LuaTypes funcType1 = LuaInterface.LuaDLL.lua_type(L, 2);

			if (funcType1 != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				arg0 = (System.Action<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Action<Game.Project.Data.DailyRewardData>));
			}
			else
			{
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
				arg0 = DelegateFactory.CreateDelegate(typeof(System.Action<Game.Project.Data.DailyRewardData>), func) as System.Action<Game.Project.Data.DailyRewardData>;
			}

			// An exception thrown by the action stops the loop and is reported by the catch.
			// Elements already visited keep whatever the action did to them.
			obj.ForEach(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Pushes a List Enumerator over this list. Enumerator is a struct, and it goes out through
	/// ToLua.Push rather than the PushObject used for the reference-typed results elsewhere.
	/// Changing the list after the enumerator is created makes its next MoveNext throw
	/// InvalidOperationException.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetEnumerator(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.Collections.Generic.List<Game.Project.Data.DailyRewardData> obj = (System.Collections.Generic.List<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.CheckObject(L, 1, typeof(System.Collections.Generic.List<Game.Project.Data.DailyRewardData>));
			System.Collections.Generic.List<Game.Project.Data.DailyRewardData>.Enumerator o = obj.GetEnumerator();
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Pushes a new list holding count elements starting at index: GetRange(1, 2) on [a, b, c, d]
	/// gives [b, c]. It is a shallow copy, so adding to or removing from it leaves this list alone.
	/// When index + count passes Count, List throws ArgumentException.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int GetRange(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			System.Collections.Generic.List<Game.Project.Data.DailyRewardData> obj = (System.Collections.Generic.List<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.CheckObject(L, 1, typeof(System.Collections.Generic.List<Game.Project.Data.DailyRewardData>));
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			System.Collections.Generic.List<Game.Project.Data.DailyRewardData> o = obj.GetRange(arg0, arg1);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Handles three overloads: (item), (item, start) and (item, start, count). Each pushes the
	/// zero-based index of the first match under default equality, or -1. IndexOf(x, 2, 2) looks at
	/// indices 2 and 3 only.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int IndexOf(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(System.Collections.Generic.List<Game.Project.Data.DailyRewardData>), typeof(Game.Project.Data.DailyRewardData)))
			{
				System.Collections.Generic.List<Game.Project.Data.DailyRewardData> obj = (System.Collections.Generic.List<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.ToObject(L, 1);
				Game.Project.Data.DailyRewardData arg0 = (Game.Project.Data.DailyRewardData)LuaInterface.ToLua.ToObject(L, 2);
				int o = obj.IndexOf(arg0);
				LuaInterface.LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 3 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(System.Collections.Generic.List<Game.Project.Data.DailyRewardData>), typeof(Game.Project.Data.DailyRewardData), typeof(System.Int32)))
			{
				System.Collections.Generic.List<Game.Project.Data.DailyRewardData> obj = (System.Collections.Generic.List<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.ToObject(L, 1);
				Game.Project.Data.DailyRewardData arg0 = (Game.Project.Data.DailyRewardData)LuaInterface.ToLua.ToObject(L, 2);
				// Here the item is in slot 2 and the start in slot 3, whereas FindIndex puts its
				// start first and its predicate last.
				int arg1 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 3);
				int o = obj.IndexOf(arg0, arg1);
				LuaInterface.LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 4 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(System.Collections.Generic.List<Game.Project.Data.DailyRewardData>), typeof(Game.Project.Data.DailyRewardData), typeof(System.Int32), typeof(System.Int32)))
			{
				System.Collections.Generic.List<Game.Project.Data.DailyRewardData> obj = (System.Collections.Generic.List<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.ToObject(L, 1);
				Game.Project.Data.DailyRewardData arg0 = (Game.Project.Data.DailyRewardData)LuaInterface.ToLua.ToObject(L, 2);
				int arg1 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 3);
				int arg2 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 4);
				int o = obj.IndexOf(arg0, arg1, arg2);
				LuaInterface.LuaDLL.lua_pushinteger(L, o);
				return 1;
			}

			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: System.Collections.Generic.List<Game.Project.Data.DailyRewardData>.IndexOf");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Inserts at zero-based index arg0 and shifts later elements up by one. arg0 may range from 0
	/// to Count, and Count appends like Add; anything outside throws ArgumentOutOfRangeException,
	/// which is reported to Lua. Insert(1, x) on [a, b] gives [a, x, b].
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Insert(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			System.Collections.Generic.List<Game.Project.Data.DailyRewardData> obj = (System.Collections.Generic.List<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.CheckObject(L, 1, typeof(System.Collections.Generic.List<Game.Project.Data.DailyRewardData>));
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			Game.Project.Data.DailyRewardData arg1 = (Game.Project.Data.DailyRewardData)LuaInterface.ToLua.CheckObject(L, 3, typeof(Game.Project.Data.DailyRewardData));
			obj.Insert(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Inserts the whole enumerable at index, keeping its order: InsertRange(1, [x, y]) on [a, b]
	/// gives [a, x, y, b]. The same 0 to Count range applies as for Insert.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int InsertRange(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			System.Collections.Generic.List<Game.Project.Data.DailyRewardData> obj = (System.Collections.Generic.List<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.CheckObject(L, 1, typeof(System.Collections.Generic.List<Game.Project.Data.DailyRewardData>));
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			System.Collections.Generic.IEnumerable<Game.Project.Data.DailyRewardData> arg1 = (System.Collections.Generic.IEnumerable<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.CheckObject(L, 3, typeof(System.Collections.Generic.IEnumerable<Game.Project.Data.DailyRewardData>));
			obj.InsertRange(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Searches backward for item. (item) starts from the end, (item, start) runs from start down
	/// to 0, and (item, start, count) covers count elements ending at start, so LastIndexOf(x, 3,
	/// 2) checks indices 3 and 2. It pushes -1 when nothing is found.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int LastIndexOf(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(System.Collections.Generic.List<Game.Project.Data.DailyRewardData>), typeof(Game.Project.Data.DailyRewardData)))
			{
				System.Collections.Generic.List<Game.Project.Data.DailyRewardData> obj = (System.Collections.Generic.List<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.ToObject(L, 1);
				Game.Project.Data.DailyRewardData arg0 = (Game.Project.Data.DailyRewardData)LuaInterface.ToLua.ToObject(L, 2);
				int o = obj.LastIndexOf(arg0);
				LuaInterface.LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 3 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(System.Collections.Generic.List<Game.Project.Data.DailyRewardData>), typeof(Game.Project.Data.DailyRewardData), typeof(System.Int32)))
			{
				System.Collections.Generic.List<Game.Project.Data.DailyRewardData> obj = (System.Collections.Generic.List<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.ToObject(L, 1);
				Game.Project.Data.DailyRewardData arg0 = (Game.Project.Data.DailyRewardData)LuaInterface.ToLua.ToObject(L, 2);
				int arg1 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 3);
				int o = obj.LastIndexOf(arg0, arg1);
				LuaInterface.LuaDLL.lua_pushinteger(L, o);
				return 1;
			}
			else if (count == 4 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(System.Collections.Generic.List<Game.Project.Data.DailyRewardData>), typeof(Game.Project.Data.DailyRewardData), typeof(System.Int32), typeof(System.Int32)))
			{
				System.Collections.Generic.List<Game.Project.Data.DailyRewardData> obj = (System.Collections.Generic.List<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.ToObject(L, 1);
				Game.Project.Data.DailyRewardData arg0 = (Game.Project.Data.DailyRewardData)LuaInterface.ToLua.ToObject(L, 2);
				int arg1 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 3);
				int arg2 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 4);
				int o = obj.LastIndexOf(arg0, arg1, arg2);
				LuaInterface.LuaDLL.lua_pushinteger(L, o);
				return 1;
			}

			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: System.Collections.Generic.List<Game.Project.Data.DailyRewardData>.LastIndexOf");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Removes only the first element equal to slot 2 and pushes true, so later duplicates stay:
	/// [a, x, b, x] becomes [a, b, x]. When nothing matches, it pushes false and leaves the list
	/// unchanged.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Remove(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.Collections.Generic.List<Game.Project.Data.DailyRewardData> obj = (System.Collections.Generic.List<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.CheckObject(L, 1, typeof(System.Collections.Generic.List<Game.Project.Data.DailyRewardData>));
			Game.Project.Data.DailyRewardData arg0 = (Game.Project.Data.DailyRewardData)LuaInterface.ToLua.CheckObject(L, 2, typeof(Game.Project.Data.DailyRewardData));
			bool o = obj.Remove(arg0);
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Removes every element the predicate accepts, pushes how many were removed, and keeps the
	/// remaining elements in order. On [a, b, c, d] where b and d match, [a, c] is left and 2 is
	/// pushed.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int RemoveAll(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.Collections.Generic.List<Game.Project.Data.DailyRewardData> obj = (System.Collections.Generic.List<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.CheckObject(L, 1, typeof(System.Collections.Generic.List<Game.Project.Data.DailyRewardData>));
			System.Predicate<Game.Project.Data.DailyRewardData> arg0 = null;
			LuaInterface.LuaTypes funcType1 = LuaInterface.LuaDLL.lua_type(L, 2);

			if (funcType1 != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				arg0 = (System.Predicate<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Predicate<Game.Project.Data.DailyRewardData>));
			}
			else
			{
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
				arg0 = DelegateFactory.CreateDelegate(typeof(System.Predicate<Game.Project.Data.DailyRewardData>), func) as System.Predicate<Game.Project.Data.DailyRewardData>;
			}

			int o = obj.RemoveAll(arg0);
			LuaInterface.LuaDLL.lua_pushinteger(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Removes the element at zero-based arg0 and shifts later ones down by one. The index must be
	/// below Count, so RemoveAt(Count) throws ArgumentOutOfRangeException.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int RemoveAt(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.Collections.Generic.List<Game.Project.Data.DailyRewardData> obj = (System.Collections.Generic.List<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.CheckObject(L, 1, typeof(System.Collections.Generic.List<Game.Project.Data.DailyRewardData>));
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.RemoveAt(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Removes count elements starting at index: RemoveRange(1, 2) on [a, b, c, d] leaves [a, d]. A
	/// count of 0 changes nothing, and index + count past Count makes List throw ArgumentException.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int RemoveRange(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			System.Collections.Generic.List<Game.Project.Data.DailyRewardData> obj = (System.Collections.Generic.List<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.CheckObject(L, 1, typeof(System.Collections.Generic.List<Game.Project.Data.DailyRewardData>));
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
			obj.RemoveRange(arg0, arg1);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Reverses all elements when given one argument, or count elements from index when given
	/// three: Reverse(1, 3) on [a, b, c, d, e] gives [a, d, c, b, e]. Two arguments match no
	/// branch.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Reverse(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 1 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(System.Collections.Generic.List<Game.Project.Data.DailyRewardData>)))
			{
				System.Collections.Generic.List<Game.Project.Data.DailyRewardData> obj = (System.Collections.Generic.List<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.ToObject(L, 1);
				obj.Reverse();
				return 0;
			}
			else if (count == 3 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(System.Collections.Generic.List<Game.Project.Data.DailyRewardData>), typeof(System.Int32), typeof(System.Int32)))
			{
				System.Collections.Generic.List<Game.Project.Data.DailyRewardData> obj = (System.Collections.Generic.List<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.ToObject(L, 1);
				int arg0 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 2);
				int arg1 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 3);
				obj.Reverse(arg0, arg1);
				return 0;
			}

			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: System.Collections.Generic.List<Game.Project.Data.DailyRewardData>.Reverse");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Sorts in place through four List.Sort overloads chosen by count and type. The two
	/// two-argument branches are tried in order, Comparison first, and only that branch wraps a Lua
	/// function, so a Lua comparison function is handled there. List.Sort is not stable, so
	/// elements that compare equal may change their relative order.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int Sort(System.IntPtr L)
	{
		try
		{
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 1 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(System.Collections.Generic.List<Game.Project.Data.DailyRewardData>)))
			{
				System.Collections.Generic.List<Game.Project.Data.DailyRewardData> obj = (System.Collections.Generic.List<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.ToObject(L, 1);
				// Without a comparer the default one is used, which needs DailyRewardData to be
				// comparable; otherwise List throws InvalidOperationException.
				obj.Sort();
				return 0;
			}
			else if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(System.Collections.Generic.List<Game.Project.Data.DailyRewardData>), typeof(System.Comparison<Game.Project.Data.DailyRewardData>)))
			{
				System.Collections.Generic.List<Game.Project.Data.DailyRewardData> obj = (System.Collections.Generic.List<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.ToObject(L, 1);
				System.Comparison<Game.Project.Data.DailyRewardData> arg0 = null;
				LuaInterface.LuaTypes funcType1 = LuaInterface.LuaDLL.lua_type(L, 2);

				if (funcType1 != LuaInterface.LuaTypes.LUA_TFUNCTION)
				{
					arg0 = (System.Comparison<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.ToObject(L, 2);
				}
				else
				{
					LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
					// The wrapped function is called with two elements and should return a
					// negative number when the first sorts first, zero when they are equal, and a
					// positive number otherwise, giving the same answer each time for the same
					// pair.
					arg0 = DelegateFactory.CreateDelegate(typeof(System.Comparison<Game.Project.Data.DailyRewardData>), func) as System.Comparison<Game.Project.Data.DailyRewardData>;
				}

				obj.Sort(arg0);
				return 0;
			}
			else if (count == 2 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(System.Collections.Generic.List<Game.Project.Data.DailyRewardData>), typeof(System.Collections.Generic.IComparer<Game.Project.Data.DailyRewardData>)))
			{
				System.Collections.Generic.List<Game.Project.Data.DailyRewardData> obj = (System.Collections.Generic.List<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.ToObject(L, 1);
				// Reached only when slot 2 fails the Comparison test but passes as an IComparer
				// object.
				System.Collections.Generic.IComparer<Game.Project.Data.DailyRewardData> arg0 = (System.Collections.Generic.IComparer<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.ToObject(L, 2);
				obj.Sort(arg0);
				return 0;
			}
			else if (count == 4 && LuaInterface.TypeChecker.CheckTypes(L, 1, typeof(System.Collections.Generic.List<Game.Project.Data.DailyRewardData>), typeof(System.Int32), typeof(System.Int32), typeof(System.Collections.Generic.IComparer<Game.Project.Data.DailyRewardData>)))
			{
				System.Collections.Generic.List<Game.Project.Data.DailyRewardData> obj = (System.Collections.Generic.List<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.ToObject(L, 1);
				// Sort(index, count, comparer) orders only that slice: Sort(1, 2, c) on four
				// elements sorts indices 1 and 2 and leaves 0 and 3 in place.
				int arg0 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 2);
				int arg1 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 3);
				System.Collections.Generic.IComparer<Game.Project.Data.DailyRewardData> arg2 = (System.Collections.Generic.IComparer<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.ToObject(L, 4);
				obj.Sort(arg0, arg1, arg2);
				return 0;
			}

			// Three arguments, more than four, or a slot of the wrong type end here.
			return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: System.Collections.Generic.List<Game.Project.Data.DailyRewardData>.Sort");
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Pushes a new array copy of the elements in order, so an empty list gives a zero-length
	/// array. The copy is taken at call time, and later list changes do not alter that C# array.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int ToArray(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.Collections.Generic.List<Game.Project.Data.DailyRewardData> obj = (System.Collections.Generic.List<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.CheckObject(L, 1, typeof(System.Collections.Generic.List<Game.Project.Data.DailyRewardData>));
			Game.Project.Data.DailyRewardData[] o = obj.ToArray();
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// May lower Capacity toward Count to release unused storage. Count and the elements stay the
	/// same, and nothing is pushed.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int TrimExcess(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.Collections.Generic.List<Game.Project.Data.DailyRewardData> obj = (System.Collections.Generic.List<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.CheckObject(L, 1, typeof(System.Collections.Generic.List<Game.Project.Data.DailyRewardData>));
			obj.TrimExcess();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Pushes true when every element passes the predicate, stopping at the first failure. An empty
	/// list gives true, the opposite of what Exists gives for an empty list.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int TrueForAll(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.Collections.Generic.List<Game.Project.Data.DailyRewardData> obj = (System.Collections.Generic.List<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.CheckObject(L, 1, typeof(System.Collections.Generic.List<Game.Project.Data.DailyRewardData>));
			System.Predicate<Game.Project.Data.DailyRewardData> arg0 = null;
			LuaInterface.LuaTypes funcType1 = LuaInterface.LuaDLL.lua_type(L, 2);

			if (funcType1 != LuaInterface.LuaTypes.LUA_TFUNCTION)
			{
				arg0 = (System.Predicate<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Predicate<Game.Project.Data.DailyRewardData>));
			}
			else
			{
				LuaInterface.LuaFunction func = LuaInterface.ToLua.ToLuaFunction(L, 2);
				arg0 = DelegateFactory.CreateDelegate(typeof(System.Predicate<Game.Project.Data.DailyRewardData>), func) as System.Predicate<Game.Project.Data.DailyRewardData>;
			}

			bool o = obj.TrueForAll(arg0);
			LuaInterface.LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Performs the same zero-based lookup as _get_this and is reached under both get_Item and
	/// .geti. A Lua script that counts from 1 has to subtract one itself.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Item(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.Collections.Generic.List<Game.Project.Data.DailyRewardData> obj = (System.Collections.Generic.List<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.CheckObject(L, 1, typeof(System.Collections.Generic.List<Game.Project.Data.DailyRewardData>));
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			Game.Project.Data.DailyRewardData o = obj[arg0];
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Performs the same write as _set_this and is reached under both set_Item and .seti. It
	/// replaces an existing element and never grows the list.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_Item(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			System.Collections.Generic.List<Game.Project.Data.DailyRewardData> obj = (System.Collections.Generic.List<Game.Project.Data.DailyRewardData>)LuaInterface.ToLua.CheckObject(L, 1, typeof(System.Collections.Generic.List<Game.Project.Data.DailyRewardData>));
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			Game.Project.Data.DailyRewardData arg1 = (Game.Project.Data.DailyRewardData)LuaInterface.ToLua.CheckObject(L, 3, typeof(Game.Project.Data.DailyRewardData));
			obj[arg0] = arg1;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// Getter bound to Capacity. The receiver comes from ToObject without a type check, and o is
	/// declared outside the try so the catch can tell a nil receiver from other failures.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Capacity(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			// A nil receiver gives null, the cast of null succeeds, and reading Capacity then
			// throws NullReferenceException. A receiver of another type makes the cast itself
			// throw InvalidCastException.
			System.Collections.Generic.List<Game.Project.Data.DailyRewardData> obj = (System.Collections.Generic.List<Game.Project.Data.DailyRewardData>)o;
			int ret = obj.Capacity;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			// For a nil receiver, the exception message is replaced with one naming the property
			// being indexed; otherwise the exception's own message is passed on.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Capacity on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// Count is the number of stored elements and never exceeds Capacity. A nil receiver is handled
	/// the same way as in get_Capacity.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int get_Count(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			System.Collections.Generic.List<Game.Project.Data.DailyRewardData> obj = (System.Collections.Generic.List<Game.Project.Data.DailyRewardData>)o;
			int ret = obj.Count;
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Count on a nil value" : e.Message);
		}
	}

	/// <summary>
	/// Setter bound to Capacity, taking the new value from slot 2. A value below Count makes List
	/// throw ArgumentOutOfRangeException. With Count 3, Capacity = 2 fails, while Capacity = 10
	/// reserves room for 7 more elements.
	/// </summary>
	[LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
	static int set_Capacity(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			System.Collections.Generic.List<Game.Project.Data.DailyRewardData> obj = (System.Collections.Generic.List<Game.Project.Data.DailyRewardData>)o;
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			obj.Capacity = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			// Uses the same nil-receiver message as the getter, so a failed read and a failed
			// write on nil report alike.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o == null ? "attempt to index Capacity on a nil value" : e.Message);
		}
	}
}
