/*
 * Holds the number, info and icon widgets of one race reward row through read/write properties,
 * plus a small rank threshold test.
 */
using Game.Common;

namespace Game.Gui.Component
{
    using UnityEngine;

    public class GridItemRaceRewardInfo : MonoBehaviour
    {
        #region Parameters

        [SerializeField] private UILabel number;
        public UILabel Number
        {
            get { return number; }
            set { number = value; }
        }

        [SerializeField] private UILabel info;
        public UILabel Info
        {
            get { return info; }
            set { info = value; }
        }

        [SerializeField] private UISprite icon;
        public UISprite Icon
        {
            get { return icon; }
            set { icon = value; }
        }

        #endregion

        /// <summary>
        /// Returns true only for values above 3. For example, 3 gives false and 4 gives true.
        /// </summary>
        public bool NumberLargeThree(int num)
        {
            if (num > 3)
            {
                return true;
            }
            return false;
        }
    }
}
