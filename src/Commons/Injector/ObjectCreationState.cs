/*
 * Creation progress of an object: not created, in progress, or created.
 */
namespace Commons.Injector {
	public enum ObjectCreationState {
		NotCreated,
		InProgress,
		Created
	}
}
