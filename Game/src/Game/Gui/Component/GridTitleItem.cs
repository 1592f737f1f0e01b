using UnityEngine;

namespace Game.Gui.Component
{
    /// <summary>
    /// Holds inspector-assigned references to one title entry's widgets: separate objects for the
    /// obtained and not-obtained looks, the title icon, use, remove and description buttons with
    /// captions, an expiry label and a star object. It also carries two runtime values, Idx and
    /// TitleId, so a button handler can tell which entry and which title it belongs to.
    /// </summary>
    public class GridTitleItem : MonoBehaviour
    {
        /// <summary>
        /// The obtained and not-obtained objects are separate, so callers switch between the two
        /// looks by activating one of them.
        /// </summary>
        [SerializeField]
        private GameObject obtainedObj;
        [SerializeField]
        private GameObject notObtainedObj;
        [SerializeField]
        private UISprite iconTitle;
        [SerializeField]
        private UIButton useBtn;
        [SerializeField]
        private UIButton removeBtn;
        [SerializeField]
        private UIButton descritionBtn;
        [SerializeField]
        private UILabel useBtnText;
        [SerializeField]
        private UILabel removeBtnText;
        [SerializeField]
        private UILabel expiredTime;
        [SerializeField]
        private GameObject starObj;

        public GameObject ObtainedObj
        {
            get { return obtainedObj; }
            set { obtainedObj = value; }
        }

        public GameObject NotObtainedObj
        {
            get { return notObtainedObj; }
            set { notObtainedObj = value; }
        }

        public UISprite IconTitle
        {
            get { return iconTitle; }
            set { iconTitle = value; }
        }

        public UIButton UseBtn
        {
            get { return useBtn; }
            set { useBtn = value; }
        }

        public UIButton RemoveBtn
        {
            get { return removeBtn; }
            set { removeBtn = value; }
        }

        public UIButton DescritionBtn
        {
            get { return descritionBtn; }
            set { descritionBtn = value; }
        }

        public UILabel UseBtnText
        {
            get { return useBtnText; }
            set { useBtnText = value; }
        }

        public UILabel RemoveBtnText
        {
            get { return removeBtnText; }
            set { removeBtnText = value; }
        }

        public UILabel ExpiredTime
        {
            get { return expiredTime; }
            set { expiredTime = value; }
        }

        public GameObject StarObj
        {
            get { return starObj; }
            set { starObj = value; }
        }

        /// <summary>
        /// Auto-properties are not serialized by Unity, so Idx and TitleId start at 0 on each
        /// instance and must be set by the code that fills the entry.
        /// </summary>
        public int Idx
        {
            get;
            set;
        }

        public int TitleId
        {
            get;
            set;
        }
    }
}
