using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The pace maker of the race: it runs along the road baits (RacingMgr.GetNextBaitForRabbit) and
/// carries one bait per horse, placed diffZ ahead of it and curDiffX to its side. Each horse chases
/// its own bait (RacingMgr.GetNextBaitForHorse), so RacingMgr moves a horse by moving its bait.
/// </summary>
public class RabbitCtrl : MonoBehaviour
{
    /// <summary>
    /// The bait of one horse. Lane 1 is the reference lane; the others sit at oriDiffX, beside it.
    /// </summary>
    public class Rabbit
    {
        public int id;
        public int diffZ;
        public float lane;
        public float oriDiffX;
        public float curDiffX;
        public Bait bait;
    }

    [SerializeField]
    private float _laneWidth = 1.5f;
    [SerializeField]
    private float _diffZScale = 0.1f;
    [SerializeField]
    private float _reachDistance = 0.5f;

    public Dictionary<int, Rabbit> rabbits = new Dictionary<int, Rabbit>();
    public bool started;

    private RacingMgr _racingMgr;
    private Bait _target;

    /// <summary>
    /// One rabbit per horse of the race, on its own lane, not started.
    /// </summary>
    public void Init()
    {
        _racingMgr = FindObjectOfType<RacingMgr>();
        started = false;
        _target = null;
        foreach (Rabbit rabbit in rabbits.Values)
        {
            if (rabbit.bait != null)
            {
                Destroy(rabbit.bait.gameObject);
            }
        }
        rabbits.Clear();
        foreach (int id in _racingMgr._horses.Keys)
        {
            GameObject go = new GameObject(string.Format("rabbit_{0}", id));
            go.transform.SetParent(transform, false);
            Rabbit rabbit = new Rabbit();
            rabbit.id = id;
            rabbit.lane = id;
            rabbit.oriDiffX = -(id - 1) * _laneWidth;
            rabbit.curDiffX = rabbit.oriDiffX;
            rabbit.bait = go.AddComponent<Bait>();
            rabbit.bait.SetPathAndID(1, id);
            rabbits.Add(id, rabbit);
            PlaceBait(rabbit);
        }
    }

    public void StartRacing()
    {
        _target = _racingMgr.GetNextBaitForRabbit(null);
        started = true;
    }

    public int GetRabbitDiffZ(int rabbitID)
    {
        return rabbits[rabbitID].diffZ;
    }

    public void ChangeRabbitDiffZ(int rabbitID, int diffZ, float lane)
    {
        Rabbit rabbit = rabbits[rabbitID];
        rabbit.diffZ = diffZ;
        rabbit.lane = lane;
        PlaceBait(rabbit);
    }

    public void AddRabbitDiffX(int rabbitID, float diff)
    {
        Rabbit rabbit = rabbits[rabbitID];
        rabbit.curDiffX += diff;
        PlaceBait(rabbit);
    }

    public Bait GetBaitOnRabbit(int horseID)
    {
        Rabbit rabbit;
        return rabbits.TryGetValue(horseID, out rabbit) ? rabbit.bait : null;
    }

    /// <summary>
    /// Runs at RacingMgr.rabbitCtrlSpeed toward the current road bait, facing it, and takes the
    /// next one on reaching it; at the last bait it stays there.
    /// </summary>
    void Update()
    {
        if (!started || _target == null)
            return;

        Vector3 to = _target.transform.position - transform.position;
        if (to.magnitude <= _reachDistance)
        {
            _target = _racingMgr.GetNextBaitForRabbit(_target);
            return;
        }
        float step = _racingMgr.rabbitCtrlSpeed * Time.deltaTime;
        transform.rotation = Quaternion.LookRotation(to);
        transform.position = to.magnitude <= step ? _target.transform.position : transform.position + to.normalized * step;
    }

    private void PlaceBait(Rabbit rabbit)
    {
        rabbit.bait.transform.localPosition = new Vector3(rabbit.curDiffX, 0f, rabbit.diffZ * _diffZScale);
    }
}
