/*
 * Shows one step of the friend mission chain: step badge, title, description and reward icon with
 * amount. OnUpdateItem looks up the mission for the given step. If there is none it blanks the
 * row, using _defaultStep for the badge. Otherwise it builds an item detail from the reward id and
 * count, and the icon button opens the item tip for that detail.
 */
using UnityEngine;
using Game.Project;
using Game.Core.Extension;
using Game.Project.Data;
using Game.Core.Common;
using Game.Core.Scene;

namespace Game.Gui.Component
{
    public class GridItemFriendMission : MonoBehaviour
    {

        private const string StepOneSpriteName = "gloze_1";

        private const string StepTwoSpriteName = "gloze_2";

        private const string StepThreeSpriteName = "gloze_3";

        [SerializeField]
        private UISprite _stepSprite;

        [SerializeField]
        private UISprite _rewardIconSprite;

        [SerializeField]
        private UISprite _rewardMMIconSprite;

        [SerializeField]
        private UISprite _rewardStampIcon;

        [SerializeField]
        private UILabel _titleLabel;

        [SerializeField]
        private UILabel _describeLabel;

        [SerializeField]
        private UILabel _rewardNumLabel;

        [SerializeField]
        private GameObject _iconBtn;

        /// <summary>
        /// Step used for the badge when a row has no mission data; with the default 0 the badge
        /// sprite is blanked, since only 1 to 3 map to sprites.
        /// </summary>
        [SerializeField]
        private int _defaultStep = 0;

        public void OnUpdateItem(int order)
        {
            // order is passed directly as the step number, so row order matches step order.
            var data = SingletonBase<PlayerData>.Instance.PlayerFriend.GetMissionDataByStep(order);
            if (data == null)
            {
                SetEmpty();
                return;
            }
            // The detail is built once per update and captured by the click lambda below, so the
            // tip always shows the reward of the mission last drawn in this row.
            var rewardItemDetail = Game.Project.Manager.ItemManager.CreateItemDetail(data.rewardid, data.rewardnum);

            OnUpdateStep(data.step);
            OnUpdateReward(rewardItemDetail);
            OnUpdateTitle(data.title);
            OnUpdateDescribe(data.describe);
            _iconBtn.GetAddComponent<UJUIEventListener>().onClick = (go) =>
                {
                    SingletonBase<SceneGlobal>.Instance.PopupWndMgr.ItemTipInfo.Show(rewardItemDetail);
                };
        }

        private void SetEmpty()
        {
            OnUpdateStep(_defaultStep);
            OnUpdateReward(null);
            OnUpdateTitle(string.Empty);
            OnUpdateDescribe(string.Empty);
            _iconBtn.GetAddComponent<UJUIEventListener>().onClick = null;
        }

        private void OnUpdateStep(int step)
        {
            if (_stepSprite == null)
            {
                return;
            }
            // Steps 1, 2 and 3 map to the three badge sprites; any other value, such as 0 or 4,
            // leaves the badge with an empty sprite name.
            if (step == 1)
            {
                _stepSprite.spriteName = StepOneSpriteName;
            }
            else if (step == 2)
            {
                _stepSprite.spriteName = StepTwoSpriteName;
            }
            else if (step == 3)
            {
                _stepSprite.spriteName = StepThreeSpriteName;
            }
            else
            {
                _stepSprite.spriteName = string.Empty;
            }
        }

        private void OnUpdateTitle(string title)
        {
            if (_titleLabel == null)
            {
                return;
            }
            _titleLabel.text = title;
        }

        private void OnUpdateDescribe(string describe)
        {
            if (_describeLabel == null)
            {
                return;
            }
            _describeLabel.text = describe;
        }

        private void OnUpdateReward(ItemDetail data)
        {
            // A null detail hides both extra icons and blanks the icon sprite and amount; unlike
            // the other update methods, this one has no checks for unassigned widgets.
            if (data == null)
            {
                _rewardStampIcon.gameObject.SetActive(false);
                _rewardIconSprite.spriteName = string.Empty;
                _rewardMMIconSprite.gameObject.SetActive(false);
                _rewardNumLabel.text = string.Empty;
                return;
            }
            // Stamp rewards are drawn with the stamp marker plus an atlas icon chosen by CaseNo
            // converted to int; any other item type uses its own Icon sprite name and hides those
            // two.
            if (data.Type == Game.Project.Definition.ItemType.Stamp)
            {
                _rewardStampIcon.gameObject.SetActive(true);
                _rewardIconSprite.spriteName = string.Empty;
                _rewardMMIconSprite.gameObject.SetActive(true);
                GameFunc.SetMMIconAtlas(_rewardMMIconSprite, System.Convert.ToInt32(data.CaseNo), 0);
            }
            else
            {
                _rewardStampIcon.gameObject.SetActive(false);
                _rewardIconSprite.spriteName = data.Icon;
                _rewardMMIconSprite.gameObject.SetActive(false);
            }
            // The amount is shown for both branches, using the Amount of the detail that
            // CreateItemDetail built from rewardnum.
            _rewardNumLabel.text = data.Amount.ToString();
        }
    }
}
