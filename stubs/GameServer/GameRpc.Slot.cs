using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using CertificateData = global::Game.Project.Data.CertificateData;

namespace GameServer
{
    /// <summary>
    /// Answers to the slot games' calls (SolbeNix.ServerRpc Machine*): the machine list and a
    /// machine's data, sitting down, keeping and leaving a machine, the bets, the spins and what they
    /// pay, the award records, and the notice to an idle player. The game is the player's platform
    /// (3 slot1, 4 slot2), told by the platform switch.
    /// </summary>
    public sealed partial class GameRpc
    {
        // client -> server
        const int MachineBetList = -957781863;
        const int MachineDataList = -837635732;
        const int MachineExtraPlayFinish = -144949096;
        const int MachineNoticeReply = 1899711624;
        const int MachinePlay = 922558882;
        const int MachinePlayFinish = -604369113;
        const int MachinePrizeRecord = 480818397;
        const int MachineReserveData = 852258817;
        const int MachineSingleMachineData = 945203039;

        // server -> client
        const int MachineNotice = -418096542;
        const int MachineReplyBetList = 738113940;
        const int MachineReplyDataList = -1337009664;
        const int MachineReplyJackpotData = -578304905;
        const int MachineReplyPlay = 1753061791;
        const int MachineReplyPrizeRecord = -1179571884;
        const int MachineReplyReserveData = -1747587704;
        const int MachineReplySingleMachineData = -623016336;

        // errno of the machine replies (Slot1ErrorCode; slot2: Slot2Data.ReplySpinError)
        const int SlotFail = 1;
        const int SlotOccupied = 2;
        const int SlotReserved = 3;
        const int SlotNoMoney = 4;

        // a kept machine waits this long for its keeper (plus the VIP's keep time)
        const uint MachineKeepSeconds = 600;

        SlotRooms Slots
        {
            get { return _conn.Server.World.Slots; }
        }

        void SendJson(int index, JObject o)
        {
            var reply = new rpc.Rpc { index = index };
            Args.PushString(reply, o.ToString(Newtonsoft.Json.Formatting.None));
            _conn.SendRpc(reply);
        }

        bool AnswerSlot(rpc.Rpc r)
        {
            switch (r.index)
            {
                case MachineReserveData:
                case MachineDataList:
                case MachineSignIn:
                case MachineAutoSignIn:
                case MachineSignOut:
                case MachineSingleMachineData:
                case MachineBetList:
                case MachinePlay:
                case MachinePlayFinish:
                case MachineExtraPlayFinish:
                case MachinePrizeRecord:
                case MachineNoticeReply:
                    break;
                default:
                    return false;
            }
            SlotRoom room = Slots.Room(P.Platform);
            if (room == null)
            {
                Console.WriteLine("slot: {0} asks {1} outside the slot games (platform {2})", P.Acc, r.index, P.Platform);
                return true;
            }
            lock (room)
            {
                AnswerSlot(r, room, World.Now);
            }
            return true;
        }

