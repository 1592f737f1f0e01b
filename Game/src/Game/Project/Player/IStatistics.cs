/*
 * Lets a statistics holder expose string-keyed int counts, filled by decoding a JSON string.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Game.Project.Player
{
    public interface IStatistics
    {
        Dictionary<string, int> Data
        {
            get;
            set;
        }

        void DecodeJsonData(string json);
    }
}
