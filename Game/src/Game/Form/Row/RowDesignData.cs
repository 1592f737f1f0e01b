/*
 * Defines one row class per design table, each turning a row given as a string-keyed dictionary of
 * column values into typed public fields. Every class derives from Game.Core.Form.Row.DesignData
 * and overrides DetailParseDesignData. That override first assigns the inherited id, then assigns
 * each declared field by calling the inherited GetValueFromJsonRowData with a column key, a target
 * type and a third argument of 0 or string.Empty. The classes share no state, and a row object
 * keeps C# field defaults from its empty constructor until DetailParseDesignData runs. No value is
 * checked against a range or against another column anywhere here.
 */
using System;
using System.Collections.Generic;

namespace Game.Form.Row
{


	/// <summary>
	/// Currency row in which every column is held as a plain int, including those whose names read
	/// like yes/no switches, so callers compare numbers rather than bools.
	/// </summary>
	[Serializable]
	public  class AccCurrencyTypeDesignData : Game.Core.Form.Row.DesignData 
	{
		/// <summary>
		/// The same key curr_type is also read by AccVipXferRuleDesignData, and src_curr_type and
		/// dst_curr_type by AccVipRateRuleDesignData, but nothing in these classes joins the
		/// tables.
		/// </summary>
		public int curr_type;
		public int prepayable;
		public int prepay_factor;
		public int cap_prepay;
		public int cap_deposit;
		public int cap_withdraw;

		/// <summary>
		/// Leaves every field at its language default, 0 for ints and null for strings rather than
		/// string.Empty, until DetailParseDesignData assigns them.
		/// </summary>
		public AccCurrencyTypeDesignData()
		{

		}

		/// <summary>
		/// 获取行数据内容
		/// </summary>
		protected override void DetailParseDesignData(Dictionary<string, string> jsonRowData, string fileName)
		{
			// id is declared on the base DesignData, not in this class; each later line pairs a
			// field with a key string written separately, so renaming a field does not change
			// which column it is read from.
			this.id = GetValueFromJsonRowData<Int32>(jsonRowData, "id", 0);
			this.curr_type = GetValueFromJsonRowData<Int32>(jsonRowData, "curr_type", 0);
			this.prepayable = GetValueFromJsonRowData<Int32>(jsonRowData, "prepayable", 0);
			// prepay_factor is stored exactly as read; no scaling or division is applied here, so
			// a column value of 150 stays 150.
			this.prepay_factor = GetValueFromJsonRowData<Int32>(jsonRowData, "prepay_factor", 0);
			// The three cap_ columns are read independently; nothing here orders them or compares
			// one with another.
			this.cap_prepay = GetValueFromJsonRowData<Int32>(jsonRowData, "cap_prepay", 0);
			this.cap_deposit = GetValueFromJsonRowData<Int32>(jsonRowData, "cap_deposit", 0);
			this.cap_withdraw = GetValueFromJsonRowData<Int32>(jsonRowData, "cap_withdraw", 0);
		}
	}
	/// <summary>
	/// VIP rank row; rank is read into its own field beside the inherited id, and nothing here ties
	/// the two values together.
	/// </summary>
	[Serializable]
	public  class AccVipRankDesignData : Game.Core.Form.Row.DesignData 
	{
		public int rank;
		public int threshold;
		public int lifetime;
		/// <summary>
		/// purge_allowed, self_xfer_enabled and xfer_enabled are ints, not bools, so any
		/// zero-versus-nonzero meaning belongs to the code that reads them.
		/// </summary>
		public int purge_allowed;
		public int self_xfer_enabled;
		public int xfer_enabled;
		public int xfer_quota;
		/// <summary>
		/// Stored as the raw integer from the column with no percent conversion, so a fee rate of 5
		/// stays 5.
		/// </summary>
		public int xfer_fee_rate;

		public AccVipRankDesignData()
		{

		}

