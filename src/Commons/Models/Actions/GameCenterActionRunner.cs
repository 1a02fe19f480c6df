/*
 * Sends achievements through the social service for actions named "achievement"; any other name
 * does nothing. Execute maps the name to a case, builds the sender's iterator and drains it, so
 * the achievement is sent only while Execute is being stepped.
 */
using System.Collections;
using System.Collections.Generic;

using Commons.Models.Actions.Definitions;
using Commons.Models.Users;
using Commons.Services.Social;
using Commons.Services.Users;

namespace Commons.Models.Actions
{
	/// <summary>
	/// Logic concerning the game center from the device.
	/// This action should be able to Achieve things in the Game Center.
	/// </summary>
	public class GameCenterActionRunner : ActionRunner
	{
		private static readonly Dictionary<string, int> actions = new Dictionary<string, int>(1) {
			{ "achievement", 0 }
		};

		public ISocialService SocialService { protected get; set; }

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
			// Nothing is sent when the service reports no achievement support. Otherwise the
			// achievement ID is the mapped Action field, and null is passed in place of
			// credentials.
			if (SocialService.HasAchievements)
			{
				var achievementId = Map(action.Action, values);

				SocialService.Achieve(null, achievementId, false);
			}
			yield break;
		}
	}
}
