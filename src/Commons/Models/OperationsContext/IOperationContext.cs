/*
 * Read-only string-keyed context with a key test and untyped or generic lookup.
 */
namespace Commons.Models.OperationsContext {
	public interface IOperationContext {
		bool ContainsKey( string key );
		object Get( string key );
		T Get<T>( string key );
	}
}
