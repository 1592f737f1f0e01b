/*
 * Shows one mail entry. SetText fills the body and time labels, the two icon methods switch
 * between the opened and closed mail sprite, and ShowGift makes the gift marker and the delete
 * button replace each other.
 */
using UnityEngine;

namespace Game.Gui.Component
{
	public class GridItemMessage : MonoBehaviour 
	{
		#region member		
		[SerializeField] private UISprite	 			 _icon;
		[SerializeField] private UILabel 			 	 _label;
		[SerializeField] private UILabel 			 	 _time;
		[SerializeField] private UISprite			 	 _gift;
		[SerializeField] private UIButton				 _delete;
		#endregion
		
		#region accesor
		
		public UIButton Delete
		{
			get { return _delete; }
			set { _delete = value; }
		}
		
		#endregion
				
		public void SetText(string str,string time)
		{
			_label.text = str;
			_time.text = time;
		}
		
		public void SetOpenedIcon()
		{
			this._icon.spriteName = "icon_mail-open";
		}
		
		public void SetClosedIcon()
		{
			this._icon.spriteName = "icon_mail";
		}
		
		public void ShowGift(int attachmentCount)
		{
			// Any attachment hides delete. A count of zero or less shows delete and hides the
			// gift.
			if ( attachmentCount > 0 ) {
				_gift.gameObject.SetActive(true);
				_delete.gameObject.SetActive(false);
			}
			else {
				_gift.gameObject.SetActive(false);
				_delete.gameObject.SetActive(true);
			}
		}
	}
}
