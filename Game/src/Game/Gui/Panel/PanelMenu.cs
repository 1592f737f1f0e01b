/*
 * Builds and runs the slide-in menu panel: at each Show it filters the serialized button list by
 * server switches and Facebook binding state, shows the remaining buttons and sizes the background
 * to fit. A click is matched back to its Menu entry and dispatched on the entry's sprite name to a
 * handler that opens a web view, a message box, a download or a sub-scene. Opening and closing run
 * through PlayTweener, which locks all input until the tween finishes. OnPanelEnable and
 * OnPanelDisable add and remove the player-data event listeners and fire the one-shot
 * FinishedCallback. _collider1 and _collider2 are shared by the popup handlers: each handler turns
 * them on, and every close path turns them off again.
 */
#region

using System;
using System.Collections.Generic;
using Game.Common;
using Game.Conf;
using Game.Core.Common;
using Game.Core.Conf;
using Game.Core.Gui.Panel;
using Game.Core.Scene;
using Game.Core.Util;
using Game.Form.Table;
using Game.Gui.Component;
using Game.Project;
using Game.Project.Data;
using Game.Project.Definition;
using Game.Project.Manager;
using Game.Project.Player;
using Game.RpcImplement;
using Game.Scene;
using com.telveza.mars;
using TitanUtil;
using UnityEngine;

#endregion

namespace Game.Gui.Panel
{
    /// <summary>
    /// Inspector-filled group of the objects that make up one menu button: its root object, the
    /// clickable button, the icon sprite and the remind badge.
    /// </summary>
    [Serializable]
    public class Menu
    {
        [SerializeField] private GameObject gameObject;
        [SerializeField] private UIButton btn;
        [SerializeField] private UISprite btnSprite;
        [SerializeField] private UISprite btnRemind;

        
        public GameObject GameObject
        {
            get { return gameObject; }
            set { gameObject = value; }
        }

        public UIButton Btn
        {
            get { return btn; }
            set { btn = value; }
        }

        public UISprite BtnSprite
        {
            get { return btnSprite; }
            set { btnSprite = value; }
        }

        public UISprite BtnRemind
        {
            get { return btnRemind; }
            set { btnRemind = value; }
        }


    }

    /// <summary>
    /// Menu panel whose buttons come from the serialized _menu list; Show and Hide are the entry
    /// points, and the region handlers react to clicks.
    /// </summary>
    public class PanelMenu : PanelBase
    {

        private const string BTN_SPRITE_NAME_HOME = "menu_01";
        private const string BTN_SPRITE_NAME_POST = "menu_02";
        private const string BTN_SPRITE_NAME_SYSTEM = "menu_03";
        private const string BTN_SPRITE_NAME_DOWNLOAD = "menu_04";
        private const string BTN_SPRITE_NAME_VIRTUAL = "menu_05";
        private const string BTN_SPRITE_NAME_FB_BINDING = "menu_06";
        private const string BTN_SPRITE_NAME_DAILY_REWARD = "menu_07";
        private const string BTN_SPRITE_NAME_DAILY_MISSION = "menu_08";
        /// <summary>
        /// Entries dropped by InitBtn are removed from this list itself, so they stay gone for
        /// every later Show of this panel instance.
        /// </summary>
        [SerializeField] private List<Menu> _menu;
        [SerializeField] private UISprite _background;
        [SerializeField] private GameObject _bk;
        [SerializeField] private GameObject _collider1;
        [SerializeField] private GameObject _collider2;
        [SerializeField] private UIPlayTween _uiPlayTween;
        /// <summary>
        /// Grid that lays out the button objects; ShowBtn re-enables it after changing which
        /// buttons are active.
        /// </summary>
        [SerializeField] private UIGrid _grid; //背景框的刷新器
        [SerializeField] private UiLobbyBankruptcyProtect _uiLobbyBankruptcyProtect;
        /// <summary>
        /// Toggle that pairs enables with disables: the first enable and the first disable after
        /// Awake both return early, and from then on each enable registers listeners and each
        /// disable removes them.
        /// </summary>
        private bool _enteringTweenReady;
        /// <summary>
        /// Base background width; ShowBtn widens it by 160 when the buttons do not fit.
        /// </summary>
        private int _oriBackground;

