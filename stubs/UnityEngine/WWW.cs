// Stand-in for Unity's WWW and WWWForm: a real HTTP GET, or a form POST, run on a background task.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWWForm
    {
        readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
        public byte[] data { get { return Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value)))); } }
        public Hashtable headers { get { return new Hashtable { { "Content-Type", "application/x-www-form-urlencoded" } }; } }
    }

    // The request finishes within the frame that first asks about it (waits up to 30 s), so runs are repeatable.
    public sealed class WWW : IDisposable
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
        readonly Task task;
        byte[] body = new byte[0];
        string err;
        public string url { get; private set; }

        public WWW(string url) : this(url, (byte[])null) { }
        public WWW(string url, WWWForm form) : this(url, form.data) { }
        public WWW(string url, byte[] postData)
        {
            this.url = url;
            task = Task.Run(async () =>
            {
                try
                {
                    HttpResponseMessage r;
                    // The stub applies no timeout of its own, because isDone blocks until the
                    // request ends. So progress is always 0 or 1, never the running fraction that
                    // Unity's WWW reports.
                    if (postData == null) r = await client.GetAsync(url);
                    else
                    {
                        var content = new ByteArrayContent(postData);
                        content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/x-www-form-urlencoded");
                        r = await client.PostAsync(url, content);
                    }
                    body = await r.Content.ReadAsByteArrayAsync();
                    if (!r.IsSuccessStatusCode) err = (int)r.StatusCode + " " + r.ReasonPhrase;
                }
                catch (Exception e) { err = e.InnerException?.Message ?? e.Message; }
            });
        }
        void Wait() { try { task.Wait(TimeSpan.FromSeconds(31)); } catch (Exception) { } }
        public bool isDone { get { Wait(); return task.IsCompleted; } }
        public string error { get { Wait(); return task.IsCompleted ? err : "timeout"; } }
        public byte[] bytes { get { Wait(); return body; } }
        public string text { get { return Encoding.UTF8.GetString(bytes); } }
        public string data { get { return text; } }
        public float progress { get { return isDone ? 1f : 0f; } }
        public void Dispose() { }
    }
}
