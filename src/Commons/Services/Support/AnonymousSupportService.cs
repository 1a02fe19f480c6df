/*
 * Builds a JSON support ticket from the current credentials, user and language and posts it to the
 * complaints endpoint. If the ticket has an attachment, it then uploads that file in a second,
 * multipart request. Submit hands DoSubmit to the coroutine runner, so each request is polled once
 * per frame until done. Results and errors are only logged; the caller gets nothing back.
 */
using System;
using System.Collections;
using System.Text;
using Commons.Backend.Rest;
using Commons.Locale;
using Commons.Models.Settings;
using Commons.Models.Social;
using Commons.Models.Support;
using Commons.Models.Users;
using Commons.Services.Social;
using Commons.Services.Unity;
using Commons.Utils;
using UnityEngine;

namespace Commons.Services.Support
{
	public class AnonymousSupportService : ISupportService
	{
		public ICoroutineRunner CoroutineRunner;
		public IAuthenticationService AuthenticationService;

		public void Submit(SupportTicket ticket)
		{
			CoroutineRunner.Execute(DoSubmit(ticket));
		}

		protected IEnumerator DoSubmit(SupportTicket supportTicket)
		{
			Credentials credentials = AuthenticationService.GetCurrentCredentials();
			User user = AuthenticationService.GetCurrentUser();
			var json = new JSONObject();
			json.Add("email", supportTicket.Email);
			json.Add("game", GameSettings.GameCodeComplaints);
			// With no current user, both ids fall back to "0" and user_type is "regular"; a user
			// with TxCount above zero is sent as "payuser".
			json.Add("user_id", (user == null) ? "0" : user.Id.ToString());
			json.Add("telrilor_id", (user == null) ? "0" : user.TelrilorId.ToString());
			json.Add("user_type", (user == null || user.TxCount <= 0) ? "regular" : "payuser");
			json.Add("lang", Lang.CurrentLanguage.GetId());
			json.Add("type", supportTicket.Type.ToString().ToLower());
			json.Add("name", (credentials == null) ? "Anonymous" : credentials.Name);
			json.Add("description", supportTicket.Description);
			// An empty or null error is sent as a JSON null rather than as an empty string.
			json.Add("error", (!string.IsNullOrEmpty(supportTicket.Error)) ? supportTicket.Error : null);
			json.Add("platform", "android");
			json.Add("network_id", (credentials == null) ? "0" : credentials.SocialId);
			json.Add("social_network", (credentials == null) ? "unknown" : credentials.Network.ToString().ToLower());
			Debug.LogFormat("Sending to Complaints: {0}", json);
			byte[] data = Encoding.UTF8.GetBytes(json.ToString());
			Http http = new HttpPost(GameSettings.ComplaintsTicketUrl, data, "application/json; charset=UTF-8");
			http.Send();
			while (!http.isDone)
			{
				yield return null;
			}
			if (!string.IsNullOrEmpty(http.error))
			{
				Debug.LogErrorFormat("Complaints error: {0}", http.error);
			}
			else
			{
				Debug.LogFormat("Complaints returned: {0}", http.text);
				// Without an attachment the coroutine ends here, since the upload needs the ticket
				// id from this response.
				if (string.IsNullOrEmpty(supportTicket.Attachment))
				{
					yield break;
				}
				var response = JSONObject.Parse(http.text);
				JSONObject ticket = response.GetObject("ticket");
				if (ticket == null)
				{
					Debug.LogErrorFormat("ticket object not found in {0}", http.text);
					yield break;
				}
				int ticketId = ticket.GetInteger("id");
				// The attach URL is a format string whose {0} receives the ticket id, so for
				// ticket 42 that slot becomes 42.
				string attachUrl = string.Format(GameSettings.ComplaintsAttachUrl, ticketId);
				// The http variable is reused, so the checks below report on the upload, not on
				// the ticket post.
				http = new HttpMultipart(attachUrl, new string[1] { supportTicket.Attachment });
				http.Send();
				while (!http.isDone)
				{
					yield return null;
				}
				if (!string.IsNullOrEmpty(http.error))
				{
					Debug.LogErrorFormat("Complaints attach error: {0}", http.error);
				}
				else
				{
					Debug.LogFormat("Complaints attach returned: {0}", http.text);
				}
			}
		}
	}
}
