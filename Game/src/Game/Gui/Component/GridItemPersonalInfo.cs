/*
 * A Unity component that holds inspector-assigned references to a panel's labels, experience
 * slider, role sprite, credit icon, play tween and buttons. It reports whether it is visible from
 * its transform's scale, and a static click handler opens the credit history panel for the local
 * player.
 */
using UnityEngine;
using System.Collections.Generic;
using Game.Core.Common;
using Game.Core.Extension;
using Game.Project;
using Game.Project.Data;
using Game.Project.Manager;
using Game.Project.Player;
using Game.Core.Scene;

namespace Game.Gui.Component
{
    public class GridItemPersonalInfo : MonoBehaviour
    {
        /// <summary>
        /// Numbering starts at 0 and is implicit after that, so the members are the consecutive
        /// values 0 to 5: Account is 1 and Bonus is 5.
        /// </summary>
        public enum InfoUI
        {
            Nickname = 0,
            Account,
            Passward,
            Level,
            Money,
            Bonus
        }

        /// <summary>
        /// Each [SerializeField] private field is filled in the Unity inspector rather than in
        /// code.
        /// </summary>
        [SerializeField]
        private UIPlayTween _moveInOut;
        [SerializeField]
        private UILabel _expLabel;
        [SerializeField]
        private UISlider _expSlider;
        [SerializeField]
        private UISprite _roleSprite;
        [SerializeField]
        private UIButton _rankChangeBtn;
        [SerializeField]
        private UIButton _danCheckBtn;
        [SerializeField]
        private UIButton _nameChangeBtn;
        [SerializeField]
        private UIButton _depositBtn;
        [SerializeField]
        private UIButton _exchangeBonusBtn;
        [SerializeField]
        private UIButton _memberHelpBtn;
        [SerializeField]
        private UIButton _rankHelpBtn;
        /// <summary>
        /// A single serialized list of labels rather than one field per label.
        /// </summary>
        [SerializeField]
        private List<UILabel> _baseInfoList;
        [SerializeField]
        private UISprite _creditIcon;

        private bool _isTweening = false;

        /// <summary>
        /// Its shape fits a click callback that receives the clicked GameObject, but the argument
        /// is ignored. The nickname and uid always come from the PlayerData singleton's Info, and
        /// true is passed as the third argument to PanelCreditHistory.Show.
        /// </summary>
        private static void OnClickToOpenCreditHistory(GameObject go)
        {
            SingletonBase<SceneGlobal>.Instance.PanelCreditHistory.Show(SingletonBase<PlayerData>.Instance.Info.Nickname,
               SingletonBase<PlayerData>.Instance.Info.PlayerUid, true);
        }

        public UIButton RankChangeBtn
        {
            get { return null; }
        }
        public UIButton DanCheckBtn
        {
            get { return null; }
        }
        public UIButton NameChangeBtn
        {
            get { return null; }
        }
        public UIButton DepositBtn
        {
            get { return null; }
        }
        public UIButton ExchangeBonusBtn
        {
            get { return null; }
        }
        public UIButton MemberHelpBtn
        {
            get { return null; }
        }
        public UIButton RankHelpBtn
        {
            get { return null; }
        }
        public UISprite RoleSprite
        {
            get { return null; }
        }

        /// <summary>
        /// Visibility is read from scale, not from active state. Unity's Vector3 equality tolerates
        /// tiny float differences, so a scale a hair off one still counts as visible, while a
        /// partial scale such as 0.5 reads as not visible.
        /// </summary>
        public bool IsVisible
        {
            get { return gameObject.transform.localScale == Vector3.one; }
        }

        void Start()
        {
        }

        public void SetBaseInfo(InfoUI infoUI, string content)
        {
        }

        public void SetCredit(string nickName, Game.Project.Data.Credit credit)
        {
        }

        public void SetExpSilder(double currentExp, double maxExp)
        {
        }

        public void Show()
        {
        }

        public void Hide()
        {
        }
    }
}
