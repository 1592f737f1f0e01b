/*
 * Creates one wrapper for each popup kind, all sharing the SceneGlobal passed in, and exposes them
 * through read-only properties so callers reach popups via PopupWndMgr. It also decides whether a
 * message box or a single-item reward should be replaced. To do so it looks up the
 * PopupReplaceDesignTable, resolves the replacement string id, and shows a MessageBox or an
 * MdPopup instead. Callers such as GetOneItem.Show check the returned bool and skip their own
 * panel when it is true.
 */
using UnityEngine;
using System.Collections.Generic;
using Game.Core.Scene;
using Game.Core.Common;
using Game.Core.Util;
using Game.Project.Data;
using Game.Project.Global.Popup;
using Game.Common;
using Game.Project.Definition;
using Game.Form.Table;            // PopupReplaceDesignTable
using Game.Form.Row;              // PopupReplaceDesignData
using Game.Core.Form;             //DesignTableManager
using TitanUtil;                  // Log

namespace Game.Project.Global
{
    public class PopupManager
    {
        /// <summary>
        /// Values 1, 2 and 4 are distinct bits; nothing in this class reads the enum.
        /// </summary>
        public enum PopupType
        {
            MessageBox = 1,
            GetOneItem = 2,
            MDPopup    = 4,
        }

        private SceneGlobal _sceneGlobal;

        /****************弹出窗口********************************/
        private Popup.MessageBox _messageBox;
        private Popup.NetworkLoadingPopup _networkLoadingPopup;
        private Popup.ExpandAsk _expandAsk;
        private Popup.AmountPick _amountPick;
        private Popup.ItemTipInfo _itemTipInfo;
        private Popup.CoinMessageBox _coinMessageBox;
        private Popup.GetOneItem _getOneItem;
        private Popup.Deposit _deposit;
        private Popup.PhoneIdentify _phoneIdentify;
        private Popup.MonthlyCard _monthlyCard;
        private Popup.GetItem _getItem;
        private Popup.WebView _webView;
        private Popup.PlatformMessageBoard _platformMessageBoard;
        private Popup.MdPopup _mdPopup;
        private Popup.FirstDeposit _firstDeposit;

        private Popup.JoinBoard _joinBoard;


        /// <summary>
        /// Builds every wrapper eagerly, each holding the same SceneGlobal, so the properties below
        /// return the objects created here.
        /// </summary>
        public PopupManager(SceneGlobal sceneGlobal)
        {
            _sceneGlobal = sceneGlobal;

            _messageBox = new Popup.MessageBox(_sceneGlobal);
            _networkLoadingPopup = new Popup.NetworkLoadingPopup(_sceneGlobal);
            _expandAsk = new Popup.ExpandAsk(_sceneGlobal);
            _amountPick = new Popup.AmountPick(_sceneGlobal);
            _itemTipInfo = new Popup.ItemTipInfo(_sceneGlobal);
            _coinMessageBox = new Popup.CoinMessageBox(_sceneGlobal);
            _getOneItem = new Popup.GetOneItem(_sceneGlobal);
            _deposit = new Popup.Deposit(_sceneGlobal);
            _phoneIdentify = new Popup.PhoneIdentify(_sceneGlobal);
            _monthlyCard = new Popup.MonthlyCard(_sceneGlobal);
            _getItem = new Popup.GetItem(_sceneGlobal);
            _webView = new Popup.WebView(_sceneGlobal);

            _platformMessageBoard = new Popup.PlatformMessageBoard(_sceneGlobal);

            _mdPopup = new Popup.MdPopup(_sceneGlobal);
            _firstDeposit = new Popup.FirstDeposit(_sceneGlobal);

            _joinBoard = new Popup.JoinBoard(_sceneGlobal); //"入队"
        }


        public Popup.MessageBox MsgBox
        {
            get { return _messageBox; }
        }

        public Popup.NetworkLoadingPopup NetLoadingPopup
        {
            get { return _networkLoadingPopup; }
        }

        public Popup.ExpandAsk ExpandAsk
        {
            get { return _expandAsk; }
        }

        public Popup.AmountPick AmountPick
        {
            get { return _amountPick; }
        }

        public Popup.ItemTipInfo ItemTipInfo
        {
            get { return _itemTipInfo; }
        }

        public Popup.JoinBoard JoinBoard
        {
            get { return _joinBoard; }
        }

        public Popup.CoinMessageBox CoinMessageBox
        {
            get { return _coinMessageBox; }
        }

