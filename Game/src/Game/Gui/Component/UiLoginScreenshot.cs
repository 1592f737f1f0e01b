/*
 * Popup that displays an account and password under the ScreenshotPopup UI lock. Unlike the
 * password panel, both values are plain labels rather than inputs. The owner wires LeftBtn,
 * RightBtn and CloseBtn and can hide the close button.
 */
using UnityEngine;
using Game.Core.Common;
using Game.Common;
using Game.Project.Manager;

namespace Game.Gui.Component{
	public class UiLoginScreenshot : MonoBehaviour {
		[SerializeField]
		private UILabel _accountInput;
		[SerializeField]
		private UILabel _accountInputLabel;
		[SerializeField]
		private UILabel _passwordInput;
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
		private UILabel _description;
		[SerializeField]
		private UIButton _closeBtn;

		public UIButton LeftBtn{
			get{ return _leftBtn; }
		}
		
		public UIButton RightBtn{
			get{ return _rightBtn; }
		}

		public UIButton CloseBtn{
			get{ return _closeBtn; }
		}

		public void Show()
		{
			SingletonBase<LockManager>.Instance.LockUI("ScreenshotPopup");
			
			// Show leaves all texts as last set, so callers fill them either before or after
			// calling it.
			gameObject.SetActive(true);
		}
		
		public void Hide()
		{
			// Unlocks only when the key is held, so a repeated Hide does no harm.
			if (SingletonBase<LockManager>.Instance.ContainKey("ScreenshotPopup")){
				SingletonBase<LockManager>.Instance.UnlockUI("ScreenshotPopup");
			}
			
			gameObject.SetActive(false);
		}
		
		/// <summary>
		/// Sets the caption beside the account value, while SetAccount sets the value itself.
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
		
		public void SetAccount(string value){
			_accountInput.text = value;
		}
		
		public void SetPassword(string value){
			_passwordInput.text = value;
		}

		public void SetDescription(string value){
			_description.text = value;
		}

		public void SetCloseBtnDisplay(bool isShow){
			_closeBtn.gameObject.SetActive(isShow);
		}
	}
}
