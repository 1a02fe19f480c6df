/*
 * Stat with value, delta and initial amount, plus checked add and subtract operations and the
 * lifecycle apply.
 */
using Commons.Models.Definitions;

namespace Commons.Models.Stats {
	public interface IStat : ILifecycle {
		IStatDefinition Definition { get; }
		int Value { get; }
		int Delta { get; }
		int Initial { get; }

		void Add(int value);
		void Substract(int value);
		bool CanAdd(int value);
		bool CanSubstract(int value);
	}
}
