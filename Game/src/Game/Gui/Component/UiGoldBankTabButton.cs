/*
 * Switches a gold bank tab's highlight on or off by activating or deactivating the object assigned
 * to _onObj.
 */
using UnityEngine;

namespace Game.Gui.Component
{
    public class UiGoldBankTabButton : MonoBehaviour
    {
        #region inspector
        [SerializeField] private GameObject _onObj;                        //可選中狀態
        [SerializeField] private UIButton _btn;
        #endregion

        #region Class function
        public void SetTabEnabled()
        {
            _onObj.SetActive(true);
        }

        public void SetTabDisabled()
        {
            _onObj.SetActive(false);
        }
        #endregion
    }
}
