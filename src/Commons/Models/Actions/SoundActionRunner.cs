using System.Collections;
using System.Collections.Generic;

using Commons.Models.Actions.Definitions;

namespace Commons.Models.Actions
{
	/// <summary>
	/// Logic concerning the sound from the client.
	/// This action should be able to play a given sound files
	/// </summary>
	public class SoundActionRunner : ActionRunner
	{
		private static readonly Dictionary<string, int> actions = new Dictionary<string, int>(1) {
			{ "play", 0 }
		};

		public SoundManager soundManager;

		public override IEnumerator Execute(ActionDefinition action, Dictionary<string, object> values = null)
		{
			int actionType;
			if (action.Name != null && actions.TryGetValue(action.Name, out actionType))
			{
				switch (actionType)
				{
					case 0:
						var soundId = 0;
						// Value is not mapped through values; a non-numeric Value plays nothing.
						if (int.TryParse(action.Value, out soundId))
						{
							soundManager.PlayNow(soundId);
						}
						break;
					default: break;
				}
			}
			yield break;
		}
	}
}
