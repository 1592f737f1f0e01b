// Stand-in server's account answers (not the game's real server): the account redeem codes of the
// web API (an account's owner asks for a code; a device that submits the account and the code takes
// the account over, once), the phone-verification notice and the player's Facebook user on the TCP side.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using Game.Conf;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public sealed partial class Player
    {
        public string RedeemCode = string.Empty;
        public uint RedeemCodeExpiry;
        public uint RedeemCodeCooldown;
        public bool PhoneBound;
        public uint PhoneVerifyTime;
        public string FbUid = string.Empty;
    }

    public sealed partial class WebApiServer
    {
        // a code: 16 letters or digits (AccDefine.MIN_CODE_WIDTH), valid RedeemLifetime seconds; a
        // new one can be asked RedeemCooldown seconds after the last
        const int RedeemCodeWidth = 16;
        const uint RedeemLifetime = 600;
        const uint RedeemCooldown = 60;
        const string RedeemLetters = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";

        const int ErrnoRedeemAccNotFound = 17;
        const int ErrnoRedeemCodeExpired = 20;

        static JObject RedeemAnswer(Player p)
        {
            uint now = World.Now;
            bool live = p.RedeemCode.Length > 0 && p.RedeemCodeExpiry > now;
            return new JObject
            {
                ["code"] = live ? p.RedeemCode : string.Empty,
                ["lifetime"] = live ? p.RedeemCodeExpiry - now : 0,
                ["cooldown"] = p.RedeemCodeCooldown > now ? p.RedeemCodeCooldown - now : 0,
            };
        }

        int AccountApi(ConfigWebApis.WebApiID id, JObject request, out JToken answer)
        {
            answer = new JObject();
            Player p;
            switch (id)
            {
                case ConfigWebApis.WebApiID.RedeemCodeCreate:
                case ConfigWebApis.WebApiID.RedeemCodeStatus:
                    p = _world.ByAuid((string)request["auid"]);
                    if (p == null)
                    {
                        return ErrnoRedeemAccNotFound;
                    }
                    JToken codeAnswer = null;
                    _world.Lock(() =>
                    {
                        if (id == ConfigWebApis.WebApiID.RedeemCodeCreate && p.RedeemCodeCooldown <= World.Now)
                        {
                            char[] code = new char[RedeemCodeWidth];
                            for (int i = 0; i < code.Length; i++)
                            {
                                code[i] = RedeemLetters[RandomNumberGenerator.GetInt32(RedeemLetters.Length)];
                            }
                            p.RedeemCode = new string(code);
                            p.RedeemCodeExpiry = World.Now + RedeemLifetime;
                            p.RedeemCodeCooldown = World.Now + RedeemCooldown;
                            Console.WriteLine("web: redeem code {0} for account {1}", p.RedeemCode, p.Acc);
                        }
                        codeAnswer = RedeemAnswer(p);
                    });
                    answer = codeAnswer;
                    return ErrnoOk;

                case ConfigWebApis.WebApiID.RedeemCodeSubmit:
                    p = _world.ByAcc((string)request["acc"]);
                    if (p == null)
                    {
                        return ErrnoRedeemAccNotFound;
                    }
                    string submitted = ((string)request["code"] ?? string.Empty).ToUpperInvariant();
                    bool redeemed = false;
                    _world.Lock(() =>
                    {
                        if (p.RedeemCode.Length > 0 && p.RedeemCodeExpiry > World.Now && p.RedeemCode == submitted)
                        {
                            // once: the code is spent, the submitting device holds the account
                            p.RedeemCode = string.Empty;
                            p.Duid = (string)request["duid"] ?? string.Empty;
                            redeemed = true;
                        }
                    });
                    if (!redeemed)
                    {
                        return ErrnoRedeemCodeExpired;
                    }
                    Console.WriteLine("web: account {0} redeemed by device {1}", p.Acc, p.Duid);
                    answer = new JObject { ["auid"] = p.Auid };
                    return ErrnoOk;

                default:
                    return ErrnoBadInput;
            }
        }
    }

    public sealed partial class GameRpc
    {
        // client -> server
        const int TelephoneIdentifyInfo = 1347454311;

        // server -> client
        const int TelephoneIdentifyInfoReply = 469464916;

        // RpcSender.TelephoneIdentifyInfoType
        const uint TelephoneIdentifySyn = 1;

        bool AnswerAccount(rpc.Rpc r)
        {
            switch (r.index)
            {
                case TelephoneIdentifyInfo:
                    {
                        // SYN: the sign-in service verified the player's phone; the player's info
                        // carries it from now on
                        uint protocol = Args.PopUInt32(r, 0);
                        uint result = 1;
                        if (protocol == TelephoneIdentifySyn)
                        {
                            P.PhoneBound = true;
                            P.PhoneVerifyTime = World.Now;
                            result = 0;
                        }
                        Console.WriteLine("rpc TelephoneIdentifyInfo {0} from {1}: phone bound {2}", protocol, P.Acc, P.PhoneBound);
                        var reply = new rpc.Rpc { index = TelephoneIdentifyInfoReply };
                        Args.PushUInt32(reply, protocol);
                        Args.PushUInt32(reply, result);
                        Args.PushUInt32(reply, P.PhoneVerifyTime);
                        _conn.SendRpc(reply);
                    }
                    return true;
            }
            return false;
        }
    }
}