		/// <summary>
		/// 获取行数据内容
		/// </summary>
		protected override void DetailParseDesignData(Dictionary<string, string> jsonRowData, string fileName)
		{
			// Same id-first pattern as the other classes, with every column here read as Int32 and
			// given 0 as the third argument.
			this.id = GetValueFromJsonRowData<Int32>(jsonRowData, "id", 0);
			this.rank = GetValueFromJsonRowData<Int32>(jsonRowData, "rank", 0);
			this.threshold = GetValueFromJsonRowData<Int32>(jsonRowData, "threshold", 0);
			this.lifetime = GetValueFromJsonRowData<Int32>(jsonRowData, "lifetime", 0);
			this.purge_allowed = GetValueFromJsonRowData<Int32>(jsonRowData, "purge_allowed", 0);
			this.self_xfer_enabled = GetValueFromJsonRowData<Int32>(jsonRowData, "self_xfer_enabled", 0);
			this.xfer_enabled = GetValueFromJsonRowData<Int32>(jsonRowData, "xfer_enabled", 0);
			this.xfer_quota = GetValueFromJsonRowData<Int32>(jsonRowData, "xfer_quota", 0);
			this.xfer_fee_rate = GetValueFromJsonRowData<Int32>(jsonRowData, "xfer_fee_rate", 0);
		}
	}
	/// <summary>
	/// Row pairing a rank with a source and a destination currency type and one integer factor for
	/// each direction.
	/// </summary>
	[Serializable]
	public  class AccVipRateRuleDesignData : Game.Core.Form.Row.DesignData 
	{
		public int rank;
		public int src_curr_type;
		public int dst_curr_type;
		/// <summary>
		/// rate_factor_s2d and rate_factor_d2s come from separate columns and neither is derived
		/// from the other; a row with s2d 100 and d2s 0 keeps exactly 100 and 0.
		/// </summary>
		public int rate_factor_s2d;
		public int rate_factor_d2s;

		public AccVipRateRuleDesignData()
		{

		}

		/// <summary>
		/// 获取行数据内容
		/// </summary>
		protected override void DetailParseDesignData(Dictionary<string, string> jsonRowData, string fileName)
		{
			this.id = GetValueFromJsonRowData<Int32>(jsonRowData, "id", 0);
			this.rank = GetValueFromJsonRowData<Int32>(jsonRowData, "rank", 0);
			this.src_curr_type = GetValueFromJsonRowData<Int32>(jsonRowData, "src_curr_type", 0);
			this.dst_curr_type = GetValueFromJsonRowData<Int32>(jsonRowData, "dst_curr_type", 0);
			this.rate_factor_s2d = GetValueFromJsonRowData<Int32>(jsonRowData, "rate_factor_s2d", 0);
			this.rate_factor_d2s = GetValueFromJsonRowData<Int32>(jsonRowData, "rate_factor_d2s", 0);
		}
	}
	/// <summary>
	/// Per-rank, per-currency transfer limits stored as read, so a row with xfer_min 500 and
	/// xfer_max 100 loads without complaint.
	/// </summary>
	[Serializable]
	public  class AccVipXferRuleDesignData : Game.Core.Form.Row.DesignData 
	{
		public int rank;
		public int curr_type;
		public int xfer_min;
		public int xfer_max;
		public int xfer_rest;

		public AccVipXferRuleDesignData()
		{

		}

		/// <summary>
		/// 获取行数据内容
		/// </summary>
		protected override void DetailParseDesignData(Dictionary<string, string> jsonRowData, string fileName)
		{
			this.id = GetValueFromJsonRowData<Int32>(jsonRowData, "id", 0);
			this.rank = GetValueFromJsonRowData<Int32>(jsonRowData, "rank", 0);
			this.curr_type = GetValueFromJsonRowData<Int32>(jsonRowData, "curr_type", 0);
			this.xfer_min = GetValueFromJsonRowData<Int32>(jsonRowData, "xfer_min", 0);
			this.xfer_max = GetValueFromJsonRowData<Int32>(jsonRowData, "xfer_max", 0);
			this.xfer_rest = GetValueFromJsonRowData<Int32>(jsonRowData, "xfer_rest", 0);
		}
	}
	/// <summary>
	/// Ad entry with a picture name, an integer link, a rank and a display window split across ten
	/// date and time columns.
	/// </summary>
	[Serializable]
	public  class AdListDesignData : Game.Core.Form.Row.DesignData 
	{
		public string picture;
		public int link;
		public int rank;
		/// <summary>
		/// Start and end are five separate ints each rather than a DateTime; nothing here builds or
		/// validates a date, so month 13 or day 0 loads as is and any conversion has to cope with
		/// such values.
		/// </summary>
		public int start_year;
		public int start_month;
		public int start_day;
		public int start_hour;
		/// <summary>
		/// The minute keys here are start_min and end_min, unlike ClientNoticeDesignData and
		/// EventDesignData, which use start_minute and end_minute; parse code copied between these
		/// classes must keep each table's own key.
		/// </summary>
		public int start_min;
		public int end_year;
		public int end_month;
		public int end_day;
		public int end_hour;
		public int end_min;

