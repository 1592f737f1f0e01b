/*
 * Builds GUI asset folder paths on each read from FilePath.GuiPath, with most atlas folders nested
 * under ATLASROOT. Three properties switch on GameRuntime.LoadFromAbd. Nothing is cached, so a
 * change to either input shows on the next read.
 */
using UnityEngine;
using Game.Core.Common;

namespace Game.Core.Gui {
    public class GuiPathDefine {
        public GuiPathDefine() {
        }

        public static string PANELROOT
        {
            get
            {
                // LoadFromAbd false gives GuiPath/prefabs/panels; true gives
                // GuiPath/prefabs/process.
                if (GameRuntime.LoadFromAbd == false)
                {
                    return string.Format("{0}/prefabs/panels", FilePath.GuiPath);
                }
                else
                {
                    return string.Format("{0}/prefabs/process", FilePath.GuiPath);
                }
            }
        }           // atlas
        public static string ATLASROOT
        {
            get
            {
                // Base for most folders below: GuiPath/atlases.
                return string.Format("{0}/atlases", FilePath.GuiPath);
            }
        }

        // character
        public static string CHARACTERROOT
        {
            get
            {
                // Nests under ATLASROOT, so the character folders resolve to
                // GuiPath/atlases/character and below; for example, CHARACTERICONROOT is
                // GuiPath/atlases/character/icon.
                return string.Format("{0}/character", ATLASROOT);
            }
        }

        public static string CHARACTERICONROOT
        {
            get
            {
                return string.Format("{0}/icon", CHARACTERROOT);

            }
        }

        public static string CHARACTERHALFREPLACEROOT
        {
            get
            {
                // LoadFromAbd false gives ATLASROOT/photo; true drops the subfolder and returns
                // ATLASROOT itself.
                if (GameRuntime.LoadFromAbd == false)
                {
                    return string.Format("{0}/photo", ATLASROOT);
                }
                else
                {
                    return string.Format("{0}", ATLASROOT);
                }
            }
        }

        public static string CHARACTERHALFFIRSTROOT
        {
            get
            {
                // Resolves to GuiPath/atlases/character/halffirst, a sibling of half, full and
                // half_ingame.
                return string.Format("{0}/halffirst", CHARACTERROOT);
            }
        }

        public static string CHARACTERHALFROOT
        {
            get
            {
                return string.Format("{0}/half", CHARACTERROOT);
            }
        }

        public static string CHARACTERFULLROOT
        {
            get
            {
                return string.Format("{0}/full", CHARACTERROOT);

            }
        }

        public static string CHARACTERHALFINGAMEROOT
        {
            get
            {
                return string.Format("{0}/half_ingame", CHARACTERROOT);
            }
        }

        public static string DICETHROWROOT
        {
            get
            {
                // Same switch as CHARACTERHALFREPLACEROOT: ATLASROOT/dice_throw when false,
                // ATLASROOT when true.
                if (GameRuntime.LoadFromAbd == false)
                {
                    return string.Format("{0}/dice_throw", ATLASROOT);
                }
                else
                {
                    return string.Format("{0}", ATLASROOT);
                }
            }
        }

        public static string INITROOT
        {
            get
            {
                // Spelled out from GuiPath rather than ATLASROOT, but resolves to the same folder
                // as ATLASROOT/init.
                return string.Format("{0}/atlases/init", FilePath.GuiPath);
            }
        }

        public static string PREPAIDPROMOTIONROOT
        {
            get
            {
                // Like the ad, event_ad and deposit_title folders, one level under ATLASROOT with
                // no mode switch.
                return string.Format("{0}/prepaid_promotion", ATLASROOT);
            }
        }

        public static string ADROOT
        {
            get
            {
                return string.Format("{0}/ad", ATLASROOT);
            }
        }

        public static string EVENTADROOT
        {
            get
            {
                return string.Format("{0}/event_ad", ATLASROOT);
            }
        }

        public static string FONTROOT
        {
            get
            {
                // Fonts and the UI root sit directly under GuiPath, not under the atlas folder.
                return string.Format("{0}/fonts",  FilePath.GuiPath);
            }
        }

        public static string UIROOTROOT
        {
            get
            {
                return string.Format("{0}/ui_root", FilePath.GuiPath);
            }
        }

        public static string DEPOSITROOT
        {
            get
            {
                return string.Format("{0}/deposit_title", ATLASROOT);
            }
        }

        public static string RACECOURSEROOT
        {
            get
            {
                // A fixed relative path, independent of GuiPath and of LoadFromAbd; the format
                // call has no placeholders.
                return string.Format("art/scene");
            }
        }

        public static string TITLEROOT
        {
            get
            {
                // Resolves to GuiPath/atlases/title_icon.
                return string.Format("{0}/title_icon", ATLASROOT);
            }
        }
    }
}
