/*
 * Answers HTTP requests on the loopback address from one background thread, which Start opens and
 * which ends once Stop closes the listener and GetContext throws. An exception while serving is
 * logged and that response is aborted, so one request cannot end the loop. Each request's fields
 * come from the query string and, for a POST with a body, from its form-encoded body. The two mars
 * paths are handled on their own, and a request with neither id nor data gets 404. Otherwise the
 * data field is parsed as JSON: with no id it goes to the version holder, and with a numeric id
 * and a matching checksum it goes to Api, which works on the World's accounts, tokens and
 * passwords. Unparsable data, a non-numeric id or a wrong checksum give errno 2, and these answers
 * are a JSON object of errno and data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Game.Conf;
using Game.Core.Util;

namespace GameServer
{
    /// <summary>
    /// The web API on 127.0.0.1 (format of Game.Core.WebApi.WebApiRequest): fields id, time, data
    /// (JSON) and cs = md5(id + time + data + key), by GET query or POST form; the answer is
    /// {"errno": n, "data": ...}. A request without id is the version holder.
    /// </summary>
    public sealed partial class WebApiServer
    {
        const int ErrnoOk = 0;
        const int ErrnoBadInput = 2;
        const int ErrnoVersionNotFound = 16;
        const int ErrnoAccNotFound = 17;
        const int ErrnoPasswordExists = 18;
        const int ErrnoPasswordInvalid = 18;
        const int ErrnoMarsFormat = 17;

        readonly World _world;
        readonly ChecksumKeys _keys;
        readonly int _webPort;
        readonly int _tcpPort;
        readonly string _serverName;
        readonly HttpListener _listener = new HttpListener();
        Thread _thread;

        public WebApiServer(World world, ChecksumKeys keys, int webPort, int tcpPort, string serverName)
        {
            _world = world;
            _keys = keys;
            _webPort = webPort;
            _tcpPort = tcpPort;
            _serverName = serverName;
            _listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", webPort));
        }

        string Root
        {
            get { return string.Format("http://127.0.0.1:{0}/", _webPort); }
        }

        public void Start()
        {
            _listener.Start();
            _thread = new Thread(Loop) { IsBackground = true, Name = "web-api" };
            _thread.Start();
        }

        public void Stop()
        {
            _listener.Close();
        }

        void Loop()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = _listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    Serve(ctx);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("web api: " + e);
                    try { ctx.Response.Abort(); } catch (Exception) { }
                }
            }
        }

        /// <summary>
        /// Query values are unescaped as the game escapes them (no '+' for space); form bodies as
        /// form encoding.
        /// </summary>
        static Dictionary<string, string> Fields(HttpListenerRequest req)
        {
            var fields = new Dictionary<string, string>();
            string query = req.Url.Query;
            if (query.StartsWith("?"))
            {
                query = query.Substring(1);
            }
            foreach (var part in query.Split('&'))
            {
                if (part.Length == 0) continue;
                int eq = part.IndexOf('=');
                string k = eq < 0 ? part : part.Substring(0, eq);
                string v = eq < 0 ? string.Empty : part.Substring(eq + 1);
                fields[Uri.UnescapeDataString(k)] = Uri.UnescapeDataString(v);
            }
            if (req.HttpMethod == "POST" && req.HasEntityBody)
            {
                string body;
                using (var r = new StreamReader(req.InputStream, Encoding.UTF8))
                {
                    body = r.ReadToEnd();
                }
                foreach (var part in body.Split('&'))
                {
                    if (part.Length == 0) continue;
                    int eq = part.IndexOf('=');
                    string k = eq < 0 ? part : part.Substring(0, eq);
                    string v = eq < 0 ? string.Empty : part.Substring(eq + 1);
                    fields[WebUtility.UrlDecode(k)] = WebUtility.UrlDecode(v);
                }
            }
            return fields;
        }

        void Serve(HttpListenerContext ctx)
        {
            var fields = Fields(ctx.Request);
            string idText, time, data, cs;
            fields.TryGetValue("id", out idText);
            fields.TryGetValue("time", out time);
            fields.TryGetValue("data", out data);
            fields.TryGetValue("cs", out cs);

            if (ctx.Request.Url.AbsolutePath == "/mars/pay")
            {
                MarsPay(ctx, fields);
                return;
            }
            if (ctx.Request.Url.AbsolutePath == "/mars/accounts")
            {
                MarsAccounts(ctx, fields);
                return;
            }
            if (string.IsNullOrEmpty(idText) && data == null)
            {
                // not an API call (a patch file or a page): nothing is served here
                Console.WriteLine("web: {0} not found", ctx.Request.Url.AbsolutePath);
                ctx.Response.StatusCode = 404;
                ctx.Response.OutputStream.Close();
                return;
            }

            JObject request = null;
            try
            {
                request = string.IsNullOrEmpty(data) ? new JObject() : JObject.Parse(data);
            }
            catch (JsonException)
            {
            }

            int errno;
            JToken answer;
            int id;
            if (request == null)
            {
                errno = ErrnoBadInput;
                answer = new JObject();
            }
            else if (string.IsNullOrEmpty(idText))
            {
                errno = VersionHolder(request, out answer);
            }
            else if (!int.TryParse(idText, out id) || !ChecksumOk(id, time, data, cs))
            {
                errno = ErrnoBadInput;
                answer = new JObject();
            }
            else
            {
                errno = Api(id, request, out answer);
            }

            Console.WriteLine("web api {0} {1} -> errno {2}", string.IsNullOrEmpty(idText) ? "version" : idText, data, errno);
            var reply = new JObject { ["errno"] = errno, ["data"] = answer };
            WriteJson(ctx, reply.ToString(Formatting.None));
        }

        /// <summary>Answers with that JSON text.</summary>
        static void WriteJson(HttpListenerContext ctx, string json)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(json);
            ctx.Response.ContentType = "application/json";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.OutputStream.Close();
        }

        /// <summary>
        /// The sign-in service's accounts (World.MarsAccounts): a POST's field accounts ({"player id":
        /// account}) adds or replaces those accounts; the answer is every account.
        /// </summary>
        void MarsAccounts(HttpListenerContext ctx, Dictionary<string, string> fields)
        {
            string posted;
            string all;
            lock (_world.MarsAccounts)
            {
                if (fields.TryGetValue("accounts", out posted))
                {
                    // the accounts' text kept as it came (a day such as "2026-01-31" stays a string)
                    foreach (var account in JObject.Load(new JsonTextReader(new StringReader(posted)) { DateParseHandling = DateParseHandling.None }).Properties())
                    {
                        _world.MarsAccounts[account.Name] = account.Value;
                        Console.WriteLine("web: mars account {0} kept", account.Name);
                    }
                }
                all = _world.MarsAccounts.ToString(Formatting.None);
            }
            WriteJson(ctx, all);
        }

        /// <summary>
        /// The checksum the game computes with the API's key from its ConfigWebApis; an API with no
        /// key there is sent without checksum.
        /// </summary>
        bool ChecksumOk(int id, string time, string data, string cs)
        {
            string key;
            if (!_keys.TryGet(id, out key) || string.IsNullOrEmpty(key))
            {
                return true;
            }
            if (string.IsNullOrEmpty(cs))
            {
                return false;
            }
            string expect = MD5Hash.Compute(string.Format("{0}{1}{2}{3}", id, time, data, key)).ToLower();
            return expect == cs.ToLower();
        }

        /// <summary>
        /// Version holder: the client's key "country.appType.code" is this server's version, so
        /// the client is current; the answer names this server and web root.
        /// </summary>
        int VersionHolder(JObject request, out JToken answer)
        {
            string key = (string)request["key"];
            answer = new JObject();
            if (string.IsNullOrEmpty(key) || key.Split('.').Length != 3)
            {
                return ErrnoVersionNotFound;
            }
            answer = new JObject
            {
                ["version"] = key,
                ["server"] = _serverName,
                ["patch"] = Root + "patch/",
                ["web"] = Root,
                ["app"] = string.Empty,
                ["mars"] = Root + "mars/",
                ["facebookId"] = string.Empty,
                ["disabled"] = false,
                ["downwardCapatible"] = true,
                ["getNewApp"] = false,
                ["titanConsole"] = _world.Admin.TitanConsole,
                ["forceEnableTracePointer"] = _world.Admin.ForceEnableTracePointer,
                ["enableList"] = _world.Admin.EnableList,
            };
            return ErrnoOk;
        }

        int Api(int id, JObject request, out JToken answer)
        {
            answer = new JObject();
            Player p;
            switch ((ConfigWebApis.WebApiID)id)
            {
                case ConfigWebApis.WebApiID.GameGetServerList:
                    answer = new JArray
                    {
                        new JObject
                        {
                            ["Name"] = _serverName,
                            ["Id"] = 1,
                            ["Addresses"] = new JArray { new JObject { ["Host"] = "127.0.0.1", ["Port"] = _tcpPort } },
                        }
                    };
                    return ErrnoOk;

                case ConfigWebApis.WebApiID.LoginAccCreate:
                    p = _world.AccountOfDevice((string)request["duid"]);
                    answer = new JObject { ["auid"] = p.Auid };
                    return ErrnoOk;

                case ConfigWebApis.WebApiID.LoginTokenCreate:
                    p = _world.ByAuid((string)request["auid"]);
                    if (p == null)
                    {
                        return ErrnoAccNotFound;
                    }
                    answer = new JObject { ["acc"] = p.Acc, ["token"] = _world.NewToken(p) };
                    return ErrnoOk;

                case ConfigWebApis.WebApiID.PasswordCreate:
                    p = _world.ByAuid((string)request["auid"]);
                    if (p == null)
                    {
                        return ErrnoAccNotFound;
                    }
                    if (!string.IsNullOrEmpty(p.Pwd))
                    {
                        return ErrnoPasswordExists;
                    }
                    answer = new JObject { ["acc"] = p.Acc, ["pwd"] = _world.NewPassword(p) };
                    return ErrnoOk;

                case ConfigWebApis.WebApiID.PasswordLogin:
                    p = _world.ByAcc((string)request["acc"]);
                    if (p == null)
                    {
                        return ErrnoAccNotFound;
                    }
                    if (string.IsNullOrEmpty(p.Pwd) || p.Pwd != (string)request["pwd"])
                    {
                        return ErrnoPasswordInvalid;
                    }
                    answer = new JObject { ["auid"] = p.Auid };
                    return ErrnoOk;

                case ConfigWebApis.WebApiID.MarsTokenLogin:
                    string marsToken = (string)request["mars_token"];
                    if (string.IsNullOrEmpty(marsToken))
                    {
                        return ErrnoMarsFormat;
                    }
                    p = _world.AccountOfMarsToken(marsToken, (string)request["duid"]);
                    answer = new JObject
                    {
                        ["acc"] = p.Acc,
                        ["auid"] = p.Auid,
                        ["titan_token"] = _world.NewToken(p),
                        ["device"] = p.Device,
                    };
                    return ErrnoOk;

                case ConfigWebApis.WebApiID.BillingGetList:
                case ConfigWebApis.WebApiID.BillingGetGold:
                case ConfigWebApis.WebApiID.BillingPurchaseUpdate:
                case ConfigWebApis.WebApiID.BillingGetMPPrepay:
                case ConfigWebApis.WebApiID.BillingGetMPReport:
                    return Billing((ConfigWebApis.WebApiID)id, request, out answer);

                case ConfigWebApis.WebApiID.SendABFailed:
                case ConfigWebApis.WebApiID.TracePointerLog:
                    // reports: taken note of, nothing to answer
                    return ErrnoOk;

                default:
                    return AccountApi((ConfigWebApis.WebApiID)id, request, out answer);
            }
        }
    }
}