        #region Implement PanelBase 初始

        /// <summary>
        /// Starting false makes the very first OnPanelEnable skip listener registration.
        /// </summary>
        protected override void OnPanelAwake()
        {
            _enteringTweenReady = false;
        }

        protected override void OnPanelStart()
        {
        }

        /// <summary>
        /// Trace: after Awake the flag is false, so the first enable sets it true and returns; the
        /// first disable then sees true and also returns; the next enable flips it to false and
        /// registers; the next disable flips it back to true and unregisters.
        /// </summary>
        protected override void OnPanelEnable()
        {

            // 只有再次進入時才需要觸發
            if (!_enteringTweenReady)
            {
                _enteringTweenReady = true;
                return;
            }
            _enteringTweenReady = false;

            // HasListener is checked before AddListener so a repeated enable never registers the
            // same handler twice.
            if (!SingletonBase<PlayerData>.Instance.Role.Event.HasListener(RoleEventType.DOWNLOAD_REWARD,
                DownloadReward))
            {
                SingletonBase<PlayerData>.Instance.Role.Event.AddListener(RoleEventType.DOWNLOAD_REWARD,
                    DownloadReward);
            }
            if (!SingletonBase<PlayerData>.Instance.BankruptcyProtect.Event.HasListener(
                BankruptcyProtectEventType.ReplyBankruptcyProtect,
                OnReplyBankruptProtect))
            {
                SingletonBase<PlayerData>.Instance.BankruptcyProtect.Event.AddListener(BankruptcyProtectEventType.ReplyBankruptcyProtect,
                    OnReplyBankruptProtect);
            }

            // The countdown is restarted on every real re-entry, and again whenever a
            // bankruptcy-protect reply arrives.
            _uiLobbyBankruptcyProtect.InitCountdown();
        }

        protected override void OnPanelDisable()
        {
            // 離開此 Panel 時, 下個進入才需觸發
            if (_enteringTweenReady)
            {
                return;
            }

            _enteringTweenReady = true;

            if (SingletonBase<PlayerData>.Instance.Role.Event.HasListener(RoleEventType.DOWNLOAD_REWARD,
                DownloadReward))
            {
                SingletonBase<PlayerData>.Instance.Role.Event.RemoveListener(RoleEventType.DOWNLOAD_REWARD,
                    DownloadReward);
            }
            if (SingletonBase<PlayerData>.Instance.BankruptcyProtect.Event.HasListener(
                BankruptcyProtectEventType.ReplyBankruptcyProtect,
                OnReplyBankruptProtect))
            {
                SingletonBase<PlayerData>.Instance.BankruptcyProtect.Event.RemoveListener(
                    BankruptcyProtectEventType.ReplyBankruptcyProtect, OnReplyBankruptProtect);
            }

            // FinishedCallback runs at most once per assignment: it is cleared right after the
            // call, so callers must set it again before each use.
            if (FinishedCallback != null)
            {
                FinishedCallback();
                FinishedCallback = null;
            }
        }

        protected override void OnPanelUpdate()
        {

        }

        protected override void OnPanelDestroy()
        {

        }

        #endregion

        #region Default Function

        /// <summary>
        /// Locks all input under a key unique to the direction, for example "MenuTween(in)", and
        /// adds one-shot finish handlers to the tween. The unlock is added before finishCb, so
        /// input is unlocked before the caller's callback runs. Tween group 0 plays the opening
        /// tweens and group 1 the closing ones.
        /// </summary>
        private void PlayTweener(bool isForward, EventDelegate.Callback finishCb = null)
        {
            var lockKeyString = "MenuTween" + (isForward ? "(in)" : "(out)");
            SingletonBase<LockManager>.Instance.LockAll(lockKeyString);
            var tweenFinishCb =
                new EventDelegate.Callback(
                    () => { SingletonBase<LockManager>.Instance.UnlockAll(lockKeyString); });
            EventDelegate.Add(_uiPlayTween.onFinished, tweenFinishCb, true);
            if (finishCb != null)
            {
                EventDelegate.Add(_uiPlayTween.onFinished, new EventDelegate(finishCb), true);
            }

            _uiPlayTween.tweenGroup = isForward ? 0 : 1;
            _uiPlayTween.Play(true);
        }

