/*
 * Handles "achievement" actions by sending an achievement through the social service together with
 * the current credentials. Execute looks up the action name, creates the sender's iterator and
 * steps through it, yielding whatever it yields. Unknown or null names finish at once.
 */
using System.Collections;
using System.Collections.Generic;

using Commons.Models.Actions.Definitions;
using Commons.Models.Social;
using Commons.Services.Social;

namespace Commons.Models.Actions
{
	/// <summary>
	/// Logic concerning the google play services from the device.
	/// This action should be able to Achieve things in the Play Center.
	/// </summary>
	public class GooglePlayActionRunner : ActionRunner
	{
		private static readonly Dictionary<string, int> actions = new Dictionary<string, int>(1) {
			{ "achievement", 0 }
		};

		public ISocialService SocialService { protected get; set; }
		public IAuthenticationService AuthenticationService { protected get; set; }

		public override IEnumerator Execute(ActionDefinition action, Dictionary<string, object> values = null)
		{
			IEnumerator trackEnum = null;

			int actionType;
			if (action.Name != null && actions.TryGetValue(action.Name, out actionType))
			{
				switch (actionType)
				{
					case 0: trackEnum = SendAchievement(action, values); break;
					default: break;
				}
			}

			if (trackEnum != null)
			{
				while (trackEnum.MoveNext())
				{
					yield return trackEnum.Current;
				}
			}
		}

		private IEnumerator SendAchievement(ActionDefinition action, Dictionary<string, object> values)
		{
			// Without achievement support nothing happens. Otherwise the credentials are fetched
			// only when the sender runs, on Execute's first step, so they belong to whoever is
			// signed in at that moment.
			if (SocialService.HasAchievements)
			{
				var credentials = AuthenticationService.GetCurrentCredentials();
				var achievementId = Map(action.Action, values);

				SocialService.Achieve(credentials, achievementId, false);
			}
			yield break;
		}
	}
}
