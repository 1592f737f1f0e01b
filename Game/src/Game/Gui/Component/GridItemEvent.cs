/*
 * Holds the references for one event tab: normal and selected looks, title labels, an icon and a
 * reminder sprite. They are exposed through properties to the list that owns the tab, which also
 * sets Idx. SetStatuesInProgress swaps two fixed sets of status sprites against each other by
 * index.
 */
using UnityEngine;

namespace Game.Gui.Component
{
	public class GridItemEvent : MonoBehaviour 
	{
		public int Idx {get;set;}

		#region member
		
		[SerializeField] private GameObject				_select;
		[SerializeField] private GameObject				_normal;
		[SerializeField] private UIButton				_eventBtn;
		[SerializeField] private UILabel				_titleText;
		[SerializeField] private UILabel				_titleTextSelect;
		[SerializeField] private UISprite				_eventIcon;
		[SerializeField] private UISprite				_remindSprite;
		
		[SerializeField] private UISprite[]				_inProgressIcon;
		[SerializeField] private UISprite[]				_overIcon;
		
		
		public GameObject BtnSelect
		{
			get { return _select; }
			set { _select = value; }
		}
		
		public GameObject BtnNormal
		{
			get { return _normal; }
			set { _normal = value; }
		}
		
		
		public UIButton EventBtn
		{
			get { return _eventBtn; }
			set { _eventBtn = value; }
		}
		
		public UILabel TitleText
		{
			get { return _titleText; }
			set { _titleText = value; }
		}
		
		public UILabel TitleTextSelect
		{
			get { return _titleTextSelect; }
			set { _titleTextSelect = value; }
		}
		
		public UISprite EventIcon
		{
			get { return _eventIcon; }
			set { _eventIcon = value; }
		}
		
		public UISprite RemindSprite
		{
			get { return _remindSprite; }
			set { _remindSprite = value; }
		}
		
		public UISprite[] InProgressIcon
		{
			get { return _inProgressIcon;}
			set { _inProgressIcon = value; }
		}
		
		public UISprite[] OverIcon
		{
			get { return _overIcon;}
			set { _overIcon = value; }
		}
		#endregion
		
		/// <summary>
		/// Passing true hides the first two InProgressIcon sprites and shows the first four
		/// OverIcon sprites; false does the reverse. The arrays need at least two and four entries,
		/// or an IndexOutOfRangeException is thrown, and entries past those indices are never
		/// touched.
		/// </summary>
		public void SetStatuesInProgress( bool isIn )
		{
			_inProgressIcon[0].gameObject.SetActive(!isIn);
			_inProgressIcon[1].gameObject.SetActive(!isIn);
			
			_overIcon[0].gameObject.SetActive(isIn);
			_overIcon[1].gameObject.SetActive(isIn);
			_overIcon[2].gameObject.SetActive(isIn);
			_overIcon[3].gameObject.SetActive(isIn);
		}
	}
}