        /// <summary>
        /// Does nothing if already open. InitBtn must run before ShowBtn because ShowBtn works on
        /// the list that InitBtn has filtered. The colliders are reset in case a popup left them
        /// on.
        /// </summary>
        public void Show()
        {
            if (IsActive)
            {
                return;
            }
            InitBtn();
            SingletonBase<SceneGlobal>.Instance.PlaySound("sys_ui");
            ShowBtn();



            _collider1.gameObject.SetActive(false);
            _collider2.gameObject.SetActive(false);

            SetActive(true);
            PlayTweener(true);
            // The "Menu" system-UI lock is held while the menu is open and released at the start
            // of Hide.
            SingletonBase<LockManager>.Instance.LockSystemUI("Menu");
        }

        public void Hide(EventDelegate.Callback finishCb = null)
        {
            // Released before the IsActive check so the lock is freed even if the panel is already
            // hidden.
            SingletonBase<LockManager>.Instance.UnlockSystemUI("Menu");
            if (!IsActive)
            {
                return;
            }

            // The panel is deactivated only after the closing tween ends, and finishCb runs after
            // that.
            PlayTweener(false, () =>
            {
                SetActive(false);
                if (finishCb != null)
                {
                    finishCb();
                }
            });
        }
        #endregion


        #region btn控制和點擊

        /// <summary>
        /// Compares the clicked object with each entry's GameObject and dispatches every match by
        /// that entry's sprite name.
        /// </summary>
        void OnClickBtn(GameObject go)
        {
            for (var i = 0; i < _menu.Count; i++)
            {
                var m = _menu[i];
                if (go == m.GameObject)
                {
                    Onclick(m.BtnSprite.spriteName);
                }

            }

        }
        /// <summary>
        /// Bound to the backdrop _bk in InitBtn, so a click outside the buttons closes the menu.
        /// </summary>
        private void CloseMenu(GameObject go)
        {
            TracePointer.Instance.AddLog(TracePointDesignTable.PANEL_MENU_CLOSE);
            Hide();
        }

