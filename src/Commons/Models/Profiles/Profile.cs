/*
 * Four profile values; as C# enum members they are numbered 0 to 3 in declared order.
 */
namespace Commons.Models.Profiles {
	public enum Profile {
		SANDBOX,
		TEST,
		IXRERO,
		PROD
	}
}
