/*
 * Controls a fixed list of tile widgets: it can reset, sleep or hide all of them, or fill them in
 * order from a list of tile numbers with a dark flag for each.
 */
using System.Collections.Generic;
using UnityEngine;
using TitanUtil;

namespace Game.Gui.Component
{
    public class UiMjSeaTiles : MonoBehaviour
    {
        public List<UiMjTile> sea;

        /// <summary>
        /// Unlike AllHide, this also clears the tile number and the background colour.
        /// </summary>
        public void AllReset()
        {
            for (int i = 0; i < sea.Count; i++)
            {
                sea[i].SetState(UiMjTile.State.NONE);
                sea[i].SetTile(0);
                sea[i].SetTileBgColor(Color.white);
            }
        }
        public void AllSleep()
        {
            for (int i = 0; i < sea.Count; i++)
            {
                sea[i].SetState(UiMjTile.State.SLEEP);
            }
        }
        public void AllHide()
        {
            for (int i = 0; i < sea.Count; i++)
            {
                sea[i].SetState(UiMjTile.State.NONE);
            }
        }
        /// <summary>
        /// If either list is empty, the widgets are left unchanged. Numbers beyond the widget count
        /// are logged and dropped. Widgets past the end of a shorter list keep their previous
        /// state, so clear them first with AllHide or AllReset. darkList is read at the same index,
        /// so it needs as many entries as are used from numList.
        /// </summary>
        public void SetTiles(List<uint> numList, List<bool> darkList)
        {
            if (numList.Count == 0 || darkList.Count == 0)
            {
                return;
            }
            if (numList.Count > sea.Count)
            {
                Log.Warn("Tile nums count is more than UI Obj count.(need:{0}, but remain {1}", numList.Count, sea.Count);
            }

            uint num = 0;
            bool dark = false;

            int j = 0;
            for (int i = 0; i < sea.Count; i++)
            {
                if (i >= numList.Count)
                {
                    break;
                }
                num = numList[j];
                dark = darkList[j];
                sea[i].SetState(UiMjTile.State.SLEEP);
                sea[i].SetTile(num);
                // Dark tiles get a gray background and all others white.
                sea[i].SetTileBgColor(dark ? Color.gray : Color.white);
                j++;
            }
        }
    }
}
