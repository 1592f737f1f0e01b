/*
 * Holds inspector-assigned references to one card entry's widgets: an icon with its button and
 * background, an action button with caption and background, and an explanation label. It has no
 * logic, and each property only reads or replaces the matching reference. Other code uses them to
 * show the card and wire up its buttons.
 */
using UnityEngine;

namespace Game.Gui.Component
{
    public class GridMyCardItem : MonoBehaviour
    {
        [SerializeField]
        private UISprite icon;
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
        private UILabel explainText;

        public UISprite Icon
        {
            get { return icon; }
            set { icon = value; }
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

        public UILabel ExplainText
        {
            get { return explainText; }
            set { explainText = value; }
        }
    }
}
