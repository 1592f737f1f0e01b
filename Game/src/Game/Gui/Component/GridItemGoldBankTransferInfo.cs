/*
 * Shows one incoming gold transfer and lets the player accept or decline it. SetInfo resets the
 * row; for a Created transfer it then shows both buttons and starts a once-per-second
 * StartCountdown through InvokeRepeating, while other statuses show a fixed result label. The
 * countdown ends the offer at the deadline. The button handlers stop the countdown, update
 * ClientTransferStatus locally and send the choice through RpcSender.BankUpdateTransfer.
 */
using UnityEngine;
using Game.Common;
using System;
using Game.Core.Util;
using Game.RpcImplement;
using Game.Core.Common;
using Game.Core.Scene;
using Game.Project;
using Game.Project.Data;
using Game.Project.Definition;

namespace Game.Gui.Component
{
	public class GridItemGoldBankTransferInfo : MonoBehaviour {
		const string COUNTDOWN_STRING = "00:00:00";
		const int COUNTDOWN_LENGTH = 3;
		/// <summary>
		/// InvokeRepeating and CancelInvoke find the method by this string, so renaming
		/// StartCountdown without changing it silently stops the countdown.
		/// </summary>
		const string COUNTDOWN_FUNCTION_NAME = "StartCountdown";
		const string DATE_FORMAT = "yyyy/MM/dd\nHH:mm:ss";
		
		[SerializeField]
		UIButton _acceptBtn;
		
		[SerializeField]
		UIButton _declinedBtn;
		
		[SerializeField]
		UILabel _nameLabel;
		
		[SerializeField]
		UILabel _dateLabel;
		
		[SerializeField]
		UILabel _amountLabel;
		
		[SerializeField]
		UILabel _timeLabel;
		
		[SerializeField]
		UILabel _declinedLabel;
		
		[SerializeField]
		UILabel _acceptLabel;
		
		[SerializeField]
		UILabel _lateLabel;
		
		private int _countdown;
		private TransferInfoData _obj;
		
		public UIButton DenyBtn
		{
			get { return _declinedBtn; }
		}
		
		public UIButton AcceptBtn
		{
			get { return _acceptBtn; }
		}
		
		public int Idx {get;set;}
		
		/// <summary>
		/// Hides every status label and both buttons and resets the timer text, leaving SetInfo to
		/// switch on only what the current status needs.
		/// </summary>
		public void Init()
		{
			this._acceptLabel.text = DefString.GetString(3128);
			this._acceptLabel.gameObject.SetActive(false);
			
			this._declinedLabel.text = DefString.GetString(3129);
			this._declinedLabel.gameObject.SetActive(false);
			
			this._lateLabel.text = DefString.GetString(3130);
			this._lateLabel.gameObject.SetActive(false);
			
			this._acceptBtn.gameObject.SetActive(false);
			this._declinedBtn.gameObject.SetActive(false);
			
			this._timeLabel.text = COUNTDOWN_STRING;
		}
		
		public void SetInfo(TransferInfoData obj) {
			this._obj = obj;
			
			// Cancels any countdown left from earlier data before the reset. The same row may be
			// filled again, and a second InvokeRepeating would otherwise run alongside the first.
			StopCountdown();
			Init();
			
			DateTime date = GameTime.instance.UnixTimeStampToDateTime(this._obj.CreateTime);
			this._dateLabel.text = date.ToString(DATE_FORMAT);
			this._nameLabel.text = this._obj.PayerName;
			// The payee is shown the amount minus the fee.
			this._amountLabel.text = (this._obj.Amount - this._obj.Fee).ToString("N0");
			
			if (this._obj.ClientTransferStatus == BankDefine.TransferStatus.Created)
			{
				this._acceptBtn.gameObject.SetActive(true);
				this._declinedBtn.gameObject.SetActive(true);
				
				// The first tick comes one second later. The label shown now uses the stored
				// _countdown, which is zero until that tick.
				InvokeRepeating(COUNTDOWN_FUNCTION_NAME, 1.0f, 1.0f);
				this._timeLabel.text = GameTime.instance.SecConvertToTimeString(this._countdown, COUNTDOWN_LENGTH);
			}
			else if (this._obj.ClientTransferStatus == BankDefine.TransferStatus.Accepted)
			{
				this._acceptLabel.gameObject.SetActive(true);
			}
			else if (this._obj.ClientTransferStatus == BankDefine.TransferStatus.Declined)
			{
				this._declinedLabel.gameObject.SetActive(true);
			}
			else if (this._obj.ClientTransferStatus == BankDefine.TransferStatus.Expired)
			{
				this._lateLabel.gameObject.SetActive(true);
			}
		}
		
		private void StartCountdown()
		{
			int adjustTime = GameTime.instance.GetAdjustTime();
			// Recomputed from the adjusted clock on every tick rather than decremented, so
			// Deadline 1000 at time 995 shows 5 seconds.
			this._countdown = this._obj.Deadline - adjustTime;
			
			// At time 1000 the offer ends: the buttons hide, the late label shows and the status
			// becomes Expired locally. Only from time 1001 on, strictly after the deadline, is the
			// transfer also removed from the bank's list by Uid.
			if (this._countdown <= 0)
			{
				StopCountdown();
				this._acceptBtn.gameObject.SetActive(false);
				this._declinedBtn.gameObject.SetActive(false);
				this._lateLabel.gameObject.SetActive(true);
				
				this._obj.ClientTransferStatus = BankDefine.TransferStatus.Expired;
				
				if (adjustTime > this._obj.Deadline)
				{
					SingletonBase<PlayerData>.Instance.Bank.ReomveTransferListByUid(this._obj.Uid);
				}
			}
			
			// After StopCountdown, _countdown is 0, so an ended offer shows zero instead of a
			// negative time.
			this._timeLabel.text = GameTime.instance.SecConvertToTimeString(this._countdown, COUNTDOWN_LENGTH);
		}
		
		private void StopCountdown()
		{
			// The guard lets this run when nothing is scheduled, which is the case on the first
			// fill.
			if (IsInvoking(COUNTDOWN_FUNCTION_NAME))
				CancelInvoke(COUNTDOWN_FUNCTION_NAME);
			this._countdown = 0;
			this._timeLabel.text = COUNTDOWN_STRING;
		}

		public void OnAcceptBtnClick(GameObject obj) {
			SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");
			HideAllBtn();
			StopCountdown();
			
			this._acceptLabel.gameObject.SetActive(true);
			
			// The local status is set at once, before any reply to the request.
			this._obj.ClientTransferStatus = BankDefine.TransferStatus.Accepted;
			RpcSender.BankUpdateTransfer(this._obj.Uid, (int)BankDefine.TransferStatus.Accepted);
		}
		
		public void OnDeclinedBtnClick(GameObject obj) {
			SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");
			HideAllBtn();
			StopCountdown();
			
			this._declinedLabel.gameObject.SetActive(true);
			
			this._obj.ClientTransferStatus = BankDefine.TransferStatus.Declined;
			RpcSender.BankUpdateTransfer(this._obj.Uid, (int)BankDefine.TransferStatus.Declined);
		}
		
		private void HideAllBtn()
		{
			this._acceptBtn.gameObject.SetActive(false);
			this._declinedBtn.gameObject.SetActive(false);
		}
	}
}
