using System.Text;

namespace Commons.Backend.Rest
{
    public class HttpGet : Http
    {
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
    }
}
