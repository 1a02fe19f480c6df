/*
 * Casts the condition to ClientSwitchUnlockCondition and reports whether SwitchService has its key
 * enabled. The context is not used, and a condition of any other type makes the cast throw
 * InvalidCastException.
 */
using Commons.Models.Locks;
using Commons.Models.OperationsContext;
using Commons.Services.Switches;

namespace Commons.Services.Locks.Checkers
{
	/// <summary>
	/// Passes while the named switch is enabled.
	/// </summary>
	public class ClientSwitchUnlockConditionChecker : IUnlockConditionChecker
	{
		public ISwitchService SwitchService { protected get; set; }

		public bool CheckCondition(IUnlockCondition condition, IOperationContext context)
		{
			return SwitchService.IsEnabled(((ClientSwitchUnlockCondition) condition).Key);
		}
	}
}
