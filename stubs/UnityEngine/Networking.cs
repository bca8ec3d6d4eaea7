// Stand-in for UnityEngine.Networking: UnityWebRequest over a real HTTP client. The request
// completes when sent; a coroutine that yields it goes on in the next frame.
using System;
using System.Net.Http;
using System.Text;

namespace UnityEngine.Networking
{
    public class UploadHandler
    {
        internal byte[] data;
    }

    public class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { this.data = data; }
    }

    public class DownloadHandler
    {
        public byte[] data { get; internal set; } = new byte[0];
        public string text => Encoding.UTF8.GetString(data);
    }

    public class DownloadHandlerBuffer : DownloadHandler { }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
    }

    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError }

        private static readonly HttpClient client = new HttpClient();
        private readonly HttpRequestMessage message;

        public UploadHandler uploadHandler { get; set; }
        public DownloadHandler downloadHandler { get; set; }
        public int timeout { get; set; }
        public Result result { get; private set; } = Result.InProgress;
        public long responseCode { get; private set; }

        public UnityWebRequest(string url, string method)
        {
            message = new HttpRequestMessage(new HttpMethod(method), url);
        }

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandlerBuffer() };

        public static string EscapeURL(string s) => Uri.EscapeDataString(s).Replace("%20", "+");

        public void SetRequestHeader(string name, string value)
        {
            if (!message.Headers.TryAddWithoutValidation(name, value)) contentHeaders.Add((name, value));
        }

        private readonly System.Collections.Generic.List<(string, string)> contentHeaders = new System.Collections.Generic.List<(string, string)>();

        /// <summary>
        /// Blocks until the whole response is read and returns an operation that is already done.
        /// In Unity, the request runs in the background and finishes in a later frame.
        /// </summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            try
            {
                Send();
            }
            catch (Exception)
            {
                result = Result.ConnectionError;
            }
            return new UnityWebRequestAsyncOperation { isDone = true };
        }

        private void Send()
        {
            if (uploadHandler != null)
            {
                message.Content = new ByteArrayContent(uploadHandler.data);
                foreach (var (name, value) in contentHeaders) message.Content.Headers.TryAddWithoutValidation(name, value);
            }
            using var cts = new System.Threading.CancellationTokenSource(timeout > 0 ? TimeSpan.FromSeconds(timeout) : System.Threading.Timeout.InfiniteTimeSpan);
            using var response = client.Send(message, cts.Token);
            responseCode = (long)response.StatusCode;
            byte[] body = response.Content.ReadAsByteArrayAsync().Result;
            if (downloadHandler != null) downloadHandler.data = body;
            if (response.IsSuccessStatusCode) result = Result.Success;
            else result = Result.ProtocolError;
        }

        public void Dispose() => message.Dispose();
    }
}
