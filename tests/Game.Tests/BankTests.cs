// Jobs 27 to 30: the bank opened from the title bar, from the shared start (StartFixture): the guest's gold,
// quota, fee and a payee's credit, a transfer confirmed with the phone code the SMS stand-in prints, transfers
// taken or declined with their history, and the credit history. The other player is one the test makes in the
// server's World; the guest's phone is bound through the SDK stand-in (as PanelPhoneIdentify binds it).
using System;
using System.Linq;
using System.Reflection;
using com.telveza.mars;
using Game.Common;
using Game.Core.Common;
using Game.Project.Manager;
using Game.Project.Definition;
using Game.Project.Player.Bank;
using SolbeNix;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("Start")]
    public class BankTests
    {
        const string Bank = "SceneGlobal/Center/panel_gold_bank(Clone)";
        const string Popup = "SceneGlobal/Center/Panel_popup(Clone)";
        const string Credit = "SceneGlobal/Center/panel_credit_history(Clone)";

        readonly StartFixture _start;
        string _sms;

        public BankTests(StartFixture start)
        {
            _start = start;
            _start.ToLobby();
        }

        GameServer.BankBook Book
        {
            get { return _start.World.Bank; }
        }

        GameServer.Player MakePlayer(string name, double gold, uint vip)
        {
            GameServer.Player p = _start.World.AccountOfDevice(name + Guid.NewGuid().ToString("N"));
            p.Nickname = name + p.Auid;
            p.Gold = gold;
            p.VipRank = vip;
            return p;
        }

        /// <summary>The guest's VIP rank on the server, told to the game with the player's info.</summary>
        void Vip(uint rank)
        {
            _start.ServerPlayer.VipRank = rank;
            ServerRpc.GMCmd("/level " + _start.ServerPlayer.Level);
            _start.Must(() => _start.Player.Info.VipRank == rank, 5, "VIP rank " + rank);
        }

        /// <summary>
        /// Runs the test with the guest a VIP with its phone bound (the code the SMS stand-in prints), and
        /// leaves the guest as it found it.
        /// </summary>
        void AsVipWithPhone(Action test)
        {
            Application.LogCallback heard = (msg, stack, type) =>
            {
                if (msg.StartsWith("[SMS to "))
                {
                    _sms = msg.Substring(msg.IndexOf("verify code ") + 12, 8);
                }
            };
            Application.logMessageReceived += heard;
            bool bound = TelephoneVerifyPlatform.Instance().IsBind();
            try
            {
                if (!bound)
                {
                    TelephoneVerifyPlatform.Instance().StartTelephoneBind("0987654321");
                    _start.Must(() => _sms != null, 5, "the binding's code");
                    TelephoneVerifyPlatform.Instance().DoTelephoneBind(_sms);
                    _start.Must(() => TelephoneVerifyPlatform.Instance().IsBind(), 5, "the bound phone");
                }
                Vip(1);
                test();
            }
            finally
            {
                Application.logMessageReceived -= heard;
                // the SDK stand-in's account as it was: the phone unbound again, no verify pass left
                object account = typeof(TelephoneVerifyPlatform).Assembly.GetType("com.telveza.mars.MarsService")
                    .GetProperty("Current", BindingFlags.Public | BindingFlags.Static).GetValue(null);
                account.GetType().GetField("PassUntil").SetValue(account, 0L);
                if (!bound)
                {
                    account.GetType().GetField("PhoneBound").SetValue(account, false);
                }
                // the bank and the credit history closed, for the next test's lobby
                if (_start.Find(Popup) != null)
                {
                    _start.Click(Popup + "/BtnMiddle");
                }
                if (_start.Find(Credit) != null)
                {
                    _start.Click(Credit + "/BtnClose");
                }
                if (_start.Find(Bank) != null)
                {
                    Game.Core.Scene.SceneGlobal.Instance.PanelGoldBank.Hide();
                }
                _start.ServerPlayer.VipRank = 0;
                ServerRpc.GMCmd("/level " + _start.ServerPlayer.Level);
                _start.Pump(() => _start.Player.Info.VipRank == 0 && _start.InLobby, 10);
            }
        }

        /// <summary>Gives the guest more gold to send, over the gold it took from transfers (frozen).</summary>
        void Gold(double more)
        {
            more += Frozen();
            double gold = _start.ServerPlayer.Gold + more;
            ServerRpc.GMCmd("/gold " + more);
            _start.Must(() => _start.Player.Info.Gold == gold, 5, "the gold");
        }

        int Frozen()
        {
            return Book.Frozen(_start.ServerPlayer).Sum(f => f.amount);
        }

        void OpenBank()
        {
            Assert.True(_start.Click(StartFixture.TitleBar + "/BtnBank"));
            _start.Must(() => _start.Find(Bank + "/Info") != null, 10, "the bank's info page");
        }

        void CloseBank()
        {
            Assert.True(_start.Click(Bank + "/BtnClose"));
            _start.Must(() => _start.InLobby && _start.Find(Bank) == null, 10, "the lobby after the bank");
        }

        /// <summary>Types a payee and an amount (in 10,000 gold) and presses the bank's transfer button.</summary>
        void Transfer(string name, string amount)
        {
            Assert.True(global::Player.Commands.Type(Bank + "/Info/NameInput", name));
            Assert.True(global::Player.Commands.Type(Bank + "/Info/AmountInput", amount));
            Assert.True(_start.Click(Bank + "/BtnEnter"));
        }

        void Refused(int stringId)
        {
            _start.Must(() => _start.Text(Popup + "/Content") == DefString.GetString(stringId), 5, "message " + stringId);
            Assert.True(_start.Click(Popup + "/BtnMiddle"));
            _start.Must(() => _start.Find(Popup) == null, 5, "the message closed");
        }

        static string N(double v)
        {
            return v.ToString("N0");
        }

        // Job 27: the info page shows the guest's gold less the gold frozen from the transfers it took, the VIP
        // row's quota and fee and the quota left after today's transfers; frozen gold can't be sent on; a payee's
        // credit comes in the server's answer and an unknown nickname is refused.
        [Fact]
        public void BankShowsGoldQuotaFeeAndThePayeesCredit()
        {
            GameServer.Player payee = MakePlayer("pc", 100000, 1);
            GameServer.BankBook.Transfer earlier;
            GameServer.Player payer = MakePlayer("pg", 1000000, 1);
            Assert.Equal(RpcReplyCode.SUCCESS, Book.Send(payer, payee, 200000, out earlier));
            Assert.Equal(RpcReplyCode.SUCCESS, Book.Settle(payee, earlier.Uid, (int)BankDefine.TransferStatus.Accepted, out earlier));
            Assert.Equal(RpcReplyCode.AVAILABLE_BALANCE_NOT_ENOUGH, Book.Send(payee, payer, 200000, out earlier));
            Assert.Equal(RpcReplyCode.SUCCESS, Book.Send(payer, _start.ServerPlayer, 200000, out earlier));
            Assert.Equal(RpcReplyCode.SUCCESS, Book.Settle(_start.ServerPlayer, earlier.Uid, (int)BankDefine.TransferStatus.Accepted, out earlier));

            AsVipWithPhone(() =>
            {
                Gold(600000);
                OpenBank();
                Assert.True(Frozen() >= 190000);
                Assert.Equal(N(Frozen()), _start.Text(Bank + "/Info/Frozen"));
                Assert.Equal(N(_start.ServerPlayer.Gold - Frozen()), _start.Text(Bank + "/Info/Gold"));
                Assert.Equal("500,000", _start.Text(Bank + "/Info/TransferMax"));
                Assert.Equal(N(500000 - Book.TransferredToday(_start.ServerPlayer)), _start.Text(Bank + "/Info/QuotaLeft"));
                Assert.Equal("5%", _start.Text(Bank + "/Info/Fee"));

                Transfer("no" + payee.Auid, "20");
                Refused(3111);

                Transfer(payee.Nickname, "20");
                _start.Must(() => _start.Find(Bank + "/PopupTransferConfirm/Payee") != null, 5, "the transfer's confirmation");
                int credit = Math.Min(40, Book.Credit(_start.ServerPlayer) + Book.Credit(payee));
                Assert.True(credit > 0);
                Assert.Equal(string.Format(DefString.GetString(3101), payee.Nickname, credit), _start.Text(Bank + "/PopupTransferConfirm/Payee"));
                Assert.Equal("10,000", _start.Text(Bank + "/PopupTransferConfirm/Fee"));
                Assert.True(_start.Click(Bank + "/PopupTransferConfirm/BtnClose"));
                CloseBank();
            });
        }

        // Job 28: an empty amount and one above the gold are refused by the bank's own checks, a wrong phone
        // code by the verification; the right code sends the gold, the server keeps it for the payee and the
        // payee joins the payee list, whose deletion the server hears when the bank closes.
        [Fact]
        public void TransferGoesOutAfterThePhoneCode()
        {
            GameServer.Player payee = MakePlayer("pe", 0, 0);
            AsVipWithPhone(() =>
            {
                Gold(600000);
                double gold = _start.ServerPlayer.Gold;
                OpenBank();
                Transfer(payee.Nickname, "");
                Refused((int)MessageId.INPUT_YOUR_AMOUNT);
                Transfer(payee.Nickname, ((int)(gold / 10000) + 1).ToString());
                Refused((int)MessageId.INSUFFIENCT_MONEY);
                Transfer(payee.Nickname, "429522"); // times 10,000 is past int: refused, not sent as the 252,704 it wraps to
                Refused((int)MessageId.TRANSFER_AMOUNT_MAX_EXCEED);

                Transfer(payee.Nickname, "25");
                _start.Must(() => _start.Text(Bank + "/PopupTransferConfirm/BtnConfirm/Label") == DefString.GetString(3124), 5, "the phone check");
                _sms = null;
                Assert.True(_start.Click(Bank + "/PopupTransferConfirm/BtnConfirm"));
                _start.Must(() => _sms != null && _start.Find(Bank + "/PopupEnterCode/CodeInput") != null, 5, "the code's input");
                Assert.True(global::Player.Commands.Type(Bank + "/PopupEnterCode/CodeInput", _sms == "ABCDEFGH" ? "ABCDEFGJ" : "ABCDEFGH"));
                Assert.True(_start.Click(Bank + "/PopupEnterCode/BtnConfirm"));
                _start.Must(() => _start.Text(Bank + "/PopupEnterCode/Message") == DefString.GetString(3151), 5, "the wrong code's message");
                Assert.True(global::Player.Commands.Type(Bank + "/PopupEnterCode/CodeInput", _sms));
                Assert.True(_start.Click(Bank + "/PopupEnterCode/BtnConfirm"));
                _start.Must(() => _start.Text(Bank + "/PopupTransferConfirm/BtnConfirm/Label") == DefString.GetString(3125), 5, "the transfer button");
                Assert.True(_start.Click(Bank + "/PopupTransferConfirm/BtnConfirm"));

                _start.Must(() => _start.Find(Bank + "/TransferDone") != null, 5, "the transfer made");
                GameServer.BankBook.Transfer made = Assert.Single(Book.Waiting(payee));
                Assert.Equal(250000, made.Amount);
                Assert.Equal(gold - 250000, _start.ServerPlayer.Gold);
                Assert.Equal(payee.Nickname, _start.Text(Bank + "/TransferDone/Payee"));
                Assert.Equal("237,500", _start.Text(Bank + "/TransferDone/PayeeGets"));
                Assert.Equal(N(gold), _start.Text(Bank + "/TransferDone/GoldBefore"));
                Assert.Equal(N(gold - 250000), _start.Text(Bank + "/TransferDone/GoldAfter"));

                Assert.True(_start.Click(Bank + "/BtnEnter"));
                _start.Must(() => _start.Find(Bank + "/Info/BtnPayees") != null, 5, "the transfer page again");
                Assert.True(_start.Click(Bank + "/Info/BtnPayees"));
                _start.Must(() => _start.Text(Bank + "/Info/PayeeList/List/Row0/Name") == payee.Nickname, 5, "the payee list");
                Assert.Contains(payee.Nickname, Book.Payees(_start.ServerPlayer));
                Assert.True(_start.Click(Bank + "/Info/PayeeList/List/Row0/BtnDelete"));
                CloseBank();
                _start.Must(() => !Book.Payees(_start.ServerPlayer).Contains(payee.Nickname), 5, "the payee deleted on the server");
            });
        }

        // Jobs 27 and 28 from --start gold:vip: the VIP rank an account starts with (no deposit gives it) stays
        // through a new login, so the bank takes the guest's transfer.
        [Fact]
        public void StartVipRankStaysThroughALoginAndTheTransferGoesOut()
        {
            GameServer.Player payee = MakePlayer("sv", 0, 0);
            _start.ServerPlayer.PrepaidGold = 0;
            AsVipWithPhone(() =>
            {
                SingletonBase<LoginManager>.Instance.ShowMsgBoxToSwitchToPrelogin("test: back to the login");
                _start.Must(() => _start.Click(Popup + "/BtnMiddle"), 5, "the prelogin message");
                _start.Must(() => _start.Click("SceneLogin/Center/panel_login(Clone)/Panel1/BtnLogin"), 60, "the login screen");
                string[] popups = { "SceneGlobal/Center/panel_first_deposit(Clone)", "SceneGlobal/Center/panel_deposit(Clone)",
                    "ScenePlatformLobby/Center/panel_event(Clone)", "ScenePlatformLobby/Center/panel_vip_certificate(Clone)" };
                _start.Must(() => popups.Count(p => _start.Click(p + "/BtnClose")) == 0 && _start.InLobby && _start.Player.Session.IsSessionEstablished, 60, "the lobby after the login");
                Assert.Equal(1, _start.Player.Info.VipRank);

                Gold(600000);
                OpenBank();
                Transfer(payee.Nickname, "20");
                _start.Must(() => _start.Text(Bank + "/PopupTransferConfirm/BtnConfirm/Label") == DefString.GetString(3124), 5, "the phone check");
                _sms = null;
                Assert.True(_start.Click(Bank + "/PopupTransferConfirm/BtnConfirm"));
                _start.Must(() => _sms != null && _start.Find(Bank + "/PopupEnterCode/CodeInput") != null, 5, "the code's input");
                _start.Wait(0.5); // between two of the code popup's once-a-second countdown reads
                Assert.True(global::Player.Commands.Type(Bank + "/PopupEnterCode/CodeInput", _sms));
                Assert.True(_start.Click(Bank + "/PopupEnterCode/BtnConfirm"));
                _start.Must(() => _start.Text(Bank + "/PopupTransferConfirm/BtnConfirm/Label") == DefString.GetString(3125), 5, "the transfer button");
                Assert.True(_start.Click(Bank + "/PopupTransferConfirm/BtnConfirm"));
                _start.Must(() => _start.Find(Bank + "/TransferDone") != null, 5, "the transfer made");
                Assert.Equal(200000, Assert.Single(Book.Waiting(payee)).Amount);
                CloseBank();
            });
        }

        // Job 29: the guest takes one of two transfers waiting for it and declines the other: both golds
        // change on the server and the title bar, and the history tab lists both.
        [Fact]
        public void PayeeTakesOneTransferAndDeclinesTheOther()
        {
            GameServer.Player payer = MakePlayer("pr", 1000000, 1);
            GameServer.BankBook.Transfer first, second;
            System.Threading.Thread.Sleep(1100); // a second after the other tests' transfers, so these two lead the history's four rows
            Assert.Equal(RpcReplyCode.SUCCESS, Book.Send(payer, _start.ServerPlayer, 200000, out first));
            Assert.Equal(RpcReplyCode.SUCCESS, Book.Send(payer, _start.ServerPlayer, 300000, out second));
            double gold = _start.ServerPlayer.Gold;

            OpenBank();
            string rows = Bank + "/PopupNotice/List/";
            _start.Must(() => _start.Text(rows + "Row1/Amount") != null, 5, "the transfers waiting");
            string take = _start.Text(rows + "Row0/Amount") == "285,000" ? "Row0" : "Row1";
            string decline = take == "Row0" ? "Row1" : "Row0";
            Assert.Equal(payer.Nickname, _start.Text(rows + take + "/Name"));
            Assert.True(_start.Click(rows + take + "/BtnAccept"));
            _start.Must(() => _start.Text(rows + take + "/Taken") == DefString.GetString(3128), 5, "the transfer taken");
            Assert.True(_start.Click(rows + decline + "/BtnDecline"));
            _start.Must(() => _start.Text(rows + decline + "/Declined") == DefString.GetString(3129), 5, "the transfer declined");
            Assert.Null(_start.Find(rows + take + "/BtnAccept"));

            _start.Must(() => _start.ServerPlayer.Gold == gold + 285000 && payer.Gold == 1000000 - 300000, 5, "the golds on the server");
            _start.Must(() => _start.Text(StartFixture.TitleBar + "/Money") == _start.Player.Info.GetMoneyString(gold + 285000), 5, "the gold taken");
            Assert.Empty(Book.Waiting(_start.ServerPlayer));


            Assert.True(_start.Click(Bank + "/PopupNotice/BtnClose"));
            Assert.True(_start.Click(Bank + "/TabHistory"));
            _start.Must(() => _start.Find(Bank + "/History/List/Row1") != null, 5, "the history");
            var left = new System.Collections.Generic.List<string>();
            for (int i = 0; i < 4; i++)
            {
                string row = Bank + "/History/List/Row" + i;
                if (_start.Text(row + "/Name") == payer.Nickname)
                {
                    Assert.Equal(DefString.GetString(3140), _start.Text(row + "/Action"));
                    left.Add(_start.Text(row + "/Left"));
                }
            }
            Assert.Equal(new[] { "285,000", DefString.GetString(3141) }, left.OrderBy(t => t == "285,000" ? 0 : 1));
            CloseBank();
        }

        // Job 29: the first of two transfers taken by its row, "take all" takes the other one, says so and closes.
        [Fact]
        public void TakeAllTakesTheTransfersStillWaiting()
        {
            GameServer.Player payer = MakePlayer("pa", 1000000, 1);
            GameServer.BankBook.Transfer first, second;
            Assert.Equal(RpcReplyCode.SUCCESS, Book.Send(payer, _start.ServerPlayer, 200000, out first));
            Assert.Equal(RpcReplyCode.SUCCESS, Book.Send(payer, _start.ServerPlayer, 300000, out second));
            double gold = _start.Player.Info.Gold;

            OpenBank();
            _start.Must(() => _start.Text(Bank + "/PopupNotice/List/Row1/Amount") != null, 5, "the transfers waiting");
            Assert.True(_start.Click(Bank + "/PopupNotice/List/Row0/BtnAccept"));
            _start.Must(() => _start.Player.Info.Gold == gold + 190000, 5, "the first transfer taken");
            _start.Wait(0.2); // the row's answer, after the gold
            Assert.True(_start.Click(Bank + "/PopupNotice/BtnAllGet"));
            _start.Must(() => _start.Text(Popup + "/Content") == DefString.GetString(3152), 5, "the message of all taken");
            Assert.Empty(Book.Waiting(_start.ServerPlayer));
            Assert.Null(_start.Find(Bank + "/PopupNotice"));
            Assert.True(_start.Click(Popup + "/BtnMiddle"));
            CloseBank();
        }

        // Job 30: the credit history shows the guest's credit and lists the transfers the guest took, by the other
        // player, with the credit the server gave; the tabs split what was sent from what was received.
        [Fact]
        public void CreditHistoryListsTheTransfersTaken()
        {
            GameServer.Player payer = MakePlayer("ph", 1000000, 1);
            GameServer.BankBook.Transfer made;
            Assert.Equal(RpcReplyCode.SUCCESS, Book.Send(payer, _start.ServerPlayer, 400000, out made));
            Assert.Equal(RpcReplyCode.SUCCESS, Book.Settle(_start.ServerPlayer, made.Uid, (int)BankDefine.TransferStatus.Accepted, out made));

            OpenBank();
            Assert.True(_start.Click(Bank + "/Info/BtnCredit"));
            _start.Must(() => _start.Text(Credit + "/Name") == _start.Nickname && _start.Find(Credit + "/List/Row0") != null, 10, "the credit history");
            Assert.Equal("btn_credibility2", _start.Find(Credit + "/btn_all").GetComponent<UISprite>().spriteName);
            Assert.Equal(string.Format(" ({0})", Math.Min(40, Book.Credit(_start.ServerPlayer))), _start.Text(Credit + "/Credit"));

            Assert.True(_start.Click(Credit + "/btn_in"));
            string row = null;
            for (int i = 0; i < 4 && row == null; i++)
            {
                if (_start.Text(Credit + "/List/Row" + i + "/Name") == payer.Nickname)
                {
                    row = Credit + "/List/Row" + i;
                }
            }
            Assert.NotNull(row);
            Assert.Equal(DefString.GetString(3169), _start.Text(row + "/Action"));
            Assert.Equal("380,000", _start.Text(row + "/Amount"));
            Assert.Equal(Math.Min(40, Book.Credit(payer) + Book.Credit(_start.ServerPlayer)).ToString(), _start.Text(row + "/Credit"));

            Assert.True(_start.Click(Credit + "/btn_out"));
            _start.Must(() => _start.Find(Credit + "/List/Row0") == null || _start.Text(Credit + "/List/Row0/Action") == DefString.GetString(3168), 5, "the sent tab");
            Assert.True(_start.Click(Credit + "/BtnClose"));
            _start.Must(() => _start.Find(Credit) == null, 5, "the credit history closed");
            CloseBank();
        }
    }
}
