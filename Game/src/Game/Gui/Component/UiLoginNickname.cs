/*
 * Shows and hides the nickname creation panel, holding the CreateNickname UI lock while it is
 * visible. The owner wires ConfirmBtn and RandBtn and reads or sets the name through GetNickname
 * and SetNickname.
 */
using UnityEngine;
using Game.Core.Common;
using Game.Project.Manager;
using Game.Common;

namespace Game.Gui.Component{
	public class UiLoginNickname : MonoBehaviour {
		[SerializeField]
		private UILabel _warningLabel;
		[SerializeField]
		private UIInput _nicknameInput;
		[SerializeField]
		private UILabel _descriptionLabel;
		[SerializeField]
		private UIButton _confirmBtn;
		[SerializeField]
		private UIButton _randBtn;

		public UIButton ConfirmBtn{
			get{ return _confirmBtn; }
		}

		public UIButton RandBtn{
			get{ return _randBtn; }
		}

		public void Show(){
			SingletonBase<LockManager>.Instance.LockUI("CreateNickname");

			gameObject.SetActive(true);
			
			// Each Show resets the input label to string 213 and clears any earlier warning.
			_nicknameInput.label.text = DefString.GetString(213);
			_warningLabel.text = string.Empty;
		}
		
		public void Hide(){
			// The ContainKey check makes Hide harmless when the lock was never taken or was
			// already released.
			if (SingletonBase<LockManager>.Instance.ContainKey("CreateNickname")){
				SingletonBase<LockManager>.Instance.UnlockUI("CreateNickname");
			}
			
			gameObject.SetActive(false);
		}

		public void SetWarningText(string value){
			_warningLabel.text = value;
		}

		public void SetDescriptionText(string value){
			_descriptionLabel.text = value;
		}

		public void SetNickname(string nickname){
			_nicknameInput.value = nickname;
		}

		public string GetNickname(){
			return _nicknameInput.value;
		}
	}
}
