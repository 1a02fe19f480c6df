/*
 * Builds an HTTP POST whose body is fixed at construction, either a UTF-8 form-encoded string or
 * caller-supplied bytes, and records matching Content-Length and Content-Type headers through the
 * inherited AddRequestHeader; the base class drives the request and calls the SendRequest override
 * to write the body.
 */
using System.Text;
using System.IO;
using System.Collections.Generic;

namespace Commons.Backend.Rest {
    public class HttpPost : Http {
        protected byte[] data;

        public HttpPost(string url, Dictionary<string, string> form, int timeout = -1)
                : base(url, timeout) {
            StringBuilder builder = new StringBuilder();
            foreach (string key in form.Keys) {
                if (builder.Length > 0) {
                    builder.Append('&');
                }
                // Only values go through UrlEncode, and pairs are joined with '&' in dictionary
                // order, so {gc: g1, ct: abc} yields gc=g1&ct=abc.
                builder.Append(key).Append('=').Append(HttpUtil.UrlEncode(form[key], Encoding.UTF8));
            }
            data = Encoding.UTF8.GetBytes(builder.ToString());
            AddRequestHeader("Content-Length", data.Length.ToString());
            AddRequestHeader("Content-Type", "application/x-www-form-urlencoded; charset=UTF-8");
        }

        public HttpPost(string url, byte[] data, string contentType, int timeout = -1)
                : base(url, timeout) {
            this.data = data;
            AddRequestHeader("Content-Length", data.Length.ToString());
            AddRequestHeader("Content-Type", contentType);
        }

        /// <summary>
        /// Leaves data null, so a subclass must assign it before SendRequest runs.
        /// </summary>
        protected HttpPost(string url, int timeout = -1) : base(url, timeout) {
        }

        protected override string Method {
            get {
                return "POST";
            }
        }

        protected override void SendRequest() {
            Stream stream = request.GetRequestStream();
            try {
                stream.Write(data, 0, data.Length);
            } finally {
                stream.Close();
            }
        }
    }
}
