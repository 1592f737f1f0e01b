/*
 * Racing rule set for the god-horse mode. Its ranking puts horse 7 first, shuffles the other
 * horses behind it, and returns null when horse 7 is not among the manager's horses.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 神馬功能
/// </summary>
public class GodHorse : RacingFuncBase
{

    public GodHorse(RacingMgr mgr) : base(mgr)
    {
    }

    /// <summary>
    /// 取得隨機排名
    /// </summary>
    /// <returns></returns>
    public override System.Collections.Generic.List<int> GetRanking()
    {
        // Copies the keys, so removing horse 7 here leaves mgr._horses unchanged.
        System.Collections.Generic.List<int> innrList = new System.Collections.Generic.List<int>(mgr._horses.Keys);
        int godHorse = 7;

        if (!innrList.Contains(godHorse))
        {
            return null;
        }
        innrList.Remove(godHorse);
        
        UJ_ScriptTool.Shuffle(innrList);
        
        System.Collections.Generic.List<int> shuffleList = new System.Collections.Generic.List<int>();
        
        shuffleList.Add(godHorse);

        for (int shuffle = 0; shuffle < innrList.Count; shuffle++)
        {
            int horseID = innrList[shuffle];
            shuffleList.Add(horseID);
        }
        return shuffleList;
    }

}
