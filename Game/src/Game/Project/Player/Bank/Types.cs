/*
 * Plain data holders for bank payloads: a frozen amount with its expiry time, and one transfer
 * record between payer and payee.
 */
namespace Game.Project.Player.Bank
{
	public class ServerFrozenProperty
	{
		public int expired_time = 0;
		public int amount = 0;
	}
	
	public class ServerTransferInfo
	{
		public int amount;
		public int fee;
		public int create_time;
		public int status;
		public string payee_name;
		public string payee_uid;
		public string payer_name;
		public string payer_uid;
		public string uid;
		public int payer_remaining_money;
		public int deadline;
	}
}
