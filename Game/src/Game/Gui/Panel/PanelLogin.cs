/*
 * Runs the login screen. On awake it fills in the texts of the password, nickname and screenshot
 * sub-dialogs, wires each button to a click handler and subscribes to the nickname events; on each
 * enable it picks the account view or the no-account view from the stored account. Clicks hand off
 * to LoginManager for one-click, password or Facebook login, locking the login UI first. A
 * NeedCreateNickname event leads to the nickname dialog, sometimes after a screenshot dialog that
 * shows the credentials. The screenshot dialog's right button is rebound for each flow, and
 * closing it restores the default binding.
 */
using Game.Gui.Component;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Game.Core.Common;
using Game.Core.Conf;
using Game.Core.Extension;
using Game.Core.Gui.Component;
using Game.Core.Gui.Panel;
using Game.Core.Scene;
using Game.Core.Util;
using Game.Common;
using Game.Conf;
using Game.Project;
using Game.Project.Manager;
using Game.Project.Player;
using Game.Project.Player.Acc;
using System;
using System.IO;
using System.Text.RegularExpressions;
using com.telveza.mars;
using Game.Project.Utils;
using SolbeNix;


namespace Game.Gui.Panel
{
    public class PanelLogin : PanelBase
    {
        /// <summary>
        /// Account must be all digits, nine or more, with no upper limit: "123456789" passes and
        /// "12345678" fails.
        /// </summary>
        const string _REGEX_ACCOUNT = "^[0-9]{9,}$";
        /// <summary>
        /// Password must be 6 to 16 ASCII letters or digits: "abc12" fails on length, "abc123"
        /// passes, and any symbol fails.
        /// </summary>
        const string _REGEX_PASSWORD = "^[A-Za-z0-9]{6,16}$";

        //============================================================
        [SerializeField] GameObject _panel_1;
        /// <summary>
        /// Together with _panel_1 above, one of the two views is shown: _panel_1 when an account is
        /// stored, this one when none is. OnPanelEnable and SetPanelActive toggle them opposite
        /// each other.
        /// </summary>
        [SerializeField] GameObject _panel_2;
        [SerializeField] GameObject _panel_3;
        /// <summary>
        /// Holds the switch-account choices (password, Facebook, cancel). Showing it goes with
        /// hiding the current view.
        /// </summary>
        [SerializeField] GameObject _changeAccount;
        /// <summary>
        /// Each login button and its no-account twin call the same handler. OnClickLoginBtn tells
        /// them apart by GameObject only to pick the trace log entry.
        /// </summary>
        [SerializeField] UIButton _loginBtn;
        [SerializeField] UIButton _loginBtn_2;
        [SerializeField] UIButton _loginBtnNoAccount;
        [SerializeField] UIButton _loginBtnNoAccount_2;
        [SerializeField] UIButton _passwordLoginBtn;
        [SerializeField] UIButton _passwordLoginBtn_2;
        [SerializeField] UIButton _facebookLoginBtn_2;
        [SerializeField] UiLoginPassword _loginPassword;
        [SerializeField] UiLoginNickname _loginNickname;
        [SerializeField] UILabel _uidInfoLabel;
        [SerializeField] UILabel _editionNo;
        /// <summary>
        /// The screenshot dialog shows the account and password so the player can record them. Its
        /// right button is rebound to different handlers depending on the flow that opened it.
        /// </summary>
        [SerializeField] UiLoginScreenshot _loginScreenshot;
        [SerializeField] UIButton _passwordLoginBtn_3;
        [SerializeField] UIButton _facebookLoginBtn_3;        
        [SerializeField] UIButton _cancalBtn;
        [SerializeField] UILabel _userTerms;

        //============================================================
        private string _account = string.Empty;
        /// <summary>
        /// Together with _account, holds the values last read from the password dialog. Only
        /// OnClickPasswordConfirmBtn writes them.
        /// </summary>
        private string _password = string.Empty;