        /// <summary>
        /// 初始化按鈕顯示
        /// </summary>
        private void InitBtn()
        {
            // 做GameEnable OFF、button Enable OFF 清除資料
            var enableString = new List<Menu>();
            // A system or game Facebook binding both count as bound, which later drops the binding
            // button.
            var isFacebook = false;
            if (FacebookFunction.IsBindSysFacebook() || FacebookFunction.IsBindFacebook())
            {
                isFacebook = true;
            }

            for (var i = 0; i < _menu.Count; i++)
            {
                var btnSpriteName = _menu[i];

                // Each server switch removes its button only when the key is present and set off;
                // a key absent from GameRuntime keeps the button. The binding button is also
                // dropped when the account is already bound.
                if (btnSpriteName.GameObject.name.Equals("btn_virtual_item") &&
                    GameRuntime.ContainServerEnable(ServerEnableKey.MENU_GET_TREASURE) &&
                    !GameRuntime.GetServerEnable(ServerEnableKey.MENU_GET_TREASURE))
                {
                    enableString.Add(btnSpriteName);
                }
                else if (btnSpriteName.GameObject.name.Equals("btn_FB_binding") &&
                         GameRuntime.ContainServerEnable(ServerEnableKey.FACEBOOK) &&
                         !GameRuntime.GetServerEnable(ServerEnableKey.FACEBOOK))
                {
                    enableString.Add(btnSpriteName);
                }
                else if (btnSpriteName.GameObject.name.Equals("btn_post") &&
                         GameRuntime.ContainServerEnable(ServerEnableKey.OPEN_WEB) &&
                         !GameRuntime.GetServerEnable(ServerEnableKey.OPEN_WEB))
                {
                    enableString.Add(btnSpriteName);
                }
                else if (btnSpriteName.GameObject.name.Equals("btn_FB_binding") && isFacebook)
                {
                    enableString.Add(btnSpriteName);
                }
            }

            // 關閉是無權限的按鈕
            for (var i = 0; i < _menu.Count; i++)
            {
                // Every entry, including those about to be dropped, gets its sprite object name
                // cleared and its button object hidden. AddMissingComponent reuses an existing
                // listener, so repeated Shows do not stack components.
                var btnSpriteName = _menu[i];
                btnSpriteName.BtnSprite.name = null;
                btnSpriteName.Btn.gameObject.AddMissingComponent<UJUIEventListener>().onClick = OnClickBtn;
                btnSpriteName.GameObject.SetActive(false);
            }

            var lenght = enableString.Count;
            for (var i = 0; i < lenght; i++)
            {
                var btn = enableString[i];
                // Detaching the transform takes the dropped button out from under its parent, so
                // the grid no longer holds it.
                _menu.Remove(btn);
                btn.GameObject.transform.SetParent(null);
            }
            //關閉panel
            _bk.gameObject.AddMissingComponent<UJUIEventListener>().onClick = CloseMenu;

            _oriBackground = 210;
        }

        /// <summary>
        /// 顯示不同按鈕
        /// </summary>
        private void ShowBtn()
        {
            // IconName returns one sprite name per entry in list order, so j advances in step with
            // i and each remaining entry gets its own icon name as its object name.
            var spriteNames = IconName();
            _oriBackground = 210;
            _background.width = _oriBackground;
            var j = 0;
            var count = 0;
            for (var i = 0; i < _menu.Count; i++)
            {
                var btn = _menu[i];
                if (j >= spriteNames.Count)
                {
                    btn.GameObject.SetActive(false);
                    continue;
                }
                btn.GameObject.SetActive(true);
                count++;
                btn.BtnSprite.name = spriteNames[j];
                j++;
            }

            // Worked widths: 5 buttons give 210 + 160 = 370; 4 buttons with the bankruptcy widget
            // active also give 370; 4 buttons without it stay at 210.
            if (count > 4 || _uiLobbyBankruptcyProtect.gameObject.activeSelf && count == 4)
            {
                _background.width = _oriBackground + 160;
            }
            _grid.enabled = true;
            SetBtnRemind();
        }

