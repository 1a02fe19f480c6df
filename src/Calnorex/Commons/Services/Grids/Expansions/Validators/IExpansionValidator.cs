/*
 * Validates an expansion definition against a grid and returns no result.
 */
using Commons.Models.Definitions;
using Commons.Models.Grids;

namespace Calnorex.Commons.Services.Grids.Expansions.Validators {
    public interface IExpansionValidator {
        void Validate(IGrid grid, ExpansionDefinition expansion);
    }
}
