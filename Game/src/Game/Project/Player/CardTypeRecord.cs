namespace Game.Project.Player {

	/// <summary>
	/// One win counter per scoring hand. The number in each trailing comment is that hand's type
	/// id.
	/// </summary>
	internal class CardTypeRecord
	{
		public uint ConcealedHand;			//暗槓(4)
		public uint RobKong;				//搶槓(5)
		public uint LastDrawnTile;			//海底撈月(6)
		public uint ExtraTileWin;			//嶺上開花(7)
		public uint AllPickups;				//不求人(11)
		public uint ThreeConcealedPongs;	//三暗刻(12)
		public uint AllPongs;				//碰碰胡(13)
		public uint SmallThreeDragons;		//小三元(14)
		public uint MixOneSuit;				//混一色(15)
		public uint EarthlyHand;			//地胡(16)
		public uint FourConcealedPongs;		//四暗刻(17)
		public uint BigThreeDragons;		//大三元(18)
		public uint PureSame;				//清一色(19)
		public uint PureHonors;				//字一色(20)
		public uint SmallFourWinds;			//小四喜(21)
		public uint EightBonus;				//八花(22)
		public uint SevneBonusVSBonus;		//七搶一(23)
		public uint HeavenlyHand;			//天胡(24)
		public uint BigFourWinds;			//大四喜(25)
		public uint HumanWin;				//人和(26)
		public uint EarthlyWin;				//地和(27)
		public uint HeavenlyWin;			//天和(28)
	}
}
