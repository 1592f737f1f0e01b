using System.Collections.Generic;

namespace Game.Project.Utils
{
    /// <summary>
    /// PartyTrack event ids of the game, registered per store platform.
    /// </summary>
    public static class PartyDef
    {
        public enum OS
        {
            Android,
        }

        public enum PartyEvent
        {
            CreateName,
        }

        private static readonly Dictionary<OS, Dictionary<PartyEvent, int>> _eventIds = new Dictionary<OS, Dictionary<PartyEvent, int>>
        {
            { OS.Android, new Dictionary<PartyEvent, int> { { PartyEvent.CreateName, 1 } } },
        };

        /// <summary>
        /// The event's id on that platform; 0 when it has none.
        /// </summary>
        public static int GetPartyEventID(OS os, PartyEvent partyEvent)
        {
            Dictionary<PartyEvent, int> ids;
            int id;
            if (_eventIds.TryGetValue(os, out ids) && ids.TryGetValue(partyEvent, out id))
            {
                return id;
            }
            return 0;
        }
    }
}
