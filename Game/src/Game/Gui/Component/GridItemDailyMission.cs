/*
 * Renders one daily mission row from a DailyMissionData. SetGridItem builds the coloured name and
 * progress text, then chooses between a plain item icon and the IconMM plus stamp pair for stamp
 * rewards. SetGiftAndFinishIconEnabled then decides, from the got flag and completion, whether the
 * gift or the finished cover is visible. Item exposes the reward button to the owner of the row.
 */
using UnityEngine;
using Game.Project.Data;
using Game.Project.Definition;
using Game.Core.Util;
using Game.Core.Common;
using Game.Project;
using Game.Common;

namespace Game.Gui.Component
{
	public class GridItemDailyMission : MonoBehaviour 
	{
		#region member
		[SerializeField] private UILabel			 	_nameLabel;
		[SerializeField] private UILabel			 	_descriptionLabel;
		[SerializeField] private UISprite			 	_itemIcon;
		[SerializeField] private UISprite			 	_iconMM;
		[SerializeField] private UISprite			 	_stampIcon;
		[SerializeField] private UILabel			 	_itemAmountLabel;
		[SerializeField] private GameObject				_finishCover;
		[SerializeField] private UIButton				_item;
		[SerializeField] private UISprite 				_gift;
		
		private DailyMissionData						_data;
		
		public UIButton Item
		{
			get { return _item; }
			set { _item = value; }
		}
		#endregion

		public void SetGridItem(DailyMissionData obj)
		{
			this._data = obj;
			// Completion counts any progress at or above the requirement, not only an exact match.
			bool isFinish = obj.NowValue >= obj.RequireValue;

			_iconMM.gameObject.SetActive(false);
			
			var item = _data.Item;
			string descriptionString = null;
			if (isFinish)
				descriptionString = "{0} [a078a4]{1}";
			else
				descriptionString = "{0} [e3c51c]{1}";
			
			// Progress is clamped for display, so NowValue 7 with RequireValue 5 prints (5/5).
			// Description is itself a format string whose {0} receives RequireValue, and the two
			// NGUI colour tags differ only by completion.
			uint nowValue = obj.NowValue > obj.RequireValue ? obj.RequireValue : obj.NowValue;
			string des = string.Format(descriptionString, 
				string.Format(obj.Description,obj.RequireValue),
				string.Format("({0}/{1})", nowValue, obj.RequireValue));
			// Wraps the name in an NGUI colour tag, e.g. rarity 2 gives [00FF00]Name[-].
			_nameLabel.text = string.Format("[{0}]{1}[-]", GetRarityColor(obj.Rarity), obj.Name);	
			_descriptionLabel.text = des ;
			_itemAmountLabel.text = obj.Item.Amount.ToString();
			// Stamp rewards hide the sprite icon and take their picture from SetMMIconAtlas, using
			// the item CaseNo converted to int. Other items use Icon as the sprite name.
			if ( item.Type == ItemType.Stamp ) {
				_itemIcon.gameObject.SetActive(false);
				_iconMM.gameObject.SetActive(true);
				_stampIcon.gameObject.SetActive(true);
				GameFunc.SetMMIconAtlas(_iconMM,System.Convert.ToInt32(item.CaseNo)); 
			}
			else {
				_itemIcon.gameObject.SetActive(true);
				_itemIcon.spriteName = obj.Item.Icon;
				_iconMM.gameObject.SetActive(false);
				_stampIcon.gameObject.SetActive(false);
			}
			
			this.SetGiftAndFinishIconEnabled(obj.Got, isFinish);
		}
		
		void SetGiftAndFinishIconEnabled(bool got, bool isFinish)
		{
			// Three states: finished but not collected shows the gift, finished and collected
			// shows the cover, and an unfinished mission shows neither, whatever got says.
			if ( false == got && true == isFinish ) {
                this._gift.gameObject.SetActive(true);
                this._finishCover.SetActive(false);
			}
			else if ( true == got && true == isFinish ) {
                this._gift.gameObject.SetActive(false);
                this._finishCover.SetActive(true);
			} else {
                this._gift.gameObject.SetActive(false);
                this._finishCover.SetActive(false);
			}
		}
		
		string GetRarityColor(int rarity)
		{
			// Returns six hex digits without brackets. Rarity 1 and any value outside 1 to 5 fall
			// back to white.
			string str = "FFFFFF";
			switch ( rarity ) {
	        	case 1:
					str = "FFFFFF" ;
		            break;
		        case 2:
					str = "00FF00"; //Lime
		            break;
		        case 3:
					str = "00FFFF"; //Aqua
		            break;
		        case 4:
					str = "7700FF";
		            break; 
		        case 5:
					str = "FFFF33";
		            break;
		        default:
					str = "FFFFFF";
					break;
			}
			return str;
		}
	}
}
