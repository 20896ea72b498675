// Stand-in for UnityEngine's WWW, WWWForm and UnityEngine.Networking.UnityWebRequest, doing real HTTP with System.Net.Http (the engine is not here); answers come in the frame loop's time.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public Dictionary<string, string> headers { get; } = new Dictionary<string, string> { ["Content-Type"] = "application/x-www-form-urlencoded" };
        public void AddField(string name, string value) => fields.Add(new KeyValuePair<string, string>(name, value ?? ""));
        public byte[] data => Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value))));
    }

    public class WWW : CustomYieldInstruction, IDisposable
    {
        readonly Networking.UnityWebRequest req;
        public WWW(string url) { req = Networking.UnityWebRequest.Get(url); req.SendWebRequest(); }
        public WWW(string url, WWWForm form) { req = Networking.UnityWebRequest.Post(url, form); req.SendWebRequest(); }
        public override bool keepWaiting => !req.isDone;
        public bool isDone => req.isDone;
        public string text => req.downloadHandler.text;
        public string error => req.error;
        public Dictionary<string, string> responseHeaders => req.GetResponseHeaders();
        public static string EscapeURL(string s) => Uri.EscapeDataString(s ?? "");
        public void Dispose() => req.Dispose();
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler : IDisposable
    {
        internal byte[] bytes = new byte[0];
        public string text => Encoding.UTF8.GetString(bytes);
        public void Dispose() { }
    }
    public class DownloadHandlerBuffer : DownloadHandler { }
    public class UploadHandler : IDisposable { public byte[] data { get; protected set; } public string contentType { get; set; } public void Dispose() { } }
    public class UploadHandlerRaw : UploadHandler { public UploadHandlerRaw(byte[] data) { this.data = data; } }
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        public UnityWebRequest webRequest { get; internal set; }
        public override bool isDone { get => webRequest.isDone; internal set { } }
    }

    public class UnityWebRequest : IDisposable
    {
        public const string kHttpVerbGET = "GET", kHttpVerbPOST = "POST";
        static readonly HttpClient client = new HttpClient();
        readonly Dictionary<string, string> reqHeaders = new Dictionary<string, string>();
        Dictionary<string, string> respHeaders;
        Task task;
        public string url { get; set; }
        public string method { get; set; } = kHttpVerbGET;
        public int timeout { get; set; }
        public DownloadHandler downloadHandler { get; set; } = new DownloadHandlerBuffer();
        public UploadHandler uploadHandler { get; set; }
        public long responseCode { get; private set; }
        public string error { get; private set; }
        public bool isDone => task != null && task.IsCompleted;

        public UnityWebRequest() { }
        public UnityWebRequest(string url, string method = kHttpVerbGET) { this.url = url; this.method = method; }
        public static UnityWebRequest Get(string url) => new UnityWebRequest(url);
        public static UnityWebRequest Post(string url, WWWForm form)
        {
            var r = new UnityWebRequest(url, kHttpVerbPOST) { uploadHandler = new UploadHandlerRaw(form.data) { contentType = "application/x-www-form-urlencoded" } };
            foreach (var h in form.headers) if (h.Key != "Content-Type") r.reqHeaders[h.Key] = h.Value;
            return r;
        }
        public Dictionary<string, string> GetResponseHeaders() => respHeaders;

        // Requests under way: the network answers in the frame loop's time, each frame waiting up to its length for them.
        static readonly List<Task> running = new List<Task>();
        internal static void WaitRunning(float seconds)
        {
            Task[] tasks;
            lock (running) { running.RemoveAll(t => t.IsCompleted); tasks = running.ToArray(); }
            if (tasks.Length > 0) Task.WaitAll(tasks, TimeSpan.FromSeconds(seconds));
        }

        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            if (task == null) lock (running) running.Add(task = Run());
            return new UnityWebRequestAsyncOperation { webRequest = this };
        }

        async Task Run()
        {
            try
            {
                using var msg = new HttpRequestMessage(new HttpMethod(method), url);
                if (uploadHandler?.data != null)
                {
                    msg.Content = new ByteArrayContent(uploadHandler.data);
                    if (uploadHandler.contentType != null) msg.Content.Headers.TryAddWithoutValidation("Content-Type", uploadHandler.contentType);
                }
                foreach (var h in reqHeaders)
                    if (!msg.Headers.TryAddWithoutValidation(h.Key, h.Value)) msg.Content?.Headers.TryAddWithoutValidation(h.Key, h.Value);
                using var cts = new System.Threading.CancellationTokenSource(timeout > 0 ? timeout * 1000 : 100000);
                using var resp = await client.SendAsync(msg, cts.Token).ConfigureAwait(false);
                responseCode = (long)resp.StatusCode;
                respHeaders = resp.Headers.Concat(resp.Content.Headers).ToDictionary(h => h.Key, h => string.Join(", ", h.Value), StringComparer.OrdinalIgnoreCase);
                if (downloadHandler != null) { downloadHandler.bytes = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false); }
                if (!resp.IsSuccessStatusCode) error = "HTTP/1.1 " + responseCode + " " + resp.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = e is TaskCanceledException ? "Request timeout" : "Cannot connect to destination host";
            }
        }
        public void Dispose() { }
    }
}
