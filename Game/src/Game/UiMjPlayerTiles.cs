/*
 * Renders another player's public tiles, such as a name, a role icon, hand tiles, flower tiles and
 * melds, onto fixed slot lists that are filled in the inspector. Each setter walks all of its
 * slots, shows the ones that have data and hides or blanks the rest, so it can be called again at
 * any time with new data and leaves no stale tiles.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;

namespace Game
{
    namespace Gui
    {
        namespace Component
        {
            public class UiMjPlayerTiles : MonoBehaviour
            {
                /// <summary>
                /// Serializable so that pairs of face sprite and background sprite can be assigned
                /// per slot in the inspector. Both are shown or hidden together.
                /// </summary>
                [Serializable]
                public class Tile
                {
                    public UISprite icon;
                    public UISprite iconBg;
                }

                public UILabel nickname;
                public UISprite icon;
                public List<Tile> hands;
                public List<Tile> flowers;
                public List<UiMjTile> opens;
                public List<UiMjTile> openKongs;

                public void SetNickname(string nickname)
                {
                    if (this.nickname == null)
                    {
                        return;
                    }

                    this.nickname.text = nickname;
                }

                public void SetMMIcon(int roleId)
                {
                    if (this.icon == null)
                    {
                        return;
                    }

                    // A roleId of 0 hides the icon instead of looking up an atlas sprite.
                    if (roleId == 0)
                    {
                        this.icon.enabled = false;
                    }
                    else
                    {
                        this.icon.enabled = true;
                        GameFunc.SetMMIconAtlas(this.icon, roleId);
                    }
                }

                /// <summary>
                /// beginIndex skips that many leading slots, and tileNums then fill the slots after
                /// it in order.
                /// </summary>
                public void SetHandTiles(List<uint> tileNums, int beginIndex)
                {
                    if (hands.Count == 0)
                    {
                        return;
                    }

                    Tile tile = null;
                    if (tileNums == null || tileNums.Count == 0)
                    {
                        for (int i = 0; i < hands.Count; i++)
                        {
                            tile = hands[i];
                            tile.icon.enabled = false;
                            tile.iconBg.enabled = false;
                        }
                    }
                    else
                    {
                        int index = 0;
                        for (int i = 0; i < hands.Count; i++)
                        {
                            tile = hands[i];
                            // A slot at or after beginIndex still uses up a list entry even when
                            // the value is 0. Example: 14 slots, beginIndex 2, tileNums [11,0,23]:
                            // slots 0 and 1 hidden, slot 2 shows 11, slot 3 hidden, slot 4 shows
                            // 23, slots 5 to 13 hidden.
                            if (i < beginIndex || index >= tileNums.Count)
                            {
                                tile.icon.enabled = false;
                                tile.iconBg.enabled = false;
                            }
                            else
                            {
                                uint num = tileNums[index];
                                // For a uint this is true only for 0.
                                if (num <= 0)
                                {
                                    tile.icon.enabled = false;
                                    tile.iconBg.enabled = false;
                                }
                                else
                                {
                                    tile.icon.enabled = true;
                                    tile.iconBg.enabled = true;
                                    tile.icon.spriteName = string.Format("set_main_face_{0}", num);
                                }

                                index++;
                            }
                        }
                    }
                }

                public void SetFlowerTiles(List<uint> tileNums)
                {
                    if (flowers.Count == 0)
                    {
                        return;
                    }

                    Tile tile = null;
                    if (tileNums == null || tileNums.Count == 0)
                    {
                        for (int i = 0; i < flowers.Count; i++)
                        {
                            tile = flowers[i];
                            tile.icon.enabled = false;
                            tile.iconBg.enabled = false;
                        }
                    }
                    else
                    {
                        // Flower slot i takes tileNums[i] directly, with no offset. Entries beyond
                        // the slot count are ignored.
                        for (int i = 0; i < flowers.Count; i++)
                        {
                            tile = flowers[i];
                            if (tileNums.Count < (i + 1))
                            {
                                tile.icon.enabled = false;
                                tile.iconBg.enabled = false;
                            }
                            else
                            {
                                uint num = tileNums[i];
                                if (num <= 0)
                                {
                                    tile.icon.enabled = false;
                                    tile.iconBg.enabled = false;
                                }
                                else
                                {
                                    tile.icon.enabled = true;
                                    tile.iconBg.enabled = true;
                                    tile.icon.spriteName = string.Format("set_main_face_{0}", num);
                                }
                            }
                        }
                    }
                }

                public void SetOpenTiles(List<uint> openTiles, List<UiMjTile.State> openStates,
                    List<uint> openKong4Tiles, List<UiMjTile.State> openKong4States, List<uint> openkong4Pos)
                {
                    //清除牌
                    if (openTiles == null || openStates == null)
                    {
                        for (int i = 0; i < opens.Count; i++)
                        {
                            UiMjTile tile = opens[i];
                            tile.SetTile(0);
                            tile.SetState(UiMjTile.State.NONE);
                        }

                        for (int i = 0; i < openKongs.Count; i++)
                        {
                            UiMjTile tile = openKongs[i];
                            tile.SetTile(0);
                            tile.SetState(UiMjTile.State.NONE);
                        }

                        return;
                    }

                    if (openTiles.Count == 0 || openStates.Count == 0)
                    {
                        for (int i = 0; i < opens.Count; i++)
                        {
                            UiMjTile tile = opens[i];
                            tile.SetTile(0);
                            tile.SetState(UiMjTile.State.NONE);
                        }

                        for (int i = 0; i < openKongs.Count; i++)
                        {
                            UiMjTile tile = openKongs[i];
                            tile.SetTile(0);
                            tile.SetState(UiMjTile.State.NONE);
                        }

                        return;
                    }

                    //具体数据
                    UiMjTile openTile = null;
                    for (int i = 0; i < opens.Count; i++)
                    {
                        openTile = opens[i];
                        // openStates must be at least as long as openTiles, since both are read by
                        // the same index.
                        if (i >= openTiles.Count)
                        {
                            openTile.SetTile(0);
                            openTile.SetState(UiMjTile.State.NONE);
                        }
                        else
                        {
                            openTile.SetTile(openTiles[i]);
                            openTile.SetState(openStates[i]);
                        }
                    }

                    // index walks openKong4Tiles and openKong4States in slot order, whatever order
                    // openkong4Pos lists the positions in.
                    int index = 0;
                    for (int i = 0; i < openKongs.Count; i++)
                    {
                        openTile = openKongs[i];
                        // openkong4Pos must be non-null here. Example: openkong4Pos [1,3] with
                        // kong tiles [a,b] puts a in slot 1 and b in slot 3, and blanks the other
                        // slots.
                        if (!openkong4Pos.Contains((uint)i))
                        {
                            openTile.SetTile(0);
                            openTile.SetState(UiMjTile.State.NONE);
                        }
                        else
                        {
                            openTile.SetTile(openKong4Tiles[index]);
                            openTile.SetState(openKong4States[index]);
                            index++;
                        }
                    }
                }
            }
        }
    }
}
