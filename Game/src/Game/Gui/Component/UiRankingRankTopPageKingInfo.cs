/*
 * Draws one king card on the ranking top page: a title image and ribbon chosen by ranking type,
 * the top player's name, two text lines and a character icon. The page calls Reset before filling
 * a card, then one setter for each part. The second line appears only when DefineValue's flag for
 * it is on, and a role ID of zero or less leaves the icon as it was.
 */
using Game.Project.Definition;
using UnityEngine;
using Game.Core.Common;

namespace Game.Gui.Component
{
    /// <summary>ランキング トップページ キング情報部品。</summary>
    public class UiRankingRankTopPageKingInfo : MonoBehaviour
    {
        /// <summary>タイトルのスプライト。</summary>
        [SerializeField]
        private UISprite _titleSprite;

        /// <summary>タイトルのバックグラウンドのスプライト。</summary>
        [SerializeField]
        private UISprite _titleBackgroundSprite;

        /// <summary>アイコンのスプライト。</summary>
        [SerializeField]
        private UISprite _iconSprite;

        /// <summary>名前のラベル。</summary>
        [SerializeField]
        private UILabel _nameLabel;

        /// <summary>数値１のラベル。</summary>
        [SerializeField]
        private UILabel _amount1Label;

        /// <summary>数値２のラベル。</summary>
        [SerializeField]
        private UILabel _amount2Label;


        /// <summary>
        /// 初期状態にします。
        /// </summary>
        public void Reset()
        {
            // Clearing the atlas removes the icon image; SetIcon leaves it that way when no player
            // is set.
            _nameLabel.text = string.Empty;
            _amount1Label.text = string.Empty;
            _amount2Label.text = string.Empty;
            _iconSprite.atlas = null;
        }

        /// <summary>
        /// 名前を設定します。
        /// </summary>
        /// <param name="value">設定したい値です。</param>
        public void SetName(string value)
        {
            _nameLabel.text = value;
        }
 
        /// <summary>
        /// 文字列１を設定します。
        /// </summary>
        /// <param name="value">設定したい値です。</param>
        public void SetString1(string value)
        {
            _amount1Label.text = value;
        }

        /// <summary>
        /// 文字列２を設定します。
        /// </summary>
        /// <param name="value">設定したい値です。</param>
        public void SetString2(string value)
        {
            // Text is replaced with empty unless DefineValue enables the second info line, so
            // callers can pass text every time.
            _amount2Label.text = SingletonBase<DefineValue>.Instance.GetRankingTop1Info2Enabled() ? value : string.Empty;
        }

        /// <summary>
        /// タイトルのスプライトを設定します。
        /// </summary>
        /// <param name="rankingType">値です。</param>
        public void SetTitleSprite(int rankingType)
        {
            var spriteName = GetKingSpriteName(rankingType);
            _titleSprite.spriteName = spriteName;
        }

        /// <summary>
        /// タイトルのバックグラウンドのスプライトを設定します。
        /// </summary>
        /// <param name="rankingType">値です。</param>
        public void SetTitleBackgroundSprite(int rankingType)
        {
            var spriteName = GetKingBackgroundSpriteName(rankingType);
            _titleBackgroundSprite.spriteName = spriteName;
        }

        /// <summary>
        /// アイコン画像を設定します。
        /// </summary>
        /// <param name="roleId">アイコンを設定したいキャラクター ID です。</param>
        public void SetIcon(int roleId)
        {
            // 0 or a negative ID means no player; the icon keeps its current state, which after
            // Reset is no atlas.
            if (roleId <= 0)
            {
                return;
            }
            // The icon sprite is passed to GameFunc.SetMMIconAtlas together with the role ID.
            GameFunc.SetMMIconAtlas(_iconSprite, roleId, 0);
        }
        
        /// <summary>
        /// バナーのスプライト名を取得します。
        /// </summary>
        /// <param name="rankingType">値です。</param>
        private static string GetKingBackgroundSpriteName(int rankingType)
        {
            // Unlisted types, including 0 and anything above 12, fall back to green, the same
            // ribbon as types 3 and 11.
            var spriteName = "ribbon_green";
            switch (rankingType)
            {
                case 1: spriteName = "ribbon_red"; break;
                case 2: spriteName = "ribbon_blue"; break;
                case 3: spriteName = "ribbon_green"; break;
                case 4: spriteName = "ribbon_red"; break;
                case 5: spriteName = "ribbon_blue"; break;
                case 6: spriteName = "ribbon_purple"; break;
                case 7: spriteName = "ribbon_red"; break;
                case 8: spriteName = "ribbon_blue"; break;
                case 9: spriteName = "ribbon_purple"; break;
                case 10: spriteName = "ribbon_red"; break;
                case 12: spriteName = "ribbon_blue"; break;
                case 11: spriteName = "ribbon_green"; break;
            }
            return spriteName;
        }

        /// <summary>
        /// キング表示のスプライト名を取得します。
        /// </summary>
        /// <param name="rankingType">値です。</param>
        private static string GetKingSpriteName(int rankingType)
        {
            // Types outside 1 to 12 get the same title as type 1. Several types share a title,
            // such as 3, 4 and 7.
            var spriteName = "platform_rank_label002";
            switch (rankingType)
            {
                case 1: spriteName = "platform_rank_label002"; break;
                case 2: spriteName = "platform_rank_label003"; break;
                case 3: spriteName = "t_kingofgold"; break;
                case 4: spriteName = "t_kingofgold"; break;
                case 5: spriteName = "platform_rank_label007"; break;
                case 6: spriteName = "platform_rank_label006"; break;
                case 7: spriteName = "t_kingofgold"; break;
                case 8: spriteName = "platform_rank_label007"; break;
                case 9: spriteName = "t_fruitking"; break;
                case 10: spriteName = "t_horseraceking"; break;
                case 12: spriteName = "t_specialrecord"; break;
                case 11: spriteName = "platform_rank_label001"; break;
            }
            return spriteName;
        }
    }
}
