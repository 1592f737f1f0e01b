/*
 * Plain fields for a lucky deposit record: first-login flag, id and end buy time.
 */
namespace Game.Project
{
	public class LuckyDepositData
	{		
		public bool is_first_login;
		public uint id;
		public uint end_buy_time;
	}
}
