// Stand-in for the Unity engine: WWW and WWWForm over real HTTP to this machine. The Graph
// address of profile pictures is sent to the setting GRAPH_URL (by default SCORES_URL).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
    public class WWWForm
    {
        readonly StringBuilder body = new StringBuilder();

        public void AddField(string fieldName, string value)
        {
            body.Append(body.Length == 0 ? "" : "&").Append(Uri.EscapeDataString(fieldName)).Append('=').Append(Uri.EscapeDataString(value));
        }

        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }

        public byte[] data { get { return Encoding.UTF8.GetBytes(body.ToString()); } }

        public Dictionary<string, string> headers
        {
            get { return new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } }; }
        }
    }

    public class WWW : YieldInstruction
    {
        const string Graph = "https://graph.facebook.com/";
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        public bool isDone { get; private set; }
        public string error { get; private set; }
        public string text { get { return bytes == null ? "" : Encoding.UTF8.GetString(bytes); } }
        /// <summary>
        /// Only the url is kept, as the texture's name; Unity decodes the downloaded image.
        /// </summary>
        public Texture2D texture { get { return new Texture2D(url); } }
        readonly string url;
        byte[] bytes;

        public WWW(string url) : this(url, null, null) { }

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            if (url.StartsWith(Graph))
            {
                url = (Environment.GetEnvironmentVariable("GRAPH_URL") ?? Environment.GetEnvironmentVariable("SCORES_URL") ?? "http://localhost/unity_test/") + url.Substring(Graph.Length);
            }
            this.url = url;
            HttpRequestMessage request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
            if (postData != null)
            {
                request.Content = new ByteArrayContent(postData);
                foreach (KeyValuePair<string, string> h in headers)
                {
                    request.Content.Headers.TryAddWithoutValidation(h.Key, h.Value);
                }
            }
            try
            {
                // The request completes inside the constructor, so isDone is already true on
                // return; Unity's WWW downloads in the background.
                HttpResponseMessage response = client.Send(request);
                bytes = response.Content.ReadAsByteArrayAsync().Result;
                if (!response.IsSuccessStatusCode)
                {
                    error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
            isDone = true;
        }

        internal override bool keepWaiting { get { return !isDone; } }
    }
}
