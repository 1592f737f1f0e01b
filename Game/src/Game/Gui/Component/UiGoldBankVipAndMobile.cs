/*
 * Switches the gold bank panel's VIP and phone-binding buttons to match the player's data. Awake
 * sends clicks on the VIP, VIP-level and mobile buttons to handlers on the gold bank panel.
 * InitData shows either the binding button or the small off icon, based on whether a phone is
 * bound, and either the plain VIP button or the level button. It reads player data on each call,
 * so it has to run again to reflect a later bind or rank change.
 */
using Game.Core.Common;
using Game.Core.Scene;
using Game.Project;
using Game.Project.Manager;
using UnityEngine;

namespace Game.Gui.Component
{
    public class UiGoldBankVipAndMobile : MonoBehaviour
    {
        #region Property
        [SerializeField] private GameObject _objBtnVip;                 //VIP按鈕
        [SerializeField] private GameObject _objBtnVipLv;               //Vip等級按鈕
        [SerializeField] private GameObject _objBtnMobile;              //簡訊認證按鈕
        [SerializeField] private GameObject _objBtnMobileOff;           //簡訊認證小圖示
        [SerializeField] private UISprite _uiSpriteLv;                  //VIP等級
        #endregion

        #region Class function
        private void Awake()
        {
            // The gold bank panel must already be reachable from SceneGlobal when this wakes,
            // because its handlers are read here.
            NGUITools.AddMissingComponent<UJUIEventListener>(_objBtnVip).onClick = SceneGlobal.Instance.PanelGoldBank.OnClickVipBtn;
            NGUITools.AddMissingComponent<UJUIEventListener>(_objBtnVipLv).onClick = SceneGlobal.Instance.PanelGoldBank.OnClickVipLvBtn;
            NGUITools.AddMissingComponent<UJUIEventListener>(_objBtnMobile).onClick = SceneGlobal.Instance.PanelGoldBank.OnClickMobileBtn;
        }

        public void InitData()
        {
            //檢查手機認證是否已經綁定
            bool isBind = PlayerData.Instance.Bank.IsMobileBind();

            if (isBind)
            {
                // A bound phone shows the small off icon in place of the binding button.
                _objBtnMobileOff.SetActive(true);
                _objBtnMobile.SetActive(false);
            }
            else
            {
                _objBtnMobileOff.SetActive(false);
                _objBtnMobile.SetActive(true);
            }

            //啓動vip按鈕顯示方式
            int vipLv = PlayerData.Instance.Info.VipRank;
            // A rank of zero or less shows the plain VIP button and leaves the level sprite
            // unchanged.
            if (vipLv > 0)
            {
                _objBtnVip.SetActive(false);
                _objBtnVipLv.SetActive(true);

                // Sprite name is built from the rank digits: rank 3 gives "lable_number03", rank
                // 12 gives "lable_number012".
                _uiSpriteLv.spriteName = "lable_number0" + vipLv.ToString();
            }
            else
            {
                _objBtnVip.SetActive(true);
                _objBtnVipLv.SetActive(false);
            }
        }
        #endregion
    }
}