		public AdListDesignData()
		{

		}

		/// <summary>
		/// 获取行数据内容
		/// </summary>
		protected override void DetailParseDesignData(Dictionary<string, string> jsonRowData, string fileName)
		{
			this.id = GetValueFromJsonRowData<Int32>(jsonRowData, "id", 0);
			// picture is read with the String type argument and string.Empty as its third
			// argument, whereas every int column in this method passes 0.
			this.picture = GetValueFromJsonRowData<String>(jsonRowData, "picture", string.Empty);
			this.link = GetValueFromJsonRowData<Int32>(jsonRowData, "link", 0);
			this.rank = GetValueFromJsonRowData<Int32>(jsonRowData, "rank", 0);
			this.start_year = GetValueFromJsonRowData<Int32>(jsonRowData, "start_year", 0);
			this.start_month = GetValueFromJsonRowData<Int32>(jsonRowData, "start_month", 0);
			this.start_day = GetValueFromJsonRowData<Int32>(jsonRowData, "start_day", 0);
			this.start_hour = GetValueFromJsonRowData<Int32>(jsonRowData, "start_hour", 0);
			this.start_min = GetValueFromJsonRowData<Int32>(jsonRowData, "start_min", 0);
			this.end_year = GetValueFromJsonRowData<Int32>(jsonRowData, "end_year", 0);
			this.end_month = GetValueFromJsonRowData<Int32>(jsonRowData, "end_month", 0);
			this.end_day = GetValueFromJsonRowData<Int32>(jsonRowData, "end_day", 0);
			this.end_hour = GetValueFromJsonRowData<Int32>(jsonRowData, "end_hour", 0);
			this.end_min = GetValueFromJsonRowData<Int32>(jsonRowData, "end_min", 0);
		}
	}
	/// <summary>
	/// Every column but the inherited id is a string: seven numbered photo entries, two groups of
	/// seven expression entries told apart by the _r and _f suffixes, and the entire, head, info
	/// and require texts.
	/// </summary>
	[Serializable]
	public  class CharPositionDesignData : Game.Core.Form.Row.DesignData 
	{
		/// <summary>
		/// photo_0 through photo_6 are seven separate fields, not an array, so code walking them by
		/// index has to map each number to its field by hand.
		/// </summary>
		public string photo_0;
		public string photo_1;
		public string photo_2;
		public string photo_3;
		public string photo_4;
		public string photo_5;
		public string photo_6;
		/// <summary>
		/// The _r and _f groups use the same seven stems in the same order; adding a field to one
		/// group adds nothing to the other.
		/// </summary>
		public string smile_r;
		public string happy_r;
		public string laugh_r;
		public string sad_r;
		public string normal_r;
		/// <summary>
		/// helf_r and helf_f use this spelling in both the field names and the key strings, so the
		/// column names must carry it too.
		/// </summary>
		public string helf_r;
		public string close_r;
		public string smile_f;
		public string happy_f;
		public string laugh_f;
		public string sad_f;
		public string normal_f;
		public string helf_f;
		public string close_f;
		public string entire;
		public string head;
		public string info;
		/// <summary>
		/// require is read as a string; any parsing of its content happens in code that uses the
		/// field.
		/// </summary>
		public string require;

		public CharPositionDesignData()
		{

		}

