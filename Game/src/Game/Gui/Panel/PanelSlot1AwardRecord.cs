/*
 * Shows Slot1 award records in one of three tabs inside a scroll view, with tweened show and hide.
 * Each enable binds the buttons, opens tab 3 in the "slot1play" scene and tab 1 elsewhere, and
 * listens to Slot1Data event 2 so the current tab is rebuilt when records change. Selecting a tab
 * stores it in nowShowType and refills the scroll view from GetAwardRecordList for that type. It
 * then recolors the buttons and sets the header. Show and Hide pair tweens with UI locks keyed
 * "slot1AwardRecord", and disable and destroy release those locks.
 */
using Game.Core.Common;
using Game.Core.Extension;
using Game.Core.Gui.Panel;
using Game.Core.Scene;
using Game.Gui.Component;
using Game.Project;
using Game.Project.Manager;
using System;
using TitanUtil;
using UnityEngine;

namespace Game.Gui.Panel
{
    public class PanelSlot1AwardRecord : PanelBase
    {
        /// <summary>
        /// Column header for tabs 1 and 2. TITLE_SELF, used for tab 3, differs only in the fourth
        /// column.
        /// </summary>
        const string TITLE_JP = "機台號碼      金額                 押注             玩家暱稱           時間";
        const string TITLE_SELF = "機台號碼      金額                 押注             獎項名稱           時間";

        [SerializeField]
        private UIButton _award1Btn;

        [SerializeField]
        private UIButton _award2Btn;

        [SerializeField]
        private UIButton _award3Btn;

        [SerializeField]
        private UIButton _closeBtn;

        [SerializeField]
        private UILabel _awardTitleLabel;

        [SerializeField]
        private UjScrollView _scrollview;

        [SerializeField]
        private UIPlayTween _playtween;

        /// <summary>
        /// Current tab, 1 to 3. InitScrollView sets it; AwardBtnStateChange and data updates read
        /// it.
        /// </summary>
        private int nowShowType;

        public PanelSlot1AwardRecord()
        {
        }

        protected override void OnPanelAwake()
        {
        }

        protected override void OnPanelStart()
        {
        }

        protected override void OnPanelEnable()
        {
            Init();
            // The listener is added only when absent, because this runs on each enable. The check
            // and the removal on disable both build fresh delegates, which .NET treats as equal
            // when they wrap the same method on the same object.
            if (!SingletonBase<PlayerData>.Instance.GetPlatformGameData<Project.Player.Slot1Data>().Event.HasListener(2, new Action<Project.Player.Slot1Event>(OnRecordDataUpdate)))
            {
                SingletonBase<PlayerData>.Instance.GetPlatformGameData<Project.Player.Slot1Data>().Event.AddListener(2, new Action<Project.Player.Slot1Event>(OnRecordDataUpdate));
            }
        }

        protected override void OnPanelDisable()
        {
            SingletonBase<LockManager>.Instance.UnlockUI("slot1AwardRecord", false);
            SingletonBase<PlayerData>.Instance.GetPlatformGameData<Project.Player.Slot1Data>().Event.RemoveListener(2, new Action<Project.Player.Slot1Event>(OnRecordDataUpdate));
        }

        protected override void OnPanelUpdate()
        {
        }

        protected override void OnPanelDestroy()
        {
            // Releases the UI lock and both tween locks in case the panel is destroyed mid-tween,
            // before onFinished could unlock them.
            SingletonBase<LockManager>.Instance.UnlockUI("slot1AwardRecord", false);
            SingletonBase<LockManager>.Instance.UnlockAll("slot1AwardRecord(in)");
            SingletonBase<LockManager>.Instance.UnlockAll("slot1AwardRecord(out)");
        }

        public void Show()
        {
            PlayTween(true);
            SingletonBase<LockManager>.Instance.LockUI("slot1AwardRecord", false);
        }

        public void Hide()
        {
            // The UI lock is released right away, while the hiding tween holds its own lock until
            // it finishes.
            PlayTween(false);
            SingletonBase<LockManager>.Instance.UnlockUI("slot1AwardRecord", false);
        }

        private void Init()
        {
            InitButton();
            // Inside the slot1play scene tab 3 opens first; everywhere else tab 1 does.
            if(SingletonBase<SceneManager>.Instance.CurScene.SceneName == "slot1play")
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
            // Assignment replaces any earlier handler, so running this on each enable does not
            // stack duplicate click handlers.
            _award1Btn.gameObject.GetAddComponent<UJUIEventListener>().onClick = OnAward1BtnClick;
            _award2Btn.gameObject.GetAddComponent<UJUIEventListener>().onClick = OnAward2BtnClick;
            _award3Btn.gameObject.GetAddComponent<UJUIEventListener>().onClick = OnAward3BtnClick;
            _closeBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = OnBtnCloseClick;
        }

