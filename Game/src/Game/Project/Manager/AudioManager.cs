/*
 * Static helpers for voice clips: one turns a game action name such as CHOW or PONG into a
 * two-part code string, and the other lists the clip names for a voice id. Both depend only on
 * their arguments.
 */
using UnityEngine;
using Game.Core.Asset;
using Game.Core.Audio;
using Game.Core.Common;

using System.Collections.Generic;

namespace Game.Project.Manager
{
	public sealed class AudioManager 
	{
		private static Dictionary<string, int> _voiceDic;
		
        /// <summary>
        /// KONG and ADDKONG share a code, and any other input, null included, falls to the default
        /// "9,9".
        /// </summary>
        public static string SwitchVoiceType(string action)
        {
            string s = null;
            switch (action)
            {
                case "CHOW":
                    s = "2,1";
                    break;
                case "PONG":
                    s = "2,2";
                    break;

                case "KONG":
                case "ADDKONG":
                    s = "2,3";
                    break;

                case "CONCEALEDKONG":
                    s = "2,4";
                    break;

                case "BECHOW":
                    s = "2,11";
                    break;

                case "BEPONG":
                    s = "2,12";
                    break;

                case "BEKONG":
                    s = "2,13";
                    break;

                case "READYHANDS":
                    s = "2,5";
                    break;
                case "WIN":
                    s = "3,2";
                    break;

                case "SELFDRAWWIN":
                    s = "3,1";
                    break;

                default:
                    s = "9,9";
                    break;
            }
            return s;
        }

		/// <summary>
		/// Builds 44 names per voice id: 27 + 7 with i = 1, 5 + 3 with i = 2 and 2 with i = 3,
		/// always ending in "_1".
		/// </summary>
		public static List<string> VoiceNameList(int voiceId)
		{
			List<string> voiceList = new List<string>();

			string fileName = null;
			string format = "mj_{0}_{1}_{2}{3}_1";
			for (int i=1; i<=3; i++) { 
				if (i == 1) {
					for (int j=1; j<=4; j++) { 
						if (j == 4) {
							for (int k=1; k<=7; k++) { 
								fileName = string.Format(format, voiceId, i, j, k);
								voiceList.Add(fileName);
							}
						} else {
							for (int k=1; k<=9; k++) { 
								fileName = string.Format(format, voiceId, i, j, k);
								voiceList.Add(fileName);
							}
						}
					}
				} else if (i == 2) {
					for (int k=1; k<=5; k++) { 
						// A null argument formats as an empty string, so the third slot
						// disappears: voiceId 5 with k = 3 gives "mj_5_2_3_1".
						fileName = string.Format(format, voiceId, i, null, k);
						voiceList.Add(fileName);
					}
					for (int k=1; k<=3; k++) { 
						fileName = string.Format(format, voiceId, i, 1, k);
						voiceList.Add(fileName);
					}
				} else {
					for (int k=1; k<=2; k++) { 
						fileName = string.Format(format, voiceId, i, null, k);
						voiceList.Add(fileName);
					}
				}
			}

			return voiceList;
		} 
	}
}
