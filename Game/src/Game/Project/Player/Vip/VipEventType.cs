/*
 * Event code for VIP replies; ReplyTransfer = 1 is its only member.
 */
namespace Game.Project.Player.Vip
{
    public static class VipEventType
    {
        public const int ReplyTransfer = 1; // VIP轉換回應
    }
}
