// Stand-ins for UnityEngine.Networking.UnityWebRequest and UnityEngine.WWW: real HTTP GETs through HttpClient,
// answered before the next frame; WEB_HOSTS ("name=address:port;...") points host names elsewhere.
using System;
using System.Net.Http;

namespace UnityEngine
{
    internal static class Http
    {
        /// <summary>
        /// Calls here give up after 30 seconds, while a UnityWebRequest has no timeout unless one
        /// is set.
        /// </summary>
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

        // Fills in the status, body and error, then calls done; the wait takes no frames, so runs repeat.
        internal static void Get(string url, Action<long, byte[], string> done)
        {
            try
            {
                using (HttpResponseMessage response = client.GetAsync(Mapped(url)).Result)
                    done((long)response.StatusCode, response.Content.ReadAsByteArrayAsync().Result, null);
            }
            catch (Exception e) { done(0, null, (e.InnerException ?? e).Message); }
        }

        static string Mapped(string url)
        {
            UriBuilder uri = new UriBuilder(url);
            foreach (string entry in (Environment.GetEnvironmentVariable("WEB_HOSTS") ?? "").Split(';', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] pair = entry.Split('=');
                if (pair[0] != uri.Host) continue;
                string[] address = pair[1].Split(':');
                uri.Host = address[0];
                uri.Port = int.Parse(address[1]);
            }
            return uri.Uri.AbsoluteUri;
        }
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        bool isDone;
        byte[] body;

        public WWW(string url) { Http.Get(url, (code, bytes, error) => { body = bytes; isDone = true; }); }

        public override bool keepWaiting => !isDone;

        public string text => body == null ? "" : System.Text.Encoding.UTF8.GetString(body);

        // Takes the picture's size from a PNG header; the pixels stay blank.
        public void LoadImageIntoTexture(Texture2D texture)
        {
            if (body == null || body.Length < 24 || body[1] != 'P' || body[2] != 'N' || body[3] != 'G') return;
            texture.Resize(BigEndian(16), BigEndian(20));
        }

        int BigEndian(int at) => body[at] << 24 | body[at + 1] << 16 | body[at + 2] << 8 | body[at + 3];

        public void Dispose() { }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        internal byte[] data;

        public string text => data == null ? "" : System.Text.Encoding.UTF8.GetString(data);
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class UnityWebRequest : IDisposable
    {
        readonly string url;
        long responseCode;

        public string error { get; private set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();
        public bool isNetworkError => error != null && responseCode == 0;
        public bool isHttpError => responseCode >= 400;

        UnityWebRequest(string url) { this.url = url; }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri);

        /// <summary>
        /// Calling this a second time sends the request again here, whereas Unity throws
        /// InvalidOperationException on a second send.
        /// </summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            UnityWebRequestAsyncOperation op = new UnityWebRequestAsyncOperation();
            Http.Get(url, (code, bytes, err) =>
            {
                responseCode = code;
                downloadHandler.data = bytes;
                // Unity's message for an HTTP error adds the reason phrase, as in HTTP/1.1 404 Not
                // Found, but this stub stops after the code.
                error = err ?? (code >= 400 ? "HTTP/1.1 " + code : null);
                op.isDone = true;
            });
            return op;
        }

        public void Dispose() { }
    }
}