        #region Inherited Method
        /// <summary>
        /// Runs once per panel instance. It sets the static texts and bindings that later Show/Hide
        /// calls rely on.
        /// </summary>
        protected override void OnPanelAwake()
        {
            //預設先解鎖全部
            SingletonBase<Project.Manager.LockManager>.Instance.ResetAll();

            // These dialog texts are set once here. Of the later handlers, only the screenshot
            // dialog's description and right-button text are changed again.
            _loginPassword.SetAccountInputText(DefString.GetString(DefString.Login_account));
            _loginPassword.SetPasswordInputText(DefString.GetString(DefString.Login_password));
            _loginPassword.SetRightBtnText(DefString.Confirm);
            _loginPassword.SetLeftBtnText(DefString.Cancel);
            _loginPassword.SetWarningText(string.Empty);

            _loginNickname.SetDescriptionText(DefString.GetString(DefString.Login_need_pick_one_name));

            _loginScreenshot.SetAccountInputText(DefString.GetString(DefString.Login_account));
            _loginScreenshot.SetPasswordInputText(DefString.GetString(DefString.Login_password));
            _loginScreenshot.SetRightBtnText(DefString.Confirm);
            _loginScreenshot.SetLeftBtnText(DefString.GetString(DefString.Login_Screenshot_title));
            _loginScreenshot.SetDescription(DefString.GetString(DefString.Login_hint_for_record_acc));
            

            // GetAddComponent attaches a listener only if one is missing. Assigning onClick
            // replaces the previous handler rather than adding to it, which is what lets later
            // code rebind buttons cleanly.
            _loginBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = OnClickLoginBtn;
            _loginBtnNoAccount.gameObject.GetAddComponent<UJUIEventListener>().onClick = OnClickLoginBtn;
            _loginBtn_2.gameObject.GetAddComponent<UJUIEventListener>().onClick = OnClickLoginBtn;
            _loginBtnNoAccount_2.gameObject.GetAddComponent<UJUIEventListener>().onClick = OnClickLoginBtn;
            _passwordLoginBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = OnClickChangeAccountBtn;
            _passwordLoginBtn_2.gameObject.GetAddComponent<UJUIEventListener>().onClick = OnClickChangeAccountBtn;

            _loginPassword.LeftBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = OnClickPasswordCancelBtn;
            _loginPassword.RightBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = OnClickPasswordConfirmBtn;
            _loginNickname.ConfirmBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = OnClickNicknameConfirmBtn;
            _loginNickname.RandBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = OnClickNicknameRandBtn;

            // The left button takes the screenshot and the right one continues to the nickname
            // dialog. This right-button binding is the default that OnNeedCreateNickname and
            // OnClickScreenshotCloseBtn put back.
            _loginScreenshot.LeftBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = OnClickScreenshotBtn;
            _loginScreenshot.RightBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = OnClickScreenshotConfirmBtn;
            _loginScreenshot.CloseBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = OnClickScreenshotCloseBtn;

            _facebookLoginBtn_2.gameObject.GetAddComponent<UJUIEventListener>().onClick = OnClickFacebookLogin;
            _cancalBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = OnClickCancelChangeAccount;
            _passwordLoginBtn_3.gameObject.GetAddComponent<UJUIEventListener>().onClick = OnClickPasswordLoginBtn;
            _facebookLoginBtn_3.gameObject.GetAddComponent<UJUIEventListener>().onClick = OnClickChangeFacebookLogin;

            // These listeners are added on awake and are removed in OnPanelDestroy.
            PlayerData.Instance.Info.Event.AddListener(InfoEventType.NeedCreateNickname, OnNeedCreateNickname);
            PlayerData.Instance.Info.Event.AddListener(InfoEventType.ReplyCreateNickname, OnReplyCreateNickname);

            // Keeps the device screen from dimming. This class never resets the value.
            UnityEngine.Screen.sleepTimeout = SleepTimeout.NeverSleep;


            // Facebook buttons stay visible unless the server settings contain the Facebook key
            // and it is false. A missing key keeps them shown.
            bool enableFB = true;
            //這裡加入伺服器設定截取
            if (GameRuntime.ContainServerEnable(ServerEnableKey.FACEBOOK))
            {
                if (GameRuntime.GetServerEnable(ServerEnableKey.FACEBOOK) == false)
                {
                    enableFB = false;
                }
            }
            
            _facebookLoginBtn_2.gameObject.SetActive(enableFB);
            _facebookLoginBtn_3.gameObject.SetActive(enableFB);
        }

        protected override void OnPanelStart() { }
        protected override void OnPanelUpdate() { }

