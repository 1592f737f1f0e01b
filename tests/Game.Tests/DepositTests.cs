// Jobs 31-36: deposit, first and lucky deposit, prepaid promotion, monthly card, bankruptcy relief and
// store, run from the shared start (StartFixture) by the player's clicks against the stand-in server.
using Game.Common;
using Game.Core.Common;
using Game.Core.Scene;
using Game.Project;
using Game.Project.Manager;
using GameServer;
using Xunit;

namespace Game.Tests
{
    [Collection("Start")]
    public class DepositTests
    {
        const string Global = "SceneGlobal/Center";
        const string Popup = Global + "/Panel_popup(Clone)";
        const string Store = "ScenePlatformLobby/Center/panel_store(Clone)";
        const string Relief = "ScenePlatformLobby/Center/panel_bankruptcy(Clone)";

        readonly StartFixture _start;

        public DepositTests(StartFixture start)
        {
            _start = start;
            _start.ToLobby();
        }

        void SetGold(double gold)
        {
            SolbeNix.ServerRpc.GMCmd("/gold " + (gold - _start.ServerPlayer.Gold));
            _start.Must(() => _start.Player.Info.Gold == gold, 10, "the gold at " + gold);
        }

        void Buy(string slot)
        {
            Assert.True(_start.Click(Store + "/Goods/Grid/" + slot + "/BtnBuy"));
            _start.Must(() => _start.Text(Popup + "/Content") != null, 5, "a message");
            if (_start.Text(Popup + "/Content") == DefString.GetString(930))
            {
                Assert.True(_start.Click(Popup + "/BtnRight"));
                _start.Must(() => _start.Text(Popup + "/Content") != null && _start.Text(Popup + "/Content") != DefString.GetString(930), 5, "the store's answer");
            }
        }

        // Job 31 (and the first deposit of 32): the title bar's deposit button lists the server's products
        // (the price list rows, the first-buy row on top) with the design's prices; a purchase ends in the
        // game's cancelled message, and one the test approves is paid: the server credits the pack's gold
        // with its extra percent, the first-buy offer goes and the first deposit counts as done.
        [Fact]
        public void DepositListsTheServersProductsAndOnlyAnApprovedPurchaseIsPaid()
        {
            const string Deposit = Global + "/panel_deposit(Clone)";
            Assert.True(_start.Click(StartFixture.TitleBar + "/BtnDeposit"));
            _start.Must(() => _start.Find(Deposit + "/Products/Pack3") != null, 10, "the deposit packs");
            Assert.Equal(new[] { "NT 30", "NT 150", "NT 300" }, new[] { _start.Text(Deposit + "/Products/Pack1/Price"), _start.Text(Deposit + "/Products/Pack2/Price"), _start.Text(Deposit + "/Products/Pack3/Price") });
            Assert.NotNull(_start.Find(Deposit + "/Products/Pack1/FirstBuy"));
            Assert.Equal(_start.ServerPlayer.Gold, _start.Player.Info.Gold);
            double gold = _start.Player.Info.Gold;

            Assert.True(_start.Click(Deposit + "/Products/Pack2"));
            _start.Must(() => _start.Text(Popup + "/Content") == DefString.GetString(912), 5, "the cancelled message");
            Assert.True(_start.Click(Popup + "/BtnMiddle"));
            Assert.Equal(gold, _start.ServerPlayer.Gold);

            com.telveza.mars.PurchaseDesk.ApproveNextPurchase();
            Assert.True(_start.Click(Deposit + "/Products/Pack1"));
            _start.Must(() => _start.Text(Popup + "/Content") == DefString.GetString(916), 10, "the paid message");
            Assert.True(_start.Click(Popup + "/BtnMiddle"));
            _start.Must(() => _start.Text(StartFixture.TitleBar + "/Money") == _start.Player.Info.GetMoneyString(gold + 60000), 10, "the deposit's gold");
            Assert.Equal(gold + 60000, _start.ServerPlayer.Gold);
            _start.Must(() => _start.Find(Deposit + "/Products/Pack1/FirstBuy") == null, 5, "the first-buy offer gone");
            Assert.True(SingletonBase<DepositManager>.Instance.IsFirstDepositDone);
            Assert.True(_start.Click(Deposit + "/BtnClose"));
            _start.Must(() => _start.InLobby && _start.Find(Deposit) == null, 10, "the lobby");
        }

