/*
 * Read-only entry in a credit history list, built from a deserialized JsonCreditRecord whose
 * nested credit becomes a Credit object.
 */
namespace Game.Project.Data{
public class CreditRecord {

	public CreditRecord(JsonCreditRecord jsonCreditRecord) {
		TagetName = jsonCreditRecord.name;
		CreateTimeStamp = jsonCreditRecord.time;
		Action = jsonCreditRecord.action;
		Money = jsonCreditRecord.money;
		Credit = new Credit();
		Credit.Update(jsonCreditRecord.credit.type, jsonCreditRecord.credit.payer, jsonCreditRecord.credit.payee);
	}

	public int CreateTimeStamp { get; private set; }

	public Credit Credit { get; private set; }

	public string TagetName { get; private set; }

	public int Action { get; private set; }

	public int Money { get; private set; }

	public class JsonCreditRecord {
		public string name;
		public int time;
		public int action;
		public int money;
		public JsonCredit credit;
	}

	
	/// <summary>
	/// Payee is declared before payer, but the constructor passes both by name to Update, which
	/// takes payer first.
	/// </summary>
	public class JsonCredit {
		public int type;
		public int payee;
		public int payer;
	}
}
}
