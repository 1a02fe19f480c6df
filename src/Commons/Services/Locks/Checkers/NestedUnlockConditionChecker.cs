using Commons.Models.Locks;
using Commons.Models.OperationsContext;

namespace Commons.Services.Locks.Checkers
{
	/// <summary>
	/// Checks the inner conditions through the lock service: "or" passes on the first passing
	/// one, any other operator needs all of them.
	/// </summary>
	public class NestedUnlockConditionChecker : IUnlockConditionChecker
	{
		public LockService LockService { protected get; set; }

		public bool CheckCondition(IUnlockCondition condition, IOperationContext context)
		{
			NestedUnlockCondition nested = (NestedUnlockCondition) condition;
			if (nested.OperatorId != "or")
			{
				return LockService.CheckConditions(nested.UnlockConditions, context);
			}
			foreach (IUnlockCondition inner in nested.UnlockConditions)
			{
				if (LockService.CheckConditions(new[] { inner }, context))
				{
					return true;
				}
			}
			return false;
		}
	}
}
