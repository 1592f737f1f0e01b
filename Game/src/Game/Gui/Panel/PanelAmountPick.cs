/*
 * Shows a popup for choosing how many units of an item to sell. Show takes the item, button labels
 * and callbacks, and the user sets a count between 1 and the owned amount with +/- buttons or a
 * slider. The gain label shows count times the item's per-unit sell amount. The right button
 * passes the count to the ok callback and the left one calls the cancel callback, and either then
 * hides the popup with the leaving tween. Show and Hide take and release the "SellPopup" UI locks,
 * and FinishedCallback runs once on disable.
 */
using UnityEngine;
using Game.Gui.Component;
using Game.RpcImplement;
using Game.Project;
using System;
using Game.Core.Common;
using Game.Core.Extension;
using Game.Core.Gui.Panel;
using Game.Project.Data;
using Game.Form.Table;
using Game.Form.Row;
using Game.Common;
using Game.Core.Gui;
using Game.Core.Scene;
using Game.Project.Manager;
using Game.Project.Player;
using Game.Project.Player.Backpack;

namespace Game.Gui.Panel
{
	public class PanelAmountPick : PanelBase
	{
		[SerializeField] UIPlayTween _uiPlayTween;
		[SerializeField] UILabel _name;
		[SerializeField] UILabel _pickAmount;
		[SerializeField] UILabel _gainAmount;
		[SerializeField] UISprite _pickIcon;
		[SerializeField] UIButton _addBtn;
		[SerializeField] UIButton _subtractBtn;
		[SerializeField] UIButton _rightBtn;
		[SerializeField] UILabel _rightBtnText;
		[SerializeField] UIButton _leftBtn;
		[SerializeField] UILabel _leftBtnText;
		[SerializeField] UISlider _slider;

		
		/// <summary>
		/// State captured by Show and read by the button and slider handlers.
		/// </summary>
		string _okBtnText;
		Action<uint> _okCb;
		string _cancelBtnText;
		Action _cancelCb;
		ItemDetail _itemDetail;

		private uint _maxCount = 0;
		private uint _pickCount = 0;
		private uint _gainCount = 0;
		/// <summary>
		/// Slider position for a count of 1; SilderChange keeps the slider from going below it.
		/// </summary>
		private float _oriValue = 0f;


		public bool IsDone
		{
			get
			{
				// Becomes true after the leaving tween's SetActive(false), or whenever a parent is
				// inactive.
				return !gameObject.activeInHierarchy;
			}
		}
		
		public System.Action FinishedCallback{ get; set; }

		protected override void OnPanelAwake()
		{
			InitPanel();
		}
		
		protected override void OnPanelStart()
		{
			
		}
		
		protected override void OnPanelUpdate()
		{
			
		}
		
		protected override void OnPanelEnable ()
		{
			
		}
		
		protected override void OnPanelDisable ()
		{
			// Cleared after the call, so a later disable repeats it only if the callback is set
			// again.
			if( FinishedCallback != null)
			{
				FinishedCallback();
				FinishedCallback = null;
			}
		}
		
		protected override void OnPanelDestroy()
		{
			
		}
		private void PlayTweener(bool isForward, EventDelegate.Callback finishCb = null)
		{
			// Same lock-then-tween pattern as the activity panel, using
			// "AmountPickPopupTween(in)/(out)" keys.
			var lockKeyString = "AmountPickPopupTween" + (isForward ? "(in)" : "(out)");
			
			SingletonBase<LockManager>.Instance.LockAll(lockKeyString);
			
			var removeLockTimingCb = new EventDelegate.Callback( () => 
			                                                    {
				SingletonBase<LockManager>.Instance.UnlockAll(lockKeyString);
			});
			EventDelegate.Add(_uiPlayTween.onFinished, removeLockTimingCb, true);
			
			if(finishCb != null)
			{
				EventDelegate.Add(_uiPlayTween.onFinished, new EventDelegate(finishCb), true);
			}
			
			_uiPlayTween.tweenGroup = isForward ? 0 : 1; // <-- tweenGroup = 0 is the key of forward, 1 is the key of backward
			_uiPlayTween.Play(true);
		}
		public void Show(ItemDetail itemDetail, string okBtnText, string cancelBtnText, Action<uint> okCb, Action cancelCb)
		{
			// The locks are taken before the open check; Hide releases the same keys before its
			// own check.
			SingletonBase<LockManager>.Instance.LockSystemUI("SellPopup");
			SingletonBase<LockManager>.Instance.LockUI("SellPopup");

			if(IsActive)
			{
				return;
			}

			_itemDetail = itemDetail;
			_maxCount = itemDetail.Amount;
			_pickCount = 1;
			// For example, a per-unit sell amount of 50 with count 1 gives a gain of 50.
			_gainCount = (uint)_itemDetail.SellItemDetail.Amount * _pickCount;
			_okBtnText = okBtnText;
			_cancelBtnText = cancelBtnText;
			_okCb = okCb;
			_cancelCb = cancelCb;

			// max+1 steps put slider positions at multiples of 1/max. For example, max 4 gives 0,
			// 0.25, 0.5, 0.75 and 1.
			_slider.numberOfSteps = Convert.ToInt32(_maxCount + 1);
			// For example, max 4 gives 0.25, the position for a count of 1.
			_oriValue = Convert.ToSingle(_pickCount) / Convert.ToSingle(_maxCount);

			if(!IsActive)
			{
				SetActive(true);
			}

			SetBtn();
			SetItemInfo();
			SetValueInfo();
			SetSlider();

			SingletonBase<SceneGlobal>.Instance.PlaySound ("sys_ui"); 
			PlayTweener(true, null);
		}
		
