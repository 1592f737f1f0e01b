using Game.Project.Data;
using UnityEngine;

namespace Game.Gui.Component
{
    /// <summary>
    /// Fills one of the top-three ranking slots from a ranking entry: icon from the entry's role
    /// id, name, and score wrapped in NGUI colour markup. Reset clears the icon atlas and both
    /// labels, so an unused slot shows nothing.
    /// </summary>
    public class UiRankingRankListTopInfo : MonoBehaviour
    {
        [SerializeField] private UISprite _iconSprite; // RankingRankList の IconSprite
        [SerializeField] private UISprite _iconMdSprite; // RankingRankList の IconMdSprite
        [SerializeField] private UILabel _nameLabel; // RankingRankList の NameLabel
        [SerializeField] private UILabel _scoreLabel; // RankingRankList の ScoreLabel
        
        public void Reset()
        {
            _iconMdSprite.atlas = null;
            _nameLabel.text = string.Empty;
            _scoreLabel.text = string.Empty;
        }

        public void SetInfo(PlayerRedisData data)
        {
            GameFunc.SetMMIconAtlas(_iconMdSprite, data.RoleId);
            _nameLabel.text = data.Name;
            _scoreLabel.text = "[3c2424]" + data.Score + "[-]";
        }
    }
}
