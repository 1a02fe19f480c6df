/*
 * Set of flags whose Value is a long, with variadic test, set, clear and toggle.
 */
namespace Commons.Models.Flags {
	public interface IFlagSet {
		long Value { get; }

		bool IsSet(params IFlag[] flags);
		void Set(params IFlag[] flags);
		void Clear(params IFlag[] flags);
		void Toggle(params IFlag[] flags);
	}
}
