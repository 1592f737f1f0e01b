/*
 * Presents a two-button choice. Start hooks both buttons to OnBtnClick, which reports 0 for yes, 1
 * for no and -1 for any other sender to the callback from SetBtnCb. SetChoice shows the menu, and
 * Reset clears the callback and hides it.
 */
using System;
using System.ComponentModel.Design;
using TitanUtil;
using UnityEngine;

namespace Game.Gui.Component {
    /// <summary>
    /// 換牌Menu.
    /// </summary>
    public class UiMjChangeCardMenu : MonoBehaviour {

        public UIButton yes;
        public UIButton no;

        Action<int> _btnCb; // 按鈕回調 (0:同意, 1:不同意, -1:非上面兩種情形)

        void Start() {
            NGUITools.AddMissingComponent<UJUIEventListener>(yes.gameObject).onClick = OnBtnClick;
            NGUITools.AddMissingComponent<UJUIEventListener>(no.gameObject).onClick = OnBtnClick;
        }

        public void Reset() {
            SetBtnCb(null);
            this.gameObject.SetActive(false);
        }

        public void SetBtnCb(Action<int> btnCb) {
            _btnCb = btnCb;
        }

        public void SetChoice() {
            this.gameObject.SetActive(true);
        }

        /// <summary>
        /// The callback is invoked without a check, so SetBtnCb must be called after each Reset
        /// before a button can be clicked.
        /// </summary>
        void OnBtnClick(GameObject obj) {
            if (obj == yes.gameObject) {
                _btnCb(0);
            }
            else if (obj == no.gameObject) {
                _btnCb(1);
            }
            else {
                _btnCb(-1);
            }
        }
    }


}
