/*
 * The widget references of one composite shop entry are serialized fields wired in the inspector,
 * each exposed through a read/write property for the code that fills the grid. Besides its own
 * button, coin and time widgets, the entry carries a list of CompositeItem sub-entries, and the
 * length and order of that list come from the inspector setup. Idx is a plain auto-property with
 * no serialized field, so it is lost with the prefab and reads zero until assigned.
 */
using Game.Core.Extension;
using Game.Core.Gui.Component;
using Game.Project;
using Game.Gui.Panel;
using System.Collections.Generic;
using UnityEngine;
using Game.Core.Common;

namespace Game.Gui.Component
{
    /// <summary>
    /// Holds references for one composite shop grid entry; it contains no behaviour.
    /// </summary>
    public class GridItemComposite : MonoBehaviour
    {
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
        private UISprite actionBtnBg;
        public UISprite ActionBtnBg
        {
            get { return actionBtnBg; }
            set { actionBtnBg = value; }
        }

        [SerializeField]
        private UISprite coinBg;
        public UISprite CoinBg
        {
            get { return coinBg; }
            set { coinBg = value; }
        }

        [SerializeField]
        private UILabel coinAmount;
        public UILabel CoinAmount
        {
            get { return coinAmount; }
            set { coinAmount = value; }
        }

        /// <summary>
        /// A label, not a GameObject, so any not-for-sale state is shown through its text and
        /// visibility.
        /// </summary>
        [SerializeField]
        private UILabel notSell;
        public UILabel NotSell
        {
            get { return notSell; }
            set { notSell = value; }
        }

        [SerializeField]
        private UILabel endTime;
        public UILabel EndTime
        {
            get { return endTime; }
            set { endTime = value; }
        }

        /// <summary>
        /// Sub-items of the entry as set in the inspector.
        /// </summary>
        [SerializeField]
        private List<CompositeItem> itemList;
        /// <summary>
        /// The setter swaps in a whole new list object; elements are not copied.
        /// </summary>
        public List<CompositeItem> ItemList
        {
            get { return itemList; }
            set { itemList = value; }
        }
        
        /// <summary>
        /// Position of the entry in its list, set by whoever fills the grid.
        /// </summary>
        public int Idx
        {
            // An auto-property without a serialized backing field, so the inspector neither shows
            // nor stores it.
            get;
            set;
        }
    }
}
