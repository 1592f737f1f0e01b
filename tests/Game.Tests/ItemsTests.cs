// Jobs 37-43: the backpack (list, use, sell, compose, expand), the daily reward, the daily missions, the
// events, the download reward and the rating reward, run from the shared start (StartFixture) by the
// player's clicks against the stand-in server's items, claims and progress.
using System.Collections.Generic;
using System.Linq;
using Game.Common;
using Game.RpcImplement;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Tests in the "Start" collection never run at the same time. They all drive the one client
    /// and server that StartFixture holds, so each test leaves the player's shared state as the
    /// next one expects.
    /// </summary>
    [Collection("Start")]
    public class ItemsTests
    {
        /// <summary>
        /// Paths in the scene that the fixture's Find, Text and Click look up. "(Clone)" names are
        /// panels created at run time, named the way Unity names instantiated copies.
        /// </summary>
        const string Global = "SceneGlobal/Center";
        const string Items = "ScenePlatformLobby/Center/panel_item(Clone)";
        const string Popup = Global + "/Panel_popup(Clone)";
        const string OneItem = Global + "/panel_getoneitem(Clone)";
        const string ManyItems = Global + "/Panel_getItem(Clone)";
        const string Coin = Global + "/Panel_coin_popup(Clone)";

        readonly StartFixture _start;

        public ItemsTests(StartFixture start)
        {
            _start = start;
            // xUnit builds this class once per test, so every test begins in the lobby whatever
            // panel the previous test left open.
            _start.ToLobby();
        }

        /// <summary>
        /// The server's record of the logged-in player. Tests read it to check gold, items, rewards
        /// and progress directly, without relying on the client's view.
        /// </summary>
        GameServer.Player Server
        {
            get { return _start.ServerPlayer; }
        }

        /// <summary>The guest's backpack on the server, then on the client (ItemList has no caller but this).</summary>
        void SetItems(params uint[] idAmount)
        {
            // The server's backpack is cleared and refilled inside World.Lock, as every write to
            // server state in these tests is.
            _start.World.Lock(() =>
            {
                Server.Items.Clear();
                // Arguments come in pairs: item id, then amount. SetItems(101, 1, 201, 3) gives
                // 101→1 and 201→3. An odd count would read past the end.
                for (int i = 0; i < idAmount.Length; i += 2)
                {
                    Server.Items[idAmount[i]] = idAmount[i + 1];
                }
            });
            // Asks the server for the list, then waits until the client backpack holds exactly
            // that many kinds with each amount matching.
            RpcSender.ItemList();
            _start.Must(() => _start.Player.Backpack.Count == idAmount.Length / 2
                && Enumerable.Range(0, idAmount.Length / 2).All(i => _start.Player.Backpack.GetItemAmount(idAmount[2 * i]) == idAmount[2 * i + 1]), 10, "the backpack");
        }

        /// <summary>
        /// Clicks a popup's button and waits 1 so the popup is gone before the next step.
        /// </summary>
        void Close(string popupButton)
        {
            Assert.True(_start.Click(popupButton));
            _start.Wait(1);
        }

        void OpenItems()
        {
            Assert.True(_start.Click(StartFixture.TitleBar + "/BtnItem"));
            // The Space label appears only once the panel has been built, so the checks that
            // follow can read its rows.
            _start.Must(() => _start.Find(Items + "/Space") != null, 10, "the backpack panel");
        }

        // Job 37: the server's items are listed; one used (its rewards come) and one sold (the money comes);
        // picking more than held stops at what is held, and the server refuses a larger sale.
        [Fact]
        public void BackpackListsUsesAndSellsItems()
        {
            // One gift bag (101) and three red gems (201). "2/50" counts kinds held against the
            // capacity.
            SetItems(101, 1, 201, 3);
            double gold = Server.Gold;
            OpenItems();
            Assert.Equal("2/50", _start.Text(Items + "/Space"));
            Assert.Equal("Red gem", _start.Text(Items + "/Sell/List/Row0/Item0/Name"));
            Assert.Equal("3", _start.Text(Items + "/Sell/List/Row0/Item0/Amount"));
            Assert.Equal("Gift bag", _start.Text(Items + "/Sell/List/Row0/Item1/Name"));

            Assert.True(_start.Click(Items + "/Sell/List/Row0/Item0/BtnAction"));
            _start.Must(() => _start.Find(Global + "/panel_amount_pick(Clone)") != null, 5, "the amount pick");
            // Five clicks on add from the starting pick stop at the 3 gems held. The gain is 3 ×
            // 200 = 600.
            for (int i = 0; i < 5; i++)
            {
                Assert.True(_start.Click(Global + "/panel_amount_pick(Clone)/BtnAdd"));
            }
            Assert.Equal("3", _start.Text(Global + "/panel_amount_pick(Clone)/PickAmount"));
            Assert.Equal("600", _start.Text(Global + "/panel_amount_pick(Clone)/GainAmount"));
            Assert.True(_start.Click(Global + "/panel_amount_pick(Clone)/BtnRight"));
            // The coin popup shows the 600 gold gained, the server's gold rises by the same
            // amount, and Space drops to 1/50 because the gems are gone.
            _start.Must(() => _start.Text(Coin + "/UpGold/Value") == "600", 10, "the sale's proceeds");
            Assert.Equal(gold + 600, Server.Gold);
            Assert.Equal("1/50", _start.Text(Items + "/Space"));
            Close(Coin + "/BtnMiddle");

            // Sent directly, bypassing the amount pick. Selling 5 of the single bag is refused
            // with "Error:2", and the server still holds 1.
            RpcSender.ItemSell(101, 5);
            _start.Must(() => _start.Text(Popup + "/Content") == "Error:2", 10, "the refused sale");
            Assert.Equal(1u, Server.Items[101]);
            Close(Popup + "/BtnMiddle");

            Assert.True(_start.Click(Items + "/Tabs/BtnUse"));
            _start.Must(() => _start.Text(Items + "/Use/List/Row0/Item0/Name") == "Gift bag", 5, "the use tab");
            // Using the gift bag shows its rewards: a red gem row and a 500 row. The bag is
            // consumed and 2 gems arrive, so gold is the earlier 600 plus 500, which is 1100 above
            // the start.
            Assert.True(_start.Click(Items + "/Use/List/Row0/Item0/BtnAction"));
            _start.Must(() => _start.Find(ManyItems + "/List/Grid/Row1") != null, 10, "the gift bag's items");
            Assert.Equal("Red gem", _start.Text(ManyItems + "/List/Grid/Row0/Name"));
            Assert.Equal("500", _start.Text(ManyItems + "/List/Grid/Row1/Amount"));
            Assert.Equal(new Dictionary<uint, uint> { { 201, 2 } }, Server.Items);
            Assert.Equal(gold + 1100, Server.Gold);
            Close(ManyItems + "/Btn");
            // The client's backpack has caught up with the server's 2 gems.
            Assert.Equal(2u, _start.Player.Backpack.GetItemAmount(201));
            _start.ToLobby();
        }

        // Job 38: a recipe with its materials composes its item; one without them is refused, by its
        // disabled button and by the server; the bag is expanded for the define_value price.
        [Fact]
        public void BackpackComposesAndExpands()
        {
            // Three red gems and two of item 202, enough for the first recipe only.
            SetItems(201, 3, 202, 2);
            OpenItems();
            Assert.True(_start.Click(Items + "/Tabs/BtnMix"));
            _start.Must(() => _start.Find(Items + "/Mix/List/Row1") != null, 5, "the recipes");
            // Material amounts read as held/needed, with the held count colour-tagged: black here
            // where 3 of 3 are held, red where none are.
            Assert.Equal("[000000]3[000000]/3", _start.Text(Items + "/Mix/List/Row0/Material1/Amount"));
            Assert.True(_start.Click(Items + "/Mix/List/Row0/BtnCompose"));
            _start.Must(() => _start.Find(Popup + "/BtnRight") != null, 5, "the compose question");
            // Compose asks for confirmation first. After it, the server holds only the crown
            // (203), so the recipe consumed every material.
            Assert.True(_start.Click(Popup + "/BtnRight"));
            _start.Must(() => _start.Text(OneItem + "/Name") == "Crown", 10, "the composed crown");
            Assert.Equal(new Dictionary<uint, uint> { { 203, 1 } }, Server.Items);
            Close(OneItem + "/BtnClose");

            // the second recipe needs a blue gem: its button is off and the server refuses it
            Assert.Equal("[FF0000]0[000000]/1", _start.Text(Items + "/Mix/List/Row1/Material1/Amount"));
            // The disabled button opens nothing, even after a wait.
            Assert.True(_start.Click(Items + "/Mix/List/Row1/BtnCompose"));
            _start.Wait(1);
            Assert.Null(_start.Find(Popup));
            // The same recipe sent directly is refused with "Error:2", and the crown stays the
            // only item.
            RpcSender.ItemComposite(2);
            _start.Must(() => _start.Text(Popup + "/Content") == "Error:2", 10, "the refused recipe");
            Assert.Equal(new Dictionary<uint, uint> { { 203, 1 } }, Server.Items);
            Close(Popup + "/BtnMiddle");

            uint capacity = Server.BackpackCapacity;
            double gold = Server.Gold;
            Assert.True(_start.Click(Items + "/BtnExpand"));
            // Expansion is priced at 2000 gold, shown as the amount taken.
            _start.Must(() => _start.Text(Coin + "/DownGold/Value") == "2000", 5, "the expansion's price");
            Assert.True(_start.Click(Coin + "/BtnRight"));
            // Text 403 is filled with the old and the new capacity, for example 50 and 60. Space
            // then reads 1 over the new capacity, because only the crown remains.
            _start.Must(() => _start.Text(Popup + "/Content") == string.Format(DefString.GetString(403), capacity, capacity + 10), 10, "the expansion");
            Assert.Equal(gold - 2000, Server.Gold);
            Assert.Equal("1/" + (capacity + 10), _start.Text(Items + "/Space"));
            _start.ToLobby();
        }

        // Job 39: the start's popup took today's box without its VIP part; taking it again is refused; the
        // VIP part needs the VIP rank of the row, then it is taken.
        [Fact]
        public void DailyRewardIsTakenOnceADayAndItsVipPart()
        {
            Assert.Contains("panel_dailyReward(Clone)", _start.StartPopups);
            // Box id → whether its VIP part was taken. Box 1 is present with the part not taken.
            Assert.Equal(new Dictionary<int, bool> { { 1, false } }, Server.Rewards.DailyBoxes);
            int replies = 0;
            // A refused claim changes no panel, so the replies are counted through the event
            // instead. The listener is removed in finally so this counter does not stay on the
            // shared player.
            System.Action<Game.Project.Player.DailyRewardEvent> count = e => replies++;
            _start.Player.DailyReward.Event.AddListener(Game.Project.Player.DailyRewardEventType.DAILY_REWARD, count);
            try
            {
                double gold = Server.Gold;
                RpcSender.GetDailyReward(1);
                _start.Must(() => replies == 1, 10, "the second claim's answer");
                // The second claim pays nothing, and the reward count stays at 1.
                Assert.Equal(gold, Server.Gold);
                Assert.Equal(1, _start.Player.DailyReward.RewardCount);
            }
            finally
            {
                _start.Player.DailyReward.Event.RemoveListener(Game.Project.Player.DailyRewardEventType.DAILY_REWARD, count);
            }

            const string Box = "ScenePlatformLobby/Center/panel_dailyReward(Clone)/List/Grid/Box0";
            Assert.True(_start.Click(StartFixture.TitleBar + "/BtnDailyReward"));
            _start.Must(() => _start.Text(Box + "/Vip/Text") == "VIP 1", 10, "the daily reward boxes");
            // No Taken mark yet, because the VIP part is still open. At VIP rank 0, clicking shows
            // text 503 instead of paying.
            Assert.Null(_start.Find(Box + "/Taken"));
            Assert.True(_start.Click(Box + "/Icon"));
            _start.Must(() => _start.Text(Popup + "/Content") == DefString.GetString(503), 5, "the VIP rank needed");
            Close(Popup + "/BtnLeft");
            try
            {
                Server.VipRank = 1;
                // The server's rank is raised first. This call, followed by the wait, makes the
                // client's Info.VipRank catch up before the box is clicked again.
                RpcSender.PlayerInfoServerCmd(1, new List<uint>(), new List<string>());
                _start.Must(() => _start.Player.Info.VipRank == 1, 10, "the VIP rank");
                double gold = Server.Gold;
                Assert.True(_start.Click(Box + "/Icon"));
                _start.Must(() => _start.Text(OneItem + "/Content") == DefString.GetString(504), 10, "the VIP part");
                // The VIP part pays 500 gold, and the box then shows its Taken mark.
                Assert.Equal(gold + 500, Server.Gold);
                Assert.NotNull(_start.Find(Box + "/Taken"));
                Close(OneItem + "/BtnClose");
            }
            finally
            {
                // Runs even after a failed assertion, so later tests in the shared session see
                // rank 0 again.
                Server.VipRank = 0;
                RpcSender.PlayerInfoServerCmd(1, new List<uint>(), new List<string>());
            }
            _start.ToLobby();
        }

        // Job 40: the day's missions with the progress the server counted (a login, spins, two sales); a finished
        // one's reward taken; an unfinished one is refused, by the panel and by the server.
        [Fact]
        public void DailyMissionsCountAndPayFinishedOnes()
        {
            // the spins of earlier slot tests stay under the spinner's ten (the list asked again shows it)
            _start.World.Lock(() =>
            {
                // Caps the Spinner mission's progress at 9, below its target of 10, whatever spins
                // earlier tests made. The key is touched only if it exists.
                if (Server.Rewards.MissionValue.ContainsKey(2)) Server.Rewards.MissionValue[2] = System.Math.Min(Server.Rewards.MissionValue[2], 9u);
            });
            // Fetching the list again lets the client see the capped value.
            RpcSender.DailyMissisonList();
            // Two gems, then one sale of both. The Merchant mission (4) needs 2 and must reach at
            // least 2, while Spinner must stay under 10.
            SetItems(201, 2);
            RpcSender.ItemSell(201, 2);
            _start.Must(() => _start.Player.DailyMission.GetSortedList().Any(m => m.Id == 4 && m.NowValue >= 2)
                && _start.Player.DailyMission.GetSortedList().All(m => m.Id != 2 || m.NowValue < 10), 10, "the sales counted");
            Assert.True(_start.Click(StartFixture.TitleBar + "/BtnMission"));
            const string Grid = "ScenePlatformLobby/Center/panel_mission(Clone)/List/Grid";
            _start.Must(() => _start.Find(Grid + "/Mission3") != null, 10, "the missions");
            // Finds the first of Mission0 to Mission3 whose name contains the text, so the grid's
            // order does not matter. First throws if none match.
            System.Func<string, string> row = name => Enumerable.Range(0, 4).Select(i => Grid + "/Mission" + i)
                .First(p => _start.Text(p + "/Name").Contains(name));
            // The description ends with the progress as value/target, colour-tagged differently
            // for an unfinished and a finished mission.
            Assert.Equal("Spin the slots 10 times [e3c51c](" + Server.Rewards.MissionValue[2] + "/10)", _start.Text(row("Spinner") + "/Description"));
            Assert.Equal("Sell 2 item(s) [a078a4](2/2)", _start.Text(row("Merchant") + "/Description"));

            // The finished Merchant mission pays a blue gem (202) and then shows a Done mark.
            Assert.True(_start.Click(row("Merchant")));
            _start.Must(() => _start.Text(OneItem + "/Name") == "Blue gem", 10, "the mission's reward");
            Assert.Equal(1u, Server.Items[202]);
            Close(OneItem + "/BtnClose");
            Assert.NotNull(_start.Find(row("Merchant") + "/Done"));

            // Clicking the unfinished Spinner opens nothing. The direct claim is refused with text
            // 3302.
            Assert.True(_start.Click(row("Spinner")));
            _start.Wait(1);
            Assert.Null(_start.Find(OneItem));
            RpcSender.GetDailyMissisonReward(2);
            _start.Must(() => _start.Text(Popup + "/Content") == DefString.GetString(3302), 10, "the unfinished mission refused");
            Close(Popup + "/BtnMiddle");
            _start.ToLobby();
        }

        // Job 41: the event rows of the design tables with the player's progress; a reached one paid once,
        // a second claim refused.
        [Fact]
        public void EventsShowProgressAndPayReachedTargets()
        {
            const string Events = "ScenePlatformLobby/Center/panel_event(Clone)";
            Assert.True(_start.Click(StartFixture.TitleBar + "/BtnEvents"));
            _start.Must(() => _start.Find(Events + "/Accumulate/BtnGet") != null, 10, "the events");
            // The first event opens selected; the others show their normal state.
            Assert.Equal("Login gift", _start.Text(Events + "/List/Event0/Select/Title"));
            Assert.Equal("Merchant week", _start.Text(Events + "/List/Event1/Normal/Title"));
            Assert.StartsWith("Logged in ", _start.Text(Events + "/Accumulate/Progress"));

            double gold = Server.Gold;
            // An item that is not held counts as 0, so the check below works whether or not bags
            // are present.
            uint bags = Server.Items.ContainsKey(101) ? Server.Items[101] : 0;
            Assert.True(_start.Click(Events + "/Accumulate/BtnGet"));
            // The login gift pays 2000 gold and one gift bag. A second claim is refused with text
            // 3311.
            _start.Must(() => _start.Text(ManyItems + "/List/Grid/Row0/Amount") == "2000", 10, "the login gift");
            Assert.Equal(gold + 2000, Server.Gold);
            Assert.Equal(bags + 1, Server.Items[101]);
            Close(ManyItems + "/Btn");
            Assert.True(_start.Click(Events + "/Accumulate/BtnGet"));
            _start.Must(() => _start.Text(Popup + "/Content") == DefString.GetString(3311), 5, "the second claim refused");
            Close(Popup + "/BtnMiddle");

            Assert.True(_start.Click(Events + "/List/Event1"));
            _start.Must(() => _start.Text(Events + "/Accumulate/Description") == "Sell 3 items this week to get a crown.", 5, "the second event");
            int sold = (int)Server.Events["2"]["value"];
            // Progress toward 3 sales is clamped at zero. With 2 sold it reads "1 more to go";
            // with 5 sold it reads "0 more to go". Status 1 marks the login gift as claimed.
            Assert.Equal(string.Format("Sold {0} item(s), {1} more to go", sold, System.Math.Max(0, 3 - sold)), _start.Text(Events + "/Accumulate/Progress"));
            Assert.Equal(1, (int)Server.Events["1"]["status"]);
            _start.ToLobby();
        }

        // Job 41: a stage event counts the items used; the reached stage is paid once, then its gift shows
        // claimed and a second click claims nothing.
        [Fact]
        public void StageEventPaysAReachedStageOnce()
        {
            const string Stage = "ScenePlatformLobby/Center/panel_event(Clone)/StageAccumulate";
            SetItems(101, 1);
            // Removing the server's record for event 3 makes the single use below count from zero.
            _start.World.Lock(() => Server.Events.Remove("3"));
            RpcSender.ItemUse(101);
            // The null-conditional index makes the check read false, rather than throw, while
            // Events["3"] yields null.
            _start.Must(() => (int?)Server.Events["3"]?["value"] == 1, 10, "the item use counted");
            Assert.True(_start.Click(StartFixture.TitleBar + "/BtnEvents"));
            _start.Must(() => _start.Find("ScenePlatformLobby/Center/panel_event(Clone)/List/Event2") != null, 10, "the events");
            Assert.True(_start.Click("ScenePlatformLobby/Center/panel_event(Clone)/List/Event2"));
            _start.Must(() => _start.Text(Stage + "/Progress") == "Used 1 item(s), 0 more to go", 5, "the stage event");

            double gold = Server.Gold;
            Assert.True(_start.Click(Stage + "/Bar/Gift1"));
            // The reached first stage pays 1000. It then shows Claimed, and progress reads toward
            // the next stage, 2 more to go.
            _start.Must(() => _start.Text(OneItem + "/Amount") == "1000", 10, "the first stage's gold");
            Assert.Equal(gold + 1000, Server.Gold);
            Close(OneItem + "/BtnClose");
            Assert.NotNull(_start.Find(Stage + "/Bar/Gift1/Claimed"));
            Assert.Equal("Used 0 item(s), 2 more to go", _start.Text(Stage + "/Progress"));

            // A second click on the claimed stage opens no popup, and gold and status stay the
            // same.
            Assert.True(_start.Click(Stage + "/Bar/Gift1"));
            _start.Wait(1);
            Assert.Null(_start.Find(OneItem));
            Assert.Null(_start.Find(Popup));
            Assert.Equal(gold + 1000, Server.Gold);
            Assert.Equal(1, (int)Server.Events["3"]["status"]);
            _start.ToLobby();
        }

        // Job 42: the menu's download button offers the roles' download with its gold; once they are downloaded
        // the reward is paid once, shown by the open menu.
        [Fact]
        public void DownloadRewardIsPaidOnce()
        {
            const string Menu = Global + "/panel_menu(Clone)";
            Assert.True(_start.Click(StartFixture.TitleBar + "/BtnMenu"));
            // The Remind mark shows that the download reward is still open.
            _start.Must(() => _start.Find(Menu + "/Menu/BtnDownload/Remind") != null, 5, "the menu's download button");
            Assert.True(_start.Click(Menu + "/Menu/BtnDownload"));
            _start.Must(() => _start.Text(Coin + "/DownGold/Value") == "1000", 5, "the download offer and its gold");

            double gold = Server.Gold;
            Assert.True(_start.Click(Coin + "/BtnRight"));
            // The reward pays 1000, matching the offer, and the role records it as taken.
            _start.Must(() => _start.Text(OneItem + "/Content") == DefString.GetString(5504), 10, "the download reward");
            Assert.Equal("1000", _start.Text(OneItem + "/Amount"));
            Assert.Equal(gold + 1000, Server.Gold);
            Assert.Equal(1, _start.Player.Role.GetDownloadReward);
            Close(OneItem + "/BtnClose");
            // A repeated request opens nothing and leaves gold unchanged.
            RpcSender.DownloadReward();
            _start.Wait(1);
            Assert.Null(_start.Find(OneItem));
            Assert.Equal(gold + 1000, Server.Gold);
            _start.ToLobby();
        }

        // Job 43: the rating state from the server (offered once the player played today); a rating's reward paid once per kind.
        [Fact]
        public void RatingRewardIsPaidOncePerKind()
        {
            RpcSender.Evaluation();
            // A ResetTime above 0 shows the reply has arrived. The check only passes once the
            // played-today flag matches the server.
            _start.Must(() => _start.Player.Evaluation.ResetTime > 0 && _start.Player.Evaluation.IsPlayedToday == Server.PlayedToday, 10, "the rating state");
            // The prompt is due only when the player played today and it was not shown today.
            Assert.Equal(Server.PlayedToday && !_start.Player.Evaluation.IsShowToday, _start.Player.Evaluation.CheckShow());
            double gold = Server.Gold;
            // Claim kind 1 sets IsAndroidGot, pays 1000 and marks the prompt as shown today.
            // Repeating the claim and re-reading the state pays nothing more.
            RpcSender.GetEvaluationReward(1);
            _start.Must(() => _start.Player.Evaluation.IsAndroidGot, 10, "the Android rating taken");
            Assert.Equal(gold + 1000, Server.Gold);
            Assert.True(_start.Player.Evaluation.IsShowToday);
            RpcSender.GetEvaluationReward(1);
            RpcSender.Evaluation();
            _start.Wait(1);
            Assert.Equal(gold + 1000, Server.Gold);
        }
    }
}
