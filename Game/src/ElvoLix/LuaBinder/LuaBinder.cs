using System;
using System.Runtime.InteropServices;

namespace ElvoLix.LuaBinder
{
	//可用編號轉換方式
	public enum E_AvailTrigWayNum {
		/// <summary>
		/// Each number is the bit position of the matching E_EventTrigWay flag. For example,
		/// onScroll is 5 because 1 &lt;&lt; 5 = 0x20, and onKey is 12 because 1 &lt;&lt; 12 =
		/// 0x1000.
		/// </summary>
		None = -1,
		onClick,
		onDoubleClick,
		onScroll = 5,
		onDrop = 11,
		onKey,
	}

	//呼叫Lua的方式
	internal enum E_CallLuaType {
		/// <summary>
		/// None is 0, so an unset call type never selects a way to call Lua.
		/// </summary>
		None,
		byNameString,
		byFuncLink,
	}

	//事件觸發方式
	[ComVisible(false)]
	[Flags]
	public enum E_EventTrigWay {
		None          = 0x0000,
		onClick       = 0x0001,
		onDoubleClick = 0x0002,
		onScroll      = 0x0020,
		onDrop        = 0x0800,
		onKey         = 0x1000,
		/// <summary>
		/// AvailableCount is a count of the five trigger flags, not a flag. Its value 5 would read
		/// as 0x1 | 0x4 if it were tested as a bit mask.
		/// </summary>
		AvailableCount = 5,
		/// <summary>
		/// Max is the highest flag bit, the same value as onKey.
		/// </summary>
		Max           = onKey,
		/// <summary>
		/// Live matches every trigger way (a look-up that does not filter on the way).
		/// </summary>
		Live          = 0xFFFF,
	}
}
