/*
 * Holds what a mahjong player may do at a decision point: for each action type a collection of
 * tile values, or a flag for WIN and PASS, all starting empty and filled from outside. Exist
 * reports whether one action is available from its collection or flag, and ActionTypeNum walks
 * _checkTypeOrder and returns the first available action as an int, or -1. The Number enum gives
 * names for those returned ints, and Clear resets the collections and flags that Exist reads so
 * the instance can be reused for the next decision.
 */
using System.Collections.Generic;
using Game.Core.Common;

namespace Game.Project.Mj
{

    public class Directive
    {
        /// <summary>
        /// ActionTypeNum's values (MjDefine.ActionType) as the table names them: KONG is the kong
        /// on a discard, EXPOSED_KONG the one from the hand.
        /// </summary>
        public enum Number : int {
            CHOW = MjDefine.ActionType.CHOW,
            PONG = MjDefine.ActionType.PONG,
            KONG = MjDefine.ActionType.EXPOSED_KONG,
            EXPOSED_KONG = MjDefine.ActionType.CONCEALED_KONG,
            READY_HANDS = MjDefine.ActionType.READY_HANDS,
            WIN = MjDefine.ActionType.WIN,
            ADD_KONG = MjDefine.ActionType.ADD_KONG,
            PASS = MjDefine.ActionType.PASS,
        }

        //---------------------------------------------------------------------CLASS METHODS
        private List<MjDefine.ActionType> _checkTypeOrder;
        public Directive()
        {            
            // Priority for ActionTypeNum: WIN first, then concealed and added kong, ready hands,
            // chow, pong, exposed kong, discard, and PASS last. Example: with Win true and Pong
            // holding a tile, ActionTypeNum returns (int)WIN.
            _checkTypeOrder = new List<MjDefine.ActionType>(){
                MjDefine.ActionType.WIN, 
                MjDefine.ActionType.CONCEALED_KONG, 
                MjDefine.ActionType.ADD_KONG, 
                MjDefine.ActionType.READY_HANDS, 
                MjDefine.ActionType.CHOW, 
                MjDefine.ActionType.PONG, 
                MjDefine.ActionType.EXPOSED_KONG, 
                MjDefine.ActionType.DISCARD, 
                MjDefine.ActionType.PASS
            };

            // Chow holds one inner list per possible chow, since each option uses several tiles.
            Chow = new List<List<uint>>();
            Pong = new List<uint>();
            ExposedKong = new List<uint>();
            CanceledKong = new List<uint>();
            // ReadyHands maps a uint key to a list of values; Exist counts it as available when it
            // has any entry.
            ReadyHands = new Dictionary<uint, List<uint>>();
            Win = false;
            AddKong = new List<uint>();
            Discard = new List<uint>();
            Pass = false;
            ReadyHandsForDiscard = new Dictionary<uint, List<uint>>();
        }
        
        // 各動作能使用的資料
        public List<List<uint>> Chow {
			get;
			set;
        }
		public List<uint> Pong {
			get;
			set;
		}
		public List<uint> ExposedKong {
			get;
			set;
		}

        public List < uint > CanceledKong{
			get;
			set;
        }

		public Dictionary<uint, List<uint>> ReadyHands {
			get;
			set;
		}

		public bool Win {
			get;
			set;
        }
		public List<uint> AddKong {
			get;
			set;
        }
		public List<uint> Discard {
			get;
			set;
        }
		public bool Pass {
			get;
			set;
        }
        public Dictionary<uint,List<uint>> ReadyHandsForDiscard {
			get;
			set;
        }

		// 清空
        public void Clear()
        {
            Chow.Clear();
            Pong.Clear();
            ExposedKong.Clear();
            CanceledKong.Clear();
            ReadyHands.Clear();
            Win = false;
            AddKong.Clear();
            Discard.Clear();
            Pass = false;
        }

        // 判斷是否可做指定動作
		public bool Exist(MjDefine.ActionType actionType) {
			switch(actionType) {
				case MjDefine.ActionType.CHOW:  
				return Chow.Count > 0;
				case MjDefine.ActionType.PONG:  
				return Pong.Count > 0;
				case MjDefine.ActionType.EXPOSED_KONG:  
				return ExposedKong.Count > 0;
				case MjDefine.ActionType.CONCEALED_KONG:  
				return CanceledKong.Count > 0;
				case MjDefine.ActionType.READY_HANDS:  
				return ReadyHands.Count > 0;
				case MjDefine.ActionType.WIN:  
				return Win;
				case MjDefine.ActionType.ADD_KONG:  
				return AddKong.Count > 0;
				case MjDefine.ActionType.DISCARD:  
				return Discard.Count > 0;
				case MjDefine.ActionType.PASS:  
				return Pass;
                default:
					return false;
			}
		}

        // 取得目前有做的咚作
        public int ActionTypeNum()
        {
            // Stays -1 when no action in _checkTypeOrder is available, e.g. right after Clear.
            int result = -1;
            MjDefine.ActionType type;

            for (var i = 0; i < _checkTypeOrder.Count; i++)
            {
                type = _checkTypeOrder[i];
                if (Exist(type))
				{
					result = (int)type;
                    break;
				}
            }
            return result;
        }
	}// end of class

}
