/*
 * Shows the gold bank help popup, which lists the transfer limit and fee rate for VIP ranks 1 to 5
 * from the VIP design table. Show dims the panel behind it and takes a global lock; Hide releases
 * both, so each Show needs a matching Hide, which the close button provides.
 */
#region using
using System.Collections.Generic;

using UnityEngine;

using Game.Core.Common;
using Game.Core.Form;
using Game.Core.Scene;

using Game.Form.Row;
using Game.Form.Table;
using Game.Project.Manager;
using Game.Common;
#endregion

namespace Game.Gui.Component
{ 
   public class UiGoldBankPopupDirections : MonoBehaviour
   {
        /// <summary>
        /// Also the number of rows, so both label lists need at least this many entries.
        /// </summary>
        private const int VIP_RANK_MAX = 5;

        [SerializeField]
        private UIButton _closeBtn;

        [SerializeField]
        private UILabel _descriptionLabel;

        [SerializeField]
        private UILabel _transferTitleLabel;

        [SerializeField]
        private UILabel _feeTitleLabel;

        [SerializeField]
        private List<UILabel> _feeLabelList;

        [SerializeField]
        private List<UILabel> _amountLabelList;

        private void Awake()
        {
            NGUITools.AddMissingComponent<UJUIEventListener>(_closeBtn.gameObject).onClick = OnCloseBtnClick;
        }

        public void Show()
        {
            SingletonBase<SceneGlobal>.Instance.PanelGoldBank.ShowPopupMask();
            // This key must equal the one passed to UnlockGlobal in Hide.
            SingletonBase<LockManager>.Instance.LockGlobal("GoldBankPopupDirections");
            gameObject.SetActive(true);
            InitData();
        }

        public void Hide()
        {
            SingletonBase<SceneGlobal>.Instance.PanelGoldBank.HidePopupMask();
            SingletonBase<LockManager>.Instance.UnlockGlobal("GoldBankPopupDirections");
            gameObject.SetActive(false);
        }

        private void OnCloseBtnClick(GameObject e)
        {
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");

            Hide();
        }

        private void InitData()
        {
            _transferTitleLabel.text = DefString.GetString(3134);
            _feeTitleLabel.text = DefString.GetString(3135);
            _descriptionLabel.text = DefString.GetString(3136);

            // Rank i fills row i - 1, so rank 1 goes into the first label of each list.
            for (int i = 1; i <= VIP_RANK_MAX; ++i)
            {
                int idx = i - 1;

                VipDesignData data = SingletonBase<DesignTableManager>.Instance.GetDesignTable<VipDesignTable>().GetVipDesignDataByVipRank(i);

                UILabel feeLabel = _feeLabelList[idx];

                // Labels in _feeLabelList get xfer_max through format string 3138, or string 3133
                // when it is negative; labels in _amountLabelList get fee_rate.
                string feeText = data.xfer_max >= 0 ? string.Format(DefString.GetString(3138), data.xfer_max.ToString()) : DefString.GetString(3133);
                feeLabel.text = feeText;
                
                UILabel amountLabel = _amountLabelList[idx];
                amountLabel.text = string.Format(DefString.GetString(3137), data.fee_rate.ToString());
            }
        }
   }
}
