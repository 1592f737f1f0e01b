/*
 * Holds derby race history and per-horse design stats, keyed by race number or horse number, and
 * rebuilds a per-horse list of finishing positions from the race-keyed records. The constructor
 * creates every dictionary empty, so callers fill them in place; horseNumber2RaceRecord is
 * recomputed on every read and is never cached.
 */
using System;
using System.Collections.Generic;
using TitanUtil;

namespace Game.Project.Player
{
    public class DerbyHorseInfoData
    {
        //key:  场次  value:  每匹马赛车的名次
        public Dictionary<int, List<int>> raceNumber2RaceRecord;

        //key:  场次  value:   该场第一的赔率
        public Dictionary<int, float> raceNumber2FirstwinOdd;

        //key:  场次  value:   该场有两匹马跑完全程时，两匹马都为第一时的赔率
        public Dictionary<int, float> raceNumber2DoublewinOdd;

        //key:  场次  value:   该场使用的赛马模式
        public Dictionary<int, int> raceNumber2RacingMode;

        //key:  马编号  value:   该匹马设计表信息
        public Dictionary<int, HorseDesignData> horseNumber2horseDesignData;

        public int raceNumber;

        public DerbyHorseInfoData()
        {
            raceNumber2RaceRecord = new Dictionary<int, List<int>>();
            raceNumber2FirstwinOdd = new Dictionary<int, float>();
            raceNumber2DoublewinOdd = new Dictionary<int, float>();
            raceNumber2RacingMode = new Dictionary<int, int>();
            horseNumber2horseDesignData = new Dictionary<int, HorseDesignData>();
        }

        /// <summary>
        /// Inverts raceNumber2RaceRecord: in each race's list the i-th entry is the horse number
        /// that finished at position i+1, and races are walked in ascending number, so each horse's
        /// positions come out oldest first. A race number ending in 01 clears a horse's earlier
        /// positions and restarts its history. Example: 101:[3,1] and 102:[1,3] give 3→[1,2] and
        /// 1→[2,1]; adding 201:[1,3] turns horse 1 into [1].
        /// </summary>
        public Dictionary<int, List<int>> horseNumber2RaceRecord
        {
            get
            {
                Dictionary<int, List<int>> result = new Dictionary<int, List<int>>();

                List<int> raceNumberKeys = new List<int>(raceNumber2RaceRecord.Keys);
                raceNumberKeys.Sort((x, y) =>
                    {
                        return x.CompareTo(y);
                    });
                for (int j = 0; j < raceNumberKeys.Count; j++)
                {
                    for (int i = 0; i < raceNumber2RaceRecord[raceNumberKeys[j]].Count; i++)
                    {
                        int index = raceNumber2RaceRecord[raceNumberKeys[j]][i];
                        int position = i + 1;

                        if (!result.ContainsKey(index))
                        {
                            result[index] = new List<int>();
                        }
                        else if (raceNumberKeys[j] % 100 == 1)
                        {
                            result[index].Clear();
                        }
                        result[index].Add(position);
                    }
                }

                return result;
            }
        }
    }

    public class HorseDesignData
    {
        public int speed; //速度
        public int sprint; //冲刺
        public int curve; //弯道
        public int breakout; //加速
        public int startrun; //起跑
        public string namech; //名称
    }
}
