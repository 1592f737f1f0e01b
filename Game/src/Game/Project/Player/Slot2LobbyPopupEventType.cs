using UnityEngine;

namespace Game.Project.Player
{
    /// <summary>
    /// Slot2 在大廳的彈出視窗的事件紀錄
    /// </summary>
	public static class Slot2LobbyPopupEventType
    {
        /// <summary>
        /// A single event ID raised when the popup closes.
        /// </summary>
        public const int PopupClosed = 1;
	}
}
