// Stand-in for Unity's UnityEngine.WWW: a real HTTP request (GET, or POST of a WWWForm) started in the
// constructor and finished in the background; a coroutine that yields it resumes once isDone.
// A URL without a scheme is taken as http://. Host setting: when redirectHost ("127.0.0.1:port") is
// set (by default a closed port of this machine), every request whose host is not 127.0.0.1 goes to
// http://redirectHost with the same path and query.
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        public static string redirectHost = "127.0.0.1:1";

        private static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(30) };

        private volatile bool m_Done;
        private byte[] m_Bytes;
        private string m_Error;

        public WWW(string url)
        {
            Task.Run(() => Send(url, null));
        }

        public WWW(string url, WWWForm form)
        {
            byte[] body = form.data;
            Task.Run(() => Send(url, body));
        }

        public bool isDone
        {
            get { return m_Done; }
        }

        public string error
        {
            get { return m_Done ? m_Error : null; }
        }

        public string text
        {
            get { return m_Done && m_Bytes != null ? Encoding.UTF8.GetString(m_Bytes) : string.Empty; }
        }

        private async Task Send(string url, byte[] body)
        {
            try
            {
                HttpRequestMessage request = new HttpRequestMessage(body == null ? HttpMethod.Get : HttpMethod.Post, Target(url));
                if (body != null)
                {
                    ByteArrayContent content = new ByteArrayContent(body);
                    content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
                    request.Content = content;
                }
                using (HttpResponseMessage response = await client.SendAsync(request).ConfigureAwait(false))
                {
                    m_Bytes = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    if (!response.IsSuccessStatusCode)
                    {
                        m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                m_Error = e.InnerException != null ? e.Message + " " + e.InnerException.Message : e.Message;
            }
            m_Done = true;
        }

        private static Uri Target(string url)
        {
            string full = url.Contains("://") ? url : "http://" + url;
            Uri uri = new Uri(full);
            if (!string.IsNullOrEmpty(redirectHost) && uri.Host != "127.0.0.1")
            {
                uri = new Uri("http://" + redirectHost + uri.PathAndQuery);
            }
            return uri;
        }
    }
}
