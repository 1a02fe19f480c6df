/*
 * Obtains anonymous credentials from the backend by posting a random client token and the game
 * code, then reports the outcome three ways: an incident record through IncidentService, the
 * AuthenticationDone event, and the AsyncResult handed back by Authenticate. Authenticate returns
 * at once and the coroutine fills the result on a later frame, so IncidentService must be assigned
 * and the component active before calling.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Commons.Events;
using Commons.Utils;
using Commons.Models.Social;
using Commons.Backend;
using Commons.Backend.Rest;
using Commons.Models.Settings;
using Commons.Services.Social;
using Commons.Services.Incidents;

public class TelrilorConnector : MonoBehaviour, ITelrilorConnector {
    public IIncidentService IncidentService;
    /// <summary>
    /// Backing delegate for the explicit event accessors; it is null while nobody is subscribed,
    /// hence the null checks before raising.
    /// </summary>
    private AuthenticationHandler authenticationDone;

    public event AuthenticationHandler AuthenticationDone {
        add {
            authenticationDone += value;
        }
        remove {
            authenticationDone -= value;
        }
    }

    public AsyncResult<Credentials> Authenticate() {
        AsyncResult<Credentials> asyncResult = new AsyncResult<Credentials>();
        StartCoroutine(CreateCredentials(asyncResult));
        return asyncResult;
    }

    private IEnumerator CreateCredentials(AsyncResult<Credentials> result) {
        // The same token is sent as ct and given to CredentialsResponse along with the parsed
        // reply.
        string token = RandomHelper.GenerateRandomString(GameSettings.AnonymousTokenSize);
        CredentialsRequest request = new CredentialsRequest(GameSettings.GameCodeTelrilor, token);

        Dictionary<string, string> form = new Dictionary<string, string>();
        form.Add("gc", request.GameCode);
        form.Add("ct", request.Token);

        Debug.LogFormat("Anonymous request: {0}", request);
        Http http = new HttpPost(GameSettings.CreateAnonymousUrl, form);
        http.Send();
        // Polls once per frame until the request finishes.
        while (!http.isDone) {
            yield return null;
        }

        // Three outcomes: a reply with Success set, a reply with Success false, or a transport
        // error in http.error; each saves its own incident, raises the event, then completes the
        // result.
        if (string.IsNullOrEmpty(http.error)) {
            Debug.LogFormat("Anonymous response: {0}", http.text);
            JSONObject rawResponse = JSONObject.Parse(http.text);
            CredentialsResponse response = new CredentialsResponse(rawResponse, token);
            if (response.Success) {
                Credentials credentials = response.Credentials;
                this.IncidentService.SaveIncident("anon_login", new JSONObject()
                    .Add("u", credentials.SocialId)
                    .ToString(), false);
                // Subscribers are notified before FillData, so they run before the AsyncResult is
                // completed.
                if (authenticationDone != null) {
                    authenticationDone(this, new AuthenticationEventArgs(credentials));
                }
                result.FillData(credentials);
            } else {
                this.IncidentService.SaveIncident("anon_srv_err", new JSONObject()
                    .Add("m", response.Message)
                    .ToString(), false);
                if (authenticationDone != null) {
                    authenticationDone(this, new AuthenticationEventArgs(response.Message));
                }
                result.SetError("Anonymous response error: {0}", response.Message);
            }
        } else {
            Debug.LogFormat("Anonymous error: {0}", http.error);
            this.IncidentService.SaveIncident("anon_http_err", new JSONObject()
                .Add("e", http.error)
                .ToString(), false);
            if (authenticationDone != null) {
                authenticationDone(this, new AuthenticationEventArgs(http.error));
            }
            result.SetError("Anonymous error: {0}", http.error);
        }
    }
}
