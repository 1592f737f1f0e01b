/*
 * Fills one row of a message-board player list from a ChatPlayerInfo: the role icon, the nickname,
 * an unread marker and a credit display that opens the player's credit history when tapped.
 * SetPlayerInfo stores the info and then runs SetRemind before SetCredit. The order matters
 * because SetCredit reads whether the remind icon is active in the hierarchy to decide between
 * showing a clickable credit and blanking it. The click handler reads the same stored info.
 */
using System;

namespace Game.Gui.Component
{
    using UnityEngine;
    using Game.Project.Data;
    using Game.Core.Common;
    using Game.Core.Scene;
    using Game.Project.Manager;

    public class GridItemMessageBoardPlayerList : MonoBehaviour
    {
        #region View
        [SerializeField] private UILabel _nameLabel;
        [SerializeField] private UISprite _iconSprite;
        [SerializeField] private UISprite _remindIcon;
        [SerializeField] private UISprite _creditIcon;
        [SerializeField] private UILabel _creditText; 
        #endregion

        /// <summary>
        /// Kept from the last SetPlayerInfo call so the click handler opens the history of the
        /// player this row shows. It is null until the first call, which the handler checks.
        /// </summary>
        private ChatPlayerInfo _playerInfo;

        public Int32 Idx { get; set; }

        /// <summary>
        /// 設置玩家資訊
        /// </summary>
        /// <param name="playerInfo"></param>
        public void SetPlayerInfo(ChatPlayerInfo playerInfo)
        {
            _playerInfo = playerInfo;

            GameFunc.SetMMIconAtlas(_iconSprite, _playerInfo.RoleId, 0);
            _nameLabel.text = _playerInfo.NickName;

            // SetRemind must run first, because SetCredit reads the remind icon's active state
            // that this call sets.
            SetRemind();
            SetCredit();
        }

        /// <summary>
        /// 文字提示
        /// </summary>
        private void SetRemind()
        {
            // The remind icon is optional. Without it no unread marker is shown, and SetCredit
            // treats the row as having no text remind.
            if (_remindIcon == null)
            {
                return;
            }

            _remindIcon.gameObject.SetActive(!_playerInfo.IsRead);
        }

        /// <summary>
        /// 信譽提示
        /// </summary>
        private void SetCredit()
        {
            var credit = _playerInfo.Credit;

            // Type 0 shows the numeric credit in parentheses with no icon, so a GetCredit of 85
            // shows "(85)". Any other type shows the sprite CreditType picks and clears the text.
            if (credit.Type == 0)
            {
                _creditText.text = string.Format("({0})", credit.GetCredit());
                _creditIcon.spriteName = null;
            }
            else
            {
                var spriteName = CreditType.GetSpriteName(credit.Type);
                _creditText.text = string.Empty;
                _creditIcon.spriteName = spriteName;
            }

            // activeInHierarchy is also false when a parent is inactive, so in that case the
            // credit stays clickable even if the row is unread.
            bool haveTextRemind = (_remindIcon != null && _remindIcon.gameObject.activeInHierarchy);
            if (haveTextRemind)
            {
                // An unread row hides the credit and makes it untappable by clearing both
                // listeners and disabling both colliders. AddMissingComponent reuses components
                // already present, so repeated calls do not stack them.
                _creditText.text = string.Empty;
                _creditIcon.spriteName = null;
                _creditIcon.gameObject.AddMissingComponent<UJUIEventListener>().onClick = null;
                _creditText.gameObject.AddMissingComponent<UJUIEventListener>().onClick = null;
                _creditIcon.gameObject.AddMissingComponent<BoxCollider2D>().enabled = false;
                _creditText.gameObject.AddMissingComponent<BoxCollider2D>().enabled = false;
                return;
            }

            // 點擊
            _creditIcon.gameObject.AddMissingComponent<UJUIEventListener>().onClick = this.OnCreitClick;
            // Colliders are re-enabled here because an earlier unread state on the same object may
            // have disabled them.
            _creditText.gameObject.AddMissingComponent<UJUIEventListener>().onClick = this.OnCreitClick;
            _creditIcon.gameObject.AddMissingComponent<BoxCollider2D>().enabled = true;
            _creditText.gameObject.AddMissingComponent<BoxCollider2D>().enabled = true;
                
            // Fits both colliders to the widgets' current size after the text or sprite changed
            // above.
            this._creditText.ResizeCollider();
            this._creditIcon.ResizeCollider();
        }

        /// <summary>
        /// 信譽點擊
        /// </summary>
        /// <param name="go"></param>
        private void OnCreitClick(GameObject go)
        {
            // The click sound plays even when no player info has been set yet.
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");

            if (_playerInfo != null)
            {
                SingletonBase<SceneGlobal>.Instance.PanelCreditHistory.Show(this._playerInfo.NickName, _playerInfo.Uid, false);
            }
        }
    }
}
