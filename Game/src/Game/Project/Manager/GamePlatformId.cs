using Game.Project.Player.GamePlatform;

namespace Game.Project.Manager
{
    /// <summary>
    /// The platform a player is on after login: the platform lobby or the mahjong game.
    /// </summary>
    public enum GamePlatformId : uint
    {
        Lobby = (uint)GamePlatformEnum.Lobby,
        Game = (uint)GamePlatformEnum.Mahjong,
    }
}
