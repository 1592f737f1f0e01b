namespace Game.Project.Player.Gm
{
    /// <summary>
    /// The player's GM part; PlayerData only creates it (GM commands go out as GMCmd, see
    /// GmCmdDefine).
    /// </summary>
    public class PlayerGm
    {
    }
}
