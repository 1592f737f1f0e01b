/*
 * Shows one saved payee name through SetName and exposes the name and delete button objects
 * read-only to the owner, which also sets Idx.
 */
using UnityEngine;

namespace Game.Gui.Component
{
	public class GridItemGoldBankPayeeName : MonoBehaviour
	{
		#region member
		public int Idx {get;set;}
		
		[SerializeField]
		GameObject _objNameBtn;
		
		[SerializeField]
		GameObject _objDeleteBtn;
		
		[SerializeField]
		UILabel _nameLabel;
		
		public GameObject DeleteBtn
		{
			get { return _objDeleteBtn; }
		}
		
		public GameObject NameBtn
		{
			get { return _objNameBtn; }
		}
		#endregion
		
		public void SetName(string value)
		{
			this._nameLabel.text = value;
		}
	}
}
