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

    /// <summary>
    /// The "option" of a reply to a friend invitation (FriendsServerCmd 7): accept or refuse.
    /// </summary>
    public enum CREQ
    {
        EBOOL_TYPE_NO = 0,
        EBOOL_TYPE_YES = 1,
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