        /// <summary>
        /// Runs each time the panel is shown. It hides every sub-dialog and the switch-account
        /// view, then rebuilds the main view from the stored account.
        /// </summary>
        protected override void OnPanelEnable()
        {
            _loginPassword.Hide();
            _loginNickname.Hide();
            _loginScreenshot.Hide();
            _changeAccount.SetActive(false);

            // The SDK player id is copied in only when no account is stored yet and the id is
            // neither empty nor the literal text "null".
            if (string.IsNullOrEmpty(PlayerData.Instance.Account.Acc) &&
                !string.Equals(MarsFunction.GetSysPlayerID(), "null") &&
                !string.Equals(MarsFunction.GetSysPlayerID(), string.Empty) )
            {
                TitanUtil.Log.Warn("set value");
                PlayerData.Instance.Account.Acc = MarsFunction.GetSysPlayerID();
            }

            // A non-empty account shows _panel_1 and the normal login buttons; otherwise _panel_2
            // and the no-account buttons are shown.
            var hasAccount = !string.IsNullOrEmpty(PlayerData.Instance.Account.Acc);
            _panel_1.SetActive(hasAccount);
            _panel_2.SetActive(!hasAccount);

            _loginBtnNoAccount.gameObject.SetActive(!hasAccount);
            _loginBtnNoAccount_2.gameObject.SetActive(!hasAccount);
            _loginBtn.gameObject.SetActive(hasAccount);
            _loginBtn_2.gameObject.SetActive(hasAccount);

            _uidInfoLabel.text = string.Format(DefString.GetString(DefString.Login_auid), PlayerData.Instance.Account.Acc);
            _editionNo.text = DefString.GetString(DefString.Login_version);

            _userTerms.text = DefString.GetString(DefString.Login_yaaw_binding_with);

            _loginScreenshot.SetCloseBtnDisplay(false);


            // These LoginManager callbacks are reassigned on every enable, replacing whatever was
            // set before.
            LoginManager.Instance.OnPasswordLoginFailCb = OnPassowordLoginFail;
            LoginManager.Instance.SetVersionCb = SetVersion;
            LoginManager.Instance.OfflineByCreateNickNameCb = OnOfflineByCreateNickName;
            // Version label is "V" + APK version + "." + asset version; APK "1.2" with asset "5"
            // gives "V1.2.5". LoginManager may overwrite it later through SetVersionCb.
            SetVersion("V" + GameRuntime.APKVersion + "." + GameRuntime.ABVersion);

            _userTerms.gameObject.GetAddComponent<UJUIEventListener>().onClick = OnClickUserTermsLabel;


            TracePointer.Instance.AddLog(Form.Table.TracePointDesignTable.PANEL_LOGIN_ENABLE, GameRuntime.APKVersion + "." + GameRuntime.ABVersion);
        }

        protected override void OnPanelDisable()
        {
            // Releases the login lock taken by the login handlers, so it does not outlive the
            // panel.
            SingletonBase<LockManager>.Instance.UnlockUI(LockKey.LOGIN_LOCK, false);
        }

        protected override void OnPanelDestroy()
        {
            // Must mirror the two AddListener calls in OnPanelAwake, or the singleton event keeps
            // calling into a destroyed panel.
            PlayerData.Instance.Info.Event.RemoveListener(InfoEventType.NeedCreateNickname, OnNeedCreateNickname);
            PlayerData.Instance.Info.Event.RemoveListener(InfoEventType.ReplyCreateNickname, OnReplyCreateNickname);
        }
        #endregion

        #region Private Method
        /// <summary>
        /// Checks run in a fixed order and the first failure wins. For example, a bad account with
        /// an empty password reports the account format message. The warning is written only on
        /// failure; a passing check leaves any earlier warning text as it was.
        /// </summary>
        private bool CheckInputData(string account, string password)
        {
            bool result = false;
            string warningMsg = string.Empty;

            Regex regexAccount = new Regex(_REGEX_ACCOUNT);
            Regex regexPassword = new Regex(_REGEX_PASSWORD);


            if (string.IsNullOrEmpty(account)) warningMsg = DefString.GetString(DefString.Login_account_empty);
            else if (!regexAccount.IsMatch(account)) warningMsg = DefString.GetString(DefString.Login_account_format);
            else if (string.IsNullOrEmpty(password)) warningMsg = DefString.GetString(DefString.Login_password_empty);
            else if (!regexPassword.IsMatch(password)) warningMsg = DefString.GetString(DefString.Login_password_format);
            else result = true;

            if (!result)
            {
                _loginPassword.SetWarningText(warningMsg);
            }

            return result;
        }

