/*
 * Moves one race horse toward the bait points RacingMgr supplies and keeps its animator in step
 * with the race. StartRun attaches a HorseHeadTrigger to the head bone, starts the run animation
 * and fetches a target. From then on LateUpdate eases the horse toward that target every frame.
 * FixedUpdate switches between straight and corner animations from the manager's horseAniState.
 * CheckWin and CheckReplayPoint report back to the manager at the cut line and during replay.
 */
using UnityEngine;
using System.Collections;
using Game.Core.Common;
using Game.Core.Gui.Panel;

/// <summary>
/// 馬只主體
/// 請務必讓馬只的預設角度是 -90,0,90
/// </summary>
public class HorseCtrl : MonoBehaviour
{
    private HorseHeadTrigger _horseHeadTrigger;
    public HorseData data;
    Transform target;
    Bait nowPoint;
    public bool _started;
    [SerializeField]
    private float _nowSpeed;
    private CharacterController _chaCtrl;
    private Animator _animator;
    /// <summary>
    /// Set on the first cut-line crossing in CheckWin; after that, CheckWin does nothing unless
    /// replay is set.
    /// </summary>
    private bool passLine;
    private float _damping = 2;
    public bool replay;
    private RacingMgr _racingMgr;
    /// <summary>
    /// Records which animation set was last applied, so FixedUpdate acts only when horseAniState
    /// changes.
    /// </summary>
    private bool _ischangeToCorner;
    private float _ChanceChangeToGallopAniTime = 0.175f;
    private kAnimatedTexture_Ext _horseShadow;
    private Vector3 _flowSpeed = Vector3.zero;
    /// <summary>
    /// Smooth time for SmoothDamp in Running; smaller values close on the target faster.
    /// </summary>
    public float closeToRabbitTime = 0.5f; 
    private float _aniSpeedDenominator = 1.1f;
    private int _shadowAniSpeed = 32;

    /// <summary>
    /// 這匹馬的目前的加速度
    /// </summary>
    public float NowSpeed { get { return _nowSpeed; }  }

    private void Awake()
    {
        _animator = GetComponentInChildren<Animator>();
        _animator.SetBool("Run", false);
        _racingMgr = FindObjectOfType<RacingMgr>();
        // Requires a child at fx_shadow/run01 carrying kAnimatedTexture_Ext, otherwise Awake
        // throws.
        _horseShadow = transform.FindChild("fx_shadow/run01").GetComponent<kAnimatedTexture_Ext>();
    }

    public void StartRun()
    {
        // The head bone path must exist in the rig. Each StartRun call adds another trigger
        // component.
        _horseHeadTrigger = transform.FindChild("Bip001/Bip001 Pelvis/Bip001 Spine/Bip001 Spine1/Bip001 Spine2/Bip001 Neck/Bip001 Neck1/Bip001 Neck2/Bip001 Neck3/Bip001 Head/hp_top").gameObject.AddComponent<HorseHeadTrigger>();
        _horseHeadTrigger.TransmitHorseCtrl(this);
        _started = true;
        _animator.SetBool("Run", true);

        GetNextTarget();
    }

    void FixedUpdate()
    {
        if (!_started) return;
        // State 1 applies StraightLineAni and state 2 applies CornerAni, each once per change.
        // State 3 only sets the flag, so going from 3 to 2 skips CornerAni.
        if (_racingMgr.horseAniState == 1 && _ischangeToCorner)
        {
            _ischangeToCorner = false;
            StraightLineAni();
        }
        else if (_racingMgr.horseAniState == 2 && !_ischangeToCorner)
        {
            _ischangeToCorner = true;
            CornerAni();
        }
        else if (_racingMgr.horseAniState == 3 && !_ischangeToCorner)
        {
            _ischangeToCorner = true;
        }
    }

    public void ChanceToGallopAni()
    {
        StartCoroutine(WaitTimeChanceToGallopAni());
    }

    IEnumerator WaitTimeChanceToGallopAni()
    {
        yield return new WaitForSeconds(_ChanceChangeToGallopAniTime);
        // Rolls 1 to 30 every 0.175 seconds, a 1 in 30 chance each time, so the gallop starts
        // after about 5.25 seconds on average.
        int ChangeAniChance = UnityEngine.Random.Range(1, 31);
        if (ChangeAniChance == 1)
        {
            ChangeToGallopAni();
        }
        else
        {
            // Retries by starting a new coroutine rather than looping inside this one.
            StartCoroutine(WaitTimeChanceToGallopAni());
        }
    }


