namespace Commons.Models.Flags {
	/// <summary>
	/// Flags packed into one long value: flag number n is bit n.
	/// </summary>
	public class FlagSet : IFlagSet {
		public FlagSet(long value) {
			Value = value;
		}

		public long Value { get; private set; }

		public bool IsSet(params IFlag[] flags) {
			long mask = Mask(flags);
			return (Value & mask) == mask;
		}

		public void Set(params IFlag[] flags) {
			Value |= Mask(flags);
		}

		public void Clear(params IFlag[] flags) {
			Value &= ~Mask(flags);
		}

		public void Toggle(params IFlag[] flags) {
			Value ^= Mask(flags);
		}

		private static long Mask(IFlag[] flags) {
			long mask = 0;
			foreach (IFlag flag in flags) {
				mask |= 1L << flag.Number;
			}
			return mask;
		}
	}
}