        /// <summary>
        /// Only rejects an empty string. Further rules come back from the server as reply codes
        /// handled in OnReplyCreateNickname.
        /// </summary>
        private bool CheckNickname(string nickname)
        {
            return nickname.Length > 0 ? true : false;
        }

        /// <summary>
        /// Coroutine that waits for the end of the frame so ReadPixels reads the finished frame,
        /// then writes a PNG under persistentDataPath.
        /// </summary>
        private IEnumerator saveScreenshotToSDCard(Action<string> completionHandler)
        {
            yield return new WaitForEndOfFrame();

            string path = string.Empty;
            byte[] bytes = null;
            Texture2D tex = null;

            try
            {
                // For example, account 123456789 at Time.time 12.5 gives "123456789_12.5.png".
                string imageName = PlayerData.Instance.Account.Acc + "_" + Time.time + ".png";
                var width = Screen.width;
                var height = Screen.height;
                // Texture is full screen size, RGB24, with no mipmaps, and is read from the
                // lower-left corner.
                tex = new Texture2D(width, height, TextureFormat.RGB24, false);
                tex.ReadPixels(new Rect(0, 0, width, height), 0, 0, false);
                //read screen buffer              
                bytes = tex.EncodeToPNG(); //encode it as png                    
                path = Path.Combine(Application.persistentDataPath, imageName);
                File.WriteAllBytes(path, bytes);

            }
            catch (Exception e)
            {
                TitanUtil.Log.Warn("System IO Write to  Error ! :" + e.Message);
            }



            // Called whether or not the write succeeded. The path is empty if the exception came
            // before Path.Combine, and otherwise holds the target path.
            completionHandler(path);

            // Destroyed after the handler so the native texture memory is freed; Unity does not
            // release Texture2D objects on its own.
            if (tex != null)
                Destroy(tex);
        }
        #endregion


        #region Dispatch Handle
        /// <summary>
        /// If a password is stored, the screenshot dialog comes first, and its binding, description
        /// and button text are reset because account-switch flows may have changed them. Its
        /// confirm button then opens the nickname dialog. Without a password the nickname dialog
        /// opens directly.
        /// </summary>
        private void OnNeedCreateNickname(InfoEvent evt)
        {
            PlayerAcc account = PlayerData.Instance.Account;
            if (!string.IsNullOrEmpty(account.Pwd))
            {
                _loginScreenshot.SetAccount(account.Acc);
                _loginScreenshot.SetPassword(account.Pwd);
                _loginScreenshot.RightBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = OnClickScreenshotConfirmBtn;
                _loginScreenshot.SetDescription(DefString.GetString(DefString.Login_hint_for_record_acc));
                _loginScreenshot.SetRightBtnText(DefString.Confirm);
                _loginScreenshot.Show();
            }
            else
            {
                _loginNickname.Show();
                
            }
        }

        private void OnReplyCreateNickname(InfoEvent evt)
        {
            // The first event parameter is unboxed as uint, so it must have been boxed as a uint.
            // Zero means the server accepted the name.
            var replyHandlerCode = (uint)evt.paramsList[0];
            if (replyHandlerCode == 0)
            {
                // On acceptance the typed nickname is passed to the SDK and a create-name tracking
                // event is sent.
                MarsFunction.RequestSetNickname(_loginNickname.GetNickname());                          

                PartyTrackPlatform.Instance().SendEvent(Game.Project.Utils.PartyDef.GetPartyEventID(
                Game.Project.Utils.PartyDef.OS.Android,
                Game.Project.Utils.PartyDef.PartyEvent.CreateName));
            }
            else
            {
                string msg = "";
                // Codes 1 to 5 map to specific messages. Any other code is inserted into the
                // format string with id 212, so code 9 fills its placeholder with 9.
                switch (replyHandlerCode)
                {
                    case 1:
                        msg = DefString.GetString(DefString.Login_error_starter_place_no_data);
                        break;
                    case 2:
                        msg = DefString.GetString(DefString.Login_error_starter_contain_error_string);
                        break;
                    case 3:
                        msg = DefString.GetString(DefString.Login_error_starter_contain_error_char);
                        break;
                    case 4:
                        msg = DefString.GetString(DefString.Login_error_starter_wrong_len);
                        break;
                    case 5:
                        msg = DefString.GetString(DefString.Login_error_starter_wrong_format);
                        break;
                    default:
                        string str = DefString.GetString(212);
                        msg = string.Format(str, replyHandlerCode);
                        break;
                }
                // The nickname dialog stays open so the player can try again.
                _loginNickname.SetWarningText(msg);
            }
        }

