/*
 * Runs one blocking HTTP exchange on a thread-pool thread and exposes the outcome through isDone,
 * text and error, so a caller can poll for it. Send clears the previous outcome, reads network
 * reachability and system proxies on the calling thread, and queues a worker. The worker creates
 * the request, lets a subclass write its body, reads the reply and finally sets isDone. Subclasses
 * supply the verb through Method and may override the request steps. The static constructor
 * changes process-wide ServicePointManager settings the first time any Http type is used.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using Commons.Backend.Rest;
using Commons.Utils;
using ICSharpCode.SharpZipLib.GZip;

namespace Commons.Backend.Rest
{
    public abstract class Http : IHttp
    {
        protected string url;
        protected int timeout;
        protected Dictionary<string, string> headers;
        /// <summary>
        /// Holds the request of the current attempt so CancelRequest can abort it; it is replaced
        /// on every proxy attempt.
        /// </summary>
        protected HttpWebRequest request;

        public bool isDone { get; protected set; }

        public string text { get; protected set; }

        public string error { get; protected set; }

        protected abstract string Method { get; }

        /// <summary>
        /// When this is set, the reply body is copied into it and text stays null; otherwise the
        /// body is decoded into text.
        /// </summary>
        public Stream output
        {
            protected get;
            set;
        }

        static Http()
        {
            // Turns off Expect: 100-continue, so request bodies go out without first waiting for
            // an interim 100 reply. Both settings apply to the whole process.
            ServicePointManager.Expect100Continue = false;
            ServicePointManager.ServerCertificateValidationCallback = Validator;
        }

        public Http(string url, int timeout)
        {
            this.url = url;
            this.timeout = timeout;
            headers = new Dictionary<string, string>();
            // Every request carries the device model as User-Agent unless AddRequestHeader
            // overwrites it, since a repeated header name replaces the earlier value.
            AddRequestHeader("User-Agent", UnityEngine.SystemInfo.deviceModel);
        }
        

        public void AddRequestHeader(string header, string value)
        {
            headers[header] = value;
        }

        private static bool Validator(System.Object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors policyErrors)
        {
            // Accepts a certificate only when the platform reported no policy errors; the handler
            // adds nothing beyond that check.
            bool valid = policyErrors == SslPolicyErrors.None;
            if (valid)
            {
                Debug.LogFormat(true, "HTTPS Validation successful!");
            }
            return valid;
        }
        public void Send()
        {
            Reset();
            // Reachability and proxies are read here, before queuing, and captured by the
            // delegate, so the worker thread uses only these captured values.
            bool wifi = UnityEngine.Application.internetReachability == UnityEngine.NetworkReachability.ReachableViaLocalAreaNetwork;
            List<IWebProxy> proxies = HttpUtil.GetSystemWebProxies();
            ThreadPool.QueueUserWorkItem(delegate(object state)
            {
                if (wifi)
                {
                    if (proxies.Count > 0)
                    {
                        // On a local network, each system proxy is tried in turn. A proxy whose
                        // name cannot be resolved leads to the next one, while success or any
                        // other failure stops the loop.
                        foreach (IWebProxy proxy in proxies)
                        {
                            if (Send(proxy) != WebExceptionStatus.ProxyNameResolutionFailure)
                            {
                                break;
                            }
                        }
                    }
                    else
                    {
                        Send(null);
                    }
                }
                else
                {
                    // Off a local network, proxies are ignored and a direct request is sent.
                    Send(null);
                }

                // Set last, after text or error has been written, so a poller that sees isDone can
                // read them.
                isDone = true;
            });
        }

        /// <summary>
        /// Runs the three request steps in order and returns Success when no exception escaped; the
        /// proxy loop compares against this value.
        /// </summary>
        protected WebExceptionStatus Send(IWebProxy proxy)
        {
            try
            {
                CreateRequest(proxy);
                SendRequest();
                GetResponse();
                return WebExceptionStatus.Success;
            }
            catch (WebException e)
            {
                // error reads as the message followed by the status name in parentheses. The
                // status is returned so the caller can decide whether to try another proxy.
                error = e.Message + " (" + e.Status + ")";
                Debug.LogErrorFormat("Http.Send WebException {0} with status {1}", new object[] {e.Message, e.Status});
                CancelRequest();
                return e.Status;
            }
            catch (Exception e)
            {
                error = e.Message + " (Exception)";
                CancelRequest();
                // Non-web exceptions map to UnknownError, which also ends the proxy loop.
                return WebExceptionStatus.UnknownError;
            }
        }

        protected virtual void Reset()
        {
            text = null;
            error = null;
            isDone = false;
        }

        protected virtual void CreateRequest(IWebProxy proxy)
        {
            request = (HttpWebRequest) WebRequest.Create(url);
            request.Method = Method;
            // The same value bounds the overall request and each read or write; -1 is
            // Timeout.Infinite, meaning no limit.
            request.Timeout = timeout;
            request.ReadWriteTimeout = timeout;
            // A null proxy leaves the request's default proxy setting in place.
            if (proxy != null)
            {
                request.Proxy = proxy;
            }
            foreach (string header in headers.Keys)
            {
                HttpUtil.AddRequestHeader(request, header, headers[header]);
            }
        }

        /// <summary>
        /// Empty here, so a plain request sends no body; subclasses can override it to write one
        /// before the reply is read.
        /// </summary>
        protected virtual void SendRequest()
        {
        }

        protected virtual void GetResponse()
        {
            using (HttpWebResponse response = (HttpWebResponse) request.GetResponse())
            {
                // Only a 200 reply reads a body. Other statuses that do not throw leave text null
                // and set error to the description and code, e.g. a 204 with description No
                // Content gives "No Content (204)".
                if (response.StatusCode == HttpStatusCode.OK)
                {
                    // The body is gunzipped only when this custom header equals exactly "gzip";
                    // the standard Content-Encoding header is not checked.
                    bool gzip = response.GetResponseHeader("X-Calnorex-Content-Encoding") == "gzip";
                    Stream stream = (!gzip) ? response.GetResponseStream() : new GZipInputStream(response.GetResponseStream());
                    if (output != null)
                    {
                        IOHelper.Copy(stream, output);
                    }
                    else
                    {
                        text = IOHelper.ReadText(stream, HttpUtil.GetEncoding(response, Encoding.UTF8));
                    }
                }
                else
                {
                    error = response.StatusDescription + " (" + (int) response.StatusCode + ")";
                }
            }
        }

        protected void CancelRequest()
        {
            try
            {
                // Any exception from Abort is swallowed, so the error already recorded stays the
                // one reported.
                request.Abort();
            }
            catch (Exception)
            {
            }
        }

        public override string ToString()
        {
            // Renders as the verb, a space and the url; the request log lines use it.
            return Method + ' ' + url;
        }
    }
}
