// Stand-in for UnityEngine's WWW and WWWForm, doing real HTTP with System.Net.Http (the engine is not here); answers come in the frame loop's time. UnityEngine.Networking holds only an empty UnityWebRequest, so that its using compiles.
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

    // A GET, or a POST of the form with its headers.
    public class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient();
        readonly Task task;
        public WWW(string url) : this(url, null) { }
        public WWW(string url, WWWForm form) { lock (running) running.Add(task = Run(url, form)); }
        public bool isDone => task.IsCompleted;
        public string text { get; private set; } = "";
        public string error { get; private set; }
        public Dictionary<string, string> responseHeaders { get; private set; }
        public static string EscapeURL(string s) => Uri.EscapeDataString(s ?? "");
        public void Dispose() { }

        // Requests under way: the network answers in the frame loop's time, each frame waiting up to its length for them.
        static readonly List<Task> running = new List<Task>();
        internal static void WaitRunning(float seconds)
        {
            Task[] tasks;
            lock (running) { running.RemoveAll(t => t.IsCompleted); tasks = running.ToArray(); }
            if (tasks.Length > 0) Task.WaitAll(tasks, TimeSpan.FromSeconds(seconds));
        }

        async Task Run(string url, WWWForm form)
        {
            try
            {
                using var msg = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, url);
                if (form != null)
                {
                    msg.Content = new ByteArrayContent(form.data);
                    foreach (var h in form.headers)
                        if (!msg.Headers.TryAddWithoutValidation(h.Key, h.Value)) msg.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                }
                using var resp = await client.SendAsync(msg).ConfigureAwait(false);
                responseHeaders = resp.Headers.Concat(resp.Content.Headers).ToDictionary(h => h.Key, h => string.Join(", ", h.Value), StringComparer.OrdinalIgnoreCase);
                text = Encoding.UTF8.GetString(await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false));
                if (!resp.IsSuccessStatusCode) error = "HTTP/1.1 " + (int)resp.StatusCode + " " + resp.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = e is TaskCanceledException ? "Request timeout" : "Cannot connect to destination host";
            }
        }
    }
}

namespace UnityEngine.Networking
{
    public class UnityWebRequest { }
}
