// Stand-in for UnityEngine (not Unity): WWW and WWWForm over real HTTP (HttpClient) and file:// reads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWWForm
    {
        private readonly List<KeyValuePair<string, byte[]>> _fields = new List<KeyValuePair<string, byte[]>>();
        private readonly List<Tuple<string, byte[], string, string>> _files = new List<Tuple<string, byte[], string, string>>();
        private readonly string _boundary = "----form" + Guid.NewGuid().ToString("N");

        public void AddField(string fieldName, string value) { AddField(fieldName, value, Encoding.UTF8); }
        public void AddField(string fieldName, string value, Encoding e) { _fields.Add(new KeyValuePair<string, byte[]>(fieldName, e.GetBytes(value ?? ""))); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }

        public void AddBinaryData(string fieldName, byte[] contents) { AddBinaryData(fieldName, contents, null, null); }
        public void AddBinaryData(string fieldName, byte[] contents, string fileName) { AddBinaryData(fieldName, contents, fileName, null); }

        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
        {
            _files.Add(Tuple.Create(fieldName, contents ?? new byte[0], fileName ?? fieldName + ".dat", mimeType ?? "application/octet-stream"));
        }

        public Dictionary<string, string> headers
        {
            get
            {
                var h = new Dictionary<string, string>();
                h["Content-Type"] = _files.Count > 0 ? "multipart/form-data; boundary=\"" + _boundary + "\"" : "application/x-www-form-urlencoded";
                return h;
            }
        }

        public byte[] data
        {
            get
            {
                var ms = new MemoryStream();
                if (_files.Count == 0)
                {
                    var s = string.Join("&", _fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(Encoding.UTF8.GetString(f.Value))));
                    var b = Encoding.UTF8.GetBytes(s);
                    ms.Write(b, 0, b.Length);
                    return ms.ToArray();
                }
                Action<string> w = str => { var b = Encoding.UTF8.GetBytes(str); ms.Write(b, 0, b.Length); };
                foreach (var f in _fields)
                {
                    w("--" + _boundary + "\r\nContent-Disposition: form-data; name=\"" + f.Key + "\"\r\nContent-Type: text/plain; charset=\"utf-8\"\r\n\r\n");
                    ms.Write(f.Value, 0, f.Value.Length);
                    w("\r\n");
                }
                foreach (var f in _files)
                {
                    w("--" + _boundary + "\r\nContent-Disposition: form-data; name=\"" + f.Item1 + "\"; filename=\"" + f.Item3 + "\"\r\nContent-Type: " + f.Item4 + "\r\n\r\n");
                    ms.Write(f.Item2, 0, f.Item2.Length);
                    w("\r\n");
                }
                w("--" + _boundary + "--\r\n");
                return ms.ToArray();
            }
        }
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        private static readonly HttpClient _http = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(30) };
        private volatile bool _done;
        private byte[] _bytes;
        private string _error;
        private Texture2D _texture;
        private AssetBundle _bundle;
        private Dictionary<string, string> _responseHeaders = new Dictionary<string, string>();
        private readonly string _cacheFile;

        public string url { get; private set; }

        public WWW(string url) : this(url, (byte[])null, (Dictionary<string, string>)null) { }

        public WWW(string url, WWWForm form) : this(url, form == null ? null : form.data, form == null ? null : form.headers) { }

        public WWW(string url, byte[] postData) : this(url, postData, (Dictionary<string, string>)null) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            Start(postData, headers);
        }

        public WWW(string url, byte[] postData, System.Collections.Hashtable headers)
            : this(url, postData, headers == null ? null : headers.Keys.Cast<object>().ToDictionary(k => k.ToString(), k => Convert.ToString(headers[k]))) { }

        private WWW(string url, int version)
        {
            this.url = url;
            _cacheFile = Caching.PathFor(url, version);
            if (File.Exists(_cacheFile))
            {
                _bytes = File.ReadAllBytes(_cacheFile);
                _done = true;
            }
            else Start(null, null);
        }

        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url, version); }
        /// <summary>
        /// The crc argument is ignored here, so cached or downloaded bytes are never checked
        /// against it, unlike Unity, which verifies the bundle's CRC.
        /// </summary>
        public static WWW LoadFromCacheOrDownload(string url, int version, uint crc) { return new WWW(url, version); }

        private void Start(byte[] postData, Dictionary<string, string> headers)
        {
            string u = url ?? "";
            if (u.StartsWith("file://", StringComparison.OrdinalIgnoreCase) || (!u.Contains("://") && u.Length > 0))
            {
                string path = u.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? u.Substring(7) : u;
                path = Uri.UnescapeDataString(path);
                if (path.StartsWith("/") && path.Length > 2 && path[2] == ':') path = path.Substring(1);
                Task.Run(() =>
                {
                    try { _bytes = File.ReadAllBytes(path); }
                    catch (Exception e) { _error = "Couldn't open file " + path + ": " + e.Message; _bytes = new byte[0]; }
                    _done = true;
                });
                return;
            }
            Task.Run(async () =>
            {
                try
                {
                    var req = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, u);
                    string contentType = null;
                    if (headers != null)
                        foreach (var h in headers)
                        {
                            if (string.Equals(h.Key, "Content-Type", StringComparison.OrdinalIgnoreCase)) { contentType = h.Value; continue; }
                            req.Headers.TryAddWithoutValidation(h.Key, h.Value);
                        }
                    if (postData != null)
                    {
                        req.Content = new ByteArrayContent(postData);
                        req.Content.Headers.TryAddWithoutValidation("Content-Type", contentType ?? "application/x-www-form-urlencoded");
                    }
                    using (var resp = await _http.SendAsync(req).ConfigureAwait(false))
                    {
                        _bytes = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                        var rh = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                        rh["STATUS"] = "HTTP/1.1 " + (int)resp.StatusCode + " " + resp.ReasonPhrase;
                        foreach (var h in resp.Headers.Concat(resp.Content.Headers)) rh[h.Key.ToUpperInvariant()] = string.Join(",", h.Value);
                        _responseHeaders = rh;
                        if (!resp.IsSuccessStatusCode) _error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
                        else if (_cacheFile != null)
                        {
                            try { File.WriteAllBytes(_cacheFile, _bytes); } catch (IOException) { }
                        }
                    }
                }
                catch (TaskCanceledException) { _error = "Request timeout"; _bytes = new byte[0]; }
                catch (HttpRequestException e) { _error = "Cannot connect to destination host (" + e.Message + ")"; _bytes = new byte[0]; }
                catch (Exception e) { _error = e.Message; _bytes = new byte[0]; }
                _done = true;
            });
        }

        public bool isDone { get { return _done; } }
        public override bool keepWaiting { get { return !_done; } }
        /// <summary>
        /// A download in progress always reports 0.5 here, unlike Unity, which reports the actual
        /// fraction received.
        /// </summary>
        public float progress { get { return _done ? 1f : 0.5f; } }
        public string error { get { return _done ? _error : null; } }
        public byte[] bytes { get { return _done ? _bytes ?? new byte[0] : new byte[0]; } }
        public int size { get { return bytes.Length; } }

        public string text
        {
            get
            {
                if (!_done || _bytes == null) return "";
                var b = _bytes;
                if (b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF) return Encoding.UTF8.GetString(b, 3, b.Length - 3);
                return Encoding.UTF8.GetString(b);
            }
        }

        public Texture2D texture
        {
            get
            {
                if (_texture == null)
                {
                    _texture = new Texture2D(2, 2);
                    _texture.name = Path.GetFileNameWithoutExtension(url ?? "");
                    if (_done && _bytes != null) _texture.LoadImage(_bytes);
                }
                return _texture;
            }
        }
        public AudioClip GetAudioClip(bool threeD) { return GetAudioClip(threeD, false); }
        /// <summary>
        /// The downloaded bytes are never decoded, and a blank clip named after the URL is always
        /// returned, unlike Unity, which builds the clip from the audio data.
        /// </summary>
        public AudioClip GetAudioClip(bool threeD, bool stream) { return AudioClip.Blank(Path.GetFileNameWithoutExtension(url ?? "")); }

        public AssetBundle assetBundle
        {
            get
            {
                if (_bundle == null && _done && _error == null) _bundle = AssetBundle.FromBytes(url, _bytes);
                return _bundle;
            }
        }

        /// <summary>
        /// Only the buffered bytes are dropped, and a request that is still running is left to
        /// finish, unlike Unity, where Dispose aborts the download.
        /// </summary>
        public void Dispose() { _bytes = null; }

        public static string EscapeURL(string s) { return EscapeURL(s, Encoding.UTF8); }

        public static string EscapeURL(string s, Encoding e)
        {
            if (s == null) return null;
            var sb = new StringBuilder();
            foreach (var b in e.GetBytes(s))
            {
                char c = (char)b;
                if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '-' || c == '_' || c == '.' || c == '*')
                    sb.Append(c);
                else if (c == ' ') sb.Append('+');
                else sb.Append('%').Append(((int)b).ToString("x2"));
            }
            return sb.ToString();
        }
    }
}
