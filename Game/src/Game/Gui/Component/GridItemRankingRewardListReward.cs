/*
 * Fills one row of the ranking reward list from a RankingRewardData. SetRank shows a place sprite
 * for a single top-three rank, or else formatted text for a single rank, a closed range or an
 * open-ended range. SetItem spreads the reward items over two fixed slots and shifts the first
 * slot when there is only one. SetInfo stores the data first because both helpers read it from the
 * field.
 */
namespace Game.Gui.Component
{
    using UnityEngine;
    using Game.Project.Data;
    using Game.Common;

    public class GridItemRankingRewardListReward : MonoBehaviour
    {
        [SerializeField] private UiRankingRewardListItem _uiItem1;
        public UiRankingRewardListItem UiItem1 { get { return _uiItem1; } }

        [SerializeField] private UiRankingRewardListItem _uiItem2;
        public UiRankingRewardListItem UiItem2 { get { return _uiItem2; } }

        [SerializeField] private UISprite _rankSprite;

        [SerializeField] private UILabel _rankLabel;

        [SerializeField] private UILabel _noTitleRewardLabel;

        private RankingRewardData _data;

        public int Idx { get; set; }

        public void SetInfo(RankingRewardData data)
        {
            _data = data;

            // Both helpers read _data, so it must be assigned before these calls.
            this.SetRank();
            this.SetItem();
            _noTitleRewardLabel.text = DefString.GetString(3414);
        }

        private void SetItem()
        {
            // Both slots are hidden first, so a slot stays hidden when the data has too few items
            // for it.
            _uiItem1.gameObject.SetActive(false);
            _uiItem2.gameObject.SetActive(false);

            // The item count also sets the first slot's x position after the loop: 102 with
            // exactly one item, and 31 otherwise, zero included.
            var items = _data.GetItems();
            var total = items.Count;
            // Index 0 fills the first slot and every later index fills the second. With three
            // items, the second slot ends up showing the third.
            for (var i = 0; i < total; ++i)
            {
                if (i == 0)
                {
                    _uiItem1.gameObject.SetActive(true);
                    _uiItem1.SetInfo(items[i]);
                }
                else
                {
                    _uiItem2.gameObject.SetActive(true);
                    _uiItem2.SetInfo(items[i]);
                }
            }
            // 因為只有一筆資料 好醜 
            _uiItem1.gameObject.transform.localPosition = items.Count == 1 ? 
                new Vector3(102f, 0f) : new Vector3(31f, 0f);
        }

        private void SetRank()
        {
            _rankLabel.gameObject.SetActive(false);
            _rankSprite.gameObject.SetActive(false);

            // A single rank of 3 or less uses a place sprite. For example, start and end both 2
            // gives "places_2".
            if (_data.RankStart == _data.RankEnd && _data.RankEnd <= 3)
            {
                // 一樣 排名在前三
                _rankSprite.gameObject.SetActive(true);
                _rankSprite.spriteName = "places_" + _data.RankStart;
                _rankSprite.MakePixelPerfect();
            }
            else
            {
                _rankLabel.gameObject.SetActive(true);

                // For example, 5 to 5 gives format 3411 with 5, 4 to 10 gives 3412 with both ends,
                // and 11 to 0 gives the open-ended 3413 with 11. Other combinations leave the
                // label empty.
                if (_data.RankStart == _data.RankEnd)
                {
                    _rankLabel.text = string.Format(DefString.GetString(3411), _data.RankStart);
                }
                else if (_data.RankStart > 0 && _data.RankEnd > 0)
                {
                    _rankLabel.text = string.Format(DefString.GetString(3412), _data.RankStart, _data.RankEnd);
                }
                else if (_data.RankStart > 0 && _data.RankEnd == 0)
                {
                    _rankLabel.text = string.Format(DefString.GetString(3413), _data.RankStart);
                }
                else
                {
                    _rankLabel.text = string.Empty;
                }
            }
        }
    }
}
