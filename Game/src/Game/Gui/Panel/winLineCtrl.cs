/*
 * Binds one win line's line object and ball objects to a numeric state. Setting State changes
 * every ball's tag sprite and shows the line only when lit. A controller made without a line
 * number, line object or balls ignores state changes and reports state 0.
 */
using UnityEngine;


using TitanUtil;
using Game.Core.Extension;

namespace Game.Gui.Panel
{
	public class winLineCtrl
	{		
		public const int LINE_STATE_NORMAL		= 1;
		public const int LINE_STATE_LIGHT		= 2;
        public const int LINE_STATE_DARK		= 3;
				
		private const string LINE_TAG_L		= "line_tag_back_l";
        private const string LINE_TAG_D		= "line_tag_back_d";
		private const string LINE_TAG_N		= "line_tag_back";
				
		public int LineNo		{ get; private set; }	
		public GameObject LineObject		{ get; private set; }
		public GameObject[] BallObjects		{ get; private set; }
				
		private int _state		= 0;
		public int State
		{
			get 
			{				
				// Reports 0 for an unbound controller, even after a value was stored.
				if( 0 == LineNo ||
                    null == LineObject ||
                    null == BallObjects)
				{
					return 0;
				}
				return _state;
			}
			set
			{				
				// The value is stored even when unbound, and the visuals update on every
				// assignment, including an unchanged value.
				_state = value;
				OnUpdateLineState(_state);
			}
		}
				
		public winLineCtrl(int no = 0, GameObject line = null, GameObject[] balls = null)
		{
			LineNo = no;
			LineObject = line;
			BallObjects = balls;
		}
				
		private void OnUpdateLineState(int stateNo)
		{
			if( 0	== LineNo || 
				null == LineObject || 
				null == BallObjects
				)
			{
				return;
			}
						
			for( int i = 0; i < BallObjects.Length; ++i )
			{
                // Each ball needs at least two UISprite children, because index 1 is the tag
                // sprite. A ball with fewer throws IndexOutOfRangeException.
                UISprite[] uiSprites =  BallObjects[i].GetComponentsInChildren<UISprite>();
                if (uiSprites[1] != null)
                {
                    switch (stateNo)
                    {
                        case LINE_STATE_NORMAL:
                            uiSprites[1].spriteName = LINE_TAG_N;
                            break;
                        case LINE_STATE_LIGHT:
                            uiSprites[1].spriteName = LINE_TAG_L;
                            break;
                        case LINE_STATE_DARK:
                            uiSprites[1].spriteName = LINE_TAG_D;
                            break;
                        default:
                            uiSprites[1].spriteName = LINE_TAG_N;
                            break;
                    }
                }
            }
						
			// Only LINE_STATE_LIGHT shows the line. For example, State = LINE_STATE_DARK hides it
			// and gives the balls line_tag_back_d, and any unknown value is handled like normal.
			switch(stateNo)
			{
				case LINE_STATE_NORMAL:					
					LineObject.gameObject.SetActive(false);
					break;
				case LINE_STATE_LIGHT:
					LineObject.gameObject.SetActive(true);
                    break;
                case LINE_STATE_DARK:
					LineObject.gameObject.SetActive(false);
                    break;
                default:
                    LineObject.gameObject.SetActive(false);
					break;
				}
		}	
	}
}
