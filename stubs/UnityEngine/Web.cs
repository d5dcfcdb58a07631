// Stand-in for the Unity engine (UnityEngine): WWW and WWWForm make a real HTTP POST of the form's
// fields; a coroutine that yields the WWW goes on once the reply is in.
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public void AddField(string fieldName, string value)
        {
            fields.Add(new KeyValuePair<string, string>(fieldName, value));
        }
    }

    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = System.TimeSpan.FromSeconds(10) };
        readonly Task<string> reply;

        public WWW(string url, WWWForm form)
        {
            reply = Post(url, form);
        }

        async Task<string> Post(string url, WWWForm form)
        {
            try
            {
                HttpResponseMessage response = await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
                if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
                return await response.Content.ReadAsStringAsync();
            }
            catch (System.Exception e)
            {
                error = e.Message;
                return "";
            }
        }

        public bool isDone { get { return reply.IsCompleted; } }
        public string text { get { return isDone ? reply.Result : ""; } }
        public string error { get; private set; }

        internal void Finish() { reply.Wait(); }
    }
}
