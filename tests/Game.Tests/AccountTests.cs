// Jobs 3, 4, 5, 7, 8, 9 and 53's log out: password login, a new account, Facebook binding and login, the way back to
// prelogin, redeem codes and phone verification, from the shared start (StartFixture): the player's clicks, or
// Lua through the game's PlayerAcc binding where no screen calls the account web API.
using System;
using System.IO;
using com.telveza.mars;
using Game.Common;
using Game.Core.Async;
using Game.Core.Common;
using Game.Core.Scene;
using Game.Project.Manager;
using Game.Project.Player.Acc;
using UnityEngine;
using GameServer;
using Xunit;

namespace Game.Tests
{
    [Collection("Start")]
    public class AccountTests
    {
        const string Login = "SceneLogin/Center/panel_login(Clone)";
        const string Popup = "SceneGlobal/Center/Panel_popup(Clone)";

        readonly StartFixture _start;

        public AccountTests(StartFixture start)
        {
            _start = start;
            _start.ToLobby();
        }

        /// <summary>Back to the login screen the game's way (job 53's log out): the server ends the player's session,
        /// the game shows its log-out message, then OK.</summary>
        void ToLogin()
        {
            _start.Tcp.OtherConnectionOf(_start.ServerPlayer, null).SendRpc(GameRpc.SessionCmd(GameRpc.SessionClosed, 0)); // LogoutReason.NormalLogout
            _start.Must(() => _start.Text(Popup + "/Content") == string.Format(DefString.GetSystemString(90021), 17), 10, "the log-out message");
            Assert.True(_start.Click(Popup + "/BtnMiddle"));
            AtLogin();
        }

        void AtLogin()
        {
            _start.Must(() => GameRuntime.LoadedSceneName == "login" && SingletonBase<SceneManager>.Instance.LoadSceneProgress >= 1
                && _start.Find(Login) != null, 60, "the login screen");
        }

        /// <summary>After a login: the lobby, its start popups (and a VIP's certificate) closed in turn as the start closed them.</summary>
        void InLobbyAgain()
        {
            string[] popups = { "SceneGlobal/Center/panel_first_deposit(Clone)", "SceneGlobal/Center/panel_deposit(Clone)", "ScenePlatformLobby/Center/panel_event(Clone)",
                "ScenePlatformLobby/Center/panel_vip_certificate(Clone)" };
            _start.Must(() =>
            {
                foreach (string popup in popups)
                {
                    if (_start.Find(popup) != null)
                    {
                        _start.Click(popup + "/BtnClose");
                        _start.Wait(1);
                    }
                }
                return _start.InLobby && _start.Player.Session.IsSessionEstablished;
            }, 60, "the platform lobby after the login");
        }

        // Job 3: panel_login's password login (LoginByPassword_Mars through the sign-in SDK, then web 65 and the
        // session): an empty account and a wrong password show the game's messages, the right one signs in.
        [Fact]
        public void PasswordLoginSignsTheAccountInAndRefusesAWrongPassword()
        {
            string acc = _start.Player.Account.Acc, pwd = _start.Player.Account.Pwd;
            ToLogin();
            Assert.True(_start.Click(Login + "/Panel1/BtnPasswordLogin"));
            Assert.True(_start.Click(Login + "/ChangeAccount/BtnPasswordLogin"));
            Assert.Equal(pwd, _start.Text(Login + "/LoginScreenshot/Password"));
            Assert.True(_start.Click(Login + "/LoginScreenshot/BtnRight"));
            Assert.True(_start.Click(Login + "/LoginPassword/BtnRight"));
            Assert.Equal(DefString.GetString(DefString.Login_account_empty), _start.Text(Login + "/LoginPassword/Warning"));

            Assert.True(global::Player.Commands.Type(Login + "/LoginPassword/AccountInput", acc));
            Assert.True(global::Player.Commands.Type(Login + "/LoginPassword/PasswordInput", "Wrong" + pwd));
            Assert.True(_start.Click(Login + "/LoginPassword/BtnRight"));
            _start.Must(() => _start.Text(Popup + "/Content") == DefString.GetString(DefString.Login_error_incorrect_account), 10, "the wrong password's message");
            Assert.True(_start.Click(Popup + "/BtnMiddle"));
            Assert.False(_start.Player.Session.IsSessionEstablished);

            Assert.True(global::Player.Commands.Type(Login + "/LoginPassword/PasswordInput", pwd));
            Assert.True(_start.Click(Login + "/LoginPassword/BtnRight"));
            InLobbyAgain();
            Assert.Equal(acc, _start.Player.Account.Acc);
            Assert.Equal(_start.Nickname, _start.Player.Info.Nickname);
        }

