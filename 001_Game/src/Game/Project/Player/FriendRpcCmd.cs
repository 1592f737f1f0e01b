namespace Game.Project.Player
{
    /// <summary>
    /// FriendsServerCmd requests (odd; FriendsClientCmd answers each with the next number).
    /// CheckHasNewInvitation is answered with the invitation remind flag (16).
    /// </summary>
    public enum RpcID : uint
    {
        CheckHasNewInvitation = 15,
    }
}

namespace Team.Defs
{
    /// <summary>
    /// FriendsServerCmd request that ends a friendship (answered by the delete-friend reply, 4).
    /// </summary>
    public enum Cmd : uint
    {
        FRIENDS_FRIENDSHIP_QUIT_CMD = 3,
    }
}
