/*
 * Builds a certificate announcement from a chat payload and turns the reward code in its second
 * message argument into display text. The constructor order matters. Init parses the payload and
 * forms a first message, SetChangeUI reads the raw code, PostPrcess_msgArgs replaces that code
 * with localized text, and SetMessage rebuilds Message from the rewritten arguments. Each step
 * indexes _msgArgs[1], so the payload must carry at least two arguments.
 */
using System.Collections.Generic;
using Game.Common;
using Game.Utility;
using Newtonsoft.Json.Linq;
using TitanUtil;

namespace Game.Project.Data{
public class CertificateData : AbstractChatData {
	public static class CertificateSubType {
		public const int Normal = 0;
		public const int Mj = 1;
		public const int Slot_1 = 2;
		public const int Slot_2 = 3;
		public const int Derby = 4;
	}
	public static class SlotRewardType {
		public const string JP1 = "1";
		public const string JP2 = "2";
		public const string Bonus = "3";
	}
	public static class DerbyRewardType {
		public const string Jp = "1";
		public const string Star = "2";
		public const string GodHorse = "3";
		public const string DoubleOdds = "4";
		public const string MegaReward = "5";
		public const string SuperReward = "6";
		public const string BigReward = "7";
	}
	public CertificateData(Dictionary<string, JToken> dict) {
		Init(dict);
		SetChangeUI();
		PostPrcess_msgArgs();
		SetMessage();
	}

	/// <summary>
	/// When Lua is enabled, the script result is taken first, but Slot_1, Slot_2 and Derby always
	/// overwrite it locally. Any other subtype keeps the script result, or an empty string when Lua
	/// is off.
	/// </summary>
	private void PostPrcess_msgArgs() {
		string content = string.Empty;
		if(ZENROTOR.RunLua){
			object[] aryRet = HLUA.CallMethod("ZENROTOR/player/certificate/PlayerCertificate.lua", "PlayerCertificate", "post_process_msg_args",new object[]{ _subType, _msgArgs[1].ToString()});
			content = GlobalFunc.AryObjtoT<string>(aryRet, 0);
		}
		switch(_subType){
			case CertificateSubType.Slot_1:
				content = GetSlot1Content(_msgArgs[1].ToString());
			break;
			case CertificateSubType.Slot_2:
				content = GetSlot2Content(_msgArgs[1].ToString());
			break;
			case CertificateSubType.Derby:
				content = GetDerbyContent(_msgArgs[1].ToString());
			break;
		}
		_msgArgs[1] = content;
	}
	/// <summary>
	/// Gets the change UI.
	/// </summary>
	/// <value>The change UI.</value>
	public bool ChangeUI { get; set; }
	/// <summary>
	/// The script may switch ChangeUI on, and the local rules can only add to it: Slot_1 or Slot_2
	/// with code JP1 or JP2, or Derby with code Jp, sets it true.
	/// </summary>
	private void SetChangeUI() {
		string content = _msgArgs[1].ToString();
		var isChangeUI = false;
		if(ZENROTOR.RunLua){
			object[] aryRet = HLUA.CallMethod("ZENROTOR/player/certificate/PlayerCertificate.lua", "PlayerCertificate", "change_ui",new object[]{ _subType, content});
			isChangeUI = GlobalFunc.AryObjtoT<bool>(aryRet, 0);
		}
		if(_subType == CertificateSubType.Slot_1 || _subType == CertificateSubType.Slot_2){
			isChangeUI |= content == SlotRewardType.JP1 || content == SlotRewardType.JP2;
		}else if(_subType == CertificateSubType.Derby){
			isChangeUI |= content == DerbyRewardType.Jp;	
		}
		ChangeUI = isChangeUI;
	}
	/// <summary>
	/// Unmatched codes are placed into the template of string 3083, so code "7" fills its {0} with
	/// 7.
	/// </summary>
	private static string GetSlot1Content(string str) {
		if(str == SlotRewardType.JP1) {
			return DefString.GetString(3080);
		} else if(str == SlotRewardType.JP2) {
			return DefString.GetString(3081);
		} else if(str == SlotRewardType.Bonus) {
			return DefString.GetString(3082);
		}else{
			return string.Format(DefString.GetString(3083), str);
		}
	}
	private static string GetSlot2Content(string str) {
		if(str == SlotRewardType.JP1) {
			return DefString.GetString(1506);
		} else if(str == SlotRewardType.JP2) {
			return DefString.GetString(1507);
		}else{
			return string.Format(DefString.GetString(3083), str);
		}
	}
	private static string GetDerbyContent(string str) {
		switch(str){
			case DerbyRewardType.Jp:
				return DefString.GetString(3622);
			case DerbyRewardType.Star:
				return DefString.GetString(3651);
			case DerbyRewardType.GodHorse:
				return DefString.GetString(3623);
			case DerbyRewardType.DoubleOdds:
				return DefString.GetString(3624);
			case DerbyRewardType.MegaReward:
				return DefString.GetString(3625);
			case DerbyRewardType.SuperReward:
				return DefString.GetString(3626);
			case DerbyRewardType.BigReward:
			// BigReward and any unknown code return the same string.
			default:
				return DefString.GetString(3627);
		}
	}


}
}