		public void Hide()
		{
			SingletonBase<LockManager>.Instance.UnlockSystemUI("SellPopup");
			SingletonBase<LockManager>.Instance.UnlockUI("SellPopup");
			
			if (!IsActive) {
				return;
			}
			
			PlayTweener(false, 
			            () =>
			            {
				SetActive(false);
			});
			
		}
		private void ClickButton(GameObject go)
		{
			SingletonBase<SceneGlobal>.Instance.PlaySound ("game_click");
			
			// The +/- buttons return early so the popup stays open; only the ok and cancel buttons
			// reach Hide.
			if(go == _addBtn.gameObject)
			{
				ChangeAmount(true);
				return;
			}
			
			if(go == _subtractBtn.gameObject)
			{
				ChangeAmount(false);
				return;
			}
			
			if(go == _rightBtn.gameObject && _okCb != null)
			{
				_okCb(Convert.ToUInt32(_pickCount));
			}
			
			if(go == _leftBtn.gameObject && _cancelCb != null)
			{
				_cancelCb();
			}
			
			Hide();
		}
		
		private void SilderChange()
		{
			
			if(_itemDetail == null)
			{
				return;
			}
			
			// Clamps the slider back to the count-1 position.
			if(_slider.value < _oriValue)
			{
				_slider.value = _oriValue;
			}
			
			// Convert.ToUInt32 rounds to the nearest value, so a slider at 0.5 with max 4 gives 2.
			_pickCount = Convert.ToUInt32(_slider.value * Convert.ToSingle(_maxCount));
			_gainCount = (uint)_itemDetail.SellItemDetail.Amount * _pickCount;
			SetValueInfo();
		}
		private void InitPanel()
		{
			_addBtn.gameObject.GetAddComponent<UIEventListener>().onClick = ClickButton;
			_subtractBtn.gameObject.GetAddComponent<UIEventListener>().onClick = ClickButton;
			
			_rightBtn.gameObject.GetAddComponent<UIEventListener>().onClick = ClickButton;
			_leftBtn.gameObject.GetAddComponent<UIEventListener>().onClick = ClickButton;

			// Registered once in Awake, so reopening the popup does not add handlers again.
			EventDelegate.Add(_slider.onChange, SilderChange);
		}
		private void SetBtn()
		{
			// The labels stay unchanged if any button or label reference is missing.
			if(_rightBtn == null || _leftBtn == null || _rightBtnText == null || _leftBtnText == null)
				return;
			
			_rightBtnText.text = _okBtnText;
			_leftBtnText.text = _cancelBtnText;
			
		}
		private void SetItemInfo()
		{
			_name.text = _itemDetail.Name;
			_pickIcon.spriteName = _itemDetail.Icon;
		}
		private void SetValueInfo()
		{
			_pickAmount.text = _pickCount.ToString();
			_gainAmount.text = _gainCount.ToString();

			// At count 0 the ok button is greyed and its Collider2D is disabled, so it cannot be
			// tapped.
			if(_pickCount <=0)
			{
				_rightBtn.defaultColor = Color.gray;
				_rightBtn.GetComponent<Collider2D>().enabled = false;
			}
			else
			{
				_rightBtn.defaultColor = Color.white;
				_rightBtn.GetComponent<Collider2D>().enabled = true;
			}
		}

		private void SetSlider()
		{
			// Uses the same ratio as _oriValue: count 3 of 4 gives 0.75.
			_slider.value = Convert.ToSingle(_pickCount) / Convert.ToSingle(_maxCount);
		}



		/// <summary>
		/// Steps by 1 within [1, Amount]: adding at 4 of 4 stays at 4 and subtracting at 1 stays at
		/// 1. It then recomputes the gain and moves the slider to match.
		/// </summary>
		private void ChangeAmount(bool isAdd)
		{
			int computeCount = 1;

			if(isAdd)
			{

				if(_pickCount < _itemDetail.Amount)
				{
					_pickCount += Convert.ToUInt32(computeCount);
				}
				else
				{
					_pickCount = _itemDetail.Amount;
				}

			}
			else
			{
				if(1 < _pickCount)
				{
					_pickCount -= Convert.ToUInt32(computeCount);
				}
				else
				{
					_pickCount = 1;
				}
			}

			_gainCount = (uint)_itemDetail.SellItemDetail.Amount * _pickCount;

			SetValueInfo();
			SetSlider();
		}
	}
}
