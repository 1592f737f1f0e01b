/*
 * Asks the player to confirm a backpack expansion in the coin popup, showing its gold cost. On
 * confirm, if gold is below the cost, a second message box offers a deposit; otherwise the
 * expansion request goes to the server. The caller's confirm callback runs after either branch,
 * and the cancel button runs the cancel callback.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Game.Core.Common;
using Game.Core.Scene;
using Game.Core.Util;
using Game.RpcImplement;
using Game.Project.Data;
using Game.Common;
using Game.Project.Definition;

namespace Game.Project.Global.Popup
{
    public class ExpandAsk
    {
        /// <summary>
        /// Sentinel meaning the real cost has not been read yet; a configured cost equal to 99999
        /// would be read again on each Show.
        /// </summary>
        private const int DEFAULT_VALUE_EXTEND_MONEY_AMOUNT = 99999;
        private SceneGlobal _sceneGlobal;
        private int _EXTEND_MONEY_AMOUNT = DEFAULT_VALUE_EXTEND_MONEY_AMOUNT;

        public ExpandAsk(SceneGlobal sceneGlobal)
        {
            _sceneGlobal = sceneGlobal;
        }

        public void Show(string expandAskContent, string moneyAskContent, string showName, Action confirmCb = null, Action cancelCb = null)
        {
            if (_EXTEND_MONEY_AMOUNT == DEFAULT_VALUE_EXTEND_MONEY_AMOUNT)
            {
                _EXTEND_MONEY_AMOUNT = SingletonBase<DefineValue>.Instance.GetExtendMoneyAmount();
            }

            List<PopupBtnData> btns = new List<PopupBtnData>();
            btns.Add(new PopupBtnData(DefString.Confirm, () =>
            {

                // Gold is checked when the button is pressed, not when the popup opens, so any
                // change in between counts. Example: with a cost of 500 and gold of 300, the
                // deposit offer appears.
                if (SingletonBase<PlayerData>.Instance.Info.Gold < _EXTEND_MONEY_AMOUNT)
                {
                    List<PopupBtnData> moneyAskBtns = new List<PopupBtnData>();
                    moneyAskBtns.Add(new PopupBtnData(DefString.GetString(308), () =>
                    {
                        SingletonBase<TracePointer>.Instance.AddLog(Form.Table.TracePointDesignTable.SHOW_DEPOSIT_WHEN_NOT_CAPACTIY, showName);
                        SingletonBase<DepositManager>.Instance.RequestDeposit();
                    }));

                    moneyAskBtns.Add(new PopupBtnData(DefString.Cancel, null));

                    _sceneGlobal.PopupWndMgr.MsgBox.Show(moneyAskContent, moneyAskBtns);
                }
                else
                {
                    RpcSender.BackpackExtends();
                }

                // Runs whether the player was sent to the deposit prompt or the expansion request
                // was sent.
                if (confirmCb != null)
                {
                    confirmCb();
                }
            }));

            btns.Add(new PopupBtnData(DefString.Cancel, () =>
            {
                if (cancelCb != null)
                {
                    cancelCb();
                }
            }));

            SingletonBase<SceneGlobal>.Instance.PopupWndMgr.CoinMessageBox.Show(expandAskContent, btns, Convert.ToDouble(_EXTEND_MONEY_AMOUNT));
        }

        public void Hide()
        {
            _sceneGlobal.PanelCoinPopup.Hide();
        }
    }
}