        /// <summary>
        /// Maps a password-login failure code to a message. The key is passed along with the
        /// message to the message box as its log id. Unknown codes reuse the forbidden key and
        /// format the code into that text.
        /// </summary>
        private void OnPassowordLoginFail(int code)
        {
            string msg = "";
            int key = 0;

            switch (code)
            {
                case 33:// LOGIN_NEED_RELOGIN = 33;
                    key = DefString.Login_error_need_relogin;
                    msg = DefString.GetString(DefString.Login_error_need_relogin); // 重新登入                                                              
                    break;
                case 38://LOGIN_ERROR_INVALID_AUID = 38;
                    key = DefString.Login_error_incorrect_account;
                    msg = DefString.GetString(DefString.Login_error_incorrect_account); // 帳號或密碼錯誤                                               
                    break;
                case 40://LOGIN_ERROR_FORBID = 40;
                    key = DefString.Login_error_forbidden;
                    msg = DefString.GetString(DefString.Login_error_forbidden);//此帳號被限制使用    
                    break;
                default:
                    key = DefString.Login_error_forbidden;
                    msg = string.Format(DefString.GetString(DefString.Login_error_forbidden), code);// 不明錯誤碼                            
                    break;
            }

            SceneGlobal.Instance.PopupWndMgr.MsgBox.ShowWithLogId(key, msg);
        }

        /// <summary>
        /// LoginManager calls this when the connection drops during name creation. It hides the
        /// nickname dialog only if it is showing.
        /// </summary>
        private void OnOfflineByCreateNickName()
        {
            if(_loginNickname.gameObject.activeInHierarchy)
            {
                _loginNickname.Hide();
            }            
        }
        #endregion

        #region  Click Callback
        /// <summary>
        /// An empty name is blocked locally. Otherwise the CreateName RPC is sent and the result
        /// arrives through the ReplyCreateNickname event.
        /// </summary>
        private void OnClickNicknameConfirmBtn(GameObject go)
        {
            TracePointer.Instance.AddLog(Form.Table.TracePointDesignTable.PANEL_LOGIN_NICKNAME_CONFIRM_BTN);

            SceneGlobal.Instance.PlaySound(SoundName.GameClick);

            string nickname = _loginNickname.GetNickname();

            if (!CheckNickname(nickname))
            {
                _loginNickname.SetWarningText(DefString.GetString(DefString.Login_error_cannot_empty));
                TitanUtil.Log.Warn("check fail, nickname:{0}", nickname);
            }
            else
            {
                ServerRpc.CreateName(nickname);
            }
        }

        private void OnClickNicknameRandBtn(GameObject go)
        {
            TracePointer.Instance.AddLog(Form.Table.TracePointDesignTable.PANEL_LOGIN_NICKNAME_RND_BTN);

            SceneGlobal.Instance.PlaySound(SoundName.GameClick);

            // The suggestion comes from the name design table and overwrites whatever the player
            // typed.
            Form.Table.NameAutoDesignTable nameAutoDesignTable = SingletonBase<Core.Form.DesignTableManager>.Instance.GetDesignTable<Form.Table.NameAutoDesignTable>();
            string name = nameAutoDesignTable.GetSuggestNickname();
            _loginNickname.SetNickname(name);
        }

        /// <summary>
        /// Validates the input before locking, so a format error leaves the UI responsive. After
        /// the lock, the password login goes to LoginManager, and failures come back through
        /// OnPassowordLoginFail.
        /// </summary>
        private void OnClickPasswordConfirmBtn(GameObject go)
        {
            TracePointer.Instance.AddLog(Form.Table.TracePointDesignTable.PANEL_LOGIN_LOGIN_PASSWORD_RIGHT_BTN);

            SceneGlobal.Instance.PlaySound(SoundName.GameClick);

            _account = _loginPassword.GetAccount();
            _password = _loginPassword.GetPassword();

            if (!CheckInputData(_account, _password))
                return;

            SingletonBase<LockManager>.Instance.LockUI(LockKey.LOGIN_LOCK, false); //使用者下達登入指令後再度禁用登入UI的響應

            SingletonBase<LoginManager>.Instance.LoginByPassword_Mars(_account, _password);
        }