        void AnswerSlot(rpc.Rpc r, SlotRoom room, uint now)
        {
            switch (r.index)
            {
                case MachineReserveData:
                    {
                        SlotMachine kept = room.KeptBy(P, now);
                        SendJson(MachineReplyReserveData, new JObject { ["errno"] = 0, ["no"] = kept == null ? 0 : kept.No, ["reserve_time"] = kept == null ? 0 : kept.KeepUntil });
                    }
                    break;

                case MachineDataList:
                    {
                        uint page = Math.Max(1, Args.PopUInt32(r, 0));
                        var list = new JObject();
                        for (uint no = (page - 1) * SlotRoom.CountPerPage + 1; no <= page * SlotRoom.CountPerPage && no <= SlotRoom.MachineCount; no++)
                        {
                            SlotMachine m = room.Machine(no);
                            list[no.ToString()] = new JObject
                            {
                                ["status"] = m.Status(now), ["user_name"] = m.Holder(now), ["award_rate"] = m.WinRate,
                                ["jp1_cnt"] = m.SinceJp1, ["jp2_cnt"] = m.SinceJp2, ["bonus_cnt"] = m.SinceBonus,
                            };
                        }
                        // machine_no: the machine the lobby turns to, the one the player keeps, else the first free one
                        SlotMachine focus = room.KeptBy(P, now) ?? room.Machines.FirstOrDefault(x => x.Status(now) == 1) ?? room.Machines[0];
                        var o = new JObject
                        {
                            ["errno"] = 0, ["count_per_page"] = SlotRoom.CountPerPage, ["machine_sum"] = SlotRoom.MachineCount,
                            ["machine_no"] = focus.No, ["machine_list"] = list,
                        };
                        SendJson(MachineReplyDataList, o);
                        SendJackpots(room);
                        Console.WriteLine("slot {0}: {1} lists page {2}: {3}", room.Platform, P.Acc, page,
                            string.Join(" ", list.Properties().Select(p => p.Name + ":" + p.Value["status"])));
                    }
                    break;

                case MachineSignIn:
                case MachineAutoSignIn:
                    SitDown(room, r.index == MachineSignIn ? Args.PopUInt32(r, 0) : 0, now);
                    break;

                case MachineSignOut:
                    {
                        // the argument keeps the machine for the player (1) or frees it (0)
                        bool keep = Args.PopUInt32(r, 0) != 0;
                        SlotMachine m = room.SeatOf(P);
                        Settle(true);
                        if (m != null)
                        {
                            m.Seated = null;
                            if (keep)
                            {
                                foreach (SlotMachine other in room.Machines.Where(x => x.Keeper == P))
                                {
                                    other.Keeper = null;
                                }
                                m.Keeper = P;
                                m.KeepUntil = now + MachineKeepSeconds + VipKeepSeconds();
                            }
                            Console.WriteLine("slot {0}: {1} leaves machine {2}{3}", room.Platform, P.Acc, m.No, keep ? " and keeps it until " + m.KeepUntil : string.Empty);
                        }
                        SendJson(MachineReplySignOut, new JObject { ["errno"] = m == null ? SlotFail : 0 });
                    }
                    break;

                case MachineSingleMachineData:
                    {
                        SlotMachine m = room.Machine(Args.PopUInt32(r, 0));
                        if (m == null)
                        {
                            SendJson(MachineReplySingleMachineData, new JObject { ["errno"] = SlotFail });
                            break;
                        }
                        SendJson(MachineReplySingleMachineData, new JObject
                        {
                            ["errno"] = 0, ["award_rate"] = m.WinRate, ["jp1_cnt"] = m.SinceJp1, ["jp2_cnt"] = m.SinceJp2, ["bonus_cnt"] = m.SinceBonus,
                            ["add_reserve_time"] = MachineKeepSeconds, ["add_vip_reserve_time"] = VipKeepSeconds(), ["player_vip"] = P.VipRank,
                        });
                    }
                    break;

                case MachineBetList:
                    SendJson(MachineReplyBetList, BetList(room));
                    break;

                case MachinePlay:
                    Play(room, (int)Args.PopUInt32(r, 0), Args.PopUInt32(r, 1), now);
                    break;

                case MachinePlayFinish:
                    Settle(false);
                    break;

                case MachineExtraPlayFinish:
                    Settle(true);
                    break;

                case MachinePrizeRecord:
                    {
                        List<SlotRecord> mine;
                        room.Mine.TryGetValue(P, out mine);
                        SendJson(MachineReplyPrizeRecord, new JObject
                        {
                            ["errno"] = 0,
                            ["jp1"] = new JArray(room.Jp1Records.Select(x => x.Json(false))),
                            ["jp2"] = new JArray(room.Jp2Records.Select(x => x.Json(false))),
                            ["mine"] = new JArray((mine ?? new List<SlotRecord>()).Select(x => x.Json(true))),
                        });
                    }
                    break;

                case MachineNoticeReply:
                    {
                        SlotMachine m = room.SeatOf(P);
                        if (m != null)
                        {
                            m.LastPlay = now;
                            m.NoticeSent = 0;
                            Console.WriteLine("slot {0}: {1} answers the notice and keeps playing machine {2}", room.Platform, P.Acc, m.No);
                        }
                    }
                    break;
            }
        }

        /// <summary>The VIP's own keep time: keep_machine_time (minutes) of the player's rank in the vip design table (0 without a row).</summary>
        uint VipKeepSeconds()
        {
            JObject row = Design.Rows("vip").FirstOrDefault(v => Design.Int(v, "rank") == P.VipRank);
            return row == null ? 0 : (uint)Design.Int(row, "keep_machine_time") * 60;
        }

        JObject BetList(SlotRoom room)
        {
            var bets = new JArray(room.Bets);
            var o = new JObject { ["bet_list"] = bets };
            if (!room.IsSlot1)
            {
                o["all_bet_list"] = new JArray(room.Bets);
            }
            return o;
        }

        void SendJackpots(SlotRoom room)
        {
            var reply = new rpc.Rpc { index = MachineReplyJackpotData };
            Args.PushUInt32(reply, room.Platform);
            Args.PushUInt32(reply, (uint)room.Jp1);
            Args.PushUInt32(reply, (uint)room.Jp2);
            _conn.SendRpc(reply);
        }

