/*
 * Groups the references for one item slot (a root object, an amount label and four sprites) behind
 * read/write properties. The properties only pass values through, so callers can swap any part.
 */
using UnityEngine;

namespace Game.Gui.Component
{
    /// <summary>
    /// Serializable but not a component, so a MonoBehaviour can hold it as a field and its
    /// references are assigned in the Inspector.
    /// </summary>
    [System.Serializable]
	public class CompositeItem
	{
		#region Accessors
		public GameObject GameObject
		{
			get { return gameObject; }
			set { gameObject = value; }
		}
		
		public UILabel Amount
		{
			get { return amount; }
			set { amount = value; }
		}
		
		public UISprite Icon
		{
			get { return icon; }
			set { icon = value; }
		}
		
		public UISprite IconBg
		{
			get { return iconBg; }
			set { iconBg = value; }
		}
		
		public UISprite IconMM
		{
			get { return iconMM; }
			set { iconMM = value; }
		}
		
		public UISprite IconStamp
		{
			get { return iconStamp; }
			set { iconStamp = value; }
		}	
		#endregion
		
		#region Member
		[SerializeField]
		GameObject gameObject;
		
		[SerializeField]
		UILabel amount;
		
		[SerializeField]
		UISprite icon;
		
		[SerializeField]
		UISprite iconBg;
		
		[SerializeField]
		UISprite iconMM;
		
		[SerializeField]
		UISprite iconStamp;
		#endregion
	}	
}
