using UnityEngine;

/// <summary>
/// The trigger on a horse's head (HorseCtrlDefine.HORSE_HEAD_ROAD). It is the "HorseTrigger" the
/// scene triggers (SceneTriggerCtrl) look for, named HorseTrigger_N for the ranking by distance
/// (RacingMgr.RerankWhenOutride), and tells its horse when it meets the finish or replay line.
/// </summary>
public class HorseHeadTrigger : MonoBehaviour
{
    public const string TAG = "HorseTrigger";
    public const string FINAL_LINE_TAG = "FinalLine";
    public const string REPLAY_POINT_TAG = "ReplayPoint";

    private HorseCtrl _horseCtrl;

    public void TransmitHorseCtrl(HorseCtrl horseCtrl)
    {
        _horseCtrl = horseCtrl;
        gameObject.tag = TAG;
        gameObject.name = string.Format("{0}_{1}", TAG, horseCtrl.data.id);
    }

    /// <summary>
    /// While the race is on (until the first horse crosses the line), the standings by distance are
    /// kept up to date for the panel and the commentary.
    /// </summary>
    void Update()
    {
        if (_horseCtrl != null && _horseCtrl.data.racingMgr._isNeedRankingHorse)
        {
            _horseCtrl.data.racingMgr.RerankWhenOutride();
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (_horseCtrl == null)
            return;

        if (other.CompareTag(FINAL_LINE_TAG))
        {
            _horseCtrl.CheckWin();
        }
        else if (other.CompareTag(REPLAY_POINT_TAG))
        {
            _horseCtrl.CheckReplayPoint();
        }
        else
        {
            Bait bait = other.GetComponent<Bait>();
            if (bait != null && bait.GallopPoint)
            {
                _horseCtrl.ChanceToGallopAni();
            }
        }
    }
}
