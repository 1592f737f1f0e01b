/*
 * Returns Z offsets keyed by an integer ID.
 */
using UnityEngine;
using System.Collections.Generic;

public interface IGetFinalDiffZ
{
    /// <summary>
    /// The result keys are integers and the values are floats.
    /// </summary>
    Dictionary<int, float> GetFinalDiffZ(int _spacMax,int specMin,int rankingCount);
}
