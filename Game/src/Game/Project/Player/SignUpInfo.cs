/*
 * Holds one settable value named for the latest sign-up table ID.
 */
namespace Game.Project.Player
{
    public class SignUpInfo
    {
        public SignUpInfo()
        {
        }

        public uint LatestSignUpTableId { get; set; }
    }
}
