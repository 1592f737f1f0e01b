/*
 * Top tab bar of the role photo screen: role-info and clothes buttons report 0 or 1 through a
 * callback, the chosen tab is highlighted, and the bar tweens in and out. Awake hides the power
 * button without wiring a click to it, and also hides the clothes reminder marker, which
 * SetClothesBtnRemind later switches. Showing and hiding lock all input until the tween finishes.
 */
using Game.Common;
using Game.Core.Gui;
using Game.Core.Scene;
using Game.Project;
using Game.Project.Manager;
using UnityEngine;

namespace Game.Gui.Component
{
    public class UiPhotoRoleTop : MonoBehaviour
    {
        [SerializeField]
        private UIPlayTween _uiPlayTween;
        
        [SerializeField]
        private UIButton _roleInfoBtn;
        [SerializeField]
        private UISprite _roleInfoBtnSp;
        [SerializeField]
        private UILabel _roleInfoBtnName;
        [SerializeField]
        private UIButton _roleClothesBtn;
        [SerializeField]
        private UISprite _roleClothesBtnSp;
        [SerializeField]
        private GameObject _roleClothesBtnRemind;
        [SerializeField]
        private UILabel _roleClothesBtnName;
        [SerializeField]
        private UIButton _rolePowerBtn;
        [SerializeField]
        private UILabel _rolePowerBtnName;

        private System.Action<int> _btnCb;

        /// <summary>
        /// Dim tint for the unselected tab's sprite; the label color beside it is near white at
        /// alpha 170/255.
        /// </summary>
        Color changeSpriteColor = new Color(197f/255f,162f/255f,202f/255f);
        Color changeLabelColor = new Color(249/255f,249/255f,249/255f,170/255f);

        private void Awake()
        {
            SetRoleTopBtnName();
            _rolePowerBtn.gameObject.SetActive(false);
            _roleClothesBtnRemind.gameObject.SetActive(false);
            _roleInfoBtn.gameObject.AddMissingComponent<UJUIEventListener>().onClick = OnBtnClick;
            _roleClothesBtn.gameObject.AddMissingComponent<UJUIEventListener>().onClick = OnBtnClick;
        }

        public void ShowRoleTop()
        {
            PlayTweener(true);
        }

        /// <summary>
        /// cb runs after the hide tween finishes and may be null.
        /// </summary>
        public void HideRoleTop(System.Action cb = null)
        {
            PlayTweener(false, () =>
            {
                if (cb != null)
                    cb.Invoke();
            });
        }

        /// <summary>
        /// The chosen tab gets white and depth 4 and the other gets dimmed colors and depth 2, so
        /// the chosen sprite draws on top; SetColorRoleInfo is the mirror case.
        /// </summary>
        public void SetColorRoleClothes()
        {
            _roleInfoBtnName.color = changeLabelColor;
            _roleInfoBtnSp.color = changeSpriteColor;
            _roleInfoBtnSp.depth = 2;

            _roleClothesBtnName.color = Color.white;
            _roleClothesBtnSp.color = Color.white;
            _roleClothesBtnSp.depth = 4;
        }

        public void SetColorRoleInfo()
        {
            _roleInfoBtnName.color = Color.white;
            _roleInfoBtnSp.color = Color.white;
            _roleInfoBtnSp.depth = 4;

            _roleClothesBtnName.color = changeLabelColor;
            _roleClothesBtnSp.color = changeSpriteColor;
            _roleClothesBtnSp.depth = 2;
        }

        public void SetClothesBtnRemind(bool value)
        {
            _roleClothesBtnRemind.gameObject.SetActive(value);
        }

		public void SetBtnCb(System.Action<int> btncb)
		{
			_btnCb = btncb;
		}

        private void SetRoleTopBtnName()
        {
            _roleInfoBtnName.text = DefString.GetString(107);
            _roleClothesBtnName.text = DefString.GetString(108);
            _rolePowerBtnName.text = DefString.GetString(110);
        }

		/// <summary>
		/// The click sound plays for any clicked object; _btnCb must be set through SetBtnCb before
		/// a tab is clicked.
		/// </summary>
		private void OnBtnClick(GameObject obj)
		{
            SceneGlobal.Instance.PlaySound("game_click");

			if (obj == _roleInfoBtn.gameObject)
			{
				_btnCb(0);

			}
            else if (obj == _roleClothesBtn.gameObject)
			{
				_btnCb(1);
			}
		}

        private void PlayTweener(bool isForward, EventDelegate.Callback finishCb = null)
		{
        	// The key differs by direction, "(in)" or "(out)", so each tween holds its own lock
        	// and releases only that one when it finishes.
        	string lockKeyString = "PhotoRoleTopTween" + (isForward ? "(in)" : "(out)");
			LockManager.Instance.LockAll(lockKeyString);
			EventDelegate.Callback unlockCbao = () =>
			{
				LockManager.Instance.UnlockAll(lockKeyString);
			};
			// The unlock is queued before the caller's callback, and both are one-shot, so each
			// fires once per play.
			EventDelegate.Add(_uiPlayTween.onFinished, unlockCbao, true);
	        if (finishCb != null)
	            EventDelegate.Add(_uiPlayTween.onFinished, new EventDelegate(finishCb), true);
	        _uiPlayTween.tweenGroup = isForward ? 0 : 1;
	        _uiPlayTween.Play(true);
		}
    }
}
