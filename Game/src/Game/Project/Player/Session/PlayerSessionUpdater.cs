using UnityEngine;

namespace Game.Project.Player.Session
{
    /// <summary>
    /// Gives the session its per-frame tick (establish timeout, heartbeat) from a kept object.
    /// </summary>
    public class PlayerSessionUpdater : MonoBehaviour
    {
        public PlayerSession Session;

        void Update()
        {
            if (Session != null)
            {
                Session.Tick();
            }
        }
    }
}
