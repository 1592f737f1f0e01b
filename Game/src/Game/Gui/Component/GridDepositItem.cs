/*
 * Each widget is dragged onto a serialized field in the inspector so the prefab keeps its wiring,
 * and grid-filling code reaches every widget through a matching read/write property. The getters
 * return the field as is and the setters overwrite it, so assigning a property changes which
 * widget this entry points to without altering the widget itself. Idx has no serialized backing
 * field, so it is not saved with the prefab and reads zero until code sets it.
 */
using Game.Core.Extension;
using Game.Core.Gui.Component;
using Game.Project;
using Game.Gui.Panel;
using UnityEngine;
using Game.Core.Gui.Panel;
using Game.Core.Common;
using TitanUtil;

namespace Game.Gui.Component
{
    /// <summary>
    /// Holds references for one shop deposit grid entry; it contains no behaviour.
    /// </summary>
    public class GridDepositItem : MonoBehaviour
    {
        [SerializeField]
        private UISprite icon;

        public UISprite Icon
        {
            get { return icon; }
            // Replaces only the stored reference; the widget that was assigned before stays in the
            // hierarchy untouched.
            set { icon = value; }
        }

        [SerializeField]
        private UISprite itemIcon;

        public UISprite ItemIcon
        {
            get { return itemIcon; }
            set { itemIcon = value; }
        }

        [SerializeField]
        private UISprite itemIconBg;

        public UISprite ItemIconBg
        {
            get { return itemIconBg; }
            set { itemIconBg = value; }
        }

        [SerializeField]
        private UISprite itemIconFrame;

        public UISprite ItemIconFrame
        {
            get { return itemIconFrame; }
            set { itemIconFrame = value; }
        }

        [SerializeField]
        private UIButton actionBtn;

        public UIButton ActionBtn
        {
            get { return actionBtn; }
            set { actionBtn = value; }
        }

        [SerializeField]
        private UILabel actionBtnText;

        public UILabel ActionBtnText
        {
            get { return actionBtnText; }
            set { actionBtnText = value; }
        }

        [SerializeField]
        private UILabel amount;

        public UILabel Amount
        {
            get { return amount; }
            set { amount = value; }
        }

        /// <summary>
        /// A second label beside amount, so the two values can be shown at once.
        /// </summary>
        [SerializeField]
        private UILabel discountAmount;

        public UILabel DiscountAmount
        {
            get { return discountAmount; }
            set { discountAmount = value; }
        }

        /// <summary>
        /// Typed as GameObject rather than a widget, so it refers to the whole marker object, not
        /// to one sprite or label on it.
        /// </summary>
        [SerializeField]
        private GameObject hot;

        public GameObject Hot
        {
            get { return hot; }
            set { hot = value; }
        }

        /// <summary>
        /// Also a whole GameObject, like hot.
        /// </summary>
        [SerializeField]
        private GameObject firstBuy;

        public GameObject FirstBuy
        {
            get { return firstBuy; }
            set { firstBuy = value; }
        }
        
        /// <summary>
        /// Position of the entry in its list, set by whoever fills the grid.
        /// </summary>
        public int Idx { get; set; }
    }
}