		/// <summary>
		/// 获取行数据内容
		/// </summary>
		protected override void DetailParseDesignData(Dictionary<string, string> jsonRowData, string fileName)
		{
			// Twenty-five string assignments follow the id; each uses string.Empty as its third
			// argument, unlike the 0 passed for id.
			this.id = GetValueFromJsonRowData<Int32>(jsonRowData, "id", 0);
			this.photo_0 = GetValueFromJsonRowData<String>(jsonRowData, "photo_0", string.Empty);
			this.photo_1 = GetValueFromJsonRowData<String>(jsonRowData, "photo_1", string.Empty);
			this.photo_2 = GetValueFromJsonRowData<String>(jsonRowData, "photo_2", string.Empty);
			this.photo_3 = GetValueFromJsonRowData<String>(jsonRowData, "photo_3", string.Empty);
			this.photo_4 = GetValueFromJsonRowData<String>(jsonRowData, "photo_4", string.Empty);
			this.photo_5 = GetValueFromJsonRowData<String>(jsonRowData, "photo_5", string.Empty);
			this.photo_6 = GetValueFromJsonRowData<String>(jsonRowData, "photo_6", string.Empty);
			this.smile_r = GetValueFromJsonRowData<String>(jsonRowData, "smile_r", string.Empty);
			this.happy_r = GetValueFromJsonRowData<String>(jsonRowData, "happy_r", string.Empty);
			this.laugh_r = GetValueFromJsonRowData<String>(jsonRowData, "laugh_r", string.Empty);
			this.sad_r = GetValueFromJsonRowData<String>(jsonRowData, "sad_r", string.Empty);
			this.normal_r = GetValueFromJsonRowData<String>(jsonRowData, "normal_r", string.Empty);
			this.helf_r = GetValueFromJsonRowData<String>(jsonRowData, "helf_r", string.Empty);
			this.close_r = GetValueFromJsonRowData<String>(jsonRowData, "close_r", string.Empty);
			this.smile_f = GetValueFromJsonRowData<String>(jsonRowData, "smile_f", string.Empty);
			this.happy_f = GetValueFromJsonRowData<String>(jsonRowData, "happy_f", string.Empty);
			this.laugh_f = GetValueFromJsonRowData<String>(jsonRowData, "laugh_f", string.Empty);
			this.sad_f = GetValueFromJsonRowData<String>(jsonRowData, "sad_f", string.Empty);
			this.normal_f = GetValueFromJsonRowData<String>(jsonRowData, "normal_f", string.Empty);
			this.helf_f = GetValueFromJsonRowData<String>(jsonRowData, "helf_f", string.Empty);
			this.close_f = GetValueFromJsonRowData<String>(jsonRowData, "close_f", string.Empty);
			this.entire = GetValueFromJsonRowData<String>(jsonRowData, "entire", string.Empty);
			this.head = GetValueFromJsonRowData<String>(jsonRowData, "head", string.Empty);
			this.info = GetValueFromJsonRowData<String>(jsonRowData, "info", string.Empty);
			this.require = GetValueFromJsonRowData<String>(jsonRowData, "require", string.Empty);
		}
	}
	/// <summary>
	/// The two text columns use the mixed-case keys CharName and NotGetCharMsg rather than the
	/// lower-case underscore keys used elsewhere, and the keys are passed exactly as written.
	/// </summary>
	[Serializable]
	public  class CharStringDesignData : Game.Core.Form.Row.DesignData 
	{
		public string CharName;
		public string NotGetCharMsg;

		public CharStringDesignData()
		{

		}

		/// <summary>
		/// 获取行数据内容
		/// </summary>
		protected override void DetailParseDesignData(Dictionary<string, string> jsonRowData, string fileName)
		{
			this.id = GetValueFromJsonRowData<Int32>(jsonRowData, "id", 0);
			this.CharName = GetValueFromJsonRowData<String>(jsonRowData, "CharName", string.Empty);
			this.NotGetCharMsg = GetValueFromJsonRowData<String>(jsonRowData, "NotGetCharMsg", string.Empty);
		}
	}
	/// <summary>
	/// One chat filter entry per row: the inherited id and a single msg string.
	/// </summary>
	[Serializable]
	public  class ChatFilterDesignData : Game.Core.Form.Row.DesignData 
	{
		public string msg;

		public ChatFilterDesignData()
		{

		}

		/// <summary>
		/// 获取行数据内容
		/// </summary>
		protected override void DetailParseDesignData(Dictionary<string, string> jsonRowData, string fileName)
		{
			this.id = GetValueFromJsonRowData<Int32>(jsonRowData, "id", 0);
			// msg is the only content of the row; an empty msg is not dropped here and loads like
			// any other entry.
			this.msg = GetValueFromJsonRowData<String>(jsonRowData, "msg", string.Empty);
		}
	}
	/// <summary>
	/// Notice row with a start moment but no end columns, plus type, param and three texts.
	/// </summary>
	[Serializable]
	public  class ClientNoticeDesignData : Game.Core.Form.Row.DesignData 
	{
		public int type;
		public int start_year;
		public int start_month;
		public int start_day;
		public int start_hour;
		/// <summary>
		/// The minute key in this table is start_minute, while AdListDesignData and
		/// DepositBannerDesignData read start_min.
		/// </summary>
		public int start_minute;
		/// <summary>
		/// param is an int read beside type; nothing in this class interprets either value.
		/// </summary>
		public int param;
		public string title;
		public string msg;
		public string ticker;

		public ClientNoticeDesignData()
		{

		}

