/*
 * Provides one GA dimension string and signals changes through Changed.
 */
namespace Commons.Models.Actions {
	public interface IGADimensionProvider {
		event GADimensionChangeDelegate Changed;
		string Provide();
	}
}