    //切換一般奔跑的動畫
    void StraightLineAni()
    {
        _animator.SetBool("Run", true);
        _animator.SetBool("Run_02", false);
    }

    //切換轉角的動畫
    void CornerAni()
    {
        _animator.SetBool("Run_02", true);
    }


    //一般狀態切換跑馬燈的機率事件
    public void ChangeToGallopAni()
    {
        StopCoroutine(WaitTimeChanceToGallopAni());
        // Picks 1 or 2; in double-line mode no gallop flag is set, whatever the roll.
        int ranAniType = UnityEngine.Random.Range(1, 3);
        if (SingletonBase<Game.Project.PlayerData>.Instance.GetPlatformGameData<Game.Project.Player.DerbyData>().IngameData.racingType == Game.Project.Player.DerbyRacingType.DoubleLine)
        {
            // m切不管
        }
        else if (ranAniType == 1)
        {
            _animator.SetBool("Gallop", true);
        }
        else if (ranAniType == 2)
        {
            _animator.SetBool("Gallop2", true);
        }
    }

    /// <summary>
    /// 用連續性移動，將穩定性拉高
    /// </summary>
    void LateUpdate()
    {
        if (!_started) return;
        Running();
    }

    /// <summary>
    /// 馬只前往下一個目標點
    /// </summary>
    void Running()
    {
        if (target)
        {
            Quaternion lookRotation = Quaternion.LookRotation(target.transform.position - transform.position);
            // Turning speed scales with _damping and frame time. SmoothDamp below moves the
            // position and keeps its velocity in _flowSpeed between frames.
            transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, Time.deltaTime * _damping);

            transform.position = Vector3.SmoothDamp(transform.position, target.transform.position, ref _flowSpeed, closeToRabbitTime);
        }
    }

    public void CheckReplayPoint()
    {
        _racingMgr.SetReplayData();
    }

    /// <summary>
    /// 檢查該匹馬是否已經過了中途折扣線
    /// </summary>
    public void CheckWin()
    {
        // Ignores repeat hits after the first crossing, but lets a replay pass through.
        if (passLine && !replay)
            return;
        if (replay)
        {
            _racingMgr.CutFlash();
            SingletonBase<PanelManager>.Instance.GetPanel<Game.Gui.Panel.PanelDerbyPlay>("panel_derby_play").FinalRankPrint(data.id);
            replay = false;
            _racingMgr._replayOreder++;
        }
        else
        {
            // First crossing: stops the manager's live ranking, reports this horse's ID to
            // GetLine, and shows the final ranking.
            this.passLine = true;
            _racingMgr._isNeedRankingHorse = false;
            _racingMgr.GetLine(data.id);
            _racingMgr.ShowFinalRank();
        }
    }

    /// <summary>
    /// 量產之後需要使用設計表的複製方式
    /// </summary>
    /// <param name="_data"></param>
    public void SetData(HorseData _data)
    {
        data = _data;
    }


    /// <summary>
    /// 取得路徑上的其他物件Transform來作為馬只移動的目標點
    /// </summary>
    private void GetNextTarget()
    {
        nowPoint = _racingMgr.GetNextBaitForHorse(data.id, nowPoint);
        // No further point: the horse stops, and FixedUpdate and LateUpdate return early from then
        // on.
        if (nowPoint == null)
        {
            _started = false;
            return;
        }
        target = nowPoint.transform;
    }

    /// <summary>
    /// 設定馬只的動畫速度
    /// </summary>
    public void SetAnimationSpeed(float _speed)
    {
        if (_racingMgr.horseAniState == 3)
        {
            // In state 3 the same speed plays slower; for example, 1.1 becomes 1.0.
            _animator.speed = _speed / _aniSpeedDenominator;
        }
        else
        {
            _animator.speed = _speed;
        }
    }

    /// <summary>
    /// 凍結物件，將馬只與馬的投影動畫完全凍結
    /// </summary>
    /// <param name="_bool"></param>
    public void Freeze(bool _bool)
    {
        // True re-enables the animator and restores the 32 fps shadow; false freezes both.
        if (_bool)
        {
            _animator.enabled = true;
            _horseShadow.fps = _shadowAniSpeed;
        }
        else
        {
            _animator.enabled = false;
            _horseShadow.fps = 0;
        }
    }

    public void GallopTogether() {
        // Sets only the Gallop flag, whereas ChangeToGallopAni may pick Gallop2.
        _animator.SetBool("Gallop", true);
    }


}