		/// <summary>
		/// 获取行数据内容
		/// </summary>
		protected override void DetailParseDesignData(Dictionary<string, string> jsonRowData, string fileName)
		{
			this.id = GetValueFromJsonRowData<Int32>(jsonRowData, "id", 0);
			this.type = GetValueFromJsonRowData<Int32>(jsonRowData, "type", 0);
			this.start_year = GetValueFromJsonRowData<Int32>(jsonRowData, "start_year", 0);
			this.start_month = GetValueFromJsonRowData<Int32>(jsonRowData, "start_month", 0);
			this.start_day = GetValueFromJsonRowData<Int32>(jsonRowData, "start_day", 0);
			this.start_hour = GetValueFromJsonRowData<Int32>(jsonRowData, "start_hour", 0);
			this.start_minute = GetValueFromJsonRowData<Int32>(jsonRowData, "start_minute", 0);
			this.param = GetValueFromJsonRowData<Int32>(jsonRowData, "param", 0);
			// title, msg and ticker are three independent string fields, each taken from its own
			// key after the numeric columns.
			this.title = GetValueFromJsonRowData<String>(jsonRowData, "title", string.Empty);
			this.msg = GetValueFromJsonRowData<String>(jsonRowData, "msg", string.Empty);
			this.ticker = GetValueFromJsonRowData<String>(jsonRowData, "ticker", string.Empty);
		}
	}
	/// <summary>
	/// Declares no columns of its own; its override reads only the inherited id.
	/// </summary>
	[Serializable]
	public  class CronDesignData : Game.Core.Form.Row.DesignData 
	{

		public CronDesignData()
		{

		}

		/// <summary>
		/// 获取行数据内容
		/// </summary>
		protected override void DetailParseDesignData(Dictionary<string, string> jsonRowData, string fileName)
		{
			this.id = GetValueFromJsonRowData<Int32>(jsonRowData, "id", 0);
		}
	}
	/// <summary>
	/// Mission row that combines a group, a reward item and amount, a weight and a rarity, display
	/// texts, and a condition made of type, require_value and compare1.
	/// </summary>
	[Serializable]
	public  class DailyMissionDesignData : Game.Core.Form.Row.DesignData 
	{
		public int group_id;
		public int item_id;
		public int item_amount;
		/// <summary>
		/// weight is the raw integer with no normalisation across rows sharing a group_id, so
		/// weights 1 and 3 stay 1 and 3 rather than becoming a 25 and 75 split.
		/// </summary>
		public int weight;
		public int rarity;
		public string name;
		public string description;
		public int type;
		public int require_value;
		/// <summary>
		/// The three condition columns sit side by side with no check between them here.
		/// </summary>
		public int compare1;

		public DailyMissionDesignData()
		{

		}

		/// <summary>
		/// 获取行数据内容
		/// </summary>
		protected override void DetailParseDesignData(Dictionary<string, string> jsonRowData, string fileName)
		{
			this.id = GetValueFromJsonRowData<Int32>(jsonRowData, "id", 0);
			this.group_id = GetValueFromJsonRowData<Int32>(jsonRowData, "group_id", 0);
			this.item_id = GetValueFromJsonRowData<Int32>(jsonRowData, "item_id", 0);
			this.item_amount = GetValueFromJsonRowData<Int32>(jsonRowData, "item_amount", 0);
			this.weight = GetValueFromJsonRowData<Int32>(jsonRowData, "weight", 0);
			this.rarity = GetValueFromJsonRowData<Int32>(jsonRowData, "rarity", 0);
			this.name = GetValueFromJsonRowData<String>(jsonRowData, "name", string.Empty);
			this.description = GetValueFromJsonRowData<String>(jsonRowData, "description", string.Empty);
			this.type = GetValueFromJsonRowData<Int32>(jsonRowData, "type", 0);
			this.require_value = GetValueFromJsonRowData<Int32>(jsonRowData, "require_value", 0);
			this.compare1 = GetValueFromJsonRowData<Int32>(jsonRowData, "compare1", 0);
		}
	}
	/// <summary>
	/// Reward row tagged with year and month but declaring no day column, so rows in the same month
	/// differ here only by id and the other fields.
	/// </summary>
	[Serializable]
	public  class DailyRewardDesignData : Game.Core.Form.Row.DesignData 
	{
		public int year;
		public int month;
		public int box_id;
		public int item_id;
		public int item_amount;
		/// <summary>
		/// vip_bonus and awards_enable are ints stored as read; any flag or multiplier meaning is
		/// applied by the readers of these fields.
		/// </summary>
		public int vip_bonus;
		public int awards_enable;

