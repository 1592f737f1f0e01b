/*
 * Holds the widgets of one race ranking row: an icon object and sprite, name, score and rank
 * labels, a background and a title badge. Each is exposed through a read/write property so the
 * owning list can fill the row. The class has no logic of its own, and the setters let callers
 * swap the serialized references at runtime.
 */
namespace Game.Gui.Component
{
    using UnityEngine;

    public class GridItemRaceRank : MonoBehaviour
    {
        #region
        [SerializeField] private GameObject iconObj;
        public GameObject IconObj
        {
            get { return iconObj; }
            set { iconObj = value; }
        }

        [SerializeField] private UISprite icon;
        public UISprite Icon
        {
            get { return icon; }
            set { icon = value; }
        }

        [SerializeField] private UILabel playerName;
        public UILabel PlayerName
        {
            get { return playerName; }
            set { playerName = value; }
        }

        [SerializeField] private UILabel score;
        public UILabel Score
        {
            get { return score; }
            set { score = value; }
        }

        [SerializeField] private UILabel rank;
        public UILabel Rank
        {
            get { return rank; }
            set { rank = value; }
        }

        [SerializeField] private GameObject backgroundSp;
        public GameObject BackgroundSp
        {
            get { return backgroundSp; }
            set { backgroundSp = value; }
        }

        /// <summary>
        /// 稱號物件
        /// </summary>
        [SerializeField] private GameObject _titleObj;
        /// <summary>
        /// Same backing-field pattern as the properties above, written on one line. The title
        /// object toggles the badge as a whole, and TitleSprite holds its image.
        /// </summary>
        public GameObject TitleObj { get { return _titleObj; } set { _titleObj = value; } }

        /// <summary>
        /// 稱號
        /// </summary>
        [SerializeField] private UISprite _titleSprite;
        public UISprite TitleSprite { get { return _titleSprite; } set { _titleSprite = value; } }

        #endregion
    }
}
