using UnityEngine;

namespace Game.Project.Player
{
	/// <summary>
	/// The values start at 1.
	/// </summary>
	public enum StoreType
    {
        GOLD = 1, 		//商城
        BONUS = 2, 		//红利商城
		VIP = 3 		//vip兑换商城
    }
}