		public DailyRewardDesignData()
		{

		}

		/// <summary>
		/// 获取行数据内容
		/// </summary>
		protected override void DetailParseDesignData(Dictionary<string, string> jsonRowData, string fileName)
		{
			this.id = GetValueFromJsonRowData<Int32>(jsonRowData, "id", 0);
			this.year = GetValueFromJsonRowData<Int32>(jsonRowData, "year", 0);
			this.month = GetValueFromJsonRowData<Int32>(jsonRowData, "month", 0);
			this.box_id = GetValueFromJsonRowData<Int32>(jsonRowData, "box_id", 0);
			this.item_id = GetValueFromJsonRowData<Int32>(jsonRowData, "item_id", 0);
			this.item_amount = GetValueFromJsonRowData<Int32>(jsonRowData, "item_amount", 0);
			this.vip_bonus = GetValueFromJsonRowData<Int32>(jsonRowData, "vip_bonus", 0);
			this.awards_enable = GetValueFromJsonRowData<Int32>(jsonRowData, "awards_enable", 0);
		}
	}
	/// <summary>
	/// Name and value pair in which value is a string even when it holds digits, so a value of 10
	/// stays the text "10" and callers convert it themselves.
	/// </summary>
	[Serializable]
	public  class DefineValueDesignData : Game.Core.Form.Row.DesignData 
	{
		public string value;
		public string name;

		public DefineValueDesignData()
		{

		}

		/// <summary>
		/// 获取行数据内容
		/// </summary>
		protected override void DetailParseDesignData(Dictionary<string, string> jsonRowData, string fileName)
		{
			this.id = GetValueFromJsonRowData<Int32>(jsonRowData, "id", 0);
			this.value = GetValueFromJsonRowData<String>(jsonRowData, "value", string.Empty);
			this.name = GetValueFromJsonRowData<String>(jsonRowData, "name", string.Empty);
		}
	}
	/// <summary>
	/// Banner row with a picture and a start and end moment split into ten ints, like
	/// AdListDesignData but without its link and rank columns.
	/// </summary>
	[Serializable]
	public  class DepositBannerDesignData : Game.Core.Form.Row.DesignData 
	{
		public string picture;
		public int start_year;
		public int start_month;
		public int start_day;
		public int start_hour;
		/// <summary>
		/// This table also uses the start_min and end_min keys, not the _minute form.
		/// </summary>
		public int start_min;
		public int end_year;
		public int end_month;
		public int end_day;
		public int end_hour;
		public int end_min;

		public DepositBannerDesignData()
		{

		}

		/// <summary>
		/// 获取行数据内容
		/// </summary>
		protected override void DetailParseDesignData(Dictionary<string, string> jsonRowData, string fileName)
		{
			this.id = GetValueFromJsonRowData<Int32>(jsonRowData, "id", 0);
			this.picture = GetValueFromJsonRowData<String>(jsonRowData, "picture", string.Empty);
			this.start_year = GetValueFromJsonRowData<Int32>(jsonRowData, "start_year", 0);
			this.start_month = GetValueFromJsonRowData<Int32>(jsonRowData, "start_month", 0);
			this.start_day = GetValueFromJsonRowData<Int32>(jsonRowData, "start_day", 0);
			this.start_hour = GetValueFromJsonRowData<Int32>(jsonRowData, "start_hour", 0);
			this.start_min = GetValueFromJsonRowData<Int32>(jsonRowData, "start_min", 0);
			this.end_year = GetValueFromJsonRowData<Int32>(jsonRowData, "end_year", 0);
			this.end_month = GetValueFromJsonRowData<Int32>(jsonRowData, "end_month", 0);
			this.end_day = GetValueFromJsonRowData<Int32>(jsonRowData, "end_day", 0);
			this.end_hour = GetValueFromJsonRowData<Int32>(jsonRowData, "end_hour", 0);
			this.end_min = GetValueFromJsonRowData<Int32>(jsonRowData, "end_min", 0);
		}
	}
	/// <summary>
	/// event_id is its own int column beside the inherited id, and the five stage texts are fixed
	/// fields, so a sixth stage needs a new field and a new parse line.
	/// </summary>
	[Serializable]
	public  class DepositEventDesignData : Game.Core.Form.Row.DesignData 
	{
		public int event_id;
		/// <summary>
		/// progressText uses a mixed-case key, unlike the lower-case underscore stage keys that
		/// follow.
		/// </summary>
		public string progressText;
		public string stage1_text;
		public string stage2_text;
		public string stage3_text;
		public string stage4_text;
		public string stage5_text;

