// Jobs 12 to 18: the two slot games entered from the platform lobby, run from the shared start (StartFixture)
// by the player's clicks against the stand-in server's slot rooms.
using System.Linq;
using Game.Common;
using Game.Core.Common;
using Game.Core.Scene;
using Game.Gui.Panel;
using GameServer;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    [Collection("Start")]
    public class SlotTests
    {
        const string Games = StartFixture.Lobby + "/Games";

        readonly StartFixture _start;

        public SlotTests(StartFixture start)
        {
            _start = start;
            _start.ToLobby();
        }

        /// <summary>One slot game's names: its lobby button, scenes and panels.</summary>
        sealed class Slot
        {
            public uint Game;
            public string Button;
            public string Lobby;
            public string Play;
            public string Info;
            public string Keep;

            public static readonly Slot One = new Slot
            {
                Game = SlotRooms.Slot1, Button = Games + "/02_3/BtnSlot1",
                Lobby = "SceneSlot1Lobby/Center/panel_slot1_lobby(Clone)", Play = "SceneSlot1Play/Center/panel_slot1_ingame(Clone)",
                Info = "SceneSlot1Lobby/Center/panel_slot1_machineinfo(Clone)", Keep = "SceneSlot1Play/Center/panel_slot1_savemachine(Clone)",
            };

            public static readonly Slot Two = new Slot
            {
                Game = SlotRooms.Slot2, Button = Games + "/03_4/BtnSlot2",
                Lobby = "SceneSlot2Lobby/Center/panel_slot2_lobby(Clone)", Play = "SceneSlot2Play/Center/panel_slot2_ingame(Clone)",
                Info = "SceneSlot2Lobby/Center/panel_slot2_machineinfo(Clone)", Keep = "SceneSlot2Play/Center/panel_slot2_savemachine(Clone)",
            };
        }

        SlotRoom Room(Slot slot)
        {
            return _start.World.Slots.Room(slot.Game);
        }

        bool Loaded
        {
            get
            {
                var scenes = SingletonBase<SceneManager>.Instance;
                return scenes.LoadSceneProgress >= 1 && scenes.CurScene != null && scenes.CurScene.Progress >= 1;
            }
        }

        void EnterLobby(Slot slot)
        {
            _start.EnterGameLobby(slot.Button, () => slot == Slot.One ? PanelRanking.Slot1Showed : PanelRanking.Slot2Showed,
                () => Loaded && _start.Find(slot.Lobby) != null && _start.Find(StartFixture.TitleBar + "/BtnHome") != null, "the slot lobby");
        }

        /// <summary>The lobby's cell that shows machine no, or null.</summary>
        string Cell(Slot slot, int no)
        {
            for (int i = 1; i <= 7; i++)
            {
                string cell = slot.Lobby + "/Machines/Cell" + i;
                if (_start.Text(cell + "/Number") == no.ToString("000"))
                {
                    return cell;
                }
            }
            return null;
        }

        /// <summary>The machine info list's row of machine no, or null.</summary>
        string InfoCell(Slot slot, int no)
        {
            for (int i = 1; i <= 7; i++)
            {
                string cell = slot.Info + "/Machines/Cell" + i;
                // slot1 writes the number in its state's digits ("p0p0p3": free), slot2 draws it in digit sprites
                bool shows = slot == Slot.One ? new string((_start.Text(cell + "/No") ?? "").Where(char.IsDigit).ToArray()) == no.ToString("000")
                    : _start.Find(cell + "/No/Digit3") != null && _start.Find(cell + "/No/Digit3").GetComponent<UISprite>().spriteName == "t_num" + no % 10
                      && _start.Find(cell + "/No/Digit2").GetComponent<UISprite>().spriteName == "t_num" + no / 10 % 10;
                if (shows)
                {
                    return cell;
                }
            }
            return null;
        }

        void Sit(Slot slot)
        {
            _start.Must(() => Loaded && _start.Find(slot.Play) != null, 20, "the machine's play screen");
        }

        /// <summary>Clicks the message box's button that reads text.</summary>
        void Answer(string text)
        {
            var box = SingletonBase<SceneGlobal>.Instance.PanelMsgBox;
            string path = StartFixture.PathOf(box.gameObject);
            string button = new[] { "/BtnLeft", "/BtnMiddle", "/BtnRight" }.First(b => _start.Text(path + b + "/Label") == text);
            Assert.True(_start.Click(path + button));
        }

        string MsgBox
        {
            get
            {
                var box = SingletonBase<SceneGlobal>.Instance.PanelMsgBox;
                return box != null && box.IsActive ? _start.Text(StartFixture.PathOf(box.gameObject) + "/Content") : null;
            }
        }

        void CloseMsgBox()
        {
            var box = SingletonBase<SceneGlobal>.Instance.PanelMsgBox;
            Assert.True(_start.Click(StartFixture.PathOf(box.gameObject) + "/BtnMiddle") || _start.Click(StartFixture.PathOf(box.gameObject) + "/BtnRight"));
            _start.Must(() => !box.IsActive, 5, "the message closed");
        }

        // Job 12: each slot lobby lists the machines the server keeps, free, played (with the player's name)
        // or kept; tapping a played machine shows why it cannot be entered; the title bar's home returns.
        [Fact]
        public void SlotLobbiesListTheServersMachines()
        {
            foreach (Slot slot in new[] { Slot.One, Slot.Two })
            {
                SlotRoom room = Room(slot);
                var rival = new GameServer.Player { Nickname = "rival" };
                lock (room)
                {
                    room.Machine(2).Seated = rival;
                    room.Machine(4).Keeper = rival;
                    room.Machine(4).KeepUntil = World.Now + 600;
                }
                try
                {
                    EnterLobby(slot);
                    _start.Must(() => Cell(slot, 2) != null && _start.Text(Cell(slot, 2) + "/Nickname") == "rival", 10, "machine 2 played by the rival");
                    Assert.NotNull(_start.Find(Cell(slot, 2) + "/Person"));
                    Assert.NotNull(_start.Find(Cell(slot, 4) + "/Keeping"));
                    Assert.Null(_start.Find(Cell(slot, 1) + "/Person"));
                    Assert.Null(_start.Find(Cell(slot, 1) + "/Keeping"));

                    Assert.True(_start.Click(Cell(slot, 2)));
                    _start.Must(() => MsgBox == DefString.GetString(5313), 5, "the played machine's message");
                    CloseMsgBox();

                    // turned to machine 10, the last of the server's first page, the lobby asks for that page again
                    lock (room)
                    {
                        room.Machine(10).Seated = rival;
                    }
                    Assert.True(global::Player.Commands.Type(slot.Lobby + "/Slider", "0.26"));
                    _start.Must(() => Cell(slot, 10) != null && _start.Text(Cell(slot, 10) + "/Nickname") == "rival", 10, "machine 10 played by the rival");
                    Assert.True(global::Player.Commands.Type(slot.Lobby + "/Slider", "0"));

                    Assert.True(_start.Click(StartFixture.TitleBar + "/BtnHome"));
                    _start.Must(() => _start.InLobby, 20, "the platform lobby");
                }
                finally
                {
                    lock (room)
                    {
                        room.Machine(2).Seated = null;
                        room.Machine(4).Keeper = null;
                        room.Machine(10).Seated = null;
                    }
                }
            }
        }

        // Job 13: the machine info list (from the title bar) enters a machine; leaving it, the player keeps it
        // and the lobby offers the way back to it; a machine another player keeps meanwhile is refused.
        [Fact]
        public void MachineInfoEntersAMachineThePlayerKeeps()
        {
            foreach (Slot slot in new[] { Slot.One, Slot.Two })
            {
                SlotRoom room = Room(slot);
                GameServer.Player me = _start.ServerPlayer;
                try
                {
                    EnterLobby(slot);
                    Assert.True(_start.Click(StartFixture.TitleBar + "/BtnMachineInfo"));
                    _start.Must(() => InfoCell(slot, 3) != null, 10, "machine 3 in the machine info list");
                    // scrolled to its end and shown again, the list opens at the current machine again
                    Assert.True(global::Player.Commands.Type(slot.Info + "/Bar", "1"));
                    Assert.Null(InfoCell(slot, 3));
                    Assert.True(_start.Click(slot.Info + "/BtnClose"));
                    _start.Wait(1);
                    Assert.True(_start.Click(StartFixture.TitleBar + "/BtnMachineInfo"));
                    _start.Must(() => InfoCell(slot, 3) != null, 10, "machine 3 in the machine info list again");
                    Assert.True(_start.Click(InfoCell(slot, 3) + "/BtnEnter"));
                    Sit(slot);
                    Assert.Same(me, room.Machine(3).Seated);

                    Assert.True(_start.Click(slot.Play + "/BtnBack"));
                    _start.Must(() => _start.Find(slot.Keep + "/BtnKeep") != null, 10, "the keep-or-leave question");
                    Assert.True(_start.Click(slot.Keep + "/BtnKeep"));
                    _start.Must(() => Loaded && _start.Find(slot.Lobby) != null, 20, "the lobby again");
                    Assert.Same(me, room.Machine(3).Keeper);
                    Assert.Null(room.Machine(3).Seated);
                    if (slot == Slot.One)
                    {
                        _start.Must(() => (_start.Text(slot.Lobby + "/BtnAutoMatch/Label") ?? "").StartsWith("Back to machine 3 "), 10, "the way back to machine 3");
                    }
                    else
                    {
                        _start.Must(() => _start.Text(slot.Lobby + "/BtnGoBack/Machine") == "【3】", 10, "the way back to machine 3");
                    }

                    // another player keeps machine 5 while the list still shows it free: the server refuses it
                    lock (room)
                    {
                        room.Machine(5).Keeper = new GameServer.Player { Nickname = "rival" };
                        room.Machine(5).KeepUntil = World.Now + 600;
                    }
                    Assert.True(_start.Click(Cell(slot, 5)));
                    _start.Must(() => MsgBox == string.Format(DefString.GetString(5312), 3), 5, "the question to leave machine 3");
                    Answer(DefString.GetString(1));
                    _start.Must(() => MsgBox == DefString.GetString(5314), 10, "the kept machine's refusal");
                    CloseMsgBox();
                    Assert.Same(me, room.Machine(3).Keeper);

                    Assert.True(_start.Click(StartFixture.TitleBar + "/BtnHome"));
                    _start.Must(() => _start.InLobby, 20, "the platform lobby");
                }
                finally
                {
                    lock (room)
                    {
                        room.Machine(3).Keeper = null;
                        room.Machine(5).Keeper = null;
                    }
                }
            }
        }

        void AutoMatch(Slot slot)
        {
            EnterLobby(slot);
            Assert.True(_start.Click(slot.Lobby + "/BtnAutoMatch"));
            Sit(slot);
        }

        /// <summary>The gold the play screen shows once its count-up has ended.</summary>
        long ShownGold(Slot slot)
        {
            long gold;
            return long.TryParse((_start.Text(slot.Play + "/Gold") ?? "").Replace(",", ""), out gold) ? gold : -1;
        }

        // Job 14: a spin takes the stake, the server draws the reels and pays by the paytable (here one line of
        // three alike, rigged), the play screen shows the reels, the win and the gold; a bet above the gold is
        // refused with the game's message.
        [Fact]
        public void SpinsArePaidByThePaytable()
        {
            var rigs = new[]
            {
                // slot1: only the middle line starts with three 4s (paytable: 15 times the line bet)
                new { Slot = Slot.One, Pics = new[] { 6, 7, 8, 9, 10, 4, 4, 4, 5, 11, 12, 13, 6, 7, 8 }, Times = 15, Lines = 15, Cell = "Disk/Column2/Item2", Sprite = "slot1_pic_4" },
                // slot2: only the middle line holds three cherries (15 times the line bet)
                new { Slot = Slot.Two, Pics = new[] { 2, 3, 4, 1, 1, 1, 5, 6, 7 }, Times = 15, Lines = 8, Cell = "Disk/Cell5", Sprite = "slot2_pic_1" },
            };
            foreach (var rig in rigs)
            {
                Slot slot = rig.Slot;
                AutoMatch(slot);
                _start.Must(() => _start.Text(slot.Play + "/Bet") != "" && ShownGold(slot) == (long)_start.ServerPlayer.Gold, 10, "the bet and the gold");
                long bet = long.Parse(_start.Text(slot.Play + "/Bet"));
                long gold = ShownGold(slot);
                Room(slot).Rig(rig.Pics);
                Assert.True(_start.Click(slot.Play + "/BtnSpin"));
                long expected = gold - bet * rig.Lines + bet * rig.Times;
                _start.Must(() => _start.Text(slot.Play + "/Win") == (bet * rig.Times).ToString() && ShownGold(slot) == expected, 20, "the win paid");
                Assert.Equal(expected, (long)_start.ServerPlayer.Gold);
                Assert.Equal(rig.Sprite, _start.Find(slot.Play + "/" + rig.Cell).GetComponent<UISprite>().spriteName);

                // too little gold for the stake: the server refuses the spin and the game says so
                long spare = (long)_start.ServerPlayer.Gold - (bet * rig.Lines - 1);
                SolbeNix.ServerRpc.GMCmd("/gold -" + spare);
                _start.Must(() => ShownGold(slot) == bet * rig.Lines - 1, 10, "the gold below the stake");
                _start.Wait(1);
                Assert.True(_start.Click(slot.Play + "/BtnSpin"));
                _start.Must(() => MsgBox == DefString.GetString(3064), 10, "the not-enough-gold message");
                Assert.Equal(bet * rig.Lines - 1, (long)_start.ServerPlayer.Gold);
                Answer(DefString.Cancel);
                SolbeNix.ServerRpc.GMCmd("/gold " + spare);
                _start.Must(() => ShownGold(slot) == gold - bet * rig.Lines + bet * rig.Times, 10, "the gold back");
                _start.ToLobby();
            }
        }

        // Job 14: an auto spin, chosen on the auto-spin panel, stops when the player presses the auto button
        // again (the first spin, rigged without a win, is the only one made).
        [Fact]
        public void AutoSpinStopsWhenThePlayerStopsIt()
        {
            var games = new[]
            {
                new { Slot = Slot.One, Panel = "/QuickSpin", Pics = new[] { 6, 7, 8, 9, 10, 11, 12, 13, 6, 7, 8, 9, 10, 11, 12 } },
                new { Slot = Slot.Two, Panel = "/AutoSpin", Pics = new[] { 2, 3, 4, 6, 7, 8, 5, 2, 3 } },
            };
            foreach (var game in games)
            {
                Slot slot = game.Slot;
                AutoMatch(slot);
                _start.Must(() => _start.Text(slot.Play + "/Bet") != "" && ShownGold(slot) == (long)_start.ServerPlayer.Gold, 10, "the bet and the gold");
                SlotMachine machine = Room(slot).SeatOf(_start.ServerPlayer);
                int spins = machine.Spins;
                Room(slot).Rig(game.Pics);
                Assert.True(_start.Click(slot.Play + "/BtnAuto"));
                _start.Must(() => _start.Find(slot.Play + game.Panel + "/Count10") != null, 10, "the auto-spin panel");
                Assert.True(_start.Click(slot.Play + game.Panel + "/Count10"));
                _start.Must(() => machine.Spins == spins + 1, 10, "the first auto spin");
                Assert.True(_start.Click(slot.Play + "/BtnAuto"));
                Assert.Null(_start.Find(slot.Play + game.Panel + "/Count10"));
                _start.Must(() => !_start.World.Slots.Pending.ContainsKey(_start.ServerPlayer) && _start.Text(slot.Play + "/AutoTimes") == "0", 20, "the spin's show ended");
                _start.Wait(3);
                Assert.Equal(spins + 1, machine.Spins);
                _start.ToLobby();
            }
        }

        // Job 15: three or four bonus symbols from the left (rigged) open slot1's bonus games: rock-paper-scissors
        // and the fifteen doors, played by the player's taps; each settlement shows the bonus the spin won,
        // which the server pays when the game closes and tells every player of: the play screen's big-win banner.
        [Fact]
        public void Slot1BonusGamesPayTheirBonus()
        {
            Slot slot = Slot.One;
            var games = new[]
            {
                new { Panel = "SceneSlot1Play/Center/panel_slot1_bonus_01(Clone)", Case = 11, Pics = new[] { 6, 7, 8, 9, 10, 3, 3, 3, 5, 11, 12, 13, 6, 7, 8 },
                      Multiples = new long[] { 50, 125, 250, 500, 1000, 2000 }, Taps = new[] { "/Mora/Player/BtnRock" } },
                new { Panel = "SceneSlot1Play/Center/panel_slot1_bonus_02(Clone)", Case = 10, Pics = new[] { 6, 7, 8, 9, 10, 3, 3, 3, 3, 11, 12, 13, 6, 7, 8 },
                      Multiples = new long[] { 100, 300, 800, 1500, 3000 }, Taps = Enumerable.Range(1, 15).Select(d => "/Poke/Door" + d).ToArray() },
            };
            AutoMatch(slot);
            foreach (var game in games)
            {
                _start.Must(() => _start.Text(slot.Play + "/Bet") != "" && ShownGold(slot) == (long)_start.ServerPlayer.Gold, 10, "the bet and the gold");
                long bet = long.Parse(_start.Text(slot.Play + "/Bet"));
                long gold = ShownGold(slot);
                Room(slot).Rig(game.Pics);
                Assert.True(_start.Click(slot.Play + "/BtnSpin"));
                _start.Must(() => _start.Find(game.Panel + "/Settlement") == null && _start.Find(game.Panel + game.Taps[0]) != null, 20, "the bonus game");
                Game.Gui.Panel.slot1_disk_data disk = Game.Gui.Panel.PanelSlot1Play.diskData;
                Assert.Equal(game.Case, disk.rewardCase);
                long won = disk.lineReward[disk.mainLine - 1];
                Assert.Contains(won / bet, game.Multiples);

                // the player's taps, round after round, until the settlement
                int tap = 0;
                _start.Must(() =>
                {
                    string target = game.Panel + game.Taps[tap++ % game.Taps.Length];
                    var button = _start.Find(target);
                    if (button != null && button.GetComponent<UIButton>().enabled)
                    {
                        _start.Click(target);
                    }
                    return _start.Find(game.Panel + "/Settlement/BtnOk") != null;
                }, 90, "the bonus game's settlement");
                Assert.Equal(won.ToString("N0"), _start.Text(game.Panel + "/Settlement/Bonus"));
                foreach (string text in new[] { "/Settlement/Round", "/Settlement/BonusText", "/Settlement/Source" })
                {
                    Assert.False(_start.Text(game.Panel + text).StartsWith("#"), text + " has its string");
                }
                Assert.Contains(" X ", _start.Text(game.Panel + "/Settlement/Source"));
                Assert.True(_start.Click(game.Panel + "/Settlement/BtnOk"));
                _start.Must(() => _start.Find(game.Panel) == null && ShownGold(slot) == gold - bet * 15 + won, 20, "the bonus paid");
                Assert.Equal(gold - bet * 15 + won, (long)_start.ServerPlayer.Gold);
                string banner = string.Format(DefString.GetString(3084), _start.Nickname, DefString.GetString(3082), won.ToString("N0"));
                _start.Must(() => _start.Text(slot.Play + "/lobby_pop_congrats/Info") == banner, 10, "the big-win banner");
            }
            _start.ToLobby();
        }

        // Job 16: the paytable (local data) opens from the play screen with the pays the server pays by (job 14's
        // line); its pages turn with the next button and stay at the first page on the previous one; its
        // back button returns to the machine.
        [Fact]
        public void PaytableShowsThePaysAndTurnsItsPages()
        {
            var tables = new[]
            {
                new { Slot = Slot.One, Panel = "SceneSlot1Play/Center/panel_slot1_paytable(Clone)", Row = "/Pages/Page1/Symbol4/Pay3" },
                new { Slot = Slot.Two, Panel = "SceneSlot2Play/Center/panel_slot2_paytable(Clone)", Row = "/Pages/Page1/Symbol1/Line" },
            };
            foreach (var table in tables)
            {
                AutoMatch(table.Slot);
                Assert.True(_start.Click(table.Slot.Play + "/BtnPaytable"));
                _start.Must(() => _start.Find(table.Panel + "/BtnReturn") != null, 10, "the paytable");
                Assert.Equal("15", _start.Text(table.Panel + table.Row));
                Transform pages = _start.Find(table.Panel + "/Pages").transform;
                UISlider slider = _start.Find(table.Panel + "/Slider").GetComponent<UISlider>();
                float first = pages.localPosition.x;

                Assert.True(_start.Click(table.Panel + "/BtnPrev"));
                _start.Wait(0.5);
                Assert.Equal(0f, slider.value);
                Assert.Equal(first, pages.localPosition.x);

                Assert.True(_start.Click(table.Panel + "/BtnNext"));
                _start.Must(() => slider.value > 0f && pages.localPosition.x < first, 5, "the next page");

                Assert.True(_start.Click(table.Panel + "/BtnReturn"));
                _start.Must(() => _start.Find(table.Panel) == null && _start.Find(table.Slot.Play + "/BtnSpin") != null, 10, "the machine again");
                _start.ToLobby();
            }
        }

        // Job 17: the award record lists the player's own wins of earlier spins and the jackpot winners the
        // server keeps (a slot1 jackpot and a slot2 line, rigged); a list without wins stays empty.
        [Fact]
        public void AwardRecordListsEarlierWins()
        {
            var plays = new[]
            {
                // slot1: five crowns on the middle line win the first jackpot
                new { Slot = Slot.One, Panel = "SceneSlot1Play/Center/panel_slot1_awardsrecord(Clone)", Pics = new[] { 6, 7, 8, 9, 10, 1, 1, 1, 1, 1, 12, 13, 6, 7, 8 }, Lines = 15 },
                // slot2: three cherries on the middle line
                new { Slot = Slot.Two, Panel = "SceneSlot2Play/Center/panel_slot2_awardrecord(Clone)", Pics = new[] { 2, 3, 4, 1, 1, 1, 5, 6, 7 }, Lines = 8 },
            };
            foreach (var play in plays)
            {
                Slot slot = play.Slot;
                AutoMatch(slot);
                _start.Must(() => _start.Text(slot.Play + "/Bet") != "" && ShownGold(slot) == (long)_start.ServerPlayer.Gold, 10, "the bet and the gold");
                long bet = long.Parse(_start.Text(slot.Play + "/Bet"));
                long gold = (long)_start.ServerPlayer.Gold;
                SlotMachine machine = Room(slot).SeatOf(_start.ServerPlayer);
                int spins = machine.Spins;
                Room(slot).Rig(play.Pics);
                Assert.True(_start.Click(slot.Play + "/BtnSpin"));
                _start.Must(() => machine.Spins > spins && !_start.World.Slots.Pending.ContainsKey(_start.ServerPlayer)
                    && ShownGold(slot) == (long)_start.ServerPlayer.Gold, 30, "the win paid");
                long won = (long)_start.ServerPlayer.Gold - gold + bet * play.Lines;

                Assert.True(_start.Click(slot.Play + "/BtnAwardRecord"));
                _start.Must(() => _start.Find(play.Panel + "/BtnMine") != null, 10, "the award record");
                Assert.True(_start.Click(play.Panel + "/BtnMine"));
                _start.Must(() => _start.Text(play.Panel + "/Records/Row1/Money") != null, 10, "the player's list");
                Assert.Equal(won.ToString(), _start.Text(play.Panel + "/Records/Row1/Money"));
                Assert.Equal(slot == Slot.One ? "JP1" : (won / bet) + "倍彩金", _start.Text(play.Panel + "/Records/Row1/Name"));
                Assert.True(_start.Click(play.Panel + "/BtnJp1"));
                if (slot == Slot.One)
                {
                    _start.Must(() => _start.Text(play.Panel + "/Records/Row1/Name") == _start.Nickname, 10, "the jackpot winner");
                    Assert.Equal(won.ToString(), _start.Text(play.Panel + "/Records/Row1/Money"));
                }
                Assert.True(_start.Click(play.Panel + "/BtnJp2"));
                _start.Must(() => _start.Find(play.Panel + "/Records/Row1") == null, 10, "no second jackpot winner");
                Assert.True(_start.Click(play.Panel + "/BtnClose"));
                _start.Must(() => _start.Find(play.Panel) == null, 10, "the machine again");
                _start.ToLobby();
            }
        }

        // Job 18: leaving the machine without keeping it frees it (the back button does nothing while the
        // reels turn); slot2's award show for a big win (rigged) closes on its button; a player idle at a
        // machine gets the machine notice and keeps the machine by closing it.
        [Fact]
        public void LeavingAwardShowAndMachineNotice()
        {
            Slot slot = Slot.One;
            AutoMatch(slot);
            SlotMachine machine = Room(slot).SeatOf(_start.ServerPlayer);
            Assert.True(_start.Click(slot.Play + "/BtnSpin"));
            _start.Must(() => _start.Find(slot.Play + "/BtnSpin").GetComponent<UISprite>().spriteName == "btn_stop_n", 10, "the reels turning");
            Assert.True(_start.Click(slot.Play + "/BtnBack"));
            _start.Wait(1);
            Assert.Null(_start.Find(slot.Keep + "/BtnLeave"));
            _start.Must(() => _start.Find(slot.Play + "/BtnBack") != null && _start.Find(slot.Play + "/BtnSpin").GetComponent<UISprite>().spriteName == "btn_spin_n", 20, "the spin ended");
            _start.Wait(2);
            Assert.True(_start.Click(slot.Play + "/BtnBack"));
            _start.Must(() => _start.Find(slot.Keep + "/BtnLeave") != null, 10, "the keep-or-leave question");
            Assert.Equal(machine.WinRate + "%", _start.Text(slot.Keep + "/WinRate"));
            Assert.True(_start.Click(slot.Keep + "/BtnLeave"));
            _start.Must(() => Loaded && _start.Find(slot.Lobby) != null, 20, "the lobby");
            Assert.Null(machine.Seated);
            Assert.Null(machine.Keeper);
            _start.ToLobby();

            // slot2: three red 7s on the middle line pay 150 times the line bet (and 3 for the three 7s): the
            // big win's show
            const string effect = "SceneSlot2Play/Center/panel_slot2_award_effect(Clone)";
            slot = Slot.Two;
            AutoMatch(slot);
            _start.Must(() => _start.Text(slot.Play + "/Bet") != "" && ShownGold(slot) == (long)_start.ServerPlayer.Gold, 10, "the bet and the gold");
            long bet = long.Parse(_start.Text(slot.Play + "/Bet"));
            long gold = ShownGold(slot);
            Room(slot).Rig(2, 3, 4, 9, 9, 9, 5, 6, 7);
            Assert.True(_start.Click(slot.Play + "/BtnSpin"));
            _start.Must(() => _start.Find(effect + "/BtnClose") != null && _start.Text(effect + "/Money") == (bet * 153).ToString("N0"), 20, "the big win's show");
            Assert.Equal("win_big", _start.Find(effect + "/Pic").GetComponent<UISprite>().spriteName);
            Assert.True(_start.Click(effect + "/BtnClose"));
            _start.Must(() => _start.Find(effect) == null && ShownGold(slot) == gold - bet * 8 + bet * 153, 10, "the win paid");

            // the machine notice, in both games
            SlotRooms slots = _start.World.Slots;
            uint idle = slots.IdleSeconds;
            foreach (Slot game in new[] { Slot.Two, Slot.One })
            {
                if (game != slot)
                {
                    _start.ToLobby();
                    AutoMatch(game);
                }
                slots.IdleSeconds = 1;
                try
                {
                    _start.Must(() => MsgBox == string.Format(DefString.GetString(3048), slots.NoticeReplySeconds), 20, "the machine notice");
                    slots.IdleSeconds = idle;
                    Answer(DefString.GetString(3));
                    _start.Must(() => Room(game).SeatOf(_start.ServerPlayer).NoticeSent == 0, 10, "the notice answered");
                    Assert.NotNull(Room(game).SeatOf(_start.ServerPlayer));
                }
                finally
                {
                    slots.IdleSeconds = idle;
                }
            }
            _start.ToLobby();
        }

        // Job 18: a machine notice left unanswered frees the machine; the play screen shows the game's message
        // and the player leaves by the back button to the lobby.
        [Fact]
        public void UnansweredNoticeFreesTheMachine()
        {
            SlotRooms slots = _start.World.Slots;
            uint idle = slots.IdleSeconds, wait = slots.NoticeReplySeconds;
            foreach (Slot slot in new[] { Slot.One, Slot.Two })
            {
                AutoMatch(slot);
                SlotMachine machine = Room(slot).SeatOf(_start.ServerPlayer);
                slots.IdleSeconds = 1;
                slots.NoticeReplySeconds = 2;
                try
                {
                    _start.Must(() => MsgBox == string.Format(DefString.GetString(3048), 2), 20, "the machine notice");
                    _start.Must(() => MsgBox == DefString.GetString(3055), 20, "the message of the freed machine");
                }
                finally
                {
                    slots.IdleSeconds = idle;
                    slots.NoticeReplySeconds = wait;
                }
                Assert.Null(machine.Seated);
                CloseMsgBox();
                Assert.True(_start.Click(slot.Play + "/BtnBack"));
                _start.Must(() => _start.Find(slot.Keep + "/BtnLeave") != null, 10, "the keep-or-leave question");
                Assert.True(_start.Click(slot.Keep + "/BtnLeave"));
                _start.Must(() => Loaded && _start.Find(slot.Lobby) != null, 20, "the lobby");
                _start.ToLobby();
            }
        }
    }
}