        public Popup.GetOneItem GetOneItem
        {
            get { return _getOneItem; }
        }

        public Popup.Deposit Deposit
        {
            get { return _deposit; }
        }

        public Popup.PhoneIdentify PhoneIdentify
        {
            get { return _phoneIdentify; }
        }

        public Popup.MonthlyCard MonthlyCard
        {
            get { return _monthlyCard; }
        }

        public Popup.GetItem GetItem
        {
            get { return _getItem; }
        }

        public Popup.WebView WebView
        {
            get { return _webView; }
        }

        public Popup.PlatformMessageBoard PlatformMessageBoard
        {
            get { return _platformMessageBoard; }
        }

        public Popup.MdPopup MdPopup
        {
            get { return _mdPopup; }
        }

        public Popup.FirstDeposit FirstDeposit
        {
            get { return _firstDeposit; }
        }


        /// <summary>
        /// Returns true only when a replacement popup was actually shown. A missing table, no
        /// matching row for this content, or an empty replacement string each return false, so the
        /// caller shows the original message box.
        /// </summary>
        public bool CheckReplaceFromMessageBox(string content, List<PopupBtnData> btns, System.Action cb)
        {
            // The table is fetched from DesignTableManager on each call rather than cached.
            PopupReplaceDesignTable popupReplaceDesignTable = SingletonBase<DesignTableManager>.Instance.GetDesignTable<PopupReplaceDesignTable>();
            if (popupReplaceDesignTable == null) return false;
                        
            PopupReplaceDesignData popupReplaceDesignData = popupReplaceDesignTable.GetReplaceDesignDataForMessageBox(content);           
            if (popupReplaceDesignData == null) return false;

            // The row stores a string id, not text; it is resolved through DefString, and an empty
            // result counts as no replacement.
            string newString = DefString.GetString(popupReplaceDesignData.replaceStringId);
            if (string.IsNullOrEmpty(newString)) return false;

            if (popupReplaceDesignData.replaceType == (int)(PopupReplaceType.MessageBox))
            {
                // Replacing with another message box still works, but it is logged with both the
                // old and the new text.
                Log.Warn("from MessageBox to MessageBox .... ??\n[oldString]: " + content + "\n[newString]: " + newString);
                MsgBox.Show(newString, btns, cb);
            }
            else if (popupReplaceDesignData.replaceType == (int)(PopupReplaceType.MdPopup))
            {
                // An MdPopup replacement takes the role and cloth ids from the row and drops the
                // original buttons; only cb is passed on.
                int roleId = popupReplaceDesignData.roleId;
                int clothId = popupReplaceDesignData.clothId;
                MdPopup.Show(roleId, clothId, newString, cb);
            }
            else
            {
                // Any other replaceType is unhandled: it logs and returns false, so the caller
                // falls back to its normal popup.
                Log.Warn("didn't implement!");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same lookup as for message boxes, but keyed by item id and amount. Example: for item
        /// 1001 with amount 5, a matching row is found, its text resolves, and an MdPopup is shown;
        /// this returns true and the reward panel is not opened.
        /// </summary>
        public bool CheckReplaceFromGetOneItem(uint itemId, uint itemAmount, string content, System.Action cb)
         {
            PopupReplaceDesignTable popupReplaceDesignTable = SingletonBase<DesignTableManager>.Instance.GetDesignTable<PopupReplaceDesignTable>();
            if (popupReplaceDesignTable == null) return false;
                                                 
            // The table lookup takes int, so the id and amount are cast from uint.
            PopupReplaceDesignData popupReplaceDesignData = popupReplaceDesignTable.GetReplaceDesignDataForGetOneItem((int)itemId, (int)itemAmount);
            if (popupReplaceDesignData == null) return false;

            string newString = DefString.GetString(popupReplaceDesignData.replaceStringId);
            if (string.IsNullOrEmpty(newString)) return false;  

            if (popupReplaceDesignData.replaceType == (int)(PopupReplaceType.MessageBox))
            {
                // Unlike the message-box path, the replacement message box gets no button list,
                // only the text and cb.
                MsgBox.Show(newString, cb);
            }
            else if (popupReplaceDesignData.replaceType == (int)(PopupReplaceType.MdPopup))
            {
                int roleId   = popupReplaceDesignData.roleId;
                int clothId  = popupReplaceDesignData.clothId;
                MdPopup.Show(roleId, clothId, newString, cb);
            }
            else
            {
                Log.Warn("didn't implement!");
                return false;
            }
                        
            return true;
        }
    }
}
