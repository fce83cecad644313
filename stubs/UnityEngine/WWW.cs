// Stand-in for the Unity engine (4.x API): WWW and WWWForm. Requests are real: http(s) goes through
// the framework's HttpClient to this machine only (any other address fails, as on a device without a
// network, before anything is sent), file:// reads the file. A WWW is done when the answer has arrived; a
// coroutine that yields it waits until then. Downloaded images give a blank texture of the image's size.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed partial class WWWForm
    {
        private readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();

        public WWWForm()
        {
        }

        public void AddField(string fieldName, string value)
        {
            m_Fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
        }

        public void AddField(string fieldName, int i)
        {
            AddField(fieldName, i.ToString());
        }

        public Dictionary<string, string> headers
        {
            get
            {
                Dictionary<string, string> h = new Dictionary<string, string>();
                h["Content-Type"] = "application/x-www-form-urlencoded";
                return h;
            }
        }

        /// <summary>The fields url-encoded (application/x-www-form-urlencoded).</summary>
        public byte[] data
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                foreach (KeyValuePair<string, string> f in m_Fields)
                {
                    if (sb.Length > 0) sb.Append('&');
                    sb.Append(WWW.EscapeURL(f.Key)).Append('=').Append(WWW.EscapeURL(f.Value));
                }
                return Encoding.UTF8.GetBytes(sb.ToString());
            }
        }
    }

    public sealed partial class WWW : IDisposable
    {
        private static readonly HttpClient s_Client = new HttpClient(new SocketsHttpHandler { UseProxy = false, ConnectCallback = Engine.ConnectOnThisMachine });
        /// <summary>
        /// The cache is an in-memory dictionary that lasts only while this process runs and holds
        /// the bytes of any answer. Unity instead keeps LoadFromCacheOrDownload data on disk across
        /// runs.
        /// </summary>
        private static readonly Dictionary<string, byte[]> s_Cache = new Dictionary<string, byte[]>();

        private readonly Task m_Task;
        private byte[] m_Bytes;
        private string m_Error;
        private Dictionary<string, string> m_ResponseHeaders = new Dictionary<string, string>();
        private Texture2D m_Texture;
        private AssetBundle m_AssetBundle;
        private bool m_Disposed;

        public WWW(string url) : this(url, null, null)
        {
        }

        public WWW(string url, WWWForm form) : this(url, form.data, form.headers)
        {
        }

        public WWW(string url, byte[] postData) : this(url, postData, null)
        {
        }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            this.url = url;
            m_Task = Fetch(url, postData, headers, null);
        }

        private WWW(string url, string cacheKey)
        {
            this.url = url;
            m_Task = Fetch(url, null, null, cacheKey);
        }

        public string url { get; private set; }

        public bool isDone
        {
            get { return m_Task.IsCompleted; }
        }

        public float progress
        {
            // Progress jumps from 0 straight to 1 when the fetch finishes. Unity reports the share
            // downloaded so far in between.
            get { return isDone ? 1f : 0f; }
        }

        /// <summary>Null on success; otherwise what went wrong (e.g. "404 Not Found").</summary>
        public string error
        {
            get
            {
                if (!isDone) return null;
                return m_Error;
            }
        }

        public byte[] bytes
        {
            get
            {
                if (!Done("bytes")) return new byte[0];
                return m_Bytes ?? new byte[0];
            }
        }

        public string text
        {
            get
            {
                if (!Done("text")) return "";
                if (m_Bytes == null) return "";
                string s = Encoding.UTF8.GetString(m_Bytes);
                return s.Length > 0 && s[0] == '\uFEFF' ? s.Substring(1) : s;
            }
        }

        public Dictionary<string, string> responseHeaders
        {
            get { return isDone ? m_ResponseHeaders : new Dictionary<string, string>(); }
        }

        /// <summary>A texture of the downloaded image's size (PNG or JPEG), blank; an 8x8 one when the data is no image.</summary>
        public Texture2D texture
        {
            get
            {
                if (!Done("texture")) return null;
                if (m_Texture == null)
                {
                    m_Texture = new Texture2D(2, 2);
                    if (!ImageSize.Load(m_Texture, m_Bytes)) m_Texture.Resize(8, 8);
                }
                return m_Texture;
            }
        }

        public AssetBundle assetBundle
        {
            get
            {
                if (!Done("assetBundle")) return null;
                if (m_AssetBundle == null && m_Error == null && m_Bytes != null)
                {
                    m_AssetBundle = AssetBundle.FromBytes(url, m_Bytes);
                }
                return m_AssetBundle;
            }
        }

        public void Dispose()
        {
            // This only sets a flag, which makes later reads of bytes, text, texture and
            // assetBundle throw. The request keeps running and its data stays held, whereas
            // Unity's Dispose stops the download.
            m_Disposed = true;
        }

        /// <summary>Downloads once a url and version; later calls for them are answered from the cache.</summary>
        public static WWW LoadFromCacheOrDownload(string url, int version)
        {
            return new WWW(url, url + "#" + version);
        }

        public static string EscapeURL(string s)
        {
            return EscapeURL(s, Encoding.UTF8);
        }

        /// <summary>Form-style escaping as Unity does it: spaces become '+', other reserved bytes %xx.</summary>
        public static string EscapeURL(string s, Encoding e)
        {
            if (s == null) return null;
            StringBuilder sb = new StringBuilder();
            foreach (byte b in e.GetBytes(s))
            {
                char c = (char)b;
                if ((c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9') || c == '-' || c == '_' || c == '.' || c == '*')
                    sb.Append(c);
                else if (c == ' ')
                    sb.Append('+');
                else
                    sb.Append('%').Append(b.ToString("x2"));
            }
            return sb.ToString();
        }

        public static string UnEscapeURL(string s)
        {
            return UnEscapeURL(s, Encoding.UTF8);
        }

        public static string UnEscapeURL(string s, Encoding e)
        {
            if (s == null) return null;
            List<byte> bytes = new List<byte>();
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                if (c == '+')
                {
                    bytes.Add((byte)' ');
                }
                else if (c == '%' && i + 2 < s.Length && IsHex(s[i + 1]) && IsHex(s[i + 2]))
                {
                    bytes.Add(Convert.ToByte(s.Substring(i + 1, 2), 16));
                    i += 2;
                }
                else
                {
                    bytes.AddRange(e.GetBytes(c.ToString()));
                }
            }
            return e.GetString(bytes.ToArray());
        }

        private static bool IsHex(char c)
        {
            return (c >= '0' && c <= '9') || (c >= 'a' && c <= 'f') || (c >= 'A' && c <= 'F');
        }

        private bool Done(string what)
        {
            if (m_Disposed) throw new ObjectDisposedException("WWW", "WWW was already disposed");
            if (isDone) return true;
            Debug.LogError("WWW is not ready downloading yet (" + what + ")");
            return false;
        }

        private async Task Fetch(string url, byte[] postData, Dictionary<string, string> headers, string cacheKey)
        {
            try
            {
                if (cacheKey != null)
                {
                    lock (s_Cache)
                    {
                        if (s_Cache.TryGetValue(cacheKey, out m_Bytes)) return;
                    }
                }
                Uri uri;
                if (!Uri.TryCreate(url, UriKind.Absolute, out uri))
                {
                    m_Error = "<url> malformed";
                    return;
                }
                if (uri.IsFile)
                {
                    string path = uri.LocalPath;
                    if (!File.Exists(path))
                    {
                        m_Error = "Couldn't open file " + path;
                        return;
                    }
                    m_Bytes = await File.ReadAllBytesAsync(path).ConfigureAwait(false);
                }
                else
                {
                    HttpRequestMessage request = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, uri);
                    if (postData != null)
                    {
                        request.Content = new ByteArrayContent(postData);
                    }
                    if (headers != null)
                    {
                        foreach (KeyValuePair<string, string> h in headers)
                        {
                            if (request.Content != null && h.Key.StartsWith("Content-", StringComparison.OrdinalIgnoreCase))
                            {
                                request.Content.Headers.Remove(h.Key);
                                request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                            }
                            else
                            {
                                request.Headers.TryAddWithoutValidation(h.Key, h.Value);
                            }
                        }
                    }
                    if (request.Content != null && request.Content.Headers.ContentType == null)
                    {
                        request.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
                    }
                    using (HttpResponseMessage response = await s_Client.SendAsync(request).ConfigureAwait(false))
                    {
                        Dictionary<string, string> rh = new Dictionary<string, string>();
                        rh["STATUS"] = "HTTP/" + response.Version + " " + (int)response.StatusCode + " " + response.ReasonPhrase;
                        foreach (KeyValuePair<string, IEnumerable<string>> h in response.Headers) rh[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                        foreach (KeyValuePair<string, IEnumerable<string>> h in response.Content.Headers) rh[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
                        m_ResponseHeaders = rh;
                        m_Bytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                        if (!response.IsSuccessStatusCode)
                        {
                            m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
                        }
                    }
                }
                if (cacheKey != null && m_Error == null)
                {
                    lock (s_Cache) s_Cache[cacheKey] = m_Bytes;
                }
            }
            catch (HttpRequestException ex)
            {
                m_Error = ex.InnerException != null ? ex.InnerException.Message : ex.Message;
            }
            catch (Exception ex)
            {
                m_Error = ex.Message;
            }
        }
    }

    public static partial class Engine
    {
        /// <summary>Opens a connection only to this machine (loopback or one of its own addresses); any other
        /// host fails as it does on a device without a network, before anything is sent. For HTTP handlers'
        /// ConnectCallback (WWW, the BestHTTP stand-in), so that redirects are held to it too.</summary>
        public static async System.Threading.Tasks.ValueTask<Stream> ConnectOnThisMachine(SocketsHttpConnectionContext context, CancellationToken cancel)
        {
            string host = context.DnsEndPoint.Host.Trim('[', ']');
            IPAddress ip;
            bool here = string.Equals(host, "localhost", StringComparison.OrdinalIgnoreCase);
            if (!here && IPAddress.TryParse(host, out ip))
            {
                here = IPAddress.IsLoopback(ip);
                foreach (NetworkInterface n in NetworkInterface.GetAllNetworkInterfaces())
                    foreach (UnicastIPAddressInformation a in n.GetIPProperties().UnicastAddresses) here |= a.Address.Equals(ip);
            }
            if (!here) throw new HttpRequestException("Could not resolve host: " + host + " (no network)");
            Socket socket = new Socket(SocketType.Stream, ProtocolType.Tcp) { NoDelay = true };
            try
            {
                await socket.ConnectAsync(context.DnsEndPoint, cancel).ConfigureAwait(false);
                return new NetworkStream(socket, true);
            }
            catch
            {
                socket.Dispose();
                throw;
            }
        }
    }

    /// <summary>Reads an image's width and height from its PNG or JPEG header.</summary>
    internal static class ImageSize
    {
        internal static bool Load(Texture2D tex, byte[] data)
        {
            int w, h;
            if (!TryRead(data, out w, out h)) return false;
            tex.Resize(w, h);
            return true;
        }

        private static bool TryRead(byte[] d, out int w, out int h)
        {
            w = h = 0;
            if (d == null || d.Length < 24) return false;
            if (d[0] == 0x89 && d[1] == 'P' && d[2] == 'N' && d[3] == 'G')
            {
                w = (d[16] << 24) | (d[17] << 16) | (d[18] << 8) | d[19];
                h = (d[20] << 24) | (d[21] << 16) | (d[22] << 8) | d[23];
                return w > 0 && h > 0;
            }
            if (d[0] == 0xFF && d[1] == 0xD8)
            {
                int i = 2;
                while (i + 9 < d.Length)
                {
                    if (d[i] != 0xFF) return false;
                    byte marker = d[i + 1];
                    int len = (d[i + 2] << 8) | d[i + 3];
                    if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                    {
                        h = (d[i + 5] << 8) | d[i + 6];
                        w = (d[i + 7] << 8) | d[i + 8];
                        return w > 0 && h > 0;
                    }
                    i += 2 + len;
                }
            }
            return false;
        }
    }
}
