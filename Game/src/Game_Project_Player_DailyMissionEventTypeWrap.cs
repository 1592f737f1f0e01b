/// <summary>
/// Registers a Lua table DailyMissionEventType, with GET_DAILY_MISSION_REWARD as 1 and
/// MISSISON_COMPLETE as 2.
/// </summary>
public class Game_Project_Player_DailyMissionEventTypeWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		L.BeginStaticLibs("DailyMissionEventType");
		L.RegConstant("GET_DAILY_MISSION_REWARD", 1.0);
		L.RegConstant("MISSISON_COMPLETE", 2.0);
		L.EndStaticLibs();
	}
}
