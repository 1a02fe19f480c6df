/*
 * Abstracts an HTTP request: headers are added and Send issues it. The isDone, text, bytes, error
 * and responseHeaders members then describe the result.
 */
using System.Collections.Generic;

namespace Calnorex.Commons.Utils.Web {
    public interface IHttp {
        bool isDone { get; }
        string text { get; }
        string error { get; }
        byte[] bytes { get; }
        void AddRequestHeader(string key, string value);
        IDictionary<string, string> responseHeaders { get; }
        void Send();
    }
}
