/*
 * Handles the final line cut for one horse and for the replay.
 */
using UnityEngine;

public interface IGetFinalLine
{
    /// <summary>
    /// The horse is chosen by its integer ID.
    /// </summary>
    void GetFinalLineCut(int _horseID);
    void SetReplayCutHorse();
}
