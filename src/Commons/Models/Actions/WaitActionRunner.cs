/*
 * Pauses a coroutine for a number of milliseconds, for one frame, until the end of the frame, or
 * until the next fixed update, chosen by the action name. Unknown names, and "time" actions whose
 * Value is not an integer, finish at once.
 */
using System.Collections;
using System.Collections.Generic;

using Commons.Models.Actions.Definitions;

using UnityEngine;

namespace Commons.Models.Actions
{
	public class WaitActionRunner : ActionRunner
	{
		private static readonly Dictionary<string, int> actions = new Dictionary<string, int>(4) {
			{ "time", 0 },
			{ "frame", 1 },
			{ "endOfFrame", 2 },
			{ "fixedUpdate", 3 }
		};

		public override IEnumerator Execute(ActionDefinition action, Dictionary<string, object> values = null)
		{
			var value = 0;
			var hasValue = int.TryParse(action.Value, out value);

			int actionType;
			if (action.Name != null && actions.TryGetValue(action.Name, out actionType))
			{
				switch (actionType)
				{
					case 0:
						if (hasValue)
						{
							// The value is cast to float before dividing, so 1500 waits 1.5
							// seconds and 250 waits 0.25 seconds instead of the 0 that integer
							// division would give.
							yield return new WaitForSeconds((float)value/1000);
						}
						break;
					case 1: yield return null; break;
					case 2: yield return new WaitForEndOfFrame(); break;
					case 3: yield return new WaitForFixedUpdate(); break;
					default: break;
				}
			}
		}
	}
}
