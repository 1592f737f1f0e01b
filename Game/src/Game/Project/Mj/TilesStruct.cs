/*
 * Holds one player's mahjong tile lists, which callers read and write directly through public
 * fields. The hand starts as placeholders and changes through removals, partial sorts and the
 * flower pass. For playerTypeId 1 the flower pass rebuilds both flower lists from the hand. For
 * any other type, flowerList is rebuilt from firstFlower, which must already be filled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TitanUtil;

namespace Game.Project.Mj
{
    public class TilesStruct
    {

        public uint playerTypeId;

        /// <summary>
        /// Each entry is a pair [1-based original hand position, tile], as built by
        /// HandTilesFillFlower.
        /// </summary>
        public List<List<uint>> firstFlower = new List<List<uint>>();

        public List<uint> handList = new List<uint>();

        public List<uint> flowerList = new List<uint>();

        public List<uint> open = new List<uint>();

        public List<uint> seabed = new List<uint>();

        public List<bool> seabedDark = new List<bool>();

        public List<uint> openStatus = new List<uint>();

        public List<uint> openPos = new List<uint>();

        public bool isReadyHands = false;

        public TilesStruct(uint playerTypeId)
        {
            this.playerTypeId = playerTypeId;
        }

        public void InitHandList(bool isDealer)
        {
            // Sixteen copies of 99u, or seventeen for the dealer; the real values are written over
            // these later.
            handList = Enumerable.Repeat(99u, 16).ToList();
            if (isDealer)
            {
                handList.Add(99u);
            }
        }

        /// <summary>
        /// Only the first matching tile is removed, and a missing tile leaves the hand unchanged.
        /// </summary>
        public void HandTilesRemove(uint tileNum)
        {
            for (int i = 0; i < handList.Count; i++)
            {
                if (handList[i] == tileNum)
                {
                    handList.RemoveRange(i, 1);
                    break;
                }
            }
        }

        public void HandTilesSort(int sortCount)
        {
            if (playerTypeId == 1u)
            {
                // Sorts only the first sortCount tiles in ascending order; a sortCount larger than
                // handList.Count throws ArgumentException.
                handList.Sort(0, sortCount, null);
            }
        }

        public void HandTilesFillFlower()
        {
            if (playerTypeId == 1u)
            {
                List<List<uint>> tempFirstFlower = new List<List<uint>>();
                List<uint> tempFlower = new List<uint>();
                for (int i = 0; i < handList.Count; i++)
                {
                    uint tileNum = handList[i];
                    // Every tile 51 or above goes to the flower lists and is removed from the
                    // hand.
                    if ((51u <= tileNum))
                    {
                        List<uint> temp = new List<uint>();
                        // Adding the number already removed restores the original index. For hand
                        // [3,52,7,55], 52 gets 0+1+0=2, and 55, now at i=2, gets 2+1+1=4.
                        temp.Add(Convert.ToUInt32(i + 1 + tempFirstFlower.Count));
                        temp.Add(tileNum);
                        tempFirstFlower.Add(temp);

                        tempFlower.Add(tileNum);
                        handList.RemoveRange(i, 1);

                        // Stepping back keeps the element that shifted into slot i from being
                        // skipped.
                        i--;
                    }
                }
                firstFlower = tempFirstFlower;
                flowerList = tempFlower;
            }
            else
            {
                uint tempNum = 0;
                List<uint> tempFlower = new List<uint>();
                for (int i = 0; i < firstFlower.Count; i++)
                {
                    List<uint> tilesinfo = firstFlower[i];
                    // Assumes each pair has a second entry; a shorter one throws.
                    tempNum = tilesinfo[1];
                    tempFlower.Add(tempNum);
                }
                flowerList = tempFlower;
            }
        }

        public void PrintHandList()
        {
            string info = string.Empty;
            // Every value gets a trailing comma, and an empty list logs an empty string.
            handList.ForEach(obj =>
            {
                info += obj + ",";
            });
            Log.Debug("PlayerTypeId:{0} Tiles:{1}", playerTypeId, info);
        }

        public void PrintFlowerList()
        {
            string info = string.Empty;
            flowerList.ForEach(obj =>
            {
                info += obj + ",";
            });
            Log.Debug("PlayerTypeId:{0} Tiles:{1}", playerTypeId, info);
        }

        public void PrintOpenList()
        {
            string info = string.Empty;
            open.ForEach(obj =>
            {
                info += obj + ",";
            });
            Log.Debug("PlayerTypeId:{0} Tiles:{1}", playerTypeId, info);
        }

        public void PrintOpenStatusList()
        {
            string info = string.Empty;
            openStatus.ForEach(obj =>
            {
                info += obj + ",";
            });
            Log.Debug("PlayerTypeId:{0} Tiles:{1}", playerTypeId, info);
        }

        public void PrintOpenPosList()
        {
            string info = string.Empty;
            openPos.ForEach(obj =>
            {
                info += obj + ",";
            });
            Log.Debug("PlayerTypeId:{0} Tiles:{1}", playerTypeId, info);
        }
    }
}
