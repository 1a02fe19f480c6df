/*
 * Names a unit that is used as the key when a stat is looked up in a stats group.
 */
namespace Calnorex.Commons.Models.Stats {
    public interface IStatUnit {
        string Name { get; }
    }
}
