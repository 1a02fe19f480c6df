using System;
using Commons.Models.Locks;
using Commons.Models.OperationsContext;
using UnityEngine;

namespace Commons.Services.Locks.Checkers
{
	/// <summary>
	/// Passes when the running platform and the device language are among the names the
	/// condition lists (case ignored).
	/// </summary>
	public class EnvironmentUnlockConditionChecker : IUnlockConditionChecker
	{
		public bool CheckCondition(IUnlockCondition condition, IOperationContext context)
		{
			EnvironmentUnlockCondition environment = (EnvironmentUnlockCondition) condition;
			return Matches(environment.Platform, Application.platform.ToString())
				&& Matches(environment.DeviceLanguage, Application.systemLanguage.ToString());
		}

		private static bool Matches(string names, string value)
		{
			if (names == null)
			{
				return true;
			}
			foreach (string name in names.Split(','))
			{
				if (string.Equals(name.Trim(), value, StringComparison.OrdinalIgnoreCase))
				{
					return true;
				}
			}
			return false;
		}
	}
}
