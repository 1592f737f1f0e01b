/*
 * Fills one row of the gold transfer history from a TransferInfoData, seen from the local player's
 * side. SetInfo compares the player's nickname with the payer and payee names through AmIPayee and
 * AmIPayer. It then picks the counterpart name, an action string, a signed coloured amount and a
 * settlement text that depends on the transfer status and the deadline.
 */
using UnityEngine;
using Game.Common;
using System;
using Game.Project.Data;
using Game.Project.Definition;
using Game.Core.Common;
using Game.Project;
using Game.Core.Util;

namespace Game.Gui.Component
{
	public class GridItemGoldBankHistoryItem : MonoBehaviour
	{
		public int Idx {get;set;}
		
		[SerializeField]
		UILabel _dateLabel;
		
		[SerializeField]
		UILabel _nameLabel;
		
		[SerializeField]
		UILabel _actionLabel;
		
		[SerializeField]
		UILabel _amountLabel;
		
		[SerializeField]
		UILabel _settlementLabel;
		
		private TransferInfoData _obj;
		
		public void SetInfo(TransferInfoData obj)
		{
			this._obj = obj;
			
			DateTime date = GameTime.instance.UnixTimeStampToDateTime(this._obj.CreateTime);
			this._dateLabel.text = date.ToString("yyyy/MM/dd\nHH:mm:ss");
			
			string amountFormat = string.Empty;
			string amountString = string.Empty;
			string operatorString = string.Empty;
			string leftString = "????";
			
			int adjustTime = GameTime.instance.GetAdjustTime();
			// The payee test runs first, so a record naming the player on both sides is shown as
			// income.
			if (AmIPayee())
			{
				this._nameLabel.text = this._obj.PayerName;
				
				amountFormat = "[FCFF00FF]+{0}[-]";
				operatorString = DefString.GetString(3140);
				// The payee sees the amount after the fee: Amount 1000 and Fee 50 show +950. An
				// accepted transfer then settles at 950 plus PayeeRemainingMoney.
				int amount = this._obj.Amount - this._obj.Fee;
				amountString = string.Format(amountFormat, amount.ToString("N0"));
				
				// Checks run in order: declined, accepted, past deadline, created. A transfer
				// still Created after its deadline gets the deadline text, and any other case
				// keeps the ???? placeholder.
				if (this._obj.Status == BankDefine.TransferStatus.Declined || this._obj.Status == BankDefine.TransferStatus.DeclinedReturn)
					leftString = DefString.GetString(3141);
				else if (this._obj.Status == BankDefine.TransferStatus.Accepted)
					leftString = (amount + this._obj.PayeeRemainingMoney).ToString("N0");
				else if (adjustTime > this._obj.Deadline)
					leftString = DefString.GetString(3155);
				else if (this._obj.Status == BankDefine.TransferStatus.Created)
					leftString = DefString.GetString(3145);
			}
			else if (AmIPayer())
			{
				this._nameLabel.text = this._obj.PayeeName;
				
				operatorString = DefString.GetString(3139);
				amountFormat = "[E31966FF]-{0}[-]";
				// The payer sees the full Amount, with no fee taken off.
				amountString = string.Format(amountFormat, this._obj.Amount.ToString("N0"));
				
				if (this._obj.Status == BankDefine.TransferStatus.Declined || this._obj.Status == BankDefine.TransferStatus.DeclinedReturn)
					leftString = DefString.GetString(3142);
				else if (this._obj.Status == BankDefine.TransferStatus.Accepted)
					leftString = this._obj.PayerRemainingMoney.ToString("N0");
				else if (adjustTime > this._obj.Deadline)
					leftString = DefString.GetString(3155);
				else if (this._obj.Status == BankDefine.TransferStatus.Created)
					leftString = DefString.GetString(3144);
			}
			else
			{
				// When the player matches neither name, an error is logged. The action and amount
				// labels are left empty, while the settlement label shows ????.
				string charActorName = SingletonBase<PlayerData>.Instance.Info.Nickname;
				DebugTracer.Error(DebugTracer.KEY_ERROR, "unknown charactor {0}, {1}, {2}", charActorName, this._obj.PayerName, this._obj.PayeeName);
			}
			
			this._settlementLabel.text = leftString;
			this._actionLabel.text = operatorString;
			this._amountLabel.text = amountString;
		}
		
		private bool AmIPayer()
		{
			string name = SingletonBase<PlayerData>.Instance.Info.Nickname;
			return GameFunc.IsNameEqual(name, this._obj.PayerName);
		}
		
		private bool AmIPayee()
		{
			string name = SingletonBase<PlayerData>.Instance.Info.Nickname;
			return GameFunc.IsNameEqual(name, this._obj.PayeeName);
		}
	}
}