        // Buys the open offer's pack: first the game's cancelled message, then paid by the test's approval.
        void BuyOfferTwice(string buy)
        {
            Assert.True(_start.Click(buy));
            _start.Must(() => _start.Text(Popup + "/Content") == DefString.GetString(912), 5, "the cancelled message");
            Assert.True(_start.Click(Popup + "/BtnMiddle"));
            com.telveza.mars.PurchaseDesk.ApproveNextPurchase();
            Assert.True(_start.Click(buy));
            _start.Must(() => _start.Text(Popup + "/Content") == DefString.GetString(916), 10, "the paid message");
            Assert.True(_start.Click(Popup + "/BtnMiddle"));
            _start.Must(() => _start.InLobby, 10, "the lobby after the offer");
        }

        // Job 32 (lucky deposit): a player whose gold is in a lucky deposit row's range is offered its
        // pack for a while; the panel shows the row's gold with its extra percent, and a paid purchase
        // credits it and ends the offer (the prepaid promotion takes its place).
        [Fact]
        public void LuckyDepositOffersItsPackUntilItIsBought()
        {
            const string Lucky = "ScenePlatformLobby/Center/panel_lucky_deposit(Clone)";
            SetGold(3000);
            SingletonBase<LuckyDeposit>.Instance.ShowLuckyDeposit();
            _start.Must(() => _start.Find(Lucky + "/BtnBuy") != null, 10, "the lucky deposit");
            Assert.NotEqual(0u, SingletonBase<LuckyDeposit>.Instance.Id);
            Assert.Equal("210000", _start.Text(Lucky + "/Gold"));
            Assert.Equal("150", _start.Text(Lucky + "/Price"));
            BuyOfferTwice(Lucky + "/BtnBuy");
            Assert.Equal(3000 + 210000, _start.ServerPlayer.Gold);
            _start.Must(() => SingletonBase<LuckyDeposit>.Instance.Id == 0 && SingletonBase<LuckyDeposit>.Instance.NowType != LuckyDeposit.ShowType.LuckyDeposit, 5, "the offer over");
            SetGold(10000);
        }

        // Job 33: the day's prepaid promotion of the player's kind (by the gold deposited so far) opens
        // from the title bar's offer button; a paid purchase credits its gold and that kind is not
        // offered again.
        [Fact]
        public void PrepaidPromotionSellsEachKindOnce()
        {
            const string Promotion = "ScenePlatformLobby/Center/panel_event_deposit(Clone)";
            Game.RpcImplement.RpcSender.PrepaidPromotion();
            _start.Must(() => _start.Find(StartFixture.TitleBar + "/BtnLuckyDeposit") != null, 10, "the offer button");
            int type = _start.Player.PrepaidPromotion.GetShowType();
            var row = DesignRows.Row("prepaid_promotion", type);
            int gold = DesignRows.Int(DesignRows.Row("goldprice_setup", DesignRows.Int(row, "product_id")), "gold");
            Assert.True(_start.Click(StartFixture.TitleBar + "/BtnLuckyDeposit"));
            _start.Must(() => _start.Find(Promotion + "/BtnBuy") != null, 10, "the prepaid promotion");
            Assert.Equal(DesignRows.Int(row, "preferential_percent") + "%", _start.Text(Promotion + "/ExtraPercent"));
            Assert.Equal(gold.ToString("N0"), _start.Text(Promotion + "/Gold"));
            double before = _start.ServerPlayer.Gold;
            BuyOfferTwice(Promotion + "/BtnBuy");
            Assert.Equal(before + gold + gold * DesignRows.Int(row, "preferential_percent") / 100, _start.ServerPlayer.Gold);
            Assert.Contains(type, GameRpc.MoneyOf(_start.ServerPlayer).PromotionsBought);
            _start.Must(() => _start.Find(StartFixture.TitleBar + "/BtnLuckyDeposit") == null, 5, "the kind bought");
        }

