/*
 * Shows slot2 award records in three tabs (personal, all and grand), each filling one scroll view
 * from the matching list in Slot2Data. Enabling the panel wires the buttons, picks the starting
 * tab from the current scene, and subscribes to record updates that rebuild whichever tab is
 * showing. Show and Hide play the in or out tween group while holding a LockManager key for that
 * direction, and lock or unlock UI under "slot2AwardRecord". Disabling and destroying release
 * those locks.
 */
using Game.Core.Extension;
using Game.Core.Common;
using Game.Core.Gui.Panel;
using Game.Gui.Component;
using Game.Project;
using Game.Project.Manager;
using Game.Project.Player;
using Game.Project.Utils;
using TitanUtil;
using UnityEngine;

namespace Game.Gui.Panel
{
	public class PanelSlot2AwardRecord : PanelBase 
	{
        [SerializeField]
        private UIButton _award1Btn;

        [SerializeField]
        private UIButton _award2Btn;

        [SerializeField]
        private UIButton _award3Btn;

        [SerializeField]
        private UIButton _closeBtn;

        [SerializeField]
        private UISprite _awardTitleSprite;

        [SerializeField]
        private UjScrollView _scrollview;

        [SerializeField]
        private UIPlayTween _playtween;

        /// <summary>
        /// The enWinRecordType value of the tab on screen. It drives the tab highlight and is
        /// reused when record data changes.
        /// </summary>
        private int nowShowType;

        /// <summary>
        /// Title sprite names: the grand tab shows awardTitleType, and the other two tabs show
        /// awardTitleName.
        /// </summary>
        private string awardTitleName = "t_id";
        private string awardTitleType = "t_type";


        protected override void OnPanelAwake()
        {

        }

        protected override void OnPanelStart()
        {

        }

        protected override void OnPanelEnable()
        {
            Init();

            // Checked before adding so that enabling again does not subscribe the handler twice.
            // The handler is removed on disable.
            if (!SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot2Data>().Event.HasListener((int)Slot2Event.EventType.RecordDataUpdate, OnRecordDataUpdate))
            {
                SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot2Data>().Event.AddListener((int)Slot2Event.EventType.RecordDataUpdate, OnRecordDataUpdate);
            }
        }

        protected override void OnPanelDisable()
        {
            SingletonBase<LockManager>.Instance.UnlockUI("slot2AwardRecord");

            SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot2Data>().Event.RemoveListener((int)Slot2Event.EventType.RecordDataUpdate, OnRecordDataUpdate);
        }

        protected override void OnPanelUpdate()
        {

        }

        protected override void OnPanelDestroy()
        {
            SingletonBase<LockManager>.Instance.UnlockUI("slot2AwardRecord");
            // Both tween keys are released as well, in case the panel is destroyed while an in or
            // out tween still holds its lock.
            SingletonBase<LockManager>.Instance.UnlockAll("slot2AwardRecord(in)");
            SingletonBase<LockManager>.Instance.UnlockAll("slot2AwardRecord(out)");
        }

        public void Show()
        {
            PlayTween(true);

            SingletonBase<LockManager>.Instance.LockUI("slot2AwardRecord");
        }

        public void Hide()
        {
            PlayTween(false);

            SingletonBase<LockManager>.Instance.UnlockUI("slot2AwardRecord");
        }

        private void Init()
        {
            InitButton();
            // The grand tab opens first in the slot2play scene, and the personal tab opens first
            // elsewhere.
            if (SingletonBase<Game.Core.Scene.SceneManager>.Instance.CurScene.SceneName == "slot2play")
            {
                OnAward3BtnClick(_award3Btn.gameObject);
            }
            else
            {
                OnAward1BtnClick(_award1Btn.gameObject);
            }
            
        }

        private void InitButton()
        {
            // onClick is assigned rather than added, so running InitButton on every enable keeps
            // one handler per button.
            _award1Btn.gameObject.GetAddComponent<UJUIEventListener>().onClick = OnAward1BtnClick;
            _award2Btn.gameObject.GetAddComponent<UJUIEventListener>().onClick = OnAward2BtnClick;
            _award3Btn.gameObject.GetAddComponent<UJUIEventListener>().onClick = OnAward3BtnClick;
            _closeBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = OnBtnCloseClick;
        }

