/*
 * Holds horse and rabbit positions for a replay; EditReplayData fills them once and ignores later
 * calls.
 */
using UnityEngine;
using System.Collections.Generic;

public class ReplayData  {

    public Vector3 _horseMainPos;
    public Dictionary<int, Vector3> _horseLocalPos = new Dictionary<int,Vector3>();
    public Vector3 _rabbitMainPos;

    private bool _edited = false;

    public ReplayData(){}

    public void EditReplayData( Vector3 _horsePos,  Dictionary<int, Vector3> _horseLocalPos, Vector3 _rabbitPos ){


        if(_edited){
            return;
        }

        _horseMainPos = _horsePos;
        // Stores the caller's dictionary reference, so later changes to that dictionary show up
        // here too.
        this._horseLocalPos = _horseLocalPos;
        _rabbitMainPos = _rabbitPos;
        _edited = true;
    }
}
