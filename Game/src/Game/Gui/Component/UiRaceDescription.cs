/*
 * Race description panel: Start fills the fixed headings from the string table, and SetDescription
 * fills the matching info labels from a RaceData and resets the scroll view.
 */
using Game.Common;
using Game.Project;
using Game.Project.Data;
using UnityEngine;

namespace Game.Gui.Component
{
    public class UiRaceDescription : MonoBehaviour
    {
        [SerializeField]
        private UIScrollView _scrollView;
        [SerializeField]
        private UILabel _raceRule;
        [SerializeField]
        private UILabel _raceRuleInfo;
        [SerializeField]
        private UILabel _raceSetting;
        [SerializeField]
        private UILabel _raceSettingInfo;
        [SerializeField]
        private UILabel _itemRule;
        [SerializeField]
        private UILabel _itemRuleInfo;
        [SerializeField]
        private UILabel _scoreCalculate;
        [SerializeField]
        private UILabel _scoreCalculateInfo;
        [SerializeField]
        private UILabel _raceTime;
        [SerializeField]
        private UILabel _raceTimeInfo;
        
        /// <summary>
        /// Sets headings only; the info labels keep their text until SetDescription runs.
        /// </summary>
        private void Start()
        {
            SetInfo();
        }
        
        public void SetDescription(RaceData data)
        {
            _raceRuleInfo.text = data.RaceRule;
            _raceSettingInfo.text = data.RaceSetting;
            _itemRuleInfo.text = data.RaceItemRule;
            _scoreCalculateInfo.text = data.ScoreCalculate;
            _raceTimeInfo.text = data.RaceTime;

            // Reset after the text changes so the scroll view starts from its initial position for
            // the new content length.
            _scrollView.ResetPosition();
        }

        private void SetInfo()
        {
            _raceRule.text = DefString.GetString(1030);
            _raceSetting.text = DefString.GetString(1031);
            _itemRule.text = DefString.GetString(1032);
            _scoreCalculate.text = DefString.GetString(1033);
            _raceTime.text = DefString.GetString(1034);
        }
    }
}
