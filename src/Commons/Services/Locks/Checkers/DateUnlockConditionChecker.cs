using System;
using Commons.Models.Locks;
using Commons.Models.OperationsContext;

namespace Commons.Services.Locks.Checkers
{
	/// <summary>
	/// Passes while the current UTC time lies in the condition's range.
	/// </summary>
	public class DateUnlockConditionChecker : IUnlockConditionChecker
	{
		public bool CheckCondition(IUnlockCondition condition, IOperationContext context)
		{
			DateUnlockCondition date = (DateUnlockCondition) condition;
			DateTime now = DateTime.UtcNow;
			return (!date.From.HasValue || now >= date.From.Value) && (!date.To.HasValue || now < date.To.Value);
		}
	}
}
