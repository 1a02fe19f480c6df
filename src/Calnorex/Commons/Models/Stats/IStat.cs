/*
 * Declares an integer stat tied to a stat definition, with current, initial and delta values. Add
 * and Substract each have a matching CanAdd or CanSubstract query.
 */
using Commons.Models.Definitions;

namespace Calnorex.Commons.Models.Stats {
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
