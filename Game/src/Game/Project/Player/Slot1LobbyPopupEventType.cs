using UnityEngine;

namespace Game.Project.Player
{
    /// <summary>
    /// Slot1 在大廳的彈出視窗的事件紀錄
    /// </summary>
	public static class Slot1LobbyPopupEventType
    {
        /// <summary>
        /// A single event ID raised when the popup closes.
        /// </summary>
        public const int PopupClosed = 1;
	}
}
