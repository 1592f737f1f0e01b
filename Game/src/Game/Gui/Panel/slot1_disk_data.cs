/*
 * Holds one slot1 spin result: the reward case that applied, the main line and the other paying
 * lines with their rewards, the disk values and the amount won. The constructor starts the lists
 * empty and the numbers at zero.
 */
using System.Collections.Generic;

using Game.Core.Common;

namespace Game.Gui.Panel
{
	public class slot1_disk_data
	{	
		public const int reward_case_jp1 = 1;
		public const int reward_case_jp2 = 2;
		public const int reward_case_bonus1 = 10;
		public const int reward_case_bonus2 = 11;
		public const int reward_case_bonus3 = 12;
		public const int reward_case_scater = 20;
		public const int reward_case_normal = 30;
		public const int reward_case_none = 40;
		
		public int rewardCase;
		public int mainLine;
		public List<int> line;
		
		public List<int> lineReward;
		public List<int> disk;
		
		public long winMoney;
		
		public slot1_disk_data(){
			rewardCase = 0;
			mainLine = 0;
			line = new List<int>();
			lineReward = new List<int>();
			disk = new List<int>();
			winMoney = 0;
		}
	}
}
