using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using Talrevan.SearchEngine.Core.Components;

namespace Talrevan.SearchEngine.Core
{
    /// <summary>
    /// Fetches a page over HTTP and decodes it in the site's encoding. Cookies are kept per instance,
    /// so an engine's requests share one session.
    /// </summary>
    public class WebCatcher
    {
        /// <summary>
        /// When set (e.g. "http://127.0.0.1:18085"), every request goes to this server instead, the site's
        /// host name becoming the first step of the path: http://site/a?b is fetched as http://127.0.0.1:18085/site/a?b.
        /// </summary>
        public const string ServerSetting = "Talrevan.SearchEngine.Core.WebCatcher.Server";

        private CookieContainer cookies = new CookieContainer();

        public WebCatcher()
        {
        }

        public string GetPage(string url, HttpMethod method, string postData, string encoding)
        {
            Encoding pageEncoding = encoding == null || encoding.Length == 0 ? Encoding.Default : Encoding.GetEncoding(encoding);
            Uri uri = new Uri(url);
            string server = ConfigurationSettings.AppSettings[ServerSetting];
            if (server != null && server.Length > 0)
                uri = new Uri(server.TrimEnd('/') + "/" + uri.Authority + uri.PathAndQuery);
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);
            request.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.1)";
            request.CookieContainer = cookies;
            request.Timeout = 60000;
            if (method == HttpMethod.Post)
            {
                byte[] body = Encoding.ASCII.GetBytes(postData == null ? string.Empty : postData);
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                request.ContentLength = body.Length;
                using (Stream stream = request.GetRequestStream())
                    stream.Write(body, 0, body.Length);
            }
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), pageEncoding))
                return reader.ReadToEnd();
        }
    }
}
