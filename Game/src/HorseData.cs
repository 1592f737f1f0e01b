/*
 * Plain per-horse record of ID, rank, speed table and manager.
 */
using UnityEngine;
using System.Collections.Generic;

public class HorseData
{
    public int id;
    public Dictionary<int, float> _speed = new Dictionary<int, float>();
    public RacingMgr racingMgr;
    public int rank;
}
