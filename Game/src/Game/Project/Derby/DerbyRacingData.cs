/*
 * Generates and stores simulated per-second gaps between horses for a derby race. CreateRacingData
 * builds 100 seconds of gap tables for horses 1 to 6. For the first five seconds the gaps drift at
 * random; after that, horses picked as leaders ease toward targets that fall by rank. The tables
 * are loaded into diffZDatas through SetDiffZData. CreateRacingFinalData builds one table of end
 * gaps that step down by rank. GetDiffZ reads values back and remembers each horse's latest one.
 * In the GodHorse racing type both tables get horse 7 fixed at 70.
 */
using System;
using System.Collections.Generic;
using Game.Core.Common;
using Game.Project.Player;
using UnityEngine;

namespace Game.Project.Derby
{
    public class DerbyRacingData
    {
        /// <summary>
        /// Keyed by second, then by horse number; CreateRacingData rebuilds it on each call.
        /// </summary>
        private Dictionary<int, Dictionary<int, int>> _racingProcessData;
        private Dictionary<int, int> _racingFinalData;

        Dictionary<int, Dictionary<int, int>> diffZDatas = new Dictionary<int, Dictionary<int, int>>();
        /// <summary>
        /// Holds the last value GetDiffZ returned for each horse. InitDiffDatas does not clear it,
        /// so values carry over when tables are rebuilt.
        /// </summary>
        Dictionary<int, int> lastNomalDiffZ = new Dictionary<int, int>();
        Dictionary<int, int> finalDiffZData = new Dictionary<int, int>();

        public void InitDiffDatas()
        {
            // Leaves lastNomalDiffZ untouched.
            diffZDatas.Clear();
            finalDiffZData.Clear();
        }

        /// <summary>
        /// 設定每一秒所有馬的相差長度的Dictionary
        /// </summary>
        /// <param name="horsediffZData">Horsediff z data.</param>
        public void SetDiffZData(int order, Dictionary<int, int> horsediffZData)
        {
            // Changes the caller's dictionary. Add throws ArgumentException if horse 7 is already
            // a key, so a given table must pass through here only once.
            if (SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.racingType == DerbyRacingType.GodHorse)
            {
                // 神馬(7號)固定差距70
                horsediffZData.Add(7, 70);
            }
            // Add throws if this order is already stored, so InitDiffDatas must run before a table
            // set is loaded again.
            diffZDatas.Add(order, horsediffZData);
        }

        /// <summary>
        /// 拿到所有馬的相差長度的值
        /// </summary>
        /// <returns>The diff z.</returns>
        /// <param name="order">Order.</param>
        /// <param name="horseNumber">Horse number.</param>
        public int GetDiffZ(int order, int horseNumber)
        {
            // Throws KeyNotFoundException for an order or horse that was never stored.
            int horseDiff = diffZDatas[order][horseNumber];
            SaveLastNomalDiffZ(horseNumber, horseDiff);
            return horseDiff;
        }

        /// <summary>
        /// 拿到存放的中間過程的所有相差長度的大小
        /// </summary>
        /// <returns>The diff z data size.</returns>
        public int GetDiffZDataSize()
        {
            int diffDataSize = diffZDatas.Count;
            return diffDataSize;
        }

        /// <summary>
        /// 設定最後讓馬跑向終點的所有馬的相差長度的Dictionary
        /// </summary>
        /// <param name="diffZData">Diff z data.</param>
        public void SetFinalDiffZData(Dictionary<int, int> diffZData)
        {
            if (SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.racingType == DerbyRacingType.GodHorse)
            {
                diffZData.Add(7, 70);
            }
            // Keeps the caller's dictionary itself, not a copy, so later changes to it show up in
            // GetFinalDiffZ.
            finalDiffZData = diffZData;
        }

        /// <summary>
        /// 拿到最後一段e的所有馬的相差長度的值
        /// </summary>
        /// <returns>The final diff z.</returns>
        /// <param name="horseNumber">Horse number.</param>
        public int GetFinalDiffZ(int horseNumber)
        {
            int horseDiff = finalDiffZData[horseNumber];
            return horseDiff;
        }


