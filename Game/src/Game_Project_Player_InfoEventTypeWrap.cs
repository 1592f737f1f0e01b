/*
 * Publishes twelve numbered constants, from RefreshGold as 1 through TitleMenu as 12, as the Lua
 * static library InfoEventType, so Lua scripts can refer to each value by name.
 */
using LuaInterface;

public class Game_Project_Player_InfoEventTypeWrap
{
	public static void Register(LuaState L)
	{
		L.BeginStaticLibs("InfoEventType");
		L.RegConstant("RefreshGold", 1.0);
		L.RegConstant("ReplyBattleRecord", 2.0);
		L.RegConstant("ReplyCardTypeRecord", 3.0);
		L.RegConstant("NeedCreateNickname", 4.0);
		L.RegConstant("ReplyCreateNickname", 5.0);
		L.RegConstant("RefreshBonus", 6.0);
		L.RegConstant("ReplyGetMonthlyCardReward", 7.0);
		L.RegConstant("RefreshVip", 8.0);
		L.RegConstant("RefreshCredit", 9.0);
		L.RegConstant("RefreshTitle", 10.0);
		L.RegConstant("TitleExpired", 11.0);
		L.RegConstant("TitleMenu", 12.0);
		L.EndStaticLibs();
	}
}
