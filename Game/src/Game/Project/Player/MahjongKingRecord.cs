/*
 * Exposes a set of player statistics that arrive as one string-keyed dictionary of uint values,
 * with each getter reading its own fixed key. Absent keys read as 0, so callers cannot tell a stat
 * that was never sent from one that is really zero.
 */
using System.Collections.Generic;

namespace Game.Project.Player
{
    public sealed class MahjongKingRecord
    {
        /// <summary>
        /// The keys are short numeric strings, and the getters below depend on these exact texts
        /// matching the keys in the dictionary passed to SetData.
        /// </summary>
        private const string _JOIN_COUNT = "1";
        private const string _MAX_SCORE = "2";
        private const string _SINGLE_MAX_SCORE = "3";
        private const string _RANK1_COUNT = "4";
        private const string _RANK10_UP_COUNT = "5";
        private const string _RANK30_UP_COUNT = "6";
        private const string _RANK50_UP_COUNT = "7";
        private const string _BEST_RANK = "8";

        private Dictionary<string, uint> _dict;

        public MahjongKingRecord()
        {
            _dict = new Dictionary<string, uint>();
        }

        /// <summary>
        /// Stores the caller's dictionary by reference in place of the empty one from the
        /// constructor, so any later change the caller makes to it shows up in every getter.
        /// </summary>
        public void SetData(Dictionary<string, uint> dict)
        {
            _dict = dict;
        }

        public uint GetJoinCount()
        {
            // Every getter uses this same ContainsKey guard, which turns a missing key into 0
            // instead of a KeyNotFoundException.
            if (!_dict.ContainsKey(_JOIN_COUNT))
            {
                return 0;
            }
            return _dict[_JOIN_COUNT];
        }

        public uint GetMaxScore()
        {
            if (!_dict.ContainsKey(_MAX_SCORE))
            {
                return 0;
            }
            return _dict[_MAX_SCORE];
        }

        public uint GetSingleMaxScore()
        {
            if (!_dict.ContainsKey(_SINGLE_MAX_SCORE))
            {
                return 0;
            }
            return _dict[_SINGLE_MAX_SCORE];
        }

        public uint GetRank1Count()
        {
            if (!_dict.ContainsKey(_RANK1_COUNT))
            {
                return 0;
            }
            return _dict[_RANK1_COUNT];
        }

        public uint GetRank10UpCount()
        {
            if (!_dict.ContainsKey(_RANK10_UP_COUNT))
            {
                return 0;
            }
            return _dict[_RANK10_UP_COUNT];
        }

        public uint GetRank30UpCount()
        {
            if (!_dict.ContainsKey(_RANK30_UP_COUNT))
            {
                return 0;
            }
            return _dict[_RANK30_UP_COUNT];
        }

        public uint GetRank50UpCount()
        {
            if (!_dict.ContainsKey(_RANK50_UP_COUNT))
            {
                return 0;
            }
            return _dict[_RANK50_UP_COUNT];
        }

        public uint GetBestRank()
        {
            if (!_dict.ContainsKey(_BEST_RANK))
            {
                return 0;
            }
            return _dict[_BEST_RANK];
        }
    }
}
