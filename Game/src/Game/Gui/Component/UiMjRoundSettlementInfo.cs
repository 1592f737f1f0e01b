/*
 * Fills one player's row in the settlement list: nickname, signed money and point changes, a role
 * icon and a fixed set of item slots. Each setter returns without changes when its label or sprite
 * is unassigned.
 */
using Game.Common;
using Game.Project.Data;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Game.Gui.Component
{
    public class UiMjRoundSettlementInfo : MonoBehaviour
    {
        [Serializable]
        public class Item
        {
            public UISprite icon;
            public UISprite iconMM;
            public UISprite iconStamp;
            public UISprite iconBg;
        }

        public UISprite icon;
        public UILabel nickname;
        public UILabel money;
        public UILabel addIntegral;
        public UILabel minusIntegral;
        public List<Item> items;

        public void SetNickname(string nickname)
        {
            if (this.nickname == null)
            {
                return;
            }
            this.nickname.text = nickname;
        }

        /// <summary>
        /// Non-negative values get a leading plus, so 0 shows "+0" and -5 shows "-5" with the
        /// number's own sign.
        /// </summary>
        public void SetGainMoney(double gainMoney)
        {
            if (money == null)
            {
                return;
            }
            var moneySign = gainMoney >= 0 ? "+" : string.Empty;
            money.text = string.Format("{0}{1}", moneySign, gainMoney);
        }
        /// <summary>
        /// Exactly one of the two labels is enabled: 12 goes to addIntegral as "+12" and -3.5 goes
        /// to minusIntegral as "-3.5". The disabled label keeps its old text.
        /// </summary>
        public void SetGainPoint(double gainPoint)
        {
            if (addIntegral == null || minusIntegral == null)
            {
                return;
            }
            addIntegral.enabled = gainPoint >= 0;
            minusIntegral.enabled = gainPoint < 0;
            if (gainPoint >= 0)
            {
                addIntegral.text = string.Format("+{0}", gainPoint);
            }
            else
            {
                minusIntegral.text = gainPoint.ToString();
            }
        }

        /// <summary>
        /// roleId 0 hides the icon; otherwise the stamp flag passed on is 1 only when state is 2.
        /// </summary>
        public void SetMMIcon(int roleId, int state)
        {
            if (icon == null)
            {
                return;
            }
            if (roleId == 0)
            {
                icon.enabled = false;
            }
            else
            {
                icon.enabled = true;
                int mmStamp = state == 2 ? 1 : 0; // state==2 显示章
                GameFunc.SetMMIconAtlas(icon, roleId, mmStamp);
            }
        }

        /// <summary>
        /// Walks every slot. Slots beyond the detail list, or with an empty icon name, are hidden
        /// entirely. A stamp item shows the role sprite from its CaseNo with the stamp overlay and
        /// no plain icon; other items show the icon sprite by name. The background shows for any
        /// filled slot. For example, three slots and two details leave slot 2 hidden.
        /// </summary>
        public void SetItemIcons(List<ItemDetail> ItemDetails)
        {
            if (items.Count == 0)
            {
                return;
            }
            // No details hides every slot, as happens when SetPlayerInfos passes null for a row.
            if (ItemDetails == null || ItemDetails.Count == 0)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    var gameItem = items[i];
                    gameItem.icon.enabled = false;
                    gameItem.iconBg.enabled = false;
                    gameItem.iconMM.enabled = false;
                    gameItem.iconStamp.enabled = false;
                }
                return;
            }
            for (int i = 0; i < items.Count; i++)
            {
                var gameItem = items[i];
                if (ItemDetails.Count < i + 1)
                {
                    gameItem.icon.enabled = false;
                    gameItem.iconBg.enabled = false;
                    gameItem.iconMM.enabled = false;
                    gameItem.iconStamp.enabled = false;
                    continue;

                }
                var itemDetail = ItemDetails[i];
                var icon = itemDetail.Icon;
                if (string.IsNullOrEmpty(icon))
                {
                    gameItem.icon.enabled = false;
                    gameItem.iconBg.enabled = false;
                    gameItem.iconMM.enabled = false;
                    gameItem.iconStamp.enabled = false;
                    continue;
                }

                bool isStamp = itemDetail.IsStamp();  // 是不是道印
                gameItem.icon.enabled = isStamp ? false : true;
                gameItem.iconBg.enabled = true;
                gameItem.iconMM.enabled = isStamp;
                gameItem.iconStamp.enabled = isStamp;
                if (isStamp)
                {
                    GameFunc.SetMMIconAtlas(gameItem.iconMM, Convert.ToInt32(itemDetail.CaseNo), 0);
                }
                else
                {
                    gameItem.icon.spriteName = icon;
                }
            }
        }
    }
}
