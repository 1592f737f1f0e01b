/*
 * Maps each lobby scene name to its button-name array from ButtonNameDefine and lists the same
 * four scene names in SceneType, both built once in the static constructor.
 */
using Game.Core.Common;
using System.Collections.Generic;

namespace Game.Project.Definition
{
    /// <summary>
    /// 各場景所包含的按鈕常數
    /// </summary>
    public static class ButtonPlatformDefine
    {
        #region Platform
        /// <summary>
        /// 按鈕名稱與場景包含按鈕tittle字典
        /// </summary>
        public static Dictionary<string, string[]> BTN_PLATFORM_DEFINE;
        /// <summary>
        /// 場景種類
        /// </summary>
        public static string[] SceneType;
        static ButtonPlatformDefine()
        {
            Dictionary<string, string[]> btnDefine = new Dictionary<string, string[]>();
            // The dictionary holds references to ButtonNameDefine's public arrays, so changes to
            // those arrays show up here; Add throws on a duplicate scene name.
            btnDefine.Add("platformlobby", ButtonNameDefine.PLATFORM_TITLE_BTN);
            btnDefine.Add("lobby", ButtonNameDefine.MJ_TITLE_BTN);
            btnDefine.Add("slot1lobby", ButtonNameDefine.SLOT1_TITLE_BTN);
            btnDefine.Add("slot2lobby", ButtonNameDefine.SLOT2_TITLE_BTN);
            BTN_PLATFORM_DEFINE = btnDefine;
            // SceneType repeats the dictionary keys in the same order, so a scene added to one
            // should be added to the other.
            SceneType = new string[]
            {
                "platformlobby",
                "lobby",
                "slot1lobby",
                "slot2lobby",
            };
        }
        #endregion
    }
}
