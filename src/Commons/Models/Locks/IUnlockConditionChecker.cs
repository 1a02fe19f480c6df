/*
 * Evaluates an unlock condition against an operation context and returns a bool.
 */
using Commons.Models.OperationsContext;

namespace Commons.Models.Locks {
	public interface IUnlockConditionChecker {
		bool CheckCondition( IUnlockCondition condition, IOperationContext context );
	}
}
