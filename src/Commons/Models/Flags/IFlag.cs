/*
 * Flag identified by an int Number.
 */
namespace Commons.Models.Flags {
	public interface IFlag {
		int Number { get; }
	}
}
