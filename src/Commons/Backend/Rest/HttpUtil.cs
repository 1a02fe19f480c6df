/*
 * Static helpers for the REST layer: building query strings and escaping through Unity's WWW
 * escaping, picking a response text encoding, applying header name/value pairs to an
 * HttpWebRequest, and gathering candidate proxies. The header table maps standard header names to
 * HttpRequestHeader values so that AddRequestHeader can send headers that HttpWebRequest exposes
 * as properties to those properties. GetSystemWebProxies merges Android system proxy settings,
 * when running on Android, with a proxy from local properties, returning them as an ordered list
 * for callers to try.
 */
using System.Collections.Generic;
using System.Text;
using System.Net;
using UnityEngine;
using System;

namespace Commons.Backend.Rest {
    public class HttpUtil {

        /// <summary>
        /// Keys use the default case-sensitive comparer, so a name such as "content-type" misses
        /// this table and is added under its raw name.
        /// </summary>
        private static readonly Dictionary<string, HttpRequestHeader> httpHeaders = new Dictionary<string, HttpRequestHeader>() {
				{ "Accept", HttpRequestHeader.Accept },
				{ "Accept-Charset", HttpRequestHeader.AcceptCharset },
				{ "Accept-Encoding", HttpRequestHeader.AcceptEncoding },
				{ "Accept-Language", HttpRequestHeader.AcceptLanguage },
				{ "Allow", HttpRequestHeader.Allow },
				{ "Authorization", HttpRequestHeader.Authorization },
				{ "Cache-Control", HttpRequestHeader.CacheControl } ,
				{ "Connection", HttpRequestHeader.Connection },  
				{ "Content-Encoding", HttpRequestHeader.ContentEncoding },
				{ "Content-Language", HttpRequestHeader.ContentLanguage },  
				{ "Content-Length", HttpRequestHeader.ContentLength },  
				{ "Content-Location", HttpRequestHeader.ContentLocation },  
				{ "Content-MD5", HttpRequestHeader.ContentMd5 },  
				{ "Content-Range", HttpRequestHeader.ContentRange }, 
				{ "Content-Type", HttpRequestHeader.ContentType }, 
				{ "Cookie", HttpRequestHeader.Cookie },  
				{ "Date", HttpRequestHeader.Date },  
				{ "Expect", HttpRequestHeader.Expect },  
				{ "Expires", HttpRequestHeader.Expires },  
				{ "From", HttpRequestHeader.From },  
				{ "Host", HttpRequestHeader.Host },  
				{ "If-Match", HttpRequestHeader.IfMatch },  
				{ "If-Modified-Since", HttpRequestHeader.IfModifiedSince },  
				{ "If-None-Match", HttpRequestHeader.IfNoneMatch },  
				{ "If-Range", HttpRequestHeader.IfRange },  
				{ "If-Unmodified-Since", HttpRequestHeader.IfUnmodifiedSince },  
				{ "Keep-Alive", HttpRequestHeader.KeepAlive },  
				{ "Last-Modified", HttpRequestHeader.LastModified },  
				{ "Max-Forwards", HttpRequestHeader.MaxForwards }, 
				{ "Pragma", HttpRequestHeader.Pragma },  
				{ "Proxy-Authorization", HttpRequestHeader.ProxyAuthorization }, 
				{ "Range", HttpRequestHeader.Range },
				{ "Referer", HttpRequestHeader.Referer },
				{ "TE", HttpRequestHeader.Te }, 
				{ "Trailer", HttpRequestHeader.Trailer },
				{ "Transfer-Encoding", HttpRequestHeader.TransferEncoding },
				{ "Translate", HttpRequestHeader.Translate },
				{ "Upgrade", HttpRequestHeader.Upgrade }, 
				{ "User-Agent", HttpRequestHeader.UserAgent },
				{ "Via", HttpRequestHeader.Via },
				{ "Warning", HttpRequestHeader.Warning },	
			};

        public static string AppendQueryParams(string url, IDictionary<string, string> parameters, Encoding encoding) {
            StringBuilder builder = new StringBuilder(url);
            bool first = true;

            foreach (string key in parameters.Keys) {
                if (first) {
                    first = false;
                    builder.Append(url.IndexOf('?') < 0 ? "?" : "&");
                } else {
                    builder.Append("&");
                }
                builder.Append(UrlEncode(key, encoding) + "=" + UrlEncode(parameters[key], encoding));
            }
            return builder.ToString();
        }

        public static string UrlEncode(string s, Encoding encoding) {
            return WWW.EscapeURL(s, encoding);
        }

        public static string UrlDecode(string s, Encoding encoding) {
            return WWW.UnEscapeURL(s, encoding);
        }

        /// <summary>
        /// Encoding.GetEncoding throws when CharacterSet is null, empty or an unknown name, so any
        /// such failure falls back to defaultEncoding.
        /// </summary>
        public static Encoding GetEncoding(HttpWebResponse response, Encoding defaultEncoding) {
            try {
                return Encoding.GetEncoding(response.CharacterSet);
            } catch (Exception) {
                return defaultEncoding;
            }
        }

