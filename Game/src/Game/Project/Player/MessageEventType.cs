/*
 * Numbers message events 1 to 6: list and history replies, deletion, a full item box, a confirm
 * error and a count update.
 */
using UnityEngine;

namespace Game.Project.Player
{
    public static class MessageEventType
    {
        public const int ReplyMessageList = 1;
        public const int ReplyMessageHistory = 2;
        public const int DeleteMessageSuccess = 3;
		public const int ItemBoxIsFull = 4;
		public const int ReplyMessageConfirmError = 5;
		public const int MessageCountUpdate = 6;
	}
}
