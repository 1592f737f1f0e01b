/*
 * Shows every player's tiles for the round in a four-row scroll view; the panel is shown and
 * hidden by scaling rather than by deactivating. A click on the background fires a caller callback
 * once and then clears it.
 */
using Game.Common;
using Game.Project.Data;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Gui.Component
{
    public class UiMjRoundSettlementTiles : MonoBehaviour
    {
        public GameObject bgObj;
        public UjScrollView scrollView;

        private Action _bgCb;

        private void Start()
        {
            NGUITools.AddMissingComponent<UJUIEventListener>(bgObj).onClick = OnBtnClick;
        }
        /// <summary>
        /// Clears the callback and all rows, then hides the panel.
        /// </summary>
        public void Reset()
        {
            SetBgCb(null);
            SetPlayerTiles(null, null, null, null, null, null, null, null, null);
            Hide();
        }
        public void SetBgCb(Action btnCb)
        {
            _bgCb = btnCb;
        }
        /// <summary>
        /// Always fills four rows. A non-empty list is indexed by row and needs at least four
        /// entries, while a null or empty one gives every row empty values.
        /// </summary>
        public void SetPlayerTiles(List<string> nicknames, 
            List<int> roleIds, 
            List<List<uint>> handTiles, 
            List<List<uint>> flowerTiles, 
            List<List<uint>> openTiles, 
            List<List<UiMjTile.State>> openStates, 
            List<List<uint>> openKong4Tiles, 
            List<List<UiMjTile.State>> openKong4States,
            List<List<uint>> openKong4Pos)
        {
            scrollView.Reposition(null);
            scrollView.SetContent<UiMjPlayerTiles>(4, (uiItem, index) =>
            {
                uiItem.SetNickname(nicknames == null || nicknames.Count == 0 ? string.Empty : nicknames[index]);
                uiItem.SetMMIcon(roleIds == null || roleIds.Count == 0 ? 0 : roleIds[index]);
                // The hand-tile setter also gets the number of that player's open tiles; without
                // open tile data this number is 0.
                uiItem.SetHandTiles(handTiles == null || handTiles.Count == 0 ? null : handTiles[index],
                    openTiles == null || openTiles.Count == 0 ? 0 : openTiles[index].Count);
                uiItem.SetFlowerTiles(flowerTiles == null || flowerTiles.Count == 0 ? null : flowerTiles[index]);
                uiItem.SetOpenTiles(openTiles == null || openTiles.Count == 0 ? null : openTiles[index], 
                    openStates == null || openStates.Count == 0 ? null : openStates[index],
                    openKong4Tiles == null || openKong4Tiles.Count == 0 ? null : openKong4Tiles[index], 
                    openKong4States == null || openKong4States.Count == 0 ? null : openKong4States[index],
                    openKong4Pos == null || openKong4Pos.Count == 0 ? null : openKong4Pos[index]);
            });
        }
        public void Show()
        {
            transform.localScale = Vector3.one;
        }
        public void Hide()
        {
            transform.localScale = Vector3.zero;
        }
        /// <summary>
        /// The callback is cleared after it runs, so further background clicks do nothing until
        /// SetBgCb is called again.
        /// </summary>
        void OnBtnClick(GameObject obj)
        {
            if (obj == bgObj && _bgCb != null)
            {
                _bgCb();
                _bgCb = null;
            }
        }
    }
}