        /// <summary>
        /// HttpWebRequest requires some headers to be set through properties rather than its
        /// Headers collection, so those listed in the switch go to their property. Other mapped
        /// names use the enum overload and unmapped names the string overload. The Content-Length
        /// value must be numeric, since long.Parse throws otherwise.
        /// </summary>
        public static void AddRequestHeader(HttpWebRequest request, string key, string value) {
            HttpRequestHeader httpHeader;
            if (httpHeaders.TryGetValue(key, out httpHeader)) {
                switch (httpHeader) {
						case HttpRequestHeader.Accept:				request.Accept = value; break;
						case HttpRequestHeader.ContentType:			request.ContentType = value; break;
						case HttpRequestHeader.Connection:			request.Connection = value; break;
						case HttpRequestHeader.ContentLength:		request.ContentLength = long.Parse(value); break;
						case HttpRequestHeader.Expect:				request.Expect = value; break;
						case HttpRequestHeader.Referer:				request.Referer	= value; break;
						case HttpRequestHeader.TransferEncoding:	request.TransferEncoding = value; break;
						case HttpRequestHeader.UserAgent:			request.UserAgent = value; break;
						default:	request.Headers.Add(httpHeader, value); break;
				}
            } else {
                request.Headers.Add(key, value);
            }
        }

        /// <summary>
        /// The returned list may be empty; Android entries come first and the locally configured
        /// proxy last.
        /// </summary>
        public static List<IWebProxy> GetSystemWebProxies() {
            List<IWebProxy> systemProxies = new List<IWebProxy>();

            if (Application.platform == RuntimePlatform.Android) {
                // A zero result means the JNI attach succeeded; otherwise all Android lookups are
                // skipped.
                int result = AndroidJNI.AttachCurrentThread();
                if (result == 0) {
                    // Maps host to port, so each host yields one entry; -1 marks a port that is
                    // missing or not a number.
                    Dictionary<string, int> proxies = new Dictionary<string, int>();
                    try {
                        AndroidJavaClass cSystem = new AndroidJavaClass("java.lang.System");
                        string host = cSystem.CallStatic<string>("getProperty", "http.proxyHost");
                        string port = cSystem.CallStatic<string>("getProperty", "http.proxyPort");
                        if (host != null) {
                            int iPort;
                            if (Int32.TryParse(port, out iPort)) {
                                proxies[host] = iPort;
                            } else {
                                proxies[host] = -1;
                            }
                        }
                    } catch (Exception) {
                        // Ignore exceptions
                    }
                    // Each Java lookup is tried on its own, so a missing class or method loses
                    // only that source. A later source replaces an earlier port only when its own
                    // port is positive or the host is new: host p from properties with port 8888,
                    // then getDefaultPort returning -1, keeps 8888.
                    try {
                        AndroidJavaClass cProxy = new AndroidJavaClass("android.net.Proxy");
                        string host = cProxy.CallStatic<string>("getDefaultHost");
                        int port = cProxy.CallStatic<int>("getDefaultPort");
                        if (host != null) {
                            if (port > 0 || !proxies.ContainsKey(host)) {
                                proxies[host] = port;
                            }
                        }
                    } catch (Exception) {
                        // Ignore exceptions
                    }
                    // Asks for the proxy of the current Unity activity through the context-taking
                    // getHost and getPort methods.
                    try {
                        AndroidJavaClass cPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                        AndroidJavaObject currentActivity = cPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                        AndroidJavaClass cProxy = new AndroidJavaClass("android.net.Proxy");
                        String host = cProxy.CallStatic<string>("getHost", currentActivity);
                        int port = cProxy.CallStatic<int>("getPort", currentActivity);
                        if (host != null) {
                            if (port > 0 || !proxies.ContainsKey(host)) {
                                proxies[host] = port;
                            }
                        }
                    } catch (Exception) {
                        // Ignore exceptions
                    }
                    foreach (string host in proxies.Keys) {
                        // Hosts that Uri.CheckHostName cannot classify are dropped.
                        if (Uri.CheckHostName(host) != UriHostNameType.Unknown) {
                            int port = proxies[host];
                            // Without a usable port, the host is tried on 8080 and 3128, and the
                            // default system proxy is appended as a third candidate.
                            if (port > 0) {
                                systemProxies.Add(new WebProxy(host, port));
                            } else {
                                systemProxies.Add(new WebProxy(host, 8080));
                                systemProxies.Add(new WebProxy(host, 3128));
                                systemProxies.Add(WebRequest.GetSystemWebProxy());
                            }
                        }
                    }
                }
            }

            // A proxy from local properties is added on every platform; without proxy.port the
            // host-only WebProxy constructor is used.
            string proxyHost = Calnorex.Commons.Settings.LocalProperties.GetStringProperty("proxy.host");
            if (proxyHost != null) {
                // There is a proxy configured
                int? proxyPort = Calnorex.Commons.Settings.LocalProperties.GetIntProperty("proxy.port");
                WebProxy proxy;
                if (proxyPort == null) {
                    proxy = new WebProxy(proxyHost);
                } else {
                    proxy = new WebProxy(proxyHost, proxyPort.Value);
                }
                // Check for proxy users
                string proxyUser = Calnorex.Commons.Settings.LocalProperties.GetStringProperty("proxy.user");
                if (proxyUser != null) {
                    // A user without a password gets an empty password.
                    string proxyPassword = Calnorex.Commons.Settings.LocalProperties.GetStringProperty("proxy.password") ?? string.Empty;
                    proxy.Credentials = new NetworkCredential(proxyUser, proxyPassword);
                }
                systemProxies.Add(proxy);
            }

            return systemProxies;
        }
    }
}
