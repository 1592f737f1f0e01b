/*
 * Fills one row of a ranking popup from PlayerRedisData. Ranks up to 3 show a place sprite, and
 * higher ranks show formatted text. The row whose name equals the local player's nickname gets the
 * "mine" background. All rank and background widgets are hidden first, so exactly one of each ends
 * up visible.
 */
namespace Game.Gui.Component
{
    using UnityEngine;
    using Game.Common;
    using Game.Core.Common;
    using Game.Project;
    using Game.Project.Data;

    public class GridItemRankingPopupRank : MonoBehaviour
    {
        [SerializeField] private UISprite _rankSprite;

        [SerializeField] private UILabel _rankLabel;

        [SerializeField] private UISprite _iconSprite;

        [SerializeField] private UILabel _nameLabel;

        [SerializeField] private UILabel _scoreLabel;

        [SerializeField] private GameObject _background;

        [SerializeField] private GameObject _backgroundMine;

        public int Idx { get; set; }

        public void SetInfo(PlayerRedisData data)
        {
            // Hiding all four first means the branches below only need to switch one widget on,
            // whatever state the row had before.
            _rankLabel.gameObject.SetActive(false);
            _rankSprite.gameObject.SetActive(false);
            _background.gameObject.SetActive(false);
            _backgroundMine.gameObject.SetActive(false);

            // Any rank of 3 or less takes the sprite path, 0 included. For example, rank 2 uses
            // "places_2".
            if (data.Rank <= 3)
            {
                _rankSprite.gameObject.SetActive(true);
                _rankSprite.spriteName = "places_" + data.Rank;
                // Resizes the sprite to its source size, since each place sprite may differ in
                // size.
                _rankSprite.MakePixelPerfect();
            }
            else
            {
                _rankLabel.gameObject.SetActive(true);
                _rankLabel.text = string.Format(DefString.GetString(3411), data.Rank);
            }

            _scoreLabel.text = data.Score.ToString();
            _nameLabel.text = data.Name;

            // The player's own row is recognised only by equality of display name, not by id.
            if (data.Name == SingletonBase<PlayerData>.Instance.Info.Nickname)
            {
                _backgroundMine.gameObject.SetActive(true);
            }
            else
            {
                _background.gameObject.SetActive(true);
            }

            GameFunc.SetMMIconAtlas(_iconSprite, data.RoleId);
        }
    }
}
