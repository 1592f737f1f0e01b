/*
 * Holds the widgets of one role icon grid cell: the icon, companion, power, chosen, black
 * background and "new" marker. Each is exposed through a read/write property. Init hides every
 * overlay before the owner fills the cell.
 */
namespace Game.Gui.Component
{
    using UnityEngine;

    public class GridItemRoleIcon : MonoBehaviour
    {
        [SerializeField] private UISprite icon_md;
        [SerializeField] private UISprite accompany;
        [SerializeField] private UISprite power;
        [SerializeField] private UISprite choosen;
        [SerializeField] private UISprite blackBg;
        [SerializeField] private GameObject newObj;

        #region Accessors 存取器
        public UISprite Icon
        {
            get { return icon_md; }
            set { icon_md = value; }
        }

        public UISprite Accompany
        {
            get { return accompany; }
            set { accompany = value; }
        }

        public UISprite Power
        {
            get { return power; }
            set { power = value; }
        }

        public UISprite Choosen
        {
            get { return choosen; }
            set { choosen = value; }
        }

        public UISprite BlackBg
        {
            get { return blackBg; }
            set { blackBg = value; }
        }

        public GameObject NewObj
        {
            get { return newObj; }
            set { newObj = value; }
        }
        #endregion

        #region 初始化
        /// <summary>
        /// Hides all five overlays, the black background included, which differs from the clothes
        /// cell, whose Init shows it. The icon sprite itself is not touched.
        /// </summary>
        public void Init()
        {
            accompany.gameObject.SetActive(false);
            blackBg.gameObject.SetActive(false);
            power.gameObject.SetActive(false);
            choosen.gameObject.SetActive(false);
            newObj.gameObject.SetActive(false);

        }
        #endregion
    }
}
