/*
 * Declares a list cell that holds several item slots. GridItemItem is the component and keeps a
 * serialized List of Item. Each Item bundles the references of one slot: name, description, amount
 * and price labels, a new mark, the icon with its button and background, an action button with its
 * text and background, and a no-sale label. Both types only store references; the owner reads and
 * sets them and keeps the row index in Idx.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Game.Gui.Component {
    public class GridItemItem : MonoBehaviour {
        public int Idx { get; set; }

        #region Accessor
        public List<Item> ItemList {
            get { return itemList; }
            set { itemList = value; }
        }
        #endregion

        #region Member
        /// <summary>
        /// Unity serializes this list because Item is marked serializable, so its entries and their
        /// references are set up in the Inspector. Their order is the only thing that tells the
        /// slots apart.
        /// </summary>
        [SerializeField]
        List<Item> itemList;
        #endregion
    }

    /// <summary>
    /// A plain class, not a component, so its gameObject and name fields are ordinary fields and do
    /// not clash with Unity members. Each reference must be assigned in the Inspector before use,
    /// because nothing here fills them.
    /// </summary>
    [System.Serializable]
    public class Item {
        #region Accessor
        public GameObject GameObject {
            get { return gameObject; }
            set { gameObject = value; }
        }

        public UILabel Name {
            get { return name; }
            set { name = value; }
        }

        public UILabel Description {
            get { return description; }
            set { description = value; }
        }

        public UILabel Amount {
            get { return amount; }
            set { amount = value; }
        }

        public UILabel Price {
            get { return price; }
            set { price = value; }
        }

        public UISprite NewMark {
            get { return newMark; }
            set { newMark = value; }
        }

        public UISprite Icon {
            get { return icon; }
            set { icon = value; }
        }

        public GameObject IconBtn {
            get { return iconBtn; }
            set { iconBtn = value; }
        }

        public UISprite IconBg {
            get { return iconBg; }
            set { iconBg = value; }
        }

        public UIButton ActionBtn {
            get { return actionBtn; }
            set { actionBtn = value; }
        }

        public UILabel ActionBtnText {
            get { return actionBtnText; }
            set { actionBtnText = value; }
        }

        public UISprite ActionBtnBg {
            get { return actionBtnBg; }
            set { actionBtnBg = value; }
        }

        public UILabel NoSaleWord {
            get { return noSaleWord; }
            set { noSaleWord = value; }
        }
        #endregion

        #region Member
        [SerializeField]
        GameObject gameObject;

        [SerializeField]
        UILabel name;

        [SerializeField]
        UILabel description;

        [SerializeField]
        UILabel amount;

        [SerializeField]
        UILabel price;

        [SerializeField]
        UISprite newMark;

        [SerializeField]
        UISprite icon;

        [SerializeField]
        GameObject iconBtn;

        [SerializeField]
        UISprite iconBg;

        [SerializeField]
        UIButton actionBtn;

        [SerializeField]
        UILabel actionBtnText;

        [SerializeField]
        UISprite actionBtnBg;

        [SerializeField]
        UILabel noSaleWord;
        #endregion
    }
}
