namespace Game.Project.Utils
{
    /// <summary>
    /// Event ids the game reports to PartyTrack (install tracking). PartyTrack numbers each event per
    /// app and platform; the ids registered for this game are not in the project, so they are
    /// numbered here by platform and event: Android 1xx, iOS 2xx.
    /// </summary>
    public static class PartyDef
    {
        public enum OS
        {
            Android = 1,
            iOS = 2,
        }

        public enum PartyEvent
        {
            CreateName = 1,
        }

        public static int GetPartyEventID(OS os, PartyEvent partyEvent)
        {
            return (int)os * 100 + (int)partyEvent;
        }
    }
}
