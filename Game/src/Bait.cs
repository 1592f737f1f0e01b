/// <summary>
/// A Unity component that marks a point on a path, holding a path number and ID set by
/// SetPathAndID, a used flag read by CheckUsed, and public flags and timers that the inspector can
/// edit.
/// </summary>
public class Bait : UnityEngine.MonoBehaviour
{
    private int _path;
    private int _id;
    private bool _used;
    public bool isStartChange;
    public bool isCorner;
    public bool deciPoint;
    public bool slowChangePoint;
    public bool settingPoint;
    public float _horseTimer;
    public float _followTimer;
    public bool GallopPoint;
    public bool isFinalRoad;
    public bool isFianlRoadForDoubleLine;
    public int ID { get { return _id; } }
    public int Path { get { return _path; } }

    public void SetPathAndID(int _path, int _id)
    {
        // The parameters shadow the fields, so "this." is needed here; without it each value would
        // be assigned to itself and the fields would stay unchanged.
        this._path = _path;
        this._id = _id;
    }

    public void SetUsed()
    {
    }

    public void PassThisPoint(int _horseID)
    {
        _used = false;
    }

    public bool CheckUsed()
    {
        return _used;
    }
}
