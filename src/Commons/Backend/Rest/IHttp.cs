/*
 * Describes an HTTP request sent with Send and polled through isDone.
 */
using System.IO;

namespace Commons.Backend.Rest {

	public interface IHttp {
		bool isDone { get; }
		string text { get; }
		string error { get; }
		Stream output { set; }
		void AddRequestHeader(string key, string value);
		void Send();
	}
}