        private void OnClickPasswordCancelBtn(GameObject go)
        {
            TracePointer.Instance.AddLog(Form.Table.TracePointDesignTable.PANEL_LOGIN_LOGIN_PASSWORD_LEFT_BTN);

            SceneGlobal.Instance.PlaySound(SoundName.GameClick);

            _loginPassword.Hide();

        }

        /// <summary>
        /// Returns the screenshot dialog to its default state: close button hidden, right button
        /// back on the confirm handler, default description. OnClickShowChangeAccount depends on
        /// this reset.
        /// </summary>
        private void OnClickScreenshotCloseBtn(GameObject go = null)
        {
            TracePointer.Instance.AddLog(Form.Table.TracePointDesignTable.PANEL_LOGIN_SCREENSHOT_CLOSE_BTN);

            SceneGlobal.Instance.PlaySound(SoundName.GameClick);
            
            _loginScreenshot.SetCloseBtnDisplay(false);
            _loginScreenshot.Hide();
            _loginScreenshot.RightBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = OnClickScreenshotConfirmBtn;
            _loginScreenshot.SetDescription(DefString.GetString(DefString.Login_hint_for_record_acc));
            _loginPassword.SetRightBtnText(DefString.Confirm);
        }

        /// <summary>
        /// Every UI element is locked before capture and unlocked only in the coroutine callback,
        /// after the image is handed to the gallery plugin under a name built from a fixed prefix
        /// and the account.
        /// </summary>
        private void OnClickScreenshotBtn(GameObject go)
        {
            TracePointer.Instance.AddLog(Form.Table.TracePointDesignTable.PANEL_LOGIN_SCREENSHOT_LEFT_BTN);
            
            SceneGlobal.Instance.PlaySound(SoundName.GameClick);

            //禁用所有UI的響應
            SingletonBase<LockManager>.Instance.LockAll(LockKey.SCREENSHOT_PROCESS); //開始截圖之前先鎖定全部UI

            StartCoroutine(saveScreenshotToSDCard((string path) =>
            {               
                EtceteraAndroid.saveImageToGallery(path, "ZENROTOR_UID_" + PlayerData.Instance.Account.Acc);
                SingletonBase<LockManager>.Instance.UnlockAll(LockKey.SCREENSHOT_PROCESS);//解鎖
                _loginScreenshot.SetDescription(DefString.GetString(DefString.Login_hint_for_record_acc_success));
            }));
        }

        /// <summary>
        /// Continues from recording credentials to choosing a nickname.
        /// </summary>
        private void OnClickScreenshotConfirmBtn(GameObject go = null)
        {
            TracePointer.Instance.AddLog(Form.Table.TracePointDesignTable.PANEL_LOGIN_SCREENSHOT_RIGHT_BTN);

            SceneGlobal.Instance.PlaySound(SoundName.GameClick);

            _loginScreenshot.Hide();
            _loginNickname.Show();
        }

