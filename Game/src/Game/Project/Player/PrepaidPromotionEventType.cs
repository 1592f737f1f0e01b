/*
 * Holds one event id, 1, for showing the prepaid promotion.
 */
using UnityEngine;

namespace Game.Project.Player
{
	public static class PrepaidPromotionEventType
    {
        public const int ShowPromotion = 1;
	}
}