        private void InitScrollView(int recordType)
        {
            // Stored before the null check, so the tab highlight still follows the selection even
            // without a scroll view.
            nowShowType = recordType;

            if (_scrollview == null)
            {
                Log.Warn("_scrollview is null.");
                return;
            }
            _scrollview.Reposition(null);
            int cnt = SingletonBase<PlayerData>.Instance.GetPlatformGameData<Slot2Data>().GetAwardRecordList(recordType).Count;
            // The item count comes from the record list for this type, and each created item is
            // updated with its index and the captured record type.
            _scrollview.SetContent<GridItemSlot2AwardRecord>(cnt, (obj, idx) =>
            {
                obj.OnUpdateItem(idx , recordType);

            });
        }

        private void SetAwardBtnState(Color btn1Color, Color btn2Color, Color btn3Color, string awardTitleSpName)
        {
            // Every child sprite of each button is tinted, so the selected tab shows white and the
            // others gray.
            var btn1Sps = _award1Btn.GetComponentsInChildren<UISprite>();
            var btn2Sps = _award2Btn.GetComponentsInChildren<UISprite>();
            var btn3Sps = _award3Btn.GetComponentsInChildren<UISprite>();
            for (var i = 0; i < btn1Sps.Length; i++)
            {
                var sp = btn1Sps[i];
                sp.color = btn1Color;
            }
            for (var i = 0; i < btn2Sps.Length; i++)
            {
                var sp = btn2Sps[i];
                sp.color = btn2Color;
            }
            for (var i = 0; i < btn3Sps.Length; i++)
            {
                var sp = btn3Sps[i];
                sp.color = btn3Color;
            }
            _awardTitleSprite.spriteName = awardTitleSpName;
        }

        private void AwardBtnStateChange()
        {
            // Any other type leaves the tints and title as they were.
            switch(nowShowType)
            {
                case (int)enWinRecordType.ENWINRECORD_PERSONAL:
                    SetAwardBtnState(Color.white, Color.gray, Color.gray, awardTitleName);
                    break;
                case (int)enWinRecordType.ENWINRECORD_ALL:
                    SetAwardBtnState(Color.gray, Color.white, Color.gray, awardTitleName);
                    break;
                case (int)enWinRecordType.ENWINRECORD_GRAND:
                    SetAwardBtnState(Color.gray, Color.gray, Color.white, awardTitleType);
                    break;
            }
        }

        private void PlayTween(bool forward)
        {
            if (_playtween == null)
            {
                Log.Warn("_playtween is null.");
                return;
            }

            // Separate keys for in and out let OnPanelDestroy release either one. The finish
            // handler unlocks the key it was given.
            var lockKeyString = "slot2AwardRecord" + (forward ? "(in)" : "(out)");

            SingletonBase<LockManager>.Instance.LockAll(lockKeyString);
            // Tween group 0 plays the in animation and group 1 the out animation.
            _playtween.tweenGroup = forward ? 0 : 1;
            // Registered as one-shot, so this handler runs only for this tween's finish. The out
            // direction deactivates the panel only after the tween ends.
            EventDelegate.Add(_playtween.onFinished, () =>
            {
                if (forward == false)
                {
                    SetActive(false);
                }
                SingletonBase<LockManager>.Instance.UnlockAll(lockKeyString);
            }, true);
            // Activated before playing so the in tween is visible from its first frame.
            if (forward == true)
            {
                SetActive(true);
            }
            _playtween.Play(true);
        }

        private void OnAward1BtnClick(GameObject go)
        {
            InitScrollView((int)enWinRecordType.ENWINRECORD_PERSONAL);
            AwardBtnStateChange();
        }

        private void OnAward2BtnClick(GameObject go)
        {
            InitScrollView((int)enWinRecordType.ENWINRECORD_ALL);
            AwardBtnStateChange();
        }

        private void OnAward3BtnClick(GameObject go)
        {
            InitScrollView((int)enWinRecordType.ENWINRECORD_GRAND);
            AwardBtnStateChange();

        }


        private void OnBtnCloseClick(GameObject go)
        {
            // Closing does not go through Hide here; it asks the current scene to close its
            // sub-scene.
            SingletonBase<Game.Core.Scene.SceneManager>.Instance.CurScene.CloseCurSubScene();
        }

        private void OnRecordDataUpdate(object notuse)
        {
            // Rebuilds the tab already on screen, keeping the current selection.
            InitScrollView(nowShowType);
        }
	}
}
