/*
 * Shows a paged paytable in which a slider value from 0 to 1 tracks which child page of the scroll
 * view is shown. Enabling the panel lays out the pages and hooks click handlers onto the forward,
 * backward and return buttons, and disabling clears those handlers. Arrow clicks move the slider
 * one page step and lay out the scroll view again. Each update then picks the arrow sprites from
 * where the slider sits.
 */
using Game.Core.Gui.Panel;
using Game.Core.Extension;
using Game.Core.Common;
using Game.Core.Scene;

using UnityEngine;

namespace Game.Gui.Panel
{
	public class PanelSlot1Paytable : PanelBase
	{
		// btn sprite
		public const string BackButtonSprite_N = "btn_prev_n";
		public const string BackButtonSprite_D = "btn_prev_d";
		public const string NextButtonSprite_N = "btn_next_n";
		public const string NextButtonSprite_D = "btn_next_d";

		[SerializeField]
		private UjScrollView			_scrollView			= null;
		[SerializeField]
		private UISlider				_slider				= null;
		[SerializeField]
		private UIButton				_forwardBtn			= null;	// 向右
		[SerializeField]
		private UIButton				_backwardBtn		= null;	// 向左
		[SerializeField]
		private UIButton				_returnBtn			= null;	// 返回按鈕



		#region - life cycle -
		protected override void OnPanelAwake ()
		{
		}

		protected override void OnPanelStart ()
		{

		}

		protected override void OnPanelUpdate ()
		{
			// At value 0 (first page) only the backward arrow takes its _D sprite, at 1 (last
			// page) only the forward arrow does, and anywhere in between both use _N.
			if (_slider.value == 0)
			{
				_backwardBtn.GetComponent<UISprite>().spriteName = BackButtonSprite_D;
				_forwardBtn.GetComponent<UISprite>().spriteName = NextButtonSprite_N;
			}
			else if (_slider.value == 1)
			{
				_backwardBtn.GetComponent<UISprite>().spriteName = BackButtonSprite_N;
				_forwardBtn.GetComponent<UISprite>().spriteName = NextButtonSprite_D;
			}
			else
			{
				_backwardBtn.GetComponent<UISprite>().spriteName = BackButtonSprite_N;
				_forwardBtn.GetComponent<UISprite>().spriteName = NextButtonSprite_N;
			}
		}

		protected override void OnPanelEnable ()
		{
			if (_scrollView != null)
			{
				_scrollView.Reposition(null);
				// The page count passed here is the scroll view's child count, the same count the
				// arrow step is derived from.
				_scrollView.SetContent(_scrollView.transform.childCount, null, false);
			}
			if (_forwardBtn != null)
			{
				_forwardBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = OnForwardBtnClick;
			}
			if (_backwardBtn != null)
			{
				_backwardBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = OnBackwardBtnClick;
			}
			if (_returnBtn != null)
			{
				_returnBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = OnCloseBtnClick;
			}
		}

		protected override void OnPanelDisable ()
		{
			// Clearing the handlers on disable pairs with assigning them on enable, so each enable
			// leaves exactly one handler per button.
			if (_forwardBtn != null)
			{
				_forwardBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = null;
			}
			if (_backwardBtn != null)
			{
				_backwardBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = null;
			}
			if (_returnBtn != null)
			{
				_returnBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = null;
			}
		}

		protected override void OnPanelDestroy ()
		{
		}
		#endregion

		#region - button click event -
		private void OnForwardBtnClick (GameObject btn)
		{
			if (_slider == null || _scrollView == null) return;
			// One step equals one page: with 5 children the step is 1/(5-1) = 0.25, giving slider
			// positions 0, 0.25, 0.5, 0.75 and 1.
			float step = 1.0f / (_scrollView.transform.childCount -1);
			_slider.value += step;
			_scrollView.Reposition(null);
		}
		private void OnBackwardBtnClick (GameObject btn)
		{
			if (_slider == null || _scrollView == null) return;
			float step = 1.0f / (_scrollView.transform.childCount - 1);
			_slider.value -= step;
			_scrollView.Reposition(null);
		}
		private void OnCloseBtnClick (GameObject btn)
		{
			SingletonBase<SceneManager>.Instance.CurScene.CloseCurSubScene ();
		}
		#endregion

		public void Show ()
		{
			// Returning early when already active means SetActive runs only on a real state
			// change; Hide mirrors this.
			if (IsActive)
				return;
			SetActive (true);
		}

		public void Hide ()
		{
			if (! IsActive)
				return;
			SetActive (false);
		}

	}
}
