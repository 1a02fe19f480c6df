/*
 * Capable item definition identified by an int code and a name.
 */
namespace Commons.Models.Definitions {

	public interface IItemDefinition : Capabilities.ICapable {
		int Code { get; }
		string Name { get; }
	}
	
}
