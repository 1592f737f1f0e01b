/*
 * Gives mahjong action voice keys as upper-case strings with underscores dropped, e.g.
 * Concealed_Kong is "CONCEALEDKONG" and SelfDraw_Win is "SELFDRAWWIN"; the Be_ keys are separate
 * strings from their plain forms.
 */
using UnityEngine;
using Game.Project.Manager;

namespace Game.Project.Manager
{
	public static class VoiceActionType {
        public const string Chow = "CHOW";
        public const string Pong = "PONG";
        public const string Kong = "KONG";
        public const string Concealed_Kong = "CONCEALEDKONG";
        public const string Add_Kong = "ADDKONG";
        public const string Be_Chow = "BECHOW";
        public const string Be_Pong = "BEPONG";
        public const string Be_Kong = "BEKONG";
        public const string Ready_Hands = "READYHANDS";
        public const string Win = "WIN";
        public const string SelfDraw_Win = "SELFDRAWWIN";
        public const string Discard = "DISCARD";
    }
}