		public DepositEventDesignData()
		{

		}

		/// <summary>
		/// 获取行数据内容
		/// </summary>
		protected override void DetailParseDesignData(Dictionary<string, string> jsonRowData, string fileName)
		{
			this.id = GetValueFromJsonRowData<Int32>(jsonRowData, "id", 0);
			this.event_id = GetValueFromJsonRowData<Int32>(jsonRowData, "event_id", 0);
			this.progressText = GetValueFromJsonRowData<String>(jsonRowData, "progressText", string.Empty);
			this.stage1_text = GetValueFromJsonRowData<String>(jsonRowData, "stage1_text", string.Empty);
			this.stage2_text = GetValueFromJsonRowData<String>(jsonRowData, "stage2_text", string.Empty);
			this.stage3_text = GetValueFromJsonRowData<String>(jsonRowData, "stage3_text", string.Empty);
			this.stage4_text = GetValueFromJsonRowData<String>(jsonRowData, "stage4_text", string.Empty);
			this.stage5_text = GetValueFromJsonRowData<String>(jsonRowData, "stage5_text", string.Empty);
		}
	}
	/// <summary>
	/// Accumulation event row holding display asset names, six type columns, three fixed item and
	/// amount pairs, and progress and help texts.
	/// </summary>
	[Serializable]
	public  class EventAccumulateDesignData : Game.Core.Form.Row.DesignData 
	{
		public string bgName;
		public string iconName;
		public string atlasName;
		public string spriteName;
		/// <summary>
		/// type1, type2, type5 and type6 are ints while type3 and type4 are strings; the generic
		/// argument on each parse line sets the type, so swapping Int32 for String there changes
		/// what the field can hold.
		/// </summary>
		public int type1;
		public int type2;
		public string type3;
		public string type4;
		public int type5;
		public int type6;
		/// <summary>
		/// item1 with item_num1 through item3 with item_num3 are fixed pairs in separate fields,
		/// not a list, and each pair is read as two independent columns.
		/// </summary>
		public int item1;
		public int item_num1;
		public int item2;
		public int item_num2;
		public int item3;
		public int item_num3;
		public string progressText;
		public string helpText;

		public EventAccumulateDesignData()
		{

		}

		/// <summary>
		/// 获取行数据内容
		/// </summary>
		protected override void DetailParseDesignData(Dictionary<string, string> jsonRowData, string fileName)
		{
			this.id = GetValueFromJsonRowData<Int32>(jsonRowData, "id", 0);
			this.bgName = GetValueFromJsonRowData<String>(jsonRowData, "bgName", string.Empty);
			this.iconName = GetValueFromJsonRowData<String>(jsonRowData, "iconName", string.Empty);
			this.atlasName = GetValueFromJsonRowData<String>(jsonRowData, "atlasName", string.Empty);
			this.spriteName = GetValueFromJsonRowData<String>(jsonRowData, "spriteName", string.Empty);
			this.type1 = GetValueFromJsonRowData<Int32>(jsonRowData, "type1", 0);
			this.type2 = GetValueFromJsonRowData<Int32>(jsonRowData, "type2", 0);
			this.type3 = GetValueFromJsonRowData<String>(jsonRowData, "type3", string.Empty);
			this.type4 = GetValueFromJsonRowData<String>(jsonRowData, "type4", string.Empty);
			this.type5 = GetValueFromJsonRowData<Int32>(jsonRowData, "type5", 0);
			this.type6 = GetValueFromJsonRowData<Int32>(jsonRowData, "type6", 0);
			this.item1 = GetValueFromJsonRowData<Int32>(jsonRowData, "item1", 0);
			this.item_num1 = GetValueFromJsonRowData<Int32>(jsonRowData, "item_num1", 0);
			this.item2 = GetValueFromJsonRowData<Int32>(jsonRowData, "item2", 0);
			this.item_num2 = GetValueFromJsonRowData<Int32>(jsonRowData, "item_num2", 0);
			this.item3 = GetValueFromJsonRowData<Int32>(jsonRowData, "item3", 0);
			this.item_num3 = GetValueFromJsonRowData<Int32>(jsonRowData, "item_num3", 0);
			this.progressText = GetValueFromJsonRowData<String>(jsonRowData, "progressText", string.Empty);
			this.helpText = GetValueFromJsonRowData<String>(jsonRowData, "helpText", string.Empty);
		}
	}
	/// <summary>
	/// Event ad row with atlas and sprite names, an int link and a string linkPar.
	/// </summary>
	[Serializable]
	public  class EventAdDesignData : Game.Core.Form.Row.DesignData 
	{
		public string atlasName;
		public string spriteName;
		public int link;
		public string linkPar;

