namespace Game.Project.Player.Naming
{
    /// <summary>
    /// The player's naming part; PlayerData only creates it (the name is asked with CreateName and
    /// answered by ReplyCreateName, see NamingExceptionNo).
    /// </summary>
    public class PlayerNaming
    {
    }
}
