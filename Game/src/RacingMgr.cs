/*
 * Drives the derby race scene. Once the pre-race countdown ends, it builds horses and track baits
 * from the scene hierarchy and takes the finishing order from the server. It then runs a timed
 * coroutine that, on each tick, sets every horse's forward offset (Z) and lateral offset (X) on
 * the rabbit controller, and sets its gallop animation speed to match. Baits passed by the rabbit
 * switch shared flags (corner, slow curve, deciding point, final road) that change how later ticks
 * pick offsets. After the finish it runs a slowed replay cut into two flashes, then switches to
 * the settlement sub scene. Random commentary and ranking updates are driven from outside through
 * BroadcastByStep and RerankWhenOutride.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using Game.Core.Scene;
using Game.Core.Common;
using Game.Project;
using Game.Project.Player;
using TitanUtil;
using Game.Core.Gui;
using Game.Core.Gui.Panel;
using Game.Core;
using Game.Gui.Panel;

public class RacingMgr : MonoBehaviour
{
    /// <summary>
    /// Width of the leading pack band below maxLeadingPackDiff. With the default 60 it puts
    /// minLeadingPackDiff at 10. PlayHighestorLowestOddWinnerSound also uses this value, as its
    /// sort loop cap and as its percent threshold.
    /// </summary>
    private const int DiffRangeForLeadingPack = 50;
    /// <summary>
    /// Width of the hind group band below minLeadingPackDiff. With the defaults, minHindGroupDiff
    /// is 10 - 20 = -10.
    /// </summary>
    private const int DiffRangeForHindGroup = 20;
    [SerializeField]
    private Transform _roadMain;
    [SerializeField]
    private Transform _horseMain;
    [SerializeField]
    private RabbitCtrl _rabbitCtrl;
    private PanelDerbyPlay _panelDerbyPlay;
    public int _replayOreder;
    private float _fdamp;
    private int aniSpeedRange;
    private bool _isCameraEnd;
    private bool _shouldLeaveRacing;
    private ReplayData _replayData;
    private bool _settedReplay;
    private bool _startReplay;
    private int _replayCutTime;
    private bool _isEnableCheckPause;
    private bool _throughTheDecbait;
    private bool _isChangeToFinalDiffZ;
    private bool _isCorner;
    private bool _finish;
    private bool _slowChange;
    private bool _settle;
    public int _selectGameType;
    /// <summary>
    /// Chosen in Init_GameType from the server race type. It supplies the final offset table, the
    /// replay cut setup and the finish line cut behaviour.
    /// </summary>
    private RacingFuncBase _gameTypeFunc;
    public GameObject godHorse;
    public CameraEvent _camEvent;
    private GameObject _camFollowPoint;
    /// <summary>
    /// Created lazily on the first RerankWhenOutride call, together with the trigger and distance
    /// transforms.
    /// </summary>
    private Dictionary<int, float> _horseDistance;
    public int theFirstOdds;
    public int theHotHorseNumber;
    public int myfollowHorseFristRank;
    public int myfollowHorseNumber;
    /// <summary>
    /// Tick index into the server racing data. HorseRunning increments it before reading, so the
    /// first tick reads entry 1.
    /// </summary>
    private int order;
    /// <summary>
    /// Counts HorseRunning ticks since a final road bait was passed. GetSmoothChangeFinalDiffZ uses
    /// it to blend from the last normal offset toward the final one.
    /// </summary>
    private int _smoothChangeCount;
    /// <summary>
    /// Top of the forward offset range that horses are given. Both derived limits below follow from
    /// it, so changing it shifts the whole band.
    /// </summary>
    public  int maxLeadingPackDiff = 60;
    public int minHindGroupDiff
    {
        get { return minLeadingPackDiff - DiffRangeForHindGroup; }
    }
    public int minLeadingPackDiff
    {
        get { return maxLeadingPackDiff - DiffRangeForLeadingPack; }
    }
    public float changeAniSpeedRate = 0.05f;//馬的動畫加速度改變基準值
    public bool _isNeedRankingHorse = true;
    /// <summary>
    /// Smooth time in seconds for the camera follow point. LateUpdate eases it toward
    /// _newfollowSpeed, which setting baits can change.
    /// </summary>
    public float _followSpeed = 0.5f;
    private float _newfollowSpeed = 0.5f;
    private Vector3 _camSmoothDamp = Vector3.zero;
    /// <summary>
    /// Seconds between race ticks. It takes the bait-supplied _newHorsetimer each frame with no
    /// easing.
    /// </summary>
    public float _Horsetimer = 0.5f;
    private float _newHorsetimer = 0.5f;
    public int rabbitCtrlSpeed = 25;
    /// <summary>
    /// Number of animation speed bands that the offset range from minHindGroupDiff up to
    /// maxLeadingPackDiff is split into.
    /// </summary>
    private int aniSpeedSplit = 10;
    private Vector3 _CamaerEndPlace = new Vector3(53.11672f, 0f, 75.37926f);
    public Dictionary<int, HorseCtrl> _horses = new Dictionary<int, HorseCtrl>();
    /// <summary>
    /// Target forward offsets keyed by finishing rank, where rank 1 is the winner. The game type
    /// builds it from the pack limits and the horse count.
    /// </summary>
    private Dictionary<int, float> _finalDiffZ = new Dictionary<int, float>();
    private Dictionary<int, Bait> _baitsForRabbit = new Dictionary<int, Bait>();
    /// <summary>
    /// Horse ids in server finishing order. Index 0 is the winner, and the last entry triggers the
    /// replay in GetLine.
    /// </summary>
    public List<int> ranking = new List<int>();
    public int horseAniState = 1;
    public string _guifinalKey = string.Empty;
    private string _guiRealFinalKey = "最終排名：";
    private int _horseQuantity = 6;
    /// <summary>
    /// Sized 7, but RerankWhenOutride only fills and reads the first _horseQuantity (6) slots.
    /// </summary>
    private Transform[] _horseTransform = new Transform[7];
    private Transform[] _distanceCubeTransform = new Transform[7];
    private int _smoothChangeCountMax = 6;
    /// <summary>
    /// Working values rather than constants: GetNextDiffZNormal overwrites both fields per horse,
    /// depending on the pack position and the slow curve flag.
    /// </summary>
    private int basicRandRange = 16;
    private int minusIfExceed = -7;
    /// <summary>
    /// Makes ShowFinalRank run only once.
    /// </summary>
    private bool IsNeedShowFianlRank = true;

    public delegate void ReplayReady();

    void Start()
    {
        // Targets start equal to the inspector values, so nothing eases until a setting bait
        // supplies new ones. The odds ranking is read from bet data here, before any commentary
        // needs it.
        _newfollowSpeed   = _followSpeed;
        _newHorsetimer    = _Horsetimer;
        _replayData       = new ReplayData();
        SetMaxAndMinOdds();
    }
    void LateUpdate()
    {
        // Camera movement, settle and leave checks all wait until the play panel exists.
        if (!SingletonBase<PanelManager>.Instance.PanelIsExist("panel_derby_play"))
            return;

        Camera_Follow();
        if (_isCameraEnd) EndCameramove();

        // SmoothDamp with a 2 second smooth time makes a new follow value from a bait ease in
        // gradually.
        _followSpeed      = Mathf.SmoothDamp(_followSpeed, _newfollowSpeed, ref _fdamp, 2.0f);
        _Horsetimer       = _newHorsetimer;

        // The _settle flag makes the settle sub scene switch happen once, on the first frame after
        // FinishReplay sets _finish.
        if (_finish && !_settle)
        {
            SingletonBase<SceneManager>.Instance.CurScene.CheckQueueAndSwitchSubScene("derbySettle", false);
            _settle = true;
        }

        // Leaving on a pause is acted on only after StartGame has enabled the check. The flag is
        // cleared first so the scene switch is requested once.
        if(_shouldLeaveRacing && _isEnableCheckPause)
        {
            _shouldLeaveRacing = false;
            SingletonBase<SceneManager>.Instance.SwitchScene("derbybet");
        }

    }

    void Camera_Follow()
    {
        // Stays null until Init_Camera runs inside InitRacingData, so nothing moves during the
        // countdown.
        if (_camFollowPoint == null) return;

        // The camera is parented to this point, so easing it toward the rabbit controller drags
        // the camera along until GetLine unparents it.
        _camFollowPoint.transform.position = Vector3.SmoothDamp(_camFollowPoint.transform.position, _rabbitCtrl.transform.position, ref _camSmoothDamp, _followSpeed);
    }

   
    private void Init_Ranking()
    {
        // Builds the on-screen order text line by line, with rank numbers starting at 1. Calling
        // it again appends to the existing text instead of replacing it.
        ranking = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.finalRankFromServer;
        int chageTime = 1;
        for (int peopleRank = 0; peopleRank < ranking.Count; peopleRank++)
        {
            int PigID = ranking[peopleRank];
            _guifinalKey += string.Format("第{0}名  {1}號馬", chageTime, PigID);
            _guifinalKey += "\n";
            chageTime  += 1;
        }
        var derby = SingletonBase<PanelManager>.Instance.GetPanel<PanelDerbyPlay>("panel_derby_play");
        if (derby != null && derby.GM_lottery)
        {
            derby.lotteryNumCtrl(ranking);
        }
    }
    private void Init_SpeedRange()
    {
        // With the defaults, (|60| + |-10|) / 10 = 7 in integer division, so each animation speed
        // band covers 7 offset units.
        aniSpeedRange = (Mathf.Abs(maxLeadingPackDiff) + Mathf.Abs(minHindGroupDiff)) / aniSpeedSplit;
    }

    private void Init_GameType()
    {
        // DoubleOdds and unknown types use the base behaviour. GodHorse also spawns the extra
        // horse so that InitHorses, which runs later, picks it up.
        DerbyRacingType ingameRacingType = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.racingType;
        switch (ingameRacingType)
        {
            case DerbyRacingType.Normal:
                this._gameTypeFunc = new RacingFuncBase(this);
                break;
            case DerbyRacingType.DoubleLine:
                this._gameTypeFunc = new DoubleLine(this);
                break;
            case DerbyRacingType.GodHorse:
                this._gameTypeFunc = new GodHorse(this);
                Init_GodHorse();
                break;
            case DerbyRacingType.DoubleOdds:
                this._gameTypeFunc = new RacingFuncBase(this);
                break;
            default:
                this._gameTypeFunc = new RacingFuncBase(this);
                break;
        }
    }

    private void InitBaitsForRabbit()
    {
        // Each child's id is taken from the text after the first underscore. A name without an
        // underscore, a non-numeric id or a repeated id throws here. GetNextBaitForRabbit starts
        // from id 0, so a bait with id 0 must exist.
        foreach (Transform child in _roadMain.transform)
        {
            int id = Convert.ToInt32(child.name.Split('_')[1]);
            Bait bait = child.gameObject.GetComponent<Bait>();
            if (bait == null)
            {
                bait = child.gameObject.AddComponent<Bait>();
            }
            bait.SetPathAndID(0, id);
            _baitsForRabbit.Add(id, bait);
        }
    }

    private void InitHorses()
    {
        foreach (Transform horse in _horseMain.transform)
        {
            // Only children named with "rider_" become horses. The spawned "rider_07" parses to id
            // 7, which IsGodHorse checks.
            if (horse.name.Contains("rider_"))
            {
                int id = Convert.ToInt32(horse.name.Split('_')[1]);
                HorseCtrl horseCtrl = horse.gameObject.AddComponent<HorseCtrl>();
                HorseData horseData = new HorseData();
                horseData.id        = id;
                horseData.racingMgr = this;
                horseCtrl.SetData(horseData);
                _horses.Add(id, horseCtrl);
            }
        }
    }

    private void InitFinalDiffZ()
    {
        // Needs ranking to be loaded first, because the table size follows ranking.Count.
        _finalDiffZ = _gameTypeFunc.GetFinalDiffZ(maxLeadingPackDiff, minHindGroupDiff, ranking.Count);
    }

    private void Init_RabbitCtrl()
    {
        _rabbitCtrl.Init();
    }

    private void Init_Camera()
    {
        // Starts at the rabbit position and takes the camera as a child, so the first follow step
        // does not jump.
        _camFollowPoint = new GameObject();
        _camFollowPoint.transform.position = _rabbitCtrl.transform.position;
        _camEvent.transform.parent = _camFollowPoint.transform;
    }

    private void Init_GodHorse()
    {
        // Instantiated far away and inactive, then parented and placed at a local offset under the
        // horse root before activation.
        Vector3 godHorsePos = new Vector3(-12, 0, -1.5f);
        GameObject godHorseObj = GameObject.Instantiate(godHorse, new Vector3(0, 10000, 10000), Quaternion.identity) as GameObject;
        godHorseObj.SetActive(false);
        // The name matters: InitHorses parses "07" as id 7, and IsGodHorse only recognises 7.
        godHorseObj.name = "rider_07";
        godHorseObj.transform.parent = this._horseMain.transform;
        godHorseObj.transform.localPosition = godHorsePos;
        godHorseObj.transform.rotation = Quaternion.identity;
        godHorseObj.transform.localScale = new Vector3(1, 1, 1);
        godHorseObj.SetActive(true);
    }

    #region 跑步根本

    /// <summary>
    ///  是否是第一次跑
    /// </summary>
    IEnumerator Running(bool isFirst)
    {
        // A tick loop driven by local rules. The first pass takes random start offsets. Later
        // passes step toward the final table once the deciding bait is passed, and otherwise pick
        // random nearby values. The rank counter follows ranking order, so rank 1 is the eventual
        // winner.
        int rank = 1;       //1會是最後贏家 越後面名次越後面

        for (int i = 0; i < ranking.Count; i++)
        {
            int horseID = ranking[i];
            int nextDiffZ;
            if (isFirst)
            {
                nextDiffZ = GetInitialDiffZ(horseID);
            }
            else if (_throughTheDecbait)
            {
                nextDiffZ = GetNextDiffZWhenThroughDecBait(horseID, rank);
            }
            else
            {
                nextDiffZ = GetNextDiffZNormal(horseID, rank);
            }
            Running_SetHorseAniSpeed(horseID, nextDiffZ);
            ChangeRabbitDiffZ(horseID, nextDiffZ, horseID);
            rank++;
        }

        // Lateral offsets are applied only after every forward offset is set, because GetDiffX
        // compares against other rabbits' current X.
        for (int i = 0; i < ranking.Count; i++)
        {
            int horseID = ranking[i];
            AddRabbitDiffX(horseID, GetDiffX(horseID));
        }
        yield return new WaitForSeconds(_Horsetimer);
        // Each tick starts a fresh copy of this coroutine after the wait. This method has no exit
        // of its own.
        StartCoroutine(Running(false));
    }

    IEnumerator HorseRunning(bool isFirst)
    {
        // A tick loop driven by server data. Before the final road it reads the server offset for
        // tick `order`. After the final road it blends toward the final offsets over
        // _smoothChangeCountMax ticks.
        order++;

        if (_isChangeToFinalDiffZ)
        {
            _smoothChangeCount++;
        }

        for (int i = 0; i < ranking.Count; i++)
        {
            int horseID = ranking[i];
            int nextDiffZ;
            if (_isChangeToFinalDiffZ)
            {
                nextDiffZ = GetSmoothChangeFinalDiffZ(horseID, _smoothChangeCount);
            }
            else
            {
                // Server racing data holds one forward offset per horse per tick, indexed by
                // order.
                nextDiffZ = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.racingData.GetDiffZ(order, horseID);
            }
            Running_SetHorseAniSpeed(horseID, nextDiffZ);
            ChangeRabbitDiffZ(horseID, nextDiffZ, horseID);
        }

        for (int i = 0; i < ranking.Count; i++)
        {
            int horseID = ranking[i];
            AddRabbitDiffX(horseID, GetDiffX(horseID));
        }
        yield return new WaitForSeconds(_Horsetimer);
        // Rescheduling stops once order reaches the data size, so the last tick played is the one
        // at the data size.
        if (order < SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.racingData.GetDiffZDataSize())
        {
            StartCoroutine(HorseRunning(false));
        }
    }

    /// <summary>
    /// Blends linearly from the last normal offset to the final offset. Example: last 20, final 50,
    /// count 2 gives 20 + 30 / 6 * 2 = 30. A count of 6 or more returns 50 directly. A final value
    /// below the last one gives a symmetric step downward.
    /// </summary>
    private int GetSmoothChangeFinalDiffZ(int horseId, int smoothChangeCount)
    {
        int finalDiff = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.racingData.GetFinalDiffZ(horseId);
        int lastNomalDiff = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.racingData.GetLastNomalDiffZ(horseId);
        int smoothChangDiff = 0;

        if (smoothChangeCount >= _smoothChangeCountMax)
        {
            smoothChangDiff = finalDiff;
        }
        else
        {
            if (finalDiff >= lastNomalDiff)
            {
                float diffLeader = finalDiff - lastNomalDiff;
                float addPoint = diffLeader / _smoothChangeCountMax * smoothChangeCount;
                // Convert.ToInt32 rounds to the nearest integer, with halves going to the even
                // neighbour, so steps of 2.5 become 2 or 3 alternately.
                int realPoint = Convert.ToInt32(addPoint);
                smoothChangDiff = lastNomalDiff + realPoint;
            }
            else
            {
                float diffHinder = lastNomalDiff - finalDiff;
                float addPoint = diffHinder / _smoothChangeCountMax * smoothChangeCount;
                int realPoint = Convert.ToInt32(addPoint);
                smoothChangDiff = lastNomalDiff - realPoint;
            }
        }
        return smoothChangDiff;
    }

    private float GetDiffX(int rabbitID)
    {
        float _diffX = 0;
        RabbitCtrl.Rabbit _rabbit = _rabbitCtrl.rabbits[rabbitID];

        // Rabbit 1 never moves sideways and serves as the reference for the other rabbits.
        if (rabbitID == 1) return 0;

        if (!_isCorner)
        {
            // On straights, a rabbit already back at its original lane gets no change.
            if (_rabbit.curDiffX == _rabbit.oriDiffX) return _diffX;

            _diffX = -0.2f;

            // Steps back 0.2 per tick, clamped at the original X. Example: cur 1.1 and ori 1.0
            // gives 1.1 - 0.2 < 1.0, so the step becomes -0.1. If cur is below ori, the correction
            // is positive and snaps straight to ori.
            if (_rabbit.curDiffX + _diffX < _rabbit.oriDiffX)
            {
                _diffX = _rabbit.oriDiffX - _rabbit.curDiffX;
            }
        }
        else
        {

            // In corners each rabbit tries to drift 0.3 outward per tick. The drift is cancelled
            // if it would pass rabbit 1's X, or if any rabbit sits less than 0.5 to the positive
            // side. Example: cur 1.0 with rabbit 1 at 1.2 gives 1.3 > 1.2, so 0.
            _diffX = 0.3f;

            foreach (int id in _rabbitCtrl.rabbits.Keys)
            {
                RabbitCtrl.Rabbit rabitData = _rabbitCtrl.rabbits[id];

                if (_rabbit.curDiffX + _diffX > _rabbitCtrl.rabbits[1].curDiffX)
                {
                    _diffX = 0f;
                    break;
                }

                float dist = rabitData.curDiffX - _rabbit.curDiffX;

                // The rabbit itself gives dist 0, which fails dist > 0, so it never blocks its own
                // move.
                if (dist > 0 && dist < 0.5f)
                {
                    _diffX = 0f;
                    break;
                }
            }
        }
        return _diffX;
    }

    private int GetInitialDiffZ(int horseID)
    {
        if (IsGodHorse(horseID))
        {
            // The integer overload of Random.Range excludes its maximum. Here the god horse starts
            // at 10 to 14, and the others at -10 to 29.
            return UnityEngine.Random.Range(10 , 15);
        }
        return UnityEngine.Random.Range(-10, 30);
    }

    /// <summary>
    /// 經過終點線的直線後獲得的值 ex : -25 -26 -27 -28,-30都有可能 趨近(終點值 + 或 -20)
    /// </summary>
    private int GetNextDiffZWhenThroughDecBait(int horseID , int rank)
    {
        // Moves the offset one unit per tick toward the final offset for the horse's rank, and
        // stops changing once they are equal. Example: current 30 and target 25 reaches 25 after
        // five ticks.
        int curDiff = _rabbitCtrl.GetRabbitDiffZ(horseID);
        int nextDiff = curDiff;

        if (curDiff > _finalDiffZ[rank])
        {
            nextDiff = curDiff - 1;
        }
        else if (curDiff < _finalDiffZ[rank])
        {
            nextDiff = curDiff + 1;
        }

        return nextDiff;
    }

    /// <summary>
    /// 先獲得現在值後隨機抽一個接近的分數
    /// </summary>
    private int GetNextDiffZNormal(int horseID, int rank)
    {
        int nextRanDiff;
        // During corners offsets are frozen; only lateral drift happens.
        int curDiff = _rabbitCtrl.GetRabbitDiffZ(horseID);
        if (_isCorner) //是不是彎道期間 
        {
            return curDiff;
        }
        else
        {
            int preMinDiff;
            // Below the leading pack floor (10 by default), the lower bound stays at the current
            // value and the range is narrowed to 5, so the horse can only climb slowly.
            if (curDiff < minLeadingPackDiff)
            {
                preMinDiff = curDiff;
                basicRandRange = 5;
            }
            else
            {
                if (!_slowChange) //不是慢動作的曲線
                {
                    basicRandRange = 16;
                    minusIfExceed = -7;
                }
                else //慢動作的曲線
                {
                    basicRandRange = 10;
                    minusIfExceed = -5;
                }

                if (rank <= 2) // 前兩位
                {
                    // The condition's expression equals minLeadingPackDiff, so the top two ranks
                    // never drop below the leading pack floor. Other ranks are floored at
                    // minHindGroupDiff instead.
                    preMinDiff = (curDiff + minusIfExceed < maxLeadingPackDiff - DiffRangeForLeadingPack) ? maxLeadingPackDiff - DiffRangeForLeadingPack : curDiff + minusIfExceed;
                }
                else
                {
                    preMinDiff = (curDiff + minusIfExceed < minHindGroupDiff) ? minHindGroupDiff : curDiff + minusIfExceed;
                }
            }

            // Example, normal curve, rank 3, current 30: preMin = 30 - 7 = 23 and preMax = min(23
            // + 16, 60) = 39, so the draw below returns 23 to 38.
            int preMaxDiff = (preMinDiff + basicRandRange > maxLeadingPackDiff) ? maxLeadingPackDiff : preMinDiff + basicRandRange;

            if (IsGodHorse(horseID))
            {
                preMinDiff = curDiff;
                // The god horse never draws below its current offset, and is capped at the
                // winner's final offset.
                preMaxDiff = (preMinDiff + basicRandRange > _finalDiffZ[1]) ? (int)_finalDiffZ[1] : preMinDiff + basicRandRange;
            }
            // The integer overload excludes preMaxDiff. If both bounds are equal, the result is
            // that bound.
            nextRanDiff = UnityEngine.Random.Range(preMinDiff, preMaxDiff);

            return nextRanDiff;
        }
    }

    private void Running_SetHorseAniSpeed(int _horseID, int _spec)
    {
        // Finds the first band i whose upper edge i * aniSpeedRange + minHindGroupDiff is above
        // the offset. Example with defaults: offset 5 fails at edges -3 and 4 and passes at 11, so
        // progress is 2 and the rate is 1.10. An offset of 60 or more matches no band and keeps
        // progress 1.
        int progress = 1;

        for (int i = 1; i <= aniSpeedSplit; i++)
        {
            if (_spec < i * aniSpeedRange + minHindGroupDiff)
            {
                progress = i - 1;
                break;
            }
        }
        float aniSpeedRate = 1.0f + progress * changeAniSpeedRate;

        // In DoubleLine, the server's second-placed horse takes the winner's animation speed. Its
        // own call returns early, so the pair gallops in step.
        if (SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.racingType == DerbyRacingType.DoubleLine)
        {
            if (_horseID == SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.finalRankFromServer[0])
            {
                int loseHorseId = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.finalRankFromServer[1];
                _horses[loseHorseId].SetAnimationSpeed(aniSpeedRate);
            }
            else if (_horseID == SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.finalRankFromServer[1])
            {
                return;
            }
        }
        

        _horses[_horseID].SetAnimationSpeed(aniSpeedRate);
    }

    /// <summary>
    /// The horse id is passed as the lane value.
    /// </summary>
    private void ChangeRabbitDiffZ(int rabbitID, int diffZ, float lane)
    {
        _rabbitCtrl.ChangeRabbitDiffZ(rabbitID, diffZ, lane);
    }

    private void AddRabbitDiffX(int rabbitID, float diff)
    {
        _rabbitCtrl.AddRabbitDiffX(rabbitID, diff);
    }
    #endregion

    public void InitRacingData()
    {

        //麻煩 Init 前面
        Init_GameType();
        // Order matters here. The game type must exist before the final table is built, and the
        // god horse must be spawned before InitHorses scans children. Ranking must be loaded
        // before InitFinalDiffZ, and the rabbit must be initialised before racing starts and
        // before the camera copies its position.
        Init_SpeedRange();
        this.InitBaitsForRabbit();
        this.InitHorses();
        this.Init_Ranking();
        this.InitFinalDiffZ();
        this.Init_RabbitCtrl();
        this.StartRacing();
        this.StartBroadCast();
        this.Init_Camera();
    }

    public void StartGame()
    {
        // Arms the pause-leave check in LateUpdate from this point on.
        _isEnableCheckPause = true;
        StartCoroutine(CountToRacing());
        SingletonBase<SceneGlobal>.Instance.PlaySound("derby_startFiveSec");
    }

    private IEnumerator CountToRacing()
    {
        // Polls once per frame until the play panel is available, then starts its countdown
        // display.
        PanelDerbyPlay _panelDerbyPlay = SingletonBase<PanelManager>.Instance.GetPanel<PanelDerbyPlay>("panel_derby_play");
        while(_panelDerbyPlay == null)
        {
            _panelDerbyPlay = SingletonBase<PanelManager>.Instance.GetPanel<PanelDerbyPlay>("panel_derby_play");
            if (_panelDerbyPlay == null){
                yield return null;
            }
        }
        StartCoroutine(_panelDerbyPlay.CountDownOnStartCtrl());

        // Waits one second for each of 5, 4, 3, 2 and 1, and none at 0, so the gun fires about
        // five seconds after the panel is found.
        int countdown = 5;
        while (countdown >= 0)
        {
            if (countdown > 0){
                yield return new WaitForSeconds(1.0f);
            }
            countdown--;
        }

        SingletonBase<SceneGlobal>.Instance.PlaySound("derby_gun");
        yield return new WaitForSeconds(0.1f);
        SingletonBase<SceneManager>.Instance.CurScene.SendMessage("PlayBgm", "derby_start22s");
        SingletonBase<SceneManager>.Instance.CurScene.SendMessage("PlayBgm", "derby_cheers");
        // The race, horses and camera are built only at the gun, not when the scene loads.
        this.InitRacingData();

        if (SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.racingType == DerbyRacingType.DoubleOdds)
        {
            yield return new WaitForSeconds(1.5f);
            _panelDerbyPlay.SendMessage("DoubleOddsBannerShow");
        }
        else if (SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.racingType == DerbyRacingType.GodHorse)
        {
            yield return new WaitForSeconds(1.5f);
            _panelDerbyPlay.DoGodHorseShow();
        }
    }


    public void StartRacing()
    {
        // Horses and the rabbit controller start before the first HorseRunning tick sets their
        // offsets.
        StartRun();
        StartCoroutine(HorseRunning(true));
    }

    private void StartRun()
    {
        foreach (int id in _horses.Keys)
        {
            _horses[id].StartRun();
        }
        _rabbitCtrl.StartRacing();
    }

    private void StartBroadCast()
    {
        // The integer Range(0, 2) yields 0 or 1, so the default branch is never reached.
        int broadCastRandNum = UnityEngine.Random.Range(0, 2);
        switch (broadCastRandNum)
        {
            case 0:
                SingletonBase<SceneGlobal>.Instance.PlaySound("derby_start_1");
                break;
            case 1:
                SingletonBase<SceneGlobal>.Instance.PlaySound("derby_start_2");
                break;
            default:
                break;
        }
    }

    private void PassTheSpecialPoint(Bait bait)
    {
        // The slow curve and deciding point flags are latched: once set, no shown code clears
        // them.
        if(bait.slowChangePoint)
        {
            _slowChange = true;
        }
        if (bait.deciPoint && !_throughTheDecbait)
        {
            _throughTheDecbait = bait.deciPoint;
        }
        // Unlike the latched flags, the corner state is overwritten by every bait reached.
        _isCorner       = bait.isCorner;
        if(bait.settingPoint)
        {
            // A zero on a setting bait means keep the current value, so only non-zero timers are
            // applied.
            if (bait._horseTimer != 0)
                _newHorsetimer = bait._horseTimer;

            if (bait._followTimer != 0)
                _newfollowSpeed = bait._followTimer;
        }

        // Switches HorseRunning to the smooth blend toward final offsets, starting from the next
        // tick.
        if (bait.isFinalRoad)
        {
            _isChangeToFinalDiffZ = true;
        }

        if(bait.isFianlRoadForDoubleLine && SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.racingType == DerbyRacingType.DoubleLine)
        {
            _isChangeToFinalDiffZ = true;
        }
    }

    private bool IsGodHorse(int _horsesID)
    {
        // Only horse 7 in a GodHorse race counts, which matches the spawned "rider_07".
        return (_horsesID == 7 && SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.racingType == DerbyRacingType.GodHorse);
    }

    public Bait GetNextBaitForRabbit(Bait bait)
    {
        // A null bait means the rabbit is starting, so it begins at bait 0 without applying that
        // bait's special flags.
        if (bait == null)
        {
            return _baitsForRabbit[0];
        }

        int id = bait.ID + 1;

        if (_baitsForRabbit.ContainsKey(id))
        {
            // The next bait's flags apply as soon as it becomes the rabbit's target.
            PassTheSpecialPoint(_baitsForRabbit[id]);
            return _baitsForRabbit[id];
        }
        else
        {
            // At the last bait id the same bait is returned, so the rabbit holds there and its
            // flags are not applied again.
            return bait;
        }
    }

    public Bait GetNextBaitForHorse(int _horseID, Bait _point)
    {
        // The horse's current bait is ignored; the target always comes from the rabbit controller.
        return _rabbitCtrl.GetBaitOnRabbit(_horseID);
    }

    public void ShowFinalRank()
    {
        if (!IsNeedShowFianlRank)
        {
            return;
        }
        IsNeedShowFianlRank = false;
        for (int i = 0; i < 6; i++)
        {
            int serverI;
            // In GodHorse races the first server entry is skipped, so ranks 1 to 6 take server
            // entries 1 to 6 instead of 0 to 5.
            if (SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.racingType ==  DerbyRacingType.GodHorse)
            {
                serverI = i + 1;
            }
            else 
            {
                serverI = i;
            }

            // Indexer assignment adds or overwrites keys 1 to 6. The leader at key 1 is what the
            // commentary reads.
            SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.rank2HorseNum[i + 1] = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.finalRankFromServer[serverI];
        }
        PanelDerbyPlay panelDerbyPlay = SingletonBase<PanelManager>.Instance.GetPanel<PanelDerbyPlay>("panel_derby_play");
        if (panelDerbyPlay)
        {
            panelDerbyPlay.RankingPrint();
        }
    }

    public void SetReplayData()
    {
        if (_settedReplay)
        {
            return;
        }
        // Snapshots the horse root position, each horse's local position and the rabbit position,
        // once, for StartReplay to restore.
        Dictionary<int, Vector3> horsesLocPos = new Dictionary<int, Vector3>();
        foreach (int id in _horses.Keys)
        {
            horsesLocPos.Add(id, _horses[id].transform.localPosition);
        }
        _replayData.EditReplayData(_horseMain.transform.position, horsesLocPos, _rabbitCtrl.transform.position);
        _settedReplay = true;
    }

    public void StartReplay()
    {
        if (_startReplay)
        {
            return;
        }
        _startReplay = true;
        _replayCutTime = 0;
        // Restores the snapshot taken by SetReplayData, which must have run first. A time scale of
        // 0.2 then plays the replay at one fifth speed until FinishReplay resets it.
        _gameTypeFunc.SetReplayCutHorse();
        _horseMain.transform.position = _replayData._horseMainPos;
        _rabbitCtrl.transform.position = _replayData._rabbitMainPos;
        foreach (var id in _replayData._horseLocalPos.Keys)
        {
            _horses[id].transform.localPosition = _replayData._horseLocalPos[id];

        }
        Time.timeScale = 0.2f;
    }

    public void GetLine(int _horseID)
    {
        // Detaching the camera from the follow point lets EndCameramove slerp it toward the fixed
        // end position on every later frame.
        _camEvent.transform.parent = null;
        _isCameraEnd = true;
        _guiRealFinalKey += string.Format("{0} , ", _horseID);

        _gameTypeFunc.GetFinalLineCut(_horseID);

        // The horse that finishes last in ranking starts the replay countdown.
        if (_horseID == ranking[ranking.Count - 1])
        {
            StartCoroutine(WaitToShowReplayText());
        }
        else if (_horseID == ranking[0] && SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.racingType == DerbyRacingType.DoubleLine)
        {
            SingletonBase<PanelManager>.Instance.GetPanel<PanelDerbyPlay>("panel_derby_play").BoxOfBottomBetsCtrlForDoubleLine();
        }
    }

    void EndCameramove()
    {
        _camEvent.transform.position = Vector3.Slerp(_camEvent.transform.position, _CamaerEndPlace, 0.02f);
    }

    IEnumerator WaitToShowReplayText()
    {
        yield return new WaitForSeconds(1.5f);
        // The panel gets a 3 and this callback, and it calls StartReplay through the callback when
        // it is done.
        ReplayReady _ready = delegate //*通知screenStay那邊類動畫撥完
        {
            StartReplay();
        };
        PanelDerbyPlay panelRacing = SingletonBase<PanelManager>.Instance.GetPanel<PanelDerbyPlay>("panel_derby_play");
        if (panelRacing != null)
        {
            panelRacing.WaitReplay(3, _ready);
        }
    }

    public void CutFlash()
    {
        // Clears run flags on every horse and on the rabbit controller for the flash. The callback
        // restores them and counts the cut.
        foreach (int id in _horses.Keys)
        {
            _horses[id].Freeze(false);
            _horses[id]._started = false;
        }
        _rabbitCtrl.started = false;
        ReplayReady _ready = delegate() //*通知screenStay那邊類動畫撥完
        {
            _rabbitCtrl.started = true;
            _replayCutTime += 1;
            foreach (int id in _horses.Keys)
            {
                _horses[id].Freeze(true);
                _horses[id]._started = true;
            }
            // The second completed flash ends the replay.
            if (_replayCutTime >= 2)
            {
                FinishReplay();
            }
        };
        _camEvent.GetComponent<CameraFlash>().FinalFlash(_ready);
    }
    private void FinishReplay()
    {
        // Resets the replay slowdown. _finish makes LateUpdate request the settle sub scene, and
        // StopRacing follows five seconds later.
        Time.timeScale = 1.0f;
        _finish = true;
        // Invoke looks the method up by name, so renaming StopRacing silently breaks this call.
        this.Invoke("StopRacing", 5);
    }

    private void StopRacing()
    {
        foreach (int id in _horses.Keys)
        {
            _horses[id].Freeze(false);
            _horses[id]._started = false;
        }
        _rabbitCtrl.started = false;
    }

    public void BroadcastByStep(int step)
    {
        // Each step plays one randomly chosen commentary line. Lists send a horse number sound
        // together with a phrase to the scene's PlaySound handler. rank2HorseNum[1] is read as the
        // current leader, so rankings must have been filled first.
        switch (step)
        {
            case 1:
                // The integer Range(1, 3) gives 1 or 2. GodHorse and DoubleOdds races use fixed
                // lines regardless of the draw.
                int rand1 = UnityEngine.Random.Range(1, 3); //1 ~ 2
                if (SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.racingType == DerbyRacingType.GodHorse)
                {
                    SingletonBase<SceneManager>.Instance.CurScene.SendMessage("PlaySound", "derby_process1_3");
                }
                else if (SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.racingType == DerbyRacingType.DoubleOdds)
                {
                    SingletonBase<SceneManager>.Instance.CurScene.SendMessage("PlaySound", "derby_start_3");
                }
                else if (rand1 == 1)
                {
                    if (SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.rank2HorseNum.Count > 0) //防止最簡單的錯誤
                    {
                        int rank2HorseNumber = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.rank2HorseNum[1];
                        string rank2HorseNumberSound = this.GetHorseNumberSoundName(rank2HorseNumber); //境外處理數字對數字音效
                        List<string> rankNumberForRank1 = new List<string>();
                        rankNumberForRank1.Add(rank2HorseNumberSound);                                              //rankNumberForRank1 # 1號音效 #
                        rankNumberForRank1.Add("derby_process1_1");
                        SingletonBase<SceneManager>.Instance.CurScene.SendMessage("PlaySound", rankNumberForRank1);
                    }
                }
                else if (rand1 == 2)
                {
                    if (SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.rank2HorseNum.Count > 0)//防止最簡單的錯誤
                    {
                        int rank2HorseNumber = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.rank2HorseNum[1];
                        string rank2HorseNumberSound = this.GetHorseNumberSoundName(rank2HorseNumber);
                        List<string> rankNumberForRank1 = new List<string>();
                        rankNumberForRank1.Add(rank2HorseNumberSound);
                        rankNumberForRank1.Add("derby_process1_2");
                        SingletonBase<SceneManager>.Instance.CurScene.SendMessage("PlaySound", rankNumberForRank1);
                    }
                }
                break;
            case 2:
                // Option 1 names theHotHorseNumber and option 2 names theFirstOdds; both come from
                // SetMaxAndMinOdds.
                int rand2 = UnityEngine.Random.Range(1, 4); //取1~3
                if (rand2 == 1)
                {
                    string theHotOddsSoundName = this.GetHorseNumberSoundName(this.theHotHorseNumber);
                    List<string> numberAndFirstOdds = new List<string>();   //numberAndFirstOdds # 熱門號碼音效 #
                    numberAndFirstOdds.Add("derby_process2_1");
                    numberAndFirstOdds.Add(theHotOddsSoundName);
                    SingletonBase<SceneManager>.Instance.CurScene.SendMessage("PlaySound", numberAndFirstOdds);
                }
                else if (rand2 == 2)
                {
                    string firstOddsSoundName = this.GetHorseNumberSoundName(this.theFirstOdds);
                    List<string> numberAndFirstOdds = new List<string>();   //numberAndFirstOdds # 冷門號碼音效 #
                    numberAndFirstOdds.Add("derby_process2_2");
                    numberAndFirstOdds.Add(firstOddsSoundName);
                    SingletonBase<SceneManager>.Instance.CurScene.SendMessage("PlaySound", numberAndFirstOdds);
                }
                else if (rand2 == 3)
                {
                    SingletonBase<SceneManager>.Instance.CurScene.SendMessage("PlaySound", "derby_process2_3");
                }
                break;
            case 3:
                int rand3 = UnityEngine.Random.Range(1, 3); //1 ~2
                // The leader line is used when the draw is 2, when the followed horse was first,
                // or when there is no bet (0). Otherwise the sound for myfollowHorseFristRank is
                // played.
                if (rand3 == 2 || myfollowHorseFristRank == 1 || myfollowHorseNumber == 0)   //step3 # 0為玩家沒有投注 #
                {
                    int stepnum3 = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.rank2HorseNum[1];
                                    string stepnumberSound3 = this.GetHorseNumberSoundName(stepnum3);
                    List<string> derby_process3_2 = new List<string>();
                    derby_process3_2.Add(stepnumberSound3);
                    derby_process3_2.Add("derby_process3_2");
                    SingletonBase<SceneManager>.Instance.CurScene.SendMessage("PlaySound", derby_process3_2);
                }
                else if (rand3 == 1 && myfollowHorseFristRank != 1)
                {
                    string stepnumberSound3 = this.GetHorseNumberSoundName(myfollowHorseFristRank);
                    List<string> derby_process3_1 = new List<string>();
                    derby_process3_1.Add(stepnumberSound3);
                    derby_process3_1.Add("derby_process3_1");
                    SingletonBase<SceneManager>.Instance.CurScene.SendMessage("PlaySound", derby_process3_1);
                }
                break;
            case 4:
                int rand4 = UnityEngine.Random.Range(1, 3); //1 ~2
                if (rand4 == 1)
                {
                    SingletonBase<SceneManager>.Instance.CurScene.SendMessage("PlaySound", "derby_process4_1");
                }
                else if (rand4 == 2)
                {
                    SingletonBase<SceneManager>.Instance.CurScene.SendMessage("PlaySound", "derby_process4_2");
                }
                // In DoubleLine races this step also tells every horse to gallop together.
                if (SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.racingType == DerbyRacingType.DoubleLine)
                {
                    foreach (HorseCtrl horse in _horses.Values)
                    {
                        horse.GallopTogether();
                    }
                }
                break;
            case 5:
                int rand5 = UnityEngine.Random.Range(1, 3); //1 ~2
                // Same fallback rule as step 3. The second option here names myfollowHorseNumber.
                if (rand5 == 1 || myfollowHorseFristRank == 1 || myfollowHorseNumber == 0)
                {
                    string step5SoundName = this.GetHorseNumberSoundName(SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.rank2HorseNum[1]);
                    List<string> derby_process5_1 = new List<string>();
                    derby_process5_1.Add(step5SoundName);
                    derby_process5_1.Add("derby_process5_1");
                    SingletonBase<SceneManager>.Instance.CurScene.SendMessage("PlaySound", derby_process5_1);
                }
                else if (rand5 == 2 && myfollowHorseFristRank != 1)
                {
                    string step5SoundName = this.GetHorseNumberSoundName(myfollowHorseNumber);
                    List<string> derby_process5_2 = new List<string>();
                    derby_process5_2.Add(step5SoundName);
                    derby_process5_2.Add("derby_process5_2");
                    SingletonBase<SceneManager>.Instance.CurScene.SendMessage("PlaySound", derby_process5_2);
                }
                break;
            case 6:
                int rand6 = UnityEngine.Random.Range(1, 3); //1 ~ 2
                // PlayHighestorLowestOddWinnerSound is tried only in normal races. When it plays a
                // line, neither random option plays.
                if (SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.racingType == DerbyRacingType.GodHorse)
                {
                    SingletonBase<SceneManager>.Instance.CurScene.SendMessage("PlaySound", "derby_process6-3");
                }
                else if (SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.racingType == DerbyRacingType.DoubleLine)
                {
                    SingletonBase<SceneManager>.Instance.CurScene.SendMessage("PlaySound", "derby_process6-4");
                }
                else if (PlayHighestorLowestOddWinnerSound())
                {
                    //特殊處裡
                }
                else if (rand6 == 1)
                {
                    string step6SoundName = this.GetHorseNumberSoundName(SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.rank2HorseNum[1]);
                    List<string> derby_process6_1 = new List<string>();
                    derby_process6_1.Add("derby_process6_1_1");
                    derby_process6_1.Add(step6SoundName);
                    derby_process6_1.Add("derby_process6_1_2");
                    SingletonBase<SceneManager>.Instance.CurScene.SendMessage("PlaySound", derby_process6_1);
                }
                else if (rand6 == 2)
                {
                    string step6SoundName = this.GetHorseNumberSoundName(SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.rank2HorseNum[1]);
                    List<string> derby_process6_2 = new List<string>();
                    derby_process6_2.Add("derby_process6_1_1");
                    derby_process6_2.Add(step6SoundName);
                    derby_process6_2.Add("derby_process6-2");
                    SingletonBase<SceneManager>.Instance.CurScene.SendMessage("PlaySound", derby_process6_2);
                }
                // The replay announcement is scheduled 4.3 seconds after step 6, whichever line
                // played.
                this.Invoke("Replay", 4.3f);
                break;
            default:
                break;
        }
    }

    public void RerankWhenOutride()
    {
        // Scene lookups for the triggers happen only on the first call; later calls reuse the
        // cached transforms.
        if (_horseDistance == null)

        {
                InitHorseTransform();
                _horseDistance = new Dictionary<int, float>();
            
        }
        _horseDistance.Clear();
        SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.rank2HorseNum.Clear();
        for (int i = 0; i < _horseQuantity; i++)
        {
            // Distance from horse trigger i+1 to its own distance cube. A smaller value ranks
            // higher.
            float distance = Vector3.Distance(_distanceCubeTransform[i].position, _horseTransform[i].position);
            _horseDistance.Add(i + 1, distance);
        }
        // Replaces the shared rank table with the ascending ranking, so key 1 is the horse nearest
        // its cube.
        SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.rank2HorseNum = RankByValue(_horseDistance);
        PanelDerbyPlay panelDerbyPlay = SingletonBase<PanelManager>.Instance.GetPanel<PanelDerbyPlay>("panel_derby_play");
        if (panelDerbyPlay)
        {
            panelDerbyPlay.RankingPrint();
        }
    }

    public void StartGameBroadCast()
    {
        int broadCastRandNum = UnityEngine.Random.Range(0, 2);
        switch (broadCastRandNum)
        {
            case 0:
                SingletonBase<SceneManager>.Instance.CurScene.SendMessage("PlaySound", "derby_start_1");
                break;
            case 1:
                SingletonBase<SceneManager>.Instance.CurScene.SendMessage("PlaySound", "derby_start_2");
                break;
            default:
                break;
        }
    }

    private void SetMaxAndMinOdds()
    {
        // A horse without a player bet gets odds 0, so unbet horses sort below every bet horse.
        Dictionary<int, float> allHorseOdds = new Dictionary<int, float>();
        for (int i = 1; i <= 6; i++)
        {
            string horseNumber = i.ToString();
            bool IsHavePlyaerBet = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.BetKey2PlayerBet.ContainsKey(horseNumber);
            allHorseOdds.Add(i, IsHavePlyaerBet ? SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.BetKey2Odds[horseNumber] : 0);
        }
        //由于RankByValue是由Distance小到大排的，對應成Odds，因此 微弱的Odds該Rank是 1，強烈的是 6
        theFirstOdds = RankByValue(allHorseOdds)[6];
        // RankByValue sorts ascending, so rank 1 has the lowest odds and rank 6, stored in
        // theFirstOdds, the highest. Equal zeros are ordered by horse number.
        theHotHorseNumber = RankByValue(allHorseOdds)[1];
    }

    private bool PlayHighestorLowestOddWinnerSound()
    {
        // Range(0, 100) gives 0 to 99. With the threshold of 50 below, about half of the calls
        // return false before any check.
        int rand = UnityEngine.Random.Range(0, 100); // 0 ~ 99
        int winner = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().IngameData.rank2HorseNum[1];
        Dictionary<int, float> curHorsesOdds = new Dictionary<int, float>();
        for (int i = 1; i <= 6; i++)
        {
            string horseNumber = i.ToString();
            bool IsHavePlayerBet = SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.BetKey2Odds.ContainsKey(horseNumber);
            float odd = IsHavePlayerBet ? SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().BetData.BetKey2Odds[horseNumber] : 0;
            if (odd > 0)
            {
                curHorsesOdds.Add(i, odd);
            }
        }
        List<int> sortedHorseNums = new List<int>();
        int count = 0;
        // A selection sort that repeatedly removes the largest positive odds, so sortedHorseNums
        // runs from the highest to the lowest odds.
        while (curHorsesOdds.Count != 0)
        {
            float maxValue = 0;
            int maxValueHorse = 0;
            foreach (int horseNumber in curHorsesOdds.Keys)
            {
                float odd = curHorsesOdds[horseNumber];
                if (odd > maxValue)
                {
                    maxValue = odd;
                    maxValueHorse = horseNumber;
                }
                else
                {
                    continue;
                }
            }
            sortedHorseNums.Add(maxValueHorse);
            curHorsesOdds.Remove(maxValueHorse);
            count++;
            // Only horses 1 to 6 are collected, so at most six passes happen before the map is
            // empty.
            if (count > DiffRangeForLeadingPack)
            {
                break;
            }
        }
        if (count > DiffRangeForLeadingPack)
        {
            Debug.LogWarning("SetMaxAndMinOdds overflow");
        }
        if (rand < DiffRangeForLeadingPack)
        {
            return false;
        }
        // A winner at the two highest odds gets one line. Reaching the next check reads positions
        // 4 and 5, so six horses with positive odds are needed there.
        if (winner == sortedHorseNums[0] || winner == sortedHorseNums[1])
        {
            SingletonBase<SceneManager>.Instance.CurScene.SendMessage("PlaySound", "derby_process6-5");                              //冷門馬
            return true;
        }

        // A winner at the two lowest odds gets a different line; otherwise the caller picks a
        // random line.
        if (winner == sortedHorseNums[5] || winner == sortedHorseNums[4])
        {
            SingletonBase<SceneManager>.Instance.CurScene.SendMessage("PlaySound", "derby_process6-6");                              //熱門馬
            return true;
        }
        return false;
    }

    private void Replay()
    {
        SingletonBase<SceneManager>.Instance.CurScene.SendMessage("PlaySound", "derby_process7");                                   //復現啦
    }

    private Dictionary<int, int> RankByValue(Dictionary<int, float> horseDistance)                                                  //根據香到終點的距離來判斷排名
    {
        // Ranks keys 1 to Count by ascending value, so the keys must be exactly that sequence.
        // Equal values are made unique by adding 0.01 to the later key, which changes the caller's
        // dictionary. Example: {1:3.0, 2:3.0, 3:1.5} makes 2 = 3.01, giving ranks {1:3, 2:1, 3:2}.
        List<float> distances = new List<float>();
        Dictionary<float, int> dic = new Dictionary<float, int>();

        for (int i = 0; i < horseDistance.Count; i++)
        {
            int horseIndex = i + 1;
            // Repeats until the value is free, so three equal values become v, v+0.01 and v+0.02.
            while (dic.ContainsKey(horseDistance[horseIndex]))
            {
                horseDistance[horseIndex] += 0.01f;
            }
            dic.Add(horseDistance[horseIndex], horseIndex);
            distances.Add(horseDistance[horseIndex]);
        }

        // After sorting, each value is mapped back through dic to its horse, and ranks are
        // assigned in sort order from 1.
        distances.Sort();
        Dictionary<int, int> rank2HorseNum = new Dictionary<int, int>();
        for (int i = 0; i < horseDistance.Count; i++)
        {
            int rank = i + 1;
            int horseNum = dic[distances[i]];
            rank2HorseNum.Add(rank, horseNum);
        }
        return rank2HorseNum;
    }

    private string GetHorseNumberSoundName(int horseNumber)
    {
        // Numbers outside 1 to 6, such as 0 for no bet or 7 for the god horse, return an empty
        // name.
        string resultName = string.Empty;
        if (horseNumber == 1)
        {
            resultName = "derby_one2";
        }
        else if (horseNumber == 2)
        {
            resultName = "derby_two2";
        }
        else if (horseNumber == 3)
        {
            resultName = "derby_three3";
        }
        else if (horseNumber == 4)
        {
            resultName = "derby_four2";
        }
        else if (horseNumber == 5)
        {
            resultName = "derby_five2";
        }
        else if (horseNumber == 6)
        {
            resultName = "derby_six2";
        }
        return resultName;
    }

    void InitHorseTransform()
    {
        // Scene objects must be named HorseTrigger_1 to HorseTrigger_6 and Distance_1 to
        // Distance_6; a missing one makes the transform access throw.
        for (int i = 0; i < _horseQuantity; i++)
        {
            string horseTriggerName = string.Format("HorseTrigger_{0}",i+1);
            string distanceCubeName = string.Format("Distance_{0}",i+1);
            _horseTransform[i] = GameObject.Find(horseTriggerName).transform;
            _distanceCubeTransform[i] = GameObject.Find(distanceCubeName).transform;
        }
    }


    void OnApplicationPause(bool pause)
    {

        // Going to the background during the in-game start state only sets a flag. LateUpdate acts
        // on it later, once the pause check is armed.
        if(pause)
        {
            Log.Debug("OnApplicationPause 跑到背景了 pause is {0}", pause);
            if (SingletonBase<PlayerData>.Instance.GetPlatformGameData<DerbyData>().TimeState == DerbyData.TimeStateIngameStart)
            {
                _shouldLeaveRacing = true;
            }
        }
        else
        {
            Log.Debug("OnApplicationPause 回到遊戲畫面!! pause is {0}", pause);
        }
    }

    
}