        /// <summary>
        /// Seats the player at machine no (0: the machine the player keeps, else the first free one):
        /// {"errno", "no", "reserve_time", "bet_list"(, "all_bet_list")}; a machine another player sits
        /// at is refused (2), one another player keeps too (3).
        /// </summary>
        void SitDown(SlotRoom room, uint no, uint now)
        {
            SlotMachine m;
            if (no == 0)
            {
                m = room.KeptBy(P, now) ?? room.Machines.FirstOrDefault(x => x.Seated == null && !x.KeptFor(P, now));
            }
            else
            {
                m = room.Machine(no);
            }
            int errno = 0;
            if (m == null)
            {
                errno = no == 0 ? SlotOccupied : SlotFail;
            }
            else if (m.Seated != null && m.Seated != P)
            {
                errno = SlotOccupied;
            }
            else if (m.KeptFor(P, now))
            {
                errno = SlotReserved;
            }
            if (errno != 0)
            {
                Console.WriteLine("slot {0}: {1} refused at machine {2} (errno {3})", room.Platform, P.Acc, no, errno);
                SendJson(MachineReplySignIn, new JObject { ["errno"] = errno, ["no"] = no });
                return;
            }
            Settle(true);
            foreach (SlotMachine other in room.Machines.Where(x => x.Seated == P || x.Keeper == P))
            {
                if (other.Seated == P)
                {
                    other.Seated = null;
                }
                other.Keeper = null;
            }
            m.Seated = P;
            m.LastPlay = now;
            m.NoticeSent = 0;
            JObject o = BetList(room);
            o["errno"] = 0;
            o["no"] = m.No;
            o["reserve_time"] = 0;
            Console.WriteLine("slot {0}: {1} sits at machine {2}", room.Platform, P.Acc, m.No);
            SendJson(MachineReplySignIn, o);
        }

        /// <summary>
        /// One spin at bet a line: slot1 sends its lines, slot2 its lines times 10 plus the speed.
        /// The stake is taken, the reels drawn; the win is paid when the show ends.
        /// </summary>
        void Play(SlotRoom room, int bet, uint second, uint now)
        {
            int lines = room.IsSlot1 ? (int)second : (int)(second / 10);
            SlotMachine m = room.SeatOf(P);
            long stake = (long)bet * lines;
            int errno = 0;
            if (m == null || !room.Bets.Contains(bet) || lines < 1 || lines > room.MaxLines)
            {
                errno = SlotFail;
            }
            else if (P.Gold < stake)
            {
                errno = SlotNoMoney;
            }
            if (errno != 0)
            {
                Console.WriteLine("slot {0}: {1} spin of {2} x {3} refused (errno {4}, gold {5})", room.Platform, P.Acc, bet, lines, errno, P.Gold);
                SendJson(MachineReplyPlay, new JObject { ["cmd"] = 1, ["errno"] = errno });
                return;
            }
            Settle(true);
            P.Gold -= stake;
            Count(Activity.Spin, 1);
            SlotSpin spin = room.Spin(bet, lines, Slots.Random);
            spin.Extra += room.Jackpot(spin.Jackpot, stake);
            if (room.IsSlot1 && spin.Jackpot != 0)
            {
                // slot1's jackpot show reads the pool won from its main line's reward
                spin.LineRewards[spin.MainLine - 1] = (int)spin.Extra;
            }
            m.Spins++;
            m.LastPlay = now;
            m.NoticeSent = 0;
            m.SinceJp1 = spin.Jackpot == 1 ? 0 : m.SinceJp1 + 1;
            m.SinceJp2 = spin.Jackpot == 2 ? 0 : m.SinceJp2 + 1;
            m.SinceBonus = spin.Case == 10 || spin.Case == 11 ? 0 : m.SinceBonus + 1;
            if (spin.Money + spin.Extra > 0)
            {
                m.Wins++;
            }
            room.Record(P, m, spin, bet, (int)stake, now);
            CountSpin(room.IsSlot1, stake, spin);
            lock (Slots.Pending)
            {
                Slots.Pending[P] = spin;
            }

            var pattern = new JObject
            {
                ["case"] = spin.Case, ["main_line"] = spin.MainLine, ["pic"] = new JArray(spin.Pics), ["line"] = new JArray(spin.Lines),
            };
            if (room.IsSlot1)
            {
                pattern["line_reward"] = new JArray(spin.LineRewards);
            }
            else
            {
                pattern["sp_case"] = spin.SpecialCase;
                pattern["red_7"] = new JArray(spin.Red7s);
            }
            // money: what the reels won (slot1 without its bonus game or jackpot: its main line's reward carries them)
            long shown = room.IsSlot1 ? spin.Money : spin.Money + spin.Extra;
            Console.WriteLine("slot {0}: {1} spins {2} x {3} at machine {4}: {5} case {6}{7} wins {8}, gold {9}", room.Platform, P.Acc, bet, lines, m.No,
                string.Join(",", spin.Pics), spin.Case, spin.SpecialCase != 0 ? "/" + spin.SpecialCase : string.Empty, spin.Money + spin.Extra, P.Gold);
            SendJson(MachineReplyPlay, new JObject { ["cmd"] = 1, ["errno"] = 0 });
            _conn.SendRpc(Money(0));
            SendJson(MachineReplyPlay, new JObject { ["cmd"] = 2, ["errno"] = 0, ["money"] = shown, ["pattern_data"] = pattern });
            SendJackpots(room);
        }

