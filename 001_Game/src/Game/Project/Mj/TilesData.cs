using System.Collections.Generic;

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