        /// <summary>
        /// 記錄最後一位穩定前進的馬匹的diffZ
        /// </summary>
        /// <param name="horseNumber">馬的編號</param>
        /// <param name="diffZValue">那隻馬的Diff值</param>
        private void SaveLastNomalDiffZ(int horseNumber, int diffZValue)
        {
            bool saved = lastNomalDiffZ.ContainsKey(horseNumber);
            if (saved)
                lastNomalDiffZ[horseNumber] = diffZValue;
            else
                lastNomalDiffZ.Add(horseNumber, diffZValue);
        }

        /// <summary>
        /// 取得最後一位穩定前進的馬匹的diffZ
        /// </summary>
        /// <returns>The last nomal diff z.</returns>
        public int GetLastNomalDiffZ(int horseNumber)
        {
            // Throws KeyNotFoundException until GetDiffZ has been called for this horse.
            return lastNomalDiffZ[horseNumber];
        }

        /// <summary>
        /// 建立模擬的中間過程的賽馬數據
        /// </summary>
        /// <param name="rank">Rank.</param>
        /// <param name="racingMode">Racing mode.</param>
        public void CreateRacingData(List<int> rank,int racingMode)
        {
            _racingProcessData = new Dictionary<int, Dictionary<int, int>>();
            Dictionary<int, int> innrDictionary1 = new Dictionary<int, int>();
            for (int i = 1; i <= 6; i++)
            {
                // 設定每一個瞬間的馬的位置內容
                int DiffNumber = UnityEngine.Random.Range(0, 46);
                innrDictionary1.Add(i, DiffNumber);
            }

            // Stores a copy, because innrDictionary1 keeps changing for later seconds.
            _racingProcessData.Add(1, new Dictionary<int, int>(innrDictionary1));

            // 5秒內模仿穩定跑
            int unstableRacingMaxTime = 5;
            // 每五秒換領先的馬
            int changeLeadHorseTime = 5;
            // 領先馬匹在排名中的隨機範圍
            int leadHorseMinRandomValue = 0;
            int leadHorseMaxRandomValue = 5;

            // 五秒之前一直用此迴圈
            for (int sec = 2; sec <= unstableRacingMaxTime; sec++)
            {
                for (int j = 1; j <= 6; j++)
                {
                    int diffZnumber_ = innrDictionary1.ContainsKey(j) ? innrDictionary1[j] : 0;
                    int diffChance = diffZnumber_;
                    // 取得z軸的差距
                    int ChangeDiff = UnityEngine.Random.Range(0, 7);
                    bool  changeDiffBoolean = UnityEngine.Random.Range(0, 2) == 0 ? true : false;
                    diffChance += changeDiffBoolean ? ChangeDiff : -ChangeDiff;

                    // Keeps every gap in the 5..65 band during the first five seconds.
                    diffChance = Mathf.Clamp(diffChance, 5, 65);

                    if(innrDictionary1.ContainsKey(j))
                    {
                        innrDictionary1[j] = diffChance;
                    }
                }
                Dictionary<int,int> saveOneSecDiff = new Dictionary<int, int>(innrDictionary1);
                _racingProcessData.Add(sec, saveOneSecDiff);
            }



            // Horses switched to the leading pattern; once added, a horse stays in it for the rest
            // of the race.
            List<int> alreadeyChangeToFirstHorse = new List<int>();
            // 五秒之後開始使用此迴圈
            for (int sec = unstableRacingMaxTime + 1; sec <= 100; sec++)
            {
                // 每changeLeadHorseTime秒換一次領先的馬匹
                if (sec % changeLeadHorseTime == 0)
                {
                    // Picks a rank index from 0 to 5 inclusive, so rank must hold at least six
                    // horses or rank[indexChance] throws.
                    int indexChance = UnityEngine.Random.Range(leadHorseMinRandomValue, leadHorseMaxRandomValue + 1);
                    if (!alreadeyChangeToFirstHorse.Contains(rank[indexChance]))
                    {
                        alreadeyChangeToFirstHorse.Add(rank[indexChance]);
                    }
                }
                int topHorseDiff = 65;
                for (int get = 0; get < rank.Count; get++)
                {
                    int getRankNumber = rank[get];
                    if(alreadeyChangeToFirstHorse.Contains(getRankNumber))
                    {
                        int lastdiff_ = innrDictionary1.ContainsKey(getRankNumber) ? innrDictionary1[getRankNumber] : 0;
                        // 越後面的馬匹，目標值越低
                        int nextMaxDiff = UnityEngine.Random.Range(topHorseDiff - 8, topHorseDiff + 1);

                        // Moves one fifth of the way toward the target each second, using integer
                        // division. For example, last 30 and target 60 give 30 + 30 / 5 = 36. This
                        // path is not clamped.
                        int getThisTimeDiff = lastdiff_ + (nextMaxDiff - lastdiff_) /5;
                        
                        if(innrDictionary1.ContainsKey(getRankNumber))
                        {
                            innrDictionary1[getRankNumber] = getThisTimeDiff;
                        }

                    }
                    else
                    {
                        int diffZnumber_ = innrDictionary1.ContainsKey(getRankNumber) ? innrDictionary1[getRankNumber] : 0;
                        int diffChance = diffZnumber_;
                        // 取得z軸的差距
                        int ChangeDiff = UnityEngine.Random.Range(0, 7);
                        bool changeDiffBoolean = UnityEngine.Random.Range(0, 2) == 0 ? true : false;
                        diffChance += changeDiffBoolean ? ChangeDiff : -ChangeDiff;
                        diffChance = Mathf.Clamp(diffChance, 5, 65);
                        if (innrDictionary1.ContainsKey(getRankNumber))
                        {
                            innrDictionary1[getRankNumber] = diffChance;
                        }
                    }
                    // 下一匹馬的數值要下修10個單位
                    topHorseDiff = topHorseDiff - 8 - 2;
                }
                Dictionary<int, int> saveOneSecDiff = new Dictionary<int, int>(innrDictionary1);
                _racingProcessData.Add(sec, saveOneSecDiff);
            }

            // Clears both stored tables, then reloads every second through SetDiffZData so the
            // GodHorse entry is added in one place.
            InitDiffDatas();
            // 把畫數值好的模擬過程數據，存起來
            foreach (var key in _racingProcessData.Keys)
            {
                
                // In GodHorse mode this also adds horse 7 to the dictionaries inside
                // _racingProcessData, because the same instances are passed in.
                SetDiffZData(key, _racingProcessData[key]);
            }
        }


