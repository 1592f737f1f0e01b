namespace Game.Project.Events
{
    /// <summary>
    /// Event ids shared by the lobby popup managers (Mj/Slot1/Slot2/PlatformLobbyPopupEventType).
    /// </summary>
    public static class PopupManagerEvent
    {
        public const int LOBBY_POPUP_CLOSED = Player.MjLobbyPopupEventType.PopupClosed;
    }
}
