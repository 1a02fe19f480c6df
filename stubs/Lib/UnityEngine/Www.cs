// Stand-in for UnityEngine's WWW and WWWForm: real HTTP through System.Net.Http, run on a
// background task (async, so no pool thread is blocked); isDone turns true when the reply (or the
// failure) is in.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Web;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient();
		volatile bool _done;
		byte[] _bytes = new byte[0];

		public string url { get; }
		public bool isDone => _done;
		/// <summary>
		/// Only ever 0 until the reply or failure arrives and then 1; Unity's WWW reports
		/// fractional download progress in between.
		/// </summary>
		public float progress => _done ? 1f : 0f;
		public byte[] bytes => _bytes;
		public string text => Encoding.UTF8.GetString(_bytes);
		/// <summary>Null on a 2xx reply; else "404 Not Found" and the like, or the exception's message.</summary>
		public string error { get; private set; }
		/// <summary>Header names in upper case, plus "STATUS" (e.g. "HTTP/1.1 200 OK").</summary>
		public Dictionary<string, string> responseHeaders { get; } = new Dictionary<string, string>();
		/// <summary>A blank placeholder; no image is decoded.</summary>
		public Texture2D texture => new Texture2D(2, 2) { name = url };

		public WWW(string url) : this(url, null, null) { }
		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
		public WWW(string url, byte[] postData) : this(url, postData, null) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			Task.Run(() => Fetch(postData, headers));
		}

		async Task Fetch(byte[] postData, Dictionary<string, string> headers)
		{
			try
			{
				using (var req = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url))
				{
					if (postData != null) req.Content = new ByteArrayContent(postData);
					foreach (var h in headers ?? new Dictionary<string, string>())
						if (!req.Headers.TryAddWithoutValidation(h.Key, h.Value)) req.Content?.Headers.TryAddWithoutValidation(h.Key, h.Value);
					if (req.Content != null && req.Content.Headers.ContentType == null)
						req.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
					using (var resp = await client.SendAsync(req).ConfigureAwait(false))
					{
						_bytes = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
						responseHeaders["STATUS"] = "HTTP/" + resp.Version + " " + (int)resp.StatusCode + " " + resp.ReasonPhrase;
						foreach (var h in resp.Headers.Concat(resp.Content.Headers))
							responseHeaders[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
						if (!resp.IsSuccessStatusCode) error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
					}
				}
			}
			catch (Exception e)
			{
				error = e.Message;
			}
			finally
			{
				_done = true;
			}
		}

		/// <summary>
		/// Does nothing here, so a request still in flight runs on to completion; Unity's WWW
		/// aborts an unfinished download when disposed.
		/// </summary>
		public void Dispose() { }

		public static string EscapeURL(string s) => EscapeURL(s, Encoding.UTF8);
		public static string EscapeURL(string s, Encoding e) => HttpUtility.UrlEncode(s, e);
		public static string UnEscapeURL(string s) => UnEscapeURL(s, Encoding.UTF8);
		public static string UnEscapeURL(string s, Encoding e) => HttpUtility.UrlDecode(s, e);
	}

	/// <summary>Fields sent url-encoded.</summary>
	public class WWWForm
	{
		readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
		public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());

		public Dictionary<string, string> headers => new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } };
		public byte[] data => Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => WWW.EscapeURL(f.Key) + "=" + WWW.EscapeURL(f.Value))));
	}
}
