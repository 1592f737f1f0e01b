/*
 * Account and password entry panel, held under the ShowPassword UI lock while visible. The owner
 * sets the captions, wires LeftBtn and RightBtn, and reads the typed values with GetAccount and
 * GetPassword.
 */
using UnityEngine;
using Game.Common;
using Game.Core.Common;
using Game.Project.Manager;

namespace Game.Gui.Component{
	public class UiLoginPassword : MonoBehaviour {
		[SerializeField]
		private UIInput _accountInput;
		[SerializeField]
		private UILabel _accountInputLabel;
		[SerializeField]
		private UIInput _passwordInput;
		[SerializeField]
		private UILabel _passwordInputLabel;
		[SerializeField]
		private UIButton _leftBtn;
		[SerializeField]
		private UILabel _leftBtnLabel;
		[SerializeField]
		private UIButton _rightBtn;
		[SerializeField]
		private UILabel _rightBtnLabel;
		[SerializeField]
		private UILabel _warningText;

		public UIButton LeftBtn{
			get{ return _leftBtn; }
		}
		
		public UIButton RightBtn{
			get{ return _rightBtn; }
		}
		
		public void Show()
		{
			SingletonBase<LockManager>.Instance.LockUI("ShowPassword");
			
			gameObject.SetActive(true);
			
			// Each Show clears both fields and the warning, so values from an earlier opening
			// never carry over.
			_accountInput.value = string.Empty;
			_passwordInput.value = string.Empty;
			_warningText.text = string.Empty;
		}
		
		public void Hide()
		{
			// Unlocks only when the key is held, so calling Hide twice or before Show does no
			// harm.
			if (SingletonBase<LockManager>.Instance.ContainKey("ShowPassword")){
				SingletonBase<LockManager>.Instance.UnlockUI("ShowPassword");
			}
			
			gameObject.SetActive(false);
		}

		/// <summary>
		/// Sets the caption label beside the field, not the field's value.
		/// </summary>
		public void SetAccountInputText(string value){
			_accountInputLabel.text = value;
		}

		public void SetPasswordInputText(string value){
			_passwordInputLabel.text = value;
		}

		public void SetRightBtnText(string value){
			_rightBtnLabel.text = value;
		}
		
		public void SetLeftBtnText(string value){
			_leftBtnLabel.text = value;
		}

		/// <summary>
		/// Returns whatever is currently typed, with no trimming or checking here.
		/// </summary>
		public string GetAccount()
		{
			return _accountInput.value;
		}
		
		public string GetPassword()
		{
			return _passwordInput.value;
		}

		public void SetWarningText(string value){
			_warningText.text = value;
		}
	}
}