        /// <summary>
        /// Opens the user terms page in the external browser.
        /// </summary>
        private void OnClickUserTermsLabel(GameObject go)
        {
            TitanUtil.Log.Warn("前往外部連結");
            Application.OpenURL("https://portal.example/loader/agreenment.html");
        }
        /// <summary>
        /// The button comparison only chooses the trace log entry. Any other GameObject logs
        /// nothing but still starts login.
        /// </summary>
        private void OnClickLoginBtn(GameObject go)
        {
            if (go.gameObject == _loginBtnNoAccount_2.gameObject)
            {
                TracePointer.Instance.AddLog(Form.Table.TracePointDesignTable.PANEL_LOGIN_PANEL2_LOGIN_NO_ACCOUNT_BTN);
            }
            else if(go.gameObject == _loginBtnNoAccount.gameObject)
            {
                TracePointer.Instance.AddLog(Form.Table.TracePointDesignTable.PANEL_LOGIN_PANEL1_LOGIN_NO_ACCOUNT_BTN);
            }
            else if (go.gameObject == _loginBtn.gameObject)
            {
                TracePointer.Instance.AddLog(Form.Table.TracePointDesignTable.PANEL_LOGIN_PANEL1_LOGIN_BTN);
            }
            else if (go.gameObject == _loginBtn_2.gameObject)
            {
                TracePointer.Instance.AddLog(Form.Table.TracePointDesignTable.PANEL_LOGIN_PANEL2_LOGIN_BTN);
            }

            // 先鎖住UI，為了寫相關Screen頁面開關
            SingletonBase<LockManager>.Instance.LockUI(LockKey.LOGIN_LOCK, false); //進入登入程式碼之前先鎖定登入UI

            SceneGlobal.Instance.PlaySound(SoundName.GameClick);

            // The result callback only hides the connecting popup; the status is dropped by the
            // lambda.
            SingletonBase<LoginManager>.Instance.LoginResultCb = () => OnClickLoginFinish();

            // The connecting popup stays up until OnClickLoginFinish hides it.
            SceneGlobal.Instance.PopupWndMgr.NetLoadingPopup.Show(DefString.GetString(DefString.Login_hint_connecting),
                                                                  30f,
                                                                  null);


            ConfigSetup setupConfig = SingletonBase<ConfigManager>.Instance.GetConfig<ConfigSetup>();


            // The login type is fixed here, so the switch always takes the one-click SDK branch.
            LoginType nextLogin = LoginType.ThroughFrontend;//FB submit

            switch (nextLogin)
            {
                case LoginType.ThroughEditorUsername:
                    SingletonBase<LoginManager>.Instance.LoginByEditorUsername();
                    break;

                case LoginType.ThroughFrontend:
                    SingletonBase<LoginManager>.Instance.LoginByOneClick_Mars();
                    break;

                default:
                    DebugTracer.Error(DebugTracer.KEY_ERROR, "unknown login type");
                    break;
            }
        }

        /// <summary>
        /// Opened from the switch-account view. With an account stored, the screenshot dialog first
        /// shows the credentials, with its right button bound to OnClickShowChangeAccount. Without
        /// an account, the password dialog opens directly.
        /// </summary>
        private void OnClickPasswordLoginBtn(GameObject go)
        {            
            TracePointer.Instance.AddLog(Form.Table.TracePointDesignTable.PANEL_LOGIN_CHANGE_ACCOUNT_LOGIN_BTN);

            SceneGlobal.Instance.PlaySound(SoundName.GameClick);

            PlayerAcc acc = PlayerData.Instance.Account;

            if(!string.IsNullOrEmpty(acc.Acc))
            {
                _loginScreenshot.RightBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = OnClickShowChangeAccount;
                _loginScreenshot.SetDescription(DefString.GetString(DefString.Login_hint_for_record_acc_before_login_change_account));
                _loginScreenshot.SetRightBtnText(DefString.GetString(DefString.Confirm_change_login_account_show_password));
                _loginScreenshot.SetAccount(acc.Acc);
                _loginScreenshot.SetPassword(acc.Pwd);
                _loginScreenshot.SetCloseBtnDisplay(true);
                _loginScreenshot.Show();
            }
            else
            {
                _loginPassword.Show();
            }            
        }

        /// <summary>
        /// Clears the SDK login info and the local account, auid and password, then opens the
        /// password dialog. Closing the screenshot dialog afterwards also restores its default
        /// button binding.
        /// </summary>
        private void OnClickShowChangeAccount(GameObject go = null)
        {
            MarsFunction.ClearInfoForLogin();
            PlayerAcc acc = PlayerData.Instance.Account;
            acc.Acc = string.Empty;
            acc.Auid = string.Empty;
            acc.Pwd = string.Empty;
            _loginPassword.Show();
            OnClickScreenshotCloseBtn(null);
        }

        /// <summary>
        /// The button comparison only chooses the trace log entry before the view is swapped for
        /// the switch-account view.
        /// </summary>
        private void OnClickChangeAccountBtn(GameObject go)
        {
            if (go == _passwordLoginBtn.gameObject)
            {
                TracePointer.Instance.AddLog(Form.Table.TracePointDesignTable.PANEL_LOGIN_PANEL1_LOGIN_PASSWORD_BTN);
            }
            else if(go == _passwordLoginBtn_2.gameObject)
            {
                TracePointer.Instance.AddLog(Form.Table.TracePointDesignTable.PANEL_LOGIN_PANEL2_LOGIN_PASSWORD_BTN);
            }


            SceneGlobal.Instance.PlaySound(SoundName.GameClick);

            SetPanelActive(false);
            _changeAccount.SetActive(true);
        }

