/*
 * Keeps the inspector-assigned widgets of one audio setting row, meaning its root object, name
 * label, icon, prohibit marker and slider, behind read-write properties. InitUI sets the icon tint
 * and resets the row's marker state.
 */
using UnityEngine;
namespace Game.Gui.Component
{
    /// <summary>
    /// Serializable group of the widgets for one audio setting row, filled in from the inspector.
    /// </summary>
    [System.Serializable]
    public class AudioObj {
        /// <summary>
        /// The fields stay private but serialized, so the inspector can assign them while code
        /// reaches them only through the properties below.
        /// </summary>
        [SerializeField]
        private GameObject gameObject;
        [SerializeField]
        private UILabel name;
        [SerializeField]
        private UISprite icon;
        [SerializeField]
        private UISprite prohibit;
        [SerializeField]
        private UISlider slider;

        public GameObject GameObject {
            get { return gameObject; }
            set { gameObject = value; }
        }

        public UILabel Name {
            get { return name; }
            set { name = value; }
        }

        public UISprite Icon {
            get { return icon; }
            set { icon = value; }
        }

        public UISprite Prohibit {
            get { return prohibit; }
            set { prohibit = value; }
        }

        public UISlider Slider {
            get { return slider; }
            set { slider = value; }
        }

        /// <summary>
        /// Reads through the Icon and Prohibit properties, so both must be assigned before this
        /// runs, or it fails on the missing reference.
        /// </summary>
        public void InitUI()
        {
            Icon.color = new Color(255, 255, 255, 255);
            // Starts with the prohibit marker hidden.
            Prohibit.gameObject.SetActive(false);
        }
    }
}
