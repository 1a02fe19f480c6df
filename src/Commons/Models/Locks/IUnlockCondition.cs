/*
 * Unlock condition identified by a string Type.
 */
namespace Commons.Models.Locks {
	public interface IUnlockCondition {
		string Type { get; }
	}
}