        // Job 3 on another device: the password logs the account in from a second player's saves too (the sign-in
        // stand-in's accounts are kept by the server, where every player on the machine reaches them).
        [Fact]
        public void PasswordLoginFromASecondPlayersSaves()
        {
            string acc = _start.Player.Account.Acc, pwd = _start.Player.Account.Pwd, saves = Application.persistentDataPath;
            ToLogin();
            Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "second-" + Guid.NewGuid().ToString("N"));
            try
            {
                Assert.True(_start.Click(Login + "/Panel1/BtnPasswordLogin"));
                Assert.True(_start.Click(Login + "/ChangeAccount/BtnPasswordLogin"));
                Assert.True(global::Player.Commands.Type(Login + "/LoginPassword/AccountInput", acc));
                Assert.True(global::Player.Commands.Type(Login + "/LoginPassword/PasswordInput", pwd));
                Assert.True(_start.Click(Login + "/LoginPassword/BtnRight"));
                InLobbyAgain();
                Assert.Equal(acc, _start.Player.Account.Acc);
            }
            finally
            {
                Application.persistentDataPath = saves;
            }
        }

        // Job 4: a new account through Lua and the PlayerAcc binding (web 1, 49, 50, 2): the device's account,
        // its password made once (a second ask and an empty account id are refused), then a password login and
        // a session token.
        [Fact]
        public void NewAccountGetsItsPasswordOnceAndLogsInWithIt()
        {
            var lua = HLUA.Runtime_LuaMgr.CurrState;
            Func<string, AsyncOpBase> ask = chunk =>
            {
                var op = (AsyncOpBase)lua.DoString("local acc = Game.Project.Player.Acc.PlayerAcc.New() " + chunk)[0];
                _start.Must(() => op.IsDone, 10, chunk);
                return op;
            };
            var created = (AskLoginAccRequest)ask("return acc:AskLoginAcc(1, 'account-tests-device')");
            Assert.Null(created.Error);
            var password = (AskPasswordCreateRequest)ask("return acc:AskPasswordCreate('" + created.Auid + "')");
            Assert.Null(password.Error);
            Assert.NotEqual(_start.Player.Account.Acc, password.Acc);

            Assert.Equal(AccExceptionNo.WEB_API_PASSWORD_EXISTS, ask("return acc:AskPasswordCreate('" + created.Auid + "')").Error.No);
            Assert.Equal(AccExceptionNo.WEB_API_ACC_NOT_FOUND, ask("return acc:AskPasswordCreate('')").Error.No);
            Assert.Equal(AccExceptionNo.WEB_API_PASSWORD_INVALID,
                ask("return acc:AskPasswordLogin('account-tests-device', '" + password.Acc + "', 'x" + password.Pwd + "')").Error.No);

            var login = (AskPasswordLoginRequest)ask("return acc:AskPasswordLogin('account-tests-device', '" + password.Acc + "', '" + password.Pwd + "')");
            Assert.Equal(created.Auid, login.Auid);
            var token = (AskLoginTokenRequest)ask("return acc:AskLoginToken(1, '" + login.Auid + "', 'account-tests-device')");
            Assert.Equal(password.Acc, token.Acc);
            Assert.Same(_start.World.ByAuid(created.Auid), _start.World.Authenticate(token.Token, string.Empty));
        }

