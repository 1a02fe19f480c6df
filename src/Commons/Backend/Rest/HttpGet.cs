using System;
using System.IO;
using System.Net;
using System.Text;

namespace Commons.Backend.Rest
{
    public class HttpGet : Http, IDisposable
    {
        private HttpWebResponse response;

        /// <summary>
        /// A timeout of -1 is passed through as the default.
        /// </summary>
        public HttpGet(string url, int timeout = -1) : base(url, timeout)
        {
        }

        protected override string Method
        {
            get { return "GET"; }
        }

        public HttpGet AddParameter(string field, object value)
        {
            // The first parameter starts with '?' and every later one with '&'. A null value
            // becomes "name=".
            url += (!url.Contains("?")) ? '?' : '&';
            url += field + '=' + ((value == null) ? string.Empty : HttpUtil.UrlEncode(value.ToString(), Encoding.UTF8));
            return this;
        }

        /// <summary>
        /// Sends at once on the calling thread and returns the body to read before Dispose. An
        /// error reply gives its own body; StatusCode tells which. A failed connection throws.
        /// </summary>
        public new Stream SendRequest()
        {
            CreateRequest(null);
            try
            {
                response = (HttpWebResponse) request.GetResponse();
            }
            catch (WebException e)
            {
                response = e.Response as HttpWebResponse;
                if (response == null)
                {
                    throw;
                }
            }
            return response.GetResponseStream();
        }

        public HttpStatusCode StatusCode
        {
            get { return response.StatusCode; }
        }

        public void Dispose()
        {
            if (response != null)
            {
                response.Close();
            }
        }
    }
}
