/*
 * Reports whether the daily bonus can be claimed and claims it under an operation context.
 */
using Commons.Models.OperationsContext;

namespace Calnorex.Game.Services.DailyBonuses {
    public interface IDailyBonusService { 
        bool CanClaimBonus();
        void ClaimBonus(IOperationContext context);
    }
}