        // Job 5: the menu binds the device's Facebook user to the account (the lobby then tells the server),
        // and a Facebook login from panel_login signs the same account in again.
        [Fact]
        public void MenuBindsFacebookAndAFacebookLoginFindsTheAccount()
        {
            string menu = "SceneGlobal/Center/panel_menu(Clone)";
            string acc = _start.Player.Account.Acc;
            Assert.True(_start.Click(StartFixture.TitleBar + "/BtnMenu"));
            _start.Must(() => _start.Find(menu + "/Menu/btn_FB_binding") != null, 5, "the menu's Facebook binding");
            Assert.True(_start.Click(menu + "/Menu/btn_FB_binding"));
            _start.Must(() => FacebookFunction.IsBindFacebook(), 5, "the binding");
            _start.Must(() => _start.ServerPlayer.FbUid == FacebookFunction.GetGameFBUID(), 15, "the Facebook user on the server");
            Assert.True(_start.Click(menu + "/Bk"));
            _start.Must(() => _start.Find(menu) == null, 5, "the menu closed");
            Assert.True(_start.Click(StartFixture.TitleBar + "/BtnMenu"));
            _start.Must(() => _start.Find(menu + "/Menu/BtnHome") != null, 5, "the menu");
            Assert.Null(_start.Find(menu + "/Menu/btn_FB_binding"));
            _start.ToLobby();

            ToLogin();
            Assert.True(_start.Click(Login + "/Panel1/BtnPasswordLogin"));
            Assert.True(_start.Click(Login + "/ChangeAccount/BtnFacebookLogin"));
            Assert.True(_start.Click(Login + "/LoginScreenshot/BtnRight"));
            InLobbyAgain();
            Assert.Equal(acc, _start.Player.Account.Acc);
        }

        // Job 7: a new asset-bundle holder (the console's abpopup stands in for the version reply): the title
        // bar's button shows the game's message, OK takes the player through prelogin to the login, where the
        // version is set again and logging in again works.
        [Fact]
        public void NewAssetBundleHolderTakesThePlayerBackToTheLogin()
        {
            LoginManager login = SingletonBase<LoginManager>.Instance;
            Assert.Equal("abpopup enabled:True", SceneGlobal.LocalCmd("abpopup"));
            try
            {
                Assert.True(_start.Click(StartFixture.TitleBar + "/BtnMission"));
                _start.Must(() => _start.Text(Popup + "/Content") == DefString.GetString(223), 5, "the new version's message");
                Assert.True(_start.Click(Popup + "/BtnMiddle"));
                AtLogin();
            }
            finally
            {
                login.TestABPopup = false;
            }
            Assert.Equal("V" + GameRuntime.APKVersion + "." + GameRuntime.ABVersion, _start.Text(Login + "/EditionNo"));
            Assert.True(_start.Click(Login + "/Panel1/BtnLogin"));
            InLobbyAgain();
            Assert.Equal(_start.Nickname, _start.Player.Info.Nickname);
        }

