using System;
using UnityEngine;

namespace Game.Core.Common
{
    /// <summary>
    /// A named attach point: the transform a ctrl is parented to and the rotation that lines it up.
    /// </summary>
    [Serializable]
    public class Hardpoint
    {
        [SerializeField]
        private Transform _hp;
        [SerializeField]
        private Vector3 _angleToCalibrate;

        public Transform Hp
        {
            get { return _hp; }
        }

        public Vector3 AngleToCalibrate
        {
            get { return _angleToCalibrate; }
        }
    }
}
