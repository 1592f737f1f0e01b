/*
 * Fills one row of a credit history list from a CreditRecord. SetInfo writes the date, the target
 * name, the action text and the money, then SetCredit chooses between a credit sprite and a
 * numeric credit label. Idx is only stored here, for the owner of the row to read.
 */
using UnityEngine;
using Game.Core.Util;
using Game.Project.Data;
using Game.Common;

namespace Game.Gui.Component {
	public class GridItemCreditRecord : MonoBehaviour {
		public int Idx { get; set; }
		
		[SerializeField]
		UILabel _dateLabel;
		
		[SerializeField]
		UILabel _nameLabel;
		
		[SerializeField]
		UILabel _actionLabel;
		
		[SerializeField]
		UILabel _amountLabel;
		
		[SerializeField]
		UILabel _creditLabel;
		
		[SerializeField]
		UISprite _creditSprite;
		
		public void SetInfo(CreditRecord obj) {
			this._dateLabel.text = GetDateText(obj.CreateTimeStamp);
			this._actionLabel.text = GetActionText(obj.Action);
			// N0 adds group separators and drops decimals, so 1234567 becomes 1,234,567 in an
			// en-US culture.
			this._amountLabel.text = obj.Money.ToString("N0");
			this._nameLabel.text = obj.TagetName;
			SetCredit(obj);
		}
		
		void SetCredit(CreditRecord obj) {
			// A non-zero credit type shows only a sprite and blanks the label. Type 0 shows the
			// number and clears the sprite name, so a reused row never keeps both.
			if (obj.Credit.Type != 0) {
				this._creditLabel.text = string.Empty;
				string spriteName = CreditType.GetSpriteName(obj.Credit.Type);
				this._creditSprite.spriteName = spriteName;
			}
			else {
				this._creditLabel.text = string.Format("{0}", obj.Credit.GetCredit());
				this._creditSprite.spriteName = null;
			}
		}

		static string GetDateText(int timeStamp)
		{
			// The year is left out, so entries from different years show the same kind of date.
			return GameTime.instance.UnixTimeStampToDateTime(timeStamp).ToString("MM/dd HH:mm");
		}
		
		static string GetActionText(int type)
		{
			// Any action other than the three cases below leaves the label empty.
			string text = string.Empty;
			switch (type) { 
				case (int)Game.Project.Definition.CreditDefine.Action.LOGIN:
				text = DefString.GetString(3168);
				break;		
				case (int)Game.Project.Definition.CreditDefine.Action.LOGOUT:
				text = DefString.GetString(3169);
				break;
				case (int)Game.Project.Definition.CreditDefine.Action.PVP_WIN:
				text = DefString.GetString(3170);
				break;
			}
			
			return text;
		}
	}
}
