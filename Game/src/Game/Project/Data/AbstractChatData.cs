/*
 * Base for chat-style payloads (chat lines, marquees, certificates) decoded from a dictionary
 * keyed by numeric-string pattern codes. Subclasses call Init, which fills the sender, channel,
 * privacy, timestamp, ids, credit and message parts. SetMessage then turns the message type and
 * content into display text. Missing top-level keys leave zero, false or empty-string defaults
 * instead of failing, but the message object has required keys.
 */
using System.Collections.Generic;
using Game.Core.Common;
using Game.Form.Table;
using Newtonsoft.Json.Linq;
using TitanUtil;
namespace Game.Project.Data{
public abstract class AbstractChatData {
	public const string PATTERN_CHAT_TYPE = "1";
	public const string PATTERN_NAME = "3";
	public const string PATTERN_IS_PRIVATE_TO = "4";
	public const string PATTERN_MSG = "10";
	public const string PATTERN_MSG_TYPE = "11";
	public const string PATTERN_MSG_CONTENT = "12";
	public const string PATTERN_MSG_ARGS = "13";
	public const string PATTERN_SUB_TYPE = "21";	
	public const string PATTERN_ELSE_ARGS = "22";
	public const string PATTERN_TIMESTAMP = "23";
	public const string PATTERN_CREDIT = "24";
	public const string PATTERN_PLAYER_UID = "25";
	public const string PATTERN_TITLE_ID = "26";
	public const string PATTERN_ROOM_ID = "27";
	public const string PATTERN_PLATFORM_ID = "28";
	protected string _msgType;
	protected string _msgContent;
	protected bool _isPrivate;
	protected object[] _msgArgs;
	protected int _subType;
	protected Credit _credit;
	protected string _playerUid;
	public int StringId { get; protected set; }
	public string Message { get; set; }
	public int Type { get; set; }
	public string From { get; set; }
	public bool IsPrivate { get { return _isPrivate; } }
	public int TimeStamp { get; set; }
	/// <summary>
	/// Created on first read when the payload carried no credit, so callers never get null; a
	/// default Credit has type 0 and a total of 0.
	/// </summary>
	public Credit Credit {
		get {
			if (_credit == null) {
				_credit = new Credit ();
			}
			return _credit;
		}
	}

	public string PlayerUid { get { return _playerUid; } }

	public int TitleId { get; set; }

	public int PlatformId { get; set; }

	public string RoomId { get; set; }
	public int SubType { get { return _subType; } }

	/// <summary>
	/// Every (int), (string) and (bool) cast uses Newtonsoft's explicit JToken conversion, so a key
	/// that is present but holds an unconvertible value throws instead of defaulting.
	/// </summary>
	protected void Init (Dictionary<string, JToken> dict) {
		//频道类型
		Type = dict.ContainsKey (PATTERN_CHAT_TYPE) ? (int)dict [PATTERN_CHAT_TYPE] : 0;
		//名字
		From = dict.ContainsKey (PATTERN_NAME) ? (string)dict [PATTERN_NAME] : string.Empty;
		//是否是私信
		_isPrivate = dict.ContainsKey (PATTERN_IS_PRIVATE_TO) && (bool)dict [PATTERN_IS_PRIVATE_TO];
		//字串子类
		_subType = dict.ContainsKey (PATTERN_SUB_TYPE) ? (int)dict [PATTERN_SUB_TYPE] : 0;
		//时间戳
		TimeStamp = dict.ContainsKey (PATTERN_TIMESTAMP) ? (int)dict [PATTERN_TIMESTAMP] : 0;
		//uid
		_playerUid = dict.ContainsKey (PATTERN_PLAYER_UID) ? (string)dict [PATTERN_PLAYER_UID] : string.Empty;
		//头衔id
		TitleId = dict.ContainsKey (PATTERN_TITLE_ID) ? (int)dict [PATTERN_TITLE_ID] : 0;
		//平台id
		PlatformId = dict.ContainsKey (PATTERN_PLATFORM_ID) ? (int)dict [PATTERN_PLATFORM_ID] : 0;
		//房间
		RoomId = dict.ContainsKey (PATTERN_ROOM_ID) ? (string)dict [PATTERN_ROOM_ID] : string.Empty;
		//额度
		if (dict.ContainsKey (PATTERN_CREDIT)) {
			// The credit value is re-parsed from its text, so it may arrive as a nested object or
			// as a JSON string. Its type, payer and payee keys must all be present.
			var jcredit = JObject.Parse (dict [PATTERN_CREDIT].ToString ());
			var jtype = (int)jcredit ["type"];
			var jpayer = (int)jcredit ["payer"];
			var jpayee = (int)jcredit ["payee"];
			_credit = new Credit ();
			_credit.Update (jtype, jpayer, jpayee);
		}
		//讯息
		if (dict.ContainsKey (PATTERN_MSG)) {
			ParseChatArgType (dict [PATTERN_MSG]);
		}

		// Runs even without a message key. In that case _msgType is null, no case matches and
		// Message keeps its previous value.
		SetMessage ();
	}

	/// <summary>
	/// PATTERN_MSG_TYPE and PATTERN_MSG_CONTENT are required, because a missing one yields a null
	/// token and the ToString call throws. Arguments are optional and are stored as strings, so
	/// numeric arguments reach string.Format as text.
	/// </summary>
	protected void ParseChatArgType (object token) {
		var jobj = JObject.Parse (token.ToString ());
		_msgType = jobj [PATTERN_MSG_TYPE].ToString ();
		_msgContent = jobj [PATTERN_MSG_CONTENT].ToString ();
		if (jobj [PATTERN_MSG_ARGS] != null) {
			var jarry = JArray.Parse (jobj [PATTERN_MSG_ARGS].ToString ());
			_msgArgs = new object[jarry.Count];
			for (int i = 0; i < jarry.Count; i++) {
				_msgArgs [i] = jarry [i].ToString ();
			}
		}
	}

	/// <summary>
	/// Type "1" treats the content as a row id in StringZhDesignTable and fills that row's template
	/// with the arguments. For example, content "12" with args ["a","b"] sets StringId to 12 and
	/// puts a into {0} and b into {1}. Type "2" uses the content as literal text. Non-numeric
	/// content under type "1" makes Convert.ToInt32 throw.
	/// </summary>
	protected void SetMessage () {
		switch (_msgType) {
			case "1":
				StringId = System.Convert.ToInt32 (_msgContent);
				var msg = SingletonBase<Core.Form.DesignTableManager>.Instance.GetDesignTable<StringZhDesignTable> ().GetDesignData (StringId).msg;
				Message = (_msgArgs != null && _msgArgs.Length > 0) ? string.Format (msg, _msgArgs) : msg;
				break;
			case "2":
				Message = _msgContent;
				break;
		}
	}
}
}
