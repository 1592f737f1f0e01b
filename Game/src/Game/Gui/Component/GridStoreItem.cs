/*
 * Gives a store grid one inspector-edited list of product slots. Each StoreItem in the list
 * bundles the widgets of one slot: root object, name and amount labels, icon and its overlays,
 * buttons, price, discount price, disabled and sold-out markers, and cost icon. Neither class has
 * logic; callers index StoreItemList and fill each slot's widgets themselves.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game.Gui.Component
{
    public class GridStoreItem : MonoBehaviour
    {
        [SerializeField]
        private List<StoreItem> storeItemList;

        public List<StoreItem> StoreItemList
        {
            get { return storeItemList; }
            set { storeItemList = value; }
        }
    }

    /// <summary>
    /// Marked Serializable so Unity can store the list of these plain objects inline on the
    /// GridStoreItem component and show them in the inspector.
    /// </summary>
    [System.Serializable]
    public class StoreItem
    {
        /// <summary>
        /// StoreItem is not a MonoBehaviour, so gameObject and name are ordinary fields here, not
        /// Unity's built-in members. gameObject holds the slot's root object, which callers can
        /// activate or deactivate through GameObject.
        /// </summary>
        [SerializeField]
        private GameObject gameObject;
        [SerializeField]
        private UILabel name;
        [SerializeField]
        private UILabel amount;
        [SerializeField]
        private UISprite icon;
        /// <summary>
        /// These two sprites sit beside icon as extra overlays, exposed as IconMM and IconStamp.
        /// </summary>
        [SerializeField]
        private UISprite _iconMM;
        [SerializeField]
        private UISprite _iconStamp;
        [SerializeField]
        private UIButton iconBtn;
        [SerializeField]
        private UISprite iconBg;
        [SerializeField]
        private UIButton actionBtn;
        [SerializeField]
        private UILabel actionBtnText;
        [SerializeField]
        private UISprite actionBtnBg;
        [SerializeField]
        private UILabel price;
        /// <summary>
        /// DisableIcon and SoldOut are kept separate: one is a sprite and the other a whole object,
        /// so each can be shown on its own.
        /// </summary>
        [SerializeField]
        private UISprite disableIcon;
        [SerializeField]
        private UILabel discountPrice;
        [SerializeField]
        private GameObject soldOut;
        [SerializeField]
        private UISprite costIcon;

        public GameObject GameObject
        {
            get { return gameObject; }
            set { gameObject = value; }
        }

        public UILabel Name
        {
            get { return name; }
            set { name = value; }
        }

        public UILabel Amount
        {
            get { return amount; }
            set { amount = value; }
        }

        public UISprite Icon
        {
            get { return icon; }
            set { icon = value; }
        }

        public UISprite IconMM
        {
            get { return _iconMM; }
            set { _iconMM = value; }
        }

        public UISprite IconStamp
        {
            get { return _iconStamp; }
            set { _iconStamp = value; }
        }

        public UIButton IconBtn
        {
            get { return iconBtn; }
            set { iconBtn = value; }
        }

        public UISprite IconBg
        {
            get { return iconBg; }
            set { iconBg = value; }
        }

        public UIButton ActionBtn
        {
            get { return actionBtn; }
            set { actionBtn = value; }
        }

        public UILabel ActionBtnText
        {
            get { return actionBtnText; }
            set { actionBtnText = value; }
        }

        public UISprite ActionBtnBg
        {
            get { return actionBtnBg; }
            set { actionBtnBg = value; }
        }

        public UILabel Price
        {
            get { return price; }
            set { price = value; }
        }

        public UISprite DisableIcon
        {
            get { return disableIcon; }
            set { disableIcon = value; }
        }

        public UILabel DiscountPrice
        {
            get { return discountPrice; }
            set { discountPrice = value; }
        }

        public GameObject SoldOut
        {
            get { return soldOut; }
            set { soldOut = value; }
        }

        public UISprite CostIcon
        {
            get { return costIcon; }
            set { costIcon = value; }
        }
    }
}
