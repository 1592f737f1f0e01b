/*
 * When invoked, dispatches event 4 on the player Info event channel with no arguments.
 */
namespace SolbeNix
{
    using Game.Core.Common;
    using Game.Project;

    public sealed class Login_InitName : Login_InitNameRT
    {
        protected override void Invoke()
        {
            SingletonBase<PlayerData>.Instance.Info.Event.Dispatch(4);
        }
    }
}