        /// <summary>
        /// 建立搶先馬匹到終點模擬數據
        /// </summary>
        /// <param name="rank">Rank.</param>
        /// <param name="racingMode">Racing mode.</param>
        public void CreateRacingFinalData(List<int> rank,DerbyRacingType racingMode)
        {
            _racingFinalData = new Dictionary<int, int>();
            int maxHorseDiff = 65;
            for (int i = 0; i < rank.Count; i++)
            {
                int saveRankHorse = rank[i];
                // Rank index 0 gets 57 to 65, index 1 gets 47 to 55, and so on down by 10; from
                // index 6 the band is -3 to 5.
                int chanceDiff = UnityEngine.Random.Range(maxHorseDiff - 8, maxHorseDiff + 1);
                _racingFinalData.Add(saveRankHorse, chanceDiff);
                maxHorseDiff = maxHorseDiff - 8 - 2;
            }

            // m切玩法，要把第二位馬匹的diff值放到跟第一名馬匹一樣的z值
            if (racingMode == DerbyRacingType.DoubleLine)
            {
                int firstHorseID = rank[0];
                int secondHorseID = rank[1];
                // Double-line mode gives rank 2 the same final gap as rank 1, so the two finish
                // level; rank needs at least two entries.
                _racingFinalData[secondHorseID] =  _racingFinalData[firstHorseID];
            }

            // SetFinalDiffZData keeps this same dictionary and, in GodHorse mode, adds horse 7 to
            // it.
            SetFinalDiffZData(_racingFinalData);
        }
    }
}
