/*
 * Declares the serialized reference bundles for a daily reward cell. GridItemDailyReward is the
 * component on the cell and holds one RewardIcon, which in turn nests a Vip group. RewardIcon.Init
 * puts the icon into a blank state: it clears its sprite and amount text and hides the stamp mark,
 * the animations, the collected object and the VIP badge. Every reference comes from the
 * Inspector, because none is created in code.
 */
using UnityEngine;

namespace Game.Gui.Component {
    /// <summary>
    /// Only carries the reference; all the behaviour lives in RewardIcon.
    /// </summary>
    public class GridItemDailyReward : MonoBehaviour {
        [SerializeField]
        RewardIcon rewardIcon;

        public RewardIcon RewardIcon {
            get { return rewardIcon; }
            set { rewardIcon = value; }
        }
    }

    /// <summary>
    /// A plain serializable class rather than a component, so its fields appear nested in the
    /// Inspector of GridItemDailyReward. Its gameObject field is an ordinary field, unrelated to
    /// Component.gameObject.
    /// </summary>
    [System.Serializable]
    public class RewardIcon {
        #region Accessor
        public GameObject GameObject {
            get { return gameObject; }
            set { gameObject = value; }
        }

        public GameObject IconBtn {
            get { return iconBtn; }
            set { iconBtn = value; }
        }

        public UISprite IconBg {
            get { return iconBg; }
            set { iconBg = value; }
        }

        public UISprite Icon {
            get { return icon; }
            set { icon = value; }
        }

        public UISprite IconMM {
            get { return iconMM; }
            set { iconMM = value; }
        }

        public UISprite StampMark {
            get { return stampMark; }
            set { stampMark = value; }
        }

        public UILabel Amount {
            get { return amount; }
            set { amount = value; }
        }

        public GameObject AwardAni {
            get { return awardAni; }
            set { awardAni = value; }
        }

        public GameObject TodayGetAniUp {
            get { return todayGetAniUp; }
            set { todayGetAniUp = value; }
        }

        public GameObject TodayGetAniDown {
            get { return todayGetAniDown; }
            set { todayGetAniDown = value; }
        }

        public GameObject IsgetObj {
            get { return isgetObj; }
            set { isgetObj = value; }
        }

        public Vip Vip {
            get { return vip; }
            set { vip = value; }
        }
        #endregion

        #region Member
        [SerializeField]
        GameObject gameObject;

        [SerializeField]
        GameObject iconBtn;

        [SerializeField]
        UISprite iconBg;

        [SerializeField]
        UISprite icon;

        [SerializeField]
        UISprite iconMM;

        [SerializeField]
        UISprite stampMark;

        [SerializeField]
        UILabel amount;

        [SerializeField]
        GameObject awardAni;

        [SerializeField]
        GameObject todayGetAniUp;

        [SerializeField]
        GameObject todayGetAniDown;

        [SerializeField]
        GameObject isgetObj;

        [SerializeField]
        Vip vip;

        #endregion

        #region Function
        /// <summary>
        /// Every field touched here must be assigned, or the call fails with a null reference. The
        /// root object, IconBtn and IconBg are left as they are, so Init never hides the cell
        /// itself. Calling .gameObject on a GameObject field returns that same object.
        /// </summary>
        public void Init() {
            iconMM.gameObject.SetActive(false);
            icon.spriteName = string.Empty;
            stampMark.gameObject.SetActive(false);
            amount.text = string.Empty;
            todayGetAniUp.gameObject.SetActive(false);
            todayGetAniDown.gameObject.SetActive(false);
            awardAni.gameObject.SetActive(false);
            isgetObj.gameObject.SetActive(false);
            vip.GameObject.SetActive(false);
        }
        #endregion
    }

    /// <summary>
    /// Groups the VIP badge root, its animated sprite and its text. RewardIcon.Init hides only the
    /// root.
    /// </summary>
    [System.Serializable]
    public class Vip {
        #region Accessor
        public GameObject GameObject {
            get { return gameObject; }
            set { gameObject = value; }
        }

        public UISprite VipAni {
            get { return vipAni; }
            set { vipAni = value; }
        }

        public UILabel VipText {
            get { return vipText; }
            set { vipText = value; }
        }
        #endregion

        #region Member
        [SerializeField]
        GameObject gameObject;

        [SerializeField]
        UISprite vipAni;

        [SerializeField]
        UILabel vipText;

        #endregion
    }
}