        /// <summary>
        /// A player sitting at a machine without spinning for IdleSeconds is asked (MachineNotice
        /// {"cmd": 1, "wait_reply_time"}) whether they still play; without an answer (MachineNoticeReply)
        /// within the wait, the machine is freed and the play screen told by the play's refusal
        /// ({"cmd": 2, "errno": 1}: the game's message), so the player leaves by Back. A spin whose show
        /// or bonus game has not ended is play. Looked at with each heartbeat.
        /// </summary>
        void CheckSlotIdle()
        {
            SlotRoom room = Slots.Room(P.Platform);
            if (room == null)
            {
                return;
            }
            uint now = World.Now;
            lock (room)
            {
                SlotMachine m = room.SeatOf(P);
                lock (Slots.Pending)
                {
                    if (m != null && Slots.Pending.ContainsKey(P))
                    {
                        m.LastPlay = now;
                    }
                }
                if (m == null || now - m.LastPlay < Slots.IdleSeconds)
                {
                    return;
                }
                if (m.NoticeSent == 0)
                {
                    m.NoticeSent = now;
                    Console.WriteLine("slot {0}: {1} idle at machine {2}: notice, {3} s to answer", room.Platform, P.Acc, m.No, Slots.NoticeReplySeconds);
                    SendJson(MachineNotice, new JObject { ["cmd"] = 1, ["wait_reply_time"] = Slots.NoticeReplySeconds });
                }
                else if (now - m.NoticeSent > Slots.NoticeReplySeconds)
                {
                    Settle(true);
                    m.Seated = null;
                    Console.WriteLine("slot {0}: {1} did not answer: machine {2} freed", room.Platform, P.Acc, m.No);
                    SendJson(MachineReplyPlay, new JObject { ["cmd"] = 2, ["errno"] = SlotFail });
                }
            }
        }

        /// <summary>
        /// Leaving a slot game for another platform (or logging in again: a new login starts in the
        /// platform lobby) frees the machine the player sits at, paying what its spin has won.
        /// </summary>
        void LeaveSlotGame(uint to)
        {
            SlotRoom room = Slots.Room(P.Platform);
            if (room == null || to == P.Platform)
            {
                return;
            }
            lock (room)
            {
                Settle(true);
                SlotMachine m = room.SeatOf(P);
                if (m != null)
                {
                    m.Seated = null;
                    Console.WriteLine("slot {0}: {1} leaves the game and machine {2}", room.Platform, P.Acc, m.No);
                }
            }
            P.Platform = PlatformLobby;
        }

        /// <summary>
        /// Pays the pending spin's reel win, and with all also its extra win (bonus game, jackpot), which every
        /// player is told of (TellBigWin).
        /// </summary>
        void Settle(bool all)
        {
            SlotSpin spin;
            long extra;
            lock (Slots.Pending)
            {
                if (!Slots.Pending.TryGetValue(P, out spin))
                {
                    return;
                }
                extra = all ? spin.Extra : 0;
                long pay = spin.Money + extra;
                spin.Money = 0;
                if (all)
                {
                    spin.Extra = 0;
                }
                if (spin.Extra == 0)
                {
                    Slots.Pending.Remove(P);
                }
                if (pay <= 0)
                {
                    return;
                }
                P.Gold += pay;
                Console.WriteLine("slot: {0} is paid {1}, gold {2}", P.Acc, pay, P.Gold);
            }
            _conn.SendRpc(Money(0));
            if (extra > 0)
            {
                TellBigWin(P.Platform == SlotRooms.Slot1 ? CertificateData.CertificateSubType.Slot_1 : CertificateData.CertificateSubType.Slot_2,
                    spin.Jackpot == 1 ? CertificateData.SlotRewardType.JP1 : spin.Jackpot == 2 ? CertificateData.SlotRewardType.JP2 : CertificateData.SlotRewardType.Bonus, extra);
            }
        }
    }
}
