/*
 * Numbers derby race types and jackpot outcomes from 1; neither enum names 0, their default.
 */
using UnityEngine;

namespace Game.Project.Player
{
	public enum DerbyRacingType
    {
        Normal = 1,
		DoubleLine = 2,
        GodHorse = 3,
        DoubleOdds = 4,
    }

	public enum DerbyJpType
    {
        NoneTicket = 1,
        NoneBingo = 2,
        Jp = 3,
        Star = 4
    }
}
