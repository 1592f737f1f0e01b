/*
 * Holds references to one table row's widgets: info and round labels, a button with a lock sprite
 * and caption, an icon, and a score title and value. They are set in the Unity inspector through
 * serialized private fields. The class has no logic, so other code fills the row through these
 * properties.
 */
using UnityEngine;

namespace Game.Gui.Component
{
    public class GridItemTable : MonoBehaviour
    {
        [SerializeField]
        private UILabel info;
        [SerializeField]
        private UILabel roundText;
        [SerializeField]
        private UIButton btn;
        [SerializeField]
        private UISprite btnLock;
        [SerializeField]
        private UILabel btnText;
        [SerializeField]
        private UISprite icon;
        [SerializeField]
        private UILabel tableScoreTitle;
        [SerializeField]
        private UILabel tableScore;

        /// <summary>
        /// Each setter replaces the widget reference itself, not its contents; to change the shown
        /// text, set Info.text instead.
        /// </summary>
        public UILabel Info
        {
            get { return info; }
            set { info = value; }
        }

        public UILabel RoundText
        {
            get { return roundText; }
            set { roundText = value; }
        }

        public UIButton Btn
        {
            get { return btn; }
            set { btn = value; }
        }

        public UISprite BtnLock
        {
            get { return btnLock; }
            set { btnLock = value; }
        }

        public UILabel BtnText
        {
            get { return btnText; }
            set { btnText = value; }
        }

        public UISprite Icon
        {
            get { return icon; }
            set { icon = value; }
        }

        public UILabel TableScoreTitle
        {
            get { return tableScoreTitle; }
            set { tableScoreTitle = value; }
        }

        public UILabel TableScore
        {
            get { return tableScore; }
            set { tableScore = value; }
        }
    }
}
