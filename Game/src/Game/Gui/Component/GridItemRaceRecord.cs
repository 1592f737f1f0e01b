/*
 * Holds the name and info labels of one race record row and exposes them through read/write
 * properties for the owning list to fill.
 */
namespace Game.Gui.Component
{
    using UnityEngine;

    public class GridItemRaceRecord : MonoBehaviour
    {
        #region Parameters

        [SerializeField] private UILabel recordName;
        public UILabel RecordName
        {
            get { return recordName; }
            set { recordName = value; }
        }

        [SerializeField] private UILabel recordInfo;
        public UILabel RecordInfo
        {
            get { return recordInfo; }
            set { recordInfo = value; }
        }
        #endregion
    }
}
