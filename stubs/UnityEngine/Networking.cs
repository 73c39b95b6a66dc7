// Stand-in for Unity's web requests (UnityWebRequest, WWW): real HTTP GETs with HttpClient, done
// when sent. The setting GAME_WEB_BASE replaces the scheme and host of every request URL. A
// failed request leaves an empty body and an error.
using System;
using System.Net.Http;

namespace UnityEngine
{
    internal static class Web
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        internal static byte[] Get(string url, out string error)
        {
            error = null;
            try
            {
                var webBase = Environment.GetEnvironmentVariable("GAME_WEB_BASE");
                if (!string.IsNullOrEmpty(webBase))
                {
                    url = webBase.TrimEnd('/') + new Uri(url).PathAndQuery;
                }
                using (var response = client.GetAsync(url).GetAwaiter().GetResult())
                {
                    var body = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                    if (response.IsSuccessStatusCode)
                    {
                        return body;
                    }
                    error = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
            Debug.Log("[stub] web GET " + url + " failed: " + error);
            return new byte[0];
        }
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        private readonly byte[] data;

        /// <summary>
        /// The download blocks inside this constructor, for up to the client's ten-second timeout,
        /// and keepWaiting is already false when it returns. Unity's WWW downloads in the
        /// background instead.
        /// </summary>
        public WWW(string url)
        {
            string failure;
            data = Web.Get(url, out failure);
            error = failure;
        }

        public string error { get; private set; }

        public bool isDone
        {
            get { return true; }
        }

        public int bytesDownloaded
        {
            get { return data.Length; }
        }

        public Texture2D texture
        {
            get { return Texture2D.FromPNG(data); }
        }

        public override bool keepWaiting
        {
            get { return !isDone; }
        }

        public void Dispose() { }
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
        public byte[] data { get; internal set; } = new byte[0];
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation { }

    public class UnityWebRequest : IDisposable
    {
        private string url;

        public DownloadHandler downloadHandler { get; } = new DownloadHandler();
        public string error { get; private set; }
        public bool isDone { get; private set; }

        public static UnityWebRequest Get(string uri)
        {
            return new UnityWebRequest { url = uri };
        }

        public UnityWebRequestAsyncOperation Send()
        {
            string failure;
            downloadHandler.data = Web.Get(url, out failure);
            error = failure;
            isDone = true;
            return new UnityWebRequestAsyncOperation { isDone = true };
        }

        public void Dispose() { }
    }
}
