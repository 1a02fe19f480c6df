/*
 * Adapter over the Facebook SDK. It holds a settable access token and offers a session check,
 * init, and async login that can force the dialog. It also offers logout, dialogs that report
 * through a completion callback, and async Graph requests taking a path, an HTTP verb and optional
 * parameters.
 */
using System;
using System.Collections.Generic;
using Commons.Utils;

namespace Commons.Services.Social.FacebookAdapters
{
    public interface IFacebookAdapter
    {
        string AccessToken { get; set; }

        bool IsSessionValid();

        void Init();

        AsyncResult<string> Login(bool forceDialog);

        void Logout();

        void ShowDialog(string dialogType, Dictionary<string, string> parameters, Action<object, string> completionHandler);

        AsyncResult<object> GraphRequest(string path, string httpVerb, Dictionary<string, object> parameters = null);
    }
}
