/*
 * Holds the serialized references for one entry in a received-item list: icon, name, amount label
 * and its sprite, IconMM, stamp icon and description. It only passes them through read/write
 * properties, and the caller fills in all the content.
 */
using UnityEngine;

namespace Game.Gui.Component
{
	/// <summary>
	/// Defines no Unity messages, so the component does nothing on its own.
	/// </summary>
	public class GridItemGetItem : MonoBehaviour 
	{
		#region member		
		[SerializeField] private UISprite	 			_icon;
		[SerializeField] private UILabel 			 	_name;
		[SerializeField] private UISprite 			 	_amountSp;
		[SerializeField] private UILabel			 	_amount;
		[SerializeField] private UISprite			 	_iconMM;
		[SerializeField] private UISprite			 	_iconStamp;
		[SerializeField] private UILabel			 	_description;
		
		#endregion
		
		#region accesor
		
		public UISprite Icon
		{
			get { return _icon; }
			set { _icon = value; }
		}
		
		public UILabel Name
		{
			get { return _name; }
			set { _name = value; }
		}
		
		public UISprite AmountSp
		{
			get { return _amountSp; }
			set { _amountSp = value; }
		}
		
		public UILabel Amount
		{
			get { return _amount; }
			set { _amount = value; }
		}
		
		public UISprite IconMM
		{
			get { return _iconMM; }
			set { _iconMM = value; }
		}
		
		public  UILabel Description
		{
			get { return _description; }
			set { _description = value; }
		}
		
		public UISprite IconStamp
		{
			get { return _iconStamp; }
			set { _iconStamp = value; }
		}
		#endregion
	}
}
