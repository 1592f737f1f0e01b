/*
 * GM commands start with "/"; output colours are six-digit hex codes with no leading #.
 */
using UnityEngine;

namespace Game.Project.Player.Gm
{
	public static class GmCmdDefine {
        public const string CMD_IDENTIFIER = "/";
        public const string CMD_DESCRIPTION = "";
        public const string CMD_HELPTEXT = "";

        public const string CMD_SUCCESS_OUTPUT_COLOR_CODE = "FFFFFF";
        public const string CMD_ERROR_OUTPUT_COLOR_CODE = "FF0000";
	}
}
