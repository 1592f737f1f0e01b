using Game.Core.Common;
using Game.Project.Player;

namespace Game.Project
{
    /// <summary>
    /// Shorthand of the derby widgets for the player's platform game data.
    /// </summary>
    public static class PD
    {
        public static T GetPlatformGameData<T>() where T : IPlatfomGameData
        {
            return SingletonBase<PlayerData>.Instance.GetPlatformGameData<T>();
        }
    }
}
