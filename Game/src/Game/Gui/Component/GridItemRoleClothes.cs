/*
 * Holds the widgets of one role-clothes grid cell: the clothes sprite, lock object, companion
 * sprite, black background, name labels and a "new" marker. Each is exposed through a read/write
 * property for the owning grid. Init resets the cell to a blank state before the owner fills it.
 */
namespace Game.Gui.Component
{
    using UnityEngine;

    public class GridItemRoleClothes : MonoBehaviour
    {
        [SerializeField] private UISprite clothes;
        [SerializeField] private GameObject locked; // because of filed name "lock" was a keyword in c#
        [SerializeField] private UISprite accompany;
        [SerializeField] private UISprite blackBg;
        [SerializeField] private UILabel clothesName;
        [SerializeField] private UILabel unLockName;
        [SerializeField] private GameObject newSprite;

        #region Accessors 存取器

        public UISprite Clothes
        {
            get { return clothes; }
            set { clothes = value; }
        }

        public GameObject Lock
        {
            get { return locked; }
            set { locked = value; }
        }

        public UISprite Accompany
        {
            get { return accompany; }
            set { accompany = value; }
        }

        public UISprite BlackBg
        {
            get { return blackBg; }
            set { blackBg = value; }
        }

        public UILabel ClothesName
        {
            get { return clothesName; }
            set { clothesName = value; }
        }

        public UILabel UnLockName
        {
            get { return unLockName; }
            set { unLockName = value; }
        }

        public GameObject NewSprite
        {
            get { return newSprite; }
            set { newSprite = value; }
        }

        #endregion

        #region 初始化

        /// <summary>
        /// Shows the black background, hides the companion, lock and new marker, and clears the
        /// clothes atlas and both labels, so no earlier content stays visible.
        /// </summary>
        public void Init()
        {
            blackBg.gameObject.SetActive(true);
            accompany.gameObject.SetActive(false);
            // locked is already a GameObject, so .gameObject returns the same object.
            this.locked.gameObject.SetActive(false);
            this.newSprite.gameObject.SetActive(false);
            this.clothes.atlas = null;
            this.clothesName.text = null;
            this.unLockName.text = null;
        }
        #endregion
    }
}
