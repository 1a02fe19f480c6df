/*
 * Feature identified by a string code and a name.
 */
namespace Commons.Models.Features {
	public interface IFeature {
		string Code { get; }
		string Name { get; }
	}
}
