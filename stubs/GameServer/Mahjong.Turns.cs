// Stand-in game server (not the game's real server): the turns of a mahjong hand, its end and its score.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public sealed partial class MjGame
    {
        GameRpc _rpc;
        JObject _prompt;
        bool _playerDeciding;
        uint _lastDrawn;
        double _gain;
        readonly double[] _gains = new double[5];

        /// <summary>Seconds the player has to act before the server acts for the seat.</summary>
        double PlayerTimeout
        {
            get { return _timer + 3; }
        }

        bool PlayerActs(uint w)
        {
            return w == _me && !_seats[_me].Autoplay;
        }

        /// <summary>The connection's RPCs that answer for the player now (set at sign-up and at a reconnect).</summary>
        internal void Bind(GameRpc rpc, Connection conn)
        {
            lock (_lock)
            {
                _rpc = rpc;
                _conn = conn;
            }
        }

        // ------------------------------------------------------------------ turns

        /// <summary>The seat's turn with the tiles it holds (the dealer's seventeenth at the start).</summary>
        void TurnOf(uint w)
        {
            _turn = w;
            Send(MjMsg.WhosTurn(w));
            OwnTurn(w);
        }

        /// <summary>The seat draws from the front of the wall and plays; an empty wall ends the hand drawn.</summary>
        void DrawFor(uint w)
        {
            _turn = w;
            Send(MjMsg.WhosTurn(w));
            if (DrawInto(w, true))
            {
                OwnTurn(w);
            }
        }

        /// <summary>One tile into the seat's hand; a flower is shown and replaced from the back. False when the wall ran out.</summary>
        bool DrawInto(uint w, bool front)
        {
            var s = _seats[w];
            while (true)
            {
                if (Left <= 0)
                {
                    RoundOver(0, 0);
                    return false;
                }
                uint t = front ? DrawFront() : DrawBack();
                if (IsFlower(t))
                {
                    s.Flowers.Add(t);
                    Send(MjMsg.DealOne(t));
                    front = false;
                    continue;
                }
                s.Hand.Add(t);
                _lastDrawn = t;
                Send(MjMsg.DealOne(w == _me ? t : Hidden));
                if (w == _me)
                {
                    Log("the player draws {0}", t);
                }
                return true;
            }
        }

        List<uint> ConcealedKongs(Seat s)
        {
            return s.Hand.Distinct().Where(t => s.Count(t) == 4).ToList();
        }

        List<uint> AddedKongs(Seat s)
        {
            return s.Melds.Where(m => m.Key == Pong && s.Hand.Contains(m.Value[0])).Select(m => m.Value[0]).ToList();
        }

        /// <summary>The seat holds 3n + 2 tiles: it may win, kong, or must discard.</summary>
        void OwnTurn(uint w)
        {
            var s = _seats[w];
            bool canWin = IsWin(s.Hand);
            var kongs = ConcealedKongs(s);
            var added = AddedKongs(s);
            if (!PlayerActs(w))
            {
                Next(Wait.OwnTurn);
                Later(_hall.RobotDelay, () =>
                {
                    if (canWin)
                        Won(w, 0, _lastDrawn);
                    else if (kongs.Count > 0)
                        OwnKong(w, ConcealedKong, kongs[0]);
                    else
                        Discarded(w, RobotDiscard(s));
                });
                return;
            }
            if (!canWin && kongs.Count == 0 && added.Count == 0)
            {
                PromptDiscard();
                return;
            }
            var o = new JObject();
            if (kongs.Count > 0) o[ConcealedKong.ToString()] = new JArray(kongs);
            if (canWin) o[Win.ToString()] = true;
            if (added.Count > 0) o[AddKong.ToString()] = new JArray(added);
            o[Pass.ToString()] = true;
            Prompt(o, Wait.OwnTurn);
        }

        void Prompt(JObject actions, Wait wait)
        {
            _prompt = actions;
            Send(MjMsg.Action(actions));
            Log("the player is asked {0}", actions.ToString(Newtonsoft.Json.Formatting.None));
            Next(wait);
            _playerDeciding = true;
            // the server acts for a player who lets the time run out
            Later(PlayerTimeout, () => Reply(Pass, new List<uint>()));
        }

        void PromptDiscard()
        {
            Prompt(new JObject { [Discard.ToString()] = new JArray(RobotDiscard(_seats[_me])) }, Wait.Discard);
        }

        void OwnKong(uint w, uint kind, uint t)
        {
            var s = _seats[w];
            if (kind == ConcealedKong)
            {
                s.Hand.RemoveAll(x => x == t);
                s.Melds.Add(new KeyValuePair<uint, List<uint>>(ConcealedKong, new List<uint> { t, t, t, t }));
            }
            else
            {
                s.Hand.Remove(t);
                int at = s.Melds.FindIndex(m => m.Key == Pong && m.Value[0] == t);
                s.Melds[at] = new KeyValuePair<uint, List<uint>>(AddKong, new List<uint> { t, t, t, t });
            }
            Send(MjMsg.ShowAction(w, kind, new List<uint> { t }));
            Log("seat {0} kongs {1}", w, t);
            if (DrawInto(w, false))
            {
                OwnTurn(w);
            }
        }

        /// <summary>A discard: every other seat may claim it (the player is asked), then the best claim wins.</summary>
        void Discarded(uint w, uint t)
        {
            var s = _seats[w];
            _claimed = 0;
            s.Hand.Remove(t);
            s.Sea.Add(t);
            s.SeaDark.Add(false);
            _lastTile = t;
            _lastDiscarder = w;
            Send(MjMsg.ShowAction(w, Discard, new List<uint> { t }));
            Log("seat {0} discards {1}", w, t);
            _playerDeciding = false;
            for (uint o = 1; o <= 4; o++)
            {
                var x = _seats[o];
                x.Claim = 0;
                x.ClaimTiles = null;
                if (o == w)
                {
                    continue;
                }
                var withTile = new List<uint>(x.Hand) { t };
                bool win = IsWin(withTile);
                bool kong = x.Count(t) == 3;
                bool pong = x.Count(t) >= 2;
                var chows = o == NextWind(w) ? Chows(x, t) : new List<List<uint>>();
                if (!PlayerActs(o))
                {
                    x.Claim = win ? Win : kong ? Kong : pong ? Pong : 0u;
                    continue;
                }
                if (!win && !kong && !pong && chows.Count == 0)
                {
                    continue;
                }
                var actions = new JObject();
                if (chows.Count > 0) actions[Chow.ToString()] = JArray.FromObject(chows);
                if (pong) actions[Pong.ToString()] = new JArray(t);
                if (kong) actions[Kong.ToString()] = new JArray(t);
                if (win) actions[Win.ToString()] = true;
                actions[Pass.ToString()] = true;
                Prompt(actions, Wait.Claims);
            }
            if (!_playerDeciding)
            {
                Next(Wait.Claims);
                Later(_hall.RobotDelay, Resolve);
            }
        }

        /// <summary>The claims on the last discard: a win first (nearest seat), then a kong or pong, then a chow; else the next seat draws.</summary>
        void Resolve()
        {
            uint w = _lastDiscarder, t = _lastTile;
            uint claimer = 0;
            foreach (uint kind in new[] { Win, Kong, Pong, Chow })
            {
                for (uint o = NextWind(w); o != w && claimer == 0; o = NextWind(o))
                {
                    if (_seats[o].Claim == kind)
                    {
                        claimer = o;
                    }
                }
                if (claimer != 0)
                {
                    break;
                }
            }
            if (claimer == 0)
            {
                DrawFor(NextWind(w));
                return;
            }
            var x = _seats[claimer];
            var discarder = _seats[w];
            if (x.Claim == Win)
            {
                x.Hand.Add(t);
                Won(claimer, w, t);
                return;
            }
            discarder.SeaDark[discarder.SeaDark.Count - 1] = true;
            List<uint> meld;
            List<uint> shown;
            if (x.Claim == Chow)
            {
                meld = new List<uint>(x.ClaimTiles);
                shown = meld;
                foreach (uint m in meld.Where(m => m != t))
                {
                    x.Hand.Remove(m);
                }
            }
            else
            {
                int n = x.Claim == Kong ? 3 : 2;
                for (int i = 0; i < n; i++)
                {
                    x.Hand.Remove(t);
                }
                meld = Enumerable.Repeat(t, n + 1).ToList();
                shown = new List<uint> { t };
            }
            x.Melds.Add(new KeyValuePair<uint, List<uint>>(x.Claim, meld));
            _claimed = x.Claim == Kong ? 0 : t;
            Send(MjMsg.ShowAction(claimer, x.Claim, shown));
            Log("seat {0} {1} {2}", claimer, x.Claim == Chow ? "chows" : x.Claim == Kong ? "kongs" : "pongs", Tiles(meld));
            _turn = claimer;
            Send(MjMsg.WhosTurn(claimer));
            if (x.Claim == Kong)
            {
                if (DrawInto(claimer, false))
                {
                    OwnTurn(claimer);
                }
            }
            else if (PlayerActs(claimer))
            {
                PromptDiscard();
            }
            else
            {
                Next(Wait.OwnTurn);
                Later(_hall.RobotDelay, () => Discarded(claimer, RobotDiscard(x)));
            }
        }

        /// <summary>
        /// The player's answer (MJ_ReplyAction: MjDefine.ActionType and its tiles) to the call waiting;
        /// an answer the call did not offer is refused and the call stands.
        /// </summary>
        public void Reply(uint action, List<uint> tiles)
        {
            lock (_lock)
            {
                if (!_playerDeciding)
                {
                    Log("answer {0} with no call waiting, refused", action);
                    return;
                }
                var me = _seats[_me];
                bool offered = action == Pass || (_prompt != null && _prompt[action.ToString()] != null);
                if (!offered || (action == Discard && (tiles.Count == 0 || !me.Hand.Contains(tiles[0]) || tiles[0] == _claimed)))
                {
                    Log("answer {0} [{1}] was not offered, refused", action, Tiles(tiles));
                    return;
                }
                _playerDeciding = false;
                Log("the player answers {0} [{1}]", action, Tiles(tiles));
                switch (_wait)
                {
                    case Wait.Discard:
                        // a pass (the time ran out) lets go of the tile just drawn
                        Discarded(_me, action == Discard ? tiles[0] : me.Hand.Contains(_lastDrawn) && _lastDrawn != _claimed ? _lastDrawn : RobotDiscard(me));
                        break;
                    case Wait.OwnTurn:
                        if (action == Win)
                            Won(_me, 0, _lastDrawn);
                        else if (action == ConcealedKong || action == AddKong)
                            OwnKong(_me, action, tiles.Count > 0 ? tiles[0] : (uint)_prompt[action.ToString()][0]);
                        else
                            PromptDiscard();
                        break;
                    case Wait.Claims:
                        me.Claim = action == Pass ? 0u : action;
                        if (action == Chow)
                        {
                            // the chow's first and last tile name it
                            var chow = _prompt[Chow.ToString()].ToObject<List<List<uint>>>()
                                .FirstOrDefault(c => tiles.Count == 2 && c[0] == tiles[0] && c[2] == tiles[1]);
                            me.ClaimTiles = chow ?? _prompt[Chow.ToString()][0].ToObject<List<uint>>();
                        }
                        Resolve();
                        break;
                }
            }
        }

        /// <summary>The player's other actions (MJ_OtherAction): 3 go on (after a hand or the game), 11/12 the server plays the seat or stops.</summary>
        public void Other(uint action)
        {
            lock (_lock)
            {
                var me = _seats[_me];
                switch (action)
                {
                    case 3:
                        if (_wait == Wait.RoundOver) GameOver();
                        else if (_wait == Wait.GameOver) Leave();
                        break;
                    case 11:
                    case 12:
                        me.Autoplay = action == 11;
                        Send(MjMsg.PlayerInfo(_me, SeatJson(_me)));
                        if (me.Autoplay && _playerDeciding)
                        {
                            Reply(Pass, new List<uint>());
                        }
                        break;
                }
            }
        }

        // ------------------------------------------------------------------ the end of the hand

        /// <summary>
        /// A win (chucker 0: self-drawn): the tai of the hand (self-draw, concealed hand, flowers of the
        /// seat, dragon and seat-wind pongs, all pongs; the dealer apart), paid bet + tai x table tai.
        /// </summary>
        void Won(uint w, uint chucker, uint t)
        {
            var s = _seats[w];
            Send(MjMsg.ShowAction(w, Win, new List<uint> { t, chucker }));
            var basic = new List<uint[]>();
            if (chucker == 0) basic.Add(new uint[] { 11, 1 });
            if (s.Concealed) basic.Add(new uint[] { 2, 1 });
            int flowers = s.Flowers.Count(f => f == 50 + w || f == 54 + w);
            if (flowers > 0) basic.Add(new uint[] { 10, (uint)flowers });
            var pongs = s.Melds.Where(m => m.Key != Chow).Select(m => m.Value[0]).ToList();
            bool allPongs = s.Melds.All(m => m.Key != Chow) && ConcealedPongs(s.Hand, pongs);
            foreach (uint p in pongs)
            {
                if (p >= 45 && p <= 47) basic.Add(new uint[] { p - 38, 1 });
                if (p == 40 + w) basic.Add(new uint[] { 2 + w, 1 });
            }
            if (allPongs) basic.Add(new uint[] { 32, 4 });
            var dealer = new List<uint[]>();
            if (w == _dealer || chucker == _dealer) dealer.Add(new uint[] { 1, 1 });
            uint tai = (uint)(basic.Sum(b => b[1]) + dealer.Sum(b => b[1]));
            double amount = _bet + tai * _tai;
            Array.Clear(_gains, 0, _gains.Length);
            for (uint o = 1; o <= 4; o++)
            {
                if (o != w && (chucker == 0 || o == chucker))
                {
                    _gains[o] -= amount;
                    _gains[w] += amount;
                }
            }
            Log("seat {0} wins on {1} ({2}), {3} tai, {4} gold each", w, t, chucker == 0 ? "self-drawn" : "from seat " + chucker, tai, amount);
            _hall.Counted(_player, Table, tai, w == _me, allPongs, _rpc == null ? new List<Player> { _player } : _rpc.Players());
            Next(Wait.RoundOver);
            Later(1.5, () => RoundOver(w, chucker, basic, dealer));
        }

        /// <summary>Whether the concealed tiles split into pongs and a pair only (those pongs added to pongs).</summary>
        static bool ConcealedPongs(List<uint> hand, List<uint> pongs)
        {
            var groups = hand.GroupBy(x => x).ToList();
            if (groups.Count(g => g.Count() == 2) != 1 || groups.Any(g => g.Count() != 2 && g.Count() != 3))
            {
                return false;
            }
            pongs.AddRange(groups.Where(g => g.Count() == 3).Select(g => g.Key));
            return true;
        }

        void RoundOver(uint winner, uint chucker)
        {
            Array.Clear(_gains, 0, _gains.Length);
            _hall.Counted(_player, Table, 0, false, false, new List<Player>());
            Log("the wall is out: a drawn hand");
            RoundOver(winner, chucker, new List<uint[]>(), new List<uint[]>());
        }

        /// <summary>The hand's end: the hands shown, the points moved (the player's gold with them).</summary>
        void RoundOver(uint winner, uint chucker, List<uint[]> basic, List<uint[]> dealer)
        {
            uint type = winner == 0 ? 3u : chucker == 0 ? 1u : 2u;
            var hands = new JArray();
            for (uint w = 1; w <= 4; w++)
            {
                var h = _seats[w].Hand.OrderBy(x => x).ToList();
                if (w == winner)
                {
                    // the winning tile shows last
                    uint last = chucker == 0 ? _lastDrawn : _lastTile;
                    h.Remove(last);
                    h.Add(last);
                }
                hands.Add(new JArray(h));
            }
            Send(MjMsg.RoundOver(new JObject { ["type"] = type, ["winner"] = winner, ["chucker"] = chucker, ["hands"] = hands }));
            var gains = new JArray(_gains.Skip(1));
            Send(MjMsg.RoundChangePoint(new JObject
            {
                ["point"] = gains,
                ["money"] = gains,
                ["basic"] = JArray.FromObject(basic),
                ["dealer"] = JArray.FromObject(dealer),
            }));
            for (uint w = 1; w <= 4; w++)
            {
                _seats[w].Gold += _gains[w];
                var o = JObject.Parse(SeatJson(w));
                o["32"] = _gains[w];
                Send(MjMsg.PlayerInfo(w, o.ToString(Newtonsoft.Json.Formatting.None)));
            }
            _gain = _gains[_me];
            Result = new JObject { ["type"] = type, ["winner"] = winner, ["chucker"] = chucker, ["gain"] = _gain };
            GameRpc.CountMjHand(_player, winner == _me, winner == 0, winner == _me && chucker == 0);
            Next(Wait.RoundOver);
            // one hand a game at these tables: the game's result follows
            Later(10, GameOver);
        }

        void GameOver()
        {
            var gains = new JArray(_gains.Skip(1));
            Send(MjMsg.GameOverAndFinalResult(new JObject { ["point"] = gains, ["money"] = gains, ["again"] = false }));
            _player.Gold = Math.Max(0, _player.Gold + _gain);
            _gain = 0;
            if (_rpc != null)
            {
                _rpc.GoldChanged();
            }
            Log("game over: the player's gold {0}", _player.Gold);
            Next(Wait.GameOver);
            Later(10, Leave);
        }

        /// <summary>The player leaves the table for the mahjong lobby; the table is free again.</summary>
        void Leave()
        {
            Next(Wait.Done);
            _hall.Close(this);
            if (_rpc != null)
            {
                _rpc.LeftTable();
            }
            Log("the player leaves the table");
        }

        // ------------------------------------------------------------------ a reconnect

        /// <summary>
        /// The table again for a player who logged in anew (MJ_Reconstruct's snapshot, the keys of
        /// Game.Project.Mj.Reconstructs), then the call waiting, if any, once the client is back at the table.
        /// </summary>
        public void Resume()
        {
            lock (_lock)
            {
                Send(MjMsg.PlatformMahjong(33));
                Send(MjMsg.TableCheckage(3));
                TableToPlayer();
                var me = _seats[_me];
                var melds = new JArray();
                var flowers = new JArray();
                var sea = new JArray();
                var dark = new JArray();
                var counts = new JArray();
                for (uint w = 1; w <= 4; w++)
                {
                    var s = _seats[w];
                    melds.Add(new JArray(s.Melds.Select(m => new JArray(m.Key, new JArray(m.Value)))));
                    flowers.Add(new JArray(s.Flowers));
                    sea.Add(new JArray(s.Sea));
                    dark.Add(new JArray(Enumerable.Range(0, s.SeaDark.Count).Where(i => s.SeaDark[i]).Select(i => i + 1)));
                    counts.Add(s.Hand.Count);
                }
                var snapshot = new JObject
                {
                    ["1"] = new JArray(me.Hand),
                    ["2"] = melds,
                    ["3"] = flowers,
                    ["4"] = sea,
                    ["5"] = dark,
                    ["6"] = counts,
                    ["21"] = new JArray(false, false, false, false),
                    ["52"] = new JArray(1, _dealer, 0),
                    ["53"] = _turn,
                    ["54"] = Left,
                };
                // the last discarder, once someone has discarded: the client takes any value sent as a seat
                if (_lastDiscarder != 0)
                {
                    snapshot["55"] = _lastDiscarder;
                }
                Send(MjMsg.Reconstruct(snapshot));
                Log("the player is back at the table: hand {0}", Tiles(me.Hand));
                if (_playerDeciding)
                {
                    // asked again once the table is up; the time runs anew
                    var prompt = _prompt;
                    var wait = _wait;
                    Next(wait);
                    Later(3, () => Prompt(prompt, wait));
                }
            }
        }
    }
}
