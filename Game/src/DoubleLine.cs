/*
 * Racing rule set for the double-line mode, built on RacingFuncBase. It builds final gaps with
 * second place a hair ahead of first. It flashes the camera when the first- or third-ranked horse
 * reaches the cut line, and marks those two horses for replay.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 二重線功能
/// - 前兩匹馬會用同一條路線
/// - 末尾不會過折扣開獎點
/// </summary>
public class DoubleLine : RacingFuncBase {

    public DoubleLine(RacingMgr mgr) : base(mgr) {
    	
    }

    /// <summary>
    /// 取得結束時的對比
    /// </summary>
    public override Dictionary<int, float> GetFinalDiffZ(int _spacMax, int specMin, int rankingCount)
    {
		
		// Splits the span into equal integer bands, one per rank. For example, (100 - 40) / 6
		// gives 10, so rank 1 draws from 90 to 99 and rank 3 draws from 70 to 79.
		int diff = (_spacMax - specMin) / rankingCount;
        Dictionary<int, float> innrDic = new Dictionary<int, float>();
        for (int i = 1; i <= mgr.ranking.Count; i++) {
            // Rank 2 copies rank 1's value plus 0.0001, so rank 1 must already be in the
            // dictionary; the loop order guarantees that.
            if (i == 2)
                innrDic.Add(i, innrDic[1]+0.0001f);
            else {
                int max = _spacMax - (i * diff);
                int min = _spacMax - ((i - 1) * diff );
                int rand = Random.Range(max,min);
				innrDic.Add(i, (float)rand);
            }
        }
       
        return innrDic;
    }

    /// <summary>
    /// 折扣線的動作
    /// </summary>
    /// <param name="_horseID"></param>
    public override void GetFinalLineCut(int _horseID)
    {
        if(_horseID == mgr.ranking[0] || _horseID == mgr.ranking[2])
        {
            mgr._camEvent.GetComponent<CameraFlash>().StartFlash(null);
        }
    }

    public override void SetReplayCutHorse()
    {
        mgr._horses[mgr.ranking[0]].replay = true;
        mgr._horses[mgr.ranking[2]].replay = true;
    }

}