        private void InitScrollView(int recordType)
        {
            // Stored before the null check, so the button state still follows the chosen tab even
            // without a scroll view.
            nowShowType = recordType;
            if (_scrollview == null)
            {
                Log.Warn("_scrollview is null.");
                return;
            }
            _scrollview.Reposition(null);
            // Only the record count is read here. Each row gets its data through OnUpdateItem with
            // its index and the tab type, and an empty list gives zero rows.
            int dataCount = SingletonBase<PlayerData>.Instance.GetPlatformGameData<Project.Player.Slot1Data>().GetAwardRecordList(recordType).Count;
            _scrollview.SetContent<GridItemSlot1AwardRecord>(dataCount, (obj, idx) =>
            {
                obj.OnUpdateItem(idx, recordType);
            }, true);
        }

        private void PlayTween(bool forward)
        {
            if (_playtween == null)
            {
                Log.Warn("_playtween is null.");
                return;
            }
            // Locks all input under "slot1AwardRecord(in)" or "slot1AwardRecord(out)" until the
            // one-shot finish callback unlocks it. Going forward activates the panel before
            // playing; going back deactivates it only in the finish callback, after the tween has
            // run.
            string lockKeyString = "slot1AwardRecord" + (forward ? "(in)" : "(out)");
            SingletonBase<LockManager>.Instance.LockAll(lockKeyString);
            _playtween.tweenGroup = forward ? 0 : 1;
            EventDelegate.Add(_playtween.onFinished, () =>
            {
                if (!forward)
                {
                    SetActive(false);
                }
                SingletonBase<LockManager>.Instance.UnlockAll(lockKeyString);
            }, true);
            if (forward)
            {
                SetActive(true);
            }
            _playtween.Play(true);
        }

        private void AwardBtnStateChange()
        {
            UISprite[] sprite1 = _award1Btn.GetComponentsInChildren<UISprite>();
            UISprite[] sprite2 = _award2Btn.GetComponentsInChildren<UISprite>();
            UISprite[] sprite3 = _award3Btn.GetComponentsInChildren<UISprite>();
            // The selected tab's sprites turn white and the others gray; e.g. type 2 lights button
            // 2 and grays buttons 1 and 3. Any value outside 1 to 3 changes nothing.
            switch (nowShowType)
            {
                case 1:
                    for (int i = 0; i < sprite1.Length; i++)
                    {
                        sprite1[i].color = Color.white;
                    }
                    for (int i = 0; i < sprite2.Length; i++)
                    {
                        sprite2[i].color = Color.gray;
                    }
                    for (int i = 0; i < sprite3.Length; i++)
                    {
                        sprite3[i].color = Color.gray;
                    }
                    _awardTitleLabel.text = TITLE_JP;
                    break;
                case 2:
                    for (int i = 0; i < sprite1.Length; i++)
                    {
                        sprite1[i].color = Color.gray;
                    }
                    for (int i = 0; i < sprite2.Length; i++)
                    {
                        sprite2[i].color = Color.white;
                    }
                    for (int i = 0; i < sprite3.Length; i++)
                    {
                        sprite3[i].color = Color.gray;
                    }
                    _awardTitleLabel.text = TITLE_JP;
                    break;
                case 3:
                    for (int i = 0; i < sprite1.Length; i++)
                    {
                        sprite1[i].color = Color.gray;
                    }
                    for (int i = 0; i < sprite2.Length; i++)
                    {
                        sprite2[i].color = Color.gray;
                    }
                    for (int i = 0; i < sprite3.Length; i++)
                    {
                        sprite3[i].color = Color.white;
                    }
                    _awardTitleLabel.text = TITLE_SELF;
                    break;
            }
        }

        private void OnAward1BtnClick(GameObject go)
        {
            InitScrollView(1);
            AwardBtnStateChange();
        }

        private void OnAward2BtnClick(GameObject go)
        {
            InitScrollView(2);
            AwardBtnStateChange();
        }

        private void OnAward3BtnClick(GameObject go)
        {
            InitScrollView(3);
            AwardBtnStateChange();
        }

        private void OnBtnCloseClick(GameObject go)
        {
            // Closes the whole sub scene instead of calling Hide, so no leaving tween plays here.
            SingletonBase<SceneManager>.Instance.CurScene.CloseCurSubScene();
        }

        private void OnRecordDataUpdate(object notuse)
        {
            // The event payload is ignored, and the current tab is rebuilt from fresh data.
            InitScrollView(nowShowType);
        }
    }
}
