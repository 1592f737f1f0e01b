/*
 * Wraps a string-keyed dictionary of unsigned record values that arrives whole through SetData,
 * with one getter per fixed key constant. Every getter returns 0 when its key is absent, so a
 * fresh or partial record reads as zeros instead of throwing.
 */
using System.Collections.Generic;

namespace Game.Project.Player
{
	/// <summary>
	/// 玩家名人戰紀錄類別
	/// </summary>
	public sealed class CelebrityRecord
	{
		private const string _JOIN_COUNT = "1";
		private const string _MAX_SCORE = "2";
		private const string _SINGLE_MAX_SCORE = "3";
		private const string _RANK1_COUNT = "4";
		private const string _RANK10_UP_COUNT = "5";
		private const string _RANK30_UP_COUNT = "6";
		private const string _RANK50_UP_COUNT = "7";
		private const string _BEST_RANK = "8";
		

		/// <summary>
		/// Starts empty, so the getters return 0 before any SetData call.
		/// </summary>
		private Dictionary<string, uint> _dict;

		public CelebrityRecord()
		{
			_dict = new Dictionary<string, uint>();
		}

		/// <summary>
		/// Keeps the passed dictionary by reference, so later changes to it show through here; a
		/// null argument makes every getter throw on ContainsKey.
		/// </summary>
		public void SetData(Dictionary<string, uint> dict)
		{
			_dict = dict;
		}

		public uint GetJoinCount()
		{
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
