// Stand-in for the PartyTrack install-tracking SDK (no tracking service): the events the game sends
// are kept in order and printed.
using System.Collections.Generic;
using UnityEngine;

public class PartyTrackPlatform
{
    private static PartyTrackPlatform _instance;
    private readonly List<int> _sentEvents = new List<int>();

    public static PartyTrackPlatform Instance()
    {
        if (_instance == null)
            _instance = new PartyTrackPlatform();
        return _instance;
    }

    public void SendEvent(int eventId)
    {
        _sentEvents.Add(eventId);
        Debug.Log("[PartyTrack] event " + eventId + " (" + _sentEvents.Count + " sent)");
    }
}
