/*
 * Fills one reward icon. It writes the amount, then shows either the character icon with its white
 * frame for stamp items, using CaseNo as the role ID, or the item sprite named by the item's Icon.
 */
using Game.Project.Data;
using Game.Project.Definition;
using UnityEngine;

namespace Game.Gui.Component
{
    /// <summary>ランキング - 報酬一覧 部品。</summary>
    public class UiRankingRewardListItem : MonoBehaviour
    {
        /// <summary>アイコン数量のラベル。</summary>
        [SerializeField]
        private UILabel _itemAmountLabel;

        /// <summary>MMアイコン。</summary>
        [SerializeField]
        private UISprite _mmSprite;

        /// <summary>アイテムアイコン。</summary>
        [SerializeField]
        private UISprite _itemSprite;

        /// <summary>白枠アイコン。</summary>
        [SerializeField]
        private UISprite _stampSprite;

        /// <summary>
        /// 使用するデータ。
        /// </summary>
        private ItemDetail _data;

        /// <summary>
        /// 必要な情報をセットする
        /// </summary>
        public void SetInfo(ItemDetail data)
        {
            // All three sprites are hidden first, so an icon that is filled again never keeps the
            // previous item's image.
            _stampSprite.gameObject.SetActive(false);
            _mmSprite.gameObject.SetActive(false);
            _itemSprite.gameObject.SetActive(false);

            _data = data;
            _itemAmountLabel.text = _data.Amount.ToString();
            if (data.Type == ItemType.Stamp)
            {
                _stampSprite.gameObject.SetActive(true);
                _mmSprite.gameObject.SetActive(true);
                GameFunc.SetMMIconAtlas(_mmSprite,(int)data.CaseNo, 0);
            }
            else
            {
                _itemSprite.gameObject.SetActive(true);
                _itemSprite.spriteName = _data.Icon;
            }

        }

    }
}
