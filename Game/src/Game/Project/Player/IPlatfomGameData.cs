using Game.Core.Common;

namespace Game.Project.Player
{
    /// <summary>
    /// 平台游戏数据基类
    /// </summary>
    public class IPlatfomGameData : SingletonBase<IPlatfomGameData>
    {

    }
}