        private void OnClickCancelChangeAccount(GameObject go = null)
        {
            TracePointer.Instance.AddLog(Form.Table.TracePointDesignTable.PANEL_LOGIN_CHANGE_ACCOUNT_CANCEL_BTN);
            _changeAccount.SetActive(false);
            SetPanelActive(true);
        }

        /// <summary>
        /// Here the flag is true when no account is stored. In that case _panel_2 is toggled and
        /// the no-account buttons are shown, which matches the layout OnPanelEnable builds.
        /// </summary>
        private void SetPanelActive(bool active)
        {
            var hasAccount = string.IsNullOrEmpty(PlayerData.Instance.Account.Acc);
            if (hasAccount)
                _panel_2.SetActive(active);
            else
                _panel_1.SetActive(active);
            _loginBtnNoAccount.gameObject.SetActive(hasAccount);
            _loginBtnNoAccount_2.gameObject.SetActive(hasAccount);
            _loginBtn.gameObject.SetActive(!hasAccount);
            _loginBtn_2.gameObject.SetActive(!hasAccount);            
        }

        /// <summary>
        /// Locks the login UI before starting the Facebook login, the same as the other login entry
        /// points.
        /// </summary>
        private void OnClickFacebookLogin(GameObject go = null)
        {
            SingletonBase<LockManager>.Instance.LockUI(LockKey.LOGIN_LOCK, false); //進入登入程式碼之前先鎖定登入UI
            TracePointer.Instance.AddLog(Form.Table.TracePointDesignTable.PANEL_LOGIN_PANEL2_FB_BTN);
            SingletonBase<LoginManager>.Instance.LoginByFacebook_Mars();
        }

        /// <summary>
        /// Bound to the screenshot dialog's right button by OnClickChangeFacebookLogin. It clears
        /// the stored credentials before the Facebook login starts.
        /// </summary>
        private void OnClickChangeAccountToFB(GameObject go = null)
        {
            MarsFunction.ClearInfoForLogin();
            PlayerAcc acc = PlayerData.Instance.Account;
            acc.Acc = string.Empty;
            acc.Auid = string.Empty;
            acc.Pwd = string.Empty;
            SingletonBase<LoginManager>.Instance.LoginByFacebook_Mars();
        }

        /// <summary>
        /// With an account stored, the credentials are shown first so they can be recorded before
        /// being cleared. Without one, Facebook login starts at once.
        /// </summary>
        private void OnClickChangeFacebookLogin(GameObject go = null)
        {
            TracePointer.Instance.AddLog(Form.Table.TracePointDesignTable.PANEL_LOGIN_CHANGE_ACCOUNT_FB_BTN);

            PlayerAcc acc = PlayerData.Instance.Account;

            if (!string.IsNullOrEmpty(acc.Acc))
            {
                _loginScreenshot.RightBtn.gameObject.GetAddComponent<UJUIEventListener>().onClick = OnClickChangeAccountToFB;
                _loginScreenshot.SetDescription(DefString.GetString(DefString.Login_hint_for_record_acc_before_login_change_account_fb));
                _loginScreenshot.SetRightBtnText(DefString.GetString(DefString.Login_hint_for_record_acc_before_login_change_account_fb_toclick));
                _loginScreenshot.SetAccount(acc.Acc);
                _loginScreenshot.SetPassword(acc.Pwd);
                _loginScreenshot.SetCloseBtnDisplay(true);
                _loginScreenshot.Show();
            }
            else
            {
                SingletonBase<LoginManager>.Instance.LoginByFacebook_Mars();
            }
        }

        /// <summary>
        /// The status is ignored; this only hides the connecting popup shown by OnClickLoginBtn.
        /// </summary>
        private void OnClickLoginFinish(int statusId = 0)
        {
            SceneGlobal.Instance.PopupWndMgr.NetLoadingPopup.Hide();
        }
        #endregion

        #region MARSSDK
        /// <summary>
        /// Called from OnPanelEnable and by LoginManager through SetVersionCb.
        /// </summary>
        private void SetVersion(string version)
        {
            _editionNo.text = version;
        }
        #endregion
    }
}