        // Job 34, from the mahjong lobby's monthly card button: the buy popup's purchase ends cancelled, an
        // approved one starts the card (30 days) and offers the day's gold (define_value 31); it is taken
        // once, the next claim the same day is refused and the button then shows the card's end instead.
        [Fact]
        public void MonthlyCardGivesItsDailyGoldOncePerDay()
        {
            const string Card = Global + "/Panel_special_popup(Clone)";
            const string CardBtn = "SceneLobby/Center/panel_lobby(Clone)/BtnMonthlyCard";
            _start.EnterGameLobby(StartFixture.Lobby + "/Games/01_2/BtnMahjong", () => Game.Gui.Panel.PanelRanking.MjShowed, () => _start.Find(CardBtn) != null, "the mahjong lobby");
            for (int paid = 0; paid < 2; paid++)
            {
                _start.Must(() => _start.Click(CardBtn), 10, "the monthly card button");
                _start.Must(() => _start.Find(Card + "/BuyMonthlyCard/BtnBuy") != null, 10, "the monthly card's buy popup");
                Assert.Equal(DefString.GetString(901), _start.Text(Card + "/BuyMonthlyCard/Title"));
                if (paid == 1)
                {
                    com.telveza.mars.PurchaseDesk.ApproveNextPurchase();
                }
                Assert.True(_start.Click(Card + "/BuyMonthlyCard/BtnBuy"));
                _start.Must(() => _start.Text(Popup + "/Content") == DefString.GetString(912) || _start.Find(Card + "/GetMonthlyCard/BtnGet") != null, 10, "the purchase's answer");
                if (paid == 0)
                {
                    Assert.True(_start.Click(Popup + "/BtnMiddle"));
                    Assert.Equal(0u, GameRpc.MoneyOf(_start.ServerPlayer).MonthCardEnd);
                }
            }
            Assert.Equal(DefString.GetString(903), _start.Text(Card + "/GetMonthlyCard/Title"));
            Assert.Equal(DesignRows.Define(31).ToString(), _start.Text(Card + "/GetMonthlyCard/Gold"));
            _start.Must(() => _start.Player.Info.MonthCardEndTime > GameTime.instance.GetAdjustTime() + 29 * 86400, 5, "the card's end");

            double gold = _start.ServerPlayer.Gold;
            Assert.True(_start.Click(Card + "/GetMonthlyCard/BtnGet"));
            _start.Must(() => _start.Player.Info.MonthCardGemDailyTime > GameTime.instance.GetAdjustTime(), 5, "the day's gold taken");
            Assert.Equal(gold + DesignRows.Define(31), _start.ServerPlayer.Gold);
            SolbeNix.ServerRpc.GetMonthlyCardReward();
            _start.Wait(1);
            Assert.Equal(gold + DesignRows.Define(31), _start.ServerPlayer.Gold);

            Assert.True(_start.Click(CardBtn));
            _start.Must(() => _start.Find(Card + "/MonthlyCardInfo/BtnClose") != null, 5, "the card's info");
            Assert.Equal(DefString.GetString(905), _start.Text(Card + "/MonthlyCardInfo/Title"));
            Assert.True(_start.Click(Card + "/MonthlyCardInfo/BtnClose"));
            _start.Must(() => _start.Find(Card) == null, 5, "the popup closed");
            _start.ToLobby();
        }

