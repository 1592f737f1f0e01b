using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The plain race (Normal and DoubleOdds); GodHorse and DoubleLine override the parts they change.
/// The finishing gaps, the flash at the line and the horses cut to in the replay come from here.
/// </summary>
public class RacingFuncBase : IGetFinalDiffZ, IGetFinalLine
{
    protected RacingMgr mgr;

    public RacingFuncBase(RacingMgr mgr)
    {
        this.mgr = mgr;
    }

    /// <summary>
    /// The finishing order; the plain race keeps the server's.
    /// </summary>
    public virtual List<int> GetRanking()
    {
        return mgr.ranking;
    }

    /// <summary>
    /// Rank i (1-based) ends with a gap in [max - i*diff, max - (i-1)*diff), diff being the
    /// range split evenly over the horses, so a better rank always ends further ahead.
    /// </summary>
    public virtual Dictionary<int, float> GetFinalDiffZ(int _spacMax, int specMin, int rankingCount)
    {
        Dictionary<int, float> innrDic = new Dictionary<int, float>();
        if (rankingCount <= 0)
        {
            return innrDic;
        }
        int diff = (_spacMax - specMin) / rankingCount;
        for (int i = 1; i <= rankingCount; i++)
        {
            int max = _spacMax - (i * diff);
            int min = _spacMax - ((i - 1) * diff);
            innrDic.Add(i, (float)Random.Range(max, min));
        }
        return innrDic;
    }

    /// <summary>
    /// The winner crossing the line flashes the camera.
    /// </summary>
    public virtual void GetFinalLineCut(int _horseID)
    {
        if (mgr.ranking.Count > 0 && _horseID == mgr.ranking[0])
        {
            mgr._camEvent.GetComponent<CameraFlash>().StartFlash(null);
        }
    }

    /// <summary>
    /// The replay cuts on the first two horses; it ends on the second cut (RacingMgr.CutFlash).
    /// </summary>
    public virtual void SetReplayCutHorse()
    {
        for (int i = 0; i < 2 && i < mgr.ranking.Count; i++)
        {
            mgr._horses[mgr.ranking[i]].replay = true;
        }
    }
}
