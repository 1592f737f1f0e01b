namespace Game.Project.Player.Vip
{
    /// <summary>
    /// VIP state the lobby reads: whether the VIP certificate is to be shown, and whether this is
    /// the first login of the month (set by ReplyShowVipCertificate).
    /// </summary>
    public class VipData
    {
        public bool ShowVipCertificate { get; set; }

        public bool FirstLoginThisMonth { get; set; }
    }
}
