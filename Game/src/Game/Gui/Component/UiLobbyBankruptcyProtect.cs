/*
 * Drives a lobby button that shows the bankruptcy protection countdown and opens a scrollable info
 * popup when clicked. InitCountdown reads the remaining seconds from PlayerData. While the count
 * is positive, a once-per-second repeat refreshes the label and the sleeping icon is shown. When
 * it reaches zero, the label hides, the active icon and both light rings appear, and
 * GameFunc.CheckBankruptcyProtect is called.
 */
using UnityEngine;
using Game.Common;
using Game.Core.Common;
using Game.Core.Scene;
using Game.Core.Util;
using Game.Form.Table;
using Game.Project;
using Game.Project.Data;
using Game.Project.Manager;
using Game.Utility;
using System.Collections.Generic;

namespace Game.Gui.Component{
	public class UiLobbyBankruptcyProtect : MonoBehaviour {
		[SerializeField]
		private UILabel _label;
		[SerializeField]
		private UISprite _icon;
		[SerializeField]
		private GameObject _lightRing1;
		[SerializeField]
		private GameObject _lightRing2;
		/// <summary>
		/// OnEnable and OnDisable toggle this flag when ZENROTOR.RunLua is false. The first enable
		/// only sets it and returns, so the state check and click binding are skipped once. After
		/// that, each enable clears the flag and runs both, and each disable sets it again.
		/// </summary>
		private bool _enteringTweenReady = false;

		public void OnEnable() {
			if(!ZENROTOR.RunLua)
			{
				if(!_enteringTweenReady){
					_enteringTweenReady = true;
					return;
				}
				else{
					_enteringTweenReady = false;
				}

				// check bankruptcy protect state
				if(!PlayerData.Instance.BankruptcyProtect.Enabled){
					// Hides the button when protection is off, and the return skips binding the
					// click handler.
					gameObject.SetActive(false);
					return;
				}
			}

			GetComponent<UJUIEventListener>().onClick = ShowInfo;
		}

		public void OnDisable(){
			if(!ZENROTOR.RunLua){
				if( _enteringTweenReady){
					return;
				}
				else{
					_enteringTweenReady = true;
				}
			}

			GetComponent<UJUIEventListener>().onClick = ShowInfo;
		}

		public void SetLabel(string value) {
			_label.text = value;
		}

		public void InitCountdown(){
			// Cancels any running repeat first, so repeated calls never stack two timers.
			StopCountdown();

			// check countdown is end
			int countdown = PlayerData.Instance.BankruptcyProtect.CalaulateCountdown();
			if(countdown <= 0){
				StopCountdown();
				return;
			}

			StartCountdown();
		}
		//***	自訂函數	***//


		public void SendRequset(){
			RpcImplement.RpcSender.BankruptcyProtect();
		}

		private void SetCountingIcon(){
			_icon.spriteName = "btn_bankruptcy_sleep";
			_lightRing1.SetActive(false);
			_lightRing2.SetActive(false);
		}

		private void SetCountEndIcon(){
			_icon.spriteName = "btn_bankruptcy_active";
			_lightRing1.SetActive(true);
			_lightRing2.SetActive(true);
		}

		private void Countdown(){
			int countdown = PlayerData.Instance.BankruptcyProtect.CalaulateCountdown();
			if(countdown <= 0){
				StopCountdown();
				GameFunc.CheckBankruptcyProtect();
				return;
			}

			SetLabel(GameTime.instance.SecConvertToTimeString(countdown, 3));
		}

		private void StopCountdown(){
			CancelInvoke("Countdown");
			_label.gameObject.SetActive(false);
			SetCountEndIcon();
		}

		private void StartCountdown(){
			// The repeat is invoked by method name, so renaming Countdown silently stops the
			// timer. The first tick comes one second after the start.
			InvokeRepeating("Countdown", 1f, 1f);
			SetCountingIcon();
			_label.gameObject.SetActive(true);
		}

		private void ShowInfo(GameObject go){
			SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.BANKRUPTCY_PROTECT_INFO);

			List<PopupBtnData> btnData = new List<PopupBtnData>();
			btnData.Add (new PopupBtnData (DefString.Confirm, () => {
				SingletonBase<TracePointer>.Instance.AddLog(TracePointDesignTable.BANKRUPTCY_PROTECT_INFO_OK_BTN);
			}));

			QueryData data = new QueryData ();
			data.SetBtn (btnData);
			data.SetContent (DefString.GetString (602));
			
			SceneGlobal.Instance.PopupWndMgr.MsgBox.ShowWithScrollBar(data);

			if (SceneGlobal.Instance.PanelMenu.IsActive) {
				SceneGlobal.Instance.PanelMenu.Hide();
			}
		}
	}
}
