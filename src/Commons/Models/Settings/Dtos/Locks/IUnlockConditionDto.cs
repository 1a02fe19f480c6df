namespace Commons.Models.Settings.Dtos.Locks {
	/// <summary>
	/// Marks the DTOs of a lock's unlock conditions, so they can be merged into one list.
	/// </summary>
	public interface IUnlockConditionDto {
	}
}
