/*
 * Holds one event id, 1, for the platform lobby popup closing.
 */
using UnityEngine;

namespace Game.Project.Player
{
	public static class PlatformLobbyPopupEventType
    {
        public const int PopupClosed = 1;
	}
}
