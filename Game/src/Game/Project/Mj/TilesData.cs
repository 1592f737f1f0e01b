using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Game.Project.Mj
{
    /// <summary>
    /// The tiles of the table: one TilesStruct per seat as seen from the player (1 self, 2 right,
    /// 3 front, 4 left), the actions open to the player (from the Directive) and the discards that
    /// left the pool.
    /// </summary>
    public class TilesData
    {
        public TilesData()
        {
            Directive = new Directive();
            TileNotInSea = new List<uint>();
            Init();
        }

        public TilesStruct PlayerTiles { get; private set; }
        public TilesStruct RightPlayerTiles { get; private set; }
        public TilesStruct FrontPlayerTiles { get; private set; }
        public TilesStruct LeftPlayerTiles { get; private set; }

        /// <summary>
        /// Seat (wind) of the last discard, 0 before any.
        /// </summary>
        public uint PreDiscardWind { get; set; }

        /// <summary>
        /// What the player may do now.
        /// </summary>
        public Directive Directive { get; private set; }

        /// <summary>
        /// Discards claimed into melds: not drawn in the discard pool.
        /// </summary>
        public List<uint> TileNotInSea { get; private set; }

        public List<List<uint>> DoChowList { get { return Directive.Chow; } }
        public List<uint> DoPongList { get { return Directive.Pong; } }
        public List<uint> DoExposedKongList { get { return Directive.ExposedKong; } }
        public List<uint> DoCanceledKongList { get { return Directive.CanceledKong; } }
        public List<uint> DoAddKongList { get { return Directive.AddKong; } }
        public Dictionary<uint, List<uint>> DoListenTipList { get { return Directive.ReadyHands; } }

        /// <summary>
        /// Whether the player has called a ready hand.
        /// </summary>
        public bool IsCallReadyHands { get { return PlayerTiles.isReadyHands; } }

        /// <summary>
        /// Empty hands for a new round.
        /// </summary>
        public void Init()
        {
            PlayerTiles = new TilesStruct(1u);
            RightPlayerTiles = new TilesStruct(2u);
            FrontPlayerTiles = new TilesStruct(3u);
            LeftPlayerTiles = new TilesStruct(4u);
            PreDiscardWind = 0;
            Directive.Clear();
            TileNotInSea.Clear();
        }

        public TilesStruct GetTilesByPlayerId(uint playerTypeId)
        {
            switch (playerTypeId)
            {
                case 1u: return PlayerTiles;
                case 2u: return RightPlayerTiles;
                case 3u: return FrontPlayerTiles;
                case 4u: return LeftPlayerTiles;
                default:
                    TitanUtil.Log.Warn("no tiles for player type {0}", playerTypeId);
                    return null;
            }
        }

        /// <summary>
        /// The tiles of the seat with this wind.
        /// </summary>
        public TilesStruct GetTiles(uint wind)
        {
            return GetTilesByPlayerId(GameInfoData.SwitchPosition(wind));
        }

        public void AllHandTilesSort(int sortCount)
        {
            PlayerTiles.HandTilesSort(sortCount);
            RightPlayerTiles.HandTilesSort(sortCount);
            FrontPlayerTiles.HandTilesSort(sortCount);
            LeftPlayerTiles.HandTilesSort(sortCount);
        }

        public void AllHandTilesFillFlower()
        {
            PlayerTiles.HandTilesFillFlower();
            RightPlayerTiles.HandTilesFillFlower();
            FrontPlayerTiles.HandTilesFillFlower();
            LeftPlayerTiles.HandTilesFillFlower();
        }

        /// <summary>
        /// The actions of an MJ_Action call, keyed by MjDefine.ActionType: "1" chows [[a, b, c], ...],
        /// "2" pong [tile], "3" kong on the discard [tile], "4" concealed kongs, "7" added kongs, "5"
        /// ready hands {"discard": [waits]}, "6" win, "8" discards [tile, ...] (the first suggested),
        /// "9" pass. Answers the action keys.
        /// </summary>
        public List<string> SetDirective(JObject actions)
        {
            Directive.Clear();
            var keys = new List<string>();
            foreach (JProperty p in actions.Properties())
            {
                keys.Add(p.Name);
                switch ((MjDefine.ActionType)int.Parse(p.Name))
                {
                    case MjDefine.ActionType.CHOW: Directive.Chow = p.Value.ToObject<List<List<uint>>>(); break;
                    case MjDefine.ActionType.PONG: Directive.Pong = p.Value.ToObject<List<uint>>(); break;
                    case MjDefine.ActionType.EXPOSED_KONG: Directive.ExposedKong = p.Value.ToObject<List<uint>>(); break;
                    case MjDefine.ActionType.CONCEALED_KONG: Directive.CanceledKong = p.Value.ToObject<List<uint>>(); break;
                    case MjDefine.ActionType.ADD_KONG: Directive.AddKong = p.Value.ToObject<List<uint>>(); break;
                    case MjDefine.ActionType.READY_HANDS:
                        Directive.ReadyHands = p.Value.ToObject<Dictionary<uint, List<uint>>>();
                        Directive.ReadyHandsForDiscard = new Dictionary<uint, List<uint>>(Directive.ReadyHands);
                        break;
                    case MjDefine.ActionType.WIN: Directive.Win = true; break;
                    case MjDefine.ActionType.DISCARD: Directive.Discard = p.Value.ToObject<List<uint>>(); break;
                    case MjDefine.ActionType.PASS: Directive.Pass = true; break;
                }
            }
            return keys;
        }

        /// <summary>
        /// A tile the seat whose turn it is drew: a flower goes to its flowers, any other tile to
        /// the end of its hand (the others' tiles come hidden, as 99). Answers its tiles.
        /// </summary>
        public TilesStruct Draw(uint playerTypeId, uint tile)
        {
            TilesStruct tiles = GetTilesByPlayerId(playerTypeId);
            if (IsFlower(tile))
                tiles.flowerList.Add(tile);
            else
                tiles.handList.Add(tile);
            return tiles;
        }

        public static bool IsFlower(uint tile)
        {
            return 51u <= tile && tile != MjDefine.NO_CONTENT_TILE_NUM;
        }

        /// <summary>
        /// Takes tiles out of the seat's hand: those very tiles from the player's own hand, as
        /// many hidden ones from the others'.
        /// </summary>
        private static void TakeFromHand(TilesStruct tiles, List<uint> taken)
        {
            for (int i = 0; i < taken.Count; i++)
            {
                if (tiles.playerTypeId == 1u)
                    tiles.HandTilesRemove(taken[i]);
                else if (tiles.handList.Count > 0)
                    tiles.handList.RemoveAt(tiles.handList.Count - 1);
            }
        }

        /// <summary>
        /// A discard of the seat with this wind: out of its hand into its discard pool.
        /// </summary>
        public TilesStruct Discard(uint wind, uint tile)
        {
            TilesStruct tiles = GetTiles(wind);
            TakeFromHand(tiles, new List<uint> { tile });
            tiles.seabed.Add(tile);
            tiles.seabedDark.Add(false);
            PreDiscardWind = wind;
            return tiles;
        }

        /// <summary>
        /// A meld the seat with this wind shows (MjDefine.ActionType CHOW, PONG, EXPOSED_KONG,
        /// CONCEALED_KONG or ADD_KONG; tiles: the chow's three, else the one tile). A chow, pong or
        /// kong on a discard takes the last discard, which stays dark in its pool.
        /// </summary>
        public TilesStruct Meld(uint wind, uint meldType, List<uint> tiles)
        {
            TilesStruct seat = GetTiles(wind);
            List<uint> meld;
            List<uint> fromHand = new List<uint>();
            uint tile = tiles[0];
            switch ((MjDefine.ActionType)meldType)
            {
                case MjDefine.ActionType.CHOW:
                    meld = new List<uint>(tiles);
                    break;
                case MjDefine.ActionType.PONG:
                    meld = new List<uint> { tile, tile, tile };
                    break;
                case MjDefine.ActionType.ADD_KONG:
                    // the fourth tile joins the pong already shown
                    TakeFromHand(seat, new List<uint> { tile });
                    int at = seat.open.IndexOf(tile);
                    seat.open.Insert(at + 3, tile);
                    seat.openStatus.Insert(at + 3, (uint)MjDefine.TileOpenType.KONG4);
                    seat.openPos.Insert(at + 3, seat.openPos[at]);
                    return seat;
                default:
                    meld = new List<uint> { tile, tile, tile, tile };
                    break;
            }
            uint claimed = 0;
            if (meldType != (uint)MjDefine.ActionType.CONCEALED_KONG)
            {
                TilesStruct discarder = GetTiles(PreDiscardWind);
                claimed = discarder.seabed[discarder.seabed.Count - 1];
                discarder.seabedDark[discarder.seabedDark.Count - 1] = true;
                TileNotInSea.Add(claimed);
            }
            fromHand.AddRange(meld);
            if (claimed != 0)
                fromHand.Remove(claimed);
            TakeFromHand(seat, fromHand);
            ReconstructOpenTile(wind, meldType, meld);
            return seat;
        }

        /// <summary>
        /// A meld of the seat with this wind, rebuilt after a reconnect: each tile goes to the open
        /// tiles with its open type and the meld's number.
        /// </summary>
        public void ReconstructOpenTile(uint wind, uint meldType, List<uint> meldTiles)
        {
            TilesStruct tiles = GetTiles(wind);
            if (tiles == null || meldTiles == null)
            {
                return;
            }
            uint meldNo = tiles.openPos.Count == 0 ? 1u : tiles.openPos[tiles.openPos.Count - 1] + 1u;
            for (int i = 0; i < meldTiles.Count; i++)
            {
                // openStatus holds MjDefine.TileOpenType: a kong's fourth tile lies on top, a
                // concealed kong shows three backs and a top only its owner sees.
                MjDefine.TileOpenType openType = MjDefine.TileOpenType.NORMAL;
                if (meldType == (uint)MjDefine.ActionType.CONCEALED_KONG)
                    openType = i < 3 ? MjDefine.TileOpenType.CONCEALED_KONG : MjDefine.TileOpenType.CONCEALED_KONG4;
                else if (i == 3)
                    openType = MjDefine.TileOpenType.KONG4;
                tiles.open.Add(meldTiles[i]);
                tiles.openStatus.Add((uint)openType);
                tiles.openPos.Add(meldNo);
            }
        }
    }
}
