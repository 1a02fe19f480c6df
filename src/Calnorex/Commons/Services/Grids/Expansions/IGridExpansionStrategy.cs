/*
 * Applies an expansion definition to a grid, and each strategy decides how to do it.
 */
using Commons.Models.Definitions;
using Commons.Models.Grids;

namespace Calnorex.Commons.Services.Grids.Expansions {
    public interface IGridExpansionStrategy {
        void Expand(IGrid grid, ExpansionDefinition expansion);
    }
}
