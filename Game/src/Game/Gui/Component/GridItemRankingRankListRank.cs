/*
 * Fills one row of the ranking list, either from another player's PlayerRedisData through SetInfo
 * or from explicit values for the local player's own summary row through SetMineInfo. Both set
 * rank, name, score, role icon and an optional title badge. They differ in which background is
 * shown and where the title comes from. Reset blanks the texts and icon and hides both backgrounds
 * before reuse.
 */
namespace Game.Gui.Component
{
    using UnityEngine;
    using Game.Common;
    using Game.Core.Common;
    using Game.Project;
    using Game.Project.Data;

    public class GridItemRankingRankListRank : MonoBehaviour
    {
        private const string SPRITE_NAME_MINE = "platform_rank_sprite030";

        private const string SPRITE_NAME_OTHER = "platform_rank_sprite031";

        [SerializeField] private UILabel _rankLabel;

        [SerializeField] private UISprite _iconSprite;

        [SerializeField] private UILabel _nameLabel;

        [SerializeField] private UILabel _scoreLabel;

        [SerializeField] private GameObject _backgroundMine;

        [SerializeField] private GameObject _background;

        [SerializeField] private UISprite _backgroundSprite;

        [SerializeField] private GameObject _titleObj;

        [SerializeField] private UISprite _titleSprite;

        /// <summary>
        /// Leaves the title object and the background sprite name unchanged. The next SetInfo or
        /// SetMineInfo sets them.
        /// </summary>
        public void Reset()
        {
            _rankLabel.text = string.Empty;
            _nameLabel.text = string.Empty;
            _scoreLabel.text = string.Empty;
            _iconSprite.atlas = null;

            _backgroundMine.SetActive(false);
            _background.SetActive(false);
        }

        public void SetInfo(PlayerRedisData data)
        {
            // A row whose name matches the local nickname uses the dedicated mine background.
            // Other rows use the shared background with SPRITE_NAME_OTHER.
            if (data.Name == SingletonBase<PlayerData>.Instance.Info.Nickname)
            {
                _background.SetActive(false);
                _backgroundMine.SetActive(true);
            }
            else
            {
                _background.SetActive(true);
                _backgroundMine.SetActive(false);
                _backgroundSprite.spriteName = SPRITE_NAME_OTHER;
            }

            _rankLabel.text = data.Rank.ToString();
            _nameLabel.text = data.Name;
            _scoreLabel.text = data.Score.ToString();
            GameFunc.SetMMIconAtlas(_iconSprite, data.RoleId);

            // A TitleId of 0 means no title and hides the badge. Any other id is passed to
            // TitleInfo to draw the badge.
            if (data.TitleId == 0)
            {
                _titleObj.SetActive(false);
            }
            else
            {
                _titleObj.SetActive(true);
                SingletonBase<PlayerData>.Instance.TitleInfo.SetTileIcon(data.TitleId, _titleSprite);
            }
        }

        /// <summary>
        /// The summary row always uses the shared background, switched to SPRITE_NAME_MINE, rather
        /// than _backgroundMine.
        /// </summary>
        public void SetMineInfo(string name, int rank, int roleId, long score)
        {
            _backgroundSprite.spriteName = SPRITE_NAME_MINE;
            _background.SetActive(true);
            _backgroundMine.SetActive(false);

            // Rank 0 shows localized text 3415 instead of a number. Any other value is printed as
            // is.
            _rankLabel.text = rank == 0 ? DefString.GetString(3415) : rank.ToString();
            _nameLabel.text = name;
            _scoreLabel.text = score.ToString();
            GameFunc.SetMMIconAtlas(_iconSprite, roleId);
            // The title comes from the local player's title in use, not from a parameter.
            int titleId = SingletonBase<PlayerData>.Instance.TitleInfo.GetInUseTitleId();
            if (titleId == 0)
            {
                _titleObj.SetActive(false);
            }
            else
            {
                // The sprite name is assigned directly and then passed through SetTileIcon as
                // well, before the badge is shown.
                _titleSprite.spriteName = SingletonBase<PlayerData>.Instance.TitleInfo.GetTileIcon(titleId);
                SingletonBase<PlayerData>.Instance.TitleInfo.SetTileIcon(titleId, _titleSprite);
                _titleObj.SetActive(true);
            }
        }
    }
}
