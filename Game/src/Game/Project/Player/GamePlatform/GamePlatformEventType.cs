/*
 * Numbers two platform events: info deployed 1 and info update 2.
 */
using UnityEngine;

namespace Game.Project.Player.GamePlatform
{
	public static class GamePlatformEventType
    {
        public const int DeployPlatformInfoDone = 1;
        public const int UpdatePlatformInfo = 2;
	}
}