        // Job 8: Lua through the PlayerAcc binding asks the account's redeem code (web 17, 18) and submits it
        // (web 19): taken once; the same code again, or an unknown one, is refused.
        [Fact]
        public void RedeemCodeIsTakenOnceThroughTheLuaBinding()
        {
            var code = (AskRedeemCodeRequest)HLUA.Runtime_LuaMgr.CurrState.DoString(
                "local acc = Game.Project.Player.Acc.PlayerAcc.New() return acc:AskRedeemCode(acc.Auid, acc.Duid)")[0];
            _start.Must(() => code.IsDone, 10, "the redeem code");
            var status = (AskRedeemCodeStatusRequest)HLUA.Runtime_LuaMgr.CurrState.DoString(
                "local acc = Game.Project.Player.Acc.PlayerAcc.New() return acc:AskRedeemCodeStatus(acc.Auid, acc.Duid)")[0];
            _start.Must(() => status.IsDone, 10, "the redeem code's status");
            Assert.Equal(AccDefine.MIN_CODE_WIDTH, code.Code.Length);
            Assert.Equal(code.Code, status.Code);
            Assert.True(code.Lifetime > 0 && code.Cooldown > 0);

            Func<string, SubmitRedeemCodeRequest> submit = c =>
            {
                var op = (SubmitRedeemCodeRequest)HLUA.Runtime_LuaMgr.CurrState.DoString(
                    "local acc = Game.Project.Player.Acc.PlayerAcc.New() return acc:SubmitRedeemCode(acc.Acc, '" + c + "', acc.Duid)")[0];
                _start.Must(() => op.IsDone, 10, "the submitted code");
                return op;
            };
            string unknown = (code.Code[0] == 'A' ? "B" : "A") + code.Code.Substring(1);
            Assert.Equal(AccExceptionNo.WEB_API_ACC_OR_CODE_NOT_FOUND, submit(unknown).Error.No);
            Assert.Equal(_start.Player.Account.Auid, submit(code.Code).Auid);
            Assert.Equal(AccExceptionNo.WEB_API_ACC_OR_CODE_NOT_FOUND, submit(code.Code).Error.No);
        }

        // Job 9: the title bar's phone button opens PanelPhoneIdentify; a short number and a wrong code show the
        // game's messages, the code the SMS stand-in printed verifies the phone and the server is told.
        [Fact]
        public void PhoneIsVerifiedWithTheCodeSentBySms()
        {
            string panel = "SceneGlobal/Center/panel_phone_identify(Clone)";
            string sms = null;
            Application.LogCallback heard = (msg, stack, type) =>
            {
                if (msg.StartsWith("[SMS to 0912345678] verify code "))
                {
                    sms = msg.Substring("[SMS to 0912345678] verify code ".Length, 8);
                }
            };
            Application.logMessageReceived += heard;
            try
            {
                Assert.True(_start.Click(StartFixture.TitleBar + "/BtnPhoneIdentify"));
                _start.Must(() => _start.Find(panel + "/PhoneInput") != null, 5, "the phone panel");
                Assert.True(global::Player.Commands.Type(panel + "/PhoneInput", "091234"));
                Assert.Equal(DefString.GetString(2953), _start.Text(panel + "/SystemMsg"));
                Assert.True(global::Player.Commands.Type(panel + "/PhoneInput", "0912345678"));
                Assert.True(_start.Click(panel + "/BtnOk"));
                _start.Must(() => sms != null && _start.Find(panel + "/VerifyCode/CodeInput") != null, 5, "the verify code's input");

                Assert.True(global::Player.Commands.Type(panel + "/VerifyCode/CodeInput", sms == "ABCDEFGH" ? "ABCDEFGJ" : "ABCDEFGH"));
                Assert.True(_start.Click(panel + "/VerifyCode/BtnOk"));
                _start.Must(() => _start.Text(Popup + "/Content") == DefString.GetString(2974), 5, "the wrong code's message");
                Assert.True(_start.Click(Popup + "/BtnMiddle"));

                Assert.True(global::Player.Commands.Type(panel + "/VerifyCode/CodeInput", sms));
                Assert.True(_start.Click(panel + "/VerifyCode/BtnOk"));
                _start.Must(() => _start.Text(Popup + "/Content") == DefString.GetString(2973), 5, "the verified message");
                Assert.True(_start.Click(Popup + "/BtnMiddle"));
                _start.Must(() => _start.ServerPlayer.PhoneBound && _start.Player.Info.TelephoneIdentifyIsBind && _start.InLobby, 10, "the verified phone");
                Assert.Null(_start.Find(StartFixture.TitleBar + "/BtnPhoneIdentify"));
            }
            finally
            {
                Application.logMessageReceived -= heard;
            }
        }
    }
}