        // Job 36: the store's pages come from the server's draw of the design tables; two buys take the
        // price from the gold (then the bonus) shown and put the goods in the backpack; goods dearer than
        // the player's gold are refused with the game's message and nothing is taken.
        [Fact]
        public void StoreSellsGoodsForGoldAndBonusAndRefusesWhatCostsTooMuch()
        {
            SetGold(10000);
            SolbeNix.ServerRpc.GMCmd("/bonus 1000");
            _start.Must(() => _start.Player.Info.Bonus >= 1000, 10, "the bonus");
            Assert.True(_start.Click(StartFixture.TitleBar + "/BtnStore"));
            _start.Must(() => _start.Text(Store + "/Goods/Grid/Row1/Item1/Name") != null, 10, "the gold page");
            var gold = GameRpc.MoneyOf(_start.ServerPlayer).Stores[1];
            Assert.Equal(new[] { 2001, 2003 }, new[] { (int)gold["101"]["item_id"], (int)gold["102"]["item_id"] });
            Assert.Equal(_start.Player.Info.GetMoneyString(10000), _start.Text(Global + "/panel_Title(Clone)/Gold"));

            uint had = _start.ServerPlayer.Items.TryGetValue(2003, out uint n) ? n : 0;
            Buy("Row1/Item1");
            Assert.Equal(DefString.GetString(931), _start.Text(Popup + "/Content"));
            Assert.True(_start.Click(Popup + "/BtnMiddle"));
            Buy("Row1/Item2");
            Assert.True(_start.Click(Popup + "/BtnMiddle"));
            _start.Must(() => _start.Text(Global + "/panel_Title(Clone)/Gold") == _start.Player.Info.GetMoneyString(3000), 5, "the gold after two buys");
            Assert.NotNull(_start.Find(Store + "/Goods/Grid/Row1/Item2/SoldOut"));
            Assert.Equal(had + 2, _start.ServerPlayer.Items[2003]);
            Assert.Equal(had + 2, _start.Player.Backpack.GetItemAmount(2003));

            Buy("Row2/Item2");
            Assert.Equal(DefString.GetString(301), _start.Text(Popup + "/Content"));
            Assert.True(_start.Click(Popup + "/BtnLeft"));
            Assert.Equal(3000, _start.ServerPlayer.Gold);

            Assert.True(_start.Click(Store + "/Tabs/BtnBonus"));
            _start.Must(() => _start.Find(Store + "/Tabs/BtnBonus/On") != null && _start.Find(Store + "/Goods/Grid/Row2") == null, 5, "the bonus page");
            Assert.Equal("80", _start.Text(Store + "/Goods/Grid/Row1/Item1/DiscountPrice"));
            double bonus = _start.Player.Info.Bonus;
            Buy("Row1/Item1");
            Assert.True(_start.Click(Popup + "/BtnMiddle"));
            _start.Must(() => _start.Text(Global + "/panel_Title(Clone)/Bonus") == (bonus - 80).ToString("F0"), 5, "the bonus after a buy");
            Assert.True(_start.Click(Global + "/panel_Title(Clone)/BtnBack"));
        }

        // Job 35: under the line (define_value 21) the lobby offers the relief when it shows again; the
        // server grants the bonus (row 41) once a day, so the next showing offers nothing and the lobby's
        // relief button counts down to the next day.
        [Fact]
        public void BankruptcyReliefIsOfferedUnderTheLineOncePerDay()
        {
            double bonus = _start.Player.Info.Bonus;
            SetGold(DesignRows.Define(21) - 500);
            for (int round = 0; round < 2; round++)
            {
                Assert.True(_start.Click(StartFixture.TitleBar + "/BtnStore"));
                _start.Must(() => _start.Find(Store) != null, 10, "the store");
                Assert.True(_start.Click(Global + "/panel_Title(Clone)/BtnBack"));
                if (round == 0)
                {
                    _start.Must(() => _start.Find(Relief) != null, 10, "the relief popup");
                    Assert.Equal(DesignRows.Define(41).ToString(), _start.Text(Relief + "/Bonus"));
                    Assert.Equal(DefString.GetString(605), _start.Text(Relief + "/Text"));
                    _start.Must(() => _start.Player.BankruptcyProtect.NextGetTime > 0, 10, "the relief's answer");
                    Assert.True(_start.Click(Relief + "/BtnClose"));
                }
                _start.Must(() => _start.InLobby, 10, "the lobby");
            }
            _start.Wait(2);
            Assert.Null(_start.Find(Relief));
            Assert.Equal(bonus + DesignRows.Define(41), _start.Player.Info.Bonus);
            Assert.Equal(_start.ServerPlayer.NextBankruptcyProtect, (uint)_start.Player.BankruptcyProtect.NextGetTime);
            Assert.NotNull(_start.Find(StartFixture.Lobby + "/BankruptcyProtect/Countdown"));
            SetGold(10000);
        }
    }
}