		public EventAdDesignData()
		{

		}

		/// <summary>
		/// 获取行数据内容
		/// </summary>
		protected override void DetailParseDesignData(Dictionary<string, string> jsonRowData, string fileName)
		{
			this.id = GetValueFromJsonRowData<Int32>(jsonRowData, "id", 0);
			this.atlasName = GetValueFromJsonRowData<String>(jsonRowData, "atlasName", string.Empty);
			this.spriteName = GetValueFromJsonRowData<String>(jsonRowData, "spriteName", string.Empty);
			// link is read as Int32 while linkPar is read as String, so the two columns need
			// matching content in the table.
			this.link = GetValueFromJsonRowData<Int32>(jsonRowData, "link", 0);
			this.linkPar = GetValueFromJsonRowData<String>(jsonRowData, "linkPar", string.Empty);
		}
	}
	/// <summary>
	/// Event row with rank, title icon and text, type and sub_type, two related ids, an int
	/// disappear column and a start and end moment split into ten ints.
	/// </summary>
	[Serializable]
	public  class EventDesignData : Game.Core.Form.Row.DesignData 
	{
		public int rank;
		public string titleIcon;
		public string titleText;
		public int type;
		public int sub_type;
		/// <summary>
		/// front_id and back_id are two int columns read separately; nothing here checks that they
		/// name existing rows.
		/// </summary>
		public int front_id;
		public int back_id;
		/// <summary>
		/// disappear is an int, not a bool, and is stored as read.
		/// </summary>
		public int disappear;
		public int start_year;
		public int start_month;
		public int start_day;
		public int start_hour;
		/// <summary>
		/// The minute keys in this table are start_minute and end_minute, matching
		/// ClientNoticeDesignData rather than AdListDesignData.
		/// </summary>
		public int start_minute;
		public int end_year;
		public int end_month;
		public int end_day;
		public int end_hour;
		public int end_minute;

		public EventDesignData()
		{

		}

		/// <summary>
		/// 获取行数据内容
		/// </summary>
		protected override void DetailParseDesignData(Dictionary<string, string> jsonRowData, string fileName)
		{
			// Eighteen assignments follow the same pattern, with string.Empty passed only for the
			// two title strings and 0 for every int column.
			this.id = GetValueFromJsonRowData<Int32>(jsonRowData, "id", 0);
			this.rank = GetValueFromJsonRowData<Int32>(jsonRowData, "rank", 0);
			this.titleIcon = GetValueFromJsonRowData<String>(jsonRowData, "titleIcon", string.Empty);
			this.titleText = GetValueFromJsonRowData<String>(jsonRowData, "titleText", string.Empty);
			this.type = GetValueFromJsonRowData<Int32>(jsonRowData, "type", 0);
			this.sub_type = GetValueFromJsonRowData<Int32>(jsonRowData, "sub_type", 0);
			this.front_id = GetValueFromJsonRowData<Int32>(jsonRowData, "front_id", 0);
			this.back_id = GetValueFromJsonRowData<Int32>(jsonRowData, "back_id", 0);
			this.disappear = GetValueFromJsonRowData<Int32>(jsonRowData, "disappear", 0);
			this.start_year = GetValueFromJsonRowData<Int32>(jsonRowData, "start_year", 0);
			this.start_month = GetValueFromJsonRowData<Int32>(jsonRowData, "start_month", 0);
			this.start_day = GetValueFromJsonRowData<Int32>(jsonRowData, "start_day", 0);
			this.start_hour = GetValueFromJsonRowData<Int32>(jsonRowData, "start_hour", 0);
			this.start_minute = GetValueFromJsonRowData<Int32>(jsonRowData, "start_minute", 0);
			this.end_year = GetValueFromJsonRowData<Int32>(jsonRowData, "end_year", 0);
			this.end_month = GetValueFromJsonRowData<Int32>(jsonRowData, "end_month", 0);
			this.end_day = GetValueFromJsonRowData<Int32>(jsonRowData, "end_day", 0);
			this.end_hour = GetValueFromJsonRowData<Int32>(jsonRowData, "end_hour", 0);
			this.end_minute = GetValueFromJsonRowData<Int32>(jsonRowData, "end_minute", 0);
		}
	}
}