        /// <summary>
        /// Badges are chosen by the sprite object's name that ShowBtn set. The download badge
        /// follows the role's download remind state, the daily-mission badge is shown when a
        /// mission is finished, and every other badge is hidden. DownloadReward also calls this to
        /// refresh the badges after a reward.
        /// </summary>
        private void SetBtnRemind()
        {
            for (var i = 0; i < _menu.Count; i++)
            {
                var btn = _menu[i];
                if (btn.BtnSprite.name == BTN_SPRITE_NAME_DOWNLOAD)
                {
                    btn.BtnRemind.gameObject.SetActive(SingletonBase<PlayerData>.Instance.Role.IsDownloadAllRemindShow());
                }
                else if (btn.BtnSprite.name == BTN_SPRITE_NAME_DAILY_MISSION)
                {
                    btn.BtnRemind.gameObject.SetActive(SingletonBase<PlayerData>.Instance.DailyMission.IsOneFinish());
                }
                else
                {
                    btn.BtnRemind.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Unknown names are only logged as warnings, so a button whose icon matches no constant
        /// does nothing beyond the click sound.
        /// </summary>
        private void Onclick(string spriteName)
        {
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");
            switch (spriteName)
            {
                case BTN_SPRITE_NAME_HOME: // Home
                    SwitchToHome();
                    break;
                case BTN_SPRITE_NAME_POST: // BulletinBoard
                    SwitchToBulletinBoard();
                    break;
                case BTN_SPRITE_NAME_SYSTEM: // Config
                    SwitchToConfig();
                    break;
                case BTN_SPRITE_NAME_DOWNLOAD: // Download
                    SwitchToDownload();
                    break;
                case BTN_SPRITE_NAME_VIRTUAL:
                    SwitchToGetTreasure();
                    break;
                case BTN_SPRITE_NAME_FB_BINDING:
                    SwitchToBindFB();
                    break;
                case BTN_SPRITE_NAME_DAILY_REWARD: //DailyReward
                    SwitchToDailyReward();
                    break;
                case BTN_SPRITE_NAME_DAILY_MISSION: //Mission
                    SwitchToMission();
                    break;
                default:
                    Log.Warn("cannot find btn name:{0}", spriteName);
                    break;
            }
        }

        /// <summary>
        /// 跳轉到首頁
        /// </summary>
        private void SwitchToHome()
        {
            TracePointer.Instance.AddLog(TracePointDesignTable.PANEL_MENU_HOME);
            // OnHomeBtnClickDo is called once after the closing tween and then cleared, so the
            // owner has to set it again for the next click.
            Hide(() =>
            {
                if (OnHomeBtnClickDo != null)
                {
                    OnHomeBtnClickDo();
                    OnHomeBtnClickDo = null;
                }
            });
        }

        private void SwitchToBulletinBoard()
        {
            TracePointer.Instance.AddLog(TracePointDesignTable.PANEL_MENU_BUILETINBOARD);
            _collider1.gameObject.SetActive(true);
            _collider2.gameObject.SetActive(true);
            // The web view's close callback clears the colliders and closes the menu.
            SingletonBase<SceneGlobal>.Instance.PopupWndMgr.WebView.Show("http://news.example/loader/news.php",
                () =>
                {
                    _collider1.gameObject.SetActive(false);
                    _collider2.gameObject.SetActive(false);
                    Hide();
                });
            SingletonBase<SceneGlobal>.Instance.PlaySound("sys_ui");
        }


        private void SwitchToConfig()
        {
            TracePointer.Instance.AddLog(TracePointDesignTable.PANEL_MENU_CONFIG);
            // After the menu closes, nothing happens if the current scene has no "config"
            // sub-scene or is already showing it.
            Hide(() =>
            {
                if (SceneManager.Instance.CurScene.GetSubScene("config") == null)
                {
                    return;
                }

                if (SceneManager.Instance.CurScene.CurSubScene != null &&
                    SceneManager.Instance.CurScene.CurSubScene.SceneName == "config")
                {
                    return;
                }

                // 關閉子場景中斷但不可恢復
                SceneManager.Instance.CurScene.CheckQueueAndSwitchSubScene("config", false);//下一個場景
                SingletonBase<SceneGlobal>.Instance.PlaySound("sys_ui");
            });
        }

        private void SwitchToDownload()
        {
            _collider1.gameObject.SetActive(true);
            _collider2.gameObject.SetActive(true);
            // When everything is already downloaded only a confirm box is shown. Otherwise Confirm
            // starts the full download through LoadAllMMAB and Cancel closes the menu.
            if (SingletonBase<ABDownloadManager>.Instance.IsAllMMAtlasDownload())
            {
                var btnDatas = new List<PopupBtnData>();
                btnDatas.Add(new PopupBtnData(DefString.Confirm, () =>
                {
                    _collider1.gameObject.SetActive(false);
                    _collider2.gameObject.SetActive(false);
                    Hide();
                }));

                SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(DefastLangDefine.Download_All_Every_Download,DefString.GetString(DefastLangDefine.Download_All_Every_Download),btnDatas);
            }
            else
            {
                var btnDatas = new List<PopupBtnData>();
                btnDatas.Add(new PopupBtnData(DefString.Confirm, LoadAllMMAB));
                btnDatas.Add(new PopupBtnData(DefString.Cancel, () =>
                {
                    _collider1.gameObject.SetActive(false);
                    _collider2.gameObject.SetActive(false);
                    Hide();
                }));
                var size = SingletonBase<ABDownloadManager>.Instance.DownloadAllMMSize();
                // GetDownloadReward equal to 1 picks the box without a reward. Any other value
                // shows the coin box with the configured reward amount. Both texts take the
                // download size as their format argument.
                if (SingletonBase<PlayerData>.Instance.Role.GetDownloadReward == 1)
                {
                    var content = string.Format(DefString.GetString(DefastLangDefine.Download_All_Not_Reward), size);
                    SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(
                        DefastLangDefine.Download_All_Not_Reward, content, btnDatas);
                }
                else
                {
                    var gold = SingletonBase<DefineValue>.Instance.GetDownloadRewardAmount();

                    var content = string.Format(DefString.GetString(DefastLangDefine.Download_All_Have_Reward), size);
                    SingletonBase<SceneGlobal>.Instance.PopupWndMgr.CoinMessageBox.ShowWithoutUpGold(content, btnDatas,
                        gold);
                }
            }
            SingletonBase<SceneGlobal>.Instance.PlaySound("sys_ui");
        }

        private void SwitchToGetTreasure()
        {
            TracePointer.Instance.AddLog(TracePointDesignTable.PANEL_MENU_GET_TREASURE);
            var patch = SingletonBase<ConfigManager>.Instance.GetConfig<ConfigPatch>();
            var url = "http://203.0.113.2/event/zenrotor_20151218_treasure/index.aspx?type=zenrotor";
            // The web address is picked from PatchRoot: roots containing "titan-dev6" keep the
            // first address, others use the second, and those others that also contain "/test" use
            // the third.
            if (!patch.PatchRoot.Contains("titan-dev6"))
            {
                url =
                    "http://event.example/Event_treasure/iframe_sharepage.aspx?game_id=112";
                if(patch.PatchRoot.Contains("/test"))
                {
                    Log.Warn("置換到外測區!!");
                    url =
                        "http://webtest.example/event/Event_treasure/OpenCard.aspx?game_id=112&page=OpenCard";
                }

            }


            _collider1.gameObject.SetActive(true);
            _collider2.gameObject.SetActive(true);
            SingletonBase<SceneGlobal>.Instance.PopupWndMgr.WebView.Show(url,
                () =>
                {
                    _collider1.gameObject.SetActive(false);
                    _collider2.gameObject.SetActive(false);
                    Hide();
                });
            SingletonBase<SceneGlobal>.Instance.PlaySound("sys_ui");
        }

        /// <summary>
        /// Static because it only calls the login manager and plays a sound; the menu stays open.
        /// </summary>
        private static void SwitchToBindFB()
        {
            TracePointer.Instance.AddLog(TracePointDesignTable.PANEL_MENU_BIND_FB);
            SingletonBase<LoginManager>.Instance.BindFacebook_Mars(false);
            SingletonBase<SceneGlobal>.Instance.PlaySound("sys_ui");
        }

        private void SwitchToDailyReward()
        {
            TracePointer.Instance.AddLog(TracePointDesignTable.PANEL_MENU_DAILYREWARD);
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");
            //停在大廳
            if (SceneManager.Instance.CurScene.GetSubScene("dailyReward") == null)
            {
                // Without a "dailyReward" sub-scene in the current scene this falls back to the
                // home path, which also closes the menu.
                SwitchToHome();
            }
            else
            {
                Hide(() =>
                {
                    //關閉子場景中斷但不可恢復
                    SceneManager.Instance.CurScene.CheckQueueAndSwitchSubScene(
                        "dailyReward",false);
                });
            }
        }

        /// <summary>
        /// Same fallback as the daily reward: home if the current scene has no "mission" sub-scene,
        /// otherwise close the menu and then switch.
        /// </summary>
        private void SwitchToMission()
        {
            TracePointer.Instance.AddLog(TracePointDesignTable.PANEL_TITLEBAR_MISSION_BTN);
            SingletonBase<SceneGlobal>.Instance.PlaySound("game_click");
            //有開場景切場景
            if (SceneManager.Instance.CurScene.GetSubScene("mission") == null)
            {
                SwitchToHome();
            }
            else
            {
                Hide(() =>
                {
                    //關閉子場景中斷但不可恢復
                    SceneManager.Instance.CurScene.CheckQueueAndSwitchSubScene("mission",false);
                });
            }
        }

        #endregion

        #region Custom Function

        /// <summary>
        /// Collects the icon sprite name of each entry now in _menu, in list order; ShowBtn depends
        /// on that order.
        /// </summary>
        private List<string> IconName()
        {
            var list = new List<string>();
            for (var i = 0; i < _menu.Count; i++)
            {
                var name = _menu[i].BtnSprite.spriteName;
                list.Add(name);
            }
            return list;

        }
        /// <summary>
        /// The loading bar stays up until MMAllDownloadCB hides it.
        /// </summary>
        private void LoadAllMMAB()
        {
            SingletonBase<SceneGlobal>.Instance.PanelLoadingBar.ShowLoading();
            SingletonBase<ABDownloadManager>.Instance.DownloadMMAllAB(MMAllDownloadCB);
        }

        /// <summary>
        /// Runs only after the loading bar has hidden. If no reward has been taken yet, the reward
        /// request goes to the server, and the reply reaches DownloadReward through the
        /// DOWNLOAD_REWARD role event registered in OnPanelEnable. Otherwise a plain success box
        /// closes the menu.
        /// </summary>
        private void MMAllDownloadCB()
        {
            Action callback = () =>
            {
                if (SingletonBase<PlayerData>.Instance.Role.GetDownloadReward != 1)
                {
                    // DOWNLOAD_REWARD
                    RpcSender.DownloadReward();
                }
                else
                {
                    var btnDatas = new List<PopupBtnData>();
                    btnDatas.Add(new PopupBtnData(DefString.Confirm, () =>
                    {
                        _collider1.gameObject.SetActive(false);
                        _collider2.gameObject.SetActive(false);
                        Hide();
                    }));
                    SingletonBase<SceneGlobal>.Instance.PopupWndMgr.MsgBox.ShowWithLogId(DefastLangDefine.Download_Succeed, DefString.GetString(DefastLangDefine.Download_Succeed), btnDatas);
                }
            };
            SingletonBase<SceneGlobal>.Instance.PanelLoadingBar.HideLoading(callback);
        }

        /// <summary>
        /// Handles the DOWNLOAD_REWARD role event. It refreshes the badges first so the download
        /// badge reflects the new state. The event value is cast to ItemDetail, so any other value
        /// type would throw.
        /// </summary>
        private void DownloadReward(RoleEvent e)
        {
            SetBtnRemind();
            var reward = (ItemDetail)e.Value;
            SingletonBase<SceneGlobal>.Instance.PopupWndMgr.GetOneItem.Show(reward,
                DefString.GetString(DefastLangDefine.Download_Succeed), () =>
                {
                    _collider1.gameObject.SetActive(false);
                    _collider2.gameObject.SetActive(false);
                    Hide();
                });
        }

        /// <summary>
        /// 回應倖存保護
        /// </summary>
        private void OnReplyBankruptProtect(object notuse)
        {
            // Restarts the countdown so it uses the state from the reply.
            _uiLobbyBankruptcyProtect.InitCountdown();
        }

        #endregion

        #region OnFinished

        /// <summary>
        /// One-shot callback fired from OnPanelDisable and cleared after it runs.
        /// </summary>
        public Action FinishedCallback { get; set; }

        /// <summary>
        /// One-shot callback fired after the home button closes the menu and cleared after it runs.
        /// </summary>
        public Action OnHomeBtnClickDo { get; set; }


        #endregion
    }
}
