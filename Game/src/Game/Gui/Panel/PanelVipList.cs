/*
 * Fills a VIP rank table with the requirements and perks of ranks 1 to 5, read from VipDesignTable
 * every time the panel is shown. Show activates the panel and takes both a UI lock and a global
 * lock under "VipList". ClosePanel deactivates the panel and releases both locks. There are no
 * tweens, so opening and closing happen at once. The close button closes the scene's current sub
 * scene when the scene name contains "derby", and hides the panel directly otherwise.
 */
using TitanUtil;
using UnityEngine;
using System.Collections.Generic;
using Game.Core.Extension;
using Game.Core.Gui.Interface;
using Game.Core.Common;
using Game.Core.Scene;
using Game.Project.Manager;
using Game.Form.Table;
using Game.Project;
using Game.Common;

namespace Game.Gui.Panel
{
    using Game.Core.Form;

    public class PanelVipList : Game.Core.Gui.Panel.PanelBase
    {
        /// <summary>
        /// Ranks run from 1 to this value inclusive. Each per-rank label list is indexed by rank
        /// minus one, so each list needs at least this many labels.
        /// </summary>
        private const int VIP_RANK_MAX = 5;

        [SerializeField]
        private UIButton _closeBtn;

        [SerializeField]
        private List<UILabel> _titleLabelList;

        [SerializeField]
        private List<UILabel> _condition1LabelList;

        [SerializeField]
        private List<UILabel> _condition2LabelList;

        [SerializeField]
        private List<UILabel> _effectiveTimeLabelList;

        [SerializeField]
        private List<UILabel> _transferQuotaLabelList;

        [SerializeField]
        private List<UILabel> _extraBonusLabelList;

        [SerializeField]
        private List<UILabel> _keepMachineTimeLabelList;

        [SerializeField]
        private UILabel _descriptionLabel;

        protected override void OnPanelAwake()
        {
        }

        protected override void OnPanelStart()
        {
        }

        protected override void OnPanelEnable()
        {
        }

        protected override void OnPanelDisable()
        {
        }

        protected override void OnPanelUpdate()
        {
        }

        protected override void OnPanelDestroy()
        {
        }

        /// <summary>
        /// 顯示
        /// </summary>
        public void Show()
        {
            // Returning here keeps a second Show from taking the locks again.
            if (IsActive)
            {
                return;
            }

            if (!IsActive)
            {
                SetActive(true);
            }

            SingletonBase<LockManager>.Instance.LockUI("VipList", true);
            // VipList為全服物件需全部lock，其餘的還是保持lock一個深度即可
            SingletonBase<LockManager>.Instance.LockGlobal("VipList");

            InitPanel();

        }

        /// <summary>
        /// 關閉
        /// </summary>
        public void Hide()
        {
            // Unlike Show, there is no IsActive check here, so ClosePanel and its unlocks run on
            // every call.
            ClosePanel();
        }

        /// <summary>
        /// 初始化面板內容
        /// </summary>
        private void InitPanel()
        {
            #region 按鍵
            // Assigning onClick replaces any earlier handler, so repeated Shows leave only one.
            _closeBtn.gameObject.AddMissingComponent<UIEventListener>().onClick = OnCloseBtnClick;
            #endregion

            #region UI文字

            _descriptionLabel.text = DefString.GetString(3204);
            // _titleLabelList is indexed on its own, not by rank, and must hold at least six
            // labels.
            _titleLabelList[0].text = DefString.GetString(3205);
            _titleLabelList[1].text = DefString.GetString(3206);
            _titleLabelList[2].text = DefString.GetString(3207);
            _titleLabelList[3].text = DefString.GetString(3208);
            _titleLabelList[4].text = DefString.GetString(3209);
            _titleLabelList[5].text = DefString.GetString(3210);

            // Rank 3, for example, fills index 2 of every per-rank list.
            for (int count = 1; count <= VIP_RANK_MAX; count++)
            {
                int index = count - 1;
                // Looks the table up again for each rank; data holds that rank's row.
                var data = SingletonBase<DesignTableManager>.Instance.GetDesignTable<VipDesignTable>().GetVipDesignDataByVipRank(count);
                
                UILabel condition1Label = _condition1LabelList[index];

                // Rank 1 shows fixed text and ignores its condition1 value.
                if (count == 1)
                {
                    condition1Label.text = DefString.GetString(3211);
                }
                else
                {
                    // Integer division drops the remainder, so 2500 shows as 2 and 999 shows as 0.
                    int thousands = data.condition1 / 1000;
                    condition1Label.text = string.Format(DefString.GetString(3212), thousands);
                }
                
                UILabel condition2Label = _condition2LabelList[index];

                // A condition2 of -1 selects string 3213, the same text shown below for a zero
                // extra bonus.
                if (data.condition2 == -1)
                {
                    condition2Label.text = DefString.GetString(3213);
                }
                else
                {
                    condition2Label.text = string.Format(DefString.GetString(3214), data.condition2);
                }

                UILabel effectiveTimeLabel = _effectiveTimeLabelList[index];
                // Every rank gets the same effective-time text.
                effectiveTimeLabel.text = DefString.GetString(3215);
                UILabel transferQuotaLabel = _transferQuotaLabelList[index];

                // A value of -1 selects string 3217 instead of the formatted amount.
                if(data.xfer_max == -1)
                {
                    transferQuotaLabel.text = DefString.GetString(3217);
                }
                else
                {
                    transferQuotaLabel.text = string.Format(DefString.GetString(3216), data.xfer_max);
                } 

                UILabel extraBonusLabel = _extraBonusLabelList[index];

                if (data.extra_bonus == 0)
                {
                    extraBonusLabel.text = DefString.GetString(3213);
                }
                else
                {
                    extraBonusLabel.text = string.Format(DefString.GetString(3218), data.extra_bonus);
                }

                UILabel keepMachineTimeLabel = _keepMachineTimeLabelList[index];
                // keep_machine_time is inserted as stored, with no conversion.
                keepMachineTimeLabel.text = string.Format(DefString.GetString(3219), data.keep_machine_time);
            }

            #endregion
        }

        /// <summary>
        ///  關閉面板
        /// </summary>
        private void ClosePanel()
        {
            // Releases the same key and flag pair that Show took.
            SetActive(false);

            SingletonBase<LockManager>.Instance.UnlockUI("VipList", true);
            SingletonBase<LockManager>.Instance.UnlockGlobal("VipList");
        }

        /// <summary>
        /// 關閉按鈕被點擊
        /// </summary>
        /// <param name="go">被點擊之物件</param>
        private void OnCloseBtnClick(GameObject go)
        {
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");

            // This is a case-sensitive substring match on the scene name, so any name containing
            // "derby" takes this path.
            if (SingletonBase<SceneManager>.Instance.CurScene.SceneName.Contains("derby"))
            {
                SingletonBase<SceneManager>.Instance.CurScene.CloseCurSubScene();
            }
            else
            {
                Hide();
            }
        }
    }
}
