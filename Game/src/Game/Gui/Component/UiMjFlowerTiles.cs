/*
 * Drives a fixed row of flower tile views. AllReset hides every slot and sets its tile to 0,
 * AllSleep lays every slot flat, and AllHide hides them without changing their tiles. SetTile lays
 * one slot flat with a tile number, and SetTiles fills slots in order from index 0.
 */
using System;
using System.Collections.Generic;
using TitanUtil;
using UnityEngine;

namespace Game.Gui.Component {

    /// <summary>
    /// 花磚.
    /// </summary>
    public class UiMjFlowerTiles : MonoBehaviour {

        public List<UiMjTile> flower;

        /// <summary>
        /// 全部重製.
        /// </summary>
        public void AllReset() {
            for (int i = 0; i < this.flower.Count; ++i) {
                flower[i].SetState(UiMjTile.State.NONE);
                flower[i].SetTile(0);
            }
        }

        /// <summary>
        /// 全部平放.
        /// </summary>
        public void AllSleep() {
            for (int i = 0; i < flower.Count; ++i) {
                flower[i].SetState(UiMjTile.State.SLEEP);
            }
        }

        /// <summary>
        /// 全部不顯示.
        /// </summary>
        public void AllHide() {
            for (int i = 0; i < flower.Count; ++i) {
                flower[i].SetState(UiMjTile.State.NONE);
            }
        }

        /// <summary>
        /// 設定指定磚牌.
        /// </summary>
        public void SetTile(int tileIndex, uint tileNum) {
            // Only the upper bound is checked; a negative index is passed on to the list.
            if( tileIndex >= flower.Count) {
                Log.Warn("tileIndex is not correct : {0}", tileIndex);
                return;
            }

            flower[tileIndex].SetState(UiMjTile.State.SLEEP);
            flower[tileIndex].SetTile(tileNum);
        }

        /// <summary>
        /// 設定多張磚牌.
        /// </summary>
        public void SetTiles(List<uint> numList) {
            // An empty list leaves the current tiles unchanged.
            if ( numList.Count == 0) return;
            // Extra numbers are dropped after the warning: 10 numbers with 8 slots show the first
            // 8.
            if (numList.Count > this.flower.Count) {
                Log.Warn("Tile nums is not equal to UI Obj count.(need:{0}, but remain {1}", numList.Count, this.flower.Count);
            }
            uint num = 0;
            int tempIndex = 0; // 獨立計算的容器索引
            for (int i = 0; i < this.flower.Count; ++i) {

                // Slots past the end of the list keep their earlier state: 3 numbers into 8 slots
                // set only slots 0 to 2.
                if (i >= numList.Count) break;

                // tempIndex advances with i, so it always equals i here.
                num = numList[tempIndex];
                SetTile(i, num);

                ++tempIndex;
            }
        }
    }


}
